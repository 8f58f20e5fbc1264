/*
 * Holds a rectangle as four integer edge coordinates, laid out sequentially like any C# struct by
 * default.
 */
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using Telvozo.Maps;

namespace MyFamilyTree.Licensing
{
    internal struct NativeRect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
