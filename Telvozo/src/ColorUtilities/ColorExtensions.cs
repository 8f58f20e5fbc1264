/*
 * Converts WPF colours between RGB and the HSL and HSV models, and builds lightness, saturation,
 * hue, opacity, blend, complement, light/dark and contrast helpers on top of them. Each adjustment
 * is a round trip: ToHsl or ToHsv splits the colour, one component is changed and clamped, and
 * FromHsl or FromHsv rebuilds it. The HSL pair measures hue as a fraction from 0 to 1, while Hue,
 * ToHsv and FromHsv use degrees, so a split and a rebuild must come from the same pair. The brush
 * variants act only on SolidColorBrush and hand any other brush back unchanged. The short methods
 * at the end forward to System.Math, System.Convert or sibling methods.
 */
using System;
using System.Windows.Media;

using App.MathUtilities;

using static ColorUtilities.ColorExtensions;

namespace ColorUtilities
{
    internal static class ColorExtensions
    {
        /// <summary>
        /// The amount is clamped to ±100 and added to the lightness as a fraction, then the
        /// lightness is clamped to 0..1; lightness 0.4 with b = 30 gives 0.7, and b = 80 caps at 1
        /// (white).
        /// </summary>
        internal static Color AdjustLightness(this Color a, int b) {
			ToHsl(a, out var c, out var d, out var e);
			b = MathHelpers.Clamp (b, -100, 100);

			return HslToColor(c, d, MathHelpers.Clamp (e + b / 100f, 0f, 1f));
		}

        /// <summary>
        /// The result's alpha is b percent of the current alpha, not an offset: alpha 200 with b =
        /// 50 gives 100. Red, green and blue are kept.
        /// </summary>
        internal static Color AdjustOpacity (this Color a, int b) {
            b = MathHelpers.Clamp (b, -100, 100);

            return Color.FromArgb((byte) (b * a.A / 100.0), a.R, a.G, a.B);
        }

        /// <summary>
        /// Works like AdjustLightness but on HSL saturation: b/100 is added, then the sum is
        /// clamped to 0..1.
        /// </summary>
        internal static Color AdjustSaturation (this Color a, int b) {
            ToHsl (a, out var c, out var d, out var e);
            b = MathHelpers.Clamp (b, -100, 100);

            return HslToColor (c, MathHelpers.Clamp (d + b / 100.0f, 0f, 1f), e);
        }

        /// <summary>
        /// Hue is in degrees and is not wrapped here; FromHsv maps values outside 0..360 into a
        /// sector. Grays keep saturation 0 and so stay gray.
        /// </summary>
        internal static Color ShiftHue (this Color a, int b) {
            ToHsv (a, out var c, out var d, out var e);

            return HsvToColor (c + b, d, e);
        }

        /// <summary>
        /// Grays, with saturation and hue both 0, map to black if their value is above 0.5 and to
        /// white otherwise. Other colours turn by 180° and keep their saturation, but the value is
        /// set to 1, so a dark red gives a bright cyan.
        /// </summary>
        internal static Color GetComplementaryColor (this Color a) {
            ToHsv (a, out var b, out var c, out var d);

            return c == 0 && b == 0
                ?   HsvToColor (0, 0, d > 0.5 ? 0 : 1)
                :   FromHsv ((b + 180) % 360, c, 1);
        }

        /// <summary>
        /// When the argument is not a SolidColorBrush, it is returned through a Brush cast, so null
        /// comes back as null and any non-brush object throws InvalidCastException.
        /// </summary>
        internal static Brush AdjustBrushLightness (this object a, int b) {
            var c = a as SolidColorBrush;

            return c != null
                ?   new SolidColorBrush (AdjustColorLightness (GetBrushColor (c), b))
                :   (Brush) a;
        }

        internal static Brush AdjustBrushSaturation (this object a, int b) {
            var c = a as SolidColorBrush;

            return c != null
                ?   new SolidColorBrush (AdjustSaturation (c.Color, b))
                :   (Brush) a;
        }

