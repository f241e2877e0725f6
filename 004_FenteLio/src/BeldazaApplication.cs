/*
 * Declares the disposable application root, which exposes the context, project repository, logics
 * and settings. The context extends ISmartApplicationContext with extension and command item
 * lookups, and the extension reports whether it is enabled and licensed.
 */
using FenteLio.MelvoMex;
using ESRI.ArcGIS.Framework;

using FenteLio.License;
using System;

namespace FenteLio
{
    public interface IBeldazaApplication : IDisposable
    {
        IBeldazaApplicationContext ApplicationContext { get; }
        IBeldazaProjectRepository ProjectRepository { get; }
        IBeldazaApplicationLogics Logics { get; }
        IBeldazaSettings Settings { get; }
        void ShowAbout(IBeldazaExtension extension);
        void CheckForUpdates();
    }

    public interface IBeldazaApplicationContext : ISmartApplicationContext
    {
        IBeldazaExtension GetBeldazaExtension();
        ICommandItem GetCommandItem(string guid, bool noRecurse, bool noCreate, int subtype);
    }

    public interface IBeldazaExtension
    {
        bool IsEnabled { get; }
        IBeldazaApplication Application { get; }
        ILicenseProxy License { get; }
        bool IsLicensed();
        /// <summary>
        /// Licensing is checked per RasterDataSource value, on top of the general IsLicensed check.
        /// </summary>
        bool IsRasterDataSourceLincensed(FenteLio.RasterDataSource rasterDataSource);
        void ShowAbout();
    }

}
