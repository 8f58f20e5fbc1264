/*
 * Imports a family tree project file into a target data collection, and reports success as a bool.
 * ImportFamilyTree checks the file's first 64 characters against a string-table prefix,
 * deserializes the XML project, and for each tree creates one new person per distinct source id,
 * with name, sex, life dates and media. It records a map from source id to new id for each tree,
 * and ImportRelationships then uses that map to rebuild couples, parent-child links and sibling
 * groups. The static dataCollection field holds the target only while ImportFamilyTree runs, and
 * AddMedia, AddPhotos and ImportRelationships all read it, so they depend on being called from
 * inside that method.
 */
using GaiaLib.Model;
using Telvozo.MyFamilyTree;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;

namespace FamilyTreeImport2
{
	class FamilyTreeImporter
	{
		/// <summary>
		/// Set at the start of ImportFamilyTree and reset to null in its finally block, so it is
		/// non-null only during an import.
		/// </summary>
		private static object dataCollection;

		/// <summary>
		/// Returns false if the header does not match, or if any exception is thrown, which is
		/// logged first; returns true otherwise. The path must be a string and targetData a
		/// DataCollection, or the casts throw and the method returns false.
		/// </summary>
		internal static bool ImportFamilyTree(object path, object targetData)
		{
			try
			{
				dataCollection = targetData;

				char[] header = new char[64];
				using (TextReader headerReader = new StreamReader((string)path))
				{
					// ReadBlock fills at most 64 characters; for a shorter file the remaining
					// slots stay '\0', which does not affect the prefix check.
					headerReader.ReadBlock(header, 0, 64);
					if (!new string(header).StartsWith(Localization3.StringTable.cwao(85696), StringComparison.Ordinal))
					{
						return false;
					}
				}

				// The file is opened a second time, so XML deserialization starts from the
				// beginning and reads as UTF-8.
				using (StreamReader reader = new StreamReader((string)path, Encoding.UTF8))
				{
					GaiaLib.Model.FamilyTreeProject project = pb.ConfigReader.DeserializeXml<GaiaLib.Model.FamilyTreeProject>(reader);

					foreach (GaiaLib.Model.FamilyTree tree in project.FamilyTrees)
					{
						// Media at tree level is packaged into the collection without being
						// attached to any person.
						AddMedia(tree.MediaContentCollection, null);

						// The map is rebuilt for each tree, so relationship ids are resolved only
						// against people in the same tree.
						Dictionary<string, string> personIds = new Dictionary<string, string>();

						foreach (GaiaLib.Model.Person source in tree.PeopleCollection)
						{
							// If a source id appears more than once, only its first entry is
							// imported; later entries, including their media, are skipped.
							if (personIds.ContainsKey(source.Id))
							{
								continue;
							}

							Telvozo.MyFamilyTree.Person person = Telvozo.MyFamilyTree.Person.NewPersonWithNoName();
							personIds.Add(source.Id, person.Id);
							ApplyName(source, person);
							ApplyBiologicalSex(source, person);
							ApplyLifeDatesFor(source, person);
							AddMedia(source.MediaContentCollection, person);
							AddPhotos(source.Photos, person);
							((Telvozo.MyFamilyTree.DataCollection)targetData).PeopleCollection.AddWithoutUpdate(person);
						}

						// Runs after every person of the tree has been added, because the
						// relationship lookups find people in the collection by their new ids.
						ImportRelationships(tree, personIds);
					}
				}

				return true;
			}
			catch (Exception ex)
			{
				ErrorReporting.ReportingService.SubmitLog(ex, true, null, null, null, null);

				return false;
			}
			finally
			{
				dataCollection = null;
			}
		}

