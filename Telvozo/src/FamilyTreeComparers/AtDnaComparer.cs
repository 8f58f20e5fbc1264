/*
 * Decides whether two AtDNA objects are equal member by member, and builds a matching hash. Equals
 * and GetHashCode walk the same members in the same order. Name and Description use ordinal string
 * comparison, and the STR, SNP and note collections use shared comparers from ComparerRegistry.
 */
using App.Comparers;
using App.Hashing;

namespace FamilyTreeComparers;

/// <summary>Compares <see cref="Telvozo.MyFamilyTree.AtDNA"/> objects to determine their member equality.</summary>
internal class AtDnaComparer : Telvozo.MyFamilyTree.ObjectBaseComparer<Telvozo.MyFamilyTree.AtDNA>
{
	public override bool Equals(Telvozo.MyFamilyTree.AtDNA a, Telvozo.MyFamilyTree.AtDNA b)
	{
		// A null on either side gives false, including when both are null.
		if (a is null)
		{
			return false;
		}

		if (b is null)
		{
			return false;
		}

		Telvozo.MyFamilyTree.OrdinalStringComparer comparer = GetStringComparer();

		// The && chain stops at the first difference, with the Id check first.
		return IsIdEqual(a, b)
			&& comparer.Equals(a.Name, b.Name)
			&& comparer.Equals(a.Description, b.Description)
			&& ComparerRegistry.GetAtDnaStrComparer().Equals(a.STRs, b.STRs)
			&& ComparerRegistry.GetAtDnaSnpComparer().Equals(a.SNPs, b.SNPs)
			&& ComparerRegistry.GetNoteComparer().Equals(a.Notes.Notes, b.Notes.Notes);
	}

	public override int GetHashCode(Telvozo.MyFamilyTree.AtDNA a)
	{
		// Starts from the Id hash and folds in each member's hash with Fnv1aHasher.Combine, using
		// the same comparers as Equals.
		int result = GetIdHashCode(a);
		Fnv1aHasher.Combine(ref result, GetStringComparer().GetHashCode(a.Name));
		Fnv1aHasher.Combine(ref result, GetStringComparer().GetHashCode(a.Description));
		Fnv1aHasher.Combine(ref result, ComparerRegistry.GetAtDnaStrComparer().GetHashCode(a.STRs));
		Fnv1aHasher.Combine(ref result, ComparerRegistry.GetAtDnaSnpComparer().GetHashCode(a.SNPs));
		Fnv1aHasher.Combine(ref result, ComparerRegistry.GetNoteComparer().GetHashCode(a.Notes.Notes));
		return result;
	}

	internal static Telvozo.MyFamilyTree.OrdinalStringComparer GetStringComparer()
	{
		// Casts the shared ordinal comparer to its concrete type, which both Equals and
		// GetHashCode use for Name and Description.
		return (Telvozo.MyFamilyTree.OrdinalStringComparer)Telvozo.MyFamilyTree.StringComparers.GetOrdinal();
	}
}
