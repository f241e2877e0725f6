/*
 * Shows a save dialog filtered to file geodatabases and turns the chosen folder and name into a
 * location for a new project database. ProjectLocation stays null unless the user confirms, the
 * name and target folder are present, and nothing already exists at the resulting path. Exceptions
 * are shown as error messages rather than thrown to the caller. The dialog and the chosen folder
 * object are released as COM objects on every path, including the early returns.
 */
using System;
using System.Windows.Forms;
using Beldaza.Core.Project;
using Beldaza.Core.Properties;
using Beldaza.Core.Utils;
using ESRI.ArcGIS.CatalogUI;
using FenteLio;
using MelvoMex.Utils;
using IO = System.IO;

namespace Beldaza.Core.Project
{
    internal class SelectNewProjectDatabaseStrategy
    {
        /// <summary>
        /// A file geodatabase is a directory carrying this extension, which is why existence is
        /// checked with Directory.Exists.
        /// </summary>
        private const string GEODATABASE_FILE_EXTENSION = ".gdb";

        #region Properties
        public IBeldazaProjectLocation ProjectLocation { get; private set; }

        #endregion

        #region Public Methods

        public void ShowDialog(IWin32Window ownerWindow)
        {
            if (ownerWindow == null) throw new ArgumentNullException(nameof(ownerWindow));
            var saveDialog = GetSaveDialog();
            ESRI.ArcGIS.Catalog.IGxObject gxObject = null;
            try
            {
                if (saveDialog.DoModalSave(ownerWindow.Handle.ToInt32()))
                {
                    var newGeodatabaseName = saveDialog.Name;
                    if (string.IsNullOrEmpty(newGeodatabaseName)) return;
                    
                    gxObject = saveDialog.FinalLocation;
                    if (gxObject == null) return;
                    
                    // ChangeExtension replaces any extension the user typed: folder C:\Data with
                    // name Rain gives C:\Data\Rain.gdb, and name Rain.v2 also gives
                    // C:\Data\Rain.gdb.
                    var geodatabasePath = IO.Path.ChangeExtension(IO.Path.Combine(gxObject.FullName, newGeodatabaseName), GEODATABASE_FILE_EXTENSION);
                    // An existing geodatabase at the path is reported as a warning, and
                    // ProjectLocation stays null, so the manager creates nothing.
                    if (IO.Directory.Exists(geodatabasePath))
                    {
                        CommonUtils.ShowWarningMessage(ownerWindow, string.Format(Resources.GEODATABASE_EXISTS_AT_PATH_TEMPLATE, geodatabasePath));
                        return;
                    }
                    ProjectLocation = new BeldazaProjectLocation
                        {
                            DatabasePath = geodatabasePath,
                        };
                }
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(ownerWindow, ex.ToString());
            }
            finally
            {
                CommonUtils.ReleaseComObject(saveDialog);
                // gxObject is assigned only once a non-empty name was returned, so it may still be
                // null here.
                if (gxObject != null) CommonUtils.ReleaseComObject(gxObject);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Gets the save dialog.
        /// </summary>
        private IGxDialog GetSaveDialog()
        {
            var saveDialog = new GxDialogClass
            {
                Title = Properties.Resources.CHOOSE_PROJECT_DATABASE_FILE_LOCATION
            };
            saveDialog.AddFilter(new ESRI.ArcGIS.Catalog.GxFilterFileGeodatabasesClass(), true);

            return saveDialog;
        }
        #endregion
    }
}
