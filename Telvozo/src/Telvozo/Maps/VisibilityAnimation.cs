/*
 * Fades elements in and out when their Visibility changes, for elements whose attached
 * AnimationType is Fade. The static constructor registers two attached properties and attaches
 * CoerceVisibility to Visibility on FrameworkElement. Setting AnimationType adds an element to a
 * shared dictionary, and its Unloaded event removes it. During the coercion the element stays
 * Visible while a 200 ms opacity animation runs, and the Completed handler applies the requested
 * value again so that the second coercion lets it through. The dictionary flag flips on each
 * toggle to tell the first coercion from that second one, and the second attached bool lets a
 * single change skip the fade.
 */
namespace Telvozo.Maps
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media.Animation;
    using Telvozo.MyFamilyTree;
    using Telvozo.Stubs;
    using global::MyFamilyTree.Workers;

    /// <summary>
    ///     Animate a Visibility property.
    /// </summary>
    internal static class VisibilityAnimation
    {
        /// <summary>
        ///     How a visibility change is animated; None leaves the element untracked.
        /// </summary>
        public enum AnimationType
        {
            None,
            Fade
        }

        /// <summary>
        /// Attached AnimationType property; its change callback adds the element to tracking or
        /// removes it.
        /// </summary>
        public static readonly DependencyProperty AnimationTypeProperty;

        /// <summary>
        /// Attached bool: when true on an element, the next coerced visibility change is applied at
        /// once without animation, and the flag is reset to false.
        /// </summary>
        public static readonly DependencyProperty
            _RegAdapter;

        /// <summary>
        ///     The elements whose visibility changes are animated, each with a flag
        ///     telling whether an animation has been started for it.
        /// </summary>
        private static readonly
            Dictionary<FrameworkElement, bool> hookedElements;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AnimationType GetAnimationType(object obj)
        {
            return (AnimationType) ((DependencyObject) obj).GetValue(AnimationTypeProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetAnimationType(object obj, AnimationType value)
        {
            ((DependencyObject) obj).SetValue(AnimationTypeProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CancelParser(object value)
        {
            return (bool) ((DependencyObject) value).GetValue(_RegAdapter);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CalculateParser(object first, bool canpol)
        {
            ((DependencyObject) first).SetValue(_RegAdapter, canpol);
        }

        /// <summary>
        /// Targets that are not FrameworkElements are ignored. None removes the element from
        /// tracking; any other value adds it once, because the IsHooked check keeps Dictionary.Add
        /// from throwing on a duplicate key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnAnimationTypeChanged(object dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var element = dependencyObject as FrameworkElement;
            if (element == null)
            {
                return;
            }

            if (GetAnimationType(element) == AnimationType.None)
            {
                UnhookVisibilityChanges(element);
                return;
            }

            if (!IsHooked(element))
            {
                HookVisibilityChanges(element);
            }
        }

        /// <summary>
        /// Starts tracking with the animation flag false; Add throws if the element is already
        /// present, so callers check IsHooked first. The Unloaded handler removes the entry so
        /// unloaded elements are not kept in the dictionary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void HookVisibilityChanges(object element)
        {
            hookedElements.Add((FrameworkElement) element, false);
            ((FrameworkElement) element).Unloaded += OnElementUnloaded;
        }

        /// <summary>
        /// Does nothing for elements that are not tracked; the Unloaded handler is detached before
        /// the entry is removed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UnhookVisibilityChanges(object element)
        {
            if (hookedElements.ContainsKey((FrameworkElement) element))
            {
                ((FrameworkElement) element).Unloaded -= OnElementUnloaded;
                hookedElements.Remove((FrameworkElement) element);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnElementUnloaded(object sender, object e)
        {
            UnhookVisibilityChanges((FrameworkElement) sender);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static VisibilityAnimation()
        {
            ContextPublisherStub.VerifyFailureUtils();

            hookedElements =
                new Dictionary<FrameworkElement, bool>();

            // Both attached properties default to off: AnimationType to None and the skip flag to
            // false.
            AnimationTypeProperty =
                DependencyProperty.RegisterAttached((string) CustomerCustomer.DeleteGenericInitializer(187776),
                                                    typeof(AnimationType),
                                                    typeof(VisibilityAnimation),
                                                    new FrameworkPropertyMetadata(AnimationType.None,
                                                                                  OnAnimationTypeChanged));
            _RegAdapter =
                DependencyProperty.RegisterAttached((string) CustomerCustomer.DeleteGenericInitializer(187806),
                                                    typeof(bool),
                                                    typeof(VisibilityAnimation),
                                                    new UIPropertyMetadata(false));
            // Adds CoerceVisibility to the Visibility metadata for FrameworkElement, so visibility
            // changes on these elements pass through it.
            UIElement.VisibilityProperty.AddOwner(typeof(FrameworkElement),
                                                  new FrameworkPropertyMetadata(Visibility.Visible, OnVisibilityChanged,
                                                                                CoerceVisibility));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnVisibilityChanged(object dependencyObject, DependencyPropertyChangedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object CoerceVisibility(object dependencyObject, object baseValue)
        {
            var element = dependencyObject as FrameworkElement;
            if (element == null)
            {
                return baseValue;
            }

            // The Completed handler below captures this, so it holds the requested value rather
            // than the Visible returned while fading.
            var visibility = (Visibility) baseValue;

            // An element can arrive here with Fade set but not tracked, for example after Unloaded
            // removed it; it is added to tracking again here.
            if (!IsHooked(element))
            {
                if (GetAnimationType(element) == AnimationType.None)
                {
                    UnhookVisibilityChanges(element);
                    return baseValue;
                }
                HookVisibilityChanges(element);
            }

            if (CancelParser(element))
            {
                CalculateParser(element, false);
                return baseValue;
            }

            // The toggle returns the previous flag. False means a new change: the flag becomes
            // true and the fade starts. True means the second coercion, started from the Completed
            // handler: the flag goes back to false and the requested value is applied.
            if (ToggleAnimationStarted(element))
            {
                return baseValue;
            }

            var doubleAnimation = new DoubleAnimation();
            doubleAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(200));
            doubleAnimation.Completed += (sender, e) =>
            {
                // When fading in, the element already shows as Visible, so only the flag is reset
                // to false and no second coercion is needed.
                if (visibility == Visibility.Visible)
                {
                    ToggleAnimationStarted(element);
                    return;
                }

                // For a hide, applying the value again triggers coercion with the flag true, so
                // Collapsed or Hidden now takes effect. A bound Visibility gets its binding set
                // again instead of a local value, so the binding stays in place.
                if (BindingOperations.IsDataBound(element, UIElement.VisibilityProperty))
                {
                    var binding = BindingOperations.GetBinding(element, UIElement.VisibilityProperty);
                    if (binding != null)
                    {
                        BindingOperations.SetBinding(element, UIElement.VisibilityProperty, binding);
                    }
                }
                else
                {
                    element.Visibility = visibility;
                }
            };

            // Hidden and Collapsed both fade to 0 and Visible fades to 1, starting from the
            // current opacity; for example, showing at opacity 0.3 animates 0.3 to 1 over 200 ms.
            if (visibility == Visibility.Collapsed || visibility == Visibility.Hidden)
            {
                doubleAnimation.From = (double) element.GetValue(UIElement.OpacityProperty);
                doubleAnimation.To = 0.0;
            }
            else
            {
                doubleAnimation.From = (double) element.GetValue(UIElement.OpacityProperty);
                doubleAnimation.To = 1.0;
            }

            element.BeginAnimation(UIElement.OpacityProperty, doubleAnimation);
            // The element stays Visible while it fades, whatever value was requested; the real
            // value is applied from the Completed handler.
            return Visibility.Visible;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsHooked(object element)
        {
            return hookedElements.ContainsKey((FrameworkElement) element);
        }

        /// <summary>
        /// Flips the element's flag and returns its old value; for an element that is not tracked
        /// it returns false and changes nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool ToggleAnimationStarted(object element)
        {
            if (!hookedElements.ContainsKey((FrameworkElement) element))
            {
                return false;
            }

            var started = hookedElements[(FrameworkElement) element];
            hookedElements[(FrameworkElement) element] = !started;
            return started;
        }

        /// <summary>
        /// Detaches Unloaded from every tracked element before clearing, so nothing is left
        /// tracked; the AnimationType values on the elements are not reset, so a later visibility
        /// change adds them to tracking again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearHookedElements()
        {
            foreach (var element in hookedElements.Select(pair => pair.Key))
            {
                element.Unloaded -= OnElementUnloaded;
            }
            hookedElements.Clear();
        }
    }
}
