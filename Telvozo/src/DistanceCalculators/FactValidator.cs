using System;
using System.Collections.Generic;
using System.Linq;
using RelationshipTagging;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization;

namespace DistanceCalculators
{
	/// <summary>
	/// Rules on facts that imports and exports share: which tags stand for what, the kind
	/// (FactType) a fact gets from its tag, which fact of a tag is primary, and the sort value of a
	/// fact against a closing date (a death, a divorce). The importers of the several file versions
	/// call the same rules under several names.
	/// </summary>
	internal static class FactValidator
	{
		private static Dictionary<string, string> familyCustomTags;
		private static Dictionary<string, string> individualCustomTags;

		/// <summary>
		/// The couple's tags a GEDCOM file has no tag of its own for: every relationship kind but
		/// the plain marriage. Each is written as the first four characters of the tag with a TYPE
		/// line holding the tag's text.
		/// </summary>
		internal static Dictionary<string, string> FamilyCustomTags
		{
			get
			{
				if (familyCustomTags == null)
				{
					Dictionary<string, string> tags = new Dictionary<string, string>();
					foreach (string tag in RelationshipTags().Where(t => t != SpouseRelationships2.GetRelationshipTypeLabel(SpouseRelationshipType.Marriage)))
						tags[tag] = LocalizationManager.GetStringWithFallBack(tag);
					familyCustomTags = tags;
				}
				return familyCustomTags;
			}
		}

		/// <summary>
		/// The same for a person's own facts. No caller names a person's custom tag, so the table
		/// holds none; it is kept so both tables are read alike.
		/// </summary>
		internal static Dictionary<string, string> IndividualCustomTags
		{
			get { return individualCustomTags ?? (individualCustomTags = new Dictionary<string, string>()); }
		}

		/// <summary>The tags of the spouse relationship kinds (marriage, partnership, living together...).</summary>
		private static IEnumerable<string> RelationshipTags()
		{
			return Enum.GetValues(typeof(SpouseRelationshipType)).Cast<SpouseRelationshipType>()
				.Select(SpouseRelationships2.GetRelationshipTypeLabel)
				.Where(t => !string.IsNullOrEmpty(t))
				.Distinct();
		}

		/// <summary>The GEDCOM type text of a custom tag, from the family or the person table.</summary>
		internal static bool TryGetCustomTagType(object tag, bool isFamily, out string type)
		{
			type = null;
			return tag != null && (isFamily ? FamilyCustomTags : IndividualCustomTags).TryGetValue((string)tag, out type);
		}

		/// <summary>Whether a fact's tag needs a type line, so that a missing type falls back to a default.</summary>
		internal static bool IsCustomTag(object tag)
		{
			string text = (string)tag;
			return text != null && (FamilyCustomTags.ContainsKey(text) || IndividualCustomTags.ContainsKey(text));
		}

		/// <summary>Whether the tag names a couple's relationship kind.</summary>
		internal static bool IsRelationshipTag(string tag)
		{
			return tag != null && RelationshipTags().Contains(tag);
		}

		/// <summary>Whether the tag is an event that may be written bare, as having happened.</summary>
		internal static bool IsBareEventTag(object tag)
		{
			string text = (string)tag;
			return text == Person.BirthTag || Fact.IsEndOfLifeTag(text) || text == SpouseRelationship.DivorceTag || IsRelationshipTag(text);
		}

		/// <summary>Whether a marriage fact is of a kind other than the plain marriage, so its kind is shown.</summary>
		internal static bool IsOtherRelationshipKind(object fact)
		{
			Fact marriage = (Fact)fact;
			return marriage != null && IsRelationshipTag(marriage.Tag) && marriage.Tag != SpouseRelationships2.GetRelationshipTypeLabel(SpouseRelationshipType.Marriage);
		}

		/// <summary>Whether the fact is an LDS ordinance (with a temple and an ordinance status).</summary>
		internal static bool IsLdsOrdinance(Fact fact)
		{
			return fact != null && fact.IsLdsFact;
		}

		/// <summary>A fact of death or after it, that happened: its person is no longer living.</summary>
		internal static bool IsEndOfLifeFact(Fact fact)
		{
			return !fact.DidNotHappen && Fact.IsEndOfLifeTag(fact.Tag);
		}

		/// <summary>
		/// Whether a person's fact may name one of the families the person is a child of (its
		/// FamilyId): a birth, or the sealing of a child to its parents.
		/// </summary>
		internal static bool MayNameChildFamily(Fact fact)
		{
			return !fact.IsFamily && (fact is LDSChildSealingFact || fact.Tag == Person.BirthTag);
		}

		/// <summary>
		/// Sort value of a fact against a closing date (a death, a divorce): a dated fact sorts by
		/// its first day; an undated one at the closing date, or last when that is undated too.
		/// </summary>
		internal static double GetSortValue(Fact fact, CustomDate closingDate)
		{
			return fact.FactDate?.DisplayDate?.FirstDate ?? closingDate?.DisplayDate?.FirstDate ?? double.MaxValue;
		}

