/*
 * Gathers the facts of every person in this collection into flat lists, in up to four groups: each
 * person's own facts, their LDS facts, and the facts and LDS facts of their spouse relationships.
 * The lists differ by filtering: one getter filters nothing, one keeps only what PrivacyHelper
 * allows, and two delegate to each Person's own fact lists, one of them skipping read-only people
 * and relationships. Each getter builds a new List on every access, so callers may change the
 * result without touching the people.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public class PeopleCollection : ObservableCollectionBase<Person>
    {

        internal List<Fact> AllFacts
        {
            get
            {
                // The four queries are lazy and only run when AddRange enumerates them below.
                var f1 = this.SelectMany
                    (p => p.Facts,
                     (p, f) => f);
                var f2 = this.SelectMany
                    (p => p.LDSFacts,
                     (p, f) => f);
                // The person is paired with each relationship only to reach that relationship's
                // facts; the person itself is then dropped.
                var f3 = this.SelectMany
                    (p => p.SpouseRelationships,
                     (p, r) => new { p, r })
                    .SelectMany
                    (a => a.r.Facts,
                     (a, f) => f);
                var f4 = this.SelectMany
                    (p => p.SpouseRelationships,
                     (p, r) => new { p, r })
                    .SelectMany
                    (a => a.r.LDSFacts,
                     (a, f) => f);

                // The order is fixed: person facts, person LDS facts, relationship facts,
                // relationship LDS facts. For example, one person with 2 facts, 1 LDS fact and one
                // relationship holding 1 fact gives 4 entries in that order.
                List<Fact> allFacts = new List<Fact>();
                allFacts.AddRange(f1);
                allFacts.AddRange(f2);
                allFacts.AddRange(f3);
                allFacts.AddRange(f4);
                return allFacts;
            }
        }



        /// <summary>
        /// gets all facts that are unlocked by the privacy settings
        /// </summary>
        internal List<Fact> AllIndividualFacts
        {
            get
            {
                // A person's fact is kept only when IsFactVisible returns true for that person and
                // fact.
                var f1 = this.SelectMany
                    (p => p.Facts,
                     (p, f) => new { p, f })
                    .Where(a => PrivacyHelper.IsFactVisible(a.p, a.f))
                    .Select(a => a.f);
                var f2 = this.SelectMany
                    (p => p.LDSFacts,
                     (p, f) => new { p, f })
                    .Where(a => PrivacyHelper.IsFactVisible(a.p, a.f))
                    .Select(a => a.f);
                // Relationship facts are tested with FactIsUnlocked, which also receives the
                // relationship's RelationTo person.
                var f3 = this.SelectMany
                    (p => p.SpouseRelationships,
                     (p, r) => new { p, r })
                    .SelectMany
                    (a => a.r.Facts,
                     (a, f) => new { p = a.p, r = a.r, f })
                    .Where(a => PrivacyHelper.FactIsUnlocked(a.p, a.r.RelationTo, a.f))
                    .Select(a => a.f);
                var f4 = this.SelectMany
                    (p => p.SpouseRelationships,
                     (p, r) => new { p, r })
                    .SelectMany
                    (a => a.r.LDSFacts,
                     (a, f) => new { p = a.p, r = a.r, f })
                    .Where(a => PrivacyHelper.FactIsUnlocked(a.p, a.r.RelationTo, a.f))
                    .Select(a => a.f);

                List<Fact> allIFacts = new List<Fact>();
                allIFacts.AddRange(f1);
                allIFacts.AddRange(f2);
                allIFacts.AddRange(f3);
                allIFacts.AddRange(f4);
                return allIFacts;
            }
        }


        internal List<Fact> NonIndividualFacts
        {
            get
            {
                // No privacy or read-only filter here; the result depends entirely on each
                // Person's AllFacts.
                return Items.SelectMany(p => p.AllFacts, (p, f) => f).ToList();
            }
        }



        // not including read-only individuals and relationships
        internal List<Fact> AllNonIndividualFacts
        {
            get
            {
                List<Fact> nonindividualFacts = new List<Fact>();

                // Read-only people add nothing, neither their own facts nor their relationships.
                nonindividualFacts.AddRange(Items.Where(p => !p.IsReadOnly).SelectMany(p => p.AllIndividualFacts, (p, f) => f));
                // A relationship's facts count only when its Privacy and its RelationTo person are
                // both not read-only.
                nonindividualFacts.AddRange(Items.Where(p => !p.IsReadOnly).SelectMany(p => p.SpouseRelationships, (p, r) => new { p, r })
                    .Where(a => !a.r.Privacy.IsReadOnly && !a.r.RelationTo.IsReadOnly).SelectMany(a => a.r.AllFacts, (a, f) => f));

                return nonindividualFacts;
            }
        }





        /// <summary>
        /// instantiates <see cref="Telvozo.MyFamilyTree.PeopleCollection" />
        /// </summary>
		public PeopleCollection()
        {
        }

    }
}
