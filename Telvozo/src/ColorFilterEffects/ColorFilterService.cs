/*
 * Turns a ColorFilters value, set as an attached property on any element, into a WPF pixel effect
 * and puts it on that element's Effect. Setting the value runs the change callback, which builds a
 * new effect object every time and replaces whatever effect the element had. Only FrameworkElement
 * targets are changed.
 */
using System.Windows;
using System.Windows.Media.Effects;
using Telvozo.Effects;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTree.Properties;
using ColorDeficiencyEffects;
using ColorUtilities;
using FilterEffects;
using InputEffects;
using PixelShaders;
using ToneEffects;

namespace ColorFilterEffects
{
    class ColorFilterService
    {
        // Using a DependencyProperty as the backing store for ColorFilter.  This enables animation, styling, binding, etc...
#pragma warning disable CA2211
        public static readonly DependencyProperty ColorFilterProperty = DependencyProperty.RegisterAttached("ColorFilter", typeof(ColorFilters), typeof(ColorFilterService), new FrameworkPropertyMetadata(ColorFilters.None, ColorFilterProperty_PropertyChanged));
#pragma warning restore CA2211

        public static ColorFilters GetColorFilter(DependencyObject obj)
        {
            return (ColorFilters)obj.GetValue(ColorFilterProperty);
        }

        /// <summary>
        /// The change callback runs only when the value actually differs, so setting the current
        /// value again does not rebuild the effect.
        /// </summary>
        public static void SetColorFilter(DependencyObject obj, ColorFilters value)
        {
            obj.SetValue(ColorFilterProperty, value);
        }





        private static void ColorFilterProperty_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Effect effect;

            // A null value returns early and leaves the element's current effect untouched.
            if (e.NewValue == null)
                return;

            // Create the selected color effect
            switch ((ColorFilters)e.NewValue)
            {
                case ColorFilters.Invert:
                    effect = new PassthroughEffect();
                    break;
                case ColorFilters.Greyscale:
                    effect = new ShaderFilter();
                    break;
                case ColorFilters.GreyscaleInvert:
                    effect = new FilterColorEffect();
                    break;
                case ColorFilters.Protanopia:
                    effect = new ColorDeficiencyEffect() { ColorDeficiency = ColorDeficiency.Protanopia };
                    break;
                case ColorFilters.Deuteranopia:
                    effect = new ColorDeficiencyEffect() { ColorDeficiency = ColorDeficiency.Deuteranopia };
                    break;
                case ColorFilters.Tritanopia:
                    effect = new ColorDeficiencyEffect() { ColorDeficiency = ColorDeficiency.Tritanopia };
                    break;
                case ColorFilters.ColorTone:
                    // Settings are read only at the moment the property changes, so later edits to
                    // hue, saturation or brightness do not show until the filter value changes
                    // again.
                    if (Settings.Default.Themes_ApplyColorFilter)
                    {
                        effect = new ToneEffect()
                        {
                            ToneColor = ColorUtilities.ColorExtensions.FromHsvPercent(Settings.Default.Themes_ColorHue, Settings.Default.Themes_ColorSaturation, Settings.Default.Themes_ColorBrightness)
                        };
                    }
                    else // Revert usercontrol's effect
                        effect = null;
                    break;
                default:
                    // None and any value not listed clear the element's effect.
                    effect = null;
                    break;
            }


            // Apply effect
            FrameworkElement element = d as FrameworkElement;
            // On other DependencyObjects the new effect is built but thrown away.
            if ((object)element != null)
            {
                element.Effect = effect;
            }
        }





    }
}
