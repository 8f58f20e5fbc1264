/*
 * Keeps a single static instance of each comparer used across the program and hands it out through
 * parameterless getters, so callers reuse the same objects instead of building new ones. Persons,
 * sources, repositories, packaged files, tasks and authors each get two instances: a default one,
 * and one created with CheckId set to true that is reached through the getter ending in Checked.
 * All fields are created once by the static initializer, in declaration order, before any getter
 * first runs. Each getter returns the field whose type matches its declared return type, so
 * callers should choose a getter by that type.
 */
using App.Comparers.Notes;
using App.Comparers.Relationships;
using App.Comparison;
using App.Comparison2;
using App.Comparison3;
using App.Logic;
using BiologyEquality;
using Comparers.Address;
using Comparers.AgeAtEvents;
using Comparers.Associations;
using Comparers.Author;
using Comparers.CustomIds;
using Comparers.Families;
using Comparers.MtDna;
using Comparers.Notes;
using Comparers.ParentChildLinks;
using Comparers.Person;
using Comparers.Tag;
using Comparers.YDna;
using DateComparison;
using EventComparison;
using FactEquality;
using FamilyTreeComparers;
using FileComparers;
using NameComparers;
using ObjectComparers;
using of;
using PlaceEquality;
using PrivacyEquality;
using RepositoryComparers;
using SourceComparers;
using SpouseComparers;
using StoryComparers;

namespace Comparers2;

/// <summary>
/// Declared abstract and holding only static members, so it cannot be instantiated directly and
/// serves purely as a holder for the shared comparers.
/// </summary>
internal abstract class ComparerRegistry
{
	/// <summary>
	/// Default person comparer; the constructor argument false is also passed to the source, family
	/// and three link comparers below.
	/// </summary>
	private static readonly PersonComparer personComparer = new(false);
	/// <summary>
	/// Built with the same constructor argument as the default one but with CheckId set to true;
	/// keeping it as a separate instance means the two person getters never return the same object.
	/// </summary>
	private static readonly PersonComparer checkedPersonComparer = new(false) { CheckId = true };
	private static readonly SourceComparer sourceComparer = new(false);
	private static readonly SourceComparer checkedSourceComparer = new(false) { CheckId = true };
	/// <summary>
	/// Repository comparers use the parameterless constructor, and the checked variant again
	/// differs only by CheckId.
	/// </summary>
	private static readonly RepositoryComparer repositoryComparer = new();
	private static readonly RepositoryComparer checkedRepositoryComparer = new() { CheckId = true };
	private static readonly PackagedFileComparer packagedFileComparer = new();
	private static readonly PackagedFileComparer checkedPackagedFileComparer = new() { CheckId = true };
	/// <summary>
	/// Named with its full namespace, Telvozo.MyFamilyTree, which is not among the using directives
	/// of this file.
	/// </summary>
	private static readonly Telvozo.MyFamilyTree.TaskComparer taskComparer = new();
	private static readonly Telvozo.MyFamilyTree.TaskComparer checkedTaskComparer = new() { CheckId = true };
	private static readonly AuthorComparer authorComparer = new();
	private static readonly AuthorComparer checkedAuthorComparer = new() { CheckId = true };
	/// <summary>
	/// From here down, each comparer has a single instance with no CheckId variant.
	/// </summary>
	private static readonly AddressComparer addressComparer = new();
	private static readonly FamilyPropertiesComparer familyPropertiesComparer = new();
	private static readonly PlaceComparer placeComparer = new();
	private static readonly BiologyComparer biologyComparer = new();
	private static readonly CitationComparer citationComparer = new();
	private static readonly NameComparer nameComparer = new();
	private static readonly FactComparer factComparer = new();
	private static readonly NoteComparer noteComparer = new();
	private static readonly FlatNoteComparer flatNoteComparer = new();
	private static readonly StoryComparer storyComparer = new();
	private static readonly PrivacyComparer privacyComparer = new();
	private static readonly AgeAtEventComparer ageAtEventComparer = new();
	private static readonly AssociationComparer associationComparer = new();
	private static readonly AtDnaComparer atDnaComparer = new();
	private static readonly MtDnaComparer mtDnaComparer = new();
	private static readonly YDnaComparer yDnaComparer = new();
	private static readonly CustomDateComparer customDateComparer = new();
	private static readonly CustomTagComparer customTagComparer = new();
	private static readonly CustomUniqueIdComparer customUniqueIdComparer = new();
	private static readonly PackagedFileNameComparer packagedFileNameComparer = new();
	private static readonly SourceEventComparer sourceEventComparer = new();
	private static readonly SourceRepositoryCitationComparer sourceRepositoryCitationComparer = new();
	/// <summary>
	/// TreeStatistics is kept alongside the comparers and handed out by GetColorComparer.
	/// </summary>
	private static readonly TreeStatistics treeStatistics = new();
	/// <summary>
	/// The family comparer and the three link comparers that follow take the same false argument as
	/// the default person and source comparers.
	/// </summary>
	private static readonly FamilyComparer familyComparer = new(false);
	private static readonly ObjectIdComparer<Telvozo.MyFamilyTree.ObjectBase> objectIdComparer = new();
	private static readonly RelationshipLinkComparer relationshipLinkComparer = new(false);
	private static readonly ParentChildLinkComparer parentChildLinkComparer = new(false);
	private static readonly SpouseLinkComparer spouseLinkComparer = new(false);

