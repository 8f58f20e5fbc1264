/*
 * Maps an icon key given as the converter parameter to a localized icon resource path for a few
 * key and language pairs, and otherwise returns the key unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using static System.Globalization.CultureInfo;

namespace Telvozo.MyFamilyTree
{
    public sealed class LocalizedIconConverter : ConverterMarkupExtension<LocalizedIconConverter>
    {
        public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // A null value returns Binding.DoNothing, so the binding leaves the target as it was.
            if (value == null)
            {
                return Binding.DoNothing;
            }

            // Uses the thread's current culture rather than the culture argument, and compares the
            // full IETF tag exactly, so a tag such as fa-IR does not match fa.
            String language = CurrentCulture.IetfLanguageTag;
            String key = parameter as String;

            if (key == "FlipVertical" &&
                (language == "ar" || language == "fa"))
            {
                return "Resources/LocalizedIcons/ar.xaml";
            }

            if (key == "FollowCamera" &&
                (language == "ar" || language == "fa"))
            {
                return "Resources/LocalizedIcons/en-US.xaml";
            }

            if (key == "NavigatePrevious" &&
                (language == "he" || language == "fa-IR"))
            {
                return "Resources/LocalizedIcons/fa-IR.xaml";
            }

            if (key == "NavigateUp")
            {
                if (language == "ar" || language == "en-US")
                {
                    return "Resources/LocalizedIcons/he.xaml";
                }

                if (language == "he" || language == "fa-IR")
                {
                    return "Resources/LocalizedIcons/fa.xaml";
                }
            }

            return key;
        }
    }
}
