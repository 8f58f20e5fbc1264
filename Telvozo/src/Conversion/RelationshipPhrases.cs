/*
 * Builds localized phrases and sentences about people, facts, marriages and family relationships
 * for display. Most methods read the current Resources.Culture and compare its full name or
 * two-letter language code against strings fetched from StringTable. The result of that comparison
 * picks a resource template, or a male, female or other variant of a word. Small helpers such as
 * GetOfPhrase, GetIsTheTerm, GetLocalizedTag, GetInPlaceText and GetOnDateText supply the pieces
 * that the sentence builders pass into String.Format. Many parameters are typed object and cast to
 * Person, Fact, CustomDate, SpouseLink or string inside, so an argument of the wrong type throws
 * InvalidCastException at the cast.
 */
#region Using Directives
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using DistanceCalculators;
using jy;
using Localization3;
using RelationshipTagging;
using StringExtensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
#endregion

namespace Conversion
{
	/// <summary>
	/// This class provides static methods for translating database objects into human-readable text strings.
	/// </summary>
	internal class RelationshipPhrases
	{
		#region Possessive Forms

		/// <summary>
		/// Appends a possessive ending that depends on the current two-letter language code. For
		/// one code, the ending depends on whether the text ends in 's'; for a second code, one
		/// fixed ending is added. Null or blank text, and any other language, give an empty string
		/// rather than the unchanged text.
		/// </summary>
		internal static string ComposeLocalizedText(object text)
		{
			// The cast runs before the blank test, so a non-string argument throws, while null
			// passes the cast and is caught by IsNullOrWhiteSpace.
			if (String.IsNullOrWhiteSpace((string)text))
			{
				return String.Empty;
			}

			string language = Resources.Culture.TwoLetterISOLanguageName;

			if (language == StringTable.cwao(169004))
			{
				// Only the final character is tested, through StringHelpers.EndsWithChar; the
				// result chooses between two table suffixes.
				if (StringHelpers.EndsWithChar((string)text, 's'))
				{
					return (string)text + StringTable.cwao(59204);
				}

				return (string)text + StringTable.cwao(17764);
			}

			if (language == StringTable.cwao(148954))
			{
				return (string)text + StringTable.cwao(169012);
			}

			return String.Empty;
		}

		/// <summary>
		/// Tests the same table entry that ComposeLocalizedText, GetLocalizedTag and several
		/// sentence builders check, so this answer agrees with which culture takes those branches.
		/// </summary>
		internal static bool IsEnglishCulture()
		{
			return Resources.Culture.TwoLetterISOLanguageName == StringTable.cwao(169004);
		}

		#endregion

		#region PREPOSITIONS

		/// <summary>
		/// For three full culture names, the term and a sex-specific "of" word are placed into a
		/// table template; Male, Female and every other value, including Sex.Unknown, each pick
		/// their own resource. GetRelationLabel and FormatSiblingsSentence use the result as the
		/// joining word placed before a listed name.
		/// </summary>
		internal static string FormatGenderedTerm(Sex sex, object term)
		{
			string cultureName = Resources.Culture.Name;

			if (cultureName == StringTable.cwao(169022) || cultureName == StringTable.cwao(76474) || cultureName == StringTable.cwao(76460))
			{
				if (sex == Sex.Male)
				{
					return String.Format(CultureInfo.CurrentCulture, StringTable.cwao(169036), term, Resources.Sentence_OfM);
				}
				else if (sex == Sex.Female)
				{
					return String.Format(CultureInfo.CurrentCulture, StringTable.cwao(169036), term, Resources.Sentence_OfF);
				}
				else
				{
					return String.Format(CultureInfo.CurrentCulture, StringTable.cwao(169036), term, Resources.Sentence_OfX);
				}
			}

			// Outside those three cultures the term is cast to string, so a non-string term throws
			// here, whereas the branch above accepts any object because String.Format calls
			// ToString on it.
			return (string)term + StringTable.cwao(20150);
		}

		/// <summary>
		/// Uses the same three-culture test as FormatGenderedTerm: Sentence_Of acts as a template
		/// filled with the sex-specific word, and outside those cultures it is returned without
		/// formatting. Sex.Unknown and any unlisted value take the OfX form.
		/// </summary>
		internal static string GetOfPhrase(Sex sex)
		{
			string cultureName = Resources.Culture.Name;

			if (cultureName == StringTable.cwao(169022) || cultureName == StringTable.cwao(76474) || cultureName == StringTable.cwao(76460))
			{
				if (sex == Sex.Female)
				{
					return String.Format(CultureInfo.CurrentCulture, Resources.Sentence_Of, Resources.Sentence_OfF);
				}
				else if (sex == Sex.Male)
				{
					return String.Format(CultureInfo.CurrentCulture, Resources.Sentence_Of, Resources.Sentence_OfM);
				}
				else
				{
					return String.Format(CultureInfo.CurrentCulture, Resources.Sentence_Of, Resources.Sentence_OfX);
				}
			}

			return Resources.Sentence_Of;
		}

		/// <summary>
		/// Returns Sentence_To whatever sex is passed.
		/// </summary>
		internal static string GetToPhrase(Sex s)
		{
			return Resources.Sentence_To;
		}

		#endregion

