/*
 * Decides whether two MtDNA test records are equal and gives them matching hash codes, wherever an
 * ObjectBaseComparer<MtDNA> is expected. Equals checks the id, four text fields read through
 * static getters, the SNP list and the note list, and returns false at the first mismatch.
 * GetHashCode starts from FnvHashFolding.Offset and folds in the id and the same fields in the
 * same order. Both methods rely on the two collection comparers the constructor builds, so an
 * instance is usable only once construction has finished.
 */
using System;
using System.Collections.Generic;
using Telvozo.MyFamilyTree;
using Telvozo.Listeners;
using Telvozo.Dispatcher;
using Telvozo.Stubs;
using Telvozo.Mocks;
using MyFamilyTree.Messages;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Filter
{
    partial class MtDNAEqualityComparer : ObjectBaseComparer<MtDNA>
    {
        /// <summary>
        /// Compares SNP lists with MtDNASNPEqualityComparer judging the elements; it is set once in
        /// the constructor and shared by Equals and GetHashCode, so both judge SNP lists by the
        /// same rules.
        /// </summary>
        ObjectCollectionComparer<MtDNASNP> _snpComparer;
        /// <summary>
        /// Compares note lists with ServicePrototype judging the elements; both methods unwrap
        /// Notes through a NoteCollection cast before passing the lists here.
        /// </summary>
        ObjectCollectionComparer<Note> _noteComparer;

        /// <summary>
        /// Equal tests need matching ids, names, descriptions, haplogroups and reference samples.
        /// Their marker lists must also match under MtDNASNPEqualityComparer, and their notes under
        /// ServicePrototype.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        public override bool Equals(MtDNA init, MtDNA ord)
        {
            // A null on either side gives false before any getter runs, so no property is ever
            // read from a null record.
            if (init == null)
            {
                return false;
            }
            if (ord == null)
            {
                return false;
            }
            if (!IsIdEqual(init, ord))
            {
                return false;
            }
            // Name and Description are read through a DNATest cast, so an MtDNA passed here must
            // derive from DNATest or the cast throws.
            if (!TextExtensions.AreEqual(GetName(init), GetName(ord), false))
            {
                return false;
            }
            if (!TextExtensions.AreEqual(GetDescription(init), GetDescription(ord), false))
            {
                return false;
            }
            if (!TextExtensions.AreEqual(GetHaplogroup(init), GetHaplogroup(ord), false))
            {
                return false;
            }
            if (!TextExtensions.AreEqual(GetReferenceSample(init), GetReferenceSample(ord), false))
            {
                return false;
            }
            if (!_snpComparer.Equals(init.SNPs, ord.SNPs))
            {
                return false;
            }
            // Each record's Notes must be a NoteCollection; any other type makes the cast throw
            // InvalidCastException instead of returning false.
            if (!_noteComparer.Equals(((NoteCollection)GetNotes(init)).Notes, ((NoteCollection)GetNotes(ord)).Notes))
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]

        public override int GetHashCode(MtDNA reference)
        {
            // A null or empty field keeps its hash at 0, so a Name of null and a Name of "" fold
            // in exactly the same value.
            int nameHash = 0;
            if (!IsEmpty(GetName(reference)))
            {
                nameHash = GetName(reference).GetHashCode();
            }
            int descriptionHash = 0;
            if (!IsEmpty(GetDescription(reference)))
            {
                descriptionHash = GetDescription(reference).GetHashCode();
            }
            int haplogroupHash = 0;
            if (!IsEmpty(GetHaplogroup(reference)))
            {
                haplogroupHash = GetHaplogroup(reference).GetHashCode();
            }
            int referenceSampleHash = 0;
            if (!IsEmpty(GetReferenceSample(reference)))
            {
                referenceSampleHash = GetReferenceSample(reference).GetHashCode();
            }

            // Starts from the seed, folds in the id through GetIdHashCode, then folds each field
            // hash in the order Equals compares the fields.
            int hashCode = GetHashSeed();
            GetIdHashCode(reference, ref hashCode);
            FnvHashFolding.FoldIn(ref hashCode, nameHash);
            FnvHashFolding.FoldIn(ref hashCode, descriptionHash);
            FnvHashFolding.FoldIn(ref hashCode, haplogroupHash);
            FnvHashFolding.FoldIn(ref hashCode, referenceSampleHash);
            // Uses the same comparers as Equals, so the list hashes follow the same element rules
            // that decide list equality.
            FnvHashFolding.FoldIn(ref hashCode, _snpComparer.GetHashCode(reference.SNPs));
            FnvHashFolding.FoldIn(ref hashCode, _noteComparer.GetHashCode(((NoteCollection)GetNotes(reference)).Notes));
            return hashCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]

        public MtDNAEqualityComparer()
        {
            // Runs before either comparer field is assigned, so if it throws, no instance is
            // built.
            VerifyEnvironment();
            // Both comparers must be assigned here, because Equals and GetHashCode dereference
            // them without null checks.
            _snpComparer = new ObjectCollectionComparer<MtDNASNP>()
            {
                Comparer = new MtDNASNPEqualityComparer()
            };
            _noteComparer = new ObjectCollectionComparer<Note>()
            {
                Comparer = new ServicePrototype()
            };
            VerifySupportedRole(this);
        }

        internal static void VerifySupportedRole(object instance)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetName(object a)
        {
            return ((DNATest)a).Name;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDescription(object a)
        {
            return ((DNATest)a).Description;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetHaplogroup(object a)
        {
            return ((MtDNA)a).Haplogroup;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetReferenceSample(object a)
        {
            return ((MtDNA)a).ReferenceSample;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNotes(object a)
        {
            return ((ObjectBaseWithNote)a).Notes;
        }
        /// <summary>
        /// Casts to string, so only string-valued properties may be passed here; null and "" both
        /// count as empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsEmpty(object a)
        {
            return string.IsNullOrEmpty((string)a);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetHashSeed()
        {
            return FnvHashFolding.Offset;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VerifyEnvironment()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
