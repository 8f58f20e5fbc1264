/*
 * Moves keyboard focus and default-button state inside a WPF element's visual tree, and commits a
 * focused TextBox's pending text to its binding. Both search helpers enumerate descendants through
 * GetChildOfType, which walks the visual tree depth-first, so "first" means first in that order.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;


namespace Telvozo.MyFamilyTree
{
    internal static class FocusManager
    {

        internal static void CommitFocusedTextBox()
        {
            // The as-cast gives null when focus is on anything other than a TextBox, and then
            // nothing happens.
            TextBox TheTextBox = Keyboard.FocusedElement as TextBox;
            if (TheTextBox != null)
            {
                if (TheTextBox.IsVisible && TheTextBox.IsEnabled && !TheTextBox.IsReadOnly)
                {
                    // UpdateSource pushes the current text to the bound source now rather than
                    // waiting for the binding's normal trigger; Select(0, 0) then clears any
                    // selection.
                    object BindingExpr = TheTextBox.GetBindingExpression(TextBox.TextProperty);
                    if (BindingExpr != null)
                        ((BindingExpression)BindingExpr).UpdateSource();

                    TheTextBox.Select(0, 0);
                }
            }
        }



        // see:
        // http://stackoverflow.com/questions/974598/find-all-controls-in-wpf-window-by-type


        internal static void FocusFirstTextBoxOrButton(object obj)
        {
            ((UIElement)obj).Focus();

            // Text boxes take priority over buttons. The caret goes after the last character, so
            // text "Ann" gives CaretIndex 3.
            foreach (TextBox TheTextBox in GetChildOfType<TextBox>(obj))
            {
                if (TheTextBox.IsVisible && TheTextBox.IsEnabled)
                {
                    TheTextBox.Focus();
                    TheTextBox.CaretIndex = TheTextBox.Text.Length;
                    return;
                }
            }

            foreach (Button Button in GetChildOfType<Button>(obj))
            {
                if (Button.IsVisible && Button.Focusable)
                {
                    Button.Focus();
                    return;
                }
            }
        }



        internal static void FocusDefaultButton(object obj)
        {
            foreach (PasswordBox PasswordBox in GetChildOfType<PasswordBox>(obj))
            {
                if (PasswordBox.IsVisible)
                {
                    PasswordBox.Focus();
                    break;
                }
            }

            // Every button is cleared first so that at most one is default after the next loop.
            foreach (Button Button in GetChildOfType<Button>(obj))
                Button.IsDefault = false;


            foreach (Button Button in GetChildOfType<Button>(obj))
            {
                // Buttons without content are passed over. If none qualifies, no button is
                // default.
                if (Button.IsVisible && Button.Content != null)
                {
                    Button.IsDefault = true;
                    break;
                }
            }
        }



        private static IEnumerable<T> GetChildOfType<T>(object _depObj) where T : DependencyObject
        {
            DependencyObject depObj = (DependencyObject)_depObj;

            // A null argument yields an empty sequence.
            if (depObj == null) yield break;

            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(depObj, i);

                // A child is yielded before its own descendants. Enumeration is lazy, so a caller
                // that returns early stops the walk there.
                var result = child as T;
                if (result != null) yield return result;

                foreach (T childOfChild in GetChildOfType<T>(child))
                    yield return childOfChild;
            }
        }

    }
}
