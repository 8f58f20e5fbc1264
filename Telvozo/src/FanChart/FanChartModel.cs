/*
 * Builds row data for a fan chart centred on the current person: spouse and child rows on rings -1
 * and -2, and ancestor rows grown one generation at a time. Both builders read the current person
 * from FamilyTreeContext and their options from ChartViewModel. When a slot has no people, they
 * add placeholder rows with an empty id, but only while the renderer is busy and colors-only mode
 * is off. Ancestor rows carry their own generated key and the key of the row they branch from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppEnvironment;
using Telvozo.FamilyTreeQueries;
using Telvozo.MyFamilyTree;
using dm;
using FamilyTree.Charts;
using FamilyTree.Persistence;
using FamilyTree.Relations;
using TreeDrawing;

namespace FanChart
{
    internal sealed class FanChartModel : FamilyTreeDates2.NodeDateModel
    {
        internal override int NodeCount
        {
            get
            {
                // Counts only FanNode entries whose Type is Person, Child, Descendant or the
                // enum's default value; other node objects and types are skipped.
                return Enumerable.Count<FanNode>(Enumerable.OfType<FanNode>(this.GetNodes()), (FanNode n) => n.Type == FanNodeType.Person | n.Type == FanNodeType.Child | n.Type == FanNodeType.Descendant | n.Type == default(FanNodeType));
            }
        }

        /// <summary>
        /// Each row is (ring, index, group count, person id, owning id). Spouses sit on ring -1,
        /// owned by the current person; children sit on ring -2, owned by the spouse they share
        /// with the current person. Returns an empty list when spouses are hidden.
        /// </summary>
        internal static List<Tuple<int, int, int, string, string>> BuildSpouseRows()
        {
            List<Tuple<int, int, int, string, string>> list = new List<Tuple<int, int, int, string, string>>();
            if (ChartViewModel.GetFanShowSpouses())
            {
                Person current = FamilyTreeContext.Instance.People.Current;
                List<Person> list2 = Enumerable.ToList<Person>(Enumerable.Reverse<Person>(RelationExtensions.GetPeopleByRelationKind1(current)));
                // Kept at least 1, so a placeholder row for a person with no spouses still has a
                // count of 1.
                int count = Math.Max(list2.Count, 1);
                int num = 0;
                int num2 = -1;
                foreach (Person person in list2)
                {
                    list.Add(Tuple.Create<int, int, int, string, string>(num2, num++, count, person.Id, current.Id));
                }
                bool flag;
                flag = (!TreeRenderer.IsActionIdle() && !ChartViewModel.GetShowColorsOnly());
                if (!Enumerable.Any<Person>(list2) & flag)
                {
                    list.Add(Tuple.Create<int, int, int, string, string>(num2, 0, count, string.Empty, current.Id));
                }
                num2--;
                if (ChartViewModel.GetFanShowChildren())
                {
                    num = 0;
                    // Children get placeholders when any spouse has at least one child (counted
                    // with the false argument) or when placeholders are already enabled.
                    bool flag2 = Enumerable.Sum<Person>(list2, (Person spouse) => Enumerable.Count<Person>(RelationshipQueries.GetChildrenOfParent(current, spouse, false))) > 0 | flag;
                    foreach (Person person2 in list2)
                    {
                        List<string> list3 = Enumerable.ToList<string>(Enumerable.Select<Person, string>(RelationshipQueries.GetChildrenOfParent(current, person2, true), (Person child) => child.Id));
                        // num is not reset per spouse, so indexes run on across all spouses'
                        // children while count2 is per spouse: spouse A with two children gives
                        // indexes 0 and 1 with count 2, then spouse B's one child gets index 2
                        // with count 1.
                        int count2 = Math.Max(list3.Count, 1);
                        list3.Reverse();
                        foreach (string text in list3)
                        {
                            list.Add(Tuple.Create<int, int, int, string, string>(num2, num++, count2, text, person2.Id));
                        }
                        if (!Enumerable.Any<string>(list3) & flag2)
                        {
                            // A childless spouse's placeholder uses index 0 and count 1.
                            list.Add(Tuple.Create<int, int, int, string, string>(num2, 0, count2, string.Empty, person2.Id));
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Each row is (generation, index, count, person id, id of the person it branches from, row
        /// key, key of that person's row). The current person is generation 0, keyed by their own
        /// id with an empty parent key; each pass adds the next generation one number lower.
        /// </summary>
        internal static List<Tuple<int, int, int, string, string, string, string>> BuildAncestorRows()
        {
            List<Tuple<int, int, int, string, string, string, string>> list = new List<Tuple<int, int, int, string, string, string, string>>();
            bool flag = !TreeRenderer.IsActionIdle() && !ChartViewModel.GetShowColorsOnly();
            Person current = FamilyTreeContext.Instance.People.Current;
            int generation = 0;
            list.Add(Tuple.Create<int, int, int, string, string, string, string>(generation, 0, 1, current.Id, current.Id, current.Id, string.Empty));
            for (int i = 0; i < ChartViewModel.GetFanGenerations(); i++)
            {
                generation--;
                int num2 = 0;
                // ToList snapshots the previous generation before rows are appended, since
                // enumerating list while adding to it would throw, and it reads generation at this
                // pass's value.
                foreach (Tuple<int, int, int, string, string, string, string> tuple in Enumerable.ToList<Tuple<int, int, int, string, string, string, string>>(Enumerable.Where<Tuple<int, int, int, string, string, string, string>>(list, (Tuple<int, int, int, string, string, string, string> k) => k.Item1 == generation + 1)))
                {
                    // Rows whose person is not found add nothing to the next generation.
                    Person person = FamilyTreeContext.Instance.People.Find(tuple.Item4, null);
                    bool flag2 = person != null;
                    if (flag2)
                    {
                        string item = tuple.Item6;
                        List<Person> list2 = Enumerable.ToList<Person>(RelationExtensions.GetPeopleByRelationKind9(person));
                        int count = Math.Max(list2.Count, 1);
                        foreach (Person person2 in list2)
                        {
                            string text = AppEnvironment.GuidEncoder.NewGuidString();
                            // num2 resets only per generation: two people on generation -1 with
                            // two relatives each give generation -2 indexes 0 to 3, each with
                            // count 2.
                            list.Add(Tuple.Create<int, int, int, string, string, string, string>(generation, num2++, count, person2.Id, person.Id, text, item));
                        }
                        bool flag3;
                        flag3 = (!Enumerable.Any<Person>(list2) & flag);
                        if (flag3)
                        {
                            string text2 = AppEnvironment.GuidEncoder.NewGuidString();
                            list.Add(Tuple.Create<int, int, int, string, string, string, string>(generation, 0, count, string.Empty, person.Id, text2, item));
                        }
                    }
                }
            }

            return list;
        }

        internal static Dictionary<int, string> CreateGenerationLabels()
        {
            // Requests two more entries than the configured generation count.
            return TreeRenderer.BuildAncestorIds(ChartViewModel.GetFanGenerations() + 2);
        }
    }
}
