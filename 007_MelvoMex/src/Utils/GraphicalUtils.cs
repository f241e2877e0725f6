using System; 
using System.Drawing; 
using System.Windows.Forms; 

using ESRI.ArcGIS.esriSystem; 
using ESRI.ArcGIS.Geodatabase; 
using ESRI.ArcGIS.Geometry; 
using ESRI.ArcGIS.Display; 
using ESRI.ArcGIS.SystemUI; 
using ESRI.ArcGIS.Carto; 

using Converter = ESRI.ArcGIS.ADF.Connection.Local.Converter; 

using FenteLio.MelvoMex;

namespace MelvoMex.Utils
{ 
	/// <summary> 
	/// Provides a set of graphical utility functions. 
	/// </summary> 
	public static class GraphicalUtils
	{ 
		/// <summary>
		/// Gets a color ramp.
		/// </summary>
		/// <param name="size">The number of colors in the ramp.</param>
		/// <param name="fromColor"></param>
		/// <param name="toColor"></param>
		/// <returns></returns>
		public static IColorRamp GetColorRamp(int size, IRgbColor fromColor, IRgbColor toColor)
		{
			IAlgorithmicColorRamp colorRamp = new AlgorithmicColorRampClass();
			colorRamp.Algorithm = esriColorRampAlgorithm.esriHSVAlgorithm;
			colorRamp.FromColor = fromColor;
			colorRamp.ToColor = toColor;
			colorRamp.Size = size;
			bool valid;
			colorRamp.CreateRamp(out valid);

			// Returns null rather than an unbuilt ramp when CreateRamp reports failure, so callers
			// must check for null.
			return valid ? colorRamp : null;
		}

		/// <summary>
		/// Returns the Standard Red to Green color ramp.
		/// </summary>
		/// <param name="size">The size.</param>
		/// <returns></returns>
		public static IColorRamp GetStandardRedToGreenColorRamp(int size)
		{
			IAlgorithmicColorRamp colorRamp = new AlgorithmicColorRampClass();
			colorRamp.Size = size;
			// The red end is FromColor and the dark-green end is ToColor, so index 0 of the ramp
			// is red and the last index is green.
			colorRamp.FromColor = CreateColor(0xff, 0x00, 0x00);
			colorRamp.ToColor = CreateColor(0x00, 0x80, 0x00);
			colorRamp.Algorithm = esriColorRampAlgorithm.esriHSVAlgorithm;

			bool valid;
			colorRamp.CreateRamp(out valid);

			return valid ? colorRamp : null;
		}

		/// <summary>
		/// Gets a random color ramp.
		/// </summary>
		/// <param name="size">The number of colors in the ramp.</param>
		/// <returns></returns>
		public static IColorRamp GetRandomColorRamp(int size)
		{
			// No colours are set here, so the ramp uses the RandomColorRamp defaults and returns
			// null when CreateRamp fails.
			IColorRamp colorRamp = new RandomColorRampClass();
			colorRamp.Size = size;

			bool valid;
			colorRamp.CreateRamp(out valid);

			return valid ? colorRamp : null;
		}

		/// <summary>
		/// Создает класс IRgbColor по цвету rgb и процента прозрачности.
		/// </summary>
		/// <param name="rgb">Цвет. 4 байта. Старший байт значения не имеет.</param>
		/// <param name="percentTransparency">Процент прозрачности.</param>
		/// <returns></returns>
		public static IRgbColor CreateColor(int rgb, double percentTransparency)
		{
			// Builds the colour first and then overwrites its Transparency byte, so the opacity
			// always comes from the percentage and never from the top byte of rgb.
			IRgbColor rgbColor = CreateColor(rgb);
			if (percentTransparency < 0.0)
				percentTransparency = 0.0;
			else if (percentTransparency > 100.0)
				percentTransparency = 100.0;


			// Example: 0% gives 255 and 100% gives 0, so 25% gives 255 - 63.75, truncated to 191.
			// Percentages outside 0..100 are clamped first, so the cast to byte cannot wrap.
			int transparency = (int) (255.0/* обратный процент прозрачности */ - percentTransparency*255.0/100.0);
			rgbColor.Transparency = (byte) transparency;

			return rgbColor;
		}

		/// <summary>
		/// Создает класс IRgbColor по цвету rgb.
		/// </summary>
		/// <param name="rgb">Цвет. 4 байта. Старший байт значения не имеет.</param>
		/// <returns></returns>
		public static IRgbColor CreateColor(int rgb)
		{
			IRgbColor rgbColor = new RgbColorClass();
			// The value is an OLE (Win32) colour, with red in the low byte and blue in the third
			// byte, so a packed value of 0xRRGGBB from other sources has red and blue swapped.
			rgbColor.RGB = rgb;

			return rgbColor;
		}

