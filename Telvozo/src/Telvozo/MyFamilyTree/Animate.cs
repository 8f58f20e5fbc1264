/*
 * Builds WPF storyboards fluently: the extension method appends one from-to DoubleAnimation on a
 * given element's property and returns the same storyboard, so several animations can be chained
 * and then started together.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Telvozo.MyFamilyTree
{

    public static class Animate
    {

        // Adding double animation to Storyboard object
        public static System.Windows.Media.Animation.Storyboard AddDouble(this System.Windows.Media.Animation.Storyboard sb, int durationMs, System.Windows.DependencyObject element, System.Windows.PropertyPath path, double from, double to, System.Windows.Media.Animation.IEasingFunction easing = null)
        {
            System.Windows.Media.Animation.DoubleAnimation x = new System.Windows.Media.Animation.DoubleAnimation();
            x.Duration = TimeSpan.FromMilliseconds(durationMs);
            x.From = from;
            x.To = to;
            // A null easing leaves the animation's default linear interpolation in place.
            if (easing != null)
                x.EasingFunction = easing;
            System.Windows.Media.Animation.Storyboard.SetTarget(x, element);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(x, path);
            sb.Children.Add(x);
            return sb;
        }
    }
}
