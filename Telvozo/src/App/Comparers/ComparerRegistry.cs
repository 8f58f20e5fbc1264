/*
 * Builds one shared CollectionComparer per genealogy record type once, in the static constructor,
 * and hands each out through an internal getter that returns the same instance on every call. Each
 * collection comparer wraps an item comparer. Eleven record types get two variants: a plain one,
 * and one whose item comparer has CheckId set to true. Setup runs in a fixed order:
 * InitializeRuntime first, then every field. The string and name-similarity item comparers arrive
 * as object and are cast, and some CheckId flags are set through helpers that cast to
 * ObjectBaseComparer<T>. If any step throws, the type initializer fails, and every later use of
 * the class throws TypeInitializationException.
 */
using System.Collections.Generic;

using Telvozo.MyFamilyTree;

using App.Comparers.FamilyLinks;
using App.Comparers.Names;
using App.Comparers.Notes;
using App.Comparers.Places;
using App.Comparison3;
using Comparers.AgeAtEvents;
using Comparers.Associations;
using Comparers.AtStr;
using Comparers.CustomIds;
using Comparers.MtDna;
using Comparers.MtSnp;
using Comparers.Notes;
using Comparers.ParentChildLinks;
using Comparers.Tag;
using Comparers.YDna;
using Comparers.YSnp;
using Comparers.YStr;
using EventComparison;
using FactEquality;
using FamilyTreeComparers;
using NameComparers;
using ObjectComparers;
using SourceComparers;
using SpouseComparers;
using Startup;
// The model namespace holds comparers of the same names; the registry builds these.
using AgeAtEventComparer = Comparers.AgeAtEvents.AgeAtEventComparer;
using AssociationComparer = Comparers.Associations.AssociationComparer;
using CitationComparer = App.Comparison3.CitationComparer;
using CustomTagComparer = Comparers.Tag.CustomTagComparer;
using CustomUniqueIdComparer = Comparers.CustomIds.CustomUniqueIdComparer;
using FactComparer = FactEquality.FactComparer;
using NameComparer = NameComparers.NameComparer;
using NoteComparer = Comparers.Notes.NoteComparer;
using SourceRepositoryCitationComparer = SourceComparers.SourceRepositoryCitationComparer;

