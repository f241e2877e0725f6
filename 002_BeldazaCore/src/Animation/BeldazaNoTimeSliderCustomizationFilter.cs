/*
 * A customization filter that intercepts attempts to invoke the time slider command and shows an
 * information message instead. Returning true for that command reports the event as handled; every
 * other event or command passes through with false.
 */
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;
using FenteLio;
using FenteLio.MelvoMex;
using Beldaza.Core.Properties;

namespace Beldaza.Core.Animation
{
    public class BeldazaNoTimeSliderCustomizationFilter : ICustomizationFilter
    {
        //ctor
        public BeldazaNoTimeSliderCustomizationFilter()
        {
            // The command's name is captured once, by instantiating its class, and compared with
            // each invoked command afterwards.
            TimeSliderCommandName = new TimeSliderWindowCommandClass().Name;
        }

        //API
        public IBeldazaApplicationContext ApplicationContext { get; set; }

        private string TimeSliderCommandName { get; set; }

        //ICustomizationFilter
        #region ICustomizationFilter Members

        public bool OnCustomizationEvent(esriCustomizationEvent custEventType, object eventCtx)
        {
            // Only command invocations are inspected; every other customization event type is left
            // alone.
            if (custEventType != esriCustomizationEvent.esriCEInvokeCommand)
                return false;
            var item = eventCtx as ICommandItem;
            // Contexts that are not command items, or items without a command, pass through.
            if (item==null || item.Command == null)
                return false;
            if (item.Command.Name == TimeSliderCommandName)
            {
                ((ISmartApplicationContext)ApplicationContext).ShowInfoMessage(Resources.CAN_T_USE_TIME_SLIDER);
                return true;
            }
            return false;
        }

        #endregion
    }
}