		#region THE IS TO

		/// <summary>
		/// Uses the same three-culture test as GetOfPhrase, with Sentence_IsThe as the template;
		/// here the sex comes from the subject of the sentence, while callers take the of-phrase's
		/// sex from the other person.
		/// </summary>
		internal static string GetIsTheTerm(Sex sex)
		{
			string cultureName = Resources.Culture.Name;

			if (cultureName == StringTable.cwao(169022) || cultureName == StringTable.cwao(76474) || cultureName == StringTable.cwao(76460))
			{
				if (sex == Sex.Male)
				{
					return String.Format(CultureInfo.CurrentCulture, Resources.Sentence_IsThe, Resources.Sentence_IsTheM);
				}
				else if (sex == Sex.Female)
				{
					return String.Format(CultureInfo.CurrentCulture, Resources.Sentence_IsThe, Resources.Sentence_IsTheF);
				}
				else
				{
					return String.Format(CultureInfo.CurrentCulture, Resources.Sentence_IsThe, Resources.Sentence_IsTheX);
				}
			}

			return Resources.Sentence_IsThe;
		}

		/// <summary>
		/// Unlike the neighbouring helpers, this checks one different culture name, the one that
		/// GetLowercaseTerm and FormatCaption also check. Only in that culture is Sentence_Who
		/// formatted with a male, female or other word.
		/// </summary>
		internal static string GetWhoPhrase(Sex s)
		{
			if (Resources.Culture.Name == StringTable.cwao(149096))
			{
				if (s == Sex.Male)
				{
					return String.Format(CultureInfo.CurrentCulture, Resources.Sentence_Who, Resources.Sentence_WhoM);
				}
				else if (s == Sex.Female)
				{
					return String.Format(CultureInfo.CurrentCulture, Resources.Sentence_Who, Resources.Sentence_WhoF);
				}
				else
				{
					return String.Format(CultureInfo.CurrentCulture, Resources.Sentence_Who, Resources.Sentence_WhoX);
				}
			}

			return Resources.Sentence_Who;
		}

		/// <summary>
		/// Follows the pattern of GetIsTheTerm for the "is also the" wording that
		/// FormatChildOfSentence needs.
		/// </summary>
		internal static string GetIsAlsoTheSentence(Sex s)
		{
			string cultureName = Resources.Culture.Name;

			if (cultureName == StringTable.cwao(169022) || cultureName == StringTable.cwao(76474) || cultureName == StringTable.cwao(76460))
			{
				if (s == Sex.Male)
				{
					return String.Format(CultureInfo.CurrentCulture, Resources.Sentence_IsAlsoThe, Resources.Sentence_IsAlsoTheM);
				}
				else if (s == Sex.Female)
				{
					return String.Format(CultureInfo.CurrentCulture, Resources.Sentence_IsAlsoThe, Resources.Sentence_IsAlsoTheF);
				}
				else
				{
					return String.Format(CultureInfo.CurrentCulture, Resources.Sentence_IsAlsoThe, Resources.Sentence_IsAlsoTheX);
				}
			}

			return Resources.Sentence_IsAlsoThe;
		}

		#endregion

		#region ROLE STATEMENT BITS

		/// <summary>
		/// Returns the formatted primary name only for the two language codes handled in
		/// ComposeLocalizedText. FormatPersonNameWithSex returns empty for exactly those two codes,
		/// so for a given culture at most one of the pair produces text.
		/// </summary>
		internal static string FormatPersonName(
			object person,
			NameTypeOption option,
			object unknown)
		{
			string language = Resources.Culture.TwoLetterISOLanguageName;

			if (language == StringTable.cwao(169004) || language == StringTable.cwao(148954))
			{
				// The null-conditional lets a null person reach NameFormatter as a null name; the
				// fourth argument is true here and false in FormatPersonNameWithSex.
				return NameFormatter.FormattedName(
					((Person)person)?.PrimaryName,
					option,
					false,
					true,
					(string)unknown);
			}

			return String.Empty;
		}

		internal static string FormatPersonNameWithSex(
			object person,
			NameTypeOption option,
			object unknown)
		{
			string language = Resources.Culture.TwoLetterISOLanguageName;

			if (language == StringTable.cwao(169004) || language == StringTable.cwao(148954))
			{
				return String.Empty;
			}

			// Reached only for languages outside the two codes. The name is prefixed with the
			// sex-aware "of" phrase and a table separator.
			string name = NameFormatter.FormattedName(
				((Person)person)?.PrimaryName,
				option,
				false,
				false,
				(string)unknown);

			// A null person or missing Biology falls back to Sex.Unknown, which GetOfPhrase turns
			// into the neutral OfX form.
			Sex sex = ((Person)person)?.Biology?.Sex ?? Sex.Unknown;

			return GetOfPhrase(sex) + StringTable.cwao(19724) + name;
		}

		#endregion

		#region FACT STATEMENT BITS