namespace App.Comparers
{
    /// <summary>
    /// Abstract, so it is never constructed as itself; every shown member is static, and
    /// GetCachedInstance is the only place a ComparerRegistry value appears.
    /// </summary>
    abstract class ComparerRegistry
    {
        /// <summary>
        /// Each field is assigned once, in the static constructor, and is readonly after that. The
        /// getters return these references as they are, so all callers share one collection
        /// comparer per field.
        /// </summary>
        private static readonly CollectionComparer<CustomUniqueId> customUniqueIdComparer;
        private static readonly CollectionComparer<CustomTag> customTagComparer;
        /// <summary>
        /// Two separate instances with the same kind of item comparer. Because Comparer is
        /// settable, changing it on one of them leaves the other untouched.
        /// </summary>
        private static readonly CollectionComparer<string> stringKeyComparer;
        private static readonly CollectionComparer<string> stringValueComparer;
        private static readonly CollectionComparer<PlaceTranslation> placeTranslationComparer;
        private static readonly CollectionComparer<NameTranslation> nameTranslationComparer;
        private static readonly CollectionComparer<Note> noteComparer;
        private static readonly CollectionComparer<FlatNote> flatNoteComparer;
        private static readonly CollectionComparer<Fact> factComparer;
        private static readonly CollectionComparer<Association> associationComparer;
        private static readonly CollectionComparer<Name> nameComparer;
        private static readonly CollectionComparer<Citation> citationComparer;
        private static readonly CollectionComparer<FamilyChildLink> familyChildLinkComparer;
        private static readonly CollectionComparer<FamilySpouseLink> familySpouseLinkComparer;
        private static readonly CollectionComparer<SpouseLink> spouseLinkComparer;
        private static readonly CollectionComparer<ParentChildLink> parentChildLinkComparer;
        /// <summary>
        /// ID twins of the fields above, with the same item comparer type and the same constructor
        /// arguments but with CheckId set to true; a caller chooses between the two by choosing the
        /// getter.
        /// </summary>
        private static readonly CollectionComparer<Note> noteIdComparer;
        private static readonly CollectionComparer<Fact> factIdComparer;
        private static readonly CollectionComparer<Association> associationIdComparer;
        private static readonly CollectionComparer<Name> nameIdComparer;
        private static readonly CollectionComparer<Citation> citationIdComparer;
        private static readonly CollectionComparer<FamilyChildLink> familyChildLinkIdComparer;
        private static readonly CollectionComparer<FamilySpouseLink> familySpouseLinkIdComparer;
        private static readonly CollectionComparer<SpouseLink> spouseLinkIdComparer;
        private static readonly CollectionComparer<ParentChildLink> parentChildLinkIdComparer;
        private static readonly CollectionComparer<YDNA> ydnaComparer;
        private static readonly CollectionComparer<AtDNA> atDnaComparer;
        private static readonly CollectionComparer<MtDNA> mtDnaComparer;
        private static readonly CollectionComparer<YDNASTR> ydnaStrComparer;
        private static readonly CollectionComparer<YDNASNP> ydnaSnpComparer;
        private static readonly CollectionComparer<AtDNASNP> atDnaSnpComparer;
        private static readonly CollectionComparer<AtDNASTR> atDnaStrComparer;
        private static readonly CollectionComparer<MtDNASNP> mtDnaSnpComparer;
        private static readonly CollectionComparer<AgeAtEvent> ageAtEventComparer;
        private static readonly CollectionComparer<SourceDataEvent> sourceDataEventComparer;
        private static readonly CollectionComparer<SourceDataEvent> sourceDataEventIdComparer;
        private static readonly CollectionComparer<SourceRepositoryCitation> sourceRepositoryCitationComparer;
        private static readonly CollectionComparer<SourceRepositoryCitation> sourceRepositoryCitationIdComparer;
        /// <summary>
        /// Person has only this one collection comparer, built on ObjectIdComparer&lt;Person&gt;,
        /// with no plain or CheckId twin.
        /// </summary>
        private static readonly CollectionComparer<Person> personComparer;
        /// <summary>
        /// A third Name collection comparer, next to nameComparer and nameIdComparer; its item
        /// comparer comes from CreateNameSimilarityComparer.
        /// </summary>
        private static readonly CollectionComparer<Name> nameSimilarityComparer;
        /// <summary>
        /// Typed as object; GetCachedInstance casts it back to ComparerRegistry.
        /// </summary>
        internal static object cachedInstance;
        /// <summary>
        /// Runs once, before the first access to any static member, and the runtime makes other
        /// threads wait for it to finish, so no getter can return a field that has not been built
        /// yet.
        /// </summary>
        static ComparerRegistry()
        {
            // Called first, so anything it throws stops initialization before any field is
            // assigned.
            InitializeRuntime();
            customUniqueIdComparer = new CollectionComparer<CustomUniqueId>() { Comparer = new CustomUniqueIdComparer() };
            customTagComparer = new CollectionComparer<CustomTag>() { Comparer = new CustomTagComparer() };
            // GetStringComparer returns object. If that object is not an
            // IEqualityComparer<string>, this cast throws InvalidCastException and the whole type
            // initializer fails.
            stringKeyComparer = new CollectionComparer<string>() { Comparer = (IEqualityComparer<string>)GetStringComparer() };
            stringValueComparer = new CollectionComparer<string>() { Comparer = (IEqualityComparer<string>)GetStringComparer() };
            placeTranslationComparer = new CollectionComparer<PlaceTranslation>() { Comparer = new PlaceTranslationComparer() };
            nameTranslationComparer = new CollectionComparer<NameTranslation>() { Comparer = new NameTranslationComparer() };
            noteComparer = new CollectionComparer<Note>() { Comparer = new NoteComparer() };
            flatNoteComparer = new CollectionComparer<FlatNote>() { Comparer = new FlatNoteComparer() };
            factComparer = new CollectionComparer<Fact>() { Comparer = new FactComparer() };
            associationComparer = new CollectionComparer<Association>() { Comparer = new AssociationComparer() };
            nameComparer = new CollectionComparer<Name>() { Comparer = new NameComparer() };
            citationComparer = new CollectionComparer<Citation>() { Comparer = new CitationComparer() };
            familyChildLinkComparer = new CollectionComparer<FamilyChildLink>() { Comparer = new FamilyChildLinkComparer(false) };
            // The global:: prefix is needed because, inside namespace App.Comparers, a bare
            // Comparers would resolve to App.Comparers. It picks the SpouseLinkComparer from the
            // root Comparers namespace, unlike the unqualified SpouseLinkComparer used for
            // SpouseLink on the next line.
            familySpouseLinkComparer = new CollectionComparer<FamilySpouseLink>() { Comparer = new global::Comparers.SpouseLinkComparer(false) };
            spouseLinkComparer = new CollectionComparer<SpouseLink>() { Comparer = new SpouseLinkComparer(false) };
            parentChildLinkComparer = new CollectionComparer<ParentChildLink>() { Comparer = new ParentChildLinkComparer(false) };

            // Built in steps because CheckId is set through SetNoteCheckId, which takes object.
            // The item comparer is configured before it is attached, and only then is the result
            // stored in the readonly field, so noteIdComparer never holds a comparer with CheckId
            // unset.
            CollectionComparer<Note> noteIds = new CollectionComparer<Note>();
            NoteComparer noteIdItemComparer = new NoteComparer();
            SetNoteCheckId(noteIdItemComparer, true);
            noteIds.Comparer = noteIdItemComparer;
            noteIdComparer = noteIds;

            // These item comparers expose CheckId directly, so an object initializer sets it in
            // one expression.
            factIdComparer = new CollectionComparer<Fact>() { Comparer = new FactComparer() { CheckId = true } };
            associationIdComparer = new CollectionComparer<Association>() { Comparer = new AssociationComparer() { CheckId = true } };
            nameIdComparer = new CollectionComparer<Name>() { Comparer = new NameComparer() { CheckId = true } };
            citationIdComparer = new CollectionComparer<Citation>() { Comparer = new CitationComparer() { CheckId = true } };

            // Passes the same false constructor argument as familyChildLinkComparer, so this
            // variant differs from it only in CheckId being true.
            CollectionComparer<FamilyChildLink> familyChildLinkIds = new CollectionComparer<FamilyChildLink>();
            FamilyChildLinkComparer familyChildLinkIdItemComparer = new FamilyChildLinkComparer(false);
            SetFamilyChildLinkCheckId(familyChildLinkIdItemComparer, true);
            familyChildLinkIds.Comparer = familyChildLinkIdItemComparer;
            familyChildLinkIdComparer = familyChildLinkIds;

            // Same pattern as the family child link IDs, using the root-namespace
            // SpouseLinkComparer that familySpouseLinkComparer also uses, again with the false
            // argument.
            CollectionComparer<FamilySpouseLink> familySpouseLinkIds = new CollectionComparer<FamilySpouseLink>();
            global::Comparers.SpouseLinkComparer familySpouseLinkIdItemComparer = new global::Comparers.SpouseLinkComparer(false);
            SetFamilySpouseLinkCheckId(familySpouseLinkIdItemComparer, true);
            familySpouseLinkIds.Comparer = familySpouseLinkIdItemComparer;
            familySpouseLinkIdComparer = familySpouseLinkIds;

            spouseLinkIdComparer = new CollectionComparer<SpouseLink>() { Comparer = new SpouseLinkComparer(false) { CheckId = true } };
            parentChildLinkIdComparer = new CollectionComparer<ParentChildLink>() { Comparer = new ParentChildLinkComparer(false) { CheckId = true } };
            ydnaComparer = new CollectionComparer<YDNA>() { Comparer = new YDnaComparer() };
            atDnaComparer = new CollectionComparer<AtDNA>() { Comparer = new AtDnaComparer() };
            mtDnaComparer = new CollectionComparer<MtDNA>() { Comparer = new MtDnaComparer() };
            ydnaStrComparer = new CollectionComparer<YDNASTR>() { Comparer = new YDnaStrComparer() };
            ydnaSnpComparer = new CollectionComparer<YDNASNP>() { Comparer = new YDnaSnpComparer() };
            atDnaSnpComparer = new CollectionComparer<AtDNASNP>() { Comparer = new AtDNASNPComparer() };
            atDnaStrComparer = new CollectionComparer<AtDNASTR>() { Comparer = new AtDnaStrComparer() };
            mtDnaSnpComparer = new CollectionComparer<MtDNASNP>() { Comparer = new MtDnaSnpComparer() };
            ageAtEventComparer = new CollectionComparer<AgeAtEvent>() { Comparer = new AgeAtEventComparer() };
            sourceDataEventComparer = new CollectionComparer<SourceDataEvent>() { Comparer = new SourceEventComparer() };

            // Same build-configure-publish order as the note IDs. SetSourceDataEventCheckId casts
            // the SourceEventComparer to ObjectBaseComparer<SourceDataEvent>.
            CollectionComparer<SourceDataEvent> sourceDataEventIds = new CollectionComparer<SourceDataEvent>();
            SourceEventComparer sourceDataEventIdItemComparer = new SourceEventComparer();
            SetSourceDataEventCheckId(sourceDataEventIdItemComparer, true);
            sourceDataEventIds.Comparer = sourceDataEventIdItemComparer;
            sourceDataEventIdComparer = sourceDataEventIds;

            sourceRepositoryCitationComparer = new CollectionComparer<SourceRepositoryCitation>() { Comparer = new SourceRepositoryCitationComparer() };

            // Same pattern again, for source repository citations, through
            // SetSourceRepositoryCitationCheckId.
            CollectionComparer<SourceRepositoryCitation> sourceRepositoryCitationIds = new CollectionComparer<SourceRepositoryCitation>();
            SourceRepositoryCitationComparer sourceRepositoryCitationIdItemComparer = new SourceRepositoryCitationComparer();
            SetSourceRepositoryCitationCheckId(sourceRepositoryCitationIdItemComparer, true);
            sourceRepositoryCitationIds.Comparer = sourceRepositoryCitationIdItemComparer;
            sourceRepositoryCitationIdComparer = sourceRepositoryCitationIds;

            personComparer = new CollectionComparer<Person>() { Comparer = new ObjectIdComparer<Person>() };
            // As with the string comparers, the item comparer arrives as object and is cast. A
            // wrong type fails the type initializer.
            nameSimilarityComparer = new CollectionComparer<Name>() { Comparer = (IEqualityComparer<Name>)CreateNameSimilarityComparer() };
        }

