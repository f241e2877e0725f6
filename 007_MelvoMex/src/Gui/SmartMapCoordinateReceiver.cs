/*
 * Lets a checkbox-style tool button arm an ArcGIS coordinate tool so that one map click is handed
 * to a subclass. Checking the button finds the tool command by the subclass's GUID, registers this
 * object as the tool's receiver and makes it the application's current tool. Unchecking, a
 * delivered point or the tool's own deactivation all lead to DeactivateMapPointTool, which
 * unchecks the button, detaches as receiver and clears the current tool. A counter-based monitor
 * keeps these paths from re-entering one another when setting the tool or the button raises
 * further events.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using FenteLio.MelvoMex;
using MelvoMex.Utils;

namespace MelvoMex.Gui
{
    public abstract class SmartMapCoordinateReceiver : ICoordinateToolReceiver
    {
        #region Protected methods

        /// <summary>
        /// Identifies the command that implements ICoordinateTool. It is looked up as a braced GUID
        /// string.
        /// </summary>
        protected abstract Guid GetCoordinateToolGuid();
        /// <summary>
        /// Receives each non-empty clicked point; the tool is turned off after this returns.
        /// </summary>
        protected abstract void ProcessMapPoint(IPoint point);

        #endregion

        #region Properties

        /// <summary>
        /// Context and ToolButton must be set first. After this, the button's checked state drives
        /// activation.
        /// </summary>
        public void Initialize()
        {
            if (ToolButton == null)
            {
                throw new InvalidOperationException("Can't initialize without tool button");
            }

            if (Context == null)
            {
                throw new InvalidOperationException("Can't initialize without application context");
            }

            ToolButton.CheckedChanged += OnToolButtonCheckedChanged;
        }

        public ISmartApplicationContext Context { get; set; }

        public CheckBox ToolButton { get; set; }

        #endregion

        #region Public methods

        public void ActivateMapPointTool()
        {
            ICommandItem commandCommandItem = GetCoordinateToolCommandItem();
            if (commandCommandItem == null)
            {
                throw new Exception("commandItem is null");
            }

            var coordinateTool = commandCommandItem.Command as ICoordinateTool;
            if (coordinateTool == null)
            {
                throw new Exception("Selected tool doesn't support ICoordinateTool");
            }

            // Points picked with the tool now come back through this object's
            // ICoordinateToolReceiver methods.
            coordinateTool.CoordinateReceiver = this;
            coordinateTool.OwnerName = null;
            // If setting the current tool leads back into OnDeactiveTool or
            // DeactivateMapPointTool, both return at once while the monitor is entered, so the
            // activation is not undone.
            using (m_mapCoordinateToolMonitor.Enter())
            {
                Context.CurrentTool = commandCommandItem;
            }
        }

        public void DeactivateMapPointTool()
        {
            // Returns while an activation or deactivation is already under way; this stops the
            // steps below from recursing into this method.
            if (m_mapCoordinateToolMonitor.InProcess)
            {
                return;
            }

            using (m_mapCoordinateToolMonitor.Enter())
            {
                // The handler is detached while the box is unchecked, so clearing it does not call
                // back into this method.
                ToolButton.CheckedChanged -= OnToolButtonCheckedChanged;
                ToolButton.Checked = false;
                ToolButton.CheckedChanged += OnToolButtonCheckedChanged;

                ICommandItem commandCommandItem = GetCoordinateToolCommandItem();

                if (commandCommandItem != null)
                {
                    var coordinateTool = commandCommandItem.Command as ICoordinateTool;
                    // The receiver is cleared only if it is still this object, so another receiver
                    // that has taken over the tool keeps it.
                    if (coordinateTool != null && coordinateTool.CoordinateReceiver == this)
                    {
                        coordinateTool.CoordinateReceiver = null;
                    }
                    // The application's current tool is cleared only when it is this coordinate
                    // tool; any other active tool is left alone.
                    if (Context.CurrentTool != null && Context.CurrentTool.ID.Compare(commandCommandItem.ID))
                    {
                        DeactivateCurrentTool();
                    }
                }

                if (Context != null)
                {
                    Context.StatusBarText = string.Empty;
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Failures are shown to the user, because an event handler has no caller to pass them to.
        /// </summary>
        private void OnToolButtonCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (ToolButton.Checked)
                {
                    ActivateMapPointTool();
                }
                else
                {
                    DeactivateMapPointTool();
                }
            }
            catch (Exception ex)
            {
                ShowErrorMessageSafe(ex);
            }
        }

        private void ShowErrorMessageSafe(Exception ex)
        {
            ShowErrorMessageSafe(ex.ToString());
        }

        /// <summary>
        /// Falls back to a plain error box when there is no application context.
        /// </summary>
        private void ShowErrorMessageSafe(string message)
        {
            if (Context != null)
            {
                Context.ShowErrorMessage(message);
            }
            else
            {
                CommonUtils.ShowErrorMessage(null, message);
            }
        }

        /// <summary>
        /// A failure to clear the current tool is only traced, so the rest of deactivation still
        /// runs.
        /// </summary>
        private void DeactivateCurrentTool()
        {
            try
            {
                Context.CurrentTool = null;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Throws rather than returning null, so callers get either a command item or an exception.
        /// </summary>
        private ICommandItem GetCoordinateToolCommandItem()
        {
            if (Context == null)
            {
                throw new InvalidOperationException("Context is not specified");
            }

            // "B" formats the GUID as hyphenated hex digits enclosed in braces.
            string guidAsString = GetCoordinateToolGuid().ToString("B");
            ICommandItem commandItem = Context.GetOrCreateCommandItem(guidAsString);
            if (commandItem == null)
            {
                throw new Exception("Could nopt find the tool corresponding to GUID=" + guidAsString);
            }

            return commandItem;
        }

        #endregion

        #region Classes

        /// <summary>
        /// A re-entrancy counter, not a thread lock. Enter increments and returns itself, and
        /// Dispose decrements, so nested using blocks keep InProcess true until the outermost one
        /// ends.
        /// </summary>
        private class SimpleMonitor : IDisposable
        {
            private int m_counter = 0;

            public bool InProcess
            {
                get { return m_counter > 0; }
            }

            public IDisposable Enter()
            {
                m_counter++;
                return this;
            }

            public void Dispose()
            {
                m_counter--;
            }
        }

        private readonly SimpleMonitor m_mapCoordinateToolMonitor = new SimpleMonitor();



        /// <summary>
        /// Called when the coordinate tool is deactivated from outside. It is ignored while this
        /// class is itself switching tools, and errors are only traced.
        /// </summary>
        void ICoordinateToolReceiver.OnDeactiveTool(ICoordinateTool deactivatedTool)
        {
            try
            {
                if (!m_mapCoordinateToolMonitor.InProcess)
                {
                    DeactivateMapPointTool();
                }
            }
            catch (Exception exc)
            {
                System.Diagnostics.Trace.WriteLine(exc.ToString());
            }
        }

        /// <summary>
        /// A null or empty point is reported as an error and leaves the tool active. A valid point
        /// is processed and the tool is then turned off, so each activation yields one point.
        /// </summary>
        void ICoordinateToolReceiver.OnPointSelected(IPoint selectedPoint, string ownerName)
        {
            try
            {
                if (selectedPoint.IsNullOrEmpty())
                {
                    throw new Exception("Empty geometry is not allowed");
                }

                ProcessMapPoint(selectedPoint);

                DeactivateMapPointTool();
            }
            catch (Exception exc)
            {
                ShowErrorMessageSafe(exc);
            }
        }

        #endregion
    }
}
