/*
 * Matches two YDNASTR entries on Id, Marker and Repeats and hashes them from those same members.
 * YDNAEqualityComparer uses an instance of this class as the element comparer for its STRs
 * collection. Equals returns false when either side is null and otherwise stops at the first
 * member that differs. GetHashCode begins from FnvHashFolding.Offset, mixes in the Id through
 * GetIdHashCode, then folds Marker and Repeats, with each null or empty value counting as 0.
 */
using MyFamilyTree.Classes;
using MyFamilyTree.Serialization;
using MyFamilyTree.Exceptions;
using MyFamilyTree.Messages;
using Telvozo.MyFamilyTree;
using System.Runtime.CompilerServices;

namespace Telvozo.Mocks
{
	internal partial class YDNASTREqualityComparer : ObjectBaseComparer<YDNASTR>
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Equals(YDNASTR config, YDNASTR cfg)
		{
			// No null passes, so Equals(null, null) is also false.
			if (config == null) return false;
			if (cfg == null) return false;
			if (!IsIdEqual(config, cfg)) return false;
			// The global:: prefix is needed because inside Telvozo.Mocks the bare name
			// MyFamilyTree would resolve to the Telvozo.MyFamilyTree namespace first.
			if (!global::MyFamilyTree.Messages.TextExtensions.AreEqual(CancelSupportedHelper(config), CancelSupportedHelper(cfg), false)) return false;
			return global::MyFamilyTree.Messages.TextExtensions.AreEqual(CloneSupportedHelper(config), CloneSupportedHelper(cfg), false);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetHashCode(YDNASTR setup)
		{
			// setup must not be null. Marker and Repeats are cast to string, so a value of any
			// other type throws.
			int d1 = EnableSupportedHelper(CancelSupportedHelper(setup)) ? 0 : CancelSupportedHelper(setup).GetHashCode();
			int d2 = EnableSupportedHelper(CloneSupportedHelper(setup)) ? 0 : CloneSupportedHelper(setup).GetHashCode();
			// The order is seed, then Id, then d1 and d2; swapping the folds changes the hash.
			int u7903s5f1 = RestartSupportedHelper();
			GetIdHashCode(setup, ref u7903s5f1);
			FnvHashFolding.FoldIn(ref u7903s5f1, d1);
			FnvHashFolding.FoldIn(ref u7903s5f1, d2);
			return u7903s5f1;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public YDNASTREqualityComparer()
		{
			AwakeSupportedHelper();
			MoveSupportedHelper(this);
		}

		internal static void MoveSupportedHelper(object instance)
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CancelSupportedHelper(object a)
		{
			// The argument must be a YDNASTR. The value is returned as object so the string
			// helpers can take it.
			return ((YDNASTR)a).Marker;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CloneSupportedHelper(object a)
		{
			return ((YDNASTR)a).Repeats;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool CalcSupportedHelper()
		{
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool OrderSupportedHelper()
		{
			return false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool EnableSupportedHelper(object a)
		{
			return string.IsNullOrEmpty((string)a);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int RestartSupportedHelper()
		{
			return FnvHashFolding.Offset;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AwakeSupportedHelper()
		{
			Stubs.ContextPublisherStub.VerifyFailureUtils();
		}
	}
}
