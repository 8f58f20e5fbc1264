/*
 * Defines a nullable UseCustomSquiggle attached property. When it is set to true on a
 * FrameworkElement, it assigns an effect that recolours pure red pixels under the Dyslexic and
 * high-contrast themes. The change callback picks a brush resource key and a tolerance from
 * ThemeManager.CurrentTheme and passes them to CreateSquiggleEffect. CreateSquiggleEffect looks
 * the brush up in the application resources and builds a SpellCheckColorCorrectionEffect. The
 * theme is read only when the property changes, so switching theme later does not rebuild an
 * effect already in place.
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
    /// http://www.codeproject.com/Tips/153178/Making-WPF-TextBox-SpellChecking-underlines-on-Win
    /// </summary>
    internal class SpellCheckSquiggleEffect
    {
        /// <summary>
        /// The use custom squiggle
        /// </summary>
        public static readonly DependencyProperty UseCustomSquiggleProperty = DependencyProperty.RegisterAttached( 
            "UseCustomSquiggle", 
            typeof(bool?), 
            typeof(SpellCheckSquiggleEffect), 
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnUseCustomSquiggleChanged)));


        /// <summary>
        /// Gets the use custom squiggle.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool? GetUseCustomSquiggle(Object obj)
        {
            // Like the setter, this casts the target to DependencyObject and throws for any other
            // type.
            return (bool?)((DependencyObject)obj).GetValue(UseCustomSquiggleProperty);
        }


        /// <summary>
        /// Sets the use custom squiggle.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetUseCustomSquiggle(Object obj, bool? value)
        {
            ((DependencyObject)obj).SetValue(UseCustomSquiggleProperty, value);
        }


        /// <summary>
        /// Property changed
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnUseCustomSquiggleChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
        {
            // Null is the default; resetting the property to null keeps whatever effect the
            // element already has.
            if (b.NewValue == null)
            {
                return;
            }

            Effect effect = null;

            // False, or true under a theme not listed below, leaves effect null and so clears the
            // element's effect.
            if ((bool)b.NewValue)
            {
                switch (ThemeManager.CurrentTheme)
                {
                    case AppThemes.Dyslexic:
                        effect = CreateSquiggleEffect(LookupString(66796), 0.6f);
                        break;
                    // These three high-contrast themes share one brush key and a tolerance of 0.5;
                    // HCWhite uses the same key with a larger tolerance of 0.7.
                    case AppThemes.HC1:
                    case AppThemes.HC2:
                    case AppThemes.HCBlack:
                        effect = CreateSquiggleEffect(LookupString(66850), 0.5f);
                        break;
                    case AppThemes.HCWhite:
                        effect = CreateSquiggleEffect(LookupString(66850), 0.7f);
                        break;
                }
            }

            FrameworkElement element = a as FrameworkElement;
            if (element != null)
            {
                element.Effect = effect;
            }
        }


        /// <summary>
        /// Creates an effect recolouring the red squiggle with the brush found under the given resource key.
        /// </summary>
        /// <param name="brushKey">The resource key of the brush.</param>
        /// <param name="tolerance">The colour match tolerance.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Effect CreateSquiggleEffect(object brushKey, float tolerance)
        {
            // TryFindResource returns null when the key is missing, and the as-cast yields null
            // for a brush of another type. Both cases fall back to pure red, giving an effect
            // whose output colour equals its input.
            SolidColorBrush brush = Application.Current.TryFindResource(brushKey) as SolidColorBrush;
            Color outputColor = brush != null ? brush.Color : Color.FromRgb(255, 0, 0);

            return new SpellCheckColorCorrectionEffect()
                       {
                           InputColor = Color.FromRgb(255, 0, 0), 
                           OutputColor = outputColor, 
                           Tolerance = tolerance
                       };
        }


        /// <summary>
        /// Passes the numeric id to appo and returns its result unchanged; in this class the
        /// results serve as resource keys.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object LookupString(int id)
        {
            return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
        }
    }
}
