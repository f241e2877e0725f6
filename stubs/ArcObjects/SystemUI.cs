// The ArcObjects stand-in (ESRI.ArcGIS.SystemUI). ArcMap and its ArcObjects API are a host program that is not
// rebuilt here: only the types and members that the project's code uses; the interfaces that project classes
// implement have exactly the members those classes provide.
namespace ESRI.ArcGIS.SystemUI
{
    public enum esriCmdBarType
    {
        esriCmdBarTypeToolbar = 0,
        esriCmdBarTypeMenu = 1,
        esriCmdBarTypeShortcutMenu = 2
    }

    public interface ICommand
    {
        int Bitmap { get; }
        string Caption { get; }
        string Category { get; }
        bool Checked { get; }
        bool Enabled { get; }
        int HelpContextID { get; }
        string HelpFile { get; }
        string Message { get; }
        string Name { get; }
        string Tooltip { get; }
        void OnClick();
        void OnCreate(object hook);
    }

    public interface ITool
    {
        int Cursor { get; }
        bool Deactivate();
        bool OnContextMenu(int x, int y);
        void OnDblClick();
        void OnKeyDown(int keyCode, int shift);
        void OnKeyUp(int keyCode, int shift);
        void OnMouseDown(int button, int shift, int x, int y);
        void OnMouseMove(int button, int shift, int x, int y);
        void OnMouseUp(int button, int shift, int x, int y);
        void Refresh(int hdc);
    }

    public interface ICompletionNotify
    {
        void SetComplete();
    }

    public interface IToolControl
    {
        int hWnd { get; }
        bool OnDrop(esriCmdBarType barType);
        void OnFocus(ICompletionNotify complete);
    }

    public interface IMenuDef
    {
        string Caption { get; }
    }

    public interface IToolBarDef
    {
        string Caption { get; }
    }
}