		/// <summary>
		/// Makes a one-line fact sentence ending in an optional place phrase, choosing among three
		/// templates. In one language, a fact whose tag is a relationship tag puts the tag before
		/// the name. In the language tested by IsEnglishCulture, the name comes first and
		/// NameFormatter gets true as its fourth argument. All other cases use tag, sex-aware "of"
		/// and then the name. Fact, person, PlaceDetails and Biology are dereferenced with no null
		/// checks, so a null in any of them throws.
		/// </summary>
		internal static string FormatFactSentence(object fact, object person, NameTypeOption option)
		{
			Fact personFact = (Fact)fact;
			Person factPerson = (Person)person;
			string language = Resources.Culture.TwoLetterISOLanguageName;

			// Both conditions must hold; a relationship tag in any other language falls through to
			// the later branches.
			if (language == StringTable.cwao(169056) && FactValidator.IsRelationshipTag(personFact.Tag))
			{
				return String.Format(
					CultureInfo.CurrentCulture,
					StringTable.cwao(169064),
					GetLocalizedTag(personFact.LocalizedTag),
					NameFormatter.FormattedName(factPerson.PrimaryName, option, false, false, Resources.Unknown),
					GetInPlaceText(personFact.PlaceDetails.Description));
			}

			if (language == StringTable.cwao(169004))
			{
				return String.Format(
					CultureInfo.CurrentCulture,
					StringTable.cwao(169098),
					NameFormatter.FormattedName(factPerson.PrimaryName, option, false, true, Resources.Unknown),
					GetLocalizedTag(personFact.LocalizedTag),
					GetInPlaceText(personFact.PlaceDetails.Description));
			}

			// In every branch GetInPlaceText returns an empty string for a blank place
			// description, so no "in" phrase is added for it.
			return String.Format(
				CultureInfo.CurrentCulture,
				StringTable.cwao(169124),
				GetLocalizedTag(personFact.LocalizedTag),
				GetOfPhrase(factPerson.Biology.Sex),
				NameFormatter.FormattedName(factPerson.PrimaryName, option, false, false, Resources.Unknown),
				GetInPlaceText(personFact.PlaceDetails.Description));
		}

		/// <summary>
		/// Builds a sentence about a fact two people share. In the IsEnglishCulture language both
		/// names lead, joined by Sentence_And, and only the second name gets true as
		/// NameFormatter's fourth argument. Elsewhere the first person's sex chooses both the "of"
		/// phrase and the gendered "and". The second person's sex is not read.
		/// </summary>
		internal static string FormatSiblingsSentence(object fact, object person, object sibling, NameTypeOption option)
		{
			Fact personFact = (Fact)fact;
			Person firstPerson = (Person)person;
			Person secondPerson = (Person)sibling;

			if (Resources.Culture.TwoLetterISOLanguageName == StringTable.cwao(169004))
			{
				return String.Format(
					CultureInfo.CurrentCulture,
					StringTable.cwao(169158),
					NameFormatter.FormattedName(firstPerson.PrimaryName, option, false, false, Resources.Unknown),
					Resources.Sentence_And,
					NameFormatter.FormattedName(secondPerson.PrimaryName, option, false, true, Resources.Unknown),
					GetLocalizedTag(personFact.LocalizedTag),
					GetInPlaceText(personFact.PlaceDetails.Description));
			}

			return String.Format(
				CultureInfo.CurrentCulture,
				StringTable.cwao(169200),
				GetLocalizedTag(personFact.LocalizedTag),
				GetOfPhrase(firstPerson.Biology.Sex),
				NameFormatter.FormattedName(firstPerson.PrimaryName, option, false, false, Resources.Unknown),
				FormatGenderedTerm(firstPerson.Biology.Sex, Resources.Sentence_And).Trim(),
				NameFormatter.FormattedName(secondPerson.PrimaryName, option, false, false, Resources.Unknown),
				GetInPlaceText(personFact.PlaceDetails.Description));
		}

		/// <summary>
		/// Has the same three-way structure and templates as FormatFactSentence, but the last slot
		/// gets GetOnDateText for the fact date instead of the place phrase.
		/// </summary>
		internal static string FormatEventSentence(object fact, object person, NameTypeOption option)
		{
			Fact personFact = (Fact)fact;
			Person factPerson = (Person)person;
			string language = Resources.Culture.TwoLetterISOLanguageName;

			if (language == StringTable.cwao(169056) && FactValidator.IsRelationshipTag(personFact.Tag))
			{
				return String.Format(
					CultureInfo.CurrentCulture,
					StringTable.cwao(169064),
					GetLocalizedTag(personFact.LocalizedTag),
					NameFormatter.FormattedName(factPerson.PrimaryName, option, false, false, Resources.Unknown),
					GetOnDateText(personFact.FactDate));
			}

			if (language == StringTable.cwao(169004))
			{
				return String.Format(
					CultureInfo.CurrentCulture,
					StringTable.cwao(169098),
					NameFormatter.FormattedName(factPerson.PrimaryName, option, false, true, Resources.Unknown),
					GetLocalizedTag(personFact.LocalizedTag),
					GetOnDateText(personFact.FactDate));
			}

			return String.Format(
				CultureInfo.CurrentCulture,
				StringTable.cwao(169124),
				GetLocalizedTag(personFact.LocalizedTag),
				GetOfPhrase(factPerson.Biology.Sex),
				NameFormatter.FormattedName(factPerson.PrimaryName, option, false, false, Resources.Unknown),
				GetOnDateText(personFact.FactDate));
		}