        /// <summary>
        /// Each getter returns the shared field without a copy, so two calls give the same
        /// reference, and a change to its Comparer is seen by every caller.
        /// </summary>
        internal static CollectionComparer<CustomUniqueId> GetCustomUniqueIdComparer()
        {
            return customUniqueIdComparer;
        }

        internal static CollectionComparer<CustomTag> GetCustomTagComparer()
        {
            return customTagComparer;
        }

        /// <summary>
        /// The key and value getters return two different instances, even though both were built
        /// from GetStringComparer.
        /// </summary>
        internal static CollectionComparer<string> GetStringKeyComparer()
        {
            return stringKeyComparer;
        }

        internal static CollectionComparer<string> GetStringValueComparer()
        {
            return stringValueComparer;
        }

        internal static CollectionComparer<PlaceTranslation> GetPlaceTranslationComparer()
        {
            return placeTranslationComparer;
        }

        internal static CollectionComparer<NameTranslation> GetNameTranslationComparer()
        {
            return nameTranslationComparer;
        }

        internal static CollectionComparer<Note> GetNoteComparer()
        {
            return noteComparer;
        }

        internal static CollectionComparer<FlatNote> GetFlatNoteComparer()
        {
            return flatNoteComparer;
        }

        internal static CollectionComparer<Fact> GetFactComparer()
        {
            return factComparer;
        }

