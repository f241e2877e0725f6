// The ArcObjects stand-in (ESRI.ArcGIS.Framework: ArcMap's application object, its command bars, dockable
// windows and status bar). ArcMap is a host program that is not rebuilt here: these are plain objects that keep
// what is set on them. Where ArcMap finds a class in its component categories by a class id or ProgID, the
// application finds it among the classes the host hands it (Classes), by its [Guid] or [ProgId] attribute.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.Animation;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.SystemUI;

namespace ESRI.ArcGIS.Framework
{
    /// <summary>The running ArcMap application: one document with one map, the extensions, the current tool,
    /// the dockable windows, the data (graph) windows and the status bar.</summary>
    [Guid("510B256A-8434-59AA-8055-FE3418993154")]
    public class AppRefClass : IApplication, IMxApplication, IDockableWindowManager, IApplicationWindows
    {
        private readonly List<Type> m_classes = new List<Type>();
        private readonly List<IExtension> m_extensions = new List<IExtension>();
        private readonly List<DockableWindowClass> m_dockableWindows = new List<DockableWindowClass>();
        private ICommandItem m_currentTool;
        private bool m_deactivating;

        public AppRefClass()
        {
            StatusBar = new StatusBarClass();
            DataWindows = new SetClass();
            var document = new MxDocumentClass(this);
            Document = document;
            // ArcMap's own extension that the code looks up.
            m_extensions.Add(new AnimationExtensionClass(document));
        }

        /// <summary>The main window's handle (set by the host).</summary>
        public int hWnd { get; set; }

        public IDocument Document { get; private set; }

        public IStatusBar StatusBar { get; private set; }

        public ISet DataWindows { get; private set; }

        /// <summary>The classes that ArcMap's component categories name (extensions, command bars, commands,
        /// dockable windows).</summary>
        public IList<Type> Classes { get { return m_classes; } }

        /// <summary>The loaded extensions.</summary>
        public IList<IExtension> Extensions { get { return m_extensions; } }

        /// <summary>The dockable windows created so far.</summary>
        public IList<DockableWindowClass> DockableWindows { get { return m_dockableWindows.AsReadOnly(); } }

        /// <summary>The filter given while customization is locked, else null.</summary>
        public ICustomizationFilter CustomizationFilter { get; private set; }

        /// <summary>Setting a tool deactivates the previous one (it stays current if it refuses) and clicks
        /// the new one; what the previous tool sets while it deactivates is ignored.</summary>
        public ICommandItem CurrentTool
        {
            get { return m_currentTool; }
            set
            {
                if (m_deactivating || ReferenceEquals(m_currentTool, value)) return;
                var previous = m_currentTool == null ? null : m_currentTool.Command as ITool;
                if (previous != null)
                {
                    m_deactivating = true;
                    try
                    {
                        if (!previous.Deactivate()) return;
                    }
                    finally
                    {
                        m_deactivating = false;
                    }
                }
                m_currentTool = value;
                if (value != null && value.Command != null) value.Command.OnClick();
            }
        }

        public IExtension FindExtensionByCLSID(UID extensionCLSID)
        {
            return m_extensions.FirstOrDefault(e => Matches(e.GetType(), extensionCLSID));
        }

        public IExtension FindExtensionByName(string extensionName)
        {
            return m_extensions.FirstOrDefault(e => e.Name == extensionName);
        }

        public void LockCustomization(string password, ICustomizationFilter custFilter)
        {
            CustomizationFilter = custFilter;
        }

        public void UnlockCustomization(string password)
        {
            CustomizationFilter = null;
        }

        /// <summary>The dockable window of the definition class with that id, created (and its definition
        /// hooked to this application) on the first request; null for an unknown id.</summary>
        public IDockableWindow GetDockableWindow(UID dockWindowID)
        {
            var window = m_dockableWindows.FirstOrDefault(w => Matches(w.Definition.GetType(), dockWindowID));
            if (window != null) return window;
            var type = FindClass(dockWindowID);
            if (type == null || !typeof(IDockableWindowDef).IsAssignableFrom(type)) return null;
            var definition = (IDockableWindowDef)Activator.CreateInstance(type);
            definition.OnCreate(this);
            window = new DockableWindowClass(definition);
            m_dockableWindows.Add(window);
            return window;
        }

        /// <summary>The class with that class id or ProgID, else null.</summary>
        public Type FindClass(object identifier)
        {
            return m_classes.FirstOrDefault(t => Matches(t, identifier));
        }