		/// <summary>
		/// Takes the sex from the person, defaulting to Sex.Unknown when the person or Biology is
		/// null, then delegates to GetSexPhrase.
		/// </summary>
		internal static string GetPersonSexPhrase(object p, bool useAbbreviation = false, bool useSymbol = false)
		{
			return GetSexPhrase(((Person)p)?.Biology?.Sex ?? Sex.Unknown, useAbbreviation, useSymbol);
		}

		/// <summary>
		/// Checks its options in priority order. A symbol request returns one fixed table string
		/// whatever the sex. An abbreviation request returns Dates_BornAbbreviation when it differs
		/// from a set table string. Next, one culture has two table strings: one for Female and one
		/// for every other sex. Otherwise Dates_Born is returned. For example, with useSymbol and
		/// useAbbreviation both true, the symbol wins.
		/// </summary>
		internal static string GetSexPhrase(Sex sex, bool useAbbreviation = false, bool useSymbol = false)
		{
			if (useSymbol)
			{
				return StringTable.cwao(39066);
			}

			if (useAbbreviation)
			{
				string abbreviation = Resources.Dates_BornAbbreviation;

				// Only inequality with the table string is tested here, so an empty abbreviation
				// resource would be returned as it is.
				if (abbreviation != StringTable.cwao(169250))
				{
					return abbreviation;
				}
			}

			// Reached only when no symbol or accepted abbreviation was returned; Sex.Male and
			// Sex.Unknown share the second string.
			if (Resources.Culture.Name == StringTable.cwao(158872))
			{
				if (sex == Sex.Female)
				{
					return StringTable.cwao(169262);
				}
				else
				{
					return StringTable.cwao(169272);
				}
			}

			return Resources.Dates_Born;
		}

		/// <summary>
		/// Returns the same resource whatever sex is passed.
		/// </summary>
		internal static string GetBornOnSameDayPhrase(Sex sex)
		{
			return Resources.PersonDetails_BornOnTheSameDay;
		}

		internal static string GetPersonSexLabel(object p, bool useAbbreviation = false, bool useSymbol = false)
		{
			return GetSexLabel(((Person)p)?.Biology?.Sex ?? Sex.Unknown, useAbbreviation, useSymbol);
		}

		/// <summary>
		/// Follows the GetSexPhrase cascade without the culture step: the symbol, then the
		/// abbreviation if it differs from the set table string, then Dates_Died. Its symbol is the
		/// same table string that Deceased returns.
		/// </summary>
		internal static string GetSexLabel(Sex sex, bool useAbbreviation = false, bool useSymbol = false)
		{
			if (useSymbol)
			{
				return StringTable.cwao(169280);
			}

			if (useAbbreviation)
			{
				string abbreviation = Resources.Dates_DiedAbbreviation;

				if (abbreviation != StringTable.cwao(169250))
				{
					return abbreviation;
				}
			}

			return Resources.Dates_Died;
		}

		/// <summary>
		/// Takes the sex from the person, with Sex.Unknown for a null person or Biology, and
		/// delegates to the Sex overload.
		/// </summary>
		internal static string Deceased(object p, bool useAbbreviation = false, bool useSymbol = false)
		{
			return Deceased(((Person)p)?.Biology?.Sex ?? Sex.Unknown, useAbbreviation, useSymbol);
		}

		/// <summary>
		/// Works like GetSexLabel but with the Deceased resources; the symbol string is shared with
		/// GetSexLabel.
		/// </summary>
		internal static string Deceased(Sex sex, bool useAbbreviation = false, bool useSymbol = false)
		{
			if (useSymbol)
			{
				return StringTable.cwao(169280);
			}

			if (useAbbreviation)
			{
				string abbreviation = Resources.Dates_DeceasedAbbreviation;

				if (abbreviation != StringTable.cwao(169250))
				{
					return abbreviation;
				}
			}

			return Resources.Dates_Deceased;
		}

		internal static string Living(object p, bool useAbbreviation = false, bool useSymbol = false)
		{
			return Living(((Person)p)?.Biology?.Sex ?? Sex.Unknown, useAbbreviation, useSymbol);
		}

		/// <summary>
		/// Symbol mode gives an empty string, so a request for symbols yields no marker for living
		/// people. Otherwise it returns the abbreviation or Dates_Living.
		/// </summary>
		internal static string Living(Sex sex, bool useAbbreviation = false, bool useSymbol = false)
		{
			if (useSymbol)
			{
				return String.Empty;
			}

			if (useAbbreviation)
			{
				string abbreviation = Resources.Dates_LivingAbbreviation;

				if (abbreviation != StringTable.cwao(169250))
				{
					return abbreviation;
				}
			}

			return Resources.Dates_Living;
		}

		#endregion

		#region SPOUSE STATEMENT BITS

