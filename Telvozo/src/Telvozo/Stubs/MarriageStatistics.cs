/*
 * Caches marriage statistics for a family tree in static fields and exposes them as read-only
 * properties of a lazily created singleton. Invalidate first resets each cached field except the
 * two readonly ones to an empty object. It then hands twelve calculation delegates to
 * ViewDistributedBase. The two calculations shown each rebuild one PersonCount from
 * FamilyTreeData.Instance.People. Because the fields are static, every instance reads the same
 * values, and any property read before Invalidate has ever run returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;
using Telvozo.Listeners;
using Telvozo.Shared;

namespace Telvozo.Stubs
{
    partial class MarriageStatistics : PropertyChangedBase
    {
        private static readonly object m_ServiceProxy;
        private static readonly object errorProxy;
        private static PersonCount mostMarriedMale;
        private static PersonCount mostMarriedFemale;
        /// <summary>
        /// Read only by MarriagesByDecade, as the fallback when the decade list is null or too
        /// long.
        /// </summary>
        private static IEnumerable<NameCount> marriagesByCentury;
        private static IEnumerable<NameCount> marriagesByDecade;
        private static IEnumerable<NameCount> marriagesByMonth;
        private static NameCountSeries marriageCountMale;
        private static NameCountSeries marriageCountFemale;
        private static NameCountSeries ageAtFirstMarriageMale;
        private static NameCountSeries ageAtFirstMarriageFemale;
        private static PersonCount youngestMaleWhenMarried;
        private static PersonCount youngestFemaleWhenMarried;
        private static PersonCount oldestMaleWhenMarried;
        private static PersonCount oldestFemaleWhenMarried;
        /// <summary>
        /// Backing field for Instance, created on the first read of that property.
        /// </summary>
        private static MarriageStatistics instance;

        public PersonCount MostMarriedMale
        {
            get { return mostMarriedMale; }
        }
        public PersonCount MostMarriedFemale
        {
            get { return mostMarriedFemale; }
        }

        public IEnumerable<NameCount> MarriagesByDecade
        {
            get
            {
                // Count() enumerates marriagesByDecade on every read. With 24 decade entries the
                // decade list is returned. With 25 or more, or when it is null, marriagesByCentury
                // is returned instead, and that is null if Invalidate has never run.
                return (marriagesByDecade != null && marriagesByDecade.Count() < 25) ? marriagesByDecade : marriagesByCentury;
            }
        }

        public IEnumerable<NameCount> MarriagesByMonth
        {
            get { return marriagesByMonth; }
        }

        public PersonCount YoungestMaleWhenMarried
        {
            get { return youngestMaleWhenMarried; }
        }
        public PersonCount YoungestFemaleWhenMarried
        {
            get { return youngestFemaleWhenMarried; }
        }
        public PersonCount OldestMaleWhenMarried
        {
            get { return oldestMaleWhenMarried; }
        }
        public PersonCount OldestFemaleWhenMarried
        {
            get { return oldestFemaleWhenMarried; }
        }
        /// <summary>
        /// The List&lt;NameCountSeries&gt; converts covariantly to the declared type, so
        /// NameCountSeries must be usable as an IEnumerable&lt;NameCount&gt;. A list read before
        /// Invalidate keeps references to the old series objects, because Invalidate replaces the
        /// fields rather than clearing the series.
        /// </summary>
        public IEnumerable<IEnumerable<NameCount>> AgeAtFirstMarriageCount
        {
            get
            {
                // A new two-item list is built on every read, with ageAtFirstMarriageMale always first,
                // so consumers can rely on that position.
                return new List<NameCountSeries>() { ageAtFirstMarriageMale, ageAtFirstMarriageFemale };
            }
        }
        public IEnumerable<IEnumerable<NameCount>> MarriageCount
        {
            get
            {
                // Like AgeAtFirstMarriageCount, this builds a fresh list each time, with
                // marriageCountMale first and marriageCountFemale second.
                return new List<NameCountSeries>() { marriageCountMale, marriageCountFemale };
            }
        }

        public static MarriageStatistics Instance
        {
            // The ?? assignment creates the instance on the first read, and later reads return
            // that same object.
            get { return instance ?? (instance = new MarriageStatistics()); }
        }

        internal void FlagDateChanged()
        {
            // Ten calls in a fixed order, each passing this instance together with what
            // ExcludeDistributedBase returns for its numeric argument.
            CustomizeDistributedBase(this, ExcludeDistributedBase(175978));
            CustomizeDistributedBase(this, ExcludeDistributedBase(176014));
            CustomizeDistributedBase(this, ExcludeDistributedBase(176052));
            CustomizeDistributedBase(this, ExcludeDistributedBase(176086));
            CustomizeDistributedBase(this, ExcludeDistributedBase(176124));
            CustomizeDistributedBase(this, ExcludeDistributedBase(176174));
            CustomizeDistributedBase(this, ExcludeDistributedBase(176228));
            CustomizeDistributedBase(this, ExcludeDistributedBase(176274));
            CustomizeDistributedBase(this, ExcludeDistributedBase(176324));
            CustomizeDistributedBase(this, ExcludeDistributedBase(176374));
        }
        internal static void Invalidate()
        {
            // Thirteen fields are replaced before the calculations are handed off. Until a
            // calculation assigns its field, getters return an empty object, not a result computed
            // from earlier data.
            oldestMaleWhenMarried = new PersonCount();
            youngestMaleWhenMarried = new PersonCount();
            mostMarriedMale = new PersonCount();
            ageAtFirstMarriageMale = new NameCountSeries();
            marriagesByCentury = new List<NameCount>();
            oldestFemaleWhenMarried = new PersonCount();
            mostMarriedFemale = new PersonCount();
            youngestFemaleWhenMarried = new PersonCount();
            ageAtFirstMarriageFemale = new NameCountSeries();
            marriagesByDecade = new List<NameCount>();
            marriageCountFemale = new NameCountSeries();
            marriagesByMonth = new List<NameCount>();
            marriageCountMale = new NameCountSeries();
            // The array holds twelve delegates, and ViewDistributedBase decides how and when they
            // run.
            ViewDistributedBase(new Action[]
            {
                CalculateYoungestMaleWhenMarried, CalculateYoungestFemaleWhenMarried, CalculateOldestMaleWhenMarried, CalculateOldestFemaleWhenMarried, CalculateMostMarriedMale, CalculateMostMarriedFemale,
                CalculateMarriagesByMonth, CalculateMarriagesByDecade, CalculateMarriageCountMale, CalculateMarriageCountFemale, CalculateAgeAtFirstMarriageMale, CalculateAgeAtFirstMarriageFemale
            });
        }

        static void CalculateMostMarriedMale()
        {
            // People passes through three predicates from PolicySchemaDeSerializer.instanceValue
            // in order and is then sorted descending by the LoginObject key. FirstOrDefault yields
            // null when no person passes every filter, and each label below checks for that.
            var person = FamilyTreeData.Instance.People
                .Where(PolicySchemaDeSerializer.instanceValue.SelectObject)
                .Where(PolicySchemaDeSerializer.instanceValue.StopObject)
                .Where(PolicySchemaDeSerializer.instanceValue.ResetObject)
                .OrderByDescending(PolicySchemaDeSerializer.instanceValue.LoginObject).FirstOrDefault();
            // With a match, the localized text is used as a format string with person.Spouses as
            // its only argument. Without one, a plain localized text is used, so Label1 is never
            // left unset.
            var peopleLabel1 = (person == null) ? (MyFamilyTreeLocalization.LocalizationManager.GetStringWithFallBack("MostPopularHusband")) : string.Format(MyFamilyTreeLocalization.LocalizationManager.GetStringWithFallBack("MostPopularHusbandMarriages"), person.Spouses);
            var peopleLabel2 = (person == null) ? (null as string) : person.PrimaryName.NamesSurname;
            var nameCount = new PersonCount();
            nameCount.Label1 = peopleLabel1;
            nameCount.Label2 = peopleLabel2;
            nameCount.Label3 = (person == null) ? (null as string) : person.SpousesRelationshipText;
            // The shared field is assigned only after all three labels are set.
            mostMarriedMale = nameCount;
        }

        static void CalculateMostMarriedFemale()
        {
            // Same pattern as CalculateMostMarriedMale, with a different set of filters and sort key. On a tie,
            // the first match in People is kept.
            var person = FamilyTreeData.Instance.People
                .Where(PolicySchemaDeSerializer.instanceValue.PatchObject)
                .Where(PolicySchemaDeSerializer.instanceValue.VisitObject)
                .Where(PolicySchemaDeSerializer.instanceValue.ValidateObject)
                .OrderByDescending(PolicySchemaDeSerializer.instanceValue.ChangeObject).FirstOrDefault();
            var peopleLabel1 = (person == null) ? (MyFamilyTreeLocalization.LocalizationManager.GetStringWithFallBack("MostPopularHusband")) : string.Format(MyFamilyTreeLocalization.LocalizationManager.GetStringWithFallBack("MostPopularHusbandMarriages"), person.Spouses);
            // When no person matches, Label2 and Label3 stay null while Label1 still holds the
            // fallback text.
            var peopleLabel2 = (person == null) ? (null as string) : person.PrimaryName.NamesSurname;
            var nameCount = new PersonCount();
            nameCount.Label1 = peopleLabel1;
            nameCount.Label2 = peopleLabel2;
            nameCount.Label3 = (person == null) ? (null as string) : person.SpousesRelationshipText;
            // Replaces the empty object that Invalidate placed here, and is only assigned once
            // all labels are set.
            mostMarriedFemale = nameCount;
        }
    }
}
