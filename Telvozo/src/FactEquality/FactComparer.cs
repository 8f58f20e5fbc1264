/*
 * Compares two Fact records field by field and builds a hash that agrees with that comparison.
 * Equals first rejects null input, then matches the IsFamily, DidNotHappen and IsLdsFact flags, so
 * each later flag-dependent branch can read x's flags alone. Nested values go through comparers
 * from two registries, several of them cast to concrete comparer types. GetHashCode mixes in only
 * part of the compared fields and stops early for facts that did not happen and for LDS facts, so
 * some unequal facts share a hash.
 */
using App.Hashing;
using Telvozo.MyFamilyTree;
using DistanceCalculators;
using PlaceEquality;
using PrivacyEquality;

namespace FactEquality
{
    internal class FactComparer : ObjectBaseComparer<Fact>
    {
        public override bool Equals(Fact x, Fact y)
        {
            // There is no reference-equality shortcut here, so a null on either side, including
            // both, yields false.
            if (x == null || y == null)
                return false;

            // After this check y carries the same three flags as x, which every later branch
            // relies on.
            if (x.IsFamily != y.IsFamily || x.DidNotHappen != y.DidNotHappen || x.IsLdsFact != y.IsLdsFact)
                return false;

            // Identity check from ObjectBaseComparer; GetIdHashCode is its hashing counterpart and
            // seeds GetHashCode below.
            if (!IsIdEqual(x, y))
                return false;

            var strings = StringComparers.GetOrdinal();
            if (!strings.Equals(x.Tag, y.Tag) || !strings.Equals(x.TagType, y.TagType))
                return false;

            if (!App.Comparers.ComparerRegistry.GetNoteComparer().Equals(x.Notes.Notes, y.Notes.Notes))
                return false;

            if (!App.Comparers.ComparerRegistry.GetCitationComparer().Equals(x.Citations.Citations, y.Citations.Citations))
                return false;

            // The result of Comparers2's GetResearchComparer is cast to a CustomDate comparer,
            // which throws InvalidCastException if the object is of another type; the same
            // instance also compares FactDate further down.
            var dates = (ObjectBaseComparer<CustomDate>)Comparers2.ComparerRegistry.GetResearchComparer();
            // FactDatePeriod counts only for facts marked as not having happened and is ignored
            // for all others.
            if (x.DidNotHappen && !dates.Equals(x.FactDatePeriod, y.FactDatePeriod))
                return false;

            if (x.IsLdsFact && (!strings.Equals(x.Temple, y.Temple) || x.DateStatus != y.DateStatus || x.StatusDate != y.StatusDate))
                return false;

            // FamilyId counts only when FactValidator.MayNameChildFamily accepts x; y's flags already match x at
            // this point.
            if (FactValidator.MayNameChildFamily(x) && !strings.Equals(x.FamilyId, y.FamilyId))
                return false;

            if (!App.Comparers.ComparerRegistry.GetStringValueComparer().Equals(x.Multimedia, y.Multimedia))
                return false;

            if (!strings.Equals(x.Details, y.Details)
                || !strings.Equals(x.Cause, y.Cause)
                || !strings.Equals(x.ResponsibleAgency, y.ResponsibleAgency)
                || !strings.Equals(x.ReligiousAffiliation, y.ReligiousAffiliation))
                return false;

            // The cast result is a PlaceComparer, whose Equals returns false on any null, so two
            // facts that both lack PlaceDetails never compare equal.
            var places = (PlaceEquality.PlaceComparer)Comparers2.ComparerRegistry.GetCitationComparer();
            if (!places.Equals(x.PlaceDetails, y.PlaceDetails))
                return false;

            if (!App.Comparers.ComparerRegistry.GetAssociationComparer().Equals(x.Associations, y.Associations))
                return false;

            if (!dates.Equals(x.FactDate, y.FactDate))
                return false;

            var addresses = (ObjectBaseComparer<Address>)Comparers2.ComparerRegistry.GetNoteComparer();
            if (!addresses.Equals(x.Address, y.Address))
                return false;

            // PrivacyComparer also returns false on a null, so a missing Privacy on either fact
            // makes the facts unequal.
            var privacy = (PrivacyEquality.PrivacyComparer)Comparers2.ComparerRegistry.GetChildRefComparer();
            if (!privacy.Equals(x.Privacy, y.Privacy))
                return false;

            if (x.IsPrimary != y.IsPrimary)
                return false;

            // Family facts compare their Ages collection; all other facts compare the single
            // AgeAtEvent through the comparer from Comparers2's GetSpouseRefComparer.
            if (x.IsFamily)
                return App.Comparers.ComparerRegistry.GetAgeAtEventComparer().Equals(x.Ages, y.Ages);

            var ages = (ObjectBaseComparer<AgeAtEvent>)Comparers2.ComparerRegistry.GetSpouseRefComparer();
            return ages.Equals(x.AgeAtEvent, y.AgeAtEvent);
        }

