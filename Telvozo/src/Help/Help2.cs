/*
 * Attaches help page paths to WPF elements and opens the matching web page when the help command
 * runs. OnHelpCanExecute enables the command only for DPIWindow senders. OnHelpExecuted starts
 * from the open root popup or from the element under the mouse, and uses
 * VisualTreeFinder.FindAncestor with HasHelpString to pick an element with a non-empty HelpString.
 * It builds the address from two StringTable entries and that string. TreeMergeEventArgs carries
 * the two Source values and the MergeOption of a tree merge.
 */
namespace Help
{
    internal abstract class HelpCommandHelper
    {
        /// <summary>
        /// Registered with no metadata, so the default value is null and no change callback runs.
        /// </summary>
        public static readonly System.Windows.DependencyProperty HelpStringProperty = System.Windows.DependencyProperty.RegisterAttached("HelpString", typeof(string), typeof(HelpCommandHelper));

        public static string GetHelpString(object obj)
        {
            return (string)((System.Windows.DependencyObject)obj).GetValue(HelpCommandHelper.HelpStringProperty);
        }

        public static void SetHelpString(object obj, object value)
        {
            ((System.Windows.DependencyObject)obj).SetValue(HelpCommandHelper.HelpStringProperty, value);
        }

        /// <summary>
        /// For any other sender CanExecute is left untouched, so it stays false unless another
        /// handler sets it.
        /// </summary>
        private static void OnHelpCanExecute(object sender, object e)
        {
            if (!(sender is Telvozo.MyFamilyTree.DPIWindow))
            {
                return;
            }

            ((System.Windows.Input.CanExecuteRoutedEventArgs)e).CanExecute = true;
        }

        private static void OnHelpExecuted(object sender, object e)
        {
            System.Windows.Controls.Primitives.Popup rootPopup = Telvozo.MyFamilyTree.SinglePopup.RootPopup;
            System.Windows.FrameworkElement element;

            // An open root popup takes precedence over the mouse position. Mouse.DirectlyOver is
            // cast with as, so if the element under the pointer is not a FrameworkElement, null is
            // passed to FindAncestor.
            if (rootPopup != null && rootPopup.IsOpen)
            {
                element = Helpers.VisualTreeFinder.FindAncestor(rootPopup, new System.Func<System.Windows.DependencyObject, bool>(HelpCommandHelper.HasHelpString)) as System.Windows.FrameworkElement;
            }
            else
            {
                element = Helpers.VisualTreeFinder.FindAncestor(System.Windows.Input.Mouse.DirectlyOver as System.Windows.FrameworkElement, new System.Func<System.Windows.DependencyObject, bool>(HelpCommandHelper.HasHelpString)) as System.Windows.FrameworkElement;
            }

            // If no element with help text is found, the bare address from entry 156760 is opened.
            if (element == null)
            {
                Telvozo.MyFamilyTree.InternetHelper.NavigateToWebsite(Localization3.StringTable.cwao(156760));
            }
            else
            {
                string helpString = GetHelpString(element);

                // If GetHelpString returns null here, nothing is opened, but the event is still
                // marked handled.
                if (helpString != null)
                {
                    int anchorIndex = helpString.IndexOf('#');

                    // The suffix from entry 156748 goes in front of the fragment, so "page#part"
                    // becomes "page" + suffix + "#part". With no '#' (IndexOf returns -1), or with
                    // '#' at index 0, the suffix is appended to the end instead.
                    if (anchorIndex > 0)
                    {
                        helpString = helpString.Insert(anchorIndex, Localization3.StringTable.cwao(156748));
                    }
                    else
                    {
                        helpString = string.Concat(helpString, Localization3.StringTable.cwao(156748));
                    }

                    // The final address is entry 156760 followed by the adjusted help string.
                    Telvozo.MyFamilyTree.InternetHelper.NavigateToWebsite(string.Concat(Localization3.StringTable.cwao(156760), helpString));
                }
            }

            ((System.Windows.RoutedEventArgs)e).Handled = true;
        }

        /// <summary>
        /// Serves as the FindAncestor predicate; an empty string counts as no help, the same as
        /// null.
        /// </summary>
        internal static bool HasHelpString(object element)
        {
            return !string.IsNullOrEmpty(GetHelpString(element));
        }
    }
}
namespace Merging
{
    /// <summary>
    /// Stores the two sources and the merge option exactly as given, with no checks; each keeps its
    /// default value until it is set.
    /// </summary>
    internal class TreeMergeEventArgs : System.EventArgs
    {
        private Telvozo.MyFamilyTree.Source firstSource;

        private Telvozo.MyFamilyTree.Source secondSource;

        private Telvozo.MyFamilyTree.MergeOption option;

        public Telvozo.MyFamilyTree.Source GetFirstSource()
        {
            return this.firstSource;
        }

        public void SetFirstSource(Telvozo.MyFamilyTree.Source value)
        {
            this.firstSource = value;
        }

        public Telvozo.MyFamilyTree.Source GetSecondSource()
        {
            return this.secondSource;
        }

        public void SetSecondSource(Telvozo.MyFamilyTree.Source value)
        {
            this.secondSource = value;
        }

        public Telvozo.MyFamilyTree.MergeOption Option
        {
            get
            {
                return this.option;
            }
            set
            {
                this.option = value;
            }
        }
    }
}
