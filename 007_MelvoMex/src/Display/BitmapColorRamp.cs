/*
 * Builds a color ramp by sampling colors from the top row of a bitmap set with SetColors, spread
 * evenly across its width.
 */
using System;
using System.Drawing;
using ESRI.ArcGIS.Display;
using MelvoMex.Utils;

namespace MelvoMex.Display
{
    public class BitmapColorRamp : CustomColorRamp
    {
        private Bitmap m_bitmap;

        public BitmapColorRamp()
        {
            Name = "Bitmap color ramp";
        }

        public override void CreateRamp(out bool ok)
        {
            // A Size below 2 or a missing bitmap throws before the color list is cleared, so the
            // previous colors stay in place.
            if (Size < 2)
            {
                throw new InvalidOperationException("Color ramp can't have less than 2 items");
            }
            if (m_bitmap == null)
            {
                throw new InvalidOperationException("No bitmap was initialized");
            }

            ConstitutingColors.Clear();

            // Example: a width of 100 and a Size of 4 give a step of 25 and x = 0, 25, 50, then 99
            // for the last item, which is pinned to the right edge.
            double step = (double)m_bitmap.Width / Size;

            for (int i = 0; i < Size; i++)
            {
                int x = i == Size - 1 ? m_bitmap.Width - 1 : (int)Math.Round(i * step);
                Color point = m_bitmap.GetPixel(x, 0);
                ConstitutingColors.Add(GraphicalUtils.Convert(point));
            }
            ok = true;
        }

        public override int Size { get; set; }

        public void SetColors(Bitmap bitmap)
        {
            if (bitmap == null)
            {
                throw new ArgumentNullException("bitmap");
            }
            m_bitmap = bitmap;
        }
    }
}
