/*
 * Provides a shared random-number source, a WPF attached boolean property for marking elements
 * read-only, and a mutable string holder. The helpers take System.Object and cast to Random,
 * DependencyObject or DependencyProperty inside, so passing the wrong type throws
 * InvalidCastException at the cast. The attached property is registered once, in the static
 * constructor, under a name loaded from a string table.
 */
namespace App.Randomization {
using System;

    abstract class RandomHelper {
        static readonly Random random;
        /// <summary>
        /// Follows Random.Next: minValue inclusive, maxValue exclusive, so NextInt(1, 7) returns 1
        /// through 6.
        /// </summary>
        internal static int NextInt(int minValue, int maxValue) { return NextFrom(random, minValue, maxValue); }
        static RandomHelper()
        {
            random = new System.Random();
        }
        internal static int NextFrom(System.Object source, int minValue, int maxValue) { return ((System.Random)source).Next(minValue, maxValue); }
    }
}

namespace Telvozo.MyFamilyTree
{
    using System;
    using System.Windows;

    internal class UIReadOnlyHelper
    {
        public static readonly object IsReadOnlyProperty;

        /// <summary>
        /// With no value set on obj, this returns the property's default, false.
        /// </summary>
        public static bool GetIsReadOnly(System.Object obj) { return (System.Boolean)GetDependencyValue(obj, IsReadOnlyProperty); }

        public static void SetIsReadOnly(System.Object obj, bool value)
        {
            SetDependencyValue(obj, IsReadOnlyProperty, value);
        }

        static UIReadOnlyHelper()
        {
            // Registering here ensures the property exists before any Get or Set call uses it.
            IsReadOnlyProperty = System.Windows.DependencyProperty.RegisterAttached
                ((string)LoadResourceString(13430), typeof(bool), GetTypeFromHandle(typeof(UIReadOnlyHelper).TypeHandle));
        }
        internal static System.Object GetDependencyValue(System.Object target, System.Object property) { return ((System.Windows.DependencyObject)target).GetValue((System.Windows.DependencyProperty)property); }
        internal static void SetDependencyValue(System.Object target, System.Object property, System.Object value) { ((System.Windows.DependencyObject)target).SetValue((System.Windows.DependencyProperty)property, value); }
        internal static System.Object LoadResourceString(System.Int32 id) { return Localization3.StringTable.cwao(id); }
        internal static System.Type GetTypeFromHandle(System.RuntimeTypeHandle handle) { return System.Type.GetTypeFromHandle(handle); }
    }
}

namespace App.Values {
using System;

    /// <summary>
    /// A default instance holds null until Value is assigned.
    /// </summary>
    struct TextValue {
        System.String text;
        internal System.String Value {
            get { return text; }
            set { text = value; }
        }
    }
}
