/*
 * Appends a DoubleAnimation to a Storyboard and returns the same Storyboard so calls can be
 * chained. Each small wrapper does one WPF step: converting milliseconds to a TimeSpan, setting
 * the easing, binding the target and its property, or adding to the children collection.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Telvozo.Watchers
{
    internal static class StoryboardHelpers
    {
        /// <summary>
        /// Each argument is cast, so i must be a Storyboard, field a DependencyObject and setup2 a
        /// PropertyPath. columnb is the duration in milliseconds, so 300 gives a 0.3 second
        /// animation from def3 to init4.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Storyboard AddDoubleAnimation(this object i, int columnb, object field, object setup2, double def3,
            double init4, IEasingFunction var15 = null)
        {
            DoubleAnimation da;
            (da = new DoubleAnimation
            {
                From = def3,
                To = init4
            }).Duration = new Duration(MoveSupportedDispatcher(columnb));
            // With no easing function, the animation interpolates linearly.
            if (var15 != null) DestroySupportedDispatcher(da, var15);
            PopSupportedDispatcher(da, field);
            ExcludeSupportedDispatcher(da, setup2);
            // Adds the animation to i's Children and then returns i itself. A chain of calls
            // therefore gathers its animations in one storyboard, and they all start together when
            // the storyboard begins.
            ViewSupportedDispatcher(CustomizeSupportedDispatcher(i), da);
            return (Storyboard)i;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TimeSpan MoveSupportedDispatcher(double a) => TimeSpan.FromMilliseconds(a);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ListSupportedDispatcher(object a, Duration b) => ((Timeline)a).Duration = b;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DestroySupportedDispatcher(object a, object b) => ((DoubleAnimation)a).EasingFunction = (IEasingFunction)b;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PopSupportedDispatcher(object a, object b) => Storyboard.SetTarget((DependencyObject)a, (DependencyObject)b);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExcludeSupportedDispatcher(object a, object b) => Storyboard.SetTargetProperty((DependencyObject)a, (PropertyPath)b);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CustomizeSupportedDispatcher(object a) => ((TimelineGroup)a).Children;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ViewSupportedDispatcher(object a, object b) => ((TimelineCollection)a).Add((Timeline)b);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RestartSupportedDispatcher() => true;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AwakeSupportedDispatcher() => false;
    }
}
