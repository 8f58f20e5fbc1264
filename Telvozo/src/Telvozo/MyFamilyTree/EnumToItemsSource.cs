/*
 * A XAML markup extension that turns an enum type into a list of EnumValuePair entries, one per
 * enum name, each carrying the name and the enum type, for use as an items source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;

namespace Telvozo.MyFamilyTree
{
    public class EnumToItemsSource : MarkupExtension
    {
        readonly Type type;
        List<EnumValuePair> list;

        public EnumToItemsSource(Type type)
        {
            // A non-enum type fails when the extension is constructed, before any value is
            // produced.
            if(!type.IsEnum)
            {
                throw new Exception(type + " is not an enum");
            }

            list = new List<EnumValuePair>();
            this.type = type;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Enum.GetNames returns the names ordered by their underlying values, so the list
            // follows that order.
            list.AddRange(Enum.GetNames(type).Select(a => new EnumValuePair() { Name = a, Type = type }));
            return list;
        }
    }
}
