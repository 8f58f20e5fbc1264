/*
 * Defines equality rules for genealogy records. One comparer matches citations by source, page,
 * text, date summary, event, notes and multimedia. Another matches names by five text parts, and a
 * matcher tests whether two dates fall in one year. Each comparer's Equals checks fields in turn
 * and returns at the first mismatch. GetHashCode folds hashes of the same fields into one value,
 * as IEqualityComparer requires for hashed collections. The citation comparer builds its two
 * collection comparers once in its constructor and reuses them across calls.
 */
namespace MyFamilyTree.Serialization
{
    using Telvozo.Listeners;
    using Telvozo.Mocks;
    using Telvozo.MyFamilyTree;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    internal partial class CitationEditEqualityComparer : IEqualityComparer<Citation>
    {
        /// <summary>
        /// Holds the StringCollectionComparer made in the constructor; GetHashCode casts it back to
        /// that type to hash the multimedia list.
        /// </summary>
        private object m_ClassPrototype;
        /// <summary>
        /// Compares and hashes note lists, with a ServicePrototype set as its Comparer; both Equals
        /// and GetHashCode use it.
        /// </summary>
        private ObjectCollectionComparer<Note> _ResolverPrototype;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(Citation item, Citation reg)
        {
            // A null on either side makes the pair unequal before any field is read.
            if (item == null || reg == null)
                return false;
            // As a multiset comparison, order is ignored but repeat counts matter, so [a, b, a]
            // matches [a, a, b] but not [a, b].
            if (!global::MyFamilyTree.Licensing.EnumerableExtensions.MultisetEquals<string>(item.Multimedia, reg.Multimedia))
                return false;
            if (!Messages.TextExtensions.AreEqual(item.Source, reg.Source, false))
                return false;
            if (!Messages.TextExtensions.AreEqual(item.Page, reg.Page, false))
                return false;
            if (!Messages.TextExtensions.AreEqual(item.Text, reg.Text, false))
                return false;
            // Both Notes values must be NoteCollection instances, or the cast throws
            // InvalidCastException.
            if (!_ResolverPrototype.Equals(((NoteCollection)item.Notes).Notes, ((NoteCollection)reg.Notes).Notes))
                return false;
            // Dates match through their text summaries rather than their underlying values.
            if (!Messages.TextExtensions.AreEqual(item.Date.TextSummary, reg.Date.TextSummary, false))
                return false;
            // Event is reached only after every other field has matched.
            return item.Event == reg.Event;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetHashCode(Citation reference)
        {
            // Null and empty strings both contribute 0, so a Source of null and a Source of ""
            // hash alike.
            int sourceHash = string.IsNullOrEmpty(reference.Source) ? 0 : reference.Source.GetHashCode();
            int pageHash = string.IsNullOrEmpty(reference.Page) ? 0 : reference.Page.GetHashCode();
            int textHash = string.IsNullOrEmpty(reference.Text) ? 0 : reference.Text.GetHashCode();
            string dateSummary = reference.Date.TextSummary;
            int dateHash = string.IsNullOrEmpty(dateSummary) ? 0 : dateSummary.GetHashCode();

            // Starting from FnvHashFolding.Offset, each field hash is folded in turn, covering the
            // same fields Equals checks.
            int hash = FnvHashFolding.Offset;
            FnvHashFolding.FoldIn(ref hash, sourceHash);
            FnvHashFolding.FoldIn(ref hash, pageHash);
            FnvHashFolding.FoldIn(ref hash, textHash);
            FnvHashFolding.FoldIn(ref hash, dateHash);
            FnvHashFolding.FoldIn(ref hash, reference.Event.GetHashCode());
            // Carries the same NoteCollection cast requirement as Equals.
            FnvHashFolding.FoldIn(ref hash, _ResolverPrototype.GetHashCode(((NoteCollection)reference.Notes).Notes));
            FnvHashFolding.FoldIn(ref hash, ((StringCollectionComparer)m_ClassPrototype).GetHashCode(reference.Multimedia));
            return hash;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CitationEditEqualityComparer()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            // Both comparers must be set here, since Equals and GetHashCode use them without null
            // checks.
            m_ClassPrototype = new StringCollectionComparer();
            this._ResolverPrototype = new ObjectCollectionComparer<Note>()
            {
                Comparer = new ServicePrototype()
            };
            ForgotSupportedMerchant(this);
        }

        internal static void ForgotSupportedMerchant(object instance)
        {
        }
    }
}
namespace Telvozo.Records
{
    using Telvozo.MyFamilyTree;
    using Telvozo.Watchers;
    using System.Runtime.CompilerServices;

