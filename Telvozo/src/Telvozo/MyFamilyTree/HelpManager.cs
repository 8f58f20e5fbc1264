/*
 * Provides F1 help for DPIWindow windows. Elements carry a relative address in the HelpString
 * attached property, and the Help command opens the dedicated website at that address. The static
 * constructor registers the command binding, so the binding exists only once HelpManager has first
 * been used. On execution, the start point is the open root popup or the element under the mouse.
 * GetParentObjectOfTypeT then climbs the visual tree from there.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;


namespace Telvozo.MyFamilyTree
{
    internal static class HelpManager
    {
        // based on:
        // https://stackoverflow.com/questions/403726/how-do-i-associate-help-with-screen-elements-in-wpf-for-use-with-f1-help/28189094#28189094


        public static readonly object HelpStringProperty =
                               DependencyProperty.RegisterAttached("HelpString", typeof(string), typeof(HelpManager));

        public static string GetHelpString(object obj)
        {
            return (string)((DependencyObject)obj).GetValue((DependencyProperty)HelpStringProperty);
        }

        public static void SetHelpString(object obj, object value)
        {
            ((DependencyObject)obj).SetValue((DependencyProperty)HelpStringProperty, value);
        }


        static HelpManager()
        {
            // most problems to develop see:            https://stackoverflow.com/questions/403726/how-do-i-associate-help-with-screen-elements-in-wpf-for-use-with-f1-help/28189094#28189094
            // most specific help see:                  https://stackoverflow.com/questions/7532631/catch-context-help-clicks-in-wpf-application/7541520#7541520
            
            CommandManager.RegisterClassCommandBinding(typeof(DPIWindow), new CommandBinding(ApplicationCommands.Help, executed, can_execute));
        }


        /// <summary>
        /// CanExecute is set only for DPIWindow senders; otherwise it is left unchanged.
        /// </summary>
        private static void can_execute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (sender is DPIWindow)
            {
                e.CanExecute = true;
            }
        }



        private static void executed(object sender, ExecutedRoutedEventArgs e)
        {
            System.Windows.FrameworkElement feTarget = null;
            string url = null;

            bool Popup_open = false;
            if (SinglePopup.RootPopup != null)
                Popup_open = SinglePopup.RootPopup.IsOpen;
            // An open root popup takes precedence over the mouse position.
            if (Popup_open)
                feTarget = GetParentObjectOfTypeT<System.Windows.FrameworkElement>(SinglePopup.RootPopup);
            else
                feTarget = GetParentObjectOfTypeT<System.Windows.FrameworkElement>(Mouse.DirectlyOver as System.Windows.FrameworkElement);


            // A found element without a help string opens nothing. If no element is found, the
            // site's base address opens. For example, the help string "people" opens
            // DedicatedWebsiteUrl + "people".
            if (feTarget != null)
            {
                url = GetHelpString(feTarget);
                if (url != null)
                    InternetHelper.NavigateToWebsite(InternetHelper.DedicatedWebsiteUrl + url);
            }
            else
                InternetHelper.NavigateToWebsite(InternetHelper.DedicatedWebsiteUrl);

            // Marking the command handled stops further routing of Help.
            e.Handled = true;
        }



        private static T GetParentObjectOfTypeT<T>(DependencyObject obj) where T : DependencyObject
        {
            DependencyObject Parent = obj;
            // The climb stops at the first element with a help string. It also stops at an element
            // whose runtime type is exactly T, even one without a help string. It returns null
            // after passing the root.
            while ((Parent != null) && ((Parent.GetType() != typeof(T)) && (GetHelpString(Parent) == null)))
                Parent = System.Windows.Media.VisualTreeHelper.GetParent(Parent);
            return Parent as T;
        }

    }
}
