/*
 * Compares SourceRepositoryCitation objects by id, call-number list, note list and Repository
 * text, and hashes the same parts. The constructor builds the two list comparers around
 * CallNumberEqualityComparer and ServicePrototype, and both Equals and GetHashCode depend on them.
 */
using System.Collections.Generic;
using Telvozo.MyFamilyTree;

namespace Telvozo.Listeners
{
    internal class SourceRepositoryCitationEqualityComparer : ObjectBaseComparer<SourceRepositoryCitation>
    {
        private ObjectCollectionComparer<CallNumber> m_PredicatePrototype;
        private ObjectCollectionComparer<Note> _InvocationPrototype;

        public override bool Equals(SourceRepositoryCitation def, SourceRepositoryCitation attr)
        {
            if (def == null || attr == null) return false;

            if (!IsIdEqual(def, attr)) return false;
            if (!m_PredicatePrototype.Equals(def.CallNumbers, attr.CallNumbers)) return false;
            // Reads Notes.Notes on both sides, so each citation's Notes must not be null.
            if (!_InvocationPrototype.Equals(def.Notes.Notes, attr.Notes.Notes)) return false;
            if (!global::MyFamilyTree.Messages.TextExtensions.AreEqual(def.Repository, attr.Repository, false)) return false;

            return true;
        }

        public override int GetHashCode(SourceRepositoryCitation config)
        {
            // A null or empty Repository contributes 0 to the XOR.
            var repositoryHash = string.IsNullOrEmpty(config.Repository) ? 0 : config.Repository.GetHashCode();
            var ret = 0;
            GetIdHashCode(config, ref ret);
            ret = ret ^ m_PredicatePrototype.GetHashCode(config.CallNumbers);
            ret = ret ^ _InvocationPrototype.GetHashCode(config.Notes.Notes);
            ret = ret ^ repositoryHash;

            return ret;
        }

        /// <summary>
        /// This is the only constructor, so every instance has both list comparers in place before
        /// Equals or GetHashCode runs.
        /// </summary>
        public SourceRepositoryCitationEqualityComparer()
        {
            m_PredicatePrototype = new ObjectCollectionComparer<CallNumber>
                                     { Comparer = new global::MyFamilyTree.Filter.CallNumberEqualityComparer() };
            _InvocationPrototype = new ObjectCollectionComparer<Note>
                                     { Comparer = new ServicePrototype() };
        }
    }
}