        internal static Brush AdjustBrushHue (this object a, int b) {
            var c = a as SolidColorBrush;

            return c != null
                ?   new SolidColorBrush (ShiftHue (GetBrushColor (c), b))
                :   (Brush) a;
        }

        internal static Brush GetBrushComplement (this object a) {
            var c = a as SolidColorBrush;
            
            return c != null
                ?   new SolidColorBrush (GetComplementaryColor (GetBrushColor (c)))
                :   (Brush) a;
        }

        /// <summary>
        /// Applies the 4.5:1 ratio threshold to the relative luminances, with 0.05 added to each.
        /// Below that threshold, the ratio of a against b's complement is also computed, and the
        /// result is false only when that complement would give a higher ratio than b itself.
        /// </summary>
        internal static bool HasSufficientContrast (Color a, Color b) {
            var c = GetRelativeLuminance (a);
            var d = ComputeRelativeLuminance (b);

            var e = Maximum (c, d);
            var f = Minimum (c, d);

            var g = (e + 0.05) / (f + 0.05);
            if (g >= 4.5)
                return true;

            var h = GetRelativeLuminance (GetComplementColor (b));

            var i = Maximum (c, h);
            var j = Minimum (c, h);

            return (i + 0.05) / (j + 0.05) > g
                ?   false
                :   true;
        }

        /// <summary>
        /// If either argument is not a SolidColorBrush, the pair counts as having enough contrast.
        /// </summary>
        internal static bool HasSufficientBrushContrast (object a, object b) {
            var c = a as SolidColorBrush;
            if (c == null)
                return true;

            var d = b as SolidColorBrush;
            return d == null || HasSufficientColorContrast (GetBrushColor (c), GetBrushColor (d));
        }

        /// <summary>
        /// Takes the square root of weighted squared channels; the weights sum to 1, so white gives
        /// 255 and black 0.
        /// </summary>
        internal static int Brightness (this Color c) {
            return (int) SquareRoot (
                c.R * c.R * .299 +
                c.G * c.G * .587 +
                c.B * c.B * .114
            );
        }

        /// <summary>
        /// A linear weighted sum, truncated to an int; the weights sum to 1, so the result stays
        /// within 0..255.
        /// </summary>
        internal static int GetLuminance (this Color a)
        {
            return (int)(0.2126 * a.R + 0.7152 * a.G + 0.0722 * a.B);
        }

        // http://www.w3.org/TR/WCAG20-TECHS/G18.html#G18-tests
        static double ComputeRelativeLuminance (this Color a) {
            // Convert sRGB 8-bit channels to scaled linear values 0.0 - 1.0
            var b = a.R / 255.0;

            // The 0.04045 threshold divides the sRGB curve's linear segment near black from its
            // power segment; the same step is repeated for green and blue.
            var c = b <= 0.04045
                ?   b / 12.92
                :   Power ((b + 0.055) / 1.055, 2.4);

            var d = a.G / 255.0;

            var e = d <= 0.04045
                ?   d / 12.92
                :   Power ((d + 0.055) / 1.055, 2.4);
                
            var f = a.B / 255.0;

            var g = f <= 0.04045
                ?   f / 12.92
                :   Power ((f + 0.055) / 1.055, 2.4);
            
            // luminance = 0.2126 * red + 0.7152 * green + 0.0722 * blue,
            // where red, green and blue are the adjusted intensities for each of the sRGB colour coordinates.
            return 0.2126 * c + 0.7152 * e + 0.0722 * g;
        }

        /// <summary>
        /// c is not clamped: 0 gives a, 1 gives b, and values outside 0..1 extrapolate.
        /// </summary>
        static float Lerp (this float a, float b, float c) {
            return a + (b - a) * c;
        }

