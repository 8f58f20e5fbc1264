/*
 * Moves keyboard focus into a WPF element when it is shown, and hands focus back to the main
 * window on request. Setting the attached IsDefaultFocus property to true subscribes the element's
 * IsVisibleChanged event. Each visibility change then waits 300 ms on the UI context and calls
 * FocusFirstEnabledInput, which focuses the element itself or its first usable text box or button.
 * FocusMainWindowOnDispatcher commits the focused text box's binding before it gives focus to the
 * main window.
 */
namespace Focus
{
    internal abstract class DefaultFocus
    {
        /// <summary>
        /// The default is false, so the changed callback runs only once a value different from the
        /// current effective value is set.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsDefaultFocusProperty = System.Windows.DependencyProperty.RegisterAttached("IsDefaultFocus", typeof(bool), typeof(DefaultFocus), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(DefaultFocus.OnIsDefaultFocusChanged)));

        public static void SetIsDefaultFocus(object element, bool value)
        {
            ((System.Windows.DependencyObject)element).SetValue(DefaultFocus.IsDefaultFocusProperty, value);
        }

        public static bool GetIsDefaultFocus(object element)
        {
            return (bool)((System.Windows.DependencyObject)element).GetValue(DefaultFocus.IsDefaultFocusProperty);
        }

        /// <summary>
        /// Setting true adds the visibility handler and setting false removes it. The handler is a
        /// static method, so the new delegate compares equal to the one that was added, and removal
        /// finds it.
        /// </summary>
        private static void OnIsDefaultFocusChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (!(e.NewValue is bool isDefaultFocus))
            {
                return;
            }

            if (!(sender is System.Windows.FrameworkElement element))
            {
                return;
            }

            if (isDefaultFocus)
            {
                element.IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(DefaultFocus.OnIsVisibleChanged);
            }
            else
            {
                element.IsVisibleChanged -= new System.Windows.DependencyPropertyChangedEventHandler(DefaultFocus.OnIsVisibleChanged);
            }
        }

        /// <summary>
        /// This runs on both show and hide transitions. After the delay, the IsVisible checks in
        /// FocusFirstEnabledInput keep a hidden element from taking focus.
        /// </summary>
        private static void OnIsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            DefaultFocus.FocusAfterDelay(sender);
        }

        private static async void FocusAfterDelay(object sender)
        {
            // ConfigureAwait(true) resumes on the captured context, so the focus calls below run
            // on the UI thread that owns the element.
            await System.Threading.Tasks.Task.Delay(300).ConfigureAwait(true);

            DefaultFocus.FocusFirstEnabledInput(sender);
        }

        /// <summary>
        /// Tries targets in a fixed order and stops at the first match: the element itself if it is
        /// a visible PasswordBox or a visible, enabled TextBox, then the first visible, enabled
        /// descendant TextBox, then the first visible, focusable descendant Button. If nothing
        /// matches, focus stays wherever the first Focus call left it.
        /// </summary>
        internal static void FocusFirstEnabledInput(object target)
        {
            if (!(target is System.Windows.FrameworkElement element))
            {
                return;
            }

            // Focusing the container first leaves it holding focus when no later branch matches,
            // provided Focus succeeds on it. Any later match replaces it.
            if (element.IsVisible)
            {
                element.Focus();
            }

            if (element is System.Windows.Controls.PasswordBox passwordBox && passwordBox.IsVisible)
            {
                passwordBox.Focus();
                return;
            }

            if (element is System.Windows.Controls.TextBox textBox && textBox.IsVisible && textBox.IsEnabled)
            {
                textBox.Focus();
                // Puts the caret after the last character; for example, the text "Smith" gives a
                // CaretIndex of 5.
                textBox.CaretIndex = textBox.Text.Length;
                return;
            }

            foreach (System.Windows.Controls.TextBox childTextBox in Helpers.VisualTreeFinder.DescendantsOfType<System.Windows.Controls.TextBox>(element))
            {
                if (childTextBox.IsVisible && childTextBox.IsEnabled)
                {
                    childTextBox.Focus();
                    childTextBox.CaretIndex = childTextBox.Text.Length;
                    return;
                }
            }

            foreach (System.Windows.Controls.Button button in Helpers.VisualTreeFinder.DescendantsOfType<System.Windows.Controls.Button>(element))
            {
                if (button.IsVisible && button.Focusable)
                {
                    button.Focus();
                    return;
                }
            }
        }

        /// <summary>
        /// Invoke blocks the caller until the delegate has run on the UI thread. A caller on
        /// another thread therefore sees the binding already committed when this returns.
        /// </summary>
        internal static void FocusMainWindowOnDispatcher()
        {
            System.Windows.Application application = System.Windows.Application.Current;

            if (application is null)
            {
                return;
            }

            System.Windows.Threading.Dispatcher dispatcher = application.Dispatcher;

            if (dispatcher is null)
            {
                return;
            }

            dispatcher.Invoke(new System.Action(() =>
            {
                System.Windows.Controls.TextBox textBox = System.Windows.Input.Keyboard.FocusedElement as System.Windows.Controls.TextBox;

                // Only a visible, enabled, editable text box has its binding pushed and its
                // selection cleared.
                if (textBox != null && textBox.IsVisible && textBox.IsEnabled && !textBox.IsReadOnly)
                {
                    System.Windows.Data.BindingExpression binding = textBox.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty);

                    if (binding != null)
                    {
                        // UpdateSource writes the current text to the bound source whatever the
                        // binding's UpdateSourceTrigger is, so the edit is stored before focus
                        // moves.
                        binding.UpdateSource();
                    }

                    // Select(0, 0) collapses any selection and puts the caret at the start.
                    textBox.Select(0, 0);
                }

                // Application.Current is read again here because this code runs later, on the
                // dispatcher thread, not where the outer check ran.
                System.Windows.Application currentApplication = System.Windows.Application.Current;

                if (currentApplication is null)
                {
                    return;
                }

                System.Windows.Window mainWindow = currentApplication.MainWindow;

                if (mainWindow != null)
                {
                    mainWindow.Focus();
                }
            }));
        }
    }
}
