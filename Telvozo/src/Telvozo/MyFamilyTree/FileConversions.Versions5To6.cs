/*
 * Upgrades loaded family-tree data in place from older file versions. One step turns version 5
 * witness, godparent and sponsor parent-child links into witnesses of the child's birth. The other
 * moves 5.x single-value fields into the list-based fields of version 6. Each step returns at once
 * when the given version is already new enough, and each receives its data as object and casts it
 * inside.
 */
#pragma warning disable IDE0046, IDE0060, RCS1178, S1067, S2437

using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
	public abstract partial class FileConversions
	{
		private static void ChangeFrom5_1To6(object dc, object df, double version)
		{
			// The negated test returns for 6 and above, and also for NaN, since NaN < 6 is false;
			// versions 5 and 5.1 run every section below.
			if (!(version < 6)) { return; }

			var dataCollection = (DataCollection)dc;
			var dataFile = (IMyConverter)df;

			// Dates
			foreach (CustomDate date in dataFile.GetAllFactsEnumerable().Select(f => f.Date))
			{
				ConvertObsoleteDate(date);
			}

			foreach (CustomDate date in dataFile.GetAllSourcesEnumerable().Select(c => c.Date))
			{
				ConvertObsoleteDate(date);
			}

			// Sources in the collection hold a list of dates, and each one is converted
			// separately.
			foreach (CustomDate date in dataCollection.SourceCollection.SelectMany(s => s.Dates))
			{
				ConvertObsoleteDate(date);
			}

			// Ages of both spouses on family facts
			foreach (Person person in dataCollection.PeopleCollection)
			{
				foreach (SpouseRelationship sr in person.SpouseRelationships)
				{
					foreach (Fact fact in sr.Facts)
					{
						// Only family-type facts get ages; other facts on a relationship are left
						// unchanged.
						if (fact.FactType == FactType.Family && !fact.Ages.Any(a => a.PersonId == person.Id))
						{
							fact.Ages.Add(new AgeAtEvent { PersonId = person.Id });
							// Each spouse's relationship lists the family fact, so the same fact
							// can be reached from both partners; ages are added only on the first
							// visit.
							fact.Ages.Add(new AgeAtEvent { PersonId = sr.RelationTo.Id });
						}
					}
				}
			}

			// Custom IDs
			var objects = new List<ObjectBase>();
			objects.AddRange(dataCollection.PeopleCollection);
			objects.AddRange(dataCollection.AuthorCollection);
			objects.AddRange(dataCollection.SourceCollection);
			objects.AddRange(dataCollection.PackagedFileCollection);
			objects.AddRange(dataCollection.RepositoryCollection);
			// Spouse relationships hang off people, so they are collected by flattening each
			// person's list.
			objects.AddRange(dataCollection.PeopleCollection.SelectMany(p => p.SpouseRelationships).ToList());

			foreach (ObjectBase obj in objects)
			{
				// Blank or whitespace IDs are not copied; a value such as "A12" becomes one new
				// CustomIds entry, and the old field is then emptied.
				if (!string.IsNullOrWhiteSpace(obj.CustomId))
				{
					obj.CustomIds.Add(new CustomUniqueId { Id = obj.CustomId });
					obj.CustomId = null;
				}
			}

			// Repositories
			foreach (Source source in dataCollection.SourceCollection)
			{
				// Every source gets exactly one repository citation and one added note here,
				// whether or not its obsolete repository fields held anything.
				var citation = new SourceRepositoryCitation();
				citation.Repository = source.ObsoleteRepository;
				citation.Notes.Add(new Note { Text = source.ObsoleteRepositoryNote });
				citation.ObsoleteCallNumbers.Add(new CallNumber { ObsoleteNumber = source.ObsoleteCallNumber, ObsoleteMediaType = source.ObsoleteMediaType });
				source.Repositories.Add(citation);

				source.ObsoleteMediaType = SourceMediaType.Blank;
				source.ObsoleteRepository = null;
				source.ObsoleteRepositoryNote = null;
				source.ObsoleteCallNumber = null;

				source.Notes.Add(new Note { Text = source.ObsoleteDataNote });
				source.ObsoleteDataNote = null;
			}

			// Notes
			var withNotes = new List<ObjectBaseWithNote>();
			withNotes.AddRange(dataFile.GetAllSourcesEnumerable());
			withNotes.AddRange(dataFile.GetAllFactsEnumerable());
			withNotes.AddRange(dataCollection.PeopleCollection);
			withNotes.AddRange(dataCollection.SourceCollection);
			withNotes.AddRange(dataCollection.PackagedFileCollection);
			withNotes.AddRange(dataCollection.RepositoryCollection);
			withNotes.AddRange(dataCollection.PeopleCollection.SelectMany(p => p.SpouseRelationships));
			withNotes.AddRange(dataCollection.PeopleCollection.SelectMany(p => p.Names.Names));
			// A person's Biology can be null, so nulls are filtered out before notes are moved.
			withNotes.AddRange(dataCollection.PeopleCollection.Select(p => p.Biology).Where(b => b != null));

			foreach (ObjectBaseWithNote item in withNotes)
			{
				// The old single note becomes a list entry even when it was null or empty.
				item.Notes.Add(new Note { Text = item.Note });
				item.Note = null;
			}
		}

		private static void ChangeFrom5To5_1(object dc, double version)
		{
			// Runs only below 5.1, so a 5.1 file skips this step.
			if (version >= 5.1) { return; }

			foreach (Person person in ((DataCollection)dc).PeopleCollection)
			{
				// Witness-like children become witnesses of the child's birth.
				foreach (ChildRelationship cr in person.ChildRelationships)
				{
					FactWitnessType witnessType;
					// Only the three witness-like modifiers map to a witness type; any other
					// modifier continues and keeps the relationship.
					switch (cr.ParentChildModifier)
					{
						case ParentChildModifier.Witness:
							witnessType = FactWitnessType.Witness;
							break;

						case ParentChildModifier.GodParent:
							witnessType = FactWitnessType.GodParent;
							break;

						case ParentChildModifier.Sponsor:
							witnessType = FactWitnessType.Sponsor;
							break;

						default:
							continue;
					}

					// The birth witness records this person's id on the child's birth fact, and
					// then the link is removed.
					cr.RelationTo.Birth.Witnesses.Add(new FactWitness { PersonId = person.Id, Type = witnessType });
					person.Relationships.Remove(cr);
				}

				foreach (ParentRelationship pr in person.ParentRelationships)
				{
					// No witness is added from the child's side; that side's matching links are
					// only removed.
					switch (pr.ParentChildModifier)
					{
						case ParentChildModifier.Witness:
						case ParentChildModifier.GodParent:
						case ParentChildModifier.Sponsor:
							person.Relationships.Remove(pr);
							break;
					}
				}
			}
		}
	}
}
