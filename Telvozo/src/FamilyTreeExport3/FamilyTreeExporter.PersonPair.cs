namespace FamilyTreeExport3
{
    using Telvozo.MyFamilyTree;

    internal abstract partial class FamilyTreeExporter
    {
        /// <summary>
        /// The parent and child that LinkParentAndChild links, with the tests that an existing
        /// relationship does not already point at the other one.
        /// </summary>
        private sealed class PersonPair
        {
            internal Person child;
            internal Person person;

            internal bool DoesNotReferenceChild(ChildRelationship relationship)
            {
                return relationship.RelationTo != child;
            }

            internal bool DoesNotReferenceParent(ParentRelationship relationship)
            {
                return relationship.RelationTo != person;
            }
        }
    }
}
