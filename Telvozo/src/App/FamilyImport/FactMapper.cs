/*
 * Converts source family-tree records (FamilyTreeRoot types) into the application's Person,
 * CustomDate, Place and Address objects. ConvertPerson sets sex, living flag, an optional record
 * id, birth order, collected event facts and names, then passes the person to forwarding helpers
 * and stamps its last-saved time. ConvertDate decodes a fixed-position date string. ConvertPlace
 * and ConvertAddress both walk the LocationEntries linked to a place. For each link they look up
 * its value in PlaceEntries and its attribute in PlaceAttributeEntries, skip the link if either
 * lookup fails, and differ only in which attributes they read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telvozo.MyFamilyTree;
using CollectionUtilities;
using Data2;
using DistanceCalculators;
using Localization3;
using StringExtensions;

namespace App.FamilyImport
{
	internal partial class FactMapper
	{
		private static Person ConvertPerson(object a)
		{
			PersonContext context = new PersonContext();
			context.ayrm = (FamilyTreeRoot.Person)a;
			Person person = (Person)CreateEmptyPerson();
			SetObjectId(person, EventTypeNames[context.ayrm.PersonId]);
			string text = (string)GetPersonSex(context.ayrm);
			// Text equal to the first lookup gives Male and text equal to the second gives Female;
			// any other value leaves Sex.Unknown.
			if (text == StringTable.cwao(37218))
			{
				SetBiologySex(GetPersonBiology(person), Sex.Male);
			}
			else if (AreStringsEqual(text, LookupCodeName(37224)))
			{
				SetBiologySex(GetPersonBiology(person), Sex.Female);
			}
			else
			{
				((Biology)GetPersonBiology(person)).Sex = Sex.Unknown;
			}
			SetPersonIsLiving(person, IsPersonLiving(context.ayrm));
			// Only a positive ordinal becomes a custom id; zero or negative adds none. Invariant
			// culture keeps the id text independent of the current culture.
			if (GetPersonOrdinal(context.ayrm) > 0)
			{
				CustomUniqueId customUniqueId = new CustomUniqueId();
				int ordinal = GetPersonOrdinal(context.ayrm);
				SetCustomUniqueId(customUniqueId, ordinal.ToString(CultureInfo.InvariantCulture));
				SetCustomUniqueIdType(customUniqueId, StringTable.cwao(43326));
				SetCustomUniqueIdKind(customUniqueId, IdKind.AutomatedRecordId);
				person.CustomIds.Add(customUniqueId);
			}
			// Text such as "3" sets BirthOrder to 3. Text that does not parse, or parses to "0" or
			// less, leaves BirthOrder unchanged.
			if (int.TryParse((string)GetPersonBirthOrder(context.ayrm), out int birthOrder) && birthOrder > 0)
			{
				person.BirthOrder = birthOrder;
			}
			List<Fact> list = new List<Fact>();
			CollectEventFacts(context.ayrm.PersonId, list);
			// Primary facts are chosen within the collected list before it replaces person.Facts,
			// so ReinitializePerson sees the final fact set.
			FactValidator.ChoosePrimaryFact(list, LookupCodeName(37236), true);
			FactValidator.ChoosePrimaryFact(list, StringTable.cwao(37248), true);
			FactValidator.ChoosePrimaryFact(list, LookupCodeName(13512));
			CollectionUtilities.CollectionExtensions.ReplaceAll(person.Facts, list);
			ReinitializePerson(person);
			List<KeyValuePair<int, FamilyTreeRoot.Name>> names = NameEntries.Where(context.HasSamePerson).ToList();
			// Only the first primary-flagged entry, in NameEntries order, fills PrimaryName. Later
			// primary-flagged entries are added as non-primary names. If no entry is flagged,
			// PrimaryName is not filled here.
			bool primaryFound = false;
			foreach (KeyValuePair<int, FamilyTreeRoot.Name> entry in names)
			{
				if (IsNamePrimary(entry.Value) && !primaryFound)
				{
					ImportNameFacts(entry.Value, person.PrimaryName, person);
					primaryFound = true;
				}
				else
				{
					Name name = new Name();
					SetNameIsPrimary(name, false);
					ImportNameFacts(entry.Value, name, person);
					AddNameToCollection(GetPersonNames(person), name);
				}
			}
			ForwardThreeArgs(GetPersonId(context.ayrm), person, person);
			ForwardTwoArgs(context.ayrm.PersonId, person);
			SetObjectLastSaved(person, context.ayrm.LastEdited);
			return person;
		}

		private static CustomDate ConvertDate(object a)
		{
			CustomDate customDate = new CustomDate();
			// A null input yields an empty date. Any leading character other than '0' or '1' also
			// yields an empty date.
			if (a == null)
			{
				return customDate;
			}
			char c = ((string)a)[0];
			if (c == '0')
			{
				SetCustomDateDescriptor(customDate, DateDescriptor.TextOnly);
				SetCustomDateText(customDate, GetSubstring(a, 1, ((string)a).Length - 1));
				return customDate;
			}
			if (c != '1')
			{
				return customDate;
			}
			// Substring arguments are start and length. For "1185006150" plus a descriptor
			// character, this gives start year 1850, month 6 and day 15, and index 9 ('0') clears
			// the dual-year flag. A month that does not parse becomes 0 through GetValueOrDefault.
			customDate.StartYear = TryParseSubstringInt(a, 1, 4);
			SetCustomDateStartMonth(customDate, TryParseSubstringInt(a, 5, 2).GetValueOrDefault());
			customDate.StartDay = TryParseSubstringInt(a, 7, 2);
			SetCustomDateIsStartYearDual(customDate, GetCharAt(a, 9) == '1');
			SetCustomDateDescriptor(customDate, GetDateDescriptorAt(a, 10));
			// An end range is read only past 11 characters. Its fields run through index 20, so a
			// second 10-character block must follow.
			if (GetStringLength(a) > 11)
			{
				customDate.EndYear = TryParseSubstringInt(a, 11, 4);
				customDate.EndMonth = TryParseSubstringInt(a, 15, 2).GetValueOrDefault();
				customDate.EndDay = TryParseSubstringInt(a, 17, 2);
				GetDateDescriptorAt(a, 19);
				customDate.IsEndYearDual = ((string)a)[20] == '1';
			}
			return customDate;
		}

		private static Place ConvertPlace(object a, out string b)
		{
			PlaceContext context = new PlaceContext();
			context.ayrs = (FamilyTreeRoot.Place)a;
			// b starts empty and is set only by an attribute with index 10. If several such links
			// exist, the last one wins.
			b = string.Empty;
			Place place = new Place();
			foreach (FamilyTreeRoot.LinkRecord current in LocationEntries.Where(context.MatchesPlace).ToList())
			{
				if (!PlaceEntries.TryGetValue(GetRangeStart(current), out FamilyTreeRoot.KeyedValue value))
				{
					continue;
				}
				if (!PlaceAttributeEntries.TryGetValue(GetRangeEnd(current), out FamilyTreeRoot.SettingValue attribute))
				{
					continue;
				}
				int num = GetIndexValue(attribute);
				// For index 2, non-blank text is split on one lookup string and rejoined with
				// another, and it overwrites any earlier description.
				if (num == 2)
				{
					if (!IsBlankText(GetKeyValueValue(value)))
					{
						SetPlaceDescription(place, string.Join((string)LookupCodeName(39638), (string[])SplitTextWithOptions(GetKeyValueValue(value), new string[] { (string)LookupCodeName(135448) }, StringSplitOptions.None)));
					}
				}
				else if (num == 9)
				{
					object text = GetKeyValueValue(value);
					// Leading backslashes are trimmed and the rest is split on commas.
					// "\51.5,-0.12" gives latitude "51.5" and longitude "-0.12"; any other part
					// count sets nothing.
					string[] array = (string[])((text == null) ? null : SplitTextByChars(TrimTextStart(text, new char[] { '\\' }), new char[] { ',' }));
					if (array != null && array.Length == 2)
					{
						SetPlaceLatitude(place, array[0]);
						place.Longitude = array[1];
					}
				}
				else if (num == 10)
				{
					b = (string)ConvertValue(GetKeyValueValue(value));
				}
			}
			ForwardTwoValues(GetPlaceNote(context.ayrs), place);
			return place;
		}

		private static Address ConvertAddress(object a)
		{
			AddressContext context = new AddressContext();
			context.aysa = (FamilyTreeRoot.Place)a;
			Address address = new Address();
			// Each part stays empty unless a link with its attribute id is found. A later link
			// with the same id overwrites the earlier one, and ids outside 1–8 are ignored.
			string text = string.Empty;
			string text2 = string.Empty;
			string value = string.Empty;
			string text3 = string.Empty;
			string text4 = string.Empty;
			string text5 = string.Empty;
			string text6 = string.Empty;
			foreach (FamilyTreeRoot.LinkRecord current in LocationEntries.Where(context.MatchesPlaceLink).ToList())
			{
				if (!PlaceEntries.TryGetValue(GetRangeStart(current), out FamilyTreeRoot.KeyedValue value2))
				{
					continue;
				}
				if (!PlaceAttributeEntries.TryGetValue(GetRangeEnd(current), out FamilyTreeRoot.SettingValue attribute))
				{
					continue;
				}
				switch (attribute.Id)
				{
				case 1:
					text = (string)GetKeyValueValue(value2);
					break;
				case 2:
					text2 = (string)GetKeyValueValue(value2);
					break;
				case 3:
					value = value2.Value;
					break;
				case 4:
					text3 = (string)GetKeyValueValue(value2);
					break;
				case 5:
					text4 = value2.Value;
					break;
				case 6:
					text6 = (string)GetKeyValueValue(value2);
					break;
				case 7:
					text5 = (string)GetKeyValueValue(value2);
					break;
				case 8:
					SetAddressPhone(address, value2.Value);
					break;
				}
			}
			// Parts are passed in attribute-id order 1, 2, 3, 4, 5, 7, 6, so id 7's value precedes
			// id 6's. The phone number is kept separate from the details.
			SetAddressDetails(address, StringHelpers.JoinNonBlankValues(StringTable.cwao(20150), new string[] { text, text2, value, text3, text4, text5, text6 }));
			return address;
		}
	}
}
