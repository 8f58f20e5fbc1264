/*
 * Value converters for WPF bindings, each overriding Convert to compute its result mostly from
 * application-wide state rather than from the bound value. The print and guest converters read
 * ApplicationViewManager.Instance.CurrentAction, and the read-only pair reads the current person's
 * IsReadOnly flag. DateStringFormatConverter reads a localization setting. Only the two language
 * converters use the incoming value, which they treat as a culture name. Results are computed only
 * when a binding asks for them, so state changes appear only after the binding is re-evaluated.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    public class AncestorsPrintBorderColorConverter : ConverterMarkupExtension<AncestorsPrintBorderColorConverter>
    {
        /***********************************************************************/

        public AncestorsPrintBorderColorConverter()
        {
        }

        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only Printing and GuestAction get solid black. Every other action gets the
            // "HiddenBorderColor" resource, which TryFindResource returns as null if it is not
            // defined.
            if ((ApplicationViewManager.Instance.CurrentAction != ApplicationViewManager.ApplicationAction.Printing) &&
                (ApplicationViewManager.Instance.CurrentAction != ApplicationViewManager.ApplicationAction.GuestAction))
                return (System.Windows.Application.Current.TryFindResource("HiddenBorderColor"));

            else
                return (System.Windows.Media.Brushes.Black);
        }
    }

    public class DateStringFormatConverter : ConverterMarkupExtension<DateStringFormatConverter>
    {
        /***********************************************************************/

        public DateStringFormatConverter()
        {
        }

        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value is ignored, and a format pattern is returned rather than a formatted
            // date. The setting "NATIVE" selects the current culture's short date pattern, and any
            // other setting text is passed through as the pattern itself.
            if (Telvozo.MyFamilyTreeLocalization.Properties.Settings.Default.ShortDateTimeFormat == "NATIVE")
                return (System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
            else
                return (Telvozo.MyFamilyTreeLocalization.Properties.Settings.Default.ShortDateTimeFormat);
        }
    }

    public class LanguageFlowDirectionConverter : ConverterMarkupExtension<LanguageFlowDirectionConverter>
    {
        /***********************************************************************/

        public LanguageFlowDirectionConverter()
        {
        }

        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string mCultureAsString = value as string;

            // A null or non-string value falls to LeftToRight. A name such as "ar-SA" resolves to
            // a right-to-left culture, while CreateSpecificCulture throws CultureNotFoundException
            // for an unknown name.
            if ((mCultureAsString != null) && (System.Globalization.CultureInfo.CreateSpecificCulture(mCultureAsString).TextInfo.IsRightToLeft))
                return (System.Windows.FlowDirection.RightToLeft);

            else
                return (System.Windows.FlowDirection.LeftToRight);
        }
    }

    public class LanguageNameConverter : ConverterMarkupExtension<LanguageNameConverter>
    {
        /***********************************************************************/

        public LanguageNameConverter()
        {
        }

        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string mCultureAsString = value as string;
            string mCultureNative = string.Empty;

            if (mCultureAsString == null)
                return (string.Empty);

            // "FILES" and "DESKTOP" are not culture names, so both are shown under the en-US
            // native name.
            if ((mCultureAsString != null) && (mCultureAsString == "FILES"))
                mCultureNative = (new System.Globalization.CultureInfo("en-US").NativeName);
            else if ((mCultureAsString != null) && (mCultureAsString == "DESKTOP"))
                mCultureNative = (new System.Globalization.CultureInfo("en-US").NativeName);
            else
                mCultureNative = (System.Globalization.CultureInfo.CreateSpecificCulture(mCultureAsString).NativeName);

            // Reads the "CurrentCulture" localized string in the chosen culture's resources, using
            // en-US for the same two special values.
            string mCulture = (string)(Telvozo.MyFamilyTreeLocalization.LocalizationManager.ResourceManager.GetString("CurrentCulture", System.Globalization.CultureInfo.CreateSpecificCulture(((mCultureAsString == "FILES") || (mCultureAsString == "DESKTOP")) ? "en-US" : mCultureAsString)));

            // A resource value of "Abc" becomes "* abc". A blank or missing value becomes empty,
            // so the result then ends with a bare " - ".
            if (!(string.IsNullOrWhiteSpace(mCulture)))
                mCulture = string.Format("* {0}", mCulture.ToLowerInvariant());
            else
                mCulture = string.Empty;

            return (string.Format("{0} - {1}", mCultureNative, mCulture));
        }
    }

    public class PrintViewConverter : ConverterMarkupExtension<PrintViewConverter>
    {
        /***********************************************************************/

        public PrintViewConverter()
        {
        }

        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // || binds tighter than ?:, so both action checks decide the choice together. Hidden
            // keeps the element's layout space, unlike Collapsed.
            return ((ApplicationViewManager.Instance.CurrentAction == ApplicationViewManager.ApplicationAction.Printing) ||
                (ApplicationViewManager.Instance.CurrentAction == ApplicationViewManager.ApplicationAction.GuestAction) ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible);
        }
    }

    public class ReadOnlyNotConverter : ConverterMarkupExtension<ReadOnlyNotConverter>
    {
        /***********************************************************************/

        public ReadOnlyNotConverter()
        {
        }

        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Ignores the bound value and inverts the current person's read-only flag, so
            // People.Current must be non-null whenever the binding converts.
            return (!Data.Instance.People.Current.IsReadOnly);
        }
    }

    public class ReadOnlyConverter : ConverterMarkupExtension<ReadOnlyConverter>
    {
        /***********************************************************************/

        public ReadOnlyConverter()
        {
        }

        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Same source as ReadOnlyNotConverter but not inverted, so bindings can enable
            // controls with one and disable them with the other.
            return (Data.Instance.People.Current.IsReadOnly);
        }
    }

    public class PrintFontColorConverter : ConverterMarkupExtension<PrintFontColorConverter>
    {
        /***********************************************************************/

        public PrintFontColorConverter()
        {
        }

        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The resource is cast to SolidColorBrush. A missing resource gives null, but a
            // resource of another brush type throws InvalidCastException.
            if ((ApplicationViewManager.Instance.CurrentAction != ApplicationViewManager.ApplicationAction.Printing) &&
                (ApplicationViewManager.Instance.CurrentAction != ApplicationViewManager.ApplicationAction.GuestAction))
                return ((System.Windows.Media.SolidColorBrush)System.Windows.Application.Current.TryFindResource("HiddenFontColor"));

            else
                return (System.Windows.Media.Brushes.Black);
        }
    }
}
