/*
 * Declares the disposable holder of application logic, exposing the application, a replaceable
 * animator, the diagrams and the file service factory.
 */
using ESRI.ArcGIS.Framework;
using FenteLio.MelvoMex;
namespace FenteLio
{
    public interface IBeldazaApplicationLogics : System.IDisposable
    {
        IBeldazaApplication Application { get; }
        IBeldazaAnimator Animator { get; set; }
        IBeldazaDiagrams Diagrams { get; }
        IBeldazaFileServiceFactory FileServiceFactory { get; }
    }
}
