using System.Windows;
using Telvozo.MyFamilyTreeLocalization.Properties;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Entry application type; all behaviour comes from App.
    /// </summary>
    public class MyFamilyTreeApp : App
    {
        public MyFamilyTreeApp()
        {
        }
    }
}
