/*
 * Builds a CornerRadius whose size comes from ThemeManager.GetTextScale and whose rounded corners
 * are picked by the string converter parameter, ignoring the bound value. The parameter is hashed
 * with StringHasher, and the hash selects both a size and the corners to round. The size is the
 * base radius, twice it, or one less. A missing or unmatched parameter yields the base radius on
 * all four corners.
 */
using System;
using System.Globalization;
using System.Windows;
using App.Theming;

namespace Telvozo.MyFamilyTree
{
    public sealed class CornerRadiusConverter : ConverterMarkupExtension<CornerRadiusConverter>
    {
        public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            Double radius = global::App.Theming.ThemeManager.GetTextScale();
            // Inner is one unit less than the base, so a scale of 4 gives inner 3 and outer 8; a
            // base of zero or below gives inner 0.
            Double inner = radius > 0 ? radius - 0.5 - 0.5 : 0;
            Double outer = radius * 2;

            String side = parameter as String;

            if (side == null)
            {
                return new CornerRadius(radius);
            }

            // CornerRadius arguments run top-left, top-right, bottom-right, bottom-left; the first
            // eight cases round the left, right, top and bottom pairs, then the top-right,
            // top-left, bottom-right and bottom-left corners alone.
            switch (StringHasher.ComputeStringHash(side))
            {
                case 2457286800U:
                    return new CornerRadius(radius, 0, 0, radius);
                case 513712005U:
                    return new CornerRadius(0, radius, radius, 0);
                case 161182684U:
                    return new CornerRadius(radius, radius, 0, 0);
                case 582349642U:
                    return new CornerRadius(0, 0, radius, radius);
                case 2113783974U:
                    return new CornerRadius(0, radius, 0, 0);
                case 2826801517U:
                    return new CornerRadius(radius, 0, 0, 0);
                case 2555329944U:
                    return new CornerRadius(0, 0, radius, 0);
                case 104106983U:
                    return new CornerRadius(0, 0, 0, radius);
                // The outer and inner groups repeat that pattern, each opening with all four
                // corners, with outer or inner in place of the base radius.
                case 650001113U:
                    return new CornerRadius(outer);
                case 4031541460U:
                    return new CornerRadius(outer, 0, 0, outer);
                case 4097812481U:
                    return new CornerRadius(0, outer, outer, 0);
                case 4067309608U:
                    return new CornerRadius(outer, outer, 0, 0);
                case 768417622U:
                    return new CornerRadius(0, 0, outer, outer);
                case 3521100250U:
                    return new CornerRadius(0, outer, 0, 0);
                case 4018100601U:
                    return new CornerRadius(outer, 0, 0, 0);
                case 1293486268U:
                    return new CornerRadius(0, 0, outer, 0);
                case 440871347U:
                    return new CornerRadius(0, 0, 0, outer);
                case 2124115655U:
                    return new CornerRadius(inner);
                case 3623082830U:
                    return new CornerRadius(inner, 0, 0, inner);
                case 2076159395U:
                    return new CornerRadius(0, inner, inner, 0);
                case 2499159846U:
                    return new CornerRadius(inner, inner, 0, 0);
                case 700655768U:
                    return new CornerRadius(0, 0, inner, inner);
                case 2560887916U:
                    return new CornerRadius(0, inner, 0, 0);
                case 3554333155U:
                    return new CornerRadius(inner, 0, 0, 0);
                case 3943988458U:
                    return new CornerRadius(0, 0, inner, 0);
                case 2860969545U:
                    return new CornerRadius(0, 0, 0, inner);
                // This case squares all four corners.
                case 810547195U:
                    return new CornerRadius(0, 0, 0, 0);
                default:
                    return new CornerRadius(radius);
            }
        }
    }
}