        /// <summary>Blends between two colours.</summary>
        /// <param name="a">Colour to blend from.</param>
        /// <param name="b">Colour to blend to.</param>
        /// <param name="c">Blend amount.</param>
        /// <returns>An interpolated colour between the two source colours.</returns>
        internal static Color Blend (this Color a, Color b, float c) {
            var d = (float) a.R;
            var e = (float) a.G;
            var f = (float) a.B;

            var g = (float) b.R;
            var h = (float) b.G;
            var i = (float) b.B;

            // The cast to byte truncates, so blending channel 0 toward 255 with c = 0.5 gives 127.
            var j = (byte) Lerp (d, g, c);
            var k = (byte) Interpolate (e, h, c);
            var l = (byte) Interpolate (f, i, c);

            return FromRgb (j, k, l);
        }

        /// <summary>Find the highest RGB channel value to calculate the saturation.</summary>
        internal static void ToHsv (this Color a, out double b, out double c, out double d) {
            var e = MaxByte (a.R, MaxByte (a.G, a.B));
            var f = MinByte (a.R, MinByte (a.G, a.B));

            // Hue comes back in degrees. Saturation is 1 - min/max, which is 0 for grays. The zero
            // check stops black from dividing by zero.
            b = Hue (a);
            c = e == 0 ? 0 : 1 - (1d * f / e);
            d = e / 255d;
        }

        /// <summary>Converts RGB to HSL colour.</summary>
        /// <param name="a">Colour in RGB format.</param>
        /// <param name="b">Hue.</param>
        /// <param name="c">Saturation.</param>
        /// <param name="d">Lightness.</param>
        internal static void ToHsl (this Color a, out float b, out float c, out float d) {
            var e = (float) a.R / 255;
            var f = (float) a.G / 255;
            var g = (float) a.B / 255;

            var i = MathHelpers.Min (e, f, g);
            var o = MathHelpers.Max (e, f, g);
            var k = o - i;

            d = (o + i) / 2;
            b = 0;

            // Grays are given hue 2/3 and saturation 0; FromHsl ignores hue when saturation is 0.
            if (k == 0) {
                b = 0.6666667f;
                c = 0;
                return;
            }

            if (d <= 0.5)
                c = k / (o + i);
            else
                c = k / (2 - o - i);

            // Pure red (1, 0, 0) gives k = 1, l = 0.5 and m = n ≈ 0.667. The red branch then
            // yields hue n - m = 0, with saturation 1 and lightness 0.5.
            var l = ((o - e) / 6 + k / 2) / k;
            var m = ((o - f) / 6 + k / 2) / k;
            var n = ((o - g) / 6 + k / 2) / k;

            if (e == o)
                b = n - m;
            else if (f == o)
                b = 0.33333334f + l - n;
            else if (g == o)
                b = 0.6666667f + m - l;

            // The hue is wrapped into 0..1 before it is returned.
            if (b < 0)
                b += 1;
            else if (b > 1)
                b -= 1;
        }

        /// <summary>Computes the hue between red and blue, with red being 0° and 
        /// blue being 240°.</summary>
        internal static float Hue (this Color c) {
			// White/black/gray.
			if (c.R == c.G && c.G == c.B)
				return 0;

			var a = c.R / 255f;
			var b = c.G / 255f;
			var d = c.B / 255f;

			float e; // Hue.
			
			var f = MathHelpers.Max (a, b, d); // Max RGB.
			var g = MathHelpers.Min (a, b, d); // Min RGB.

			var h = f - g;
			
			// Cyan (0, 1, 1) takes the green branch and gives 2 + (1 - 0)/1 = 3, which becomes
			// 180° after scaling. The result always lies in 0..360.
			if (a == f) {
				// H = (G-B)/(max-min)
				e = (b - d) / h;
			}
			else if (b == f) {
				// H = 2+ (B-R)/(max-min)
				e = 2 + (d - a) / h;
			}
			else {
				// H = 4+ (R-G)/(max-min)
				e = 4 + (a - b) / h;
			}

			// H = H*60
			e *= 60;

			// if H<0 then H=H+360
			if (e < 0)
				e += 360;

			return e;
		}

