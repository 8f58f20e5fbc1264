/*
 * Turns an enum type given in XAML into a list of EnumValuePair items, one per name from
 * Enum.GetNames, each holding that name and the enum type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;
using Telvozo.MyFamilyTree;
using CollectionUtilities;

namespace EnumValues
{
    [MarkupExtensionReturnType(typeof(IEnumerable<EnumValuePair>))]
    internal sealed class EnumValuesExtension : MarkupExtension
    {
        private readonly Type enumType;
        /// <summary>
        /// Kept as a field, so every ProvideValue call refills and hands back this same list
        /// instance.
        /// </summary>
        private readonly List<EnumValuePair> enumList = new List<EnumValuePair>();

        public EnumValuesExtension(Type enumType) => this.enumType = enumType;

        public override Object ProvideValue(IServiceProvider serviceProvider)
        {
            CollectionUtilities.CollectionExtensions.ReplaceAll(enumList, Enum.GetNames(enumType).Select(ProvideValue));

            return enumList;
        }

        private EnumValuePair ProvideValue(String name) => new EnumValuePair()
        {
            Name = name,
            Type = enumType
        };
    }
}
