using System.Windows;
using Telvozo.MyFamilyTreeLocalization.Properties;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Entry application type; all behaviour comes from App, its resources from MyFamilyTreeApp.xaml.
    /// </summary>
    public partial class MyFamilyTreeApp : App
    {
        public MyFamilyTreeApp()
        {
            InitializeComponent();
        }
    }
}
