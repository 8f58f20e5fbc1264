/*
 * Turns the loaded marriage records and child links into spouse and parent-child relationships
 * between Person objects in the people collection, and converts contact records into Address
 * values. ProcessRelationships walks the marriages, builds family facts and LDS sealing facts for
 * each couple, picks a SpouseModifier from those facts, and then calls AddMarriage once in each
 * direction and AddChild for each linked child. ParseDateStatus and ParseEnum turn an integer date
 * qualifier into the LDS status enum chosen by the caller, and GetLDSTemple resolves a temple
 * string to an LDSTempleCode. The static marriages, childLinks, stringMap, stringLookup3 and
 * contacts collections must be filled before these methods run.
 */
using Telvozo.MyFamilyTree.Properties;
using LiteDB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
	internal partial class Paf5
	{
		/// <summary>
		/// Handles one marriage at a time. Records whose Husband and Wife are both zero are
		/// skipped. The facts and ldsFacts lists are passed to both AddMarriage calls, so both
		/// spouse relationships hold the same Fact instances.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ProcessRelationships(List<Fact> sharedFacts)
		{
			CoupleState familyState = new CoupleState();
			familyState.facts = sharedFacts;
			familyState.i = 0;
			foreach (MarriageRecord marriage in marriages)
			{
				if (marriage.Husband == 0 && marriage.Wife == 0)
				{
					continue;
				}

				familyState.i++;

				// A zero id or an id missing from stringLookup3 leaves the spouse null; a blank partner is
				// created for it further down.
				Person husband = marriage.Husband == 0 || !stringLookup3.ContainsKey(marriage.Husband) ? null : ((DataCollection)dataCollection).PeopleCollection.Find(stringLookup3[marriage.Husband], null);
				Person wife = marriage.Wife == 0 || !stringLookup3.ContainsKey(marriage.Wife) ? null : ((DataCollection)dataCollection).PeopleCollection.Find(stringLookup3[marriage.Wife], null);

				List<Fact> facts = new List<Fact>();
				List<LDSFact> ldsFacts = new List<LDSFact>();

				if (HasEventData(marriage.mhk(), marriage.mhm(), marriage.mho()))
				{
					var marriageFact = new Fact
					{
						FactType = FactType.Family,
						Tag = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(46004),
						IsPrimary = true,
						FactDate = MapFactDate(marriage.mhk()),
					};
					marriageFact.PlaceDetails.Description = marriage.mhm();
					marriageFact.Citations.AddRange(MapCitations(marriage.mho()));

					facts.Add(marriageFact);
				}

				if (HasEventData(marriage.mhs(), marriage.mhq(), marriage.mhu()))
				{
					LDSSpouseSealingFact sealingFact = new LDSSpouseSealingFact
					{
						FactType = FactType.FamilyLDS,
						Tag = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(22404),
						FactDate = MapFactDate(marriage.mhs()),
						TempleCode = GetLDSTemple(marriage.mhq()),
						SpouseSealingDateStatus = (LDSSpouseSealingDateStatus)ParseDateStatus(marriage.mhs().Qualifier, LDSSpouseSealingDateStatus.Blank),
					};
					sealingFact.Citations.AddRange(MapCitations(marriage.mhu()));

					ldsFacts.Add(sealingFact);
				}

				// Extra couple facts come from stringMap entries chosen by familyState.mvb.
				// Because they join the same list as the marriage fact, a couple with no marriage
				// event but some of these facts is not treated as having no facts.
				List<string> sourceKeys = stringMap.Where(familyState.mvb).Select(CoupleFactTests.Instance.mtp).ToList();
				facts.AddRange(sourceKeys.SelectMany(familyState.mvc));

				var citations = MapCitations(marriage.Citation);
				var notes = MapNote(marriage.Note);

				// A spouse that could not be found is replaced by a blank Person of the expected
				// gender, and that Person is added to the collection. Both relationship directions
				// and each child link therefore always have two non-null parents.
				if (husband == null)
				{
					husband = new Person(string.Empty, string.Empty);
					husband.Biology.Gender = Gender.Male;
					((DataCollection)dataCollection).PeopleCollection.Add(husband);
				}

				if (wife == null)
				{
					wife = new Person(string.Empty, string.Empty);
					wife.Biology.Gender = Gender.Female;
					((DataCollection)dataCollection).PeopleCollection.Add(wife);
				}

				// The first matching branch wins. Unmarried comes first, so a record with no facts
				// is Unmarried even when mia() matches the divorce tag. Engaged is set only when
				// every fact passes mts; otherwise the modifier stays Current.
				SpouseModifier modifier = SpouseModifier.Current;
				if (!facts.Any() || marriage.mhk().Qualifier == 12)
				{
					modifier = SpouseModifier.Unmarried;
				}
				else if (facts.Any(CoupleFactTests.Instance.mtq) || marriage.mia() == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(44380))
				{
					modifier = SpouseModifier.Divorced;
				}
				else if (facts.Any(CoupleFactTests.Instance.mtr))
				{
					modifier = SpouseModifier.Annulled;
				}
				else if (facts.Any())
				{
					if (facts.All(CoupleFactTests.Instance.mts))
					{
						modifier = SpouseModifier.Engaged;
					}
				}

				Citation[] citationArray = citations as Citation[] ?? citations.ToArray();
				AddMarriage(husband, wife, facts, ldsFacts, notes, citationArray, modifier, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(46868));
				AddMarriage(wife, husband, facts, ldsFacts, notes, citationArray, modifier, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(46880));

				// Children are the childLinks entries selected by familyState.mva. Links with a
				// non-positive child id, a status equal to the excluded tag, or an id that does
				// not resolve to a Person are skipped. Any status other than the three matched
				// below keeps Natural.
				foreach (var child in childLinks.Where(familyState.mva).ToList())
				{
					if (child.Child <= 0 || child.Status == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(64834))
					{
						continue;
					}

					var record = stringLookup3.ContainsKey(child.Child) ? ((DataCollection)dataCollection).PeopleCollection.Find(stringLookup3[child.Child], null) : null;
					if (record == null)
					{
						continue;
					}

					var relationType = ParentChildModifier.Natural;
					string status = child.Status;
					if (status == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(66432))
					{
						relationType = ParentChildModifier.Natural;
					}
					else if (status == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(66438))
					{
						relationType = ParentChildModifier.Adopted;
					}
					else if (status == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(66444))
					{
						relationType = ParentChildModifier.Guardian;
					}

					AddChild(husband, record, relationType);
					AddChild(wife, record, relationType);

					if (HasEventData(child.mjz(), child.mkb(), child.mkd()))
					{
						var sealingFact = new LDSChildSealingFact
						{
							FactType = FactType.LDS,
							Tag = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(52498),
							IsPrimary = true,
							FactDate = MapFactDate(child.mjz()),
							TempleCode = GetLDSTemple(child.mkb()),
							ChildSealingDateStatus = (LDSChildSealingDateStatus)ParseDateStatus(child.mjz().Qualifier, LDSChildSealingDateStatus.Blank),
						};
						sealingFact.Citations.AddRange(MapCitations(child.mkd()));

						record.LDSFacts.Add(sealingFact);
					}
				}
			}
		}

		/// <summary>
		/// Before the duplicate check, each fact passing mtt has its age entry for this spouse's
		/// typeTag re-pointed to person1's Id, or a new entry is added. The second call for the
		/// same couple therefore edits the same Fact objects the first call edited. The
		/// relationship is built only when person1 has no spouse relationship to person2 yet.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void AddMarriage(object person1, object person2, IEnumerable<Fact> facts, IEnumerable<Fact> ldsFacts, object notes, IEnumerable<Citation> citations, SpouseModifier modifier, object typeTag)
		{
			string paf_spouse_id = (string)typeTag;
			Fact[] facts_ary = facts as Fact[] ?? facts.ToArray();

			foreach (var fact in facts_ary.Where(CoupleFactTests.Instance.mtt))
			{
				AgeAtEvent age = fact.Ages.FirstOrDefault(item => item.PersonId == paf_spouse_id);
				if (age != null && age.PersonId == paf_spouse_id)
				{
					age.PersonId = ((ObjectBase)person1).Id;
				}
				else
				{
					fact.Ages.Add(new AgeAtEvent { PersonId = ((ObjectBase)person1).Id });
				}
			}

			if (((Person)person1).GetSpouseRelationship((Person)person2) != null)
			{
				return;
			}

			var relationship = new SpouseRelationship((Person)person2, modifier);
			((Person)person1).Relationships.Add(relationship);
			relationship.Citations.AddRange(citations);
			relationship.Notes.AddNote((Note)notes);
			relationship.LDSFacts.AddRange(ldsFacts);
			relationship.Facts.AddRange(facts_ary);
		}

		/// <summary>
		/// Adds a ChildRelationship on the parent and a matching ParentRelationship on the child,
		/// both with the same modifier. A null person, or a parent equal to the child, adds
		/// nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void AddChild(object parent, object child, ParentChildModifier modifier)
		{
			if (parent == null || child == null || parent == child)
			{
				return;
			}

			((Person)parent).Relationships.Add(new ChildRelationship((Person)child, modifier));
			ParentRelationship parentRel = new ParentRelationship((Person)parent, modifier);
			((Person)child).Relationships.Add(parentRel);
		}

		/// <summary>
		/// Only the runtime type of fallback matters; its value is never read. Qualifiers without a
		/// case here, such as 6 or 12, map to an empty string. That string fails to parse, so the
		/// result is the Blank member of the chosen enum.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Enum ParseDateStatus(int dateStatus, object fallback)
		{
			string citation_qualifier;
			switch (dateStatus)
			{
				case 1:
					citation_qualifier = (string)lzh(66456);
					break;
				case 2:
					citation_qualifier = (string)lzh(64790);
					break;
				case 3:
					citation_qualifier = (string)lzh(22462);
					break;
				case 4:
					citation_qualifier = (string)lzh(64690);
					break;
				case 5:
					citation_qualifier = (string)lzh(64646);
					break;
				case 9:
					citation_qualifier = (string)lzh(66466);
					break;
				case 10:
					citation_qualifier = (string)lzh(66476);
					break;
				case 11:
					citation_qualifier = (string)lzh(64752);
					break;
				case 13:
					citation_qualifier = (string)lzh(66494);
					break;
				case 14:
					citation_qualifier = (string)lzh(64768);
					break;
				case 15:
					citation_qualifier = (string)lzh(64812);
					break;
				case 16:
					citation_qualifier = (string)lzh(64668);
					break;
				default:
					citation_qualifier = string.Empty;
					break;
			}

			// The checks run in order. A fallback of none of the four LDS status types returns
			// LDSBaptismDateStatus.Blank.
			if (fallback is LDSBaptismDateStatus)
				return ParseEnum<LDSBaptismDateStatus>(citation_qualifier,
					LDSBaptismDateStatus.Blank);

			if (fallback is LDSEndowmentDateStatus)
				return ParseEnum<LDSEndowmentDateStatus>(citation_qualifier,
					LDSEndowmentDateStatus.Blank);

			if (fallback is LDSChildSealingDateStatus)
				return ParseEnum<LDSChildSealingDateStatus>(citation_qualifier,
					LDSChildSealingDateStatus.Blank);

			if (!(fallback is LDSSpouseSealingDateStatus))
				return LDSBaptismDateStatus.Blank;

			return ParseEnum<LDSSpouseSealingDateStatus>(citation_qualifier,
				LDSSpouseSealingDateStatus.Blank);
		}

		/// <summary>
		/// The parse ignores case, so a qualifier string in any letter case still matches an enum
		/// member. Enum.TryParse also accepts numeric strings. Any other failure returns
		/// defaultValue.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static TEnum ParseEnum<TEnum>(object era, TEnum defaultValue) where TEnum : struct
		{
			TEnum enumValue;
			if (Enum.TryParse<TEnum>((string)era, true, out enumValue))
				return enumValue;

			return defaultValue;
		}

		/// <summary>
		/// The alias table is tried first with the exact key. After that, a code for which maa
		/// returns 5 or less is BLANK. Otherwise the code is matched against the temple names
		/// without regard to case. No match gives null from FirstOrDefault, which lzv turns into
		/// BLANK.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static LDSTempleCode GetLDSTemple(object sealingTemple)
		{
			string code = (string)lzz(lzy(sealingTemple));
			if (Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleAliases().ContainsKey(code))
			{
				return Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleAliases()[code];
			}

			if (maa(code) <= 5)
			{
				return LDSTempleCode.BLANK;
			}

			string str2 = Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleCodesByName().Keys.FirstOrDefault(str => string.Compare(code, str, StringComparison.OrdinalIgnoreCase) == 0);
			if (lzv(str2))
			{
				return LDSTempleCode.BLANK;
			}

			return Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleCodesByName()[str2];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Address ConvertAddress(int contactId)
		{
			Address address = new Address();
			// contactId is 1-based into contacts, so an id of 1 reads contacts[0]. Zero or a negative id
			// returns an empty Address.
			if (contactId < 1)
			{
				return address;
			}

			ContactRecord contact = contacts[contactId - 1];
			address.ContactName = contact.ContactName;
			address.Line1 = contact.Address;
			address.Line2 = contact.AddressLine2;
			address.City = contact.City;
			address.State = contact.State;
			address.Country = contact.Country;
			address.PostalCode = contact.PostalCode;
			address.Email = contact.Email;
			address.Phone = contact.Phone;
			address.WWW = contact.ContactFor;

			// Line2 is split only when one of the two mab checks on it passes. Otherwise the
			// address is returned exactly as copied.
			if (!mab(address.Line2, lzh(22476)) && !mab(address.Line2, lzh(51920)))
			{
				return address;
			}

			string[] strArray = (string[])mac(address.Line2, lineSeparators, StringSplitOptions.RemoveEmptyEntries);
			// The first piece becomes Line2 and the second becomes Line3, with an empty string
			// used when a piece is missing.
			if (lzv(address.Line3))
			{
				address.Line2 = strArray.Length != 0 ? strArray[0] : string.Empty;
				address.Line3 = strArray.Length > 1 ? strArray[1] : string.Empty;
			}

			// Pieces after the second are appended to Line3 through mad with the lzh(28424) value.
			// For example, pieces a, b and c give Line2 a, and Line3 is b followed by c.
			if (strArray.Length > 2)
			{
				for (int index2 = 2; index2 < strArray.Length; ++index2)
					address.Line3 = (string)mad(address.Line3, lzh(28424), strArray[index2]);
			}

			return address;
		}
	}
}
