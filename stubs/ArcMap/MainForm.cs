// The host example (stand-in for ArcMap): its window. ArcMap's main menu and each toolbar are shown as buttons
// (each command created and given the application once, Enabled and Checked polled, OnClick on a click, a tool
// made the current tool, a tool control's own control shown), the map's layers are listed, clicks on the map go to
// the current tool, dockable windows are shown when asked and the status bar's message and progress are shown.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.SystemUI;

namespace ArcMap
{
    public class MainForm : Form
    {
        private readonly MenuStrip m_menu = new MenuStrip();
        /// <summary>
        /// Only lists layer names and visibility; clicking a line changes nothing, unlike ArcMap's
        /// table of contents, where a layer's check box switches its visibility.
        /// </summary>
        private readonly ListBox m_layers = new ListBox { Dock = DockStyle.Left, Width = 180, IntegralHeight = false };
        /// <summary>
        /// Nothing is drawn on this panel: it only sizes the display transformation and passes
        /// mouse events to the current tool, whereas ArcMap draws the focus map's layers in its
        /// view.
        /// </summary>
        private readonly Panel m_map = new Panel { Dock = DockStyle.Fill, BackColor = Color.White, BorderStyle = BorderStyle.Fixed3D };
        /// <summary>
        /// All dockable windows open as tabs of one panel on the right, unlike ArcMap, where each
        /// window can be docked at any side or float on its own.
        /// </summary>
        private readonly TabControl m_dockables = new TabControl { Dock = DockStyle.Right, Width = 260, Visible = false };
        private readonly ToolStripStatusLabel m_message = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
        private readonly ToolStripProgressBar m_progress = new ToolStripProgressBar { Visible = false };
        private readonly Timer m_poll = new Timer { Interval = 250 };
        private readonly Dictionary<ToolStripItem, ICommandItem> m_buttons = new Dictionary<ToolStripItem, ICommandItem>();
        private readonly List<ToolStripItem> m_menuButtons = new List<ToolStripItem>();
        private readonly Dictionary<DockableWindowClass, TabPage> m_dockablePages = new Dictionary<DockableWindowClass, TabPage>();
        private AppRefClass m_application;
        private string m_menuShape;

        public MainForm()
        {
            Text = "ArcMap (host example)";
            Size = new Size(1200, 700);
            var status = new StatusStrip();
            status.Items.AddRange(new ToolStripItem[] { m_message, m_progress });
            Controls.Add(m_map);
            Controls.Add(m_dockables);
            Controls.Add(m_layers);
            Controls.Add(status);
            Controls.Add(m_menu);
            MainMenuStrip = m_menu;
            m_map.Resize += (s, e) => SetDeviceFrame();
            // Only mouse button, move and double-click events reach the current tool; key presses
            // and context menus are not passed on, whereas ArcMap also calls the tool's OnKeyDown,
            // OnKeyUp and OnContextMenu.
            m_map.MouseDown += (s, e) => ToTool(t => t.OnMouseDown(Button(e), Shift(), e.X, e.Y));
            m_map.MouseMove += (s, e) => ToTool(t => t.OnMouseMove(Button(e), Shift(), e.X, e.Y));
            m_map.MouseUp += (s, e) => ToTool(t => t.OnMouseUp(Button(e), Shift(), e.X, e.Y));
            m_map.DoubleClick += (s, e) => ToTool(t => t.OnDblClick());
            m_poll.Tick += (s, e) => Poll();
        }

