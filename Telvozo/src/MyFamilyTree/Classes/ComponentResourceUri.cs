/*
 * Builds a resource Uri from two looked-up strings, this assembly's short name and a caller-given
 * resource name, and caches the short name after its first read.
 */
using System;
using System.Runtime.CompilerServices;
using MyFamilyTree.Workers;
using Telvozo.Maps;

namespace MyFamilyTree.Classes {
    internal static class ComponentResourceUri {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Uri MakePackUri(object resource) { return new Uri(string.Concat((string)CustomerCustomer.DeleteGenericInitializer(9292), AssemblyShortName, (string)CustomerCustomer.DeleteGenericInitializer(9342), (string)resource)); }

        private static string _assemblyShortName;

        private static string AssemblyShortName {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (_assemblyShortName == null) {
                    // Assembly.ToString gives the full display name, and the text before its first
                    // comma is the simple name.
                    _assemblyShortName = typeof(ComponentResourceUri).Assembly.ToString().Split(new char[] { ',' })[0];
                }
                return _assemblyShortName;
            }
        }
    }
}
