using System;
using System.Windows.Media;

namespace Telvozo.MyFamilyTree
{
    internal static class ColorExtensions
    {
        /// <summary>
        /// Extension to Color. Computes the perceived brightness (HSP model).
        /// </summary>
        /// <param name="c">Color to get brightness value from.</param>
        /// <returns>A value between 0 and 255, where 255 is bright and 0 is dark.</returns>
        internal static int ComputeBrightness(this Color c)
        {
            // Weights sum to 1, so the result stays within 0 to 255. E.g. pure red gives
            // sqrt(255*255*0.299), about 139.
            return (int)Math.Sqrt(c.R * c.R * .299 + c.G * c.G * .587 + c.B * c.B * .114);
        }

        /// <summary>
        /// Interpolates linearly between two values.
        /// </summary>
        /// <param name="from">The value at 0 percent.</param>
        /// <param name="to">The value at 100 percent.</param>
        /// <param name="percent">The percentage blend.</param>
        /// <returns>The interpolated value.</returns>
        internal static float Interpolate(this float from, float to, float percent)
        {
            // Percent is a fraction, not 0 to 100: 0.5 means halfway. Values outside 0 to 1
            // extrapolate.
            float difference = (to - from) * percent;
            return from + difference;
        }

        /// <summary>
        /// Blends two Color tones into a third Color.
        /// </summary>
        /// <param name="baseColor">The color at 0 percent.</param>
        /// <param name="overlayColor">The color at 100 percent.</param>
        /// <param name="percent">The percentage blend.</param>
        /// <returns>Color which consists of various percentages of both the given colors.</returns>
        internal static Color BlendTone(this Color baseColor, Color overlayColor, float percent)
        {
            float redFrom = baseColor.R;
            float greenFrom = baseColor.G;
            float blueFrom = baseColor.B;

            float redTo = overlayColor.R;
            float greenTo = overlayColor.G;
            float blueTo = overlayColor.B;

            // The cast truncates, so 127.9 becomes 127. Results outside 0 to 255 from a percent
            // outside 0 to 1 do not clamp.
            byte colorR = (byte)redFrom.Interpolate(redTo, percent);
            byte colorG = (byte)greenFrom.Interpolate(greenTo, percent);
            byte colorB = (byte)blueFrom.Interpolate(blueTo, percent);

            // Alpha of either input is ignored; the blend is always fully opaque.
            return Color.FromArgb(255, colorR, colorG, colorB);
        }
    }
}
