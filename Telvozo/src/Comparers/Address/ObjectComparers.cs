/*
 * Field-by-field equality and hash comparers for address, person and author records, each deriving
 * from ObjectBaseComparer. Equals rejects either null argument, checks identity through the base
 * IsIdEqual, then compares fields with StringComparers.GetOrdinal, registry comparers or plain
 * value tests, stopping at the first difference. GetHashCode seeds from the base GetIdHashCode and
 * folds in, through Fnv1aHasher.Combine, a hash of every field Equals compares, using the same
 * comparer for each, so records Equals accepts hash alike as long as those comparers agree with
 * their own equality.
 */
using System;

namespace Comparers.Address
{
	using App.Hashing;
	using Telvozo.MyFamilyTree;

	/// <summary>
	/// Matches addresses by id and by the five text fields Details, Email, Fax, Phone and Website.
	/// </summary>
	internal class AddressComparer : ObjectBaseComparer<Address>
	{
		/// <summary>
		/// A null on either side, including both, yields false; otherwise the first differing field
		/// ends the check.
		/// </summary>
		public override bool Equals(Address a, Address b)
		{
			if (a == null)
				return false;
			if (b == null)
				return false;
			if (!IsIdEqual(a, b))
				return false;
			// The order of these text checks only affects how soon a mismatch returns, not the
			// result.
			if (!StringComparers.GetOrdinal().Equals(a.Details, b.Details))
				return false;
			if (!StringComparers.GetOrdinal().Equals(a.Email, b.Email))
				return false;
			if (!StringComparers.GetOrdinal().Equals(a.Fax, b.Fax))
				return false;
			if (!StringComparers.GetOrdinal().Equals(a.Phone, b.Phone))
				return false;
			if (!StringComparers.GetOrdinal().Equals(a.Website, b.Website))
				return false;
			return true;
		}

		/// <summary>
		/// Expects a non-null address, since the field reads below have no null guard.
		/// </summary>
		public override int GetHashCode(Address a)
		{
			int hash = GetIdHashCode(a);
			// Combine takes hash by ref and updates it in place, so each of the five fields below
			// contributes to the returned value.
			Fnv1aHasher.Combine(ref hash, StringComparers.GetOrdinal().GetHashCode(a.Details));
			Fnv1aHasher.Combine(ref hash, StringComparers.GetOrdinal().GetHashCode(a.Email));
			Fnv1aHasher.Combine(ref hash, StringComparers.GetOrdinal().GetHashCode(a.Fax));
			Fnv1aHasher.Combine(ref hash, StringComparers.GetOrdinal().GetHashCode(a.Phone));
			Fnv1aHasher.Combine(ref hash, StringComparers.GetOrdinal().GetHashCode(a.Website));
			return hash;
		}
	}
}

namespace Comparers.Person
{
	using App.Comparers;
	using App.Hashing;
	using Telvozo.MyFamilyTree;

	/// <summary>
	/// Matches persons by id, nested collections, string-value lists, two flags and birth order,
	/// with checkId deciding whether nested items are matched by id-aware comparers.
	/// </summary>
	internal class PersonComparer : ObjectBaseComparer<Person>
	{
		/// <summary>
		/// One comparer per nested collection, picked once in the constructor so Equals and
		/// GetHashCode use the same instances.
		/// </summary>
		private readonly CollectionComparer<Name> NamesComparer;
		private readonly CollectionComparer<Citation> CitationsComparer;
		private readonly CollectionComparer<Fact> FactsComparer;
		private readonly CollectionComparer<SpouseRelationship> SpouseLinksComparer;
		private readonly CollectionComparer<ParentChildLink> ParentLinksComparer;
		private readonly CollectionComparer<Note> NotesComparer;
		private readonly CollectionComparer<Association> AssociationsComparer;
		private readonly CollectionComparer<FamilySpouseLink> FamilySpouseLinksComparer;
		private readonly CollectionComparer<FamilyChildLink> FamilyChildLinksComparer;