		/// <summary>
		/// Создает класс IRgbColor по цветам rgb и процента прозрачности.
		/// </summary>
		/// <param name="red">Красная составляющая цвета.</param>
		/// <param name="green">Зеленая составляющая цвета.</param>
		/// <param name="blue">Синяя составляющая цвета.</param>
		/// <param name="percentTransparency">Процент прозрачности.</param>
		/// <returns></returns>
		public static IRgbColor CreateColor(int red, int green, int blue, double percentTransparency)
		{
			return CreateColor(GetRGBColor(red, green, blue), percentTransparency);
		}

		/// <summary>
		/// Создает класс IRgbColor по цветам rgb.
		/// </summary>
		/// <param name="red">Красная составляющая цвета.</param>
		/// <param name="green">Зеленая составляющая цвета.</param>
		/// <param name="blue">Синяя составляющая цвета.</param>
		/// <returns></returns>
		public static IRgbColor CreateColor(int red, int green, int blue)
		{
			return CreateColor(GetRGBColor(red, green, blue));
		}
		
		/// <summary>
		/// Создает целочисленный цвет по компонентам rgb в формате ole (Win32).
		/// </summary>
		/// <param name="red">Красная составляющая цвета.</param>
		/// <param name="green">Зеленая составляющая цвета.</param>
		/// <param name="blue">Синяя составляющая цвета.</param>
		/// <returns></returns>
		public static int GetRGBColor(int red, int green, int blue)
		{
			// Color.FromArgb throws ArgumentException when a component is outside 0..255, so bad
			// components are rejected rather than wrapped.
			return GetRGBColor(Color.FromArgb(red, green, blue));
		}

		public static int GetRGBColor(Color color)
		{
			// ToOle packs the colour as 0x00BBGGRR and drops alpha. Example: (255, 0, 0) gives
			// 0x0000FF.
			return ColorTranslator.ToOle(color);
		}

		public static System.Drawing.Color Convert(this IColor esriColor)
		{
			// Only the RGB value is read, so the transparency of the source colour is lost.
			return System.Drawing.ColorTranslator.FromOle(esriColor.RGB);
		}

		public static IRgbColor Convert(System.Drawing.Color color)
		{
			return CreateColor(GetRGBColor(color));
		}

		/// <summary>
		/// Creates the marker element.
		/// </summary>
		/// <param name="geometry">The geometry.</param>
		/// <param name="symbol">The symbol.</param>
		/// <returns></returns>
		public static IElement CreateMarkerElement(IGeometry geometry, IMarkerSymbol symbol)
		{
			// Returns null instead of throwing when an input is missing, so the caller has to
			// decide what to do with no element.
			if (geometry == null || symbol == null)
				return null;
			IElement element = new MarkerElementClass {Symbol = symbol};
			element.Geometry = geometry;

			return element;
		}

		/// <summary>
		/// Creates the text element.
		/// </summary>
		/// <param name="geometry">The geometry.</param>
		/// <param name="symbol">The symbol.</param>
		/// <param name="text">The text.</param>
		/// <returns></returns>
		public static IElement CreateTextElement(IGeometry geometry, ITextSymbol symbol, string text)
		{
			// An empty text counts as missing, the same as a null text.
			if (geometry == null || symbol == null || string.IsNullOrEmpty(text))
				return null;

			IElement element = new TextElementClass {Symbol = symbol, Text = text};

			element.Geometry = geometry;
			return element;
		}

		/// <summary>
		/// Creates the line element.
		/// </summary>
		/// <param name="geometry">The geometry.</param>
		/// <param name="symbol">The symbol.</param>
		/// <returns></returns>
		public static IElement CreateLineElement(IGeometry geometry, ILineSymbol symbol)
		{
			if (geometry == null || symbol == null)
				return null;

			IElement element = new LineElementClass {Symbol = symbol};
			element.Geometry = geometry;

			return element;
		}

		/// <summary>
		/// Creates the polygon element.
		/// </summary>
		/// <param name="geometry">The geometry.</param>
		/// <param name="symbol">The symbol.</param>
		/// <returns></returns>
		public static IElement CreatePolygonElement(IGeometry geometry, IFillSymbol symbol)
		{
			if (geometry == null || symbol == null)
				return null;

			IElement element = new PolygonElementClass {Symbol = symbol};

			element.Geometry = geometry;
			return element;
		}