		/// <summary>
		/// Chooses a marriage label through SpouseRelationships2. A symbol request first tries the
		/// registration label, accepting it when it differs from the set table string and is not
		/// empty. Because the next test is useAbbreviation || useSymbol, a symbol request that
		/// finds nothing usable falls back to the abbreviation, and then to the status label.
		/// </summary>
		internal static string GetDateOrPlaceText(object relationship, bool useAbbreviation = false, bool useSymbol = false)
		{
			if (useSymbol)
			{
				string symbol = SpouseRelationships2.GetRegistrationLabel(relationship);

				if (symbol != StringTable.cwao(169250) && symbol?.Length != 0)
				{
					return symbol;
				}
			}

			if (useAbbreviation || useSymbol)
			{
				string abbreviation = SpouseRelationships2.GetMarriageAbbreviation(relationship);

				if (abbreviation != StringTable.cwao(169250) && abbreviation?.Length != 0)
				{
					return abbreviation;
				}
			}

			return SpouseRelationships2.GetStatusLabel(relationship);
		}

		/// <summary>
		/// Follows the cascade of GetDateOrPlaceText with the divorce values: status suffix, then
		/// status abbreviation, then the localized divorce tag.
		/// </summary>
		internal static string Divorced(object relationship, bool useAbbreviation = false, bool useSymbol = false)
		{
			if (useSymbol)
			{
				string symbol = SpouseRelationships2.GetStatusSuffix(relationship);

				if (symbol != StringTable.cwao(169250) && symbol?.Length != 0)
				{
					return symbol;
				}
			}

			if (useAbbreviation || useSymbol)
			{
				string abbreviation = SpouseRelationships2.GetStatusAbbreviation(relationship);

				if (abbreviation != StringTable.cwao(169250) && abbreviation?.Length != 0)
				{
					return abbreviation;
				}
			}

			return SpouseRelationships2.GetDivorceLocalizedTag(relationship);
		}

		/// <summary>
		/// Takes the sex from the person, with Sex.Unknown for a null person or Biology, and
		/// delegates.
		/// </summary>
		internal static string Age(object p, bool useAbbreviation = false, bool useSymbol = false)
		{
			return Age(((Person)p)?.Biology?.Sex ?? Sex.Unknown, useAbbreviation, useSymbol);
		}

		/// <summary>
		/// Has no symbol of its own: useSymbol acts like useAbbreviation, returning
		/// Dates_AgeAbbreviation when it is non-empty and differs from the set table string, and
		/// otherwise Dates_Age.
		/// </summary>
		internal static string Age(Sex sex, bool useAbbreviation = false, bool useSymbol = false)
		{
			if (useAbbreviation || useSymbol)
			{
				string abbreviation = Resources.Dates_AgeAbbreviation;

				if (abbreviation != StringTable.cwao(169250) && abbreviation?.Length != 0)
				{
					return abbreviation;
				}
			}

			return Resources.Dates_Age;
		}

		/// <summary>
		/// In the IsEnglishCulture language the tag is lowercased with Resources.Culture casing
		/// rules; in other languages it is returned as it is. A null tag throws at ToLower only in
		/// the first case.
		/// </summary>
		internal static string GetLocalizedTag(object tag)
		{
			if (Resources.Culture.TwoLetterISOLanguageName == StringTable.cwao(169004))
			{
				return ((string)tag).ToLower(Resources.Culture);
			}

			return (string)tag;
		}

		/// <summary>
		/// The argument must be a CustomDate whose DisplayDate is also a CustomDate, or a cast
		/// throws. A non-blank TextSummary becomes Sentence_On plus the summary, through the table
		/// template that GetInPlaceText also uses; otherwise the result is empty.
		/// </summary>
		internal static string GetOnDateText(object date)
		{
			CustomDate displayDate = (CustomDate)((CustomDate)date).DisplayDate;

			if (!String.IsNullOrWhiteSpace(displayDate.TextSummary))
			{
				return String.Format(CultureInfo.CurrentCulture, StringTable.cwao(169286), Resources.Sentence_On, displayDate.TextSummary);
			}

			return String.Empty;
		}

		/// <summary>
		/// A blank or null place gives an empty string, so sentence templates receive nothing for
		/// the place slot. Any other place is formatted with Sentence_In.
		/// </summary>
		internal static string GetInPlaceText(object place)
		{
			if (String.IsNullOrWhiteSpace((string)place))
			{
				return String.Empty;
			}

			return String.Format(CultureInfo.CurrentCulture, StringTable.cwao(169286), Resources.Sentence_In, place);
		}

		#endregion

		#region FAMILY RELATIONSHIPS

		/// <summary>
		/// For the three culture names used elsewhere plus one more, the format string is filled
		/// with a male, female or other self word. In other cultures the format is returned
		/// unformatted. A non-string format throws at the cast.
		/// </summary>
		internal static string Self(Sex s, object format)
		{
			string cultureName = Resources.Culture.Name;

			if (cultureName == StringTable.cwao(169022) || cultureName == StringTable.cwao(76474) || cultureName == StringTable.cwao(76460) || cultureName == StringTable.cwao(158886))
			{
				if (s == Sex.Male)
				{
					return String.Format(CultureInfo.CurrentCulture, (string)format, Resources.Relationships_SelfM);
				}
				else if (s == Sex.Female)
				{
					return String.Format(CultureInfo.CurrentCulture, (string)format, Resources.Relationships_SelfF);
				}
				else
				{
					return String.Format(CultureInfo.CurrentCulture, (string)format, Resources.Relationships_SelfX);
				}
			}

			return (string)format;
		}