        internal static CollectionComparer<Association> GetAssociationComparer()
        {
            return associationComparer;
        }

        internal static CollectionComparer<Name> GetNameComparer()
        {
            return nameComparer;
        }

        internal static CollectionComparer<Citation> GetCitationComparer()
        {
            return citationComparer;
        }

        internal static CollectionComparer<FamilyChildLink> GetFamilyChildLinkComparer()
        {
            return familyChildLinkComparer;
        }

        internal static CollectionComparer<FamilySpouseLink> GetFamilySpouseLinkComparer()
        {
            return familySpouseLinkComparer;
        }

        internal static CollectionComparer<SpouseLink> GetSpouseLinkComparer()
        {
            return spouseLinkComparer;
        }

        internal static CollectionComparer<ParentChildLink> GetParentChildLinkComparer()
        {
            return parentChildLinkComparer;
        }

        /// <summary>
        /// Returns the variant whose item comparer has CheckId set to true; GetNoteComparer returns
        /// the one on which this class never sets it.
        /// </summary>
        internal static CollectionComparer<Note> GetNoteIdComparer()
        {
            return noteIdComparer;
        }

        internal static CollectionComparer<Fact> GetFactIdComparer()
        {
            return factIdComparer;
        }

        internal static CollectionComparer<Association> GetAssociationIdComparer()
        {
            return associationIdComparer;
        }

