/*
 * Upgrades data saved before version 11.3 in place. It makes sure each person has a name and a
 * primary name, drops multimedia ids that match no packaged file, and merges notes and media
 * between the two sides of each spouse pair. It then adds spouse links and parent-child links to
 * the relationship collection. The steps run in a fixed order: notes, media and spouse orders are
 * settled before the spouse links copy them, and each person's obsolete relationships are cleared
 * only after both link loops.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.IO.Compression;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Resources;
using Telvozo.MyFamilyTree;
using CollectionUtilities;
using CollectionExtensions = CollectionUtilities.CollectionExtensions;

namespace FamilyTreeExport3
{
    internal abstract partial class FamilyTreeExporter
    {
        private static void UpgradeToVersion113(object data, object source, double version)
        {
            // Data at 11.3 or later returns untouched, so a second run on upgraded data changes
            // nothing. Below this, data must be a DataCollection and source a FactSource, or the
            // casts throw.
            if (version >= 11.3)
                return;

            DataCollection dataCollection = (DataCollection)data;

            foreach (Person person in dataCollection.PeopleCollection)
            {
                if (!person.Names.Names.Any())
                {
                    // A person with no names gets one empty name, and the person is refreshed
                    // after the change.
                    Name name = new Name(string.Empty, string.Empty, true);
                    AddNameToCollection(GetPersonNames(person), name);
                    RefreshPerson(person);
                }
                else if (!((NameCollection)GetPersonNames(person)).Names.Any(DelegateCache.Selectors.IsPrimaryName))
                {
                    ((NameCollection)GetPersonNames(person)).Names.First().IsPrimary = true;
                    // When names exist but none passes IsPrimaryName, the first name is marked
                    // primary.
                    RefreshPerson(person);
                }
            }

            foreach (IMultimedia item in ((FactSource)source).FilterMultimedia())
            {
                // ToList takes a snapshot of the ids, so removing an unmatched id does not change
                // the collection being enumerated.
                foreach (string id in item.Multimedia.ToList())
                {
                    MediaLookup lookup = new MediaLookup();
                    lookup.ExpectedId = id;
                    // A lookup whose ExpectedId matches no packaged file drops that id from the
                    // item. A match instead adds the item's identifier to that file's
                    // ObsoleteTags.
                    PackagedFile file = dataCollection.PackagedFileCollection.FirstOrDefault(lookup.MatchesPackageId);
                    if (file == null)
                        item.Multimedia.Remove(lookup.ExpectedId);
                    else
                        ((PackagedFileProperties)GetPackagedProperties(file)).ObsoleteTags.Add((string)GetIdentifier(item));
                }
            }

            foreach (PackagedFile file in dataCollection.PackagedFileCollection)
            {
                // Every file's ObsoleteTags is cleared right after the loop above fills it.
                ClearStringCollection(((PackagedFileProperties)GetPackagedProperties(file)).ObsoleteTags);
            }

            foreach (SpousePair pair in ((FactSource)source).GetDistinctSpousePairs())
            {
                SpouseRelationship first = (SpouseRelationship)GetCoupleFirst(pair);
                SpouseRelationship wife = pair.GetWifeRelationship();

                // Both sides end up with the same note list: the first relationship's notes, then
                // the wife's, with duplicates removed by the comparer from GetProviderInstance.
                // For example, A,B and B,C both become A,B,C.
                List<Note> notes = ((NoteCollection)GetRelationshipNotes(first)).Notes
                    .Concat(((NoteCollection)GetRelationshipNotes(wife)).Notes)
                    .Distinct((IEqualityComparer<Note>)GetProviderInstance())
                    .ToList();
                CollectionExtensions.ReplaceAll<Note>(first.Notes.Notes, notes);
                CollectionExtensions.ReplaceAll<Note>(((NoteCollection)GetRelationshipNotes(wife)).Notes, notes);

                // Media ids are merged the same way, but with default string equality.
                List<string> multimedia = first.Multimedia.Concat(wife.Multimedia).Distinct().ToList();
                CollectionExtensions.ReplaceAll<string>(first.Multimedia, multimedia);
                CollectionExtensions.ReplaceAll<string>(wife.Multimedia, multimedia);
            }

            foreach (Person person in dataCollection.PeopleCollection)
            {
                List<SpouseRelationship> relationships = FactSource.GetSpouseRelationships(person).ToList();
                // Only when every relationship of the person passes IsFirstSpouse are all their
                // orders set to -1. A person with no relationships passes, but the inner loop does
                // nothing.
                if (relationships.All(DelegateCache.Selectors.IsFirstSpouse))
                {
                    foreach (SpouseRelationship relationship in relationships)
                    {
                        SetSpouseRelationshipOrder(relationship, -1);
                    }
                }
            }

            foreach (SpousePair pair in ((FactSource)source).GetDistinctSpousePairs())
            {
                // Facts come from the husband's relationship. Status, citations, notes, media,
                // privacy and authors come from the first relationship of the pair.
                SpouseLink link = new SpouseLink((Person)GetCoupleHusband(pair), pair.Wife, GetSpouseRelationshipStatus(GetCoupleFirst(pair)));
                CollectionExtensions.ReplaceAll<Fact>(link.Facts, (IEnumerable<Fact>)GetSpouseRelationshipFacts(pair.GetHusbandRelationship()));
                AppendCitations(GetSpouseLinkCitations(link), GetSpouseRelationshipCitations(GetCoupleFirst(pair)));
                CollectionExtensions.ReplaceAll<Note>(link.Notes.Notes, ((NoteCollection)GetRelationshipNotes(GetCoupleFirst(pair))).Notes);
                CollectionExtensions.ReplaceAll<string>(link.Multimedia, ((Relationship)GetCoupleFirst(pair)).Multimedia);
                SetPrivacyIsPrivate(GetSpouseLinkPrivacy(link), ((Privacy)GetSpouseRelationshipPrivacy(GetCoupleFirst(pair))).IsPrivate);
                SetPrivacyIsReadOnly(link.Privacy, GetPrivacyIsReadOnly(GetSpouseRelationshipPrivacy(GetCoupleFirst(pair))));
                link.SpouseRelationshipStatus = ((SpouseRelationship)GetCoupleFirst(pair)).SpouseRelationshipStatus;
                CollectionExtensions.ReplaceAll<string>(link.Authors, ((SpouseRelationship)GetCoupleFirst(pair)).Authors);

                // A child count with a value becomes an extra family fact on the link, tagged with
                // localized text. A null count adds no fact.
                int? numberOfChildren = ((SpouseRelationship)GetCoupleFirst(pair)).NumberOfChildren;
                if (numberOfChildren.HasValue)
                {
                    FactCollection facts = link.Facts;
                    Fact fact = new Fact();
                    SetFactTag(fact, GetLocalizedText(43472));
                    SetFactFamily(fact, true);
                    fact.NumberDetails = ((SpouseRelationship)GetCoupleFirst(pair)).NumberOfChildren;
                    facts.Add(fact);
                }

                // Person order is read from the first relationship and spouse order from the
                // second. Either may be the -1 set above.
                SetSpouseLinkPersonOrder(link, GetSpouseRelationshipOrder(GetCoupleFirst(pair)));
                SetSpouseLinkSpouseOrder(link, GetSpouseRelationshipOrder(GetCoupleSecond(pair)));
                dataCollection.RelationshipCollection.Add(link);
            }

            foreach (ChildPair pair in ((FactSource)source).GetDistinctChildPairs())
            {
                ParentChildLink link = new ParentChildLink((Person)GetParentChildParent(pair), (Person)GetParentChildChild(pair), GetParentRelationshipModifier(GetParentChildLink(pair)), (string)null);
                dataCollection.RelationshipCollection.Add(link);
            }

            foreach (Person person in dataCollection.PeopleCollection)
            {
                // Obsolete relationships are cleared only after all links have been built.
                ClearRelationships(person.ObsoleteRelationships);
            }
        }
    }
}
