/*
 * Decides whether two YDNA records match and computes a hash from the same members. Equals checks
 * the Id, then Name, Description and Haplogroup as text, then the STR, SNP and note collections
 * through three collection comparers built in the constructor, and returns false at the first
 * mismatch. GetHashCode starts from FnvHashFolding.Offset, mixes in the Id, then folds the same
 * members in the same order. The static helpers take an untyped object and cast it to read a
 * single member.
 */
using Telvozo.MyFamilyTree;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Classes
{
	internal partial class YDNAEqualityComparer : ObjectBaseComparer<YDNA>
	{
		/// <summary>
		/// Compares STRs collections with a YDNASTREqualityComparer as element comparer; like the
		/// other two comparer fields it is assigned only in the constructor and reused for every
		/// call.
		/// </summary>
		private ObjectCollectionComparer<YDNASTR> _ConfigParam;
		/// <summary>
		/// Compares SNPs collections using the YDNASNPEqualityComparer defined alongside this
		/// class.
		/// </summary>
		private ObjectCollectionComparer<YDNASNP> m_BaseParam;
		/// <summary>
		/// Compares the inner note lists pulled out of each record's NoteCollection.
		/// </summary>
		private ObjectCollectionComparer<Note> _RefParam;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Equals(YDNA config, YDNA b)
		{
			// A null on either side gives false, so two nulls are also unequal; the remaining
			// checks run only for two non-null records.
			if (config == null) return false;
			if (b == null) return false;
			if (!IsIdEqual(config, b)) return false;
			// Name, Description and Haplogroup are read through the cast helpers and compared with
			// TextExtensions.AreEqual, passing false as its third argument.
			if (!MyFamilyTree.Messages.TextExtensions.AreEqual(CheckSupportedRole(config), CheckSupportedRole(b), false)) return false;
			if (!MyFamilyTree.Messages.TextExtensions.AreEqual(RateSupportedRole(config), RateSupportedRole(b), false)) return false;
			if (!MyFamilyTree.Messages.TextExtensions.AreEqual(InstantiateSupportedRole(config), InstantiateSupportedRole(b), false)) return false;
			if (!_ConfigParam.Equals(config.STRs, b.STRs)) return false;
			if (!m_BaseParam.Equals(config.SNPs, b.SNPs)) return false;
			// Notes comes back as object and is cast to NoteCollection to reach its inner Notes; a
			// value of another type makes the cast throw.
			return _RefParam.Equals(((NoteCollection)ForgotSupportedRole(config)).Notes, ((NoteCollection)ForgotSupportedRole(b)).Notes);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetHashCode(YDNA def)
		{
			// def must not be null, because the helpers cast and dereference it. A null Name and
			// an empty Name both give a = 0.
			int a = CalculateSupportedRole(CheckSupportedRole(def)) ? 0 : CheckSupportedRole(def).GetHashCode();
			int b = CalculateSupportedRole(RateSupportedRole(def)) ? 0 : RateSupportedRole(def).GetHashCode();
			int c = CalculateSupportedRole(InstantiateSupportedRole(def)) ? 0 : InstantiateSupportedRole(def).GetHashCode();
			// The seed is FnvHashFolding.Offset; GetIdHashCode then updates it in place with the
			// Id before any member is folded in.
			int d = InvokeSupportedRole();
			GetIdHashCode(def, ref d);
			// The fold order is fixed (Name, Description, Haplogroup, STRs, SNPs, notes);
			// reordering these calls changes the resulting hashes.
			Telvozo.Mocks.FnvHashFolding.FoldIn(ref d, a);
			Telvozo.Mocks.FnvHashFolding.FoldIn(ref d, b);
			Telvozo.Mocks.FnvHashFolding.FoldIn(ref d, c);
			Telvozo.Mocks.FnvHashFolding.FoldIn(ref d, _ConfigParam.GetHashCode(def.STRs));
			Telvozo.Mocks.FnvHashFolding.FoldIn(ref d, m_BaseParam.GetHashCode(def.SNPs));
			Telvozo.Mocks.FnvHashFolding.FoldIn(ref d, _RefParam.GetHashCode(((NoteCollection)ForgotSupportedRole(def)).Notes));
			return d;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public YDNAEqualityComparer()
		{
			CountSupportedRole();
			_ConfigParam = new ObjectCollectionComparer<YDNASTR> { Comparer = new Telvozo.Mocks.YDNASTREqualityComparer() };
			m_BaseParam = new ObjectCollectionComparer<YDNASNP> { Comparer = new MyFamilyTree.Exceptions.YDNASNPEqualityComparer() };
			_RefParam = new ObjectCollectionComparer<Note> { Comparer = new Telvozo.Listeners.ServicePrototype() };
			RegisterSupportedRole(this);
		}

		internal static void RegisterSupportedRole(object instance)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CheckSupportedRole(object a)
		{
			// The argument must be a DNATest: another type throws InvalidCastException, and null
			// throws NullReferenceException.
			return ((DNATest)a).Name;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object RateSupportedRole(object a)
		{
			return ((DNATest)a).Description;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InstantiateSupportedRole(object a)
		{
			return ((YDNA)a).Haplogroup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ForgotSupportedRole(object a)
		{
			return ((ObjectBaseWithNote)a).Notes;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool LoginSupportedRole()
		{
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool WriteSupportedRole()
		{
			return false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool CalculateSupportedRole(object a)
		{
			// The argument must be null or a string. Null and empty both return true, which
			// GetHashCode turns into a 0 contribution.
			return string.IsNullOrEmpty((string)a);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int InvokeSupportedRole()
		{
			return Telvozo.Mocks.FnvHashFolding.Offset;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CountSupportedRole()
		{
			Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
		}
	}
}
