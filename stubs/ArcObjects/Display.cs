// The ArcObjects stand-in (ESRI.ArcGIS.Display: interfaces and enums). ArcMap and its ArcObjects API are a host
// program that is not rebuilt here: only the types and members that the project's code uses. Symbols and
// colours are plain objects that keep what is set on them (Display.Classes.cs).
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Display
{
    public enum esriColorRampAlgorithm
    {
        esriHSVAlgorithm = 0,
        esriCIELabAlgorithm = 1,
        esriLabLChAlgorithm = 2
    }

    public enum esriGradientFillStyle
    {
        esriGFSLinear = 0,
        esriGFSRectangular = 1,
        esriGFSCircular = 2,
        esriGFSBuffered = 3
    }

    public enum esriScreenCache
    {
        esriAllScreenCaches = -2,
        esriNoScreenCache = -1
    }

    public enum esriSimpleFillStyle
    {
        esriSFSSolid = 0,
        esriSFSNull = 1,
        esriSFSHollow = 1,
        esriSFSHorizontal = 2,
        esriSFSVertical = 3,
        esriSFSForwardDiagonal = 4,
        esriSFSBackwardDiagonal = 5,
        esriSFSCross = 6,
        esriSFSDiagonalCross = 7
    }

    public enum esriSimpleLineStyle
    {
        esriSLSSolid = 0,
        esriSLSDash = 1,
        esriSLSDot = 2,
        esriSLSDashDot = 3,
        esriSLSDashDotDot = 4,
        esriSLSNull = 5,
        esriSLSInsideFrame = 6
    }

    public enum esriSimpleMarkerStyle
    {
        esriSMSCircle = 0,
        esriSMSSquare = 1,
        esriSMSCross = 2,
        esriSMSX = 3,
        esriSMSDiamond = 4
    }

    public enum esriTextHorizontalAlignment
    {
        esriTHALeft = 0,
        esriTHACenter = 1,
        esriTHARight = 2,
        esriTHAFull = 3
    }

    public enum esriTextVerticalAlignment
    {
        esriTVATop = 0,
        esriTVACenter = 1,
        esriTVABaseline = 2,
        esriTVABottom = 3
    }

    public interface IColor
    {
        int RGB { get; set; }
        byte Transparency { get; set; }
    }

    public interface IRgbColor : IColor
    {
        int Red { get; set; }
        int Green { get; set; }
        int Blue { get; set; }
    }

    public interface IColorRamp
    {
        string Name { get; set; }
        int Size { get; set; }
        IEnumColors Colors { get; }
        void CreateRamp(out bool ok);
        IColor get_Color(int index);
    }

    public interface IAlgorithmicColorRamp : IColorRamp
    {
        esriColorRampAlgorithm Algorithm { get; set; }
        IColor FromColor { get; set; }
        IColor ToColor { get; set; }
    }

    public interface IEnumColors
    {
        IColor Next();
        void Reset();
    }

    public interface ISymbol
    {
    }

    public interface IMarkerSymbol
    {
        IColor Color { get; set; }
        double Size { get; set; }
        double Angle { get; set; }
        double XOffset { get; set; }
        double YOffset { get; set; }
    }

    public interface ILineSymbol
    {
        IColor Color { get; set; }
        double Width { get; set; }
    }

    public interface ICartographicLineSymbol : ILineSymbol
    {
    }

    public interface ILineProperties
    {
        ILineDecoration LineDecoration { get; set; }
        ITemplate Template { get; set; }
    }

    public interface IFillSymbol
    {
        IColor Color { get; set; }
        ILineSymbol Outline { get; set; }
    }

    public interface IGradientFillSymbol : IFillSymbol
    {
        IColorRamp ColorRamp { get; set; }
        double GradientAngle { get; set; }
        double GradientPercentage { get; set; }
        int IntervalCount { get; set; }
        esriGradientFillStyle Style { get; set; }
    }

    public interface ITextSymbol
    {
        IColor Color { get; set; }
        object Font { get; set; }
        esriTextHorizontalAlignment HorizontalAlignment { get; set; }
        esriTextVerticalAlignment VerticalAlignment { get; set; }
    }

    public interface ITemplate
    {
        double Interval { get; set; }
        void AddPatternElement(double mark, double gap);
    }

    public interface ILineDecoration
    {
        void AddElement(object lineDecorationElement);
    }

    public interface IDisplay
    {
    }

    public interface IDisplayTransformation
    {
        void FromMapPoint(IPoint mapPoint, out int x, out int y);
        IPoint ToMapPoint(int x, int y);
        double FromPoints(double points);
    }

    public interface IScreenDisplay : IDisplay
    {
        IDisplayTransformation DisplayTransformation { get; }
        int WindowDC { get; }
        short ActiveCache { get; }
        void StartDrawing(int hDC, short cacheID);
        void FinishDrawing();
        void SetSymbol(ISymbol sym);
        void DrawPoint(IGeometry geometry);
        void DrawMultipoint(IGeometry geometry);
        void DrawPolyline(IGeometry geometry);
        void DrawPolygon(IGeometry geometry);
        void Invalidate(IEnvelope rect, bool erase, short cacheID);
    }

    public interface IScreenDisplay2 : IScreenDisplay
    {
        void DrawRectangle(IEnvelope rectangle);
        void UpdateWindow();
        void Validate(short cacheID);
    }

    public interface ITimeDisplay
    {
        ITimeReference TimeReference { get; set; }
    }
}