		/// <summary>
		/// Reads the static dataCollection. Every p.Id is a key in personIds, so the indexer
		/// lookups on it cannot miss; a relationship's PersonId may point outside the tree, in
		/// which case that side is null.
		/// </summary>
		private static void ImportRelationships(object familyTree, IDictionary<string, string> personIds)
		{
			GaiaLib.Model.FamilyTree tree = (GaiaLib.Model.FamilyTree)familyTree;
			var people = ((Telvozo.MyFamilyTree.DataCollection)dataCollection).PeopleCollection;

			// Spouse links can be stored on both partners, so pairs are keyed by the two ids
			// sorted, in a tuple that DistinctBy compares by value, which makes A-B and B-A one
			// key.
			var spousePairs = Core.Linq.SequenceExtensions.DistinctBy(
				tree.PeopleCollection.SelectMany(
					p => p.Relationships.OfType<GaiaLib.Model.SpouseRelationship>(),
					(p, r) => new
					{
						Key = string.CompareOrdinal(p.Id, r.PersonId) <= 0 ? Tuple.Create(p.Id, r.PersonId) : Tuple.Create(r.PersonId, p.Id),
						Person1 = people.Find(personIds[p.Id], null),
						Person2 = personIds.ContainsKey(r.PersonId) ? people.Find(personIds[r.PersonId], null) : null,
						Relationship = r
					}),
				k => k.Key);

			// One entry for each ParentRelationship stored on a parent's record, with the parent
			// as the owning person and the child as the referenced id.
			var parentLinks = tree.PeopleCollection.SelectMany(
				p => p.Relationships.OfType<GaiaLib.Model.ParentRelationship>(),
				(p, r) => new
				{
					Parent = people.Find(personIds[p.Id], null),
					Child = personIds.ContainsKey(r.PersonId) ? people.Find(personIds[r.PersonId], null) : null,
					Relationship = r
				});

			// For each person, the siblings are the people whose sibling relationships point back
			// to that person with one particular type from the string table. ToList materializes
			// only the outer list; each Siblings query runs later, when AddSiblings enumerates it.
			var siblingGroups = tree.PeopleCollection.Select(p => new
			{
				Sibling = people.Find(personIds[p.Id], null),
				Siblings = tree.PeopleCollection
					.Where(s => ((System.Collections.IEnumerable)s.Relationships).OfType<GaiaLib.Model.SiblingRelationship>()
						.Any(rel => rel.PersonId == p.Id && rel.RelationshipType == Localization3.StringTable.cwao(327500)))
					.Select(i => people.Find(personIds[i.Id], null))
			}).ToList();

			foreach (var pair in spousePairs)
			{
				// Pairs where either partner could not be resolved, for example an id outside this
				// tree, produce no couple.
				if (pair.Person1 == null)
				{
					continue;
				}
				if (pair.Person2 == null)
				{
					continue;
				}

				List<Telvozo.MyFamilyTree.Fact> facts = new System.Collections.Generic.List<Telvozo.MyFamilyTree.Fact>();

				// Defaults to a current marriage. The first spouse-type entry keeps these
				// defaults, the second sets Former, and the third keeps Current but makes the type
				// MarriageCivil; any other value also keeps the defaults.
				Telvozo.MyFamilyTree.SpouseRelationshipStatus status = Telvozo.MyFamilyTree.SpouseRelationshipStatus.Current;
				Telvozo.MyFamilyTree.SpouseRelationshipType type = Telvozo.MyFamilyTree.SpouseRelationshipType.Marriage;
				string spouseType = pair.Relationship.SpouseType;
				if (spouseType == (Localization3.StringTable.cwao(85820)))
				{
					status = Telvozo.MyFamilyTree.SpouseRelationshipStatus.Current;
				}
				else if (spouseType == (Localization3.StringTable.cwao(85838)))
				{
					status = Telvozo.MyFamilyTree.SpouseRelationshipStatus.Former;
				}
				else if (spouseType == (Localization3.StringTable.cwao(85854)))
				{
					type = Telvozo.MyFamilyTree.SpouseRelationshipType.MarriageCivil;
				}

				Telvozo.MyFamilyTree.Fact marriage = new Telvozo.MyFamilyTree.Fact
				{
					IsFamily = true,
					Tag = RelationshipTagging.SpouseRelationships2.GetRelationshipTypeLabel(type),
					IsPrimary = true
				};
				marriage.FactDate.StartYear = pair.Relationship.MarriageYear;
				// A null month becomes 0, while year and day are copied as given. Divorce dates
				// below follow the same rule.
				marriage.FactDate.StartMonth = pair.Relationship.MarriageMonth ?? 0;
				marriage.FactDate.StartDay = pair.Relationship.MarriageDay;
				marriage.PlaceDetails.Description = pair.Relationship.MarriagePlace;
				facts.Add(marriage);

				// Only a Former relationship reaches this branch, and it always gets a divorce
				// fact.
				if (Telvozo.MyFamilyTree.SpouseRelationshipStatus.Current != status)
				{
					Telvozo.MyFamilyTree.Fact divorce = new Telvozo.MyFamilyTree.Fact
					{
						IsFamily = true,
						Tag = (Localization3.StringTable.cwao(39130)),
						IsPrimary = true
					};
					divorce.FactDate.StartYear = pair.Relationship.DivorceYear;
					divorce.FactDate.StartMonth = pair.Relationship.DivorceMonth ?? 0;
					divorce.FactDate.StartDay = pair.Relationship.DivorceDay;
					divorce.PlaceDetails.Description = pair.Relationship.DivorcePlace;
					facts.Add(divorce);
					// Former becomes Divorced only when the divorce has some detail. For example,
					// a divorce year of 1990 gives Divorced, while an empty date and place leave
					// the status as Former.
					if (divorce.FactDate.StartYear > 0 ||
						divorce.FactDate.StartMonth > 0 ||
						divorce.FactDate.StartDay > 0 ||
						!string.IsNullOrWhiteSpace(divorce.PlaceDetails.Description))
					{
						status = Telvozo.MyFamilyTree.SpouseRelationshipStatus.Divorced;
					}
				}

				FileIo2.FamilyTreeWriter.BuildAndAddCouple(dataCollection, pair.Person1, pair.Person2, status, facts, null, null, null, null, null, null, null, null, null, null, null, null, null);
			}

			foreach (var link in parentLinks)
			{
				if (link.Parent == null)
				{
					continue;
				}
				if (link.Child == null)
				{
					continue;
				}

				// The first string-table entry and any unrecognized value map to Natural; only the
				// second entry maps to Adopted.
				string relationType = link.Relationship.ParentChildRelationType;
				Telvozo.MyFamilyTree.ParentChildModifier modifier;

				if (relationType == (Localization3.StringTable.cwao(85868)))
				{
					modifier = Telvozo.MyFamilyTree.ParentChildModifier.Natural;
				}
				else
				{
					if (relationType == (Localization3.StringTable.cwao(85892)))
					{
						modifier = Telvozo.MyFamilyTree.ParentChildModifier.Adopted;
					}
					else
					{
						modifier = Telvozo.MyFamilyTree.ParentChildModifier.Natural;
					}
				}

				((Telvozo.MyFamilyTree.DataCollection)dataCollection).RelationshipCollection.Add(new Telvozo.MyFamilyTree.ParentChildLink(link.Parent, link.Child, modifier, null));
			}

			// AddSiblings is called once for every person, even when that person's Siblings
			// sequence is empty.
			foreach (var x in siblingGroups)
			{
				FileIo2.FamilyTreeWriter.AddSiblings(dataCollection, x.Sibling, x.Siblings);
			}
		}

