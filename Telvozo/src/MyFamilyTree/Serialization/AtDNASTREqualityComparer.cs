/*
 * Compares two AtDNASTR entries by Id, Marker and Repeats, and hashes the same members. Equals
 * rejects a null on either side, then checks the Id and the two members in order with
 * TextExtensions.AreEqual, stopping at the first mismatch. GetHashCode starts from
 * FnvHashFolding.Offset, lets GetIdHashCode mix in the Id, and folds the Marker and Repeats
 * hashes, with null or empty values counting as 0.
 */
using Telvozo.MyFamilyTree;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Serialization
{
	internal partial class AtDNASTREqualityComparer : ObjectBaseComparer<AtDNASTR>
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Equals(AtDNASTR i, AtDNASTR cfg)
		{
			// Either argument being null gives false, including two nulls.
			if (i == null) return false;
			if (cfg == null) return false;
			if (!IsIdEqual(i, cfg)) return false;
			if (!MyFamilyTree.Messages.TextExtensions.AreEqual(CallSupportedHelper(i), CallSupportedHelper(cfg), false)) return false;
			return MyFamilyTree.Messages.TextExtensions.AreEqual(CreateSupportedHelper(i), CreateSupportedHelper(cfg), false);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetHashCode(AtDNASTR res)
		{
			// res must not be null. Marker and Repeats are cast to string inside
			// InterruptSupportedHelper, so each must be null or a string. For example, a null
			// Marker with Repeats set gives f1 = 0 and f2 = Repeats.GetHashCode().
			int f1 = InterruptSupportedHelper(CallSupportedHelper(res)) ? 0 : CallSupportedHelper(res).GetHashCode();
			int f2 = InterruptSupportedHelper(CreateSupportedHelper(res)) ? 0 : CreateSupportedHelper(res).GetHashCode();
			int f4 = PublishSupportedHelper();
			// GetIdHashCode updates f4 in place. f1 is folded before f2, and swapping them changes
			// the final value.
			GetIdHashCode(res, ref f4);
			Telvozo.Mocks.FnvHashFolding.FoldIn(ref f4, f1);
			Telvozo.Mocks.FnvHashFolding.FoldIn(ref f4, f2);
			return f4;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AtDNASTREqualityComparer()
		{
			AddSupportedHelper();
			InsertSupportedHelper(this);
		}

		internal static void InsertSupportedHelper(object instance)
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallSupportedHelper(object a)
		{
			return ((AtDNASTR)a).Marker;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateSupportedHelper(object a)
		{
			return ((AtDNASTR)a).Repeats;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool PostSupportedHelper()
		{
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool CompareSupportedHelper()
		{
			return false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool InterruptSupportedHelper(object a)
		{
			return string.IsNullOrEmpty((string)a);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int PublishSupportedHelper()
		{
			return Telvozo.Mocks.FnvHashFolding.Offset;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddSupportedHelper()
		{
			Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
		}
	}
}
