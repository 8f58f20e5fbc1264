/*
 * Turns an enum value into display text by passing its name, as ToString gives it, to
 * LocalizationManager.GetStringWithFallBack and casting the lookup result back to string.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telvozo.MyFamilyTreeLocalization;
using System.Windows.Shell;
using Telvozo;
using MyFamilyTree;
using ConfigurationManager = System.Configuration.ConfigurationManager;
using System.Windows.Forms;
using System.Management;
using System.Security;
using Telvozo.Maps;


namespace MyFamilyTree.Workers
{
    static class EnumLocalizationExtensions
    {
        internal static string LocalizedValue(this Enum source)
        {
            // Enum.ToString gives the member name, so that name is the lookup key; a combined
            // flags value or an undefined value gives other text, such as its digits, as the key
            // instead.
            return (string)RevertDistributedAccount(source.ToString());
        }

        internal static object RevertDistributedAccount(object a)
        {
            return LocalizationManager.GetStringWithFallBack((string)a);
        }

        internal static bool CountDistributedAccount()
        {
            return true;
        }

        internal static bool RegisterDistributedAccount()
        {
            return false;
        }
    }
}
