/*
 * Opens a help web page for whatever is under the mouse, or for the open root popup, when the Help
 * command runs in a DPIWindow. The static constructor registers a class-level binding for the
 * command. On execution, the search climbs the visual tree to the nearest element with the
 * attached HelpString set, then appends that string to the help address. If nothing is found, the
 * bare help address opens instead.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

using Telvozo.MyFamilyTree;

namespace Telvozo.Dispatcher
{
	static class HelpManager
	{
        /// <summary>
        /// An unset value reads back as null, which the search treats as "no help here".
        /// </summary>
        public static readonly DependencyProperty HelpStringProperty = DependencyProperty.RegisterAttached("HelpString", typeof(string), typeof(HelpManager));

        static HelpManager()
        {
            CommandBinding _HelpCommandBinding = new CommandBinding(ApplicationCommands.Help, ExecuteHelp, CanExecuteHelp);
            CommandManager.RegisterClassCommandBinding(typeof(DPIWindow), _HelpCommandBinding);
        }

        private static void CanExecuteHelp(object sender, object e)
        {
            if (sender is DPIWindow)
                ((CanExecuteRoutedEventArgs)e).CanExecute = true;
        }

        private static void ExecuteHelp(object sender, object e)
        {
            FrameworkElement _Context = null;
            string _Resources = null;

            // While the root popup is open, the search starts from it instead of from the element
            // under the mouse.
            _Context = FindHelpElement<FrameworkElement>(SinglePopup.RootPopup != null && SinglePopup.RootPopup.IsOpen ? SinglePopup.RootPopup : Mouse.DirectlyOver as FrameworkElement);
            if (_Context == null)
                global::MyFamilyTree.Licensing.WebLinkHelper.NavigateToWebsite("http://help.example/redirect.php?page=");
            else
                _Resources = (string)GetHelpString(_Context);

            // Stays null when the search stopped on a plain FrameworkElement without a help
            // string, so no page opens then.
            if (_Resources != null)
                global::MyFamilyTree.Licensing.WebLinkHelper.NavigateToWebsite("http://help.example/redirect.php?page=" + _Resources);

            ((RoutedEventArgs)e).Handled = true;
        }

        private static T FindHelpElement<T>(object start) where T:DependencyObject
        {
            DependencyObject _Result = (DependencyObject)start;
            // Stops at an element with a help string, at one whose exact runtime type is T, or
            // above the root (null).
            while (_Result != null && _Result.GetType() != typeof(T) && GetHelpString(_Result) == null)
                _Result = VisualTreeHelper.GetParent(_Result);
            return _Result as T;
        }

        public static string GetHelpString(object obj)
        {
            return (string)((DependencyObject)obj).GetValue(HelpStringProperty);
        }

        public static void SetHelpString(object obj, object value)
        {
            ((DependencyObject)obj).SetValue(HelpStringProperty, value);
        }
 	}
}