        internal static CollectionComparer<Name> GetNameIdComparer()
        {
            return nameIdComparer;
        }

        internal static CollectionComparer<Citation> GetCitationIdComparer()
        {
            return citationIdComparer;
        }

        internal static CollectionComparer<FamilyChildLink> GetFamilyChildLinkIdComparer()
        {
            return familyChildLinkIdComparer;
        }

        internal static CollectionComparer<FamilySpouseLink> GetFamilySpouseLinkIdComparer()
        {
            return familySpouseLinkIdComparer;
        }

        internal static CollectionComparer<SpouseLink> GetSpouseLinkIdComparer()
        {
            return spouseLinkIdComparer;
        }

        internal static CollectionComparer<ParentChildLink> GetParentChildLinkIdComparer()
        {
            return parentChildLinkIdComparer;
        }

        internal static CollectionComparer<YDNA> GetYdnaComparer()
        {
            return ydnaComparer;
        }

        internal static CollectionComparer<AtDNA> GetAtDnaComparer()
        {
            return atDnaComparer;
        }

        internal static CollectionComparer<MtDNA> GetMtDnaComparer()
        {
            return mtDnaComparer;
        }

        internal static CollectionComparer<YDNASTR> GetYdnaStrComparer()
        {
            return ydnaStrComparer;
        }

        internal static CollectionComparer<YDNASNP> GetYdnaSnpComparer()
        {
            return ydnaSnpComparer;
        }

        internal static CollectionComparer<AtDNASNP> GetAtDnaSnpComparer()
        {
            return atDnaSnpComparer;
        }

        internal static CollectionComparer<AtDNASTR> GetAtDnaStrComparer()
        {
            return atDnaStrComparer;
        }

        internal static CollectionComparer<MtDNASNP> GetMtDnaSnpComparer()
        {
            return mtDnaSnpComparer;
        }

        internal static CollectionComparer<AgeAtEvent> GetAgeAtEventComparer()
        {
            return ageAtEventComparer;
        }

        internal static CollectionComparer<SourceDataEvent> GetSourceDataEventComparer()
        {
            return sourceDataEventComparer;
        }

        internal static CollectionComparer<SourceDataEvent> GetSourceDataEventIdComparer()
        {
            return sourceDataEventIdComparer;
        }

