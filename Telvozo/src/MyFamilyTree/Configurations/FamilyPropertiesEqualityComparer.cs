/*
 * Decides whether two FamilyProperties values hold the same content, and hashes them to match.
 * Equals runs a fixed sequence of checks and returns false at the first mismatch: seven text
 * fields, the temple-ready flag and code, the crest flag, the notes, then the crest file.
 * GetHashCode folds the same fields, except the crest flag itself, into a running hash seeded from
 * FnvHashFolding.Offset. The constructor builds the two comparers held in fields once, and both
 * methods reuse them. The static accessors pull each field out of the object.
 */
namespace MyFamilyTree.Configurations
{
    using Telvozo.Listeners;
    using Telvozo.MyFamilyTree;
    using Telvozo.Stubs;
    using MyFamilyTree.Messages;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    internal partial class FamilyPropertiesEqualityComparer : IEqualityComparer<FamilyProperties>
    {
        /// <summary>
        /// Held as object but cast to ObjectBaseComparer&lt;PackagedFile&gt; wherever it is used,
        /// so it must always hold a comparer of that type. It compares the FamilyCrest files.
        /// </summary>
        private object m_ItemPrototype;
        /// <summary>
        /// Compares the Notes lists using ServicePrototype as its element comparer. Equals and
        /// GetHashCode share it, so both judge notes by the same rules.
        /// </summary>
        private ObjectCollectionComparer<Note> m_ParameterPrototype;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FamilyPropertiesEqualityComparer()
        {
            RemoveSupportedServer();
            this.m_ItemPrototype = new PackagedFileEqualityComparer();
            this.m_ParameterPrototype = new ObjectCollectionComparer<Note>() { Comparer = new ServicePrototype() };
            // VerifySupportedServer has an empty body, so this call leaves the new instance
            // unchanged.
            VerifySupportedServer(this);
        }

        internal static void VerifySupportedServer(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(FamilyProperties instance, FamilyProperties counter)
        {
            // Either argument being null gives false, so two nulls also compare unequal; callers
            // that want null to equal null must handle that before calling.
            if (instance == null)
            {
                return false;
            }

            if (counter == null)
            {
                return false;
            }

            if (!TextExtensions.AreEqual(ComputeSupportedServer(instance), ComputeSupportedServer(counter), false))
            {
                return false;
            }

            if (!TextExtensions.AreEqual(PushSupportedServer(instance), PushSupportedServer(counter), false))
            {
                return false;
            }

            if (!TextExtensions.AreEqual(RunSupportedServer(instance), RunSupportedServer(counter), false))
            {
                return false;
            }

            if (!TextExtensions.AreEqual(FillSupportedServer(instance), FillSupportedServer(counter), false))
            {
                return false;
            }

            if (!TextExtensions.AreEqual(PrintSupportedServer(instance), PrintSupportedServer(counter), false))
            {
                return false;
            }

            if (!TextExtensions.AreEqual(SelectSupportedServer(instance), SelectSupportedServer(counter), false))
            {
                return false;
            }

            if (!TextExtensions.AreEqual(LogoutSupportedServer(instance), LogoutSupportedServer(counter), false))
            {
                return false;
            }

            // IsTempleReady and TempleCode are compared with plain !=, so they must match exactly.
            if (SetSupportedServer(instance) != SetSupportedServer(counter))
            {
                return false;
            }

            if (StartSupportedServer(instance) != StartSupportedServer(counter))
            {
                return false;
            }

            // Returns false when only one side has a family crest.
            if (ResolveSupportedServer(instance) != ResolveSupportedServer(counter))
            {
                // Once past this check, both crest flags agree, which is why the final line tests
                // only instance's flag. If instance has no crest, neither does counter and the
                // result is true; if both have one, the crest files decide.
                return false;
            }

            // Notes are read through the ObjectBaseWithNote cast in NewSupportedServer, so both
            // arguments must be usable as that type or the cast throws.
            if (!this.m_ParameterPrototype.Equals(((NoteCollection)NewSupportedServer(instance)).Notes, ((NoteCollection)NewSupportedServer(counter)).Notes))
            {
                return false;
            }

            // Without a crest on either side there is no crest image to compare.
            return !ResolveSupportedServer(instance) || ((ObjectBaseComparer<PackagedFile>)this.m_ItemPrototype).Equals((PackagedFile)ReadSupportedServer(instance), (PackagedFile)ReadSupportedServer(counter));
        }

        /// <summary>
        /// Text fields that are null or empty add 0, so a null field and an empty field hash alike.
        /// This uses string.GetHashCode, so text AreEqual treats as equal but spelled differently
        /// could hash differently.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetHashCode(FamilyProperties init)
        {
            // init must be non-null: every accessor casts and dereferences it, so a null argument
            // throws NullReferenceException. Each text field is read twice, once for the empty
            // test and once for its hash.
            int copyrightHash = MapSupportedServer(ComputeSupportedServer(init)) ? 0 : ComputeSupportedServer(init).GetHashCode();
            int titleHash = MapSupportedServer(PushSupportedServer(init)) ? 0 : PushSupportedServer(init).GetHashCode();
            int descriptionHash = MapSupportedServer(RunSupportedServer(init)) ? 0 : RunSupportedServer(init).GetHashCode();
            int destinationHash = MapSupportedServer(FillSupportedServer(init)) ? 0 : FillSupportedServer(init).GetHashCode();
            int homePersonHash = MapSupportedServer(PrintSupportedServer(init)) ? 0 : PrintSupportedServer(init).GetHashCode();
            int languageHash = MapSupportedServer(SelectSupportedServer(init)) ? 0 : SelectSupportedServer(init).GetHashCode();
            int submitterHash = MapSupportedServer(LogoutSupportedServer(init)) ? 0 : LogoutSupportedServer(init).GetHashCode();

            // The components are folded in one fixed sequence, so the result depends only on the
            // field values.
            int hash = ManageSupportedServer();
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref hash, copyrightHash);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref hash, titleHash);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref hash, descriptionHash);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref hash, destinationHash);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref hash, homePersonHash);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref hash, languageHash);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref hash, submitterHash);
            // IsTempleReady and TempleCode add their own GetHashCode. The crest flag has no term
            // of its own and shows up only in whether the crest term below is taken.
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref hash, SetSupportedServer(init).GetHashCode());
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref hash, StartSupportedServer(init).GetHashCode());
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref hash, this.m_ParameterPrototype.GetHashCode(((NoteCollection)NewSupportedServer(init)).Notes));
            // Without a crest this adds 0 and FamilyCrest is never read; with one, the
            // PackagedFile comparer hashes it.
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref hash, ResolveSupportedServer(init) ? ((ObjectBaseComparer<PackagedFile>)this.m_ItemPrototype).GetHashCode((PackagedFile)ReadSupportedServer(init)) : 0);
            return hash;
        }

        /// <summary>
        /// Each accessor casts its argument to FamilyProperties, so any other type throws
        /// InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeSupportedServer(object properties)
        {
            return ((FamilyProperties)properties).Copyright;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PushSupportedServer(object properties)
        {
            return ((FamilyProperties)properties).Title;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RunSupportedServer(object properties)
        {
            return ((FamilyProperties)properties).Description;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FillSupportedServer(object properties)
        {
            return ((FamilyProperties)properties).Destination;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PrintSupportedServer(object properties)
        {
            return ((FamilyProperties)properties).HomePersonId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SelectSupportedServer(object properties)
        {
            return ((FamilyProperties)properties).LanguageOfText;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LogoutSupportedServer(object properties)
        {
            return ((FamilyProperties)properties).Submitter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SetSupportedServer(object properties)
        {
            return ((FamilyProperties)properties).IsTempleReady;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static LDSTempleCode StartSupportedServer(object properties)
        {
            return ((FamilyProperties)properties).TempleCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ResolveSupportedServer(object properties)
        {
            return ((FamilyProperties)properties).HasFamilyCrest;
        }

        /// <summary>
        /// Unlike the other accessors, this one casts to ObjectBaseWithNote and reads Notes through
        /// that type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object NewSupportedServer(object item)
        {
            return ((ObjectBaseWithNote)item).Notes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadSupportedServer(object properties)
        {
            return ((FamilyProperties)properties).FamilyCrest;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SearchSupportedServer()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SetupSupportedServer()
        {
            return false;
        }

        /// <summary>
        /// The (string) cast requires a string or null, otherwise it throws InvalidCastException.
        /// Both null and empty give true, which is what makes those fields hash as 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MapSupportedServer(object text)
        {
            return string.IsNullOrEmpty((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ManageSupportedServer()
        {
            return Telvozo.Mocks.FnvHashFolding.Offset;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveSupportedServer()
        {
            // Only forwards to ContextPublisherStub.VerifyFailureUtils; the constructor calls it
            // before building its comparers.
            ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
