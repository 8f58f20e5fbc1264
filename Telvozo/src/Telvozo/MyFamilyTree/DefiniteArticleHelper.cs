using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telvozo.MyFamilyTreeLocalization.Properties;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Converts enumerations and dates into collections of strings and inserts definitive articles (“The” and “Die”)
    /// as necessary, depending on the <see cref="Gender"/> of the subject, and the grammatical rules of the chosen 
    /// culture.
    /// </summary>
    /// <remarks>
    /// Use this in conjunction with format strings to generate sentences such as “Laura is the mother of John-Jacob”.
    /// </remarks>

    class DefiniteArticleHelper
    {
        #region Methods for specifying relationships between people

        /// <summary>
        /// Appends a language-dependent ending to a name, depending on how the name ends.
        /// </summary>
        /// <param name="a">The name.</param>
        /// <returns>The name with its ending, or an empty string.</returns>
        internal static string Possessive(object a)
        {
            // A null, empty or whitespace-only name yields an empty string. A non-string argument
            // throws at this cast.
            if (String.IsNullOrWhiteSpace((string)a))
                return String.Empty;

            // This matches on the two-letter language code, so every German or English region
            // qualifies here. Self, OfX and IsThe instead require the exact names "de-DE" or
            // "en-US".
            string lang = Resources.Culture.TwoLetterISOLanguageName;
            if (lang == "de")
            {
                if (!((string)a).EndsWith("", StringComparison.CurrentCultureIgnoreCase))
                    return (string)a + "";
                return (string)a + "";
            }
            if (lang == "en")
                return (string)a + "";

            // Languages other than German and English get an empty string rather than the bare
            // name.
            return String.Empty;
        }

        /// <summary>
        /// Tells whether the current language is German.
        /// </summary>
        internal static bool IsGerman()
        {
            return Resources.Culture.TwoLetterISOLanguageName == "de";
        }

        /// <summary>
        /// Tells whether the current language is English.
        /// </summary>
        internal static bool IsInEnglish()
        {
            return Telvozo.MyFamilyTreeLocalization.LocalizationManager.CurrentUICulture.TwoLetterISOLanguageName == "en";
        }

        /// <summary>
        /// Provides the connecting word “to” for the given Gender.
        /// </summary>
        /// <param name="g">The gender of the subject.</param>
        /// <param name="format">The format string.</param>
        /// <returns>The format string.</returns>
        internal static string To(Gender g, object format)
        {
            // The gender is not used; the format string comes back unchanged in every culture.
            return (string)format;
        }

        /// <summary>
        /// Provides the word “Self” according to the Gender.
        /// </summary>
        /// <param name="g">The gender of the subject.</param>
        /// <param name="format">The format string.</param>
        /// <returns>The word “Self” (as “Selbst” or “Hyekeu” depending on language and gender).</returns>
        internal static string Self(Gender g, object format)
        {
            // This matches the full culture name, so a culture such as "de-AT" or "en-GB" takes
            // the default branch and gets the format string back without any substitution.
            switch (Resources.Culture.Name)
            {
                case "de-DE":
                case "en-US":
                    // Any gender other than Male or Female, including unknown, uses the neutral
                    // resource.
                    switch (g)
                    {
                        case Gender.Male:
                            return String.Format((string)format, Resources.Relationships_SelfM);
                        case Gender.Female:
                            return String.Format((string)format, Resources.Relationships_SelfF);
                        default:
                            return String.Format((string)format, Resources.Relationships_SelfX);
                    }
                default:
                    return (string)format;
            }
        }

        /// <summary>
        /// Concatenate names of people, and a description of the relationship to the original person.
        /// </summary>
        /// <param name="members">The people to list.</param>
        /// <param name="rt">A specific relationship type.</param>
        /// <param name="connector">A word indicating what connects the names together. Should be “of” or equivalent in all cases except for reciprocal relationships such as spouses or engagement.</param>
        /// <param name="graph">Are these people related by marriage, by father/child relationship, etc.?</param>
        /// <returns>Returns a string in format: “X” is the “members” “connector” “A” and “B” is the “members” “connector” “Y”.</returns>
        internal static string RelationshipList(IList<Person> members, RelType rt, string connector = "", RelType graph = RelType.None)
        {
            // A null list gives an empty string; an empty list also ends up empty, through the
            // length check further down.
            if (members == null)
                return String.Empty;

            // This stays empty for any relationship type not listed below, and the sentence is
            // then built with an empty relationship word.
            string strAssoc = String.Empty;
            switch (rt)
            {
                case RelType.Brother:
                    strAssoc = Resources.Brother;
                    break;
                case RelType.Child:
                    strAssoc = Resources.Child;
                    break;
                case RelType.Daughter:
                    strAssoc = Resources.Daughter;
                    break;
                case RelType.Engaged:
                    strAssoc = Resources.Engaged;
                    break;
                case RelType.Father:
                    strAssoc = Resources.Father;
                    break;
                case RelType.Former:
                    // For Former, the wording depends on the graph; it is filled only when the
                    // graph is Husband, Wife or SpousePartner. All three reuse the FormerHusband
                    // format, with the former word and the lower-cased partner noun in that
                    // culture.
                    if (graph == RelType.Husband)
                        strAssoc = String.Format(Resources.FormerHusband, Resources.Former, Resources.Husband.ToLower(Resources.Culture));
                    else
                        if (graph == RelType.Wife)
                            strAssoc = String.Format(Resources.FormerHusband, Resources.Former, Resources.Wife.ToLower(Resources.Culture));
                        else
                            if (graph == RelType.SpousePartner)
                                strAssoc = String.Format(Resources.FormerHusband, Resources.Former, Resources.SpousePartner.ToLower(Resources.Culture));
                    break;
                case RelType.HalfBrother:
                    strAssoc = Resources.HalfBrother;
                    break;
                case RelType.HalfSibling:
                    strAssoc = Resources.HalfSibling;
                    break;
                case RelType.HalfSister:
                    strAssoc = Resources.HalfSister;
                    break;
                case RelType.Husband:
                    strAssoc = Resources.Husband;
                    break;
                case RelType.Mother:
                    strAssoc = Resources.Mother;
                    break;
                case RelType.Parent:
                    strAssoc = Resources.Parent;
                    break;
                case RelType.Sibling:
                    strAssoc = Resources.Sibling;
                    break;
                case RelType.Sister:
                    strAssoc = Resources.Sister;
                    break;
                case RelType.Son:
                    strAssoc = Resources.Son;
                    break;
                case RelType.SpousePartner:
                    strAssoc = Resources.SpousePartner;
                    break;
                case RelType.Unmarried:
                    strAssoc = Resources.Unmarried;
                    break;
                case RelType.Wife:
                    strAssoc = Resources.Wife;
                    break;
            }

            // Under "de-DE" the connector is always replaced, so a caller's value is ignored.
            // Under "en-US" the caller's value is kept. Other cultures override it only for
            // Engaged and Unmarried.
            switch (Resources.Culture.Name)
            {
                case "de-DE":
                    // For German, the child types take the "of" connector and every other type
                    // takes the "to" connector.
                    switch (rt)
                    {
                        case RelType.Son:
                        case RelType.Daughter:
                        case RelType.Child:
                            connector = Resources.Definitive_Of;
                            break;
                        default:
                            connector = Resources.Definitive_To;
                            break;
                    }
                    break;
                case "en-US":
                    break;
                default:
                    if (rt == RelType.Engaged || rt == RelType.Unmarried)
                        connector = Resources.Definitive_To;
                    break;
            }

            StringBuilder others = new StringBuilder();

            // The people are sorted by surname, and the result goes into a new list held by this
            // local variable, so the caller's list keeps its order.
            members = members.OrderBy(p => p.PrimaryName.NamesSurname).ToList();
            if (members.Count > 0)
            {
                // When no connector is set, it is derived from the gender of the first person
                // after sorting, not from the caller's original first entry.
                if (String.IsNullOrWhiteSpace(connector))
                    connector = DefiniteArticleHelper.OfX(members[0].Biology.Gender, Resources.Definitive_Of);

                // The first name is always written without a joining word in front of it.
                others.Append(members[0].PrimaryName.NamesSurname);

                // With two people, the second is joined by the and-word: for Ann and Ben this
                // gives "Ann" followed by the and-word and "Ben".
                if (members.Count == 2)
                {
                    others.Append(" ");
                    others.Append(DefiniteArticleHelper.AndX(members[1].Biology.Gender, Resources.Definitive_And));
                    others.Append(members[1].PrimaryName.NamesSurname);
                }
                else
                    for (int x = 1; x < members.Count; x++)
                    {
                        if (x == members.Count - 1)
                        {
                            others.Append(" ");
                            others.Append(DefiniteArticleHelper.AndX(members[x].Biology.Gender, Resources.Definitive_And));

                            others.Append(members[x].PrimaryName.NamesSurname);
                        }
                        else
                        {
                            others.Append(DefiniteArticleHelper.AndX(members[x].Biology.Gender, ", "));
                            others.Append(members[x].PrimaryName.NamesSurname);
                        }
                    }
            }
            // A null list or an empty list reaches the else branch and returns an empty string.
            if (others.Length > 0)
            {
                switch (Resources.Culture.TwoLetterISOLanguageName)
                {
                    case "de":
                        // The German layout passes only the list and the relationship word; the
                        // connector is not used in this branch.
                        return String.Format(Resources.Culture, "[OtherName] $who $relat [List]", others, strAssoc);
                    default:
                        // The argument order here is relationship word, then connector, then list,
                        // which differs from the German order; the template must match it.
                        return String.Format(Resources.Culture, "[relat] $connect [OtherName] $who [List]", strAssoc, connector, others);
                }
            }
            else
                return others.ToString();
        }

        /// <summary>
        /// Provides well-formatted text describing a relationship between two people.
        /// </summary>
        /// <param name="a">The first person.</param>
        /// <param name="b">The second person.</param>
        /// <param name="start">A string version of the relationship between person A and person B., e.g. is a spouse, is a parent, is the uncle, grandmother of</param>
        /// <param name="end">A string version of the relationship between person B and person A., e.g. is a spouse, is a child, is the nephew, grandfather of</param>
        /// <returns>A string explanation of the relationship, including localized words, e.g. “Hans is the uncle of Josépha.”</returns>
        internal static string Relationship(object a, object b, object start, object end)
        {
            // This is an exact culture match. Only "de-DE" and "en-US" get gendered articles;
            // every other culture gets the plain is-the resource and the end text.
            string lang = Resources.Culture.Name;
            if (lang == "de-DE" || lang == "en-US")
            {
                // The is-the article follows the gender of the first person, while the of article
                // follows the gender of the second person.
                string isThe = DefiniteArticleHelper.IsThe(((Person)a).Biology.Gender, Resources.Definitive_IsThe);
                string of = DefiniteArticleHelper.OfX(((Person)b).Biology.Gender, Resources.Definitive_Of);
                return String.Format(Resources.Culture, Resources.Relationships_Concat, ((Person)a).PrimaryName.NamesSurname, start, ((Person)b).PrimaryName.NamesSurname, isThe, of);
            }
            // Outside the two cultures, the end text fills the slot that the of-article takes
            // above.
            return String.Format(Resources.Culture, Resources.Relationships_Concat, ((Person)a).PrimaryName.NamesSurname, start, ((Person)b).PrimaryName.NamesSurname, Resources.Definitive_IsThe, end);
        }

        #endregion

        #region Methods to be used with format strings to display an identifier, with capitalised “the” or “die” where appropriate

        /// <summary>
        /// Inserts “the” or “die” in addition to a format string in English or German, capitalised because 
        /// it reads as a replacement in ‘of __’ relationships, but not in ‘is the __’ relationships.
        /// </summary>
        /// <param name="g">The Gender of the person.</param>
        /// <param name="format">Formatted (!) string version of their name or initials.</param>
        /// <returns>Definitive article and chosen string.</returns>
        internal static string OfX(Gender g, object format)
        {
            // Like Self and IsThe, this needs the exact names "de-DE" or "en-US"; other cultures
            // get the format string back unchanged.
            switch (Resources.Culture.Name)
            {
                case "de-DE":
                case "en-US":
                    switch (g)
                    {
                        case Gender.Male:
                            return String.Format((string)format, Resources.Definitive_OfM);
                        case Gender.Female:
                            return String.Format((string)format, Resources.Definitive_OfF);
                        default:
                            return String.Format((string)format, Resources.Definitive_OfX);
                    }
                default:
                    return (string)format;
            }
        }

        /// <summary>
        /// Joins the article for the given Gender to a string in English or German.
        /// </summary>
        /// <param name="g">The Gender object of the person.</param>
        /// <param name="format">The string to join, such as “and” or a comma.</param>
        /// <returns>Definitive article and chosen string.</returns>
        internal static string AndX(Gender g, object format)
        {
            // Outside the two exact cultures, the joining text is returned as it was given.
            switch (Resources.Culture.Name)
            {
                case "de-DE":
                case "en-US":
                    switch (g)
                    {
                        case Gender.Male:
                            return String.Format("", format, Resources.Definitive_OfM);
                        case Gender.Female:
                            return String.Format("", format, Resources.Definitive_OfF);
                        default:
                            return String.Format("", format, Resources.Definitive_OfX);
                    }
                default:
                    return (string)format + "";
            }
        }

        /// <summary>
        /// Inserts “Is the” or “Ist die” in addition to a format string in English or German.
        /// </summary>
        /// <param name="g">The Gender of the person.</param>
        /// <param name="format">Formatted (!) string version of their name or initials.</param>
        /// <returns>Definitive article and chosen string.</returns>
        internal static string IsThe(Gender g, object format)
        {
            switch (Resources.Culture.Name)
            {
                case "de-DE":
                case "en-US":
                    switch (g)
                    {
                        case Gender.Male:
                            return String.Format((string)format, Resources.Definitive_IsTheM);
                        case Gender.Female:
                            return String.Format((string)format, Resources.Definitive_IsTheF);
                        default:
                            return String.Format((string)format, Resources.Definitive_IsTheX);
                    }
                default:
                    return (string)format;
            }
        }

        /// <summary>
        /// Simplifies the mix of default and other properties and default strings.
        /// </summary>
        /// <param name="p">The People object.</param>
        /// <param name="nt">The name type to use.</param>
        /// <param name="format">The text to use when there is no name.</param>
        /// <returns>The formatted name, or an empty string in other languages.</returns>
        internal static string OfX(object p, NameTypeOption nt, object format)
        {
            // Only German and English produce a name here; all other languages get an empty
            // string, which is the mirror image of OfName.
            switch (Resources.Culture.TwoLetterISOLanguageName)
            {
                case "de":
                case "en":
                    // A null person passes a null name, so the formatter receives the fallback
                    // text given in format.
                    return NameFormatter.FormattedName(p == null ? null : ((Person)p).PrimaryName, nt, false, true, (string)format);
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Simplifies the mix of default and other properties and default strings.
        /// </summary>
        /// <param name="p">The People object.</param>
        /// <param name="nt">The name type to use.</param>
        /// <param name="format">The text to use when there is no name.</param>
        /// <returns>The article and the formatted name, or an empty string in English or German.</returns>
        internal static string OfName(object p, NameTypeOption nt, object format)
        {
            // German and English return an empty string here, and OfX covers them instead. Only
            // other languages build the article plus the name.
            string lang = Resources.Culture.TwoLetterISOLanguageName;
            switch (lang)
            {
                case "de":
                case "en":
                    return String.Empty;
                default:
                    // A null person or a null Biology counts as Gender.Unknown when choosing the
                    // article.
                    Gender? g = p == null ? null : ((Person)p).Biology?.Gender;
                    return OfX(g.HasValue ? g.Value : Gender.Unknown, Resources.Definitive_Of) + "" + NameFormatter.FormattedName(p == null ? null : ((Person)p).PrimaryName, nt, false, false, (string)format);
            }
        }

        #endregion

        #region Methods to create strings intended to be sentences without context

        /// <summary>
        /// Creates a string for a single-person fact activity.
        /// </summary>
        /// <param name="a">The fact.</param>
        /// <param name="p">The person who has the fact.</param>
        /// <param name="nt">The name type to use.</param>
        /// <returns>The definitive article, fact type, name of the owner, possibly including a location.</returns>
        internal static string FactWithPlace(object a, object p, NameTypeOption nt)
        {
            Fact fact = (Fact)a;
            string lang = Resources.Culture.TwoLetterISOLanguageName;
            // The German branch puts the name first and the fact text second, while the other
            // branch starts with the fact text and an of-article. The shared resource template
            // must fit both argument orders.
            if (lang == "de")
                return String.Format(Resources.PersonTagLocWithoutDate, NameFormatter.FormattedName(p == null ? null : ((Person)p).PrimaryName, nt, false, true, Resources.Unknown), LocalizedText(fact.LocalizedTag), InPlace(fact.PlaceDetails.Description));
            else
                return String.Format(Resources.PersonTagLocWithoutDate, LocalizedText(fact.LocalizedTag), OfX(((Person)p).Biology.Gender, Resources.Definitive_Of), NameFormatter.FormattedName(p == null ? null : ((Person)p).PrimaryName, nt, false, false, Resources.Unknown), InPlace(fact.PlaceDetails.Description));
        }

        /// <summary>
        /// Creates a string for a dual-person fact activity.
        /// </summary>
        /// <param name="a">The fact.</param>
        /// <param name="p1">The first person with the fact.</param>
        /// <param name="p2">The second person with the fact.</param>
        /// <param name="nt">The name type to use.</param>
        /// <returns>The definitive article, fact type, name of the first owner, the second name, possibly including a location.</returns>
        internal static string FactWithTwoPeople(object a, object p1, object p2, NameTypeOption nt)
        {
            Fact fact = (Fact)a;
            string lang = Resources.Culture.TwoLetterISOLanguageName;
            // The German branch passes the plain and-word, while the other branch passes the
            // and-word gendered by the first person. In both branches, the second name is the one
            // formatted with the fourth flag set to true.
            if (lang == "de")
                return String.Format(Resources.PersonTagPersonLocWithoutDate, NameFormatter.FormattedName(p1 == null ? null : ((Person)p1).PrimaryName, nt, false, false, Resources.Unknown),
                    Resources.Definitive_And,
                    NameFormatter.FormattedName(p2 == null ? null : ((Person)p2).PrimaryName, nt, false, true, Resources.Unknown),
                    LocalizedText(fact.LocalizedTag),
                    InPlace(fact.PlaceDetails.Description));
            else
                return String.Format(Resources.PersonTagPersonLocWithoutDate,
                    LocalizedText(fact.LocalizedTag),
                    OfX(((Person)p1).Biology.Gender, Resources.Definitive_Of),
                    NameFormatter.FormattedName(p1 == null ? null : ((Person)p1).PrimaryName, nt, false, false, Resources.Unknown),
                    AndX(((Person)p1).Biology.Gender, Resources.Definitive_And),
                    NameFormatter.FormattedName(p2 == null ? null : ((Person)p2).PrimaryName, nt, false, false, Resources.Unknown),
                    InPlace(fact.PlaceDetails.Description));
        }

        /// <summary>
        /// Creates a string for a single-person fact activity.
        /// </summary>
        /// <param name="a">The fact.</param>
        /// <param name="p">The person who has the fact.</param>
        /// <param name="nt">The name type to use.</param>
        /// <returns>The definitive article, fact type, name of the owner, possibly including a date.</returns>
        internal static string FactWithDate(object a, object p, NameTypeOption nt)
        {
            Fact fact = (Fact)a;
            string lang = Resources.Culture.TwoLetterISOLanguageName;
            // The date sentence reuses the location template, with the date text placed in the
            // slot that holds the place in FactWithPlace.
            if (lang == "de")
                return String.Format(Resources.PersonTagLocWithoutDate, NameFormatter.FormattedName(p == null ? null : ((Person)p).PrimaryName, nt, false, true, Resources.Unknown), LocalizedText(fact.LocalizedTag), OnDate(fact.FactDate));
            else
                return String.Format(Resources.PersonTagLocWithoutDate, LocalizedText(fact.LocalizedTag), OfX(((Person)p).Biology.Gender, Resources.Definitive_Of), NameFormatter.FormattedName(p == null ? null : ((Person)p).PrimaryName, nt, false, false, Resources.Unknown), OnDate(fact.FactDate));
        }

        /// <summary>
        /// Lower-cases the text of the fact where the language requires it.
        /// </summary>
        /// <param name="a">The fact text.</param>
        /// <returns>The text, lower-cased if needed.</returns>
        internal static string LocalizedText(object a)
        {
            string lang = Resources.Culture.TwoLetterISOLanguageName;
            // For German, the fact tag is lower-cased with the current culture's rules before it
            // is placed in the sentence.
            if (lang == "de")
                return ((string)a).ToLower(Resources.Culture);

            return (string)a;
        }

        /// <summary>
        /// Simplifies the generation of a relevant sentence about a date, including the definitive article. Used where more than one fact is displayed.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns>“on” and the date, or an empty string.</returns>
        internal static string OnDate(object date)
        {
            // A blank date summary gives an empty string, so the template slot stays empty instead
            // of showing the on-word on its own.
            if (String.IsNullOrWhiteSpace(((CustomDate)date).DisplayDate.TextSummary))
                return String.Empty;
            return String.Format(Resources.NiceDefiniteOnSentence, Resources.Definitive_On, ((CustomDate)date).DisplayDate.TextSummary);
        }

        /// <summary>
        /// Simplifies the generation of a relevant sentence about a place, including the definitive article.
        /// </summary>
        /// <param name="place">The text description of the place.</param>
        /// <returns>“in” and the place, or an empty string.</returns>
        internal static string InPlace(object place)
        {
            // A null or blank place gives an empty string. A non-string argument throws at this
            // cast.
            if (String.IsNullOrWhiteSpace((string)place))
                return String.Empty;
            // The place uses the same template as dates, with the in-word in place of the on-word.
            return String.Format(Resources.NiceDefiniteOnSentence, Resources.Definitive_In, place);
        }

        #endregion
    }
}
