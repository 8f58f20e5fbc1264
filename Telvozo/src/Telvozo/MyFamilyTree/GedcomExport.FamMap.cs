/*
 * Builds the family records for a GEDCOM export. Process first walks every person's parents to
 * place each child into a family keyed by its one or two parents, then walks every spouse pair so
 * childless couples also get a family. Families are stored in the FamMap dictionary under a key
 * made by Compare, so one couple met from either partner, or through several children, lands in a
 * single Fam. Each new Fam takes a sequential id from a counter that Process resets to zero. Each
 * child is attached through a Famc carrying pedigree, adoption side, status and notes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace Telvozo.MyFamilyTree
{
	internal partial class GedcomExport : IDisposable
	{
		#region Individuals

		private partial class FamMap : Dictionary<string, Fam>
		{
			private int i;
			readonly Dictionary<Gender, int> genders = new Dictionary<Gender, int>();
			public void Process(DataCollection data)
			{
				i = 0;

				// In the first pass a parent can have several spouses. Each spouse who also lists
				// this person as a child yields a two-parent family, and a one-parent family is
				// made only when no spouse does.
				foreach (var person in data.PeopleCollection)
					foreach (var parent in person.Parents)
					{
						bool found = false;
						foreach (var spouse in parent.Spouses)
						{
							if (!spouse.Children.Contains(person))
								continue;

							ProcessParents(person, new List<Person>
							{
								parent,
								spouse,
							});

							found = true;
						}

						if (!found)
							ProcessParents(person, new List<Person>
							{
								parent,
							});
					}

				// The second pass runs after children are placed, so couples with no shared
				// children still appear. Families made in the first pass are found again by key,
				// not duplicated.
				foreach (var person in data.PeopleCollection)
				{
					ProcessSpouses(person, person.Spouses);
				}
			}

			private void ProcessSpouses(Person person, List<Person> spouses)
			{
				if (!spouses.Any())
					return;

				foreach (var spouse in spouses)
				{
					// Orders the pair by Gender enum value, and the first becomes husband.
					// Whichever partner's list the pair comes from, Compare gives the same key.
					var sortedSpouses = (from sp in (new List<Person> { person, spouse }).OrderBy(sp => sp.Gender)
															 select sp).ToList();

					Process(sortedSpouses[0], sortedSpouses[1]);
				}
			}

			private void ProcessParents(Person person, ICollection<Person> parents)
			{
				Person mother = null;
				Person father = null;
				// With one parent, gender decides the slot, so a parent of neither gender leaves
				// both slots null. With two, the lower Gender value becomes father. Any other
				// count leaves both null.
				switch (parents.Count)
				{
					case 1:
						mother = parents.FirstOrDefault(tmp => tmp.Gender == Gender.Female);
						father = parents.FirstOrDefault(tmp => tmp.Gender == Gender.Male);
						break;
					case 2:
						var rtmp = (from pr in parents.OrderBy(pr => pr.Gender).ToList()
											  select pr).ToList();
						father = rtmp[0];
						mother = rtmp[1];
						break;
				}
				var fatherRel = person.GetParentRelationship(father);
				var motherRel = person.GetParentRelationship(mother);
				var fatherNote = fatherRel?.LinkNotes;
				var motherNote = motherRel?.LinkNotes;
				var fatherKey = GetStatus(fatherRel);
				var motherKey = GetStatus(motherRel);

				var fatherKind = GetParentChildModifier(fatherRel);
				var motherKind = GetParentChildModifier(motherRel);

				// Equal kinds, including both empty, give one shared family. The pedigree comes
				// from the mother, and the notes and status from the father.
				if (fatherKind == motherKind)
				{
					var famc = new Famc
					{
						Child = person,
						Pedigree = motherKind,
						AdoptedBy = "AdoptedBoth",
						Notes = fatherNote,
						Status = fatherKey,
					};
					Process(father, mother, famc);
					return;
				}

				// Reached only when the kinds differ. A natural mother plus a non-blank father
				// kind keeps one family, described by the father's side.
				if (motherKind == "Natural" && !string.IsNullOrWhiteSpace(fatherKind))
				{
					var famc = new Famc
					{
						Child = person,
						Pedigree = fatherKind,
						AdoptedBy = "AdoptedFather",
						Notes = fatherNote,
						Status = fatherKey,
					};
					Process(father, mother, famc);
					return;
				}

				if (fatherKind == "Natural" && !string.IsNullOrWhiteSpace(motherKind))
				{
					var famc = new Famc
					{
						Child = person,
						Pedigree = motherKind,
						AdoptedBy = "AdoptedMother",
						Notes = motherNote,
						Status = motherKey,
					};
					Process(father, mother, famc);
					return;
				}

				// Reached when the kinds differ and neither case above applies, for example father
				// Foster and mother Guardianship. Each present parent then gets a one-parent
				// family with their own kind, notes and status. A lone natural father also ends
				// here, because the missing mother's kind is empty.
				if (father != null)
				{
					var famc = new Famc
					{
						Child = person,
						Pedigree = fatherKind,
						AdoptedBy = "AdoptedFather",
						Notes = fatherNote,
						Status = fatherKey,
					};
					Process(father, null, famc);
				}

				if (mother != null)
				{
					var famc = new Famc
					{
						Child = person,
						Pedigree = motherKind,
						AdoptedBy = "AdoptedMother",
						Notes = motherNote,
						Status = motherKey,
					};
					Process(null, mother, famc);
				}
			}

			/// <summary>
			/// Maps the modifier to pedigree text, so Adopted yields AdoptedFather. Null, an object
			/// that is not a ParentRelationship, or an unlisted value gives an empty string.
			/// </summary>
			private static string GetParentChildModifier(object x)
			{
				if (x == null)
					return string.Empty;

				string retval = string.Empty;
				var kind = (x as ParentRelationship)?.ParentChildModifier;
				switch (kind)
				{
					case ParentChildModifier.Natural:
						retval = "Natural";
						break;
					case ParentChildModifier.Adopted:
						retval = "AdoptedFather";
						break;
					case ParentChildModifier.Foster:
						retval = "Foster";
						break;
					case ParentChildModifier.Guardian:
						retval = "Guardianship";
						break;
					case null:
						retval = string.Empty;
						break;
				}
				return retval;
			}

			/// <summary>
			/// Same pattern for proof status, as lower-case text. It is empty when there is no
			/// relationship or no status.
			/// </summary>
			private static string GetStatus(object x)
			{
				if (x == null)
					return string.Empty;

				string retval = string.Empty;
				var kind = (x as ParentRelationship)?.Status;
				switch (kind)
				{
					case FamilyChildStatus.Challenged:
						retval = "challenged";
						break;
					case FamilyChildStatus.Disproven:
						retval = "disproven";
						break;
					case FamilyChildStatus.Proven:
						retval = "proven";
						break;
					case null:
						retval = string.Empty;
						break;
				}
				return retval;
			}

			/// <summary>
			/// Finds or creates the family for this couple or single parent, then attaches the
			/// child. A second Famc with the same child Id is ignored, so the first placement wins.
			/// </summary>
			private void Process(Person husband, Person wife, Famc famc = null)
			{
				if (husband == null && wife == null)
					return;

				Fam fam;
				var key = Compare(husband, wife);
				if (ContainsKey(key))
				{
					fam = this[key];
				}
				else
				{
					// The counter is padded to six digits, so i = 12 gives @F000012@.
					fam = new Fam(husband, wife)
					{
						Id = $"@F{i:000000}@"
					};
					i++;

					if (husband != null && wife != null)
					{
						fam.Relationship = husband.GetSpouseRelationship(wife);

						// Link notes are copied only when the family is first created, one set
						// from each partner's side of the spouse relationship.
						CollectionExtensions.Add(fam.HusbandsNotes.Notes, husband.GetSpouseRelationship(wife)?.LinkNotes.Notes);
						CollectionExtensions.Add(fam.WifesNotes.Notes, wife.GetSpouseRelationship(husband)?.LinkNotes.Notes);
					}

					this[key] = fam;
				}

				if (famc != null && !fam.Children.ContainsKey(famc.Child.Id))
					fam.Children.Add(famc.Child.Id, famc);
			}
			/// <summary>
			/// Builds the dictionary key: a lone parent's Id, or both Ids joined in
			/// case-insensitive ordinal order. Both (I2, I1) and (I1, I2) give I1I2.
			/// </summary>
			private static string Compare(Person husband, Person wife)
			{
				if (husband == null)
					return wife.Id;

				if (wife == null)
					return husband.Id;

				return string.Compare(husband.Id, wife.Id, StringComparison.OrdinalIgnoreCase) < 0 ? husband.Id + wife.Id : wife.Id + husband.Id;
			}
		}

		private class Fam
		{
			public string Id { get; set; }
			public Person Husband { get; }
			public Person Wife { get; }
			public SpouseRelationship Relationship { get; set; }
			public Dictionary<string, Famc> Children { get; }
			public NoteCollection HusbandsNotes { get; }
			public NoteCollection WifesNotes { get; }
			/// <summary>
			/// Returns the latest save time among the spouse relationship and each partner's
			/// relationship to every child. A missing relationship counts as DateTime.MinValue, and
			/// an empty list yields default(DateTime).
			/// </summary>
			public DateTime LastSaved
			{
				get
				{
					var dates = new List<DateTime>();

					dates.AddRange(Children.Select(kvp => Husband?.GetChildRelationship(kvp.Value.Child)).Select(cr => cr?.LastSaved ?? DateTime.MinValue));
					if (Relationship != null)
						dates.Add(Relationship.LastSaved);
					dates.AddRange(Children.Select(kvp => Wife?.GetChildRelationship(kvp.Value.Child)).Select(cr => cr?.LastSaved ?? DateTime.MinValue));

					return dates.OrderBy(d => d).LastOrDefault();
				}
			}

			public Fam(Person husband, Person wife)
			{
				Husband = husband;
				Wife = wife;
				Children = new Dictionary<string, Famc>();
				HusbandsNotes = new NoteCollection();
				WifesNotes = new NoteCollection();
			}
		}

		private partial class Famc
		{
			/// <summary>
			/// Status and AdoptedBy are kept in the joinDate and lastChecked fields.
			/// </summary>
			public string Status
			{
				get { return joinDate; }
				set { joinDate = value; }
			}

			public string AdoptedBy
			{
				get { return lastChecked; }
				set { lastChecked = value; }
			}

			public NoteCollection Notes
			{
				get { return notes; }
				set { notes = value; }
			}

			/// <summary>
			/// Starts with an empty note collection. ProcessParents replaces it through the Notes
			/// setter with the parent's link notes, which are null when that parent has no
			/// relationship.
			/// </summary>
			public Famc()
			{
				notes = new NoteCollection();
			}
		}
		#endregion
	}
}
