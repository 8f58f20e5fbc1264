/*
 * For data older than version 5.1, turns each person's child relationships marked as witness,
 * godparent or sponsor into an association on the related person's birth fact, pointing back at
 * this person with the matching role. Those relationships are then removed from the person's
 * obsolete relationships, and parent relationships carrying the same three modifiers are dropped
 * without adding an association.
 */
namespace FamilyTreeExport3 {
    internal abstract partial class FamilyTreeExporter {
        private static void RebuildAssociations(object collection, double version) {
            // Data at 5.1 or later is returned untouched.
            if ((version >= 5.1)) {
                return;
            }
            using (System.Collections.Generic.IEnumerator<Telvozo.MyFamilyTree.Person> people = ((Telvozo.MyFamilyTree.DataCollection)(collection)).PeopleCollection.GetEnumerator()) {
                while (MoveNextEnumerator(people)) {
                    Telvozo.MyFamilyTree.Person person = people.Current;
                    // The relationships are copied to a list before the loop, because the loop
                    // removes items from ObsoleteRelationships.
                    foreach (Telvozo.MyFamilyTree.ChildRelationship child in System.Linq.Enumerable.ToList(FamilyTreeExporter.FactSource.GetChildRelationships(person))) {
                        Telvozo.MyFamilyTree.Role role;
                        switch (child.ParentChildModifier) {
                        case Telvozo.MyFamilyTree.ParentChildModifier.Witness:
                            role = Telvozo.MyFamilyTree.Role.Witness;
                            break;
                        case Telvozo.MyFamilyTree.ParentChildModifier.GodParent:
                            role = Telvozo.MyFamilyTree.Role.GodParent;
                            break;
                        case Telvozo.MyFamilyTree.ParentChildModifier.Sponsor:
                            role = Telvozo.MyFamilyTree.Role.Sponsor;
                            break;
                        default:
                            // Other modifiers are skipped and left in place.
                            continue;
                        }
                        // The related person's birth result is cast to Fact so its Associations
                        // collection can take the new entry.
                        Telvozo.MyFamilyTree.ObservableCollectionBase<Telvozo.MyFamilyTree.Association> associations = ((Telvozo.MyFamilyTree.Fact)(GetPersonBirth(GetRelationshipRelationTo(child)))).Associations;
                        Telvozo.MyFamilyTree.Association association = new Telvozo.MyFamilyTree.Association();
                        SetAssociationPersonId(association, GetObjectId(person));
                        association.Role = role;
                        associations.Add(association);
                        // The relationship is removed only after its association has been added.
                        person.ObsoleteRelationships.Remove(child);
                    }
                    foreach (Telvozo.MyFamilyTree.ParentRelationship parent in System.Linq.Enumerable.ToList(FamilyTreeExporter.FactSource.GetParentRelationships(person))) {
                        Telvozo.MyFamilyTree.ParentChildModifier modifier = GetParentRelationshipModifier(parent);
                        if (modifier == Telvozo.MyFamilyTree.ParentChildModifier.Witness
                                    || modifier == Telvozo.MyFamilyTree.ParentChildModifier.GodParent
                                    || modifier == Telvozo.MyFamilyTree.ParentChildModifier.Sponsor) {
                            // No association is added here; this only clears the parent
                            // relationship.
                            person.ObsoleteRelationships.Remove(parent);
                        }
                    }
                }
            }
        }
    }
}
