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

        /// <summary>
        /// An old LDS ordinance as an ordinary individual fact, as FileConversions.ConvertLDSFact
        /// does: its tag picks the custom tag, the temple (or else the old place) gives the place,
        /// date, notes and citations are carried over, and a status other than Blank replaces the
        /// date by its text.
        /// </summary>
        private static object ConvertToFact(object item)
        {
            Fact oldFact = (Fact)item;
            string customTag = string.Empty;
            object tag = GetFactTag(item);
            if (tag != null)
            {
                if (AreStringsEqual(tag, GetLocalizedText(44896)))
                    customTag = (string)GetLocalizedText(30982);
                else if (AreStringsEqual(tag, GetLocalizedText(31658)))
                    customTag = (string)GetLocalizedText(30928);
                else if (AreStringsEqual(tag, GetLocalizedText(54782)))
                    customTag = (string)GetLocalizedText(54792);
                else if (AreStringsEqual(tag, GetLocalizedText(45024)))
                    customTag = (string)GetLocalizedText(30806);
                else if (AreStringsEqual(tag, GetLocalizedText(215972)))
                    customTag = (string)GetLocalizedText(31158);
                else if (AreStringsEqual(tag, GetLocalizedText(46858)))
                    customTag = (string)GetLocalizedText(31070);
            }

            Fact fact = new Fact();
            fact.FactType = FactType.Individual;
            SetFactTag(fact, GetLocalizedText(30770));
            fact.CustomFactTag = customTag;
            fact.ReligiousAffiliation = (string)GetLocalizedText(30854);

            LDSTempleCode temple = (item as LDSFact)?.TempleCode ?? LDSTempleCode.BLANK;
            if (temple != LDSTempleCode.BLANK)
            {
                fact.PlaceDetails.Description = temple.ToString();
            }
            else
            {
                fact.PlaceDetails.Description = oldFact.PlaceDetails.Description;
                fact.PlaceDetails.Latitude = oldFact.PlaceDetails.Latitude;
                fact.PlaceDetails.Longitude = oldFact.PlaceDetails.Longitude;
            }
            CustomDate.CopyDate(fact.FactDate, oldFact.FactDate);
            CollectionUtilities.CollectionExtensions.AddRange(fact.Notes.Notes, oldFact.Notes.Notes);
            fact.Citations.AddRange(oldFact.Citations);

            System.Enum status = null;
            if (item is LDSBaptismFact baptism && baptism.BaptismDateStatus != LDSBaptismDateStatus.Blank)
                status = baptism.BaptismDateStatus;
            else if (item is LDSEndowmentFact endowment && endowment.EndowmentDateStatus != LDSEndowmentDateStatus.Blank)
                status = endowment.EndowmentDateStatus;
            else if (item is LDSChildSealingFact childSealing && childSealing.ChildSealingDateStatus != LDSChildSealingDateStatus.Blank)
                status = childSealing.ChildSealingDateStatus;
            else if (item is LDSSpouseSealingFact spouseSealing && spouseSealing.SpouseSealingDateStatus != LDSSpouseSealingDateStatus.Blank)
                status = spouseSealing.SpouseSealingDateStatus;
            if (status != null)
            {
                fact.FactDate.DateDescriptor = DateDescriptor.TextOnly;
                fact.FactDate.Text = Enums.EnumLocalization.LocalizedValue(status);
            }
            return fact;
        }
    }
}
