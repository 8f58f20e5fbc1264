/*
 * Builds the two-way links between Person objects: parent/child relationships, spouse
 * relationships, and the family facts attached to a new spouse link. Callers use the internal
 * entry points AddParentSet, AddParents and AddSpouse. These route through AddParent, AddChild and
 * AddSpouseRelationship, which append relationship objects to both people. Every link they create
 * also adds the child or spouse to the shared persons collection.
 */
using System.Collections.Generic;
using System.Linq;


namespace Telvozo.MyFamilyTree
{
    public abstract partial class FileConversions
    {
        internal static class RelationshipBuilder
        {
            private static void AddParent(ObservableCollectionBase<Person> persons, Person parent, Person child,
                ParentChildModifier modifier)
            {
                // A null parent, or a person named as their own parent, is ignored.
                if (parent != null && parent != child)
                {
                    AddChild(persons, parent, child, modifier);
                    // With the modifier's default value and exactly one spouse, that spouse is
                    // also linked as a parent of the child.
                    if (modifier == default && parent.Spouses.Count == 1)
                        AddChild(persons, parent.SpousesSorted[0], child, modifier);
                }
            }

            internal static void AddParentSet(ObservableCollectionBase<Person> persons, Person child, ParentSet parents,
                ParentChildModifier modifier)
            {
                // The first parent is always passed on, because AddParent itself skips a null
                // parent.
                AddParent(persons, parents.FirstParent, child, modifier);
                // The second parent is linked only when its Id differs from the value returned by
                // this call.
                if (parents.SecondParent.Id != vf.cgl.bxef(218072))
                    AddParent(persons, parents.SecondParent, child, modifier);
            }

            internal static void AddParents(ObservableCollectionBase<Person> persons, Person child,
                IEnumerable<Person> parents, ParentChildModifier modifier)
            {
                // Each parent is linked straight through AddChild. Unlike AddParent, there is no
                // null or self check and no linking of the parent's spouse.
                foreach (Person parent in parents)
                    AddChild(persons, parent, child, modifier);
            }

            internal static void AddSpouse(ObservableCollectionBase<Person> persons, Person person, Person spouse,
                SpouseModifier modifier)
            {
                // A person whose Spouses is null gets no link at all.
                if (person.Spouses != null)
                {
                    // For a first spouse, the new spouse also becomes a parent of each of the
                    // person's existing children. Each child keeps the modifier already stored on
                    // that link.
                    if (person.Spouses.Count == 0)
                    {
                        AddSpouseRelationship(persons, person, spouse, modifier);
                        foreach (ChildRelationship childRelationship in person.ChildRelationships)
                            AddParent(persons, spouse, childRelationship.RelationTo, childRelationship.ParentChildModifier);
                    }
                    else
                    {
                        // Adding another spouse with the default modifier demotes every Current
                        // marriage of the person to Former. The matching entry on the other
                        // partner's side is demoted as well. Existing children are not linked to
                        // the new spouse.
                        if (modifier == default)
                        {
                            foreach (SpouseRelationship current in person.SpouseRelationships.Where(
                                s => s.SpouseModifier == SpouseModifier.Current))
                            {
                                current.SpouseModifier = SpouseModifier.Former;
                                foreach (SpouseRelationship reverse in current.RelationTo.SpouseRelationships.Where(
                                    s => s.RelationTo == person && s.SpouseModifier == SpouseModifier.Current))
                                    reverse.SpouseModifier = SpouseModifier.Former;
                            }
                        }
                        AddSpouseRelationship(persons, person, spouse, modifier);
                    }
                }
            }

            private static void AddChild(ObservableCollectionBase<Person> persons, Person parent, Person child,
                ParentChildModifier modifier)
            {
                // Each direction is added only if no link to that person exists yet, so repeated
                // calls do not duplicate relationships.
                if (parent.ChildRelationships.All(r => r.RelationTo != child))
                    parent.Relationships.Add(new ChildRelationship(child, modifier));
                if (child.ParentRelationships.All(r => r.RelationTo != parent))
                    child.Relationships.Add(new ParentRelationship(parent, modifier));
                persons.Add(child);
            }

            private static void AddSpouseRelationship(ObservableCollectionBase<Person> persons, Person person,
                Person spouse, SpouseModifier modifier)
            {
                List<Fact> facts = new List<Fact>();
                SpouseRelationship toSpouse, toPerson;
                // Only Current, Engaged, Divorced and Annulled produce a fact. Separated, and any
                // other value, leaves the relationship without facts.
                switch (modifier)
                {
                    case SpouseModifier.Current:
                        facts.Add(new Fact { FactType = FactType.Family, Tag = vf.cgl.bxef(31058), IsPrimary = true });
                        break;
                    case SpouseModifier.Engaged:
                        facts.Add(new Fact { FactType = FactType.Family, Tag = vf.cgl.bxef(38994), IsPrimary = true });
                        break;
                    case SpouseModifier.Divorced:
                        facts.Add(new Fact { FactType = FactType.Family, Tag = vf.cgl.bxef(37948), IsPrimary = true });
                        break;
                    case SpouseModifier.Annulled:
                        facts.Add(new Fact { FactType = FactType.Family, Tag = vf.cgl.bxef(39054), IsPrimary = true });
                        break;
                    case SpouseModifier.Separated:
                        break;
                }

                foreach (Fact fact in facts)
                {
                    // Every fact built above is of Family type, so each one records an age entry
                    // for both partners.
                    if (fact.FactType == FactType.Family)
                    {
                        fact.Ages.Add(new AgeAtEvent { PersonId = person.Id });
                        fact.Ages.Add(new AgeAtEvent { PersonId = spouse.Id });
                    }
                }

                // Both people receive a relationship pointing at the other, with the same modifier
                // and the same facts.
                toSpouse = new SpouseRelationship(spouse, modifier);
                toSpouse.Facts.AddRange(facts);
                toPerson = new SpouseRelationship(person, modifier);
                toPerson.Facts.AddRange(facts);
                person.Relationships.Add(toSpouse);
                spouse.Relationships.Add(toPerson);
                persons.Add(spouse);
            }
        }
    }
}