		/// <summary>
		/// Создает Маркерный символ из стандартных цветов rgb.
		/// </summary>
		/// <param name="style">The style.</param>
		/// <param name="size">The size.</param>
		/// <param name="color">Фоновый цвет.</param>
		/// <param name="outlineColor">The outline color.</param>
		/// <param name="outlineSize">Size of the outline.</param>
		/// <returns></returns>
		public static ISymbol CreateSimpleMarkerSymbol(esriSimpleMarkerStyle style, double size, int color, int outlineColor, double outlineSize)
		{
			return CreateSimpleMarkerSymbol(style, size, CreateColor(color), CreateColor(outlineColor), outlineSize);
		}

		/// <summary>
		/// Создает Маркерный символ компонентами color и outlineColor.
		/// </summary>
		/// <param name="style">The style.</param>
		/// <param name="size">The size.</param>
		/// <param name="color">Фоновый цвет. Триггер IColor включает поддержку прозрачности.</param>
		/// <param name="outlineColor">The outline color. Триггер IColor включает поддержку прозрачности.</param>
		/// <param name="outlineSize"></param>
		/// <returns></returns>
		public static ISymbol CreateSimpleMarkerSymbol(esriSimpleMarkerStyle style, double size, IColor color, IColor outlineColor, double outlineSize) 
		{
			var markerSymbol = new SimpleMarkerSymbolClass 
			{ 
				Style = style, 
				Size = size, 
				Color = color, 
				Angle = 0 
			}; 

			// A null outline colour turns the outline off, and outlineSize is then ignored.
			if (outlineColor == null) 
			{ 
				markerSymbol.Outline = false; 
			} 
			else 
			{ 
				markerSymbol.Outline = true; 
				markerSymbol.OutlineColor = outlineColor; 
				markerSymbol.OutlineSize = outlineSize; 
			} 

			markerSymbol.XOffset = 0; 
			markerSymbol.YOffset = 0; 

			return (ISymbol)markerSymbol; 
		} 

		/// <summary>
		/// Создает CharacterMarker.
		/// </summary>
		/// <param name="fontName"></param>
		/// <param name="size">The size.</param>
		/// <param name="color"></param>
		/// <param name="characterIndex">Индекс символа в Юникод-кодировке.</param>
		/// <returns></returns>
		public static ISymbol CreateCharacterMarkerSymbol(string fontName, double size, int color, int characterIndex)
		{
			// The same size value is used for the marker and for the font in points, so the glyph
			// scales with the marker.
			return (ISymbol)(new CharacterMarkerSymbolClass
				{
					Color = CreateColor(color), 
					Size = size, 
					CharacterIndex = characterIndex, 
					Font = Converter.ToStdFont(new Font(fontName, (float)size)), 
					Angle = 0
				});
		}

		/// <summary>
		/// Creates the text symbol.
		/// </summary>
		/// <param name="font">The font.</param>
		/// <param name="color">Цвет текста.</param>
		/// <param name="horizontalAlignment">The horizontal alignment.</param>
		/// <param name="verticalAlignment">The vertical alignment.</param>
		/// <returns></returns>
		public static ITextSymbol CreateTextSymbol(Font font, int color, esriTextHorizontalAlignment horizontalAlignment, esriTextVerticalAlignment verticalAlignment)
		{
			return CreateTextSymbol(font, CreateColor(color), horizontalAlignment, verticalAlignment);
		}

		/// <summary>
		/// Creates the text symbol.
		/// </summary>
		/// <param name="font">The font.</param>
		/// <param name="color">Цвет текста.</param>
		/// <param name="horizontalAlignment">The horizontal alignment.</param>
		/// <param name="verticalAlignment">The vertical alignment.</param>
		/// <returns></returns>
		public static ITextSymbol CreateTextSymbol(Font font, IColor color, esriTextHorizontalAlignment horizontalAlignment, esriTextVerticalAlignment verticalAlignment)
		{
			var textSymbol = new TextSymbolClass {
				HorizontalAlignment = horizontalAlignment, 
				VerticalAlignment = verticalAlignment,
				Font = Converter.ToStdFont(font), 
				Color = color
			};
			
			return textSymbol;
		}

		/// <summary>
		/// Создает сплошную линию со стандартным цветом rgb.
		/// </summary>
		/// <param name="style">The style.</param>
		/// <param name="width">The width.</param>
		/// <param name="color">Цвет линии.</param>
		/// <returns></returns>
		public static ISymbol CreateSimpleLineSymbol(esriSimpleLineStyle style, double width, int color)
		{
			return CreateSimpleLineSymbol(style, width, CreateColor(color));
		}

