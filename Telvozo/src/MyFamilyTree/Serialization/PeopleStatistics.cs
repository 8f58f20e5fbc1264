/*
 * Builds summary counts of the people in FamilyTreeData.Instance.People as NameCount name/count
 * pairs: the most common surnames, people per gender, living against deceased, and people per age
 * group. Each method reads the shared People collection at the moment it is called. Lookups are
 * built straight away, but results made with Select are only produced when enumerated, so
 * localized names are fetched at that point. The constructor runs two static helpers, in a fixed
 * order, before the object is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using Telvozo.MyFamilyTree;
using MyFamilyTree.Workers;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Telvozo.Listeners;

namespace MyFamilyTree.Serialization {
    internal partial class PeopleStatistics {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PeopleStatistics() {
            // Runs the static ContextPublisherStub helper first, then hands the new instance to
            // CompareDistributedResolver.
            PostDistributedResolver();
            CompareDistributedResolver(this);
        }

        internal static void CompareDistributedResolver(object instance)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PostDistributedResolver() {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StopDistributedResolver() {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ConcatDistributedResolver() {
            return false;
        }
        internal IEnumerable<NameCount> GetTopNames() {
            // Surnames are trimmed before grouping, so "Smith " and "Smith" count together. Null
            // or blank surnames are skipped, and only names shared by two or more people are kept.
            // The result is sorted by count, highest first, and cut to 15. Both sorts are stable,
            // so names with equal counts keep the order in which each first appeared. Example:
            // three Smiths and one Jones give a single entry, Smith 3.
            return FamilyTreeData.Instance.People.Where(person => !string.IsNullOrWhiteSpace(person.PrimaryName.Surname)).GroupBy(person => person.PrimaryName.Surname.Trim()).OrderBy(group => group.Count()).Where(group => group.Count() > 1).OrderByDescending(group => group.Count()).Select(group => new NameCount { Name = group.Key, Count = group.Count() }).Take(15);
        }

        internal IEnumerable<NameCount> GenderDistribution {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                var peopleByGender = FamilyTreeData.Instance.People.Select(person => person).ToLookup(person => person.Biology.Gender);
                // NotYetKnown and Unknown are left out, and the order follows the localized names,
                // so it changes with the UI culture. A gender with no people still appears with
                // Count 0, because the lookup indexer returns an empty sequence for a missing key.
                return Enum.GetValues(typeof(Gender)).Cast<Gender>().Where(gender => gender != Gender.NotYetKnown && gender != Gender.Unknown).OrderBy(gender => (string)EnumLocalizationExtensions.LocalizedValue(gender)).Select(
                          gender => new NameCount {
                              Name = (string)EnumLocalizationExtensions.LocalizedValue(gender),
                              Count = peopleByGender[gender].Count(),
                          });
            }
        }
        internal IEnumerable<NameCount> GetLivingDeceasedCounts() {
            // Always gives exactly two entries, Living first. A side with nobody in it counts 0
            // instead of failing.
            ILookup<bool, Person> lookup = FamilyTreeData.Instance.People.Select(person => person).ToLookup(person => person.IsLiving);
            return new List<NameCount> 
            { new NameCount { Name = Resources.Living, Count = lookup[true].Count() },
              new NameCount { Name = Resources.Deceased, Count = lookup[false].Count() } 
            };

        }

        internal IEnumerable<NameCount> GetAgeGroupCounts() {
            var peopleByAgeGroup = FamilyTreeData.Instance.People.Select(person => person).ToLookup(person => person.AgeGroup);
            // Every AgeGroup except Error appears, ordered by underlying enum value, with 0 for
            // empty groups. People whose AgeGroup is Error are counted in no entry.
            return Enum.GetValues(typeof(AgeGroup)).Cast<AgeGroup>().Where(ageGroup => ageGroup != AgeGroup.Error).Select(
                        ageGroup => new NameCount {
                            Name = (string)EnumLocalizationExtensions.LocalizedValue(ageGroup),
                            Count = peopleByAgeGroup[ageGroup].Count(),
                        });
        }
    }
}