		/// <summary>
		/// Builds a role phrase plus a list of names. A null list returns empty. The switch turns
		/// the role into text; unlisted roles, or Former/Current with an unmatched childRole, leave
		/// the role text empty while the names are still listed. Next, culture rules may replace
		/// the separator. The people are then sorted by NamesSurname and joined with gendered
		/// connectors. An empty list, or joined names of zero length, gives an empty string.
		/// </summary>
		internal static string GetRelationLabel(IEnumerable<Person> persons, RelationKind bagMemberRole, string separator = "", RelationKind childRole = RelationKind.None)
		{
			if (persons is null)
			{
				return String.Empty;
			}

			string describedRole = String.Empty;

			switch (bagMemberRole)
			{
				case RelationKind.AdoptiveParent:
					// Each adoptive role joins its base word and the lowercased adoption word
					// through the same two-slot table template.
					describedRole = String.Format(CultureInfo.CurrentCulture, StringTable.cwao(13608), Resources.Parent, GetLowercaseTerm(Resources.ParentAdopted));
					break;
				case RelationKind.AdoptiveMother:
					describedRole = String.Format(CultureInfo.CurrentCulture, StringTable.cwao(13608), Resources.Mother, GetLowercaseTerm(Resources.ParentAdopted));
					break;
				case RelationKind.AdoptiveFather:
					describedRole = String.Format(CultureInfo.CurrentCulture, StringTable.cwao(13608), Resources.Father, GetLowercaseTerm(Resources.ParentAdopted));
					break;
				case RelationKind.AdoptedChild:
					describedRole = String.Format(CultureInfo.CurrentCulture, StringTable.cwao(13608), Resources.Child, GetLowercaseTerm(Resources.ChildAdopted));
					break;
				case RelationKind.AdoptedDaughter:
					describedRole = String.Format(CultureInfo.CurrentCulture, StringTable.cwao(13608), Resources.Daughter, GetLowercaseTerm(Resources.ChildAdopted));
					break;
				case RelationKind.AdoptedSon:
					describedRole = String.Format(CultureInfo.CurrentCulture, StringTable.cwao(13608), Resources.Son, GetLowercaseTerm(Resources.ChildAdopted));
					break;
				case RelationKind.Brother:
					describedRole = Resources.Brother;
					break;
				case RelationKind.Child:
					describedRole = Resources.Child;
					break;
				case RelationKind.Daughter:
					describedRole = Resources.Daughter;
					break;
				case RelationKind.Engaged:
					describedRole = Resources.Engaged;
					break;
				case RelationKind.Father:
					describedRole = Resources.Father;
					break;
				case RelationKind.Former:
					// For a Former role, childRole picks the partner or spouse word, which is
					// lowercased and combined with Resources.Former through another table
					// template.
					switch (childRole)
					{
						case RelationKind.PartnerX:
							describedRole = String.Format(CultureInfo.CurrentCulture, StringTable.cwao(13630), Resources.Former, GetLowercaseTerm(Resources.PartnerX));
							break;
						case RelationKind.PartnerM:
							describedRole = String.Format(CultureInfo.CurrentCulture, StringTable.cwao(13630), Resources.Former, GetLowercaseTerm(Resources.PartnerM));
							break;
						case RelationKind.PartnerF:
							describedRole = String.Format(CultureInfo.CurrentCulture, StringTable.cwao(13630), Resources.Former, GetLowercaseTerm(Resources.PartnerF));
							break;
						case RelationKind.Spouse:
							describedRole = String.Format(CultureInfo.CurrentCulture, StringTable.cwao(13630), Resources.Former, GetLowercaseTerm(Resources.Spouse));
							break;
						case RelationKind.Husband:
							describedRole = String.Format(CultureInfo.CurrentCulture, StringTable.cwao(13630), Resources.Former, GetLowercaseTerm(Resources.Husband));
							break;
						case RelationKind.Wife:
							describedRole = String.Format(CultureInfo.CurrentCulture, StringTable.cwao(13630), Resources.Former, GetLowercaseTerm(Resources.Wife));
							break;
					}
					break;
				case RelationKind.Current:
					// For a Current role, the partner or spouse word is used alone, with no
					// prefix.
					switch (childRole)
					{
						case RelationKind.PartnerX:
							describedRole = Resources.PartnerX;
							break;
						case RelationKind.PartnerM:
							describedRole = Resources.PartnerM;
							break;
						case RelationKind.PartnerF:
							describedRole = Resources.PartnerF;
							break;
						case RelationKind.Spouse:
							describedRole = Resources.Spouse;
							break;
						case RelationKind.Husband:
							describedRole = Resources.Husband;
							break;
						case RelationKind.Wife:
							describedRole = Resources.Wife;
							break;
					}
					break;
				case RelationKind.HalfBrother:
					describedRole = Resources.HalfBrother;
					break;
				case RelationKind.HalfSibling:
					describedRole = Resources.HalfSibling;
					break;
				case RelationKind.HalfSister:
					describedRole = Resources.HalfSister;
					break;
				case RelationKind.Husband:
					describedRole = Resources.Husband;
					break;
				case RelationKind.Mother:
					describedRole = Resources.Mother;
					break;
				case RelationKind.Parent:
					describedRole = Resources.Parent;
					break;
				case RelationKind.Sibling:
					describedRole = Resources.Sibling;
					break;
				case RelationKind.Sister:
					describedRole = Resources.Sister;
					break;
				case RelationKind.Son:
					describedRole = Resources.Son;
					break;
				case RelationKind.NotMarried:
					describedRole = Resources.NotMarried;
					break;
				case RelationKind.Wife:
					describedRole = Resources.Wife;
					break;
			}

			// In one culture the caller's separator is always replaced: Sentence_Of for Son,
			// Daughter and Child, and Sentence_To for every other role. In cultures other than one
			// of the three names from GetOfPhrase, Engaged and NotMarried switch to Sentence_To.
			// In all other cases the caller's separator is kept.
			string cultureName = Resources.Culture.Name;

			if (cultureName == StringTable.cwao(158900))
			{
				if (bagMemberRole == RelationKind.Son || bagMemberRole == RelationKind.Daughter || bagMemberRole == RelationKind.Child)
				{
					separator = Resources.Sentence_Of;
				}
				else
				{
					separator = Resources.Sentence_To;
				}
			}
			else if (cultureName != StringTable.cwao(169022))
			{
				if (bagMemberRole == RelationKind.Engaged || bagMemberRole == RelationKind.NotMarried)
				{
					separator = Resources.Sentence_To;
				}
			}

			StringBuilder kinOutput = new StringBuilder();

			if (persons.Any())
			{
				// OrderBy is stable, so people with equal NamesSurname keep their input order. A
				// person with a null PrimaryName throws here.
				List<Person> kin = persons.OrderBy(p => p.PrimaryName.NamesSurname).ToList();

				// A blank separator becomes the "of" phrase for the first sorted person, so it
				// matches the first name printed.
				if (String.IsNullOrWhiteSpace(separator))
				{
					separator = GetOfPhrase(kin[0].Biology.Sex);
				}

				kinOutput.Append(kin[0].PrimaryName.NamesSurname);

				// Each connector takes the sex of the person appended after it. For sorted A, B,
				// C: A; then at k=1 the gendered table string and B; then at k=2 the table string,
				// the gendered "and" and C. With one person the loop does not run, so only that
				// name appears.
				if (kin.Count == 2)
				{
					kinOutput.Append(StringTable.cwao(39638));
					kinOutput.Append(FormatGenderedTerm(kin[1].Biology.Sex, Resources.Sentence_And));
					kinOutput.Append(kin[1].PrimaryName.NamesSurname);
				}
				else
				{
					for (int k = 1; k < kin.Count; k++)
					{
						if (k == kin.Count - 1)
						{
							kinOutput.Append(StringTable.cwao(39638));
							kinOutput.Append(FormatGenderedTerm(kin[k].Biology.Sex, Resources.Sentence_And));
							kinOutput.Append(kin[k].PrimaryName.NamesSurname);
						}
						else
						{
							kinOutput.Append(FormatGenderedTerm(kin[k].Biology.Sex, StringTable.cwao(34662)));
							kinOutput.Append(kin[k].PrimaryName.NamesSurname);
						}
					}
				}
			}

			// One language puts the names before the role with a two-slot template and leaves out
			// the separator; others use role, separator, then names.
			if (kinOutput.Length > 0)
			{
				if (Resources.Culture.TwoLetterISOLanguageName == StringTable.cwao(169306))
				{
					return String.Format(CultureInfo.CurrentCulture, StringTable.cwao(169314), kinOutput, describedRole);
				}

				return String.Format(CultureInfo.CurrentCulture, StringTable.cwao(169336), describedRole, separator, kinOutput);
			}
			else
			{
				return kinOutput.ToString();
			}
		}