		/// <summary>
		/// Создает сплошную линию со стандартным цветом.
		/// </summary>
		/// <param name="style">The style.</param>
		/// <param name="width">The width.</param>
		/// <param name="color">Цвет линии. Триггер IColor включает поддержку прозрачности.</param>
		/// <returns></returns>
		public static ISymbol CreateSimpleLineSymbol(esriSimpleLineStyle style, double width, IColor color)
		{
			return (ISymbol)(new SimpleLineSymbolClass() {Style = style, Width = width, Color = color});
		}

		/// <summary>
		/// Creates the cartographic line symbol.
		/// </summary>
		/// <param name="lineTemplate">The line template.</param>
		/// <param name="width">The width.</param>
		/// <param name="color">Цвет линии. Триггер IColor включает поддержку прозрачности.</param>
		/// <param name="showArrowAtTheEnd">if set to <c>true</c> [show arrow at the end].</param>
		/// <returns></returns>
		public static ICartographicLineSymbol CreateCartographicLineSymbol(ITemplate lineTemplate, double width, IColor color, bool showArrowAtTheEnd)
		{
			var cartoLineSymbol = new CartographicLineSymbolClass();
			cartoLineSymbol.Width = width;
			cartoLineSymbol.Color = color;

			var lineProperties = (ILineProperties)cartoLineSymbol;
			lineProperties.Template = lineTemplate;
			

			if (showArrowAtTheEnd)
			{
				var markerSymbol = new ArrowMarkerSymbolClass();
				markerSymbol.Color = color;

				var simpleLineDecorationElement = new SimpleLineDecorationElementClass();
				simpleLineDecorationElement.MarkerSymbol = markerSymbol;
				// Position 1 is the end of the line, so one arrow is drawn at the last vertex. It
				// uses the line colour so that it matches the line.
				simpleLineDecorationElement.AddPosition(1);
				ILineDecoration lineDecoration = new LineDecorationClass();
				lineDecoration.AddElement(simpleLineDecorationElement);
				lineProperties.LineDecoration = lineDecoration;
			}

			return (ICartographicLineSymbol)cartoLineSymbol;
		}

		/// <summary>
		/// Creates the line template for simple style.
		/// </summary>
		/// <param name="style">The style.</param>
		/// <returns></returns>
		public static ITemplate CreateLineTemplateForSimpleStyle(esriSimpleLineStyle style)
		{
			ITemplate template = new TemplateClass();
			// Pattern elements are counted in units of Interval. With Interval 1, Dash (3, 1)
			// draws 3 units and leaves a gap of 1.
			template.Interval = 1;

			if (style == esriSimpleLineStyle.esriSLSDot)
				template.AddPatternElement(1, 1);
			else if (style == esriSimpleLineStyle.esriSLSDash)
				template.AddPatternElement(3, 1);
			else if (style == esriSimpleLineStyle.esriSLSDashDot)
			{
				template.AddPatternElement(3, 1);
				template.AddPatternElement(1, 1);
			}
			else if (style == esriSimpleLineStyle.esriSLSDashDotDot)
			{
				template.AddPatternElement(3, 1);
				template.AddPatternElement(1, 1);
				template.AddPatternElement(1, 1);
			}

			// Styles with no branch, such as Solid, return a template with no pattern elements.
			return template;
		}

		/// <summary>
		/// Создает сплошную заливку.
		/// </summary>
		/// <param name="style">The style.</param>
		/// <param name="outline">The outline.</param>
		/// <param name="color">Фоновый цвет.</param>
		/// <returns></returns>
		public static ISymbol CreateSimpleFillSymbol(esriSimpleFillStyle style, int color, ISymbol outline)
		{
			return CreateSimpleFillSymbol(style, CreateColor(color), outline);
		}

		/// <summary>
		/// Создае сплошную заливку
		/// </summary>
		/// <param name="style">Стиль.</param>
		/// <param name="color">Фоновый цвет. Триггер IColor включает поддержку прозрачности.</param>
		/// <param name="outline">Контур.</param>
		/// <returns></returns>
		public static ISymbol CreateSimpleFillSymbol(esriSimpleFillStyle style, IColor color, ISymbol outline)
		{
			// An outline that is not an ILineSymbol becomes null through the "as" cast, so it is
			// dropped without an error.
			return (ISymbol)new SimpleFillSymbolClass() {Style = style, Color = color, Outline = outline as ILineSymbol};
		}

