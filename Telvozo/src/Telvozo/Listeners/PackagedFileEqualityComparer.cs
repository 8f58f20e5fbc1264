/*
 * Defines full field-by-field equality for PackagedFile and a matching hash. Equals rejects nulls,
 * then checks id, file name, privacy, citations, notes and relative path. It then checks the
 * Properties fields (date taken, description, media type, place, rating and title) and returns
 * false at the first difference. GetHashCode folds the same fields into one accumulator that
 * starts from FnvHashFolding.Offset. The constructor builds the privacy, citation and note
 * comparers once and keeps them in fields that both methods use. Static helpers read each member
 * through casts from object, so every argument must be of the type its helper casts to.
 */
namespace Telvozo.Listeners
{
    using global::Telvozo.Mocks;
    using global::Telvozo.MyFamilyTree;
    using global::Telvozo.Stubs;
    using global::MyFamilyTree.Classes;
    using global::MyFamilyTree.Factories;
    using global::MyFamilyTree.Messages;
    using System;
    using System.Runtime.CompilerServices;

    internal partial class PackagedFileEqualityComparer : ObjectBaseComparer<PackagedFile>
    {
        /// <summary>
        /// Held as object and cast back to PrivacyEqualityComparer by ComputeSupportedInterceptor
        /// and ManageSupportedInterceptor, so only that type may be stored here.
        /// </summary>
        private object m_PrinterPrototype;
        private ObjectCollectionComparer<Citation> attributePrototype;
        private ObjectCollectionComparer<Note> _HelperPrototype;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(PackagedFile first, PackagedFile pol)
        {
            // A null on either side, including both null, makes the files unequal.
            if (first == null)
            {
                return false;
            }
            if (pol == null)
            {
                return false;
            }
            if (!IsIdEqual(first, pol))
            {
                return false;
            }
            // File name goes through TextExtensions.AreEqual with false as its last argument, the
            // same call used below for description, place and title.
            if (!TextExtensions.AreEqual(SearchSupportedInterceptor(first), SearchSupportedInterceptor(pol), false))
            {
                return false;
            }
            if (!ComputeSupportedInterceptor(m_PrinterPrototype, SetupSupportedInterceptor(first), SetupSupportedInterceptor(pol)))
            {
                return false;
            }
            // Both files need non-null Citations and Notes objects, because each is cast and its
            // inner list is read directly. The element lists are then compared by the collection
            // comparers built in the constructor.
            if (!attributePrototype.Equals(((CitationCollection) PushSupportedInterceptor(first)).Citations, ((CitationCollection) PushSupportedInterceptor(pol)).Citations))
            {
                return false;
            }
            if (!_HelperPrototype.Equals(((NoteCollection) RunSupportedInterceptor(first)).Notes, ((NoteCollection) RunSupportedInterceptor(pol)).Notes))
            {
                return false;
            }
            // Relative paths use string ==, an ordinal, case-sensitive match in which two nulls
            // are equal.
            if (!PrintSupportedInterceptor(FillSupportedInterceptor(first), FillSupportedInterceptor(pol)))
            {
                return false;
            }

            DateTime? nullable = ((PackagedFileProperties) SelectSupportedInterceptor(first)).DateTaken;
            DateTime? nullable2 = ((PackagedFileProperties) SelectSupportedInterceptor(pol)).DateTaken;
            // Date taken matches when both are missing, or when both are present and equal; one
            // missing and one present is a mismatch.
            bool sameDate;
            if (nullable.HasValue != nullable2.HasValue)
            {
                sameDate = false;
            }
            else if (nullable.HasValue)
            {
                sameDate = LogoutSupportedInterceptor(nullable.GetValueOrDefault(), nullable2.GetValueOrDefault());
            }
            else
            {
                sameDate = true;
            }

            if (!sameDate || !TextExtensions.AreEqual(SetSupportedInterceptor(SelectSupportedInterceptor(first)), SetSupportedInterceptor(SelectSupportedInterceptor(pol)), false))
            {
                return false;
            }
            // Media type is an enum value, so it is compared directly.
            if (StartSupportedInterceptor(SelectSupportedInterceptor(first)) != StartSupportedInterceptor(SelectSupportedInterceptor(pol)))
            {
                return false;
            }
            if (!TextExtensions.AreEqual(ResolveSupportedInterceptor(SelectSupportedInterceptor(first)), ResolveSupportedInterceptor(SelectSupportedInterceptor(pol)), false))
            {
                return false;
            }

            double? nullable3 = ((PackagedFileProperties) SelectSupportedInterceptor(first)).Rating;
            double? nullable4 = ((PackagedFileProperties) SelectSupportedInterceptor(pol)).Rating;
            // Ratings match when both are missing or both hold the same value. A null rating
            // against 0.0 fails on HasValue, even though GetValueOrDefault gives 0 for both. Two
            // NaN ratings never match, because NaN == NaN is false.
            if (!(nullable3.GetValueOrDefault() == nullable4.GetValueOrDefault() && nullable3.HasValue == nullable4.HasValue))
            {
                return false;
            }
            return TextExtensions.AreEqual(NewSupportedInterceptor(SelectSupportedInterceptor(first)), NewSupportedInterceptor(SelectSupportedInterceptor(pol)), false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode(PackagedFile last)
        {
            // Each text field contributes 0 when null or empty, and otherwise its own hash.
            // Properties is read afresh through SelectSupportedInterceptor for every access, so it
            // must be non-null.
            int descriptionCode = ReadSupportedInterceptor(SetSupportedInterceptor(SelectSupportedInterceptor(last))) ? 0 : SetSupportedInterceptor(SelectSupportedInterceptor(last)).GetHashCode();
            int placeCode = ReadSupportedInterceptor(ResolveSupportedInterceptor(SelectSupportedInterceptor(last))) ? 0 : ResolveSupportedInterceptor(SelectSupportedInterceptor(last)).GetHashCode();
            int titleCode = ReadSupportedInterceptor(NewSupportedInterceptor(SelectSupportedInterceptor(last))) ? 0 : NewSupportedInterceptor(SelectSupportedInterceptor(last)).GetHashCode();
            int fileNameCode = ReadSupportedInterceptor(SearchSupportedInterceptor(last)) ? 0 : SearchSupportedInterceptor(last).GetHashCode();
            int pathCode = ReadSupportedInterceptor(FillSupportedInterceptor(last)) ? 0 : FillSupportedInterceptor(last).GetHashCode();

            // The fold order differs from the order in which Equals checks fields. Reordering
            // these calls changes every hash value but not which files are equal.
            int hashCode = MapSupportedInterceptor();
            GetIdHashCode(last, ref hashCode);
            FnvHashFolding.FoldIn(ref hashCode, fileNameCode);
            FnvHashFolding.FoldIn(ref hashCode, pathCode);
            FnvHashFolding.FoldIn(ref hashCode, descriptionCode);
            FnvHashFolding.FoldIn(ref hashCode, placeCode);
            FnvHashFolding.FoldIn(ref hashCode, titleCode);

            SourceMediaType mediaType = StartSupportedInterceptor(SelectSupportedInterceptor(last));
            FnvHashFolding.FoldIn(ref hashCode, mediaType.GetHashCode());

            double? rating = ((PackagedFileProperties) SelectSupportedInterceptor(last)).Rating;
            // A missing rating folds in 0, since a Nullable without a value hashes to 0; DateTaken
            // below follows the same rule.
            FnvHashFolding.FoldIn(ref hashCode, rating.GetHashCode());

            FnvHashFolding.FoldIn(ref hashCode, ((PackagedFileProperties) SelectSupportedInterceptor(last)).DateTaken.GetHashCode());
            // Privacy, notes and citations are hashed by the same comparers that Equals uses for
            // them, which keeps each component's hash in step with its equality.
            FnvHashFolding.FoldIn(ref hashCode, ManageSupportedInterceptor(m_PrinterPrototype, SetupSupportedInterceptor(last)));
            FnvHashFolding.FoldIn(ref hashCode, _HelperPrototype.GetHashCode(((NoteCollection) RunSupportedInterceptor(last)).Notes));
            FnvHashFolding.FoldIn(ref hashCode, attributePrototype.GetHashCode(((CitationCollection) PushSupportedInterceptor(last)).Citations));
            return hashCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PackagedFileEqualityComparer()
        {
            RemoveSupportedInterceptor();
            // The comparers are built after VerifyFailureUtils runs and before the empty hook
            // receives the instance.
            this.m_PrinterPrototype = new PrivacyEqualityComparer();
            // Citations are compared with CitationEqualityComparer and notes with ServicePrototype, one
            // per element type.
            this.attributePrototype = new ObjectCollectionComparer<Citation> { Comparer = new CitationEqualityComparer() };
            this._HelperPrototype = new ObjectCollectionComparer<Note> { Comparer = new ServicePrototype() };
            VerifySupportedInterceptor(this);
        }

        internal static void VerifySupportedInterceptor(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SearchSupportedInterceptor(object a)
        {
            return ((PackagedFile) a).FileName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetupSupportedInterceptor(object a)
        {
            return ((PackagedFile) a).Privacy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ComputeSupportedInterceptor(object a, object b, object c)
        {
            // The first argument must be the privacy comparer field; the other two are cast to
            // Privacy.
            return ((PrivacyEqualityComparer) a).Equals((Privacy) b, (Privacy) c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PushSupportedInterceptor(object a)
        {
            return ((PackagedFile) a).Citations;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RunSupportedInterceptor(object a)
        {
            // Reads Notes through ObjectBaseWithNote rather than PackagedFile, so the argument
            // must be of that type.
            return ((ObjectBaseWithNote) a).Notes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FillSupportedInterceptor(object a)
        {
            return ((PackagedFile) a).RelativePath;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PrintSupportedInterceptor(object a, object b)
        {
            return (string) a == (string) b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SelectSupportedInterceptor(object a)
        {
            return ((PackagedFile) a).Properties;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool LogoutSupportedInterceptor(DateTime a, DateTime b)
        {
            // DateTime equality compares ticks only, so dates that differ only in Kind still
            // match.
            return a == b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetSupportedInterceptor(object a)
        {
            return ((PackagedFileProperties) a).Description;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SourceMediaType StartSupportedInterceptor(object a)
        {
            return ((PackagedFileProperties) a).MediaType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveSupportedInterceptor(object a)
        {
            return ((PackagedFileProperties) a).Place;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object NewSupportedInterceptor(object a)
        {
            return ((PackagedFileProperties) a).Title;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReadSupportedInterceptor(object a)
        {
            // Casts to string, so only string members may be passed; null and empty both count as
            // missing.
            return string.IsNullOrEmpty((string) a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int MapSupportedInterceptor()
        {
            // This is the value every hash in this comparer starts from before the id is folded
            // in.
            return FnvHashFolding.Offset;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ManageSupportedInterceptor(object a, object b)
        {
            return ((PrivacyEqualityComparer) a).GetHashCode((Privacy) b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveSupportedInterceptor()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
