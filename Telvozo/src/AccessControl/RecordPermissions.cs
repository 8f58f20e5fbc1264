/*
 * Decides whether a fact's tag fits a spouse relationship, and whether a fact's living flag
 * conflicts with its person. CanAccessSpouseRecord maps the link's SpouseRelationshipStatus to one
 * of the fixed id lists below. It resolves each id through the string table into a tag string and
 * compares that string with the fact's Tag. All helpers take object and cast inside, so passing
 * the wrong record type throws an InvalidCastException.
 */
using Telvozo.MyFamilyTree;

using System.Linq;

namespace AccessControl;
internal abstract class RecordPermissions
{
	/// <summary>
	/// The same id may appear in several lists. Matching compares the strings the ids resolve to,
	/// never the ids themselves.
	/// </summary>
	private static readonly int[] EngagedTagIds =
	{
		137050, 136958, 86634, 137106, 136990, 44570, 37248, 37236, 137200, 39130,
		39290, 137014, 39244, 43484, 54406, 39118, 137148, 136930, 101490
	};

	private static readonly int[] CurrentTagIds = { 39290, 44570, 39130, 86634, 137200 };

	private static readonly int[] SeparatedTagIds = { 39290, 44570, 39130, 137200 };

	private static readonly int[] DivorceFiledTagIds = { 39290, 39130, 137200 };

	private static readonly int[] DivorcedTagIds = { 39290, 137200 };

	private static readonly int[] AnnulledTagIds = { 44570, 39130, 137200 };

	private static readonly int[] DissolvedTagIds = { 44570, 39130, 39290 };

	internal static bool CanAccessSpouseRecord(object spouseLink, object fact)
	{
		int[] tagIds;

		// Deceased and Former share the Current list. Any status not named here returns false
		// without reading the fact.
		switch (RecordPermissions.GetSpouseStatus(spouseLink))
		{
			case SpouseRelationshipStatus.Engaged:
				tagIds = RecordPermissions.EngagedTagIds;
				break;
			case SpouseRelationshipStatus.Current:
			case SpouseRelationshipStatus.Deceased:
			case SpouseRelationshipStatus.Former:
				tagIds = RecordPermissions.CurrentTagIds;
				break;
			case SpouseRelationshipStatus.Separated:
				tagIds = RecordPermissions.SeparatedTagIds;
				break;
			case SpouseRelationshipStatus.DivorceFiled:
				tagIds = RecordPermissions.DivorceFiledTagIds;
				break;
			case SpouseRelationshipStatus.Divorced:
				tagIds = RecordPermissions.DivorcedTagIds;
				break;
			case SpouseRelationshipStatus.Annulled:
				tagIds = RecordPermissions.AnnulledTagIds;
				break;
			case SpouseRelationshipStatus.Dissolved:
				tagIds = RecordPermissions.DissolvedTagIds;
				break;
			default:
				return false;
		}

		var tag = RecordPermissions.GetFactTag(fact);

		// Ids are resolved again on every call, and Any stops at the first match. For example, a
		// Divorced link checks only 39290 and 137200, so it is true only if the fact's tag equals
		// one of those two resolved strings.
		return tagIds.Any(
			id => RecordPermissions.IsTagEqual(tag, RecordPermissions.ResolveTag(id)));
	}

	/// <summary>
	/// The first operand forces IsLivingFact to be false, so the comparison can only be true when
	/// the person's IsLiving is true.
	/// </summary>
	internal static bool IsLivingStatusMismatch(object person, object fact) =>
		!RecordPermissions.IsFactLiving(fact) &&
			((Fact)fact).IsLivingFact != ((Person)person).IsLiving;

	internal static SpouseRelationshipStatus GetSpouseStatus(object spouseLink) =>
		((SpouseLink)spouseLink).SpouseRelationshipStatus;

	internal static object GetFactTag(object fact) =>
		((Fact)fact).Tag;

	/// <summary>
	/// Both values are cast to string, so the == compares by value.
	/// </summary>
	internal static bool IsTagEqual(object left, object right) =>
		(string)left == (string)right;

	internal static object ResolveTag(int id) =>
		Localization3.StringTable.cwao(id);

	internal static bool IsFactLiving(object fact) =>
		((Fact)fact).IsLivingFact;
}
