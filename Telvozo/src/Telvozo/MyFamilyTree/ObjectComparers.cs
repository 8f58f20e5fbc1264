/*
 * Equality comparers for family-tree records: families, child and parent relationships, custom
 * identifiers, notes, call numbers and repository citations. Each Equals returns false unless both
 * arguments are non-null. The ObjectBaseComparer subclasses then test IsIdEqual and their own
 * fields, and each GetHashCode starts from FNVHash.Offset, folds in GetIdHashCode and then every
 * field that Equals compares. Collection fields go through ObjectCollectionComparer instances
 * whose Comparer is set to an element comparer, so the family, parent-relationship and citation
 * comparers reuse the simpler comparers above them. CheckId is set in each constructor and passed
 * down to nested comparers only where a checkId argument exists.
 */
using System;
using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Families match when their spouse links match and both child-relationship collections match.
    /// The spouse-link comparer is always built with a fixed false argument, whatever checkId is
    /// passed here.
    /// </summary>
    class FamilyComparer : ObjectBaseComparer<Family>
    {
        private ObjectCollectionComparer<ChildRelationship> childRelsCompr;
        private ObjectBaseComparer<SpouseLink> spouseRelcomr = new SpouseComparers.SpouseLinkComparer(false);

        public FamilyComparer(bool checkId = false)
        {
            base.CheckId = checkId;
            this.childRelsCompr = new ObjectCollectionComparer<ChildRelationship>();
            // The element comparer receives the same checkId value as this family comparer.
            childRelsCompr.Comparer = new ChildRelationshipComparer(checkId);
        }

        public override bool Equals(Family x, Family y)
        {
            return (x != null
                    && y != null
                    && IsIdEqual(x, y)
                    && spouseRelcomr.Equals(x.SpouseRelationship, y.SpouseRelationship)
                    && childRelsCompr.Equals(x.NaturalChildrenRels, y.NaturalChildrenRels)
                    && childRelsCompr.Equals(x.NonBiologicalChildrenRels, y.NonBiologicalChildrenRels)
                   );
        }

        public override int GetHashCode(Family obj)
        {
            int hash = FNVHash.Offset;

            GetIdHashCode(obj, ref hash);

            // A missing spouse link contributes 0 rather than being handed to the spouse-link
            // comparer.
            FNVHash.Combine(ref hash, obj.SpouseRelationship == null ? 0 : spouseRelcomr.GetHashCode(obj.SpouseRelationship));
            // Natural and non-biological collections are folded in separately and in a fixed
            // order, mirroring the two separate collection checks in Equals.
            FNVHash.Combine(ref hash, childRelsCompr.GetHashCode(obj.NaturalChildrenRels));
            FNVHash.Combine(ref hash, childRelsCompr.GetHashCode(obj.NonBiologicalChildrenRels));
            return hash;
        }
    }

    class ChildRelationshipComparer : ObjectBaseComparer<ChildRelationship>
    {
        public ChildRelationshipComparer(bool checkId = false) => base.CheckId = checkId;

        public override bool Equals(ChildRelationship x, ChildRelationship y)
        {
            // Two null arguments also yield false, as in every comparer in this file.
            return (x != null
                    && y != null
                    && IsIdEqual(x, y)
                    && x.ParentChildModifier == y.ParentChildModifier
                   );
        }

        public override int GetHashCode(ChildRelationship obj)
        {
            int hash = FNVHash.Offset;

            GetIdHashCode(obj, ref hash);
            // Beyond the ID, only ParentChildModifier is hashed, the one field Equals compares.
            FNVHash.Combine(ref hash, obj.ParentChildModifier.GetHashCode());

            return hash;
        }
    }

    class CustomUniqueIdComparer : IEqualityComparer<CustomUniqueId>
    {
        public bool Equals(CustomUniqueId x, CustomUniqueId y)
        {
            if (x != null && y != null)
            {
                // Identifier and type are both compared with EqualsOrBothEmpty. Two records match only when
                // both parts agree.
                return x.Id.EqualsOrBothEmpty(y.Id) && x.Type.EqualsOrBothEmpty(y.Type);
            }

            return false;
        }

        public int GetHashCode(CustomUniqueId obj)
        {
            // Null and empty strings both contribute 0, so an Id of null and an Id of "" hash
            // alike, in step with the EqualsOrBothEmpty check.
            var idHashcode = string.IsNullOrEmpty(obj.Id) ? 0 : obj.Id.GetHashCode();
            var typeHashcode = string.IsNullOrEmpty(obj.Type) ? 0 : obj.Type.GetHashCode();

            int hash = FNVHash.Offset;

            FNVHash.Combine(ref hash, idHashcode);
            FNVHash.Combine(ref hash, typeHashcode);

            return hash;
        }
    }

    #region Parent's evidence comparers

    class NoteComparer : ObjectBaseComparer<Note>
    {
        /// <summary>
        /// CheckId defaults to false here. An object initializer runs after this constructor, so a
        /// caller's { CheckId = ... } overrides it.
        /// </summary>
        public NoteComparer() => base.CheckId = false;

        public override bool Equals(Note x, Note y)
        {
            if (x != null && y != null && IsIdEqual(x, y))
            {
                // The chart flag and the text must both match.
                if (x.IsChartNote == y.IsChartNote && x.Text.EqualsOrBothEmpty(y.Text))
                {
                    return true;
                }
            }

            return false;
        }

        public override int GetHashCode(Note obj)
        {
            // Null or empty text contributes 0, matching the EqualsOrBothEmpty comparison of Text.
            int textHash = string.IsNullOrEmpty(obj.Text) ? 0 : obj.Text.GetHashCode();

            int hash = FNVHash.Offset;
            GetIdHashCode(obj, ref hash);

            FNVHash.Combine(ref hash, textHash);
            FNVHash.Combine(ref hash, obj.IsChartNote.GetHashCode());

            return hash;
        }
    }

    class ParentRelationshipComparer : ObjectBaseComparer<ParentRelationship>
    {
        private ObjectCollectionComparer<Note> evidenceTextsComparer;

        public ParentRelationshipComparer(bool checkId = false)
        {
            evidenceTextsComparer = new ObjectCollectionComparer<Note>();
            // For example, new ParentRelationshipComparer(true) yields a NoteComparer whose
            // CheckId ends as true, although NoteComparer's constructor first sets it to false.
            evidenceTextsComparer.Comparer = new NoteComparer { CheckId = checkId };
            CheckId = checkId;
        }

        public override bool Equals(ParentRelationship x, ParentRelationship y)
        {
            // Modifier and status must match before the two note lists are compared element-wise
            // by NoteComparer through the collection comparer.
            return (x != null
                    && y != null
                    && IsIdEqual(x, y)
                    && x.ParentChildModifier == y.ParentChildModifier
                    && x.Status == y.Status
                    && (evidenceTextsComparer.Equals(
                            x.LinkNotes.Notes, y.LinkNotes.Notes
                                )
                        )
                   );
        }

        public override int GetHashCode(ParentRelationship obj)
        {
            int hash = FNVHash.Offset;

            GetIdHashCode(obj, ref hash);

            FNVHash.Combine(ref hash, obj.ParentChildModifier.GetHashCode());
            FNVHash.Combine(ref hash, obj.Status.GetHashCode());
            // The note collection is hashed by the same collection comparer Equals uses, so equal
            // note lists feed the same value into the hash.
            FNVHash.Combine(ref hash, evidenceTextsComparer.GetHashCode(obj.LinkNotes.Notes));

            return hash;
        }
    }

    class CallNumberComparer : ObjectBaseComparer<CallNumber>
    {
        /// <summary>
        /// There is no checkId parameter, so call numbers are always compared with CheckId false.
        /// </summary>
        public CallNumberComparer() => base.CheckId = false;

        public override bool Equals(CallNumber x, CallNumber y)
        {
            return (x != null
                    && y != null
                    && IsIdEqual(x, y)
                    && x.Number.EqualsOrBothEmpty(y.Number)
                    && x.MediaType == y.MediaType
                   );
        }

        public override int GetHashCode(CallNumber obj)
        {
            // Null and empty numbers both contribute 0, keeping the hash consistent with
            // EqualsOrBothEmpty.
            int numberHash = string.IsNullOrEmpty(obj.Number) ? 0 : obj.Number.GetHashCode();

            int hash = FNVHash.Offset;
            GetIdHashCode(obj, ref hash);

            FNVHash.Combine(ref hash, numberHash);
            FNVHash.Combine(ref hash, obj.MediaType.GetHashCode());

            return hash;
        }
    }

    class SourceRepositoryCitationComparer : ObjectBaseComparer<SourceRepositoryCitation>
    {
        /// <summary>
        /// The constructor takes no checkId. The citation, its CallNumberComparer and its default
        /// NoteComparer all end with CheckId false.
        /// </summary>
        public SourceRepositoryCitationComparer()
        {
            callNumberCompr = new ObjectCollectionComparer<CallNumber> { Comparer = new CallNumberComparer() };
            CheckId = false;
            evcompr = new ObjectCollectionComparer<Note> { Comparer = new NoteComparer() };
        }

        public override bool Equals(SourceRepositoryCitation x, SourceRepositoryCitation y)
        {
            // The repository name is compared last with EqualsOrBothEmpty, after both collections have
            // matched.
            return (x != null
                    && y != null
                    && IsIdEqual(x, y)
                    && callNumberCompr.Equals(x.CallNumbers, y.CallNumbers)
                    && this.evcompr.Equals(x.Notes.Notes, y.Notes.Notes)
                    && x.Repository.EqualsOrBothEmpty(y.Repository)
                   );
        }

        public override int GetHashCode(SourceRepositoryCitation obj)
        {
            int repositoryHash = string.IsNullOrEmpty(obj.Repository) ? 0 : obj.Repository.GetHashCode();

            int hash = FNVHash.Offset;
            GetIdHashCode(obj, ref hash);

            // Fields are folded in the order call numbers, notes, repository, the same fields
            // Equals compares.
            FNVHash.Combine(ref hash, callNumberCompr.GetHashCode(obj.CallNumbers));
            FNVHash.Combine(ref hash, evcompr.GetHashCode(obj.Notes.Notes));
            FNVHash.Combine(ref hash, repositoryHash);

            return hash;
        }

        private ObjectCollectionComparer<Note> evcompr;
        private ObjectCollectionComparer<CallNumber> callNumberCompr;
    }
    #endregion

}