        /// <summary>The application, once the window has started it.</summary>
        public AppRefClass ArcMapApplication { get { return m_application; } }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                m_application = ArcMapHost.Start(ArcMapHost.DefaultPlugInPath, Handle.ToInt32());
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.ToString(), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_application = new AppRefClass { hWnd = Handle.ToInt32() };
            }
            var bars = ((CommandBarsClass)m_application.Document.CommandBars).Bars;
            foreach (var toolbar in bars.Where(b => b.IsToolbar).Reverse())
            {
                var strip = new ToolStrip { Text = toolbar.Caption };
                AddItems(strip.Items, toolbar, true, new List<ToolStripItem>());
                Controls.Add(strip);
                Controls.SetChildIndex(strip, Controls.GetChildIndex(m_layers) + 1);
            }
            SetDeviceFrame();
            Poll();
            m_poll.Start();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (m_application != null && !e.Cancel)
            {
                e.Cancel = !ArcMapHost.Shutdown(m_application);
            }
            if (!e.Cancel) m_poll.Stop();
        }

        private void AddItems(ToolStripItemCollection target, ICommandBar bar, bool toolbar, List<ToolStripItem> created)
        {
            for (int i = 0; i < bar.Count; i++)
            {
                var item = bar[i];
                if (((CommandItemClass)item).Group && target.Count > 0) target.Add(new ToolStripSeparator());
                var menu = item as CommandBarClass;
                var control = item.Command as IToolControl;
                ToolStripItem button;
                if (menu != null)
                {
                    var dropDown = toolbar ? (ToolStripDropDownItem)new ToolStripDropDownButton(menu.Caption) : new ToolStripMenuItem(menu.Caption);
                    AddItems(dropDown.DropDownItems, menu, false, created);
                    button = dropDown;
                }
                else if (control != null && toolbar && control.OnDrop(esriCmdBarType.esriCmdBarTypeToolbar))
                {
                    var hosted = Control.FromHandle(new IntPtr(control.hWnd));
                    hosted.Enter += (s, e) => control.OnFocus(new CompletionNotify());
                    button = new ToolStripControlHost(hosted) { ToolTipText = item.Command.Tooltip };
                    m_buttons.Add(button, item);
                    created.Add(button);
                }
                else
                {
                    button = toolbar ? new ToolStripButton { DisplayStyle = ToolStripItemDisplayStyle.Text } : (ToolStripItem)new ToolStripMenuItem();
                    button.ToolTipText = item.Command.Tooltip;
                    // The command runs once the click is done: a command that waits (LICENSE waits for the
                    // wizard) must not keep the mouse held by the toolbar.
                    button.Click += (s, e) => BeginInvoke((Action)(() => Run(item.Execute)));
                    m_buttons.Add(button, item);
                    created.Add(button);
                }
                target.Add(button);
            }
        }

        /// <summary>What ArcMap polls: each command's Enabled and Checked and each item's caption; the main menu
        /// (rebuilt when its items change), the map's layers, the dockable windows and the status bar.</summary>
        private void Poll()
        {
            var mainMenu = ((CommandBarsClass)m_application.Document.CommandBars).Bars[0];
            var menuShape = Shape(mainMenu);
            if (menuShape != m_menuShape)
            {
                m_menuShape = menuShape;
                m_menuButtons.ForEach(b => m_buttons.Remove(b));
                m_menuButtons.Clear();
                m_menu.Items.Clear();
                AddItems(m_menu.Items, mainMenu, false, m_menuButtons);
            }
            foreach (var pair in m_buttons)
            {
                var command = pair.Value.Command;
                pair.Key.Enabled = command.Enabled;
                if (pair.Key is ToolStripControlHost) continue;
                pair.Key.Text = pair.Value.Caption;
                var button = pair.Key as ToolStripButton;
                var menuItem = pair.Key as ToolStripMenuItem;
                if (button != null) button.Checked = command.Checked;
                if (menuItem != null) menuItem.Checked = command.Checked;
            }
            var layers = new List<string>();
            ListLayers(m_application.Document is ESRI.ArcGIS.ArcMapUI.IMxDocument
                ? ((ESRI.ArcGIS.ArcMapUI.IMxDocument)m_application.Document).FocusMap : null, layers);
            if (!layers.SequenceEqual(m_layers.Items.Cast<string>()))
            {
                m_layers.Items.Clear();
                m_layers.Items.AddRange(layers.ToArray());
            }
            PollDockables();
            // Only the status bar's first pane is shown; ArcMap's status bar also shows its other
            // panes, such as the map coordinates.
            m_message.Text = m_application.StatusBar.get_Message(0);
            var statusBar = (StatusBarClass)m_application.StatusBar;
            m_progress.Visible = statusBar.ProgressBarVisible;
            if (statusBar.ProgressBarVisible)
            {
                var progress = statusBar.ProgressBar;
                m_progress.Minimum = progress.MinRange;
                m_progress.Maximum = Math.Max(progress.MinRange, progress.MaxRange);
                m_progress.Value = Math.Max(m_progress.Minimum, Math.Min(m_progress.Maximum, progress.Position));
            }
        }

        private static string Shape(ICommandBar bar)
        {
            var shape = new StringBuilder();
            for (int i = 0; i < bar.Count; i++)
            {
                shape.Append(bar[i].ID.Value).Append('(');
                var menu = bar[i] as ICommandBar;
                if (menu != null) shape.Append(Shape(menu));
                shape.Append(')');
            }
            return shape.ToString();
        }

        private static void ListLayers(IMap map, List<string> layers)
        {
            if (map == null) return;
            layers.Add(((MapClass)map).Name);
            for (int i = 0; i < map.LayerCount; i++) ListLayer(map.get_Layer(i), 1, layers);
        }

        private static void ListLayer(ILayer layer, int depth, List<string> layers)
        {
            layers.Add(new string(' ', 3 * depth) + (layer.Visible ? "[x] " : "[ ] ") + layer.Name);
            var composite = layer as ICompositeLayer;
            if (composite == null) return;
            for (int i = 0; i < composite.Count; i++) ListLayer(composite.get_Layer(i), depth + 1, layers);
        }

        private void PollDockables()
        {
            foreach (var window in m_application.DockableWindows)
            {
                TabPage page;
                m_dockablePages.TryGetValue(window, out page);
                if (window.IsVisible() && page == null)
                {
                    page = new TabPage(window.Definition.Caption);
                    var content = Control.FromHandle(new IntPtr(window.Definition.ChildHWND));
                    // The window is as wide as its content, as a user would size it in ArcMap.
                    m_dockables.Width = Math.Max(m_dockables.Width, content.Width + 12);
                    content.Dock = DockStyle.Fill;
                    page.Controls.Add(content);
                    m_dockables.TabPages.Add(page);
                    m_dockablePages.Add(window, page);
                }
                else if (!window.IsVisible() && page != null)
                {
                    // Mono's tab control fails when the focus leaves a page that it is losing: it goes elsewhere first.
                    if (page.Contains(ActiveControl)) ActiveControl = m_layers;
                    m_dockables.TabPages.Remove(page);
                    m_dockablePages.Remove(window);
                }
            }
            m_dockables.Visible = m_dockablePages.Count > 0;
        }

        private void SetDeviceFrame()
        {
            if (m_application == null) return;
            var view = ((ESRI.ArcGIS.ArcMapUI.IMxDocument)m_application.Document).ActiveView;
            var transformation = (DisplayTransformationClass)view.ScreenDisplay.DisplayTransformation;
            transformation.DeviceWidth = m_map.ClientSize.Width;
            transformation.DeviceHeight = m_map.ClientSize.Height;
        }

        private void ToTool(Action<ITool> action)
        {
            var item = m_application == null ? null : m_application.CurrentTool;
            var tool = item == null ? null : item.Command as ITool;
            if (tool != null) Run(() => action(tool));
        }

        private static int Button(MouseEventArgs e)
        {
            return (e.Button == MouseButtons.Left ? 1 : 0) | (e.Button == MouseButtons.Right ? 2 : 0) | (e.Button == MouseButtons.Middle ? 4 : 0);
        }

        private static int Shift()
        {
            return ((ModifierKeys & Keys.Shift) != 0 ? 1 : 0) | ((ModifierKeys & Keys.Control) != 0 ? 2 : 0) | ((ModifierKeys & Keys.Alt) != 0 ? 4 : 0);
        }

        /// <summary>An error that a command lets through is shown, as ArcMap does, and the host goes on.</summary>
        private void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.ToString(), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private sealed class CompletionNotify : ICompletionNotify
        {
            /// <summary>
            /// Does nothing, so a tool control that reports through this call that it has finished
            /// gets no response here, unlike ArcMap, which is notified by it.
            /// </summary>
            public void SetComplete()
            {
            }
        }
    }
}
