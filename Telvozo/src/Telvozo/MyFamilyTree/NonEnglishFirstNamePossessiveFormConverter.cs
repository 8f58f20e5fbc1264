/*
 * Turns a Person into a localized possessive phrase built from a gendered form of the "of"
 * resource followed by the person's first name and surname.
 */
using System;
using System.Globalization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Non-English First Name Possessive Form Converter class
    /// </summary>
    public class NonEnglishFirstNamePossessiveFormConverter : ConverterMarkupExtension<NonEnglishFirstNamePossessiveFormConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Person person = value as Person;

            // Anything other than a Person yields an empty string.
            if (person == null)
            {
                return string.Empty;
            }

            string name = person.PrimaryName?.FirstNameSurname;

            if (string.IsNullOrEmpty(name))
            {
                name = MyFamilyTreeLocalization.Properties.Resources.Unknown;
            }

            string language = MyFamilyTreeLocalization.LocalizationManager.CurrentUICulture.TwoLetterISOLanguageName;

            // Two UI languages get no phrase at all and return an empty string.
            if (language == "UNREADABLE_126402" || language == "UNREADABLE_129966")
            {
                return string.Empty;
            }

            // The gender picks the article form through DefiniteArticleHelper; a missing name has
            // already fallen back to the Unknown resource.
            return DefiniteArticleHelper.OfX(person.Biology.Gender, MyFamilyTreeLocalization.Properties.Resources.Of) + "UNREADABLE_15508" + name;
        }
    }
}
