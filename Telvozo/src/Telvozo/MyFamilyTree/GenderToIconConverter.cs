/*
 * Maps a Gender value to a 32-pixel node icon for WPF bindings: Male and Female get their own
 * images, while Other, Unknown and NotYetKnown share one.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Intersex, Transgender and any boxed GenderFilter fall to the default arm and load an image
    /// with an empty name, because the switch matches only Gender constants.
    /// </summary>
    public sealed class GenderToIconConverter : ConverterMarkupExtension<GenderToIconConverter>
    {
        /// <summary>
        /// A null value returns Binding.DoNothing, so the target keeps its current image.
        /// </summary>
        public override Object? Convert(Object? value, Type? targetType, Object? parameter, System.Globalization.CultureInfo? culture) => value switch
        {
            null => Binding.DoNothing,
            Gender.Male => Imaging.ImageHelper.LoadImage("NodeControl/Male", 32),
            Gender.Female => Imaging.ImageHelper.LoadImage("NodeControl/Female", 32),
            Gender.Other or Gender.Unknown or Gender.NotYetKnown => Imaging.ImageHelper.LoadImage("NodeControl/Other", 32),
            _ => Imaging.ImageHelper.LoadImage(String.Empty, 32),
        };
    }
}
