using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;

namespace FamilyTreeExport3
{
    internal abstract partial class FamilyTreeExporter
    {
        /// <summary>
        /// Saves older than 9.2 lose the associations that stood for natural parenthood (the
        /// parent roles, which the parent and child relationships already hold); every packaged
        /// file counts as resolved again. Twin of FileConversions' 9.2 step.
        /// </summary>
        private static void PruneAssociations(object collection, double version)
        {
            if (version >= 9.2)
                return;

            foreach (Person person in ((DataCollection)collection).PeopleCollection)
            {
                List<Association> parenthood = person.Associations.Where(association =>
                    association.Role == Role.Father || association.Role == Role.Mother || association.Role == Role.Parent).ToList();
                CollectionUtilities.CollectionExtensions.RemoveRange(person.Associations, parenthood);
            }
            foreach (PackagedFile file in ((DataCollection)collection).PackagedFileCollection)
                file.IsResolved = true;
        }

        /// <summary>
        /// Files older than 9.5 kept a person's and the author's ancestral file number and record
        /// file number in fields of their own; they move into the custom ids of their kind and the
        /// old fields are cleared, so a second run adds nothing.
        /// </summary>
        private static void NormalizeFamilyData(object collection, object source, double version)
        {
            if (version >= 9.5)
                return;

            DataCollection data = (DataCollection)collection;
            foreach (Person person in data.PeopleCollection)
            {
                AddFileNumberId(person, GetPersonAncestralFileNumber(person), IdKind.AncestralFileNumber);
                AddFileNumberId(person, person.ObsoleteRecordFileNumber, IdKind.PermanentRecordFileNumber);
                person.ObsoleteAncestralFileNumber = null;
                SetPersonRecordFileNumber(person, null);
            }
            foreach (Author author in data.AuthorCollection)
            {
                AddFileNumberId(author, GetAuthorAncestralFileNumber(author), IdKind.AncestralFileNumber);
                AddFileNumberId(author, GetAuthorRecordFileNumber(author), IdKind.PermanentRecordFileNumber);
                SetAuthorAncestralFileNumber(author, null);
                SetAuthorRecordFileNumber(author, null);
            }
        }

        /// <summary>A blank number adds no id.</summary>
        private static void AddFileNumberId(object owner, object number, IdKind kind)
        {
            if (IsBlankString(number))
                return;
            CustomUniqueId id = new CustomUniqueId();
            SetCustomUniqueIdId(id, number);
            id.Kind = kind;
            ((ObjectBase)owner).CustomIds.Add(id);
        }

        /// <summary>
        /// Files older than 10.0 kept LDS ordinances apart from the facts, on the person and on
        /// each spouse relationship; each becomes an ordinary fact in the facts of its owner and
        /// the old lists are emptied.
        /// </summary>
        private static void CollectSpouseFacts(object collection, object source, double version)
        {
            if (version >= 10.0)
                return;

            foreach (Person person in ((DataCollection)collection).PeopleCollection)
            {
                ObservableCollectionBase<Fact> ldsFacts = (ObservableCollectionBase<Fact>)GetPersonLdsFacts(person);
                CollectionUtilities.CollectionExtensions.AddRange(person.Facts, ldsFacts.Select(fact => (Fact)ConvertToFact(fact)).ToList());
                ClearObservableFacts(ldsFacts);

                foreach (SpouseRelationship relationship in FactSource.GetSpouseRelationships(person))
                {
                    ObservableCollectionBase<Fact> spouseLdsFacts = (ObservableCollectionBase<Fact>)GetSpouseRelationshipLdsFacts(relationship);
                    CollectionUtilities.CollectionExtensions.AddRange(relationship.Facts, spouseLdsFacts.Select(fact => (Fact)ConvertToFact(fact)).ToList());
                    ClearObservableFacts(spouseLdsFacts);
                }
            }
        }

        /// <summary>
        /// Files older than 10.7 could hold a couple's facts on one side only, or as two copies;
        /// both sides end up holding the same merged fact objects, one per id, the husband's copy
        /// first.
        /// </summary>
        private static void MergeSpouseFacts(object collection, object source, double version)
        {
            if (version >= 10.7)
                return;

            foreach (SpousePair pair in ((FactSource)source).GetDistinctSpousePairs())
            {
                SpouseRelationship husband = pair.GetHusbandRelationship();
                SpouseRelationship wife = pair.GetWifeRelationship();
                if (husband == null || wife == null)
                    continue;

                List<Fact> facts = husband.Facts.Concat(wife.Facts)
                    .GroupBy(fact => fact.Id).Select(group => group.First()).ToList();
                CollectionUtilities.CollectionExtensions.ReplaceAll<Fact>(husband.Facts, facts);
                CollectionUtilities.CollectionExtensions.ReplaceAll<Fact>(wife.Facts, facts);
            }
        }

        /// <summary>An old LDS ordinance as an ordinary fact: FileConversions' twin does the work.</summary>
        private static object ConvertToFact(object item)
        {
            return FileConversions.ConvertLDSFact(item);
        }
    }
}
