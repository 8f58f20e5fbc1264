/*
 * Declares an enumeration whose only member, None, is its default zero value.
 */
using System.Management;
using System.Windows;
using System.Windows.Controls;
using Telvozo.Maps;

namespace MyFamilyTree.Serialization
{
    internal enum XlRemoveDocInfoType
    {
        None,
    }
}
