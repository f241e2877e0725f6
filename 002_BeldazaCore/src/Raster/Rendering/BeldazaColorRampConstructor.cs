/*
 * Base for color ramp factories. Subclasses return a ramp, usually by passing the manifest
 * resource name of a bitmap to CreateBitmapColorRamp, which loads the bitmap's colors into a
 * BitmapColorRamp.
 */
using System;
using System.Drawing;
using System.IO;
using ESRI.ArcGIS.Display;
using MelvoMex.Display;

namespace Beldaza.Core.Raster.Rendering
{
    abstract class BeldazaColorRampConstructor
    {
        public abstract IColorRamp CreateColorRamp();

        protected IColorRamp CreateBitmapColorRamp(string resourcePath)
        {
            BitmapColorRamp resultColorRamp = new BitmapColorRamp();
            // GetType() gives the runtime subclass, so the resource is looked up in the assembly
            // that declares the concrete constructor.
            Stream bitmapStream = GetType().Assembly
                .GetManifestResourceStream(resourcePath);
            // A name that matches no resource returns null, so an unknown name fails here with its
            // name in the message rather than inside Bitmap.
            if (bitmapStream == null)
            {
                throw new Exception(string.Format("Can't open stream with the name '{0}'", resourcePath));
            }
            Bitmap colorsBitmap = new Bitmap(bitmapStream);
            resultColorRamp.SetColors(colorsBitmap);
            return resultColorRamp;
        }
    }
}