		/// <summary>
		/// Gender is compared ordinally against two string-table entries; any other value,
		/// including null, leaves the target's sex unchanged.
		/// </summary>
		private static void ApplyBiologicalSex(object source, object person)
		{
			string gender = ((GaiaLib.Model.Person)source).Gender;

			if (string.Equals(gender, Localization3.StringTable.cwao(85910), StringComparison.Ordinal))
			{
				((Telvozo.MyFamilyTree.Person)person).Biology.Sex = Telvozo.MyFamilyTree.Sex.Male;
			}
			else if (string.Equals(gender, Localization3.StringTable.cwao(85922), StringComparison.Ordinal))
			{
				((Telvozo.MyFamilyTree.Person)person).Biology.Sex = Telvozo.MyFamilyTree.Sex.Female;
			}
		}

		private static void ApplyName(object source, object person)
		{
			GaiaLib.Model.Person sourcePerson = (GaiaLib.Model.Person)source;
			Telvozo.MyFamilyTree.Person targetPerson = (Telvozo.MyFamilyTree.Person)person;

			// Only the first and middle names go through NameFormatter; the last name and suffix
			// are copied as they are.
			string firstName = Telvozo.MyFamilyTree.NameFormatter.Format(sourcePerson.FirstName);

			targetPerson.Names.Add(new Telvozo.MyFamilyTree.Name(firstName, sourcePerson.LastName, true));
			targetPerson.RefreshNames();
			targetPerson.PrimaryName.Suffix = sourcePerson.Suffix;

			if (!string.IsNullOrEmpty(sourcePerson.MiddleName))
			{
				Telvozo.MyFamilyTree.Name primaryName = targetPerson.PrimaryName;
				// A non-empty middle name is appended to the primary name's Names, after a
				// separator taken from the string table.
				primaryName.Names = primaryName.Names + Localization3.StringTable.cwao(19724) + Telvozo.MyFamilyTree.NameFormatter.Format(sourcePerson.MiddleName);
			}
		}