        internal static float HueToComponent (float a, float b, float c) {
            // The hue offset is wrapped into 0..1 only once, which covers the ±1/3 shifts that
            // FromHsl applies. The four pieces ramp up, hold at b, ramp down, then hold at a.
            if (c < 0)
                c++;

            if (c > 1)
                c--;

            return 6 * c < 1
                ?   a + (b - a) * 6 * c
                :   2 * c < 1
                    ?   b
                    :   3 * c < 2
                        ?   a + (b - a) * (0.6666667f - c) * 6
                        :   a;
        }

        internal static Color FromHsvPercent (float a, float b, float c) {
            // Hue is in degrees, and saturation and value are percentages. A negative hue leaves a
            // negative remainder here and lands in the default case.
            var i = DoubleToInt (Floor (a / 60f)) % 6;
            var d = a / 60f - Floor (a / 60f);

            c = c / 100.0f * 255.0f;
            b /= 100;

            var e = (byte) FloatToInt (c);
            var f = (byte) FloatToInt (c * (1 - b));
            var g = (byte) System.Convert.ToInt32 (c * (1 - (d * b)));
            var h = (byte) DoubleToInt (c * (1 - ((1 - d) * b)));

            switch (i) {
                case 0: return Color.FromRgb (e, h, f);
                case 1: return FromRgb (g, e, f);
                case 2: return FromRgb (f, e, h);
                case 3: return FromRgb (f, g, e);
                case 4: return FromRgb (h, f, e);
                default: return Color.FromRgb (e, f, g);
            }
        }

        internal static Color FromHsv (double a, double b, double c) {
            // The double modulo keeps the sector within 0..5 for negative hues as well. For
            // example, -30° gives Floor(-0.5) = -1, which becomes 5, and the fraction e = 0.5.
            var i = ((DoubleToInt (Floor (a / 60)) % 6) + 6) % 6;
            var e = a / 60 - System.Math.Floor (a / 60);

            // Values above 1 are capped at 255 through Minimum, while Convert.ToByte rounds and
            // throws OverflowException when a value is negative.
            b = MathHelpers.Clamp (b, 0d, 1d);
            c *= 255;

            var d = System.Convert.ToByte (Minimum (c, 255));
            var f = ToByte (Minimum (c * (1 - b), 255));
            var g = ToByte (Minimum (c * (1 - (e * b)), 255));
            var h = System.Convert.ToByte (System.Math.Min (c * (1 - (1 - e) * b), 255));

            if (i == 0)
                return FromRgb (d, h, f);
            if (i == 1)
                return FromRgb (g, d, f);
            if (i == 2)
                return FromRgb (f, d, h);
            if (i == 3)
                return FromRgb (f, g, d);
            if (i == 4)
                return Color.FromRgb (h, f, d);

            return FromRgb (d, f, g);
        }

		/// <summary>Converts HSL to RGB colour.</summary>
		/// <param name="a">Hue.</param>
		/// <param name="b">Saturation.</param>
		/// <param name="c">Lumination.</param>
		/// <returns>Colour in RGB format.</returns>
		internal static Color FromHsl (float a, float b, float c) {
			// With no saturation, every channel equals the lightness times 255, truncated.
			if (b == 0)
				return FromRgb ((byte) (c * 255), (byte) (c * 255), (byte) (c * 255));

			float f; // Temporary.
			
			if (c <= 0.5f)
				f = c * (1 + b);
			else
				f = c + b - b * c;
			
			// With lightness 0.5 and saturation 1, f is 1 and g is 0. Hue 0 then gives R = 255, G
			// = 0 and B = 0, which is pure red.
			var g = 2 * c - f;

			return FromRgb (
				(byte)(255 * HueChannel (g, f, a + (1f / 3f))),
				(byte)(255 * HueChannel (g, f, a)),
				(byte)(255 * HueChannel (g, f, a - (1f / 3f)))
			);
		}
		