        internal static CollectionComparer<SourceRepositoryCitation> GetSourceRepositoryCitationComparer()
        {
            return sourceRepositoryCitationComparer;
        }

        internal static CollectionComparer<SourceRepositoryCitation> GetSourceRepositoryCitationIdComparer()
        {
            return sourceRepositoryCitationIdComparer;
        }

        internal static CollectionComparer<Person> GetPersonComparer()
        {
            return personComparer;
        }

        /// <summary>
        /// Unlike GetNameComparer and GetNameIdComparer, this returns the Name comparer whose item
        /// comparer came from SimilarityComparers.GetNameSimilarity.
        /// </summary>
        internal static CollectionComparer<Name> GetNameSimilarityComparer()
        {
            return nameSimilarityComparer;
        }

        /// <summary>
        /// The static constructor calls this before assigning any field. A first outside call to
        /// this method runs Bootstrapper.cwdq twice: once through the static constructor that the
        /// call triggers, and then in the method's own body.
        /// </summary>
        internal static void InitializeRuntime()
        {
            Bootstrapper.cwdq();
        }

        /// <summary>
        /// Returns object, so callers must cast the result. Each call makes a fresh call to
        /// StringComparers.GetOrdinal.
        /// </summary>
        internal static object GetStringComparer()
        {
            return StringComparers.GetOrdinal();
        }

        /// <summary>
        /// Casts its object argument to ObjectBaseComparer&lt;Note&gt; and sets CheckId to b. An
        /// argument of another type throws InvalidCastException, and a null one throws
        /// NullReferenceException.
        /// </summary>
        internal static void SetNoteCheckId(object a, bool b)
        {
            ((ObjectBaseComparer<Note>)a).CheckId = b;
        }

        /// <summary>
        /// Same cast-and-set as SetNoteCheckId. The static constructor passes a
        /// FamilyChildLinkComparer, so that type has to derive from
        /// ObjectBaseComparer&lt;FamilyChildLink&gt; or initialization fails.
        /// </summary>
        internal static void SetFamilyChildLinkCheckId(object a, bool b)
        {
            ((ObjectBaseComparer<FamilyChildLink>)a).CheckId = b;
        }

        /// <summary>
        /// The static constructor passes the root-namespace SpouseLinkComparer here, so that type
        /// has to derive from ObjectBaseComparer&lt;FamilySpouseLink&gt;.
        /// </summary>
        internal static void SetFamilySpouseLinkCheckId(object a, bool b)
        {
            ((ObjectBaseComparer<FamilySpouseLink>)a).CheckId = b;
        }

        /// <summary>
        /// The static constructor passes a SourceEventComparer, so that type has to derive from
        /// ObjectBaseComparer&lt;SourceDataEvent&gt;.
        /// </summary>
        internal static void SetSourceDataEventCheckId(object a, bool b)
        {
            ((ObjectBaseComparer<SourceDataEvent>)a).CheckId = b;
        }

        /// <summary>
        /// The static constructor passes a SourceRepositoryCitationComparer, so that type has to
        /// derive from ObjectBaseComparer&lt;SourceRepositoryCitation&gt;.
        /// </summary>
        internal static void SetSourceRepositoryCitationCheckId(object a, bool b)
        {
            ((ObjectBaseComparer<SourceRepositoryCitation>)a).CheckId = b;
        }

        /// <summary>
        /// Returns whatever SimilarityComparers.GetNameSimilarity gives, typed as object. The
        /// static constructor calls this once and casts the result to
        /// IEqualityComparer&lt;Name&gt;.
        /// </summary>
        internal static object CreateNameSimilarityComparer()
        {
            return SimilarityComparers.GetNameSimilarity();
        }

        internal static bool HasCachedInstance()
        {
            return cachedInstance is null;
        }

        /// <summary>
        /// Casts cachedInstance back to ComparerRegistry. A null field yields null, and an object
        /// of another type throws InvalidCastException.
        /// </summary>
        internal static ComparerRegistry GetCachedInstance()
        {
            return (ComparerRegistry)cachedInstance;
        }
    }
}