		/// <summary>
		/// checkId is kept in CheckId and also picks, for each collection, the registry's Id
		/// variant such as GetNameIdComparer or the plain one such as GetNameComparer; the default
		/// false picks the plain ones.
		/// </summary>
		public PersonComparer(bool checkId = false)
		{
			CheckId = checkId;
			NamesComparer = checkId ? ComparerRegistry.GetNameIdComparer() : ComparerRegistry.GetNameComparer();
			CitationsComparer = checkId ? ComparerRegistry.GetCitationIdComparer() : ComparerRegistry.GetCitationComparer();
			FactsComparer = checkId ? ComparerRegistry.GetFactIdComparer() : ComparerRegistry.GetFactComparer();
			// Spouse links get a fresh CollectionComparer wrapping a SpouseRelationshipComparer
			// built with the same checkId, rather than a registry comparer.
			SpouseLinksComparer = new CollectionComparer<SpouseRelationship> { Comparer = new SpouseRelationshipComparer(checkId) };
			ParentLinksComparer = checkId ? ComparerRegistry.GetParentChildLinkIdComparer() : ComparerRegistry.GetParentChildLinkComparer();
			FamilySpouseLinksComparer = checkId ? ComparerRegistry.GetFamilySpouseLinkIdComparer() : ComparerRegistry.GetFamilySpouseLinkComparer();
			FamilyChildLinksComparer = checkId ? ComparerRegistry.GetFamilyChildLinkIdComparer() : ComparerRegistry.GetFamilyChildLinkComparer();
			NotesComparer = checkId ? ComparerRegistry.GetNoteIdComparer() : ComparerRegistry.GetNoteComparer();
			AssociationsComparer = checkId ? ComparerRegistry.GetAssociationIdComparer() : ComparerRegistry.GetAssociationComparer();
		}

		/// <summary>
		/// Runs id first, then collections, then the string-value lists, flags and birth order,
		/// returning false at the first part that differs.
		/// </summary>
		public override bool Equals(Person a, Person b)
		{
			if (a == null)
				return false;
			if (b == null)
				return false;
			if (!IsIdEqual(a, b))
				return false;

			// Names, Citations and Notes are reached through wrappers, so their inner collections
			// are what get compared.
			if (!NamesComparer.Equals(a.Names.Names, b.Names.Names))
				return false;
			if (!CitationsComparer.Equals(a.Citations.Citations, b.Citations.Citations))
				return false;
			if (!FactsComparer.Equals(a.Facts, b.Facts))
				return false;
			if (!SpouseLinksComparer.Equals(a.SpouseRelationships, b.SpouseRelationships))
				return false;
			// ParentLinksComparer is also applied to ChildLinks below.
			if (!ParentLinksComparer.Equals(a.ParentLinks, b.ParentLinks))
				return false;
			if (!ParentLinksComparer.Equals(a.ChildLinks, b.ChildLinks))
				return false;
			if (!ParentLinksComparer.Equals(a.ChildLinks, b.ChildLinks))
				return false;
			if (!FamilySpouseLinksComparer.Equals(a.FamilySpouseLinks, b.FamilySpouseLinks))
				return false;
			if (!FamilyChildLinksComparer.Equals(a.FamilyChildLinks, b.FamilyChildLinks))
				return false;
			if (!NotesComparer.Equals(a.Notes.Notes, b.Notes.Notes))
				return false;
			// LastSavedNotes use the registry's GetNoteComparer whatever checkId was, while Notes
			// use NotesComparer chosen by checkId.
			if (!ComparerRegistry.GetNoteComparer().Equals(a.LastSavedNotes.Notes, b.LastSavedNotes.Notes))
				return false;
			if (!AssociationsComparer.Equals(a.Associations, b.Associations))
				return false;

			// These three fields go through comparers from Comparers2.ComparerRegistry rather than
			// ComparerRegistry.
			if (!Comparers2.ComparerRegistry.GetChildRefComparer().Equals(a.Privacy, b.Privacy))
				return false;
			if (!Comparers2.ComparerRegistry.GetMediaComparer().Equals(a.Biology, b.Biology))
				return false;
			if (!Comparers2.ComparerRegistry.GetObjectIdIndex().Equals(a.Story, b.Story))
				return false;

			// All five string-value lists share the registry's GetStringValueComparer, fetched on
			// each call.
			if (!ComparerRegistry.GetStringValueComparer().Equals(a.Multimedia, b.Multimedia))
				return false;
			if (!ComparerRegistry.GetStringValueComparer().Equals(a.Aliases, b.Aliases))
				return false;
			if (!ComparerRegistry.GetStringValueComparer().Equals(a.Authors, b.Authors))
				return false;
			if (!ComparerRegistry.GetStringValueComparer().Equals(a.AncestralInterests, b.AncestralInterests))
				return false;
			if (!ComparerRegistry.GetStringValueComparer().Equals(a.DescendantInterests, b.DescendantInterests))
				return false;

			if (a.IsEndOfTree != b.IsEndOfTree)
				return false;
			if (a.IsLiving != b.IsLiving)
				return false;

			if (a.BirthOrder != b.BirthOrder)
				return false;

			return true;
		}

