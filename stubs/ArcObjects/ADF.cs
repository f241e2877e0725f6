// The ArcObjects stand-in (ESRI.ArcGIS.ADF: base classes, component-category registration, font conversion).
// ArcMap and its ArcObjects API are a host program that is not rebuilt here: only the types and members that
// the project's code uses. There is no registry of ArcGIS component categories: registration does nothing.
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.SystemUI;

namespace ESRI.ArcGIS.ADF.BaseClasses
{
    /// <summary>What a toolbar and a menu definition have in common in the stand-in: their items (command or
    /// sub-menu class ids) with group beginnings.</summary>
    public abstract class BaseCommandBarDef
    {
        private readonly List<KeyValuePair<Type, bool>> m_items = new List<KeyValuePair<Type, bool>>();
        private bool m_beginGroup;

        public abstract string Caption { get; }

        public abstract string Name { get; }

        /// <summary>The items in order, each with whether a group begins at it.</summary>
        public IList<KeyValuePair<Type, bool>> Items { get { return m_items.AsReadOnly(); } }

        protected void AddItem(Type type)
        {
            m_items.Add(new KeyValuePair<Type, bool>(type, m_beginGroup));
            m_beginGroup = false;
        }

        protected void BeginGroup()
        {
            m_beginGroup = true;
        }
    }

    /// <summary>A toolbar definition.</summary>
    public abstract class BaseToolbar : BaseCommandBarDef, IToolBarDef
    {
    }

    /// <summary>A menu definition.</summary>
    public abstract class BaseMenu : BaseCommandBarDef, IMenuDef
    {
    }
}

namespace ESRI.ArcGIS.ADF.CATIDs
{
    public static class ControlsCommands
    {
        public static void Register(string regKey) { }
        public static void Unregister(string regKey) { }
    }

    public static class GxExtensions
    {
        public static void Register(string regKey) { }
        public static void Unregister(string regKey) { }
    }

    public static class MxCommandBars
    {
        public static void Register(string regKey) { }
        public static void Unregister(string regKey) { }
    }

    public static class MxCommands
    {
        public static void Register(string regKey) { }
        public static void Unregister(string regKey) { }
    }

    public static class MxDockableWindows
    {
        public static void Register(string regKey) { }
        public static void Unregister(string regKey) { }
    }

    public static class MxExtension
    {
        public static void Register(string regKey) { }
        public static void Unregister(string regKey) { }
    }
}

namespace ESRI.ArcGIS.ADF.Connection.Local
{
    /// <summary>Converts between .NET and OLE types.</summary>
    public static class Converter
    {
        /// <summary>The font as the symbols keep it (the stand-in has no OLE font: the .NET font itself).</summary>
        public static object ToStdFont(System.Drawing.Font font)
        {
            return font;
        }
    }
}
