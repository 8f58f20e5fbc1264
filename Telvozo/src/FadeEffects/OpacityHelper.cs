/*
 * Sets the opacity of WPF elements, pens and brushes to either a dimmed level of 0.3 or full
 * opacity at 1.0, either at once or through a DoubleAnimation. When TreeRenderer reports its
 * action as idle, element opacity is written directly instead of being animated. Pens and brushes
 * are cloned before they are changed, so the caller's originals keep their values. The shared
 * timing values are built once in the static constructor and used by the animation factories.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using TreeDrawing;

namespace FadeEffects
{
    internal class OpacityHelper
    {
        protected static readonly TimeSpan FadeDuration;
        protected static readonly TimeSpan AnimationDuration;
        internal static readonly TimeSpan ShortDuration;
        internal static readonly TimeSpan LongDuration;
        internal static readonly TimeSpan ExtendedDuration;
        internal static readonly TimeSpan HoldDuration;
        internal static object CachedInstance;

        /// <summary>
        /// ExtendedDuration reads LongDuration, so LongDuration must be assigned first; moving it
        /// below would read TimeSpan.Zero and give 100 ms instead of 500 ms.
        /// </summary>
        static OpacityHelper()
        {
            InitializeRuntime();
            FadeDuration = ToTimeSpan(300.0);
            AnimationDuration = ToTimeSpan(300.0);
            ShortDuration = ToTimeSpan(50.0);
            LongDuration = ToTimeSpan(400.0);
            ExtendedDuration = ToTimeSpan(LongDuration.TotalMilliseconds + 100.0);
            HoldDuration = TimeSpan.FromMilliseconds(500.0);
        }

        public OpacityHelper()
        {
            Startup.Bootstrapper.cwdq();
        }

        /// <summary>
        /// The animation always starts at 0.0, so the element fades in from invisible to the
        /// target; a delay of 200 starts it 200 ms after BeginAnimation.
        /// </summary>
        internal static void AnimateOpacity(object element, bool dimmed, int delay = 0)
        {
            double target = dimmed ? 0.3 : 1.0;
            if (TreeRenderer.IsActionIdle())
            {
                SetOpacity(element, target);
                return;
            }
            StartAnimation(element, UIElement.OpacityProperty, new DoubleAnimation(0.0, target, FadeDuration)
            {
                BeginTime = ToTimeSpan(delay)
            });
        }

        /// <summary>
        /// Unlike AnimateOpacity, this starts from the element's current opacity, so an element
        /// already at 1.0 fades smoothly to 0.3 without first dropping to 0.
        /// </summary>
        internal static void ApplyDimmedOpacity(object element, bool dimmed, int delay = 0)
        {
            double target = dimmed ? 0.3 : 1.0;
            if (IsRuntimeBlocked())
            {
                ((UIElement)element).Opacity = (dimmed ? 0.3 : 1.0);
                return;
            }
            double from = GetOpacity(element);
            ((UIElement)element).BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(from, target, ToDuration(AnimationDuration))
            {
                BeginTime = ToTimeSpan(delay)
            });
        }

        /// <summary>
        /// Returns null when animate is false, and CreateBrushWithOpacity then falls back to a
        /// fixed opacity. For a visible element, From is the opposite level of To, so dimmed gives
        /// 1.0 to 0.3 and undimmed gives 0.3 to 1.0. For an element that is not visible, From is
        /// 0.0 in both cases.
        /// </summary>
        internal static DoubleAnimation CreateOpacityAnimation(bool visible, bool dimmed, bool animate = true, int delay = 0)
        {
            if (animate)
            {
                DoubleAnimation doubleAnimation = new DoubleAnimation();
                double from;
                if (visible)
                {
                    from = dimmed ? 1.0 : 0.3;
                }
                else
                {
                    from = 0.0;
                }
                doubleAnimation.From = from;
                double to = dimmed ? 0.3 : 1.0;
                doubleAnimation.To = to;
                SetDuration(doubleAnimation, ToDuration(AnimationDuration));
                doubleAnimation.BeginTime = TimeSpan.FromMilliseconds(delay);
                return doubleAnimation;
            }
            return null;
        }

        /// <summary>
        /// Only the clone receives the new brush, so the Pen passed in is left unchanged.
        /// </summary>
        internal static Pen ClonePenWithBrush(object pen, object animation, bool dimmed, bool animate = true)
        {
            Pen clone = ((Pen)pen).Clone();
            clone.Brush = CreateBrushWithOpacity(GetPenBrush(clone), animation, dimmed, animate);
            return clone;
        }

        /// <summary>
        /// The brush is cloned before its opacity is set or animated. Its opacity is set to the
        /// animation's From value before the animation begins, and GetValueOrDefault gives 0.0 when
        /// From is unset. In every other case it gets the fixed level for dimmed.
        /// </summary>
        internal static Brush CreateBrushWithOpacity(object source, object animation, bool dimmed, bool animate = true)
        {
            Brush brush = (Brush)CloneBrush(source);
            if (animate && animation != null && !IsBrushFrozen(brush))
            {
                SetBrushOpacity(brush, ((DoubleAnimation)animation).From.GetValueOrDefault());
                StartAnimatableAnimation(brush, Brush.OpacityProperty, animation);
                return brush;
            }
            brush.Opacity = (dimmed ? 0.3 : 1.0);
            return brush;
        }

        internal static void SetOpacity(object a, double b)
        {
            ((UIElement)a).Opacity = b;
        }

        internal static TimeSpan ToTimeSpan(double a)
        {
            return TimeSpan.FromMilliseconds(a);
        }

        internal static void StartAnimation(object a, object b, object c)
        {
            ((UIElement)a).BeginAnimation((DependencyProperty)b, (AnimationTimeline)c);
        }

        internal static bool IsInstanceMissing()
        {
            return CachedInstance == null;
        }

        internal static OpacityHelper GetInstance()
        {
            return (OpacityHelper)CachedInstance;
        }

        /// <summary>
        /// Returns the same check that AnimateOpacity calls directly on TreeRenderer.
        /// </summary>
        internal static bool IsRuntimeBlocked()
        {
            return TreeRenderer.IsActionIdle();
        }

        internal static double GetOpacity(object a)
        {
            return ((UIElement)a).Opacity;
        }

        /// <summary>
        /// Relies on the implicit conversion from TimeSpan to Duration.
        /// </summary>
        internal static Duration ToDuration(TimeSpan a)
        {
            return a;
        }

        internal static void SetDuration(object a, Duration b)
        {
            ((Timeline)a).Duration = b;
        }

        internal static object GetPenBrush(object a)
        {
            return ((Pen)a).Brush;
        }

        internal static object CloneBrush(object a)
        {
            return ((Brush)a).Clone();
        }

        internal static bool IsBrushFrozen(object a)
        {
            return ((Freezable)a).IsFrozen;
        }

        internal static void SetBrushOpacity(object a, double b)
        {
            ((Brush)a).Opacity = b;
        }

        /// <summary>
        /// Brushes are Animatable rather than UIElement, so this cast, not the one in
        /// StartAnimation, is used for brush opacity.
        /// </summary>
        internal static void StartAnimatableAnimation(object a, object b, object c)
        {
            ((Animatable)a).BeginAnimation((DependencyProperty)b, (AnimationTimeline)c);
        }

        internal static void InitializeRuntime()
        {
            Startup.Bootstrapper.cwdq();
        }
    }
}
