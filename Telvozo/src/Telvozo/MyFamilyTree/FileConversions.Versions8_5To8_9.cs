using System;
using System.Collections.Generic;
using System.Windows;
using OpenMcdf;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
	public abstract partial class FileConversions
	{

        static void MultimediaConvert(DataCollection targetDoc, IMyConverter sourceConverter, double taggedVersion)
        {
			if (taggedVersion < 8.9)
			{
				//tag each packaged file with the ID of every item that refers to it
				foreach (ObjectWithMultimediaItemBase thing in sourceConverter.GetAllMultimediaOwnersEnumerable())
				{
					// ToList snapshots the list so removing an unmatched ID inside the loop
					// doesn't invalidate the enumeration.
					foreach (var multimediaID in thing.Multimedia.ToList())
					{
						// Before this step a packaged file's tags hold the media IDs that name it;
						// the owner's own ID is added next to them.
						var packagedFile = targetDoc.PackagedFileCollection.FirstOrDefault(iter => iter.Tags.Contains(multimediaID));
						if (packagedFile is not null)
						{
							packagedFile.Tags.Add(thing.Id);
						}
						else
						{
							// A media ID with no packaged file carrying it as a tag is dropped, so
							// no owner keeps a reference to a missing file.
							thing.Multimedia.Remove(multimediaID);
						}
					}
				}

				//give each tagged item a reference to the packaged file
				List<ObjectWithMultimediaItemBase> taggedItems = sourceConverter.GetAllTaggableItemsEnumerable().ToList();
				foreach (PackagedFile file in targetDoc.PackagedFileCollection)
				{
					foreach (var tag in file.Tags)
					{
						// Any tag that matches an owner's Id links that owner to the file, so an
						// owner can get both its old media ID and the file ID in its list.
						foreach (ObjectWithMultimediaItemBase MultimediaOwner in taggedItems.Where(iter => iter.Id == tag).ToList())
						{
							MultimediaOwner.Multimedia.Add(file.Id);
						}
					}
				}

				//make spouse relationships that only exist on one side exist on both
				var openRelationships = (from person in targetDoc.PeopleCollection
										 from relationship in person.Relationships.OfType<SpouseRelationship>()
										 where !relationship.RelationTo.Relationships.OfType<SpouseRelationship>().Any(iter => iter.RelationTo == person)
										 select new { Person1 = person, Person2 = relationship.RelationTo, Relationship = relationship }).ToList();
				// Runs after the query has been materialised, so adding the reverse link doesn't
				// change the set being iterated.
				foreach (var Relationship in openRelationships)
				{
					Relationship.Person2.Relationships.Add(new SpouseRelationship(Relationship.Person1, Relationship.Relationship));
				}

				//share the multimedia of each side of a pair with the other side
				var multimediaOwners = (from person in targetDoc.PeopleCollection
										from relationship in person.Relationships.OfType<SpouseRelationship>()
										where relationship.Multimedia.Any()
										select new
										{
											// First() relies on the two-sided links made above;
											// without that step a one-sided pair would throw here.
											Relationship1 = relationship,
											Relationship2 = relationship.RelationTo.Relationships.OfType<SpouseRelationship>().First(iter => iter.RelationTo == person)
										}).ToList();
				foreach (var multimediaOwner in multimediaOwners)
				{
					// AddRangeUnique keeps the other side free of duplicate IDs, but each pair is
					// visited from both people, so tags get added twice.
					multimediaOwner.Relationship2.Multimedia.AddRangeUnique(multimediaOwner.Relationship1.Multimedia);
					foreach (string multimediaId in multimediaOwner.Relationship1.Multimedia.ToList())
					{
						var packagedFile = targetDoc.PackagedFileCollection.FirstOrDefault(item => item.Tags.Contains(multimediaId));
						if (packagedFile != null)
						{
							packagedFile.Tags.Add(multimediaOwner.Relationship1.Id);
							packagedFile.Tags.Add(multimediaOwner.Relationship2.Id);
						}
						else
						{
							multimediaOwner.Relationship1.Multimedia.Remove(multimediaId);
							multimediaOwner.Relationship2.Multimedia.Remove(multimediaId);
						}
					}
				}

				//share the facts of each side of a pair with the other side
				var factOwners = (from person in targetDoc.PeopleCollection
								  from relationship in person.Relationships.OfType<SpouseRelationship>()
								  select new
								  {
									  Relationship1 = relationship,
									  Relationship2 = relationship.RelationTo.Relationships.OfType<SpouseRelationship>().First(iter => iter.RelationTo == person),
									  OwnFacts = relationship.Facts.ToList()
								  }).ToList();
				foreach (var factOwner in factOwners)
				{
					// Each pair is visited from both sides, so only each side's own facts,
					// taken before any copying, are added to the other side.
					factOwner.Relationship2.Facts.AddRange(factOwner.OwnFacts);
				}

				//citations of the same item get their dates reconciled with the first citation
				var allSources = sourceConverter.GetAllSourcesEnumerable();
				var groups = allSources.GroupBy(item => item.ItemRef);
				foreach (var group in groups)
				{
					var item1 = group.FirstOrDefault();
					foreach (var currentCitation in group)
					{
						if (item1?.Date?.TextSummary == currentCitation?.Date?.TextSummary)
							continue;

						// Each citation's date is overwritten from the first in its group;
						// matching summaries are skipped to avoid needless copies.
						CustomDate.CopyDate(currentCitation?.Date, item1?.Date);
					}
				}
			}
		}

		static void FactAgesConvert(DataCollection targetDoc, IMyConverter sourceConverter, double taggedVersion)
        {
			// Only files older than 8.5 get their stored ages reset.
			if (taggedVersion < 8.5)
			{
				foreach (Fact fact in sourceConverter.GetAllFactsEnumerable())
				{
					FactType factType = fact.FactType;
					if (factType == FactType.Birth || factType == FactType.Death || factType == FactType.Burial)
					{
						fact.Ages.Clear();
						fact.AgeAtEvent = new AgeAtEvent();
					}
				}
			}
        }
    }
}