		/// <summary>
		/// The weighted sum ranges from 0 to 2040 (8*255). The result is true when the sum is
		/// above 1024, so white counts as true and black as false.
		/// </summary>
		internal static bool IsLight (this Color a) {
			// Green has the most weight: pure green scores 1275 (light), and pure red scores only
			// 510 (dark).
			return 5 * a.G + 2 * a.R + a.B > 1024;
		}

		internal static bool IsDark (this Color a) {
			return !IsLightColor (a);
		}

		/// <summary>
		/// Anything other than a SolidColorBrush counts as neither dark nor light.
		/// </summary>
		internal static bool IsDarkBrush (this object a)
		{
            var b = a as SolidColorBrush;
            return b != null && IsDark(GetBrushColor(b));
        }

        internal static bool IsLightBrush (this object a) {
            var b = a as SolidColorBrush;

            return b != null && IsLight (GetBrushColor (b));
        }

        internal static Color HslToColor (float a, float b, float c) {
            return FromHsl (a, b, c);
        }

        internal static System.Windows.Media.Color HsvToColor (double a, double b, double c) {
            return FromHsv (a, b, c);
        }

        /// <summary>
        /// The cast throws unless a is a SolidColorBrush, so callers test the type first.
        /// </summary>
        internal static System.Windows.Media.Color GetBrushColor (object a) {
            return ((SolidColorBrush)a).Color;
        }

        internal static Color AdjustColorLightness (System.Windows.Media.Color a, int b) {
            return AdjustLightness (a, b);
        }

        internal static double GetRelativeLuminance (System.Windows.Media.Color a) {
            return ComputeRelativeLuminance (a);
        }

        internal static double Maximum (double a, double b) {
            return System.Math.Max (a, b);
        }

        internal static double Minimum (double a, double b) {
            return System.Math.Min (a, b);
        }

        internal static Color GetComplementColor (Color a) {
            return GetComplementaryColor (a);
        }

        internal static bool HasSufficientColorContrast (Color a, Color b) {
            return HasSufficientContrast (a, b);
        }

        internal static double SquareRoot (double a) {
            return System.Math.Sqrt (a);
        }

        internal static double Power (double a, double b) {
            return System.Math.Pow (a, b);
        }

        internal static float Interpolate (float a, float b, float c) {
            return Lerp (a, b, c);
        }

        internal static System.Windows.Media.Color FromRgb (byte a, byte b, byte c) {
            return Color.FromRgb (a, b, c);
        }

        internal static byte MaxByte (byte a, byte b) {
            return System.Math.Max (a, b);
        }

        internal static byte MinByte (byte a, byte b) {
            return System.Math.Min (a, b);
        }

        internal static double Floor (double a) {
            return System.Math.Floor (a);
        }

        /// <summary>
        /// Convert.ToInt32 rounds to the nearest integer, with ties going to the even value, while
        /// a plain cast would truncate; the Floor calls pass whole numbers, so the two agree there.
        /// </summary>
        internal static int DoubleToInt (double a) {
            return System.Convert.ToInt32 (a);
        }

        internal static int FloatToInt (float a) {
            return System.Convert.ToInt32 (a);
        }

        /// <summary>
        /// Throws OverflowException for values outside 0..255 after rounding.
        /// </summary>
        internal static byte ToByte (double a) {
            return System.Convert.ToByte (a);
        }

        /// <summary>
        /// The argument order is (p, q, hue offset), following how FromHsl calls it.
        /// </summary>
        internal static float HueChannel (float a, float b, float c) {
            return HueToComponent (a, b, c);
        }

        internal static bool IsLightColor (System.Windows.Media.Color a) {
            return IsLight (a);
        }
    }
}
