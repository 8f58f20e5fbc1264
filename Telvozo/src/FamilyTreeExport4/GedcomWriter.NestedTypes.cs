/*
 * Nested types that hold export data for GedcomWriter, plus FamilyIndex, which builds family
 * records from staged relationships. Build handles every SpouseLink before any ParentChildLink.
 * For each spouse link it creates or reuses a FamilyLink for the ordered couple and files an
 * EventEntry for each partner under that partner's object id. It then records child links for the
 * children the two partners share. Each parent-child link is then recorded with only one parent
 * and no spouse link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;
using Telvozo.FamilyTreeQueries;
namespace FamilyTreeExport4
{
	internal partial class GedcomWriter : IDisposable
	{
		private partial class ExportSection
		{
			public Telvozo.MyFamilyTree.CustomDate Date
			{
				get
				{
					return _date;
				}
				internal set
				{
					_date = value;
				}
			}
			public Privacy Privacy
			{
				get
				{
					return _privacy;
				}
				internal set
				{
					_privacy = value;
				}
			}
			/// <summary>
			/// Backed by a nullable field, so an unrated section reports null rather than zero.
			/// </summary>
			public double? Rating
			{
				get
				{
					return _numericValue;
				}
				internal set
				{
					_numericValue = value;
				}
			}
			public string Place
			{
				get
				{
					return _place;
				}
				internal set
				{
					_place = value;
				}
			}
			public DateTime LastSaved
			{
				get
				{
					return _lastSaved;
				}
				internal set
				{
					_lastSaved = value;
				}
			}
			public NoteCollection LastSavedNotes
			{
				get
				{
					return _lastSavedNotes;
				}
			}
			public NoteCollection Notes
			{
				get
				{
					return _notes;
				}
			}
			/// <summary>
			/// Returns the live list, so callers that add to it change this section directly.
			/// </summary>
			public List<CustomUniqueId> GetUniqueIds()
			{
				return _customUniqueIds;
			}
			/// <summary>
			/// Creating the collections here means Notes, LastSavedNotes and GetUniqueIds are
			/// non-null on a new section, while Date, Place, Rating and LastSaved keep their
			/// default values.
			/// </summary>
			public ExportSection()
			{
				_citations = new CitationCollection();
				_lastSavedNotes = new NoteCollection();
				_notes = new NoteCollection();
				_customUniqueIds = new List<CustomUniqueId>();
			}
		}
		private class ChildEntry
		{
			string family;
			string child;
			string parent;
			string guardian;
			string status;
			/// <summary>
			/// ChildEntry never creates this list itself, so Notes stays null until a caller
			/// assigns one.
			/// </summary>
			List<Note> notes;
			public string Family
			{
				get
				{
					return family;
				}
				set
				{
					family = value;
				}
			}
			public string Child
			{
				get
				{
					return child;
				}
				set
				{
					child = value;
				}
			}
			public string GetParent()
			{
				return parent;
			}
			public void SetParent(string value)
			{
				parent = value;
			}
			public string GetGuardian()
			{
				return guardian;
			}
			public void SetGuardian(string value)
			{
				guardian = value;
			}
			public string Status
			{
				get
				{
					return status;
				}
				set
				{
					status = value;
				}
			}
			public List<Note> Notes
			{
				get
				{
					return notes;
				}
				set
				{
					notes = value;
				}
			}
		}
		private class EventEntry
		{
			string family;
			List<Note> notes;
			public string Family
			{
				get
				{
					return family;
				}
				set
				{
					family = value;
				}
			}
			public List<Note> Notes
			{
				get
				{
					return notes;
				}
				set
				{
					notes = value;
				}
			}
		}
		private class FamilyLink
		{
			string id;
			private readonly Person husband;
			private readonly Person wife;
			SpouseLink relationship;
			/// <summary>
			/// A set, so adding the same child id twice keeps only one entry.
			/// </summary>
			private readonly HashSet<string> childIds = new HashSet<string>();
			private readonly List<DateTime> savedDates = new List<DateTime>();
			public string Id
			{
				get
				{
					return id;
				}
				set
				{
					id = value;
				}
			}
			public Person Husband
			{
				get
				{
					return husband;
				}
			}
			public Person Wife
			{
				get
				{
					return wife;
				}
			}
			public SpouseLink Relationship
			{
				get
				{
					return relationship;
				}
				set
				{
					relationship = value;
				}
			}
			public HashSet<string> GetChildIds()
			{
				return childIds;
			}
			/// <summary>
			/// Sorts the dates ascending and takes the last one, which is the latest; for example
			/// {2, 5, 3} gives 5. With no dates it returns default(DateTime).
			/// </summary>
			public DateTime LastSaved
			{
				get
				{
					IEnumerable<DateTime> source = GetSavedDates();
					return source.OrderBy(d => d).LastOrDefault();
				}
			}
			public List<DateTime> GetSavedDates()
			{
				return savedDates;
			}
			/// <summary>
			/// Husband and wife are fixed here and are read-only afterward; only Id and
			/// Relationship can change later.
			/// </summary>
			public FamilyLink(Person _husband, Person _wife)
			{
				wife = _wife;
				husband = _husband;
			}
		}
		private partial class FamilyIndex : Dictionary<string, FamilyLink>
		{
			private int loadedCount;
			private bool useNonStandardPedigreeLinkage;
			private readonly Dictionary<string, bool> existsCache = new Dictionary<string, bool>();
			private readonly Dictionary<string, List<ChildEntry>> childrenByFamily = new Dictionary<string, List<ChildEntry>>();
			private readonly Dictionary<string, List<EventEntry>> spousesByFamily = new Dictionary<string, List<EventEntry>>();
			private readonly Dictionary<Sex, int> countBySex = new Dictionary<Sex, int>();
			internal static object Active;
			internal Dictionary<string, List<ChildEntry>> GetChildrenByFamily()
			{
				return childrenByFamily;
			}
			internal Dictionary<string, List<EventEntry>> GetSpousesByFamily()
			{
				return spousesByFamily;
			}
			public void Build(DataCollection _stagedData)
			{
				// The pedigree-linkage setting is read once per Build, before any link is
				// recorded.
				useNonStandardPedigreeLinkage = UseNonStandardPedigreeLinkage(GetSettings());
				foreach (SpouseLink spouseLink in _stagedData.RelationshipCollection.OfType<SpouseLink>())
				{
					AddSpouse(spouseLink);
					// Children shared by both partners are recorded with both of them and with
					// this spouse link.
					foreach (Person child in RelationshipQueries.GetChildrenOfOtherParent(GetFirstPerson(spouseLink), spouseLink.Person2, true))
					{
						RecordChildLinks(child, spouseLink.Person1, (Person)GetSecondPerson(spouseLink), spouseLink);
					}
				}
				foreach (ParentChildLink parentChildLink in _stagedData.RelationshipCollection.OfType<ParentChildLink>())
				{
					// A plain parent-child link has no second parent and no spouse link, so both
					// are passed as null.
					RecordChildLinks((Person)GetChild(parentChildLink), (Person)GetParent(parentChildLink), null, null);
				}
			}
			private void AddSpouse(SpouseLink _spouseLink)
			{
				// OrderParents decides which partner fills the husband role and which fills the
				// wife role. Those roles then choose whose spouse link and object id each entry
				// below uses.
				var parents = OrderParents(_spouseLink.Person1, _spouseLink.Person2);
				Person husband = parents.Item1;
				Person wife = parents.Item2;
				FamilyLink family = GetOrCreateFamily(husband, wife);
				SetRelationship(family, _spouseLink);
				// Each spouse link adds one timestamp. If the same couple appears in more than one
				// link and the family is reused, the dates build up and LastSaved reports the
				// latest.
				family.GetSavedDates().Add(GetLastSaved(_spouseLink));
				EventEntry husbandEntry = new EventEntry();
				husbandEntry.Family = (string)GetFamilyId(family);
				// The null-conditional leaves Notes null when the husband has no family spouse
				// link; otherwise ToList copies his notes into a new list.
				husbandEntry.Notes = _spouseLink.GetFamilySpouseLink(husband)?.Notes.Notes.ToList();
				AddToMultiMap<EventEntry>((string)GetObjectId(husband), husbandEntry, GetSpousesByFamily());
				EventEntry wifeEntry = new EventEntry();
				wifeEntry.Family = (string)GetFamilyId(family);
				// The wife's link is found through GetSpouseOf rather than GetFamilySpouseLink,
				// but a missing link is handled the same way, giving null Notes.
				FamilySpouseLink familySpouseLink = (FamilySpouseLink)GetSpouseOf(_spouseLink, wife);
				wifeEntry.Notes = familySpouseLink?.Notes.Notes.ToList();
				AddToMultiMap<EventEntry>((string)GetObjectId(wife), wifeEntry, GetSpousesByFamily());
			}
		}
	}
}
