/*
 * Fills three static PersonCount fields (youngestMaleWhenMarried, youngestFemaleWhenMarried and
 * oldestMaleWhenMarried), one per method. Each method takes the People of the FamilyTreeData
 * returned by InitDistributedBase and runs them through five steps: a filter, a projection, a
 * second filter, an ordering and a final projection, all supplied by
 * PolicySchemaDeSerializer.instanceValue. It keeps only the first result. A found result yields
 * three strings: one from its Age, one from the person's PrimaryName, and one from the spouse's
 * gender and name. When nothing is found, the method instead publishes an entry whose Label1 comes
 * from FindDistributedBase.
 */
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Telvozo.Stubs
{
    internal partial class MarriageStatistics : PropertyChangedBase
    {
        /// <summary>
        /// NoInlining keeps each calculation as its own stack frame, so it appears by name in stack
        /// traces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CalculateYoungestMaleWhenMarried()
        {
            // OrderBy is ascending and stable, so FirstOrDefault takes the smallest RemoveProc
            // key. With keys 24, 19 and 19, the earlier 19 in People order wins, and an empty
            // sequence gives null.
            var year = ((FamilyTreeData)InitDistributedBase()).People
                             .Where(PolicySchemaDeSerializer.instanceValue.VerifyProc)
                             .Select(PolicySchemaDeSerializer.instanceValue.FlushProc)
                             .Where(PolicySchemaDeSerializer.instanceValue.FillProc)
                             .OrderBy(PolicySchemaDeSerializer.instanceValue.RemoveProc)
                             .Select(PolicySchemaDeSerializer.instanceValue.CancelProc)
                             .FirstOrDefault();

            PersonCount dictionary;
            // The labels start as null because the fallback branch can fall through to the shared
            // assignments, and C# requires them to be definitely assigned there. On that path all
            // three labels would be written as null, over the Label1 set in the fallback.
            string label1 = null, label2 = null, label3 = null;

            if (year != null)
            {
                // Label1 is built from year.Age alone, passed as a one-element argument array
                // along with the values of UpdateDistributedBase and FlushDistributedBase.
                label1 = (string)ResetDistributedBase(UpdateDistributedBase(), FlushDistributedBase(), new object[] { year.Age });

                var person = year.Person;
                // A missing Person leaves Label2 null without calling IncludeDistributedBase.
                label2 = (string)(person == null ? null : IncludeDistributedBase(person.PrimaryName));

                // SortDistributedBase decides whether the spouse's details are used. Both branches
                // share the same first two arguments, and only the two array entries differ.
                if (SortDistributedBase(year.Spouse))
                {
                    // The gender falls back to Gender.Unknown when Spouse or its Biology is null,
                    // and the name entry is null when Spouse is null.
                    label3 = (string)ResetDistributedBase(UpdateDistributedBase(), ExcludeDistributedBase(29816), new object[]
                    {
                        GetDistributedBase(year.Spouse?.Biology?.Gender ?? Gender.Unknown, VisitDistributedBase()),
                        year.Spouse == null ? null : IncludeDistributedBase(year.Spouse.PrimaryName)
                    });
                }
                else
                {
                    // The spouse is not read here: the gender is fixed at Gender.Unknown and the
                    // second entry comes from SearchDistributedBase.
                    label3 = (string)ResetDistributedBase(UpdateDistributedBase(), ExcludeDistributedBase(29816), new object[]
                    {
                        GetDistributedBase(Gender.Unknown, VisitDistributedBase()),
                        SearchDistributedBase()
                    });
                }

                // The entry is created only after all labels are built, so an exception in any
                // helper above leaves youngestMaleWhenMarried unchanged.
                dictionary = new PersonCount();
            }
            else
            {
                dictionary = new PersonCount();
                // Only Label1 is set in the fallback, so Label2 and Label3 keep the PersonCount
                // defaults.
                dictionary.Label1 = (string)FindDistributedBase();
                // When AlwaysFalse is false, the fallback entry is published as it is.
                // Otherwise execution continues to the shared assignments below.
                if (!AlwaysFalse())
                {
                    youngestMaleWhenMarried = dictionary;
                    return;
                }
            }

            dictionary.Label1 = label1;
            dictionary.Label2 = label2;
            dictionary.Label3 = label3;

            youngestMaleWhenMarried = dictionary;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CalculateYoungestFemaleWhenMarried()
        {
            // The pipeline has the same shape as the male version, with five delegates of its own.
            var year = ((FamilyTreeData)InitDistributedBase()).People
                             .Where(PolicySchemaDeSerializer.instanceValue.CalculateProc)
                             .Select(PolicySchemaDeSerializer.instanceValue.CollectProc)
                             .Where(PolicySchemaDeSerializer.instanceValue.ReadProc)
                             .OrderBy(PolicySchemaDeSerializer.instanceValue.InstantiateProc)
                             .Select(PolicySchemaDeSerializer.instanceValue.InterruptProc)
                             .FirstOrDefault();

            PersonCount dictionary;
            // These need no initial value, because the only path that skips their assignments
            // returns early.
            string label1, label2, label3;

            if (year == null)
            {
                dictionary = new PersonCount();
                dictionary.Label1 = (string)FindDistributedBase();
                // Returning here keeps Label2 and Label3 at their PersonCount defaults.
                youngestFemaleWhenMarried = dictionary;
                return;
            }

            label1 = (string)ResetDistributedBase(UpdateDistributedBase(), FlushDistributedBase(), new object[] { year.Age });

            var person = year.Person;
            label2 = (string)(person == null ? null : IncludeDistributedBase(person.PrimaryName));

            // The spouse handling matches the male method: real gender and name only when
            // SortDistributedBase accepts year.Spouse.
            if (SortDistributedBase(year.Spouse))
            {
                label3 = (string)ResetDistributedBase(UpdateDistributedBase(), ExcludeDistributedBase(29816), new object[]
                {
                    GetDistributedBase(year.Spouse?.Biology?.Gender ?? Gender.Unknown, VisitDistributedBase()),
                    year.Spouse == null ? null : IncludeDistributedBase(year.Spouse.PrimaryName)
                });
            }
            else
            {
                label3 = (string)ResetDistributedBase(UpdateDistributedBase(), ExcludeDistributedBase(29816), new object[]
                {
                    GetDistributedBase(Gender.Unknown, VisitDistributedBase()),
                    SearchDistributedBase()
                });
            }

            dictionary = new PersonCount();

            dictionary.Label1 = label1;
            // Label2 is set only when AlwaysTrue allows it. Otherwise it keeps the
            // PersonCount default.
            if (AlwaysTrue())
            {
                dictionary.Label2 = label2;
            }
            dictionary.Label3 = label3;

            youngestFemaleWhenMarried = dictionary;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CalculateOldestMaleWhenMarried()
        {
            // OrderByDescending picks the largest CallProc key. With keys 31, 47 and 47, the first
            // 47 in People order is kept, because the sort is stable.
            var year = ((FamilyTreeData)InitDistributedBase()).People
                             .Where(PolicySchemaDeSerializer.instanceValue.CheckProc)
                             .Select(PolicySchemaDeSerializer.instanceValue.IncludeProc)
                             .Where(PolicySchemaDeSerializer.instanceValue.UpdateProc)
                             .OrderByDescending(PolicySchemaDeSerializer.instanceValue.CallProc)
                             .Select(PolicySchemaDeSerializer.instanceValue.PushProc)
                             .FirstOrDefault();

            PersonCount dictionary;
            string label1, label2, label3;

            if (year == null)
            {
                dictionary = new PersonCount();
                dictionary.Label1 = (string)FindDistributedBase();
                // The fallback entry is published before AlwaysFalse and
                // AlwaysTrue run. The field therefore holds this entry whatever those
                // calls return.
                oldestMaleWhenMarried = dictionary;
                // The result of AlwaysFalse is discarded here.
                AlwaysFalse();
                if (!AlwaysTrue())
                {
                    oldestMaleWhenMarried = dictionary;
                }
                return;
            }

            // From here the steps match the youngest-male path: an Age-based Label1, a
            // PrimaryName-based Label2 and a spouse-dependent Label3.
            label1 = (string)ResetDistributedBase(UpdateDistributedBase(), FlushDistributedBase(), new object[] { year.Age });

            var person = year.Person;
            label2 = (string)(person == null ? null : IncludeDistributedBase(person.PrimaryName));

            if (SortDistributedBase(year.Spouse))
            {
                label3 = (string)ResetDistributedBase(UpdateDistributedBase(), ExcludeDistributedBase(29816), new object[]
                {
                    GetDistributedBase(year.Spouse?.Biology?.Gender ?? Gender.Unknown, VisitDistributedBase()),
                    year.Spouse == null ? null : IncludeDistributedBase(year.Spouse.PrimaryName)
                });
            }
            else
            {
                // As in the other two methods, this branch does not read the spouse.
                label3 = (string)ResetDistributedBase(UpdateDistributedBase(), ExcludeDistributedBase(29816), new object[]
                {
                    GetDistributedBase(Gender.Unknown, VisitDistributedBase()),
                    SearchDistributedBase()
                });
            }

            dictionary = new PersonCount();

            dictionary.Label1 = label1;
            dictionary.Label2 = label2;
            dictionary.Label3 = label3;

            // Publishing last means readers of oldestMaleWhenMarried never see a half-filled entry from
            // this path.
            oldestMaleWhenMarried = dictionary;
        }
    }
}
