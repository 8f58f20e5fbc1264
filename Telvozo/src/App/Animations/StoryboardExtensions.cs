/*
 * Builds WPF storyboards by chained calls. Each call creates a DoubleAnimation that runs from a
 * start value to an end value over a given number of milliseconds, binds it to a target object and
 * property, adds it to the storyboard and returns that same storyboard.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace App.Animations
{
    /// <summary>
    /// Helpers for building storyboards fluently.
    /// </summary>
    internal static class StoryboardExtensions
    {
        /// <summary>
        /// Appends a <see cref="DoubleAnimation"/> to the storyboard and returns the storyboard.
        /// </summary>
        public static Storyboard AppendDoubleAnimation(this Storyboard storyboard, int durationMilliseconds, DependencyObject target, PropertyPath targetProperty, double from, double to, IEasingFunction easingFunction = null)
        {
            var animation = new DoubleAnimation();
            // The int duration widens to double for the helper, so 250 becomes a Duration of 0.25
            // seconds.
            animation.Duration = new Duration(MillisecondsToTimeSpan(durationMilliseconds));
            animation.From = from;
            animation.To = to;

            // With no easing function the animation keeps WPF's default linear interpolation.
            if (easingFunction != null)
            {
                animation.EasingFunction = easingFunction;
            }

            // The target and property are stored on the animation itself, and the storyboard reads
            // them when it begins.
            Storyboard.SetTarget(animation, target);
            Storyboard.SetTargetProperty(animation, targetProperty);
            storyboard.Children.Add(animation);
            return storyboard;
        }

        /// <summary>
        /// Accepts a double, so callers can pass fractional milliseconds.
        /// </summary>
        internal static TimeSpan MillisecondsToTimeSpan(double milliseconds)
        {
            return TimeSpan.FromMilliseconds(milliseconds);
        }
    }
}