		/// <summary>
		/// Создает заливку с применением градиент.
		/// </summary>
		/// <param name="startColor">Начальный цвет градиента.</param>
		/// <param name="endColor">Конечный цвет градиента.</param>
		/// <param name="numberOfIntervals">Количиество промежутков между начальным и конечным цветом градиента.</param>
		/// <returns></returns>
		public static IGradientFillSymbol CreateGradientFillSymbol(IColor startColor, IColor endColor, int numberOfIntervals)
		{
			// Zero intervals is allowed and only negative values are rejected. CreateRamp is never
			// called here, and the ramp is left to the gradient symbol.
			if (startColor == null || endColor == null || numberOfIntervals < 0)
				return null;
			IAlgorithmicColorRamp colorRamp = new AlgorithmicColorRampClass() { FromColor = startColor, ToColor = endColor, Algorithm = esriColorRampAlgorithm.esriHSVAlgorithm};

			IGradientFillSymbol gradFillSymbol = new GradientFillSymbolClass {
				ColorRamp = colorRamp,
				GradientAngle = 90, 
				GradientPercentage = 0.9, 
				IntervalCount = numberOfIntervals, 
				Style = esriGradientFillStyle.esriGFSLinear,
				Outline = (ILineSymbol)CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSNull, 0, 0)
			};

			return gradFillSymbol;
		}

		/// <summary>
		/// Creates the default symbol by shape type.
		/// </summary>
		/// <param name="shapeType">Type of the shape.</param>
		/// <returns></returns>
		public static ISymbol CreateDefaultSymbol(esriGeometryType shapeType)
		{
			switch (shapeType)
			{
				 case esriGeometryType.esriGeometryPoint:
				 case esriGeometryType.esriGeometryMultipoint:
					// Points and multipoints get an 8-point circle whose fill and outline colour
					// is OLE 0, which is black.
					return CreateSimpleMarkerSymbol(esriSimpleMarkerStyle.esriSMSCircle, 8.0, 0, 0, 0);
		
				case esriGeometryType.esriGeometryPolyline:
					return CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 1, 0);

				case esriGeometryType.esriGeometryPolygon:
					// A hollow (null-style) fill with a solid black outline of width 1, so the
					// polygon shows only its border.
					return CreateSimpleFillSymbol(esriSimpleFillStyle.esriSFSNull, 0, 
					                              CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 1, 0));

				// Any other geometry type has no default, and null is returned.
				default:
					return null;
			}
		}

		/// <summary>
		/// Gets a first symbol of the feature layer.
		/// </summary>
		/// <param name="featureLayer">The feature layer.</param>
		/// <returns></returns>
		public static ISymbol GetDefaultSymbol(IFeatureLayer featureLayer)
		{
			if (featureLayer != null)
			{
				// The hard cast throws InvalidCastException when the layer is not an
				// IGeoFeatureLayer. When the renderer gives no symbol, control falls through to a
				// symbol built from the shape type.
				ISymbol symbol = GetDefaultSymbol(((IGeoFeatureLayer)featureLayer).Renderer);
				if (symbol != null)
					return symbol;
			}

			return featureLayer == null || featureLayer.FeatureClass == null ? null : CreateDefaultSymbol(featureLayer.FeatureClass.ShapeType);
		}

		/// <summary>
		/// Gets a first symbol of the feature renderer or the default symbol.
		/// </summary>
		/// <param name="featureRenderer">The feature renderer.</param>
		/// <returns></returns>
		public static ISymbol GetDefaultSymbol(IFeatureRenderer featureRenderer)
		{
			if (featureRenderer != null)
			{
				if (featureRenderer is ISimpleRenderer)
					return ((ISimpleRenderer)featureRenderer).Symbol;
				if (featureRenderer is IClassBreaksRenderer)
					return ((IClassBreaksRenderer)featureRenderer).Symbol[0];

				if (featureRenderer is IUniqueValueRenderer)
				{
					var uniqueValueRenderer = (IUniqueValueRenderer)featureRenderer;
					// Prefers DefaultSymbol. When there are no values, that DefaultSymbol,
					// possibly null, is returned as is. Otherwise the symbol of the first unique
					// value is used.
					return uniqueValueRenderer.DefaultSymbol != null || uniqueValueRenderer.ValueCount == 0
					       ?
					       	uniqueValueRenderer.DefaultSymbol
					       :
					       	uniqueValueRenderer.Symbol[uniqueValueRenderer.get_Value(0)];
				}

				if (featureRenderer is IBivariateRenderer)
					return GetDefaultSymbol(((IBivariateRenderer)featureRenderer).MainRenderer);
			}

			return null;
		}
	} 
}