		/// <summary>
		/// Lowercases with Resources.Culture rules except in the culture checked by GetWhoPhrase,
		/// where the word is returned as it is; a null argument throws at the cast-and-lower.
		/// </summary>
		internal static string GetLowercaseTerm(object a)
		{
			if (Resources.Culture.Name == StringTable.cwao(149096))
			{
				return (string)a;
			}

			return ((string)a).ToLower(Resources.Culture);
		}

		/// <summary>
		/// Outside the culture checked by GetWhoPhrase, only the first character is lowercased, and
		/// only when the caption is longer than four characters and contains a space. For example,
		/// a one-word caption keeps its capital letter. A null caption throws at Length.
		/// </summary>
		internal static string FormatCaption(object text)
		{
			string caption = (string)text;

			if (Resources.Culture.Name == StringTable.cwao(149096))
			{
				return caption;
			}

			if (caption.Length > 4 && StringHelpers.Contains(caption, ' ', StringComparison.Ordinal))
			{
				return caption.Substring(0, 1).ToLower(Resources.Culture) + caption.Substring(1);
			}

			return caption;
		}

		/// <summary>
		/// Fills Sentence_XIsTheRelationshipOfY with the person's name, the relationship, the
		/// relative's name, "is the" for the person's sex and "of" for the relative's sex. In the
		/// culture where GetRelationLabel picks Of or To by role, the caller's connector replaces
		/// the computed "of" phrase.
		/// </summary>
		internal static string FormatRelationshipSentence(
			object person,
			object relative,
			object relationship,
			object connector
			)
		{
			string isThe = GetIsTheTerm(((Person)person).Biology.Sex);
			string ofRelative = GetOfPhrase(((Person)relative).Biology.Sex);

			if (Resources.Culture.Name == StringTable.cwao(158900))
			{
				ofRelative = (string)connector;
			}

			return String.Format(
				CultureInfo.CurrentCulture,
				Resources.Sentence_XIsTheRelationshipOfY,
				((Person)person).PrimaryName.NamesSurname,
				relationship,
				((Person)relative).PrimaryName.NamesSurname,
				isThe,
				ofRelative);
		}