		/// <summary>
		/// Sets up a fact read from a file: with convertForeign, a generic tag with a type text
		/// that one of the custom tags stands for becomes that tag; then the fact's kind follows
		/// from it (an ordinance, a couple's fact, or a person's event unless it carries a value as
		/// an attribute does).
		/// </summary>
		internal static void PrepareImportedFact(Fact fact, bool convertForeign)
		{
			if (convertForeign && !string.IsNullOrEmpty(fact.Tag) && !string.IsNullOrEmpty(fact.TagType))
			{
				foreach (KeyValuePair<string, string> entry in fact.IsFamily ? FamilyCustomTags : IndividualCustomTags)
				{
					if (entry.Key.Length >= 4 && string.Equals(entry.Key.Substring(0, 4), fact.Tag, StringComparison.OrdinalIgnoreCase)
						&& string.Equals(entry.Value, fact.TagType, StringComparison.OrdinalIgnoreCase))
					{
						fact.Tag = entry.Key;
						fact.TagType = null;
						break;
					}
				}
			}

			if (fact is LDSFact)
				fact.FactType = fact.IsFamily ? FactType.FamilyLDS : FactType.LDS;
			else if (fact.IsFamily)
				fact.FactType = FactType.Family;
			else if (fact.FactType == FactType.Family || fact.FactType == FactType.FamilyLDS || fact.FactType == FactType.LDS
				|| (fact.FactType == FactType.Attribute && string.IsNullOrWhiteSpace(fact.Details)))
				fact.FactType = FactType.Individual;
		}

		/// <summary>
		/// Leaves one primary fact among those with the tag: the first already primary (with
		/// preferDated, the first primary one that is dated), else the first dated, else the first.
		/// </summary>
		internal static void ChoosePrimaryFact(IEnumerable<Fact> facts, object tag, bool preferDated)
		{
			List<Fact> tagged = facts.Where(f => f.Tag == (string)tag && f.CanSetAsPrimary).ToList();
			if (tagged.Count == 0)
				return;
			Fact primary = (preferDated ? tagged.FirstOrDefault(f => f.IsPrimary && f.HasDate) : null)
				?? tagged.FirstOrDefault(f => f.IsPrimary)
				?? (preferDated ? tagged.FirstOrDefault(f => f.HasDate) : null)
				?? tagged[0];
			foreach (Fact fact in tagged)
				fact.IsPrimary = fact == primary;
		}

		/// <summary>As ChoosePrimaryFact, without preferring dated facts.</summary>
		internal static void ChoosePrimaryFact(IEnumerable<Fact> facts, object tag)
		{
			ChoosePrimaryFact(facts, tag, false);
		}

		// The same rules under the names the other versions call them by.
		internal static void Validate(Fact fact, bool convertForeign) => PrepareImportedFact(fact, convertForeign);
		internal static void UpdateForeignCustomEventTagType(Fact fact, bool convertForeign) => PrepareImportedFact(fact, convertForeign);
		internal static void IndicateFactVisibility(Fact fact, bool convertForeign) => PrepareImportedFact(fact, convertForeign);
		internal static void MergeFacts(IEnumerable<Fact> facts, object tag, bool preferDated) => ChoosePrimaryFact(facts, tag, preferDated);
		internal static void MergeFactsWithTag(IEnumerable<Fact> facts, object tag, bool preferDated) => ChoosePrimaryFact(facts, tag, preferDated);
		internal static void ConsolidateFacts(IEnumerable<Fact> facts, object tag, bool preferDated) => ChoosePrimaryFact(facts, tag, preferDated);
		internal static void ValidateFacts(IEnumerable<Fact> facts, object tag, bool preferDated) => ChoosePrimaryFact(facts, tag, preferDated);
		internal static void RemoveFacts(IEnumerable<Fact> facts, object tag) => ChoosePrimaryFact(facts, tag);
		internal static void RemoveFactsWithTag(IEnumerable<Fact> facts, object tag) => ChoosePrimaryFact(facts, tag);
		internal static void ApplyDefaultText(IEnumerable<Fact> facts, object tag) => ChoosePrimaryFact(facts, tag);
		internal static void ValidateTag(IEnumerable<Fact> facts, object tag) => ChoosePrimaryFact(facts, tag);
		internal static bool TryGetFactType(object tag, bool isFamily, out string type) => TryGetCustomTagType(tag, isFamily, out type);
		internal static bool IsFactTag(object tag) => IsRelationshipTag((string)tag);
		internal static bool IsValid(object fact) => IsLdsOrdinance((Fact)fact);
		internal static double CalculateAge(Fact fact, CustomDate closingDate) => GetSortValue(fact, closingDate);
	}
}
