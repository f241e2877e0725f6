/*
 * A map tool that turns a click of mouse button 1 into a map point and hands that point, tagged
 * with OwnerName, to whatever CoordinateReceiver has been attached. The receiver is also told when
 * the tool is deactivated, before the base deactivation runs. Both OwnerName and
 * CoordinateReceiver are set from outside. With no receiver, the click is still converted to a map
 * point, but the point is not passed on.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using Beldaza.Extension.Prototypes;
using Beldaza.Extension.Properties;
using FenteLio.MelvoMex;
using ISmartApplicationContext = FenteLio.MelvoMex.ISmartApplicationContext;

namespace Beldaza.Extension.Controls
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None), Guid("DE98C319-4826-4b71-ABCA-F63A0FAB89AB"),
       ProgId("MelvoMex.Gui.CoordinateTool")]
    public class BeldazaCoordinateTool : BeldazaMxTool, ICoordinateTool
    {
        public BeldazaCoordinateTool()
        {
            CurrentCursor = Cursors.Cross;
            ResetCategory();
            ResetCaptionMessageTooltip();
            Name = "Galrovel.CoordinateTool";
        }

        public override void ResetCaptionMessageTooltip()
        {
            Tooltip = Caption = Message = Resources.COORDINATE_TOOL_CAPTION;
        }

        public string OwnerName { get; set; }
        public ICoordinateToolReceiver CoordinateReceiver { get; set; }

        public override void OnMouseDown(int button, int shift, int x, int y)
        {
            // Only button value 1 is handled; any other button returns before a map point is
            // computed.
            if (button != 1)
            {
                return;
            }

            try
            {
                IPoint point = Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
                if (CoordinateReceiver != null)
                {
                    CoordinateReceiver.OnPointSelected(point, OwnerName);
                }
            }
            catch (Exception ex)
            {
                // Failures in the coordinate conversion or inside the receiver are shown to the
                // user instead of leaving the handler.
                Context.ShowErrorMessage(ex.ToString());
            }
        }

        public override bool OnDeactivate()
        {
            try
            {
                if (CoordinateReceiver != null)
                {
                    CoordinateReceiver.OnDeactiveTool(this);
                }

                return base.OnDeactivate();
            }
            catch (Exception ex)
            {
                // If the receiver or the base deactivation throws, the error is only traced and
                // the method falls through to return true, so the tool can still be deactivated.
                Trace.WriteLine(ex.ToString());
            }

            return true;
        }
    }
}