		private static void ApplyLifeDatesFor(object a, object b)
		{
			((Telvozo.MyFamilyTree.Person)b).Birth.FactDate.StartYear = ((GaiaLib.Model.Person)a).BirthYear;
			((Telvozo.MyFamilyTree.Person)b).Birth.FactDate.StartMonth = ((GaiaLib.Model.Person)a).BirthMonth ?? 0;
			((Telvozo.MyFamilyTree.Person)b).Birth.FactDate.StartDay = ((GaiaLib.Model.Person)a).BirthDay;
			((Telvozo.MyFamilyTree.Person)b).Birth.PlaceDetails.Description = ((GaiaLib.Model.Person)a).BirthPlace;
			// Birth fields are always copied. Death fields and IsLiving are set only when the
			// source's IsLiving equals false; otherwise the target keeps its defaults.
			if (((GaiaLib.Model.Person)a).IsLiving == false)
			{
				((Telvozo.MyFamilyTree.Person)b).Death.FactDate.StartYear = ((GaiaLib.Model.Person)a).DeathYear;
				((Telvozo.MyFamilyTree.Person)b).Death.FactDate.StartMonth = ((GaiaLib.Model.Person)a).DeathMonth ?? 0;
				((Telvozo.MyFamilyTree.Person)b).Death.FactDate.StartDay = ((GaiaLib.Model.Person)a).DeathDay;
				((Telvozo.MyFamilyTree.Person)b).Death.PlaceDetails.Description = ((GaiaLib.Model.Person)a).DeathPlace;
				((Telvozo.MyFamilyTree.Person)b).IsLiving = false;
			}
		}

		/// <summary>
		/// Every item becomes a packaged file in the collection, even when no person is given. With
		/// a person, each file is linked to that person, and each resolved avatar photo replaces
		/// the primary image, so the last one wins.
		/// </summary>
		private static void AddMedia(object mediaItems, Telvozo.MyFamilyTree.Person person = null)
		{
			foreach (GaiaLib.Model.MediaContentItemBase i in (Collection<GaiaLib.Model.MediaContentItemBase>)mediaItems)
			{
				Telvozo.MyFamilyTree.PackagedFile file = PackagedFileHelpers.PackagedFileUtil.CreatePackagedFile(i.FullyQualifiedPath, dataCollection, null, null, null);

				((Telvozo.MyFamilyTree.DataCollection)dataCollection).PackagedFileCollection.Add(file);

				if (person == null)
				{
					continue;
				}

				person.Multimedia.Add(file.Id);

				GaiaLib.Model.Photo photo = i as GaiaLib.Model.Photo;
				if (photo == null)
				{
					continue;
				}

				if (!photo.IsAvatar)
				{
					continue;
				}

				if (!file.IsResolved)
				{
					continue;
				}

				person.PrimaryImageId = file.Id;
			}
		}

		/// <summary>
		/// Works the same way as AddMedia for the person's photo list. It runs after AddMedia, so a
		/// resolved avatar here overrides one set from the media collection.
		/// </summary>
		private static void AddPhotos(object photos, Telvozo.MyFamilyTree.Person person = null)
		{
			foreach (GaiaLib.Model.Photo i in ((System.Collections.ObjectModel.Collection<GaiaLib.Model.Photo>)photos))
			{
				Telvozo.MyFamilyTree.PackagedFile file = PackagedFileHelpers.PackagedFileUtil.CreatePackagedFile(i.FullyQualifiedPath, dataCollection, null, null, null);

				((Telvozo.MyFamilyTree.DataCollection)dataCollection).PackagedFileCollection.Add(file);

				if (person == null)
				{
					continue;
				}

				person.Multimedia.Add(file.Id);

				if (!i.IsAvatar)
				{
					continue;
				}

				if (!file.IsResolved)
				{
					continue;
				}

				person.PrimaryImageId = file.Id;
			}
		}
	}
}