        /// <summary>Whether a class has that id: "{GUID}" (any case, braces optional) or its ProgID.</summary>
        public static bool Matches(Type type, object identifier)
        {
            var uid = identifier as IUID;
            var text = Convert.ToString(uid != null ? uid.Value : identifier);
            if (string.IsNullOrEmpty(text)) return false;
            Guid guid;
            if (Guid.TryParse(text, out guid)) return type.GUID == guid;
            var progId = (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute), false);
            return string.Equals(progId != null ? progId.Value : type.FullName, text, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>An item on a command bar: a command, or a menu or toolbar (<see cref="CommandBarClass"/>).</summary>
    public class CommandItemClass : ICommandItem
    {
        private readonly AppRefClass m_application;

        public CommandItemClass(AppRefClass application, UID id, ICommand command)
        {
            m_application = application;
            ID = id;
            Command = command;
            Reset();
        }

        public string Caption { get; set; }

        public ICommand Command { get; private set; }

        public UID ID { get; private set; }

        /// <summary>Whether a group begins at this item on its bar.</summary>
        public bool Group { get; set; }

        protected AppRefClass Application { get { return m_application; } }

        /// <summary>A tool becomes the current tool; any other command is clicked.</summary>
        public void Execute()
        {
            if (Command is ITool) m_application.CurrentTool = this;
            else if (Command != null) Command.OnClick();
        }

        public virtual void Reset()
        {
            if (Command != null) Caption = Command.Caption;
        }
    }

    /// <summary>A toolbar or menu: built from its definition (<c>BaseToolbar</c>/<c>BaseMenu</c> items), or one of
    /// ArcMap's own bars.</summary>
    public class CommandBarClass : CommandItemClass, ICommandBar
    {
        private readonly List<ICommandItem> m_items = new List<ICommandItem>();

        public CommandBarClass(AppRefClass application, UID id, object definition)
            : base(application, id, null)
        {
            Definition = definition;
            Reset();
        }

        /// <summary>The toolbar or menu definition, null for ArcMap's own bars.</summary>
        public object Definition { get; private set; }

        /// <summary>Whether the bar is a toolbar (else a menu).</summary>
        public bool IsToolbar { get { return Definition is IToolBarDef; } }

        public int Count { get { return m_items.Count; } }

        public ICommandItem this[int index] { get { return m_items[index]; } }

        /// <summary>Creates the item of that class id (its command created once per application) and puts it at
        /// index (at the end when the index is missing).</summary>
        public ICommandItem Add(UID id, object index = null)
        {
            var item = ((CommandBarsClass)Application.Document.CommandBars).CreateItem(id);
            if (item == null) return null;
            if (index is int && (int)index >= 0 && (int)index < m_items.Count) m_items.Insert((int)index, item);
            else m_items.Add(item);
            return item;
        }

        public ICommandItem Find(object identifier, bool noRecurse = false)
        {
            foreach (var item in m_items)
            {
                if (CommandBarsClass.Matches(item, identifier)) return item;
                var bar = item as CommandBarClass;
                var found = noRecurse || bar == null ? null : bar.Find(identifier);
                if (found != null) return found;
            }
            return null;
        }

        public override void Reset()
        {
            var toolbar = Definition as IToolBarDef;
            var menu = Definition as IMenuDef;
            if (toolbar != null) Caption = toolbar.Caption;
            else if (menu != null) Caption = menu.Caption;
        }

        internal void AddItem(ICommandItem item)
        {
            m_items.Add(item);
        }
    }

    /// <summary>The document's command bars: ArcMap's main menu (with its Help menu) and the toolbars the host
    /// creates; commands created outside any bar are kept too.</summary>
    public class CommandBarsClass : ICommandBars
    {
        public const string MAIN_MENU_PROG_ID = "esriArcMapUI.MxMenuBar";
        public const string HELP_MENU_PROG_ID = "esriArcMapUI.MxHelpMenu";

        private readonly AppRefClass m_application;
        private readonly List<CommandBarClass> m_bars = new List<CommandBarClass>();
        private readonly List<ICommandItem> m_looseItems = new List<ICommandItem>();
        private readonly Dictionary<Type, ICommand> m_commands = new Dictionary<Type, ICommand>();

        public CommandBarsClass(AppRefClass application)
        {
            m_application = application;
            var mainMenu = new CommandBarClass(application, new UIDClass { Value = MAIN_MENU_PROG_ID }, null) { Caption = "Main Menu" };
            mainMenu.AddItem(new CommandBarClass(application, new UIDClass { Value = HELP_MENU_PROG_ID }, null) { Caption = "Help" });
            m_bars.Add(mainMenu);
        }

        /// <summary>The bars: ArcMap's main menu first, then the toolbars created.</summary>
        public IList<CommandBarClass> Bars { get { return m_bars.AsReadOnly(); } }

        /// <summary>Creates the toolbar of that class id and shows it (adds it to <see cref="Bars"/>).</summary>
        public CommandBarClass CreateToolbar(object identifier)
        {
            var bar = CreateItem(identifier) as CommandBarClass;
            if (bar != null) m_bars.Add(bar);
            return bar;
        }

        public ICommandItem Find(object identifier, bool noRecurse, bool noCreate)
        {
            foreach (var bar in m_bars)
            {
                if (Matches(bar, identifier)) return bar;
                var found = bar.Find(identifier, noRecurse);
                if (found != null) return found;
            }
            var item = m_looseItems.FirstOrDefault(i => Matches(i, identifier));
            if (item != null || noCreate) return item;
            item = CreateItem(identifier);
            if (item != null) m_looseItems.Add(item);
            return item;
        }

        /// <summary>A new item of the class with that id: a bar with its items for a toolbar or menu definition,
        /// else the command's item (the command is created and given the application once); null for an unknown
        /// class.</summary>
        public ICommandItem CreateItem(object identifier)
        {
            var type = m_application.FindClass(identifier);
            if (type == null) return null;
            var id = new UIDClass { Value = type.GUID.ToString("B") };
            if (typeof(IToolBarDef).IsAssignableFrom(type) || typeof(IMenuDef).IsAssignableFrom(type))
            {
                var definition = Activator.CreateInstance(type);
                var bar = new CommandBarClass(m_application, id, definition);
                foreach (var entry in ((BaseCommandBarDef)definition).Items)
                {
                    var item = CreateItem(new UIDClass { Value = entry.Key.GUID.ToString("B") });
                    if (item == null) continue;
                    ((CommandItemClass)item).Group = entry.Value;
                    bar.AddItem(item);
                }
                return bar;
            }
            ICommand command;
            if (!m_commands.TryGetValue(type, out command))
            {
                command = (ICommand)Activator.CreateInstance(type);
                m_commands.Add(type, command);
                command.OnCreate(m_application);
            }
            return new CommandItemClass(m_application, id, command);
        }

        internal static bool Matches(ICommandItem item, object identifier)
        {
            var uid = identifier as IUID;
            var text = Convert.ToString(uid != null ? uid.Value : identifier);
            if (string.Equals(Convert.ToString(item.ID.Value), text, StringComparison.OrdinalIgnoreCase)) return true;
            var bar = item as CommandBarClass;
            object definition = bar != null ? bar.Definition : item.Command;
            return definition != null && AppRefClass.Matches(definition.GetType(), text);
        }
    }

    /// <summary>A dockable window around its definition: whether it is shown and where it is docked.</summary>
    public class DockableWindowClass : IDockableWindow
    {
        private bool m_visible;

        public DockableWindowClass(IDockableWindowDef definition)
        {
            Definition = definition;
        }

        public IDockableWindowDef Definition { get; private set; }

        public esriDockFlags DockFlags { get; private set; }

        public object UserData { get { return Definition.UserData; } }

        public void Dock(esriDockFlags dockFlags)
        {
            DockFlags = dockFlags;
            if (dockFlags == esriDockFlags.esriDockHide) m_visible = false;
            else if (dockFlags == esriDockFlags.esriDockShow) m_visible = true;
        }

        public bool IsVisible()
        {
            return m_visible;
        }

        public void Show(bool show)
        {
            m_visible = show;
        }
    }

    /// <summary>ArcMap's status bar: its message panes and its progress bar.</summary>
    public class StatusBarClass : IStatusBar
    {
        private readonly Dictionary<int, string> m_messages = new Dictionary<int, string>();
        private readonly StepProgressorClass m_progressBar = new StepProgressorClass();

        public IStepProgressor ProgressBar { get { return m_progressBar; } }

        public bool ProgressBarVisible { get { return m_progressBar.Visible; } }

        public void ShowProgressBar(string message, int min, int max, int step, bool onePanel)
        {
            m_progressBar.Message = message;
            m_progressBar.MinRange = min;
            m_progressBar.MaxRange = max;
            m_progressBar.StepValue = step;
            m_progressBar.Position = min;
            m_progressBar.Show();
        }

        public void HideProgressBar()
        {
            m_progressBar.Hide();
        }

        public string get_Message(int pane)
        {
            string message;
            return m_messages.TryGetValue(pane, out message) ? message : string.Empty;
        }

        public void set_Message(int pane, string message)
        {
            m_messages[pane] = message;
        }
    }

    /// <summary>A step progressor that keeps its range, position and message.</summary>
    public class StepProgressorClass : IStepProgressor
    {
        public string Message { get; set; }
        public int MinRange { get; set; }
        public int MaxRange { get; set; }
        public int StepValue { get; set; }
        public int Position { get; set; }
        public bool Visible { get; private set; }

        public int OffsetPosition(int offsetValue)
        {
            Position += offsetValue;
            return Position;
        }

        public void Step()
        {
            Position = Math.Min(MaxRange, Position + StepValue);
        }

        public void Show()
        {
            Visible = true;
        }

        public void Hide()
        {
            Visible = false;
        }
    }
}
