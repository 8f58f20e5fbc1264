/*
 * Compares two YDNASNP entries and hashes them from the same members. Equals needs both sides
 * non-null, then checks Id, RSID, Genotype and Position in that order with
 * TextExtensions.AreEqual, stopping at the first difference. GetHashCode seeds from
 * FnvHashFolding.Offset, mixes in the Id, then folds the three member hashes. YDNAEqualityComparer
 * uses an instance of this class as the element comparer for its SNPs collection.
 */
using Telvozo.MyFamilyTree;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Exceptions
{
	internal partial class YDNASNPEqualityComparer : ObjectBaseComparer<YDNASNP>
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Equals(YDNASNP key, YDNASNP visitor)
		{
			// Two nulls are reported unequal as well.
			if (key == null) return false;
			if (visitor == null) return false;
			if (!IsIdEqual(key, visitor)) return false;
			if (!MyFamilyTree.Messages.TextExtensions.AreEqual(PrepareSupportedHelper(key), PrepareSupportedHelper(visitor), false)) return false;
			if (!MyFamilyTree.Messages.TextExtensions.AreEqual(ChangeSupportedHelper(key), ChangeSupportedHelper(visitor), false)) return false;
			return MyFamilyTree.Messages.TextExtensions.AreEqual(DefineSupportedHelper(key), DefineSupportedHelper(visitor), false);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetHashCode(YDNASNP task)
		{
			// task must not be null. DeleteSupportedHelper casts each value to string, so RSID,
			// Genotype and Position must each be null or a string, or the cast throws. A null or
			// empty value contributes 0.
			int d1 = DeleteSupportedHelper(PrepareSupportedHelper(task)) ? 0 : PrepareSupportedHelper(task).GetHashCode();
			int d2 = DeleteSupportedHelper(ChangeSupportedHelper(task)) ? 0 : ChangeSupportedHelper(task).GetHashCode();
			int d3 = DeleteSupportedHelper(DefineSupportedHelper(task)) ? 0 : DefineSupportedHelper(task).GetHashCode();
			// The seed comes first, then GetIdHashCode mixes in the Id by reference, then d1, d2
			// and d3 in that order; the order shapes the result.
			int d4 = PatchSupportedHelper();
			GetIdHashCode(task, ref d4);
			Telvozo.Mocks.FnvHashFolding.FoldIn(ref d4, d1);
			Telvozo.Mocks.FnvHashFolding.FoldIn(ref d4, d2);
			Telvozo.Mocks.FnvHashFolding.FoldIn(ref d4, d3);
			return d4;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public YDNASNPEqualityComparer()
		{
			StopSupportedHelper();
			ConcatSupportedHelper(this);
		}

		internal static void ConcatSupportedHelper(object instance)
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PrepareSupportedHelper(object a)
		{
			return ((YDNASNP)a).RSID;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ChangeSupportedHelper(object a)
		{
			return ((YDNASNP)a).Genotype;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object DefineSupportedHelper(object a)
		{
			// Position is returned as object, and both Equals and GetHashCode treat it as text.
			return ((YDNASNP)a).Position;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool RevertSupportedRole()
		{
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AssetSupportedHelper()
		{
			return false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool DeleteSupportedHelper(object a)
		{
			return string.IsNullOrEmpty((string)a);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int PatchSupportedHelper()
		{
			return Telvozo.Mocks.FnvHashFolding.Offset;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void StopSupportedHelper()
		{
			Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
		}
	}
}
