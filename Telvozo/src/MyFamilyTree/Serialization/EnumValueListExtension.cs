/*
 * Works as a XAML markup extension that turns an enum type into a list of name and type pairs for
 * binding. The constructor stores the type. Each ProvideValue call refills the one list the
 * extension owns, using one pair per name from Enum.GetNames, and returns that same list instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Markup;
using Telvozo.Mocks;
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;

namespace MyFamilyTree.Serialization
{
    /// <summary>
    /// Enum to binding list
    ///</summary>
    sealed partial class EnumValueListExtension : MarkupExtension
    {
        /// <summary>
        /// Set once in the constructor and copied into every pair by CreatePair.
        /// </summary>
        private readonly Type _enumType;
        /// <summary>
        /// Created once in the constructor and reused, so every ProvideValue call hands back the
        /// same list object.
        /// </summary>
        private List<EnumValuePair> enumValues;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public EnumValueListExtension(Type init)
        {
            VerifyFailures();
            enumValues = new System.Collections.Generic.List<EnumValuePair>();
            CustomizeDistributedTemplate(this);
            _enumType = init;
        }

        internal static void CustomizeDistributedTemplate(object instance)
        {
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override object ProvideValue(IServiceProvider setup)
        {
            // Enum.GetNames throws ArgumentException when _enumType is not an enum. For
            // PlaceEditorViewKind it yields four names ordered by value, so the list gets four
            // pairs, starting with PlaceEditorEdit.
            CollectionHelpers.ReplaceContents(enumValues, ((IEnumerable<string>)GetEnumNames(_enumType)).Select(CreatePair));
            return enumValues;
        }

        /// <summary>
        /// Each pair carries only the member name and the enum type, not the numeric value.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private EnumValuePair CreatePair(string name)
        {
            EnumValuePair pair = new EnumValuePair();
            SetName(pair, name);
            SetType(pair, _enumType);
            return pair;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void VerifyFailures()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static object GetEnumNames(System.Type enumType)
        {
            return System.Enum.GetNames(enumType);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void SetName(object pair, object name)
        {
            ((EnumValuePair)pair).Name = (string)name;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void SetType(object pair, System.Type enumType)
        {
            ((EnumValuePair)pair).Type = enumType;
        }

    }
}
