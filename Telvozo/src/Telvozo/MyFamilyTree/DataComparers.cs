using System;
using System.Collections;
using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Implements IEqualityComparer for SourceDataEvent class.
    /// </summary>
    class SourceDataEventComparer : ObjectBaseComparer<SourceDataEvent>
    {
        /// <summary>
        /// One date comparer is kept per instance and used by both Equals and GetHashCode, so dates
        /// are judged the same way in both.
        /// </summary>
        CustomDateComparer _customDateComparer = new CustomDateComparer();

        /// <summary>
        /// Compares the given SourceDataEvent objects.
        /// </summary>
        /// <param name="x">An SourceDataEvent to compare.</param>
        /// <param name="y">An SourceDataEvent to compare.</param>
        /// <returns>True if the objects are equals; otherwise false.</returns>
        public override bool Equals(SourceDataEvent x, SourceDataEvent y)
        {
            // Either argument being null makes the result false, so two null events never compare
            // equal.
            if (x == null)
                return false;
            if (y == null)
                return false;
            // Checks run cheapest first and stop at the first mismatch, so the date and place
            // comparers run only for events whose ids match.
            if (!IsIdEqual(x, y))
                return false;
            if (!_customDateComparer.Equals(x.DatePeriod, y.DatePeriod))
                return false;
            if (!x.Place.EqualsOrBothEmpty(y.Place, false))
                return false;
            if (x.Descriptor != y.Descriptor)
                return false;

            return true;
        }

        /// <summary>
        /// Generates a hash code for this an SourceDataEvent object.
        /// </summary>
        /// <param name="x">An SourceDataEvent to hash.</param>
        /// <returns>A hash code for the SourceDataEvent object.</returns>
        public override int GetHashCode(SourceDataEvent x)
        {
            int result;
            var hash = FNVHash.Offset;
            // The id from the base comparer is folded in first. Every event is hashed in the same
            // order, so equal events still get equal hashes.
            GetIdHashCode(x, ref hash);
            // A null and an empty place both contribute 0 and hash alike. A null event throws
            // here, since x is used without a check.
            result = (!string.IsNullOrEmpty(x.Place) ? x.Place.GetHashCode() : 0);
            FNVHash.Add(ref hash, result);
            FNVHash.Add(ref hash, x.Descriptor.GetHashCode());
            FNVHash.Add(ref hash, _customDateComparer.GetHashCode(x.DatePeriod));

            return hash;
        }
    }

    /// <summary>
    /// Implements IEqualityComparer for Place class.
    /// </summary>
    class PlaceComparer : IEqualityComparer<Place>
    {
        /// <summary>
        /// The notes comparer is built once per PlaceComparer and reused for every call.
        /// </summary>
        ObjectCollectionComparer<Note> _noteCollectionComparer = new ObjectCollectionComparer<Note> { Comparer = new NoteComparer() };

        /// <summary>
        /// Compares the given Place objects.
        /// </summary>
        /// <param name="x">An Place to compare.</param>
        /// <param name="y">An Place to compare.</param>
        /// <returns>True if the objects are equals; otherwise false.</returns>
        public bool Equals(Place x, Place y)
        {
            // Two null places compare unequal, so a null place never matches anything.
            if (x == null)
                return false;
            if (y == null)
                return false;
            if (!x.Description.EqualsOrBothEmpty(y.Description, false))
                return false;
            // Notes is dereferenced without a check, so a place whose Notes is null throws here
            // and in GetHashCode.
            if (!_noteCollectionComparer.Equals(x.Notes.Notes, y.Notes.Notes))
                return false;
            if (!x.Latitude.EqualsOrBothEmpty(y.Latitude, false))
                return false;
            if (!x.Longitude.EqualsOrBothEmpty(y.Longitude, false))
                return false;

            return true;
        }

        /// <summary>
        /// Generates a hash code for this an Place object.
        /// </summary>
        /// <param name="x">An Place to hash.</param>
        /// <returns>A hash code for the Place object.</returns>
        public int GetHashCode(Place x)
        {
            int result;
            var hash = FNVHash.Offset;
            // Null and empty text fields each contribute 0, so a missing description, latitude or
            // longitude hashes the same either way.
            result = (!string.IsNullOrEmpty(x.Description) ? x.Description.GetHashCode() : 0);
            FNVHash.Add(ref hash, result);
            result = (!string.IsNullOrEmpty(x.Latitude) ? x.Latitude.GetHashCode() : 0);
            FNVHash.Add(ref hash, result);
            result = (!string.IsNullOrEmpty(x.Longitude) ? x.Longitude.GetHashCode() : 0);
            FNVHash.Add(ref hash, result);
            FNVHash.Add(ref hash, _noteCollectionComparer.GetHashCode(x.Notes.Notes));

            return hash;
        }
    }

    /// <summary>
    /// Implements IEqualityComparer for Privacy class.
    /// </summary>
    class PrivacyComparer : IEqualityComparer<Privacy>
    {
        /// <summary>
        /// Compares the given Privacy objects.
        /// </summary>
        /// <param name="x">An Privacy to compare.</param>
        /// <param name="y">An Privacy to compare.</param>
        /// <returns>True if the objects are equals; otherwise false.</returns>
        public bool Equals(Privacy x, Privacy y)
        {
            // Two null privacy records compare unequal.
            if (x == null)
                return false;
            if (y == null)
                return false;
            if (x.IsReadOnly != y.IsReadOnly)
                return false;
            if (x.IsPrivate != y.IsPrivate)
                return false;

            return true;
        }

        /// <summary>
        /// Generates a hash code for this an Privacy object.
        /// </summary>
        /// <param name="x">An Privacy to hash.</param>
        /// <returns>A hash code for the Privacy object.</returns>
        public int GetHashCode(Privacy x)
        {
            // Both flags feed the hash in a fixed order, so swapping the two flag values changes
            // the result.
            var hash = FNVHash.Offset;
            FNVHash.Add(ref hash, x.IsReadOnly.GetHashCode());
            FNVHash.Add(ref hash, x.IsPrivate.GetHashCode());

            return hash;
        }
    }

    /// <summary>
    /// Implements IEqualityComparer for Biology class.
    /// </summary>
    class BiologyComparer : IEqualityComparer<Biology>
    {
        /// <summary>
        /// The four collection comparers are created once per BiologyComparer. Each wraps the item
        /// comparer for its element type.
        /// </summary>
        ObjectCollectionComparer<Note> _noteCollectionComparer = new ObjectCollectionComparer<Note> { Comparer = new NoteComparer() };
        ObjectCollectionComparer<YDNA> _ydnaCollectionComparer = new ObjectCollectionComparer<YDNA> { Comparer = new YDNAComparer() };
        ObjectCollectionComparer<AtDNA> _atdnaCollectionComparer = new ObjectCollectionComparer<AtDNA> { Comparer = new AtDNAComparer() };
        ObjectCollectionComparer<MtDNA> _mtdnaCollectionComparer = new ObjectCollectionComparer<MtDNA> { Comparer = new MtDNAComparer() };

        /// <summary>
        /// Compares the given Biology objects.
        /// </summary>
        /// <param name="x">An Biology to compare.</param>
        /// <param name="y">An Biology to compare.</param>
        /// <returns>True if the objects are equals; otherwise false.</returns>
        public bool Equals(Biology x, Biology y)
        {
            // Two null biology records compare unequal.
            if (x == null)
                return false;
            if (y == null)
                return false;
            // The scalar traits are checked before the note and DNA collections, so most
            // mismatches stop early and skip the collection walks.
            if (x.Gender != y.Gender)
                return false;
            if (x.BloodGroup != y.BloodGroup)
                return false;
            if (x.LeftEyeColor != y.LeftEyeColor)
                return false;
            if (x.RightEyeColor != y.RightEyeColor)
                return false;
            if (x.HairColor != y.HairColor)
                return false;
            // Notes is dereferenced without a check, so a null Notes throws here and in
            // GetHashCode.
            if (!_noteCollectionComparer.Equals(x.Notes.Notes, y.Notes.Notes))
                return false;
            if (!_ydnaCollectionComparer.Equals(x.YDNA, y.YDNA))
                return false;
            if (!_atdnaCollectionComparer.Equals(x.AtDNA, y.AtDNA))
                return false;
            if (!_mtdnaCollectionComparer.Equals(x.MtDNA, y.MtDNA))
                return false;

            return true;
        }

        /// <summary>
        /// Generates a hash code for this an Biology object.
        /// </summary>
        /// <param name="x">An Biology to hash.</param>
        /// <returns>A hash code for the Biology object.</returns>
        public int GetHashCode(Biology x)
        {
            var hash = FNVHash.Offset;
            FNVHash.Add(ref hash, x.Gender.GetHashCode());
            FNVHash.Add(ref hash, x.BloodGroup.GetHashCode());
            // The right eye is hashed before the left, unlike the order in Equals. Only a fixed
            // order across all objects matters, so this still gives equal hashes for equal
            // records.
            FNVHash.Add(ref hash, x.RightEyeColor.GetHashCode());
            FNVHash.Add(ref hash, x.LeftEyeColor.GetHashCode());
            FNVHash.Add(ref hash, x.HairColor.GetHashCode());
            FNVHash.Add(ref hash, _ydnaCollectionComparer.GetHashCode(x.YDNA));
            FNVHash.Add(ref hash, _atdnaCollectionComparer.GetHashCode(x.AtDNA));
            FNVHash.Add(ref hash, _mtdnaCollectionComparer.GetHashCode(x.MtDNA));
            // Notes are added last. Moving any line changes every stored hash value but not which
            // records hash alike.
            FNVHash.Add(ref hash, _noteCollectionComparer.GetHashCode(x.Notes.Notes));

            return hash;
        }
    }
}
