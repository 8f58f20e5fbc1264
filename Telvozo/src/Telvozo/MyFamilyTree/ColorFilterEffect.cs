/*
 * Defines a ColorFilter attached property that, when it changes on a FrameworkElement, builds a
 * matching Effect and assigns it to the element's Effect property. The change callback maps each
 * ColorFilters value to a new effect: an invert or greyscale effect, a DaltonizeEffect set to a
 * colour deficiency, or a ColorToneEffect. The ColorToneEffect is tinted with a colour that
 * ColorFromHsv computes from the saved hue, saturation and brightness settings. Values with no
 * mapping, including None, assign null and so remove any effect the element had.
 */
namespace Telvozo.MyFamilyTree
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Effects;
    using Telvozo.Effects;

    /// <summary>
    /// Applies a colour filter effect to an element.
    /// </summary>
    internal class ColorFilterEffect
    {
        /// <summary>
        /// The color filter
        /// </summary>
        public static readonly DependencyProperty ColorFilterProperty = DependencyProperty.RegisterAttached(
            "ColorFilter",
            typeof(ColorFilters),
            typeof(ColorFilterEffect),
            new FrameworkPropertyMetadata(ColorFilters.None, new PropertyChangedCallback(OnColorFilterChanged)));
        /// <summary>
        /// Gets the color filter.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ColorFilters GetColorFilter(Object obj)
        {
            // Casts the target to DependencyObject, so passing any other object throws
            // InvalidCastException; SetColorFilter casts the same way.
            return (ColorFilters)((DependencyObject)obj).GetValue(ColorFilterProperty);
        }


        /// <summary>
        /// Sets the color filter.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetColorFilter(Object obj, ColorFilters value)
        {
            ((DependencyObject)obj).SetValue(ColorFilterProperty, value);
        }


        /// <summary>
        /// Property changed
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnColorFilterChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
        {
            // A null new value leaves the element's current Effect untouched, whereas None clears
            // it.
            if (b.NewValue == null)
            {
                return;
            }

            Effect effect;

            // Every matched case creates a new effect object, so no two elements share an effect
            // instance through this property.
            switch ((ColorFilters)b.NewValue)
            {
                case ColorFilters.Invert:
                    effect = new InvertColorEffect();
                    break;
                case ColorFilters.Greyscale:
                    effect = new GreyscaleEffect();
                    break;
                case ColorFilters.GreyscaleInvert:
                    effect = new GreyscaleInvertEffect();
                    break;
                case ColorFilters.Protanopia:
                    effect = new DaltonizeEffect() { ColorDeficiency = ColorDeficiency.Protanopia };
                    break;
                case ColorFilters.Deuteranopia:
                    effect = new DaltonizeEffect() { ColorDeficiency = ColorDeficiency.Deuteranopia };
                    break;
                case ColorFilters.Tritanopia:
                    effect = new DaltonizeEffect() { ColorDeficiency = ColorDeficiency.Tritanopia };
                    break;
                case ColorFilters.BlueConeMonochromacy:
                    effect = new DaltonizeEffect() { ColorDeficiency = ColorDeficiency.BlueConeMonochromacy };
                    break;
                case ColorFilters.Achromatopsia:
                    effect = new DaltonizeEffect() { ColorDeficiency = ColorDeficiency.Achromatopsia };
                    break;
                case ColorFilters.ColorTone:
                    {
                        ColorToneEffect toneEffect = null;
                        // When ApplyColorFilter is off, the tone effect stays null, so choosing
                        // ColorTone clears the element's effect rather than keeping an earlier
                        // one.
                        if (Properties.Settings.Default.ApplyColorFilter)
                        {
                            toneEffect = new ColorToneEffect();
                            // The hue, saturation and brightness settings are read only when the
                            // property changes, so later edits to them do not update an effect
                            // already assigned.
                            toneEffect.ToneColor = ColorFromHsv(255, Properties.Settings.Default.ColorHue, Properties.Settings.Default.ColorSaturation, Properties.Settings.Default.ColorBrightness);
                        }

                        effect = toneEffect;
                        break;
                    }
                // None and any value not listed above land here and clear the effect.
                default:
                    effect = null;
                    break;
            }

            // Only FrameworkElements receive the effect; for any other dependency object the new
            // effect is built and then dropped.
            FrameworkElement element = a as FrameworkElement;
            if (element != null)
            {
                element.Effect = effect;
            }
        }


        /// <summary>
        /// Convert HSV to RGB  
        /// </summary>
        /// <param name="alpha">alpha</param>
        /// <param name="hue">hue</param>
        /// <param name="saturation">Saturation</param>
        /// <param name="value">value</param>
        /// <returns>Color</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color ColorFromHsv(int alpha, float hue, float saturation, float value)
        {
            // Hue is in degrees. Dividing by 60 picks one of six colour-wheel sectors, and the
            // modulo wraps 360 back to sector 0. Example: hue 90 gives sector 1 and fraction 0.5.
            int sector = Convert.ToInt32(Math.Floor(hue / 60f)) % 6;
            double fraction = hue / 60f - Math.Floor(hue / 60f);

            // Saturation and value arrive as percentages, so value is scaled to 0–255 and
            // saturation to 0–1.
            value = value / 100f * 255f;
            saturation /= 100f;

            // p, q and t are the low, falling and rising channel levels within the sector.
            // Continuing with hue 90, saturation 50 and value 100 gives v = 255, p = 128 (127.5
            // rounded to even), q = 191 and t = 191.
            byte v = (byte)Convert.ToInt32(value);
            byte p = (byte)Convert.ToInt32(value * (1f - saturation));
            byte q = (byte)Convert.ToInt32(value * (1d - fraction * saturation));
            byte t = (byte)Convert.ToInt32(value * (1d - (1d - fraction) * saturation));

            // Each sector places v, p, q and t in a different channel order; in the example,
            // sector 1 returns R 191, G 255, B 128. Any sector outside 0–4, including 5, takes the
            // default case.
            switch (sector)
            {
                case 0:
                    return Color.FromArgb(255, v, t, p);
                case 1:
                    return Color.FromArgb(255, q, v, p);
                case 2:
                    return Color.FromArgb(255, p, v, t);
                case 3:
                    return Color.FromArgb(255, p, q, v);
                case 4:
                    return Color.FromArgb(255, t, p, v);
                default:
                    return Color.FromArgb(255, v, p, q);
            }
        }
    }
}