    internal partial class SameYearDateMatcher
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsSameYear(CustomDate param, CustomDate visitor)
        {
            // Each date is swapped for its DisplayDate cast to CustomDate, so both arguments must
            // be non-null and their DisplayDate values must be CustomDate.
            CustomDate firstDisplay = (CustomDate)param.DisplayDate;
            CustomDate secondDisplay = (CustomDate)visitor.DisplayDate;
            double? firstValue = firstDisplay.FirstDate;
            double? secondValue = secondDisplay.FirstDate;
            // If either display date lacks a FirstDate the years cannot be compared, so the result
            // is false.
            if (!firstValue.HasValue || !secondValue.HasValue)
                return false;
            // Only the years from CalendarDateHelpers.YearAD are compared, so any two dates within
            // one year match.
            return CalendarDateHelpers.YearAD(firstValue.Value) == CalendarDateHelpers.YearAD(secondValue.Value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SameYearDateMatcher()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            DeleteSupportedStatus(this);
        }

        internal static void DeleteSupportedStatus(object instance)
        {
        }
    }
}
namespace MyFamilyTree.Filter
{
    using Telvozo.Mocks;
    using Telvozo.MyFamilyTree;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    internal partial class NamePartsEqualityComparer : IEqualityComparer<Name>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(Name i, Name connection)
        {
            // A null on either side makes the pair unequal.
            if (i == null || connection == null)
                return false;
            // All five parts must match under TextExtensions.AreEqual, and the first mismatch ends
            // the check.
            if (!Messages.TextExtensions.AreEqual(i.Names, connection.Names, false))
                return false;
            if (!Messages.TextExtensions.AreEqual(i.Prefix, connection.Prefix, false))
                return false;
            if (!Messages.TextExtensions.AreEqual(i.Suffix, connection.Suffix, false))
                return false;
            if (!Messages.TextExtensions.AreEqual(i.Surname, connection.Surname, false))
                return false;
            if (!Messages.TextExtensions.AreEqual(i.SurnamePrefix, connection.SurnamePrefix, false))
                return false;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetHashCode(Name first)
        {
            // Each part hashes to 0 when null or empty, as in the citation comparer.
            int namesHash = string.IsNullOrEmpty(first.Names) ? 0 : first.Names.GetHashCode();
            int prefixHash = string.IsNullOrEmpty(first.Prefix) ? 0 : first.Prefix.GetHashCode();
            int suffixHash = string.IsNullOrEmpty(first.Suffix) ? 0 : first.Suffix.GetHashCode();
            int surnameHash = string.IsNullOrEmpty(first.Surname) ? 0 : first.Surname.GetHashCode();
            int surnamePrefixHash = string.IsNullOrEmpty(first.SurnamePrefix) ? 0 : first.SurnamePrefix.GetHashCode();

            // The five part hashes are folded in the order Equals checks them.
            int hash = FnvHashFolding.Offset;
            FnvHashFolding.FoldIn(ref hash, namesHash);
            FnvHashFolding.FoldIn(ref hash, prefixHash);
            FnvHashFolding.FoldIn(ref hash, suffixHash);
            FnvHashFolding.FoldIn(ref hash, surnameHash);
            FnvHashFolding.FoldIn(ref hash, surnamePrefixHash);
            return hash;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NamePartsEqualityComparer()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            InsertSupportedStatus(this);
        }

        internal static void InsertSupportedStatus(object instance)
        {
        }
    }
}