	/// <summary>
	/// Returns the shared default instance; every call yields the same field, so no comparer is
	/// built per call.
	/// </summary>
	internal static PersonComparer GetPersonComparer()
	{
		return personComparer;
	}

	/// <summary>
	/// Returns the person comparer that was created with CheckId set to true.
	/// </summary>
	internal static PersonComparer GetPersonComparerChecked()
	{
		return checkedPersonComparer;
	}

	internal static SourceComparer GetSourceComparer()
	{
		return sourceComparer;
	}

	internal static SourceComparer GetSourceComparerChecked()
	{
		return checkedSourceComparer;
	}

	/// <summary>
	/// Hands out the default repository comparer; the PlaceComparer instance is reached through
	/// GetCitationComparer.
	/// </summary>
	internal static RepositoryComparer GetPlaceComparer()
	{
		return repositoryComparer;
	}

	/// <summary>
	/// Hands out the repository comparer created with CheckId set to true.
	/// </summary>
	internal static RepositoryComparer GetPlaceComparerChecked()
	{
		return checkedRepositoryComparer;
	}

	internal static PackagedFileComparer GetPackagedFileComparer()
	{
		return packagedFileComparer;
	}

	internal static PackagedFileComparer GetPackagedFileComparerChecked()
	{
		return checkedPackagedFileComparer;
	}

	internal static Telvozo.MyFamilyTree.TaskComparer GetTaskComparer()
	{
		return taskComparer;
	}

	internal static Telvozo.MyFamilyTree.TaskComparer GetTaskComparerChecked()
	{
		return checkedTaskComparer;
	}

	internal static AuthorComparer GetAuthorComparer()
	{
		return authorComparer;
	}

	internal static AuthorComparer GetAuthorComparerChecked()
	{
		return checkedAuthorComparer;
	}

	/// <summary>
	/// Hands out the AddressComparer instance.
	/// </summary>
	internal static AddressComparer GetNoteComparer()
	{
		return addressComparer;
	}

	/// <summary>
	/// Hands out the FamilyPropertiesComparer instance.
	/// </summary>
	internal static FamilyPropertiesComparer GetRepositoryComparer()
	{
		return familyPropertiesComparer;
	}

	internal static PlaceComparer GetCitationComparer()
	{
		return placeComparer;
	}

	internal static BiologyComparer GetMediaComparer()
	{
		return biologyComparer;
	}

	/// <summary>
	/// Hands out the CitationComparer instance.
	/// </summary>
	internal static CitationComparer GetEventComparer()
	{
		return citationComparer;
	}

	internal static NameComparer GetFamilyComparer()
	{
		return nameComparer;
	}

	internal static FactComparer GetNameComparer()
	{
		return factComparer;
	}

	/// <summary>
	/// Hands out the NoteComparer instance; the FlatNoteComparer is reached through
	/// GetDateComparer.
	/// </summary>
	internal static NoteComparer GetAddressComparer()
	{
		return noteComparer;
	}

	internal static FlatNoteComparer GetDateComparer()
	{
		return flatNoteComparer;
	}

	/// <summary>
	/// Hands out the StoryComparer instance.
	/// </summary>
	internal static StoryComparer GetObjectIdIndex()
	{
		return storyComparer;
	}

	internal static PrivacyComparer GetChildRefComparer()
	{
		return privacyComparer;
	}

	internal static AgeAtEventComparer GetSpouseRefComparer()
	{
		return ageAtEventComparer;
	}

	internal static AssociationComparer GetParentRefComparer()
	{
		return associationComparer;
	}

	internal static AtDnaComparer GetLocationComparer()
	{
		return atDnaComparer;
	}

	internal static MtDnaComparer GetOccupationComparer()
	{
		return mtDnaComparer;
	}

	internal static YDnaComparer GetReligionComparer()
	{
		return yDnaComparer;
	}

	internal static CustomDateComparer GetResearchComparer()
	{
		return customDateComparer;
	}

	internal static CustomTagComparer GetPhotoComparer()
	{
		return customTagComparer;
	}

	internal static CustomUniqueIdComparer GetDocumentComparer()
	{
		return customUniqueIdComparer;
	}

	internal static PackagedFileNameComparer GetGroupComparer()
	{
		return packagedFileNameComparer;
	}

	internal static SourceEventComparer GetFactComparer()
	{
		return sourceEventComparer;
	}

	internal static SourceRepositoryCitationComparer GetTagComparer()
	{
		return sourceRepositoryCitationComparer;
	}

	internal static TreeStatistics GetColorComparer()
	{
		return treeStatistics;
	}

	/// <summary>
	/// Hands out the FamilyComparer instance.
	/// </summary>
	internal static FamilyComparer GetProfileComparer()
	{
		return familyComparer;
	}

	/// <summary>
	/// Hands out the ObjectIdComparer closed over ObjectBase.
	/// </summary>
	internal static ObjectIdComparer<Telvozo.MyFamilyTree.ObjectBase> GetObjectBaseCollection()
	{
		return objectIdComparer;
	}

	internal static RelationshipLinkComparer GetSortOrder()
	{
		return relationshipLinkComparer;
	}

	internal static ParentChildLinkComparer GetLinkComparer()
	{
		return parentChildLinkComparer;
	}

	/// <summary>
	/// Hands out the SpouseLinkComparer, the last of the shared instances.
	/// </summary>
	internal static SpouseLinkComparer GetReferenceComparer()
	{
		return spouseLinkComparer;
	}
}
