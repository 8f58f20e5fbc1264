using System.Collections.Generic;
using System.IO;
using System.Linq;
using FileCaching;
using FileIo;
using Persistence;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Builds the family an export writes: a copy of the open family, from which living people,
	/// private information and the people left out of the export are removed, so that the open
	/// family is never touched.
	/// </summary>
	internal static class ExportPeopleHelper
	{
		/// <summary>
		/// The family being exported; null when no export is being prepared.
		/// </summary>
		internal static DataCollection Family { get; set; }

		/// <summary>
		/// Takes a copy of the family to export, written and read back as the tree file stores it.
		/// </summary>
		internal static void Initialize(DataCollection family)
		{
			string folder = AppStorage.ResolveCacheEntryPath(string.Empty, true);
			Directory.CreateDirectory(folder);
			CollectionStorage.SaveCollection(family, folder);
			Family = CollectionStorage.LoadCollection(folder);
			// The writers read the links' people, which the loader ties to the links by their ids.
			FamilyTreeLoading.FamilyTreeLoader2.RebuildRelationships(Family);
			Person current = family.PeopleCollection.Current;
			Family.PeopleCollection.Current = current != null ? Family.PeopleCollection.Find(current.Id, null) : null;
		}

		internal static void RemoveLivingPeople()
		{
			RemovePeople(Family.PeopleCollection.Where(p => p.IsLiving).ToList());
		}

		/// <summary>
		/// Removes the people, facts and relationships marked private.
		/// </summary>
		internal static void RemovePrivateInformation()
		{
			RemovePeople(Family.PeopleCollection.Where(p => p.IsPrivate).ToList());
			foreach (Person person in Family.PeopleCollection)
			{
				foreach (Fact fact in person.AllFacts.Where(f => f.Privacy != null && f.Privacy.IsPrivate).ToList())
				{
					person.Facts.Remove(fact);
					person.LDSFacts?.Remove(fact);
					foreach (SpouseRelationship relationship in person.SpouseRelationships)
					{
						relationship.Facts?.Remove(fact);
					}
				}
				foreach (SpouseRelationship relationship in person.Relationships.OfType<SpouseRelationship>().Where(r => r.Privacy != null && r.Privacy.IsPrivate).ToList())
				{
					Person spouse = Family.PeopleCollection.Find(relationship.PersonId, null);
					if (spouse != null)
					{
						RemoveRelationship(person, spouse);
					}
				}
			}
			// The couples the tree file keeps as links: a private couple goes, and so do the private
			// facts of the others.
			foreach (SpouseLink link in Family.RelationshipCollection.OfType<SpouseLink>().ToList())
			{
				if (link.Privacy != null && link.Privacy.IsPrivate)
				{
					Family.RelationshipCollection.Remove(link);
					continue;
				}
				foreach (Fact fact in link.Facts.Where(f => f.Privacy != null && f.Privacy.IsPrivate).ToList())
				{
					link.Facts.Remove(fact);
				}
			}
			FamilyTreeLoading.FamilyTreeLoader2.RebuildRelationships(Family);
		}

		/// <summary>
		/// Keeps only the given people.
		/// </summary>
		internal static void IncludePeople(IEnumerable<Person> people)
		{
			HashSet<string> kept = new HashSet<string>(people.Select(p => p.Id));
			RemovePeople(Family.PeopleCollection.Where(p => !kept.Contains(p.Id)).ToList());
		}

		/// <summary>
		/// Keeps only the people related, however distantly, to one of the given people.
		/// </summary>
		internal static void IncludeTrees(IEnumerable<Person> people)
		{
			HashSet<string> kept = new HashSet<string>();
			Queue<Person> pending = new Queue<Person>();
			foreach (Person person in people)
			{
				Person copy = Family.PeopleCollection.Find(person.Id, null);
				if (copy != null && kept.Add(copy.Id))
				{
					pending.Enqueue(copy);
				}
			}
			while (pending.Count > 0)
			{
				Person next = pending.Dequeue();
				foreach (string id in next.Relationships.Select(r => r.PersonId).Concat(Family.RelationshipCollection.Where(l => Involves(l, next)).Select(l => l.Person1Id == next.Id ? l.Person2Id : l.Person1Id)))
				{
					Person other = Family.PeopleCollection.Find(id, null);
					if (other != null && kept.Add(other.Id))
					{
						pending.Enqueue(other);
					}
				}
			}
			RemovePeople(Family.PeopleCollection.Where(p => !kept.Contains(p.Id)).ToList());
		}

		/// <summary>
		/// Drops the multimedia when it is not exported; otherwise, when copyFiles is set, copies
		/// each file into the export's folder.
		/// </summary>
		internal static void CopyMultimedia(ExportMultimediaOption option, bool copyFiles, string folder)
		{
			if (option == ExportMultimediaOption.DoNotExport)
			{
				Family.PackagedFileCollection.Clear();
				return;
			}
			if (!copyFiles || string.IsNullOrEmpty(folder))
			{
				return;
			}
			foreach (PackagedFile file in Family.PackagedFileCollection.Where(f => f.IsResolved))
			{
				FileHelpers.CopyFileWithDirectories(file.FullyQualifiedPath, Path.Combine(folder, file.RelativePath), false);
			}
		}

		private static void RemovePeople(List<Person> removed)
		{
			foreach (Person person in removed)
			{
				foreach (Person other in person.Relationships.Select(r => Family.PeopleCollection.Find(r.PersonId, null)).Where(p => p != null).Distinct().ToList())
				{
					RemoveRelationship(person, other);
				}
				foreach (RelationshipLink link in Family.RelationshipCollection.Where(l => Involves(l, person)).ToList())
				{
					Family.RelationshipCollection.Remove(link);
				}
				Family.PeopleCollection.Remove(person);
			}
			// The people kept list only the links left, as the writers read them.
			FamilyTreeLoading.FamilyTreeLoader2.RebuildRelationships(Family);
			if (Family.PeopleCollection.Current != null && removed.Contains(Family.PeopleCollection.Current))
			{
				Family.PeopleCollection.Current = Family.PeopleCollection.FirstOrDefault();
			}
		}

		/// <summary>
		/// Whether a link is on the person; read by id, which a loaded tree holds before its links
		/// are tied to the people.
		/// </summary>
		private static bool Involves(RelationshipLink link, Person person)
		{
			return link.Person1Id == person.Id || link.Person2Id == person.Id;
		}

		/// <summary>
		/// Removes both halves of every relationship between two people.
		/// </summary>
		private static void RemoveRelationship(Person person, Person other)
		{
			foreach (Relationship relationship in person.Relationships.Where(r => r.PersonId == other.Id).ToList())
			{
				person.Relationships.Remove(relationship);
			}
			foreach (Relationship relationship in other.Relationships.Where(r => r.PersonId == person.Id).ToList())
			{
				other.Relationships.Remove(relationship);
			}
			foreach (ParentChildLink link in person.ParentChildRelationships.Where(l => Involves(l, other)).ToList())
			{
				person.ParentChildRelationships.Remove(link);
			}
			foreach (ParentChildLink link in other.ParentChildRelationships.Where(l => Involves(l, person)).ToList())
			{
				other.ParentChildRelationships.Remove(link);
			}
		}
	}
}
