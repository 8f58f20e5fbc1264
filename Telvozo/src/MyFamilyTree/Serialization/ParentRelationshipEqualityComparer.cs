/*
 * Compares ParentRelationship objects by id, ParentChildModifier, Status and the notes attached to
 * the link, and hashes the same parts. Note lists go through an ObjectCollectionComparer whose
 * item comparer is ServicePrototype, so note equality follows that class's rules.
 */
using System.Collections.Generic;
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Serialization
{
    internal class ParentRelationshipEqualityComparer : ObjectBaseComparer<ParentRelationship>
    {
        private ObjectCollectionComparer<Note> _ErrorPrototype;

        /// <summary>
        /// The one flag sets CheckId both here and on the note comparer, so the relationship and
        /// its notes share one id setting; it defaults to false.
        /// </summary>
        public ParentRelationshipEqualityComparer(bool loadsetup = false)
        {
            CheckId = loadsetup;
            _ErrorPrototype = new ObjectCollectionComparer<Note>
                                   { Comparer = new Telvozo.Listeners.ServicePrototype { CheckId = loadsetup } };
        }

        public override bool Equals(ParentRelationship var1, ParentRelationship pol)
        {
            if (var1 == null || pol == null) return false;

            if (!IsIdEqual(var1, pol)) return false;
            if (var1.ParentChildModifier != pol.ParentChildModifier) return false;
            if (var1.Status != pol.Status) return false;
            // Reads LinkNotes.Notes on both sides, so each relationship's LinkNotes must not be
            // null.
            if (!_ErrorPrototype.Equals(var1.LinkNotes.Notes, pol.LinkNotes.Notes)) return false;

            return true;
        }

        public override int GetHashCode(ParentRelationship spec)
        {
            var ret = 0;
            GetIdHashCode(spec, ref ret);
            ret = ret ^ spec.ParentChildModifier.GetHashCode();
            ret = ret ^ spec.Status.GetHashCode();
            ret = ret ^ _ErrorPrototype.GetHashCode(spec.LinkNotes.Notes);
            
            return ret;
        }
    }
}