        public override int GetHashCode(Fact x)
        {
            var strings = StringComparers.GetOrdinal();
            // Seeded from the base class's id hash instead of Fnv1aHasher.Offset; each value mixed
            // in is also compared by Equals under the same flag conditions, which keeps equal
            // facts on equal hashes.
            int hash = GetIdHashCode(x);
            Fnv1aHasher.Combine(ref hash, x.DidNotHappen.GetHashCode());
            Fnv1aHasher.Combine(ref hash, strings.GetHashCode(x.Tag));
            Fnv1aHasher.Combine(ref hash, strings.GetHashCode(x.TagType));
            Fnv1aHasher.Combine(ref hash, App.Comparers.ComparerRegistry.GetNoteComparer().GetHashCode(x.Notes.Notes));
            Fnv1aHasher.Combine(ref hash, App.Comparers.ComparerRegistry.GetCitationComparer().GetHashCode(x.Citations.Citations));

            var dates = (ObjectBaseComparer<CustomDate>)Comparers2.ComparerRegistry.GetResearchComparer();
            // Facts that did not happen stop after the date period. Example: two such facts that
            // agree on every value hashed so far and on FactDatePeriod but differ in PlaceDetails
            // get the same hash, and Equals then tells them apart.
            if (x.DidNotHappen)
            {
                Fnv1aHasher.Combine(ref hash, dates.GetHashCode(x.FactDatePeriod));
                return hash;
            }

            var places = (PlaceEquality.PlaceComparer)Comparers2.ComparerRegistry.GetCitationComparer();
            Fnv1aHasher.Combine(ref hash, places.GetHashCode(x.PlaceDetails));

            // LDS facts end after their status values; Temple is compared by Equals but not
            // hashed, which is allowed because unequal objects may share a hash.
            if (x.IsLdsFact)
            {
                Fnv1aHasher.Combine(ref hash, x.DateStatus.GetHashCode());
                Fnv1aHasher.Combine(ref hash, x.StatusDate.GetHashCode());
                return hash;
            }

            if (FactValidator.MayNameChildFamily(x))
                Fnv1aHasher.Combine(ref hash, strings.GetHashCode(x.FamilyId));

            Fnv1aHasher.Combine(ref hash, dates.GetHashCode(x.FactDate));
            Fnv1aHasher.Combine(ref hash, strings.GetHashCode(x.Cause));
            Fnv1aHasher.Combine(ref hash, strings.GetHashCode(x.ResponsibleAgency));
            Fnv1aHasher.Combine(ref hash, strings.GetHashCode(x.ReligiousAffiliation));
            Fnv1aHasher.Combine(ref hash, x.IsPrimary.GetHashCode());
            Fnv1aHasher.Combine(ref hash, App.Comparers.ComparerRegistry.GetAssociationComparer().GetHashCode(x.Associations));

            var addresses = (ObjectBaseComparer<Address>)Comparers2.ComparerRegistry.GetNoteComparer();
            Fnv1aHasher.Combine(ref hash, addresses.GetHashCode(x.Address));
            Fnv1aHasher.Combine(ref hash, App.Comparers.ComparerRegistry.GetStringValueComparer().GetHashCode(x.Multimedia));

            var privacy = (PrivacyEquality.PrivacyComparer)Comparers2.ComparerRegistry.GetChildRefComparer();
            Fnv1aHasher.Combine(ref hash, privacy.GetHashCode(x.Privacy));

            // Same IsFamily split as at the end of Equals, so the hash draws on the same age value
            // that Equals compares.
            if (x.IsFamily)
            {
                Fnv1aHasher.Combine(ref hash, App.Comparers.ComparerRegistry.GetAgeAtEventComparer().GetHashCode(x.Ages));
            }
            else
            {
                var ages = (ObjectBaseComparer<AgeAtEvent>)Comparers2.ComparerRegistry.GetSpouseRefComparer();
                Fnv1aHasher.Combine(ref hash, ages.GetHashCode(x.AgeAtEvent));
            }
            return hash;
        }
    }
}
