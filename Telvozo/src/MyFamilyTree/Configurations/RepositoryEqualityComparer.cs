/*
 * Decides whether two Repository objects hold the same data and builds a matching hash from their
 * id, title, note collection and full address. Equals and GetHashCode read these values through
 * small static accessors, and the notes and the address go to two comparers that the constructor
 * creates, so both fields must be set before either method runs.
 */
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using Telvozo.Mocks;
using Telvozo.States;
using Telvozo.Stubs;
using MyFamilyTree.Messages;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Configurations
{
    internal partial class RepositoryEqualityComparer : ObjectBaseComparer<Repository>
    {
        /// <summary>
        /// Compares the Notes lists of the two repositories' note collections, using the
        /// ServicePrototype element comparer assigned in the constructor.
        /// </summary>
        ObjectCollectionComparer<Note> _DecoratorInvocation;

        /// <summary>
        /// Stored as object but cast to ObjectBaseComparer&lt;Address&gt; on every use, so whatever
        /// is assigned here must derive from that type or Equals and GetHashCode throw
        /// InvalidCastException.
        /// </summary>
        private object definitionInvocation;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(Repository spec, Repository vis)
        {
            // If either argument is null, even when both are, the result is false. The && chain
            // stops at the first mismatch, so two repositories with the same id and title but
            // different notes return false before the address comparer is called.
            if (spec != null &&
                vis != null &&
                IsIdEqual(spec, vis) &&
                TextExtensions.AreEqual(IncludeSupportedException(spec), IncludeSupportedException(vis), false) &&
                _DecoratorInvocation.Equals(((NoteCollection)QuerySupportedException(spec)).Notes, ((NoteCollection)QuerySupportedException(vis)).Notes) &&
                ((ObjectBaseComparer<Address>)definitionInvocation).Equals((Address)ConnectSupportedException(spec), (Address)ConnectSupportedException(vis)))
            {
                return true;
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode(Repository first)
        {
            int notesHash;

            // A null or empty title adds 0, so GetHashCode is never called on a null title; first
            // itself must not be null, because reading Title would throw.
            if (TestSupportedException(IncludeSupportedException(first)))
                notesHash = 0;
            else
                notesHash = IncludeSupportedException(first).GetHashCode();

            var a = notesHash;
            var b = DisableSupportedException();

            // The hash starts at FnvHashFolding.Offset, then the id, title, address and notes are
            // folded in. Equal repositories give equal values at each step.
            GetIdHashCode(first, ref b);
            FnvHashFolding.FoldIn(ref b, a);
            FnvHashFolding.FoldIn(ref b, ((ObjectBaseComparer<Address>)definitionInvocation).GetHashCode((Address)ConnectSupportedException(first)));
            FnvHashFolding.FoldIn(ref b, _DecoratorInvocation.GetHashCode(((NoteCollection)QuerySupportedException(first)).Notes));

            return b;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RepositoryEqualityComparer()
		{
			CollectSupportedException();
			definitionInvocation = new ThreadInvocation();
			_DecoratorInvocation = new ObjectCollectionComparer<Note>() { Comparer = new ServicePrototype() };
			FlushSupportedException(this);
		}

		internal static void FlushSupportedException(object instance)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object IncludeSupportedException(object a)
		{
			return ((Repository)a).Title;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object QuerySupportedException(object a)
		{
			return ((ObjectBaseWithNote)a).Notes;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConnectSupportedException(object a)
		{
			return ((Repository)a).FullAddress;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool TestSupportedException(object a)
		{
			return string.IsNullOrEmpty((string)a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int DisableSupportedException()
		{
			return FnvHashFolding.Offset;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CollectSupportedException()
		{
			ContextPublisherStub.VerifyFailureUtils();
		}
	}
}
