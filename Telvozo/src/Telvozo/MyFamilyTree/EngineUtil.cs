/*
 * Compares genealogy facts and their citations field by field, and derives matching hash codes for
 * them. FactComparer checks a fact's type, id, text fields, date, notes, citations, place,
 * witnesses, address, privacy and primary flag, then checks fields that depend on its FactType.
 * Citations go through a collection comparer that wraps CitationComparer, which in turn compares
 * each citation's notes. Each GetHashCode starts from FNVHash.Offset and folds in hashes of fields
 * that Equals also checks. Sub-comparers are fields built once per comparer instance and reused on
 * every call.
 */
using System;
using System.Runtime.CompilerServices;
using Comparers.Address;

namespace Telvozo.MyFamilyTree
{
    class FactComparer : ObjectBaseComparer<Fact>
    {
        ObjectCollectionComparer<Citation> _citationComparer;
        ObjectCollectionComparer<FactWitness> _witnessComparer;
        /// <summary>
        /// Compares the Ages collection of family facts item by item, using an AgeAtEventComparer
        /// set in the constructor; _ageInstanceComparer below compares the single AgeAtEvent of an
        /// individual fact.
        /// </summary>
        ObjectCollectionComparer<AgeAtEvent> _ageComparer;
        /// <summary>
        /// Only GetHashCode uses this; Equals checks Multimedia with
        /// LinqExtensions.AreSequencesEqual instead.
        /// </summary>
        StringCollectionComparer _multimediaComparer = new StringCollectionComparer();
        AddressComparer _addressComparer = new AddressComparer();
        AgeAtEventComparer _ageInstanceComparer = new AgeAtEventComparer();
        PlaceComparer _placeComparer = new PlaceComparer();
        ObjectCollectionComparer<Note> _noteComparer;
        PrivacyComparer _privacyComparer = new PrivacyComparer();
        CustomDateComparer _factDateComparer = new CustomDateComparer();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FactComparer()
        {
            // Each collection comparer gets its element comparer through an object initializer, so
            // citations, witnesses, notes and ages are matched item by item with the comparer for
            // a single object of that kind.
            _citationComparer = new ObjectCollectionComparer<Citation>() { Comparer = new CitationComparer() };
            _witnessComparer = new ObjectCollectionComparer<FactWitness>() { Comparer = new FactWitnessComparer() };
            _noteComparer = new ObjectCollectionComparer<Note>() { Comparer = new NoteComparer() };
            _ageComparer = new ObjectCollectionComparer<AgeAtEvent>() { Comparer = new AgeAtEventComparer() };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(Fact a, Fact b)
        {
            // Every check below returns as soon as it fails, so the first field that differs
            // decides the result and later fields are never read.
            if (a == null || b == null) return false;
            if (a.FactType != b.FactType) return false;
            if (!IsIdEqual(a, b)) return false;
            if (!LinqExtensions.AreSequencesEqual<string>(a.Multimedia, b.Multimedia)) return false;
            if (!StringExtensions.EqualsOrBothEmpty(a.Details, b.Details, false)) return false;
            if (!StringExtensions.EqualsOrBothEmpty(a.Cause, b.Cause, false)) return false;
            if (!StringExtensions.EqualsOrBothEmpty(a.Tag, b.Tag, false)) return false;
            if (!StringExtensions.EqualsOrBothEmpty(a.CustomFactTag, b.CustomFactTag, false)) return false;
            if (!StringExtensions.EqualsOrBothEmpty(a.ResponsibleAgency, b.ResponsibleAgency, false)) return false;
            if (!StringExtensions.EqualsOrBothEmpty(a.ReligiousAffiliation, b.ReligiousAffiliation, false)) return false;
            if (!_factDateComparer.Equals(a.FactDate, b.FactDate)) return false;
            // Notes and citations are compared through their inner Notes and Citations
            // collections, not through the objects that hold them.
            if (!_noteComparer.Equals(a.Notes.Notes, b.Notes.Notes)) return false;
            if (!_citationComparer.Equals(a.Citations.Citations, b.Citations.Citations)) return false;
            if (!_placeComparer.Equals(a.PlaceDetails, b.PlaceDetails)) return false;
            if (!_witnessComparer.Equals(a.Witnesses, b.Witnesses)) return false;
            if (!_addressComparer.Equals(a.FullAddress, b.FullAddress)) return false;
            if (!_privacyComparer.Equals(a.Privacy, b.Privacy)) return false;
            if (a.IsPrimary != b.IsPrimary) return false;
            // All shared fields matched, so the FactType now decides which extra fields must
            // match. Attribute facts need nothing more and reach the final return true; any type
            // not listed in the switch makes the pair unequal.
            FactType type = a.FactType;
            switch (type)
            {
                case FactType.LDS:
                case FactType.FamilyLDS:
                    // Both sides must be LDSFact instances; a fact that has an LDS type but is not
                    // that subclass makes the pair unequal.
                    var aLds = a as LDSFact;
                    if (aLds == null) return false;
                    var bLds = b as LDSFact;
                    if (bLds == null) return false;
                    if (aLds.TempleCode != bLds.TempleCode) return false;
                    // The first ordinance flag set on both sides decides the result, and only that
                    // ordinance's date status is compared. For example, two baptism facts with the
                    // same temple code and equal BaptismDateStatus return true in the baptism
                    // branch, and the endowment and sealing checks never run. A child sealing
                    // paired with a baptism matches no branch and ends in false.
                    if (aLds.IsChildSealingFact && bLds.IsChildSealingFact)
                    {
                        var acf = a as LDSChildSealingFact;
                        var bcf = b as LDSChildSealingFact;
                        if (acf == null || bcf == null) return false;
                        return acf.ChildSealingDateStatus == bcf.ChildSealingDateStatus;
                    }
                    if (aLds.IsBaptismFact && bLds.IsBaptismFact)
                    {
                        var abf = a as LDSBaptismFact;
                        var bbf = b as LDSBaptismFact;
                        if (abf == null || bbf == null) return false;
                        return abf.BaptismDateStatus == bbf.BaptismDateStatus;
                    }
                    if (aLds.IsEndowmentFact && bLds.IsEndowmentFact)
                    {
                        var aef = a as LDSEndowmentFact;
                        var bef = b as LDSEndowmentFact;
                        if (aef == null || bef == null) return false;
                        return aef.EndowmentDateStatus == bef.EndowmentDateStatus;
                    }
                    if (aLds.IsSpouseSealingFact && bLds.IsSpouseSealingFact)
                    {
                        var asf = a as LDSSpouseSealingFact;
                        var bsf = b as LDSSpouseSealingFact;
                        if (asf == null || bsf == null) return false;
                        return asf.SpouseSealingDateStatus == bsf.SpouseSealingDateStatus;
                    }
                    return false;
                case FactType.Individual:
                    // Individual facts carry one AgeAtEvent, which is compared directly.
                    return _ageInstanceComparer.Equals(a.AgeAtEvent, b.AgeAtEvent);
                case FactType.Family:
                    // Family facts carry a collection of ages, which is compared element by
                    // element.
                    return _ageComparer.Equals(a.Ages, b.Ages);
                case FactType.Attribute:
                    break;
                default:
                    return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode(Fact a)
        {
            unchecked
            {
                // A null string and an empty string both contribute 0, so two facts whose only
                // difference is null versus empty text get the same hash.
                int cause = string.IsNullOrEmpty(a.Cause) ? 0 : a.Cause.GetHashCode();
                int tag = string.IsNullOrEmpty(a.Tag) ? 0 : a.Tag.GetHashCode();
                int customFactTag = string.IsNullOrEmpty(a.CustomFactTag) ? 0 : a.CustomFactTag.GetHashCode();
                int chur = string.IsNullOrEmpty(a.ResponsibleAgency) ? 0 : a.ResponsibleAgency.GetHashCode();
                int rel = string.IsNullOrEmpty(a.ReligiousAffiliation) ? 0 : a.ReligiousAffiliation.GetHashCode();
                bool isPrimary = a.IsPrimary;

                // The hash starts at FNVHash.Offset, and each Combine folds one value into it
                // through the ref parameter, so the result depends on the order of these calls.
                // The id goes in first, through GetIdHashCode.
                int hashCode = FNVHash.Offset;
                GetIdHashCode(a, ref hashCode);
                FNVHash.Combine(ref hashCode, cause);
                FNVHash.Combine(ref hashCode, tag);
                FNVHash.Combine(ref hashCode, customFactTag);
                FNVHash.Combine(ref hashCode, chur);
                FNVHash.Combine(ref hashCode, rel);
                FNVHash.Combine(ref hashCode, isPrimary.GetHashCode());
                FNVHash.Combine(ref hashCode, _factDateComparer.GetHashCode(a.FactDate));
                FNVHash.Combine(ref hashCode, _noteComparer.GetHashCode(a.Notes.Notes));
                FNVHash.Combine(ref hashCode, _citationComparer.GetHashCode(a.Citations.Citations));
                FNVHash.Combine(ref hashCode, _witnessComparer.GetHashCode(a.Witnesses));
                FNVHash.Combine(ref hashCode, _addressComparer.GetHashCode(a.FullAddress));
                FNVHash.Combine(ref hashCode, _placeComparer.GetHashCode(a.PlaceDetails));
                FNVHash.Combine(ref hashCode, _multimediaComparer.GetHashCode(a.Multimedia));
                FNVHash.Combine(ref hashCode, _privacyComparer.GetHashCode(a.Privacy));
                FactType type = a.FactType;
                // This follows the type switch in Equals, with two differences. Every ordinance
                // flag that is set adds its date status, not just the first one set. Types with no
                // case here, Attribute among them, add nothing beyond the shared fields.
                switch (type)
                {
                    case FactType.LDS:
                    case FactType.FamilyLDS:
                        var ldsfact = a as LDSFact;
                        // A fact with an LDS type that is not an LDSFact adds no subtype values
                        // here and keeps the hash built so far.
                        if (ldsfact == null) break;
                        FNVHash.Combine(ref hashCode, ldsfact.TempleCode.GetHashCode());
                        if (ldsfact.IsChildSealingFact)
                        {
                            var fact = a as LDSChildSealingFact;
                            if (fact != null)
                                FNVHash.Combine(ref hashCode, fact.ChildSealingDateStatus.GetHashCode());
                        }
                        if (ldsfact.IsBaptismFact)
                        {
                            var fact = a as LDSBaptismFact;
                            if (fact != null)
                                FNVHash.Combine(ref hashCode, fact.BaptismDateStatus.GetHashCode());
                        }
                        if (ldsfact.IsEndowmentFact)
                        {
                            var fact = a as LDSEndowmentFact;
                            if (fact != null)
                                FNVHash.Combine(ref hashCode, fact.EndowmentDateStatus.GetHashCode());
                        }
                        if (ldsfact.IsSpouseSealingFact)
                        {
                            var fact = a as LDSSpouseSealingFact;
                            if (fact != null)
                                FNVHash.Combine(ref hashCode, fact.SpouseSealingDateStatus.GetHashCode());
                        }
                        break;
                    case FactType.Individual:
                        FNVHash.Combine(ref hashCode, _ageInstanceComparer.GetHashCode(a.AgeAtEvent));
                        break;
                    case FactType.Family:
                        FNVHash.Combine(ref hashCode, _ageComparer.GetHashCode(a.Ages));
                        break;
                }
                return hashCode;
            }
        }
    }

    /// <summary>
    /// Element comparer for the citation collections inside FactComparer. It checks a citation's
    /// id, source, page, text, date, role, quality, event, notes and multimedia.
    /// </summary>
    class CitationComparer : ObjectBaseComparer<Citation>
    {
        ObjectCollectionComparer<Note> _noteComparer;
        CustomDateComparer _comparer = new CustomDateComparer();
        StringCollectionComparer _multimediaComparer = new StringCollectionComparer();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CitationComparer()
        {
            // The note comparer compares each citation's notes item by item with NoteComparer, as
            // FactComparer does for a fact's notes.
            _noteComparer = new ObjectCollectionComparer<Note>() { Comparer = new NoteComparer() };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(Citation a, Citation b)
        {
            // As in FactComparer, each failed check returns at once, so the first field that
            // differs ends the comparison.
            if (a == null || b == null) return false;
            if (!IsIdEqual(a, b)) return false;
            if (!LinqExtensions.AreSequencesEqual<string>(a.Multimedia, b.Multimedia)) return false;
            if (!StringExtensions.EqualsOrBothEmpty(a.Source, b.Source, false)) return false;
            if (!StringExtensions.EqualsOrBothEmpty(a.Page, b.Page, false)) return false;
            if (!StringExtensions.EqualsOrBothEmpty(a.Text, b.Text, false)) return false;
            if (!_comparer.Equals(a.Date, b.Date)) return false;
            if (!StringExtensions.EqualsOrBothEmpty(a.CustomRole, b.CustomRole, false)) return false;
            // RoleInEvent, Quality and Event are compared by value with !=, with no sub-comparer.
            if (a.RoleInEvent != b.RoleInEvent) return false;
            if (a.Quality != b.Quality) return false;
            if (a.Event != b.Event) return false;
            if (!_noteComparer.Equals(a.Notes.Notes, b.Notes.Notes)) return false;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode(Citation a)
        {
            unchecked
            {
                // A null string and an empty string both map to 0, so a citation with a null Page
                // hashes the same as one with an empty Page.
                int source = string.IsNullOrEmpty(a.Source) ? 0 : a.Source.GetHashCode();
                int page = string.IsNullOrEmpty(a.Page) ? 0 : a.Page.GetHashCode();
                int text = string.IsNullOrEmpty(a.Text) ? 0 : a.Text.GetHashCode();
                int customRole = string.IsNullOrEmpty(a.CustomRole) ? 0 : a.CustomRole.GetHashCode();
                EventType descriptor = a.Event;

                // The fields are folded in a fixed order, starting with the id. Multimedia goes in
                // last, through StringCollectionComparer, while Equals checks it with
                // AreSequencesEqual.
                int hashCode = FNVHash.Offset;
                GetIdHashCode(a, ref hashCode);
                FNVHash.Combine(ref hashCode, source);
                FNVHash.Combine(ref hashCode, page);
                FNVHash.Combine(ref hashCode, text);
                FNVHash.Combine(ref hashCode, descriptor.GetHashCode());
                FNVHash.Combine(ref hashCode, customRole);
                FNVHash.Combine(ref hashCode, _comparer.GetHashCode(a.Date));
                Quality quality = a.Quality;
                FNVHash.Combine(ref hashCode, quality.GetHashCode());
                FNVHash.Combine(ref hashCode, a.RoleInEvent.GetHashCode());
                FNVHash.Combine(ref hashCode, _noteComparer.GetHashCode(a.Notes.Notes));
                FNVHash.Combine(ref hashCode, _multimediaComparer.GetHashCode(a.Multimedia));
                return hashCode;
            }
        }
    }
}