		/// <summary>
		/// The label comes from GetBiologyLabel and "is the" from the parent's sex, while "of"
		/// follows the child's sex. The resource template decides where each of the five arguments
		/// appears.
		/// </summary>
		internal static string FormatParentOfSentence(object parent, object child)
		{
			Sex parentSex = ((Person)parent).Biology.Sex;

			string label = GetBiologyLabel(parentSex);
			string isThe = GetIsTheTerm(parentSex);
			string ofChild = GetOfPhrase(((Person)child).Biology.Sex);

			return String.Format(
				CultureInfo.CurrentCulture,
				Resources.Sentence_XIsTheParentOfY,
				((Person)parent).PrimaryName.NamesSurname,	// Person A
				label,
				((Person)child).PrimaryName.NamesSurname,	// Person B
				isThe,
				ofChild);
		}

		/// <summary>
		/// Uses the same pieces as FormatParentOfSentence but leads with the "who" phrase instead
		/// of the parent's name. The result is trimmed of leading and trailing whitespace.
		/// </summary>
		internal static string FormatRelationSentence(object parent, object child)
		{
			Sex parentSex = ((Person)parent).Biology.Sex;

			string label = GetBiologyLabel(parentSex);
			string who = GetWhoPhrase(parentSex);
			string isThe = GetIsTheTerm(parentSex);
			string ofChild = GetOfPhrase(((Person)child).Biology.Sex);

			return String.Format(
				CultureInfo.CurrentCulture,
				Resources.Sentence_WhoIsTheParentOfY,
				who,
				label,
				((Person)child).PrimaryName.NamesSurname,
				isThe,
				ofChild).Trim();
		}

		/// <summary>
		/// The "is also" counterpart of FormatParentOfSentence, using GetIsAlsoTheSentence for the
		/// parent's sex.
		/// </summary>
		internal static string FormatChildOfSentence(object parent, object child)
		{
			Sex parentSex = ((Person)parent).Biology.Sex;

			string label = GetBiologyLabel(parentSex);
			string isAlsoThe = GetIsAlsoTheSentence(parentSex);
			string ofChild = GetOfPhrase(((Person)child).Biology.Sex);

			return String.Format(
				CultureInfo.CurrentCulture,
				Resources.Sentence_XIsAlsoTheParentOfY,
				((Person)parent).PrimaryName.NamesSurname,	// Person A
				label,
				((Person)child).PrimaryName.NamesSurname,	// Person B
				isAlsoThe,
				ofChild);
		}

		/// <summary>
		/// A null link gives null for both people, which the overload turns into an empty string; a
		/// non-null argument must be a SpouseLink.
		/// </summary>
		internal static string Family(object rel, NameTypeOption option)
		{
			Person person = rel == null ? null : ((SpouseLink)rel).Person;
			Person spouse = rel == null ? null : ((SpouseLink)rel).Spouse;

			return Family(person, spouse, option);
		}

		/// <summary>
		/// Joins the two names with a spaced Sentence_And only when both are non-blank. For
		/// example, a blank person name and a spouse named B give just B, and two blank names give
		/// an empty string.
		/// </summary>
		internal static string Family(object person, object spouse, NameTypeOption option)
		{
			StringBuilder names = new StringBuilder();

			string personName = GetPersonNameForOption(person, option);
			string spouseName = GetPersonNameForOption(spouse, option);

			if (!String.IsNullOrWhiteSpace(personName))
			{
				names.Append(personName);
			}

			if (!String.IsNullOrWhiteSpace(spouseName))
			{
				if (names.Length > 0)
				{
					names.Append(' ');
					names.Append(Resources.Sentence_And);
					names.Append(' ');
				}

				names.Append(spouseName);
			}

			return names.ToString();
		}

		/// <summary>
		/// Sex.Male and Sex.Female have their own labels; Unknown and any other value use the X
		/// label.
		/// </summary>
		private static string GetBiologyLabel(Sex sex)
		{
			if (sex == Sex.Male)
			{
				return Resources.Relationships_01MA;
			}
			else if (sex == Sex.Female)
			{
				return Resources.Relationships_01FA;
			}
			else
			{
				return Resources.Relationships_01XA;
			}
		}

		/// <summary>
		/// FullNamesFullSurname and List return the full form, while every other option returns
		/// NamesSurname. A null person gives null, which Family treats as blank.
		/// </summary>
		internal static string GetPersonNameForOption(object person, NameTypeOption option)
		{
			Name name = ((Person)person)?.PrimaryName;

			switch (option)
			{
				case NameTypeOption.FullNamesFullSurname:
				case NameTypeOption.List:
					return name?.FullNamesFullSurname;
				default:
					return name?.NamesSurname;
			}
		}

		#endregion
	}
}
