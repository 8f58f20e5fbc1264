using System;
using System.Windows;
using System.Windows.Data;

namespace Telvozo.MyFamilyTree
{
    public sealed class GenderToIconConverter : ConverterMarkupExtension<GenderToIconConverter>
    {
        /// <summary>
        /// A null value returns Binding.DoNothing, so the target keeps its current image.
        /// </summary>
        public override Object? Convert(Object? value, Type? targetType, Object? parameter, System.Globalization.CultureInfo? culture) => value switch
        {
            null => Binding.DoNothing,
            Gender.Male => "NodeControl/Male".Image(32),
            Gender.Female => "NodeControl/Female".Image(32),
            Gender.Other or Gender.Unknown or Gender.NotYetKnown => "NodeControl/Other".Image(32),
            _ => String.Empty.Image(32),
        };
    }
}