		/// <summary>
		/// Folds in every part Equals checks, each with the same comparer Equals uses; the order
		/// here differs from Equals, which changes nothing about consistency.
		/// </summary>
		public override int GetHashCode(Person a)
		{
			int hash = GetIdHashCode(a);
			// Flags and birth order contribute their own GetHashCode values.
			Fnv1aHasher.Combine(ref hash, a.BirthOrder.GetHashCode());
			Fnv1aHasher.Combine(ref hash, a.IsLiving.GetHashCode());
			Fnv1aHasher.Combine(ref hash, a.IsEndOfTree.GetHashCode());

			// Collection hashes come from the same CollectionComparer instances Equals uses, so
			// checkId affects both sides alike.
			Fnv1aHasher.Combine(ref hash, SpouseLinksComparer.GetHashCode(a.SpouseRelationships));
			Fnv1aHasher.Combine(ref hash, ParentLinksComparer.GetHashCode(a.ParentLinks));
			Fnv1aHasher.Combine(ref hash, ParentLinksComparer.GetHashCode(a.ChildLinks));
			Fnv1aHasher.Combine(ref hash, FamilyChildLinksComparer.GetHashCode(a.FamilyChildLinks));
			Fnv1aHasher.Combine(ref hash, FamilySpouseLinksComparer.GetHashCode(a.FamilySpouseLinks));

			Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetStringValueComparer().GetHashCode(a.Multimedia));
			Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetStringValueComparer().GetHashCode(a.Aliases));
			Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetStringValueComparer().GetHashCode(a.Authors));
			Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetStringValueComparer().GetHashCode(a.AncestralInterests));
			Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetStringValueComparer().GetHashCode(a.DescendantInterests));

			Fnv1aHasher.Combine(ref hash, NamesComparer.GetHashCode(a.Names.Names));
			Fnv1aHasher.Combine(ref hash, CitationsComparer.GetHashCode(a.Citations.Citations));
			Fnv1aHasher.Combine(ref hash, FactsComparer.GetHashCode(a.Facts));
			Fnv1aHasher.Combine(ref hash, NotesComparer.GetHashCode(a.Notes.Notes));
			Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetNoteComparer().GetHashCode(a.LastSavedNotes.Notes));

			Fnv1aHasher.Combine(ref hash, Comparers2.ComparerRegistry.GetObjectIdIndex().GetHashCode(a.Story));
			Fnv1aHasher.Combine(ref hash, Comparers2.ComparerRegistry.GetChildRefComparer().GetHashCode(a.Privacy));
			Fnv1aHasher.Combine(ref hash, Comparers2.ComparerRegistry.GetMediaComparer().GetHashCode(a.Biology));

			Fnv1aHasher.Combine(ref hash, AssociationsComparer.GetHashCode(a.Associations));

			return hash;
		}
	}
}

namespace Comparers.Author
{
	using App.Comparers;
	using App.Hashing;
	using Telvozo.MyFamilyTree;

	/// <summary>
	/// Matches authors by id, Name, IsPrimary, the Multimedia and Languages lists, Notes,
	/// LastSavedNotes and Address.
	/// </summary>
	internal class AuthorComparer : ObjectBaseComparer<Author>
	{
		/// <summary>
		/// Either null gives false, and the first mismatch returns.
		/// </summary>
		public override bool Equals(Author a, Author b)
		{
			if (a == null)
				return false;
			if (b == null)
				return false;
			if (!IsIdEqual(a, b))
				return false;
			if (!StringComparers.GetOrdinal().Equals(a.Name, b.Name))
				return false;
			if (a.IsPrimary != b.IsPrimary)
				return false;
			if (!ComparerRegistry.GetStringValueComparer().Equals(a.Multimedia, b.Multimedia))
				return false;
			if (!ComparerRegistry.GetStringValueComparer().Equals(a.Languages, b.Languages))
				return false;
			if (!ComparerRegistry.GetNoteComparer().Equals(a.Notes.Notes, b.Notes.Notes))
				return false;
			if (!ComparerRegistry.GetNoteComparer().Equals(a.LastSavedNotes.Notes, b.LastSavedNotes.Notes))
				return false;
			// Address goes through Comparers2.ComparerRegistry.GetNoteComparer, and GetHashCode
			// makes the same call, so both sides use one comparer for it.
			if (!Comparers2.ComparerRegistry.GetNoteComparer().Equals(a.Address, b.Address))
				return false;
			return true;
		}

		/// <summary>
		/// Seeds from the id hash and folds in the same seven fields Equals compares, with Notes
		/// and LastSavedNotes both hashed through ComparerRegistry.GetNoteComparer.
		/// </summary>
		public override int GetHashCode(Author a)
		{
			int hash = GetIdHashCode(a);
			Fnv1aHasher.Combine(ref hash, StringComparers.GetOrdinal().GetHashCode(a.Name));
			Fnv1aHasher.Combine(ref hash, Comparers2.ComparerRegistry.GetNoteComparer().GetHashCode(a.Address));
			Fnv1aHasher.Combine(ref hash, a.IsPrimary.GetHashCode());
			Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetNoteComparer().GetHashCode(a.Notes.Notes));
			Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetNoteComparer().GetHashCode(a.LastSavedNotes.Notes));
			Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetStringValueComparer().GetHashCode(a.Multimedia));
			Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetStringValueComparer().GetHashCode(a.Languages));
			return hash;
		}
	}
}
