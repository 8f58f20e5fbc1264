using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// One person of the tree: names, biology, facts, story and the relationships that tie the
	/// person to parents, children, siblings and spouses. Each relationship is held by both people
	/// it joins, each side pointing at the other through RelationTo.
	/// </summary>
	[Serializable]
	public partial class Person : ObjectWithMultimediaItemBase, IPrivacy, IAssociation, INote, IMultimedia, ILastSaved, ICitation
	{
		internal const string BirthTag = "BIRT";
		internal const string DeathTag = "DEAT";
		internal const string OccupationTag = "OCCU";

		private NameCollection names = new NameCollection();
		private Biology biology = new Biology();
		private FactCollection facts = new FactCollection();
		private ObservableCollectionBase<Fact> ldsFacts = new ObservableCollectionBase<Fact>();
		private ObservableCollectionBase<Relationship> relationships = new ObservableCollectionBase<Relationship>();
		private ObservableCollectionBase<Association> associations = new ObservableCollectionBase<Association>();
		private CitationCollection citations = new CitationCollection();
		private NoteCollection lastSavedNotes = new NoteCollection();
		private Privacy privacy = new Privacy();
		private Story story = new Story();
		private bool isLiving = true;

		public NameCollection Names
		{
			get => this.names;
			set { this.names = value; OnPropertyChanged(nameof(Names)); OnPropertyChanged(nameof(PrimaryName)); }
		}

		public Biology Biology
		{
			get => this.biology;
			set { this.biology = value; OnPropertyChanged(nameof(Biology)); }
		}

		public FactCollection Facts
		{
			get => this.facts;
			set { this.facts = value; OnPropertyChanged(nameof(Facts)); }
		}

		public ObservableCollectionBase<Fact> LDSFacts
		{
			get => this.ldsFacts;
			set { this.ldsFacts = value; OnPropertyChanged(nameof(LDSFacts)); }
		}

		public ObservableCollectionBase<Relationship> Relationships
		{
			get => this.relationships;
			set { this.relationships = value; OnPropertyChanged(nameof(Relationships)); }
		}

		public ObservableCollectionBase<Association> Associations
		{
			get => this.associations;
			set { this.associations = value; OnPropertyChanged(nameof(Associations)); }
		}

		public CitationCollection Citations
		{
			get => this.citations;
			set { this.citations = value; OnPropertyChanged(nameof(Citations)); }
		}

		public NoteCollection LastSavedNotes
		{
			get => this.lastSavedNotes;
			set { this.lastSavedNotes = value; }
		}

		public Privacy Privacy
		{
			get => this.privacy;
			set { this.privacy = value; OnPropertyChanged(nameof(Privacy)); OnPropertyChanged(nameof(IsPrivate)); }
		}

		public Story Story
		{
			get => this.story;
			set { this.story = value; OnPropertyChanged(nameof(Story)); }
		}

		public ObservableCollectionBase<string> Authors { get; set; } = new ObservableCollectionBase<string>();
		public ObservableCollectionBase<string> AncestralInterests { get; set; } = new ObservableCollectionBase<string>();
		public ObservableCollectionBase<string> DescendantInterests { get; set; } = new ObservableCollectionBase<string>();
		public ObservableCollectionBase<string> Aliases { get; set; } = new ObservableCollectionBase<string>();
		[XmlIgnore]
		public ObservableCollectionBase<FamilySpouseLink> FamilySpouseLinks { get; set; } = new ObservableCollectionBase<FamilySpouseLink>();
		[XmlIgnore]
		public ObservableCollectionBase<FamilyChildLink> FamilyChildLinks { get; set; } = new ObservableCollectionBase<FamilyChildLink>();
		[XmlIgnore]
		public ObservableCollectionBase<ParentChildLink> ParentChildRelationships { get; set; } = new ObservableCollectionBase<ParentChildLink>();
		/// <summary>The parent-child links where this person is the parent.</summary>
		[XmlIgnore]
		public ObservableCollectionBase<ParentChildLink> ChildLinks { get; set; } = new ObservableCollectionBase<ParentChildLink>();
		/// <summary>The parent-child links where this person is the child.</summary>
		[XmlIgnore]
		public ObservableCollectionBase<ParentChildLink> ParentLinks { get; set; } = new ObservableCollectionBase<ParentChildLink>();
		[XmlIgnore]
		public ObservableCollectionBase<ParentChildLink> ParentChildLinks => ParentChildRelationships;
		/// <summary>The links of the tree's RelationshipCollection this person is on, filled when the tree is loaded.</summary>
		[XmlIgnore]
		public ObservableCollectionBase<RelationshipLink> RelationshipLinks { get; set; } = new ObservableCollectionBase<RelationshipLink>();
		/// <summary>The couples (SpouseLink) this person is a partner in, filled when the tree is loaded.</summary>
		[XmlIgnore]
		public List<SpouseLink> SpouseLinks { get; set; } = new List<SpouseLink>();
		/// <summary>People this person is linked to by an association (either side of it).</summary>
		[XmlIgnore]
		public ObservableCollectionBase<Person> Associates { get; set; } = new ObservableCollectionBase<Person>();

		public Address ContactAddress { get; set; } = new Address();
		public string PrimaryImageId { get; set; }
		public string FamilyCrestId { get; set; }
		public bool HasFace { get; set; }
		public FaceBox Face { get; set; }
		public bool IsEndOfTree { get; set; }
		public bool Flag1 { get; set; }
		public bool Flag2 { get; set; }
		public bool Flag3 { get; set; }
		public bool Flag4 { get; set; }
		public bool Flag5 { get; set; }
		public bool Flag6 { get; set; }
		public bool Flag7 { get; set; }
		public bool Flag8 { get; set; }
		public bool Flag9 { get; set; }
		/// <summary>Place among the siblings; -1 when no order is set.</summary>
		public int BirthOrder { get; set; } = -1;
		public string AncestralFileNumber { get; set; }
		public string RecordFileNumber { get; set; }
		/// <summary>Number of the connected tree the person belongs to.</summary>
		public int Tree { get; set; }

		// Fields of older file versions, read once and moved into the current fields on load.
		public Name ObsoleteName { get; set; }
		public Name ObsoleteAlternativeName { get; set; }
		public Name ObsoleteFamilyName { get; set; }
		public Address ObsoleteContactAddress { get; set; }
		public string ObsoleteAncestralFileNumber { get; set; }
		public string ObsoleteRecordFileNumber { get; set; }
		/// <summary>The person's own relationships, as an older file (and an older reader) holds them; the upgrade makes them the tree's links.</summary>
		[XmlIgnore]
		public ObservableCollectionBase<Relationship> ObsoleteRelationships { get => Relationships; set => Relationships = value; }
		public ObservableCollectionBase<Fact> ObsoleteLDSFacts { get; set; } = new ObservableCollectionBase<Fact>();
		public ObservableCollectionBase<Photo> ObsoletePhotos { get; set; } = new ObservableCollectionBase<Photo>();
		public ObservableCollectionBase<Attachment> ObsoleteAttachments { get; set; } = new ObservableCollectionBase<Attachment>();
		public ObservableCollectionBase<AudioVideo> ObsoleteAudioVideo { get; set; } = new ObservableCollectionBase<AudioVideo>();

		/// <summary>
		/// Moves the photos of the older file format into the person's multimedia, by the path
		/// the packaged file is kept under, and empties the old list.
		/// </summary>
		public void ConvertObsoletePhotos()
		{
			foreach (Photo photo in ObsoletePhotos)
				Multimedia.Add(photo.RelativePath);
			ObsoletePhotos.Clear();
		}

		/// <summary>
		/// Whether the person is living. A person with a recorded death (a dated or placed death
		/// fact that did happen) is never living, whatever the flag says.
		/// </summary>
		public bool IsLiving
		{
			get => this.isLiving && !HasDeathRecord;
			set { this.isLiving = value; OnPropertyChanged(nameof(IsLiving)); }
		}

		private bool HasDeathRecord
		{
			get
			{
				return this.facts != null && this.facts.Any(f => f.Tag == DeathTag && !f.DidNotHappen && f.HasDateOrPlace);
			}
		}

		public Name PrimaryName
		{
			get
			{
				if (this.names == null)
					return null;
				return this.names.Names.FirstOrDefault(n => n.IsPrimary) ?? this.names.Names.FirstOrDefault();
			}
		}

		public Name Name => PrimaryName;
		public NameCollection NameCollection => this.names;
		public string FirstName => PrimaryName?.FirstName ?? string.Empty;
		public string LastName => PrimaryName?.Surname ?? string.Empty;
		public string DisplayName => PrimaryName?.FullNamesFullSurname ?? string.Empty;
		public string SortName => PrimaryName?.SortName ?? string.Empty;

		[XmlIgnore]
		public Sex Sex
		{
			get => this.biology?.Sex ?? Sex.Unknown;
			set { if (this.biology == null) this.biology = new Biology(); this.biology.Sex = value; OnPropertyChanged(nameof(Sex)); }
		}
		[XmlIgnore]
		public Gender Gender => this.biology?.Gender ?? Gender.Unknown;

		[XmlIgnore]
		public bool IsPrivate
		{
			get => this.privacy != null && this.privacy.IsPrivate;
			set { if (this.privacy == null) this.privacy = new Privacy(); this.privacy.IsPrivate = value; OnPropertyChanged(nameof(IsPrivate)); }
		}

		public bool IsReadOnly => this.privacy != null && this.privacy.IsReadOnly;

		public Address Address => ContactAddress;
		public bool HasAddress => ContactAddress != null && !ContactAddress.IsEmpty;
		public bool HasPrimaryImage => !string.IsNullOrEmpty(PrimaryImageId);
		public bool HasFamilyCrest => !string.IsNullOrEmpty(FamilyCrestId);
		/// <summary>The tree's multimedia item the family crest id names; null without one.</summary>
		[XmlIgnore]
		public PackagedFile FamilyCrest => HasFamilyCrest ? Data.Instance.Multimedia.Find(FamilyCrestId) : null;

		#region Facts

		/// <summary>The facts the person holds alone: own facts and LDS facts.</summary>
		[XmlIgnore]
		public IEnumerable<Fact> AllIndividualFacts => (this.facts ?? Enumerable.Empty<Fact>()).Concat(this.ldsFacts ?? Enumerable.Empty<Fact>());

		/// <summary>The person's own facts and those of each couple the person is part of.</summary>
		[XmlIgnore]
		public IEnumerable<Fact> AllFacts => AllIndividualFacts.Concat(Couples.SelectMany(r => (r.Facts ?? Enumerable.Empty<Fact>()).Concat(r.LDSFacts ?? Enumerable.Empty<Fact>()))).Distinct();

		/// <summary>Own facts that are not private.</summary>
		[XmlIgnore]
		public IEnumerable<Fact> AllNonHiddenIndividualFacts => AllIndividualFacts.Where(f => f.Privacy == null || !f.Privacy.IsPrivate);

		[XmlIgnore]
		public IEnumerable<Fact> FactList => this.facts ?? Enumerable.Empty<Fact>();
		[XmlIgnore]
		public IEnumerable<Fact> EventFacts => FactList.Where(f => !f.IsAttribute);
		[XmlIgnore]
		public IEnumerable<Fact> EventsFactsList => AllIndividualFacts;
		[XmlIgnore]
		public IEnumerable<Fact> Events => EventFacts;

		/// <summary>The person's facts kept apart from <see cref="Facts"/>: its LDS ordinances.</summary>
		[XmlIgnore]
		public IEnumerable<Fact> ExtraFacts => this.ldsFacts ?? Enumerable.Empty<Fact>();

		private Fact GetPrimaryFact(string tag)
		{
			if (this.facts == null)
				return null;
			return this.facts.FirstOrDefault(f => f.Tag == tag && f.IsPrimary) ?? this.facts.FirstOrDefault(f => f.Tag == tag);
		}

		public Fact Birth => GetPrimaryFact(BirthTag);
		public Fact Death => GetPrimaryFact(DeathTag);
		public Fact Occupation => GetPrimaryFact(OccupationTag);
		public bool HasOccupation => Occupation != null && !string.IsNullOrWhiteSpace(Occupation.Details);

		public CustomDate BirthDate => Birth?.FactDate;
		public CustomDate DeathDate => Death?.FactDate;

		internal static string JoinDateAndPlace(string date, string place)
		{
			if (string.IsNullOrWhiteSpace(date))
				return place ?? string.Empty;
			if (string.IsNullOrWhiteSpace(place))
				return date;
			return date + ", " + place;
		}

		#endregion

		#region Relationships

		[XmlIgnore]
		public IEnumerable<SpouseRelationship> SpouseRelationships => Couples;
		[XmlIgnore]
		public IEnumerable<ParentRelationship> ParentRelationships => RelationshipsOf<ParentRelationship>().Concat(ParentLinks.Where(l => l.Parent != null).Select(l => new ParentRelationship(l.Parent, l.ParentChildModifier) { Id = l.Id, Notes = l.Notes, LinkNotes = l.Notes, Multimedia = l.Multimedia, LastSaved = l.LastSaved }));
		[XmlIgnore]
		public IEnumerable<ChildRelationship> ChildRelationships => RelationshipsOf<ChildRelationship>().Concat(ChildLinks.Where(l => l.Child != null).Select(l => new ChildRelationship(l.Child, l.ParentChildModifier) { Id = l.Id, Notes = l.Notes, LinkNotes = l.Notes, Multimedia = l.Multimedia, LastSaved = l.LastSaved }));

		private IEnumerable<T> RelationshipsOf<T>() where T : Relationship
		{
			return this.relationships == null ? Enumerable.Empty<T>() : this.relationships.OfType<T>().Where(r => r.RelationTo != null);
		}

		/// <summary>
		/// The person's couples: the spouse relationships the person holds and, seen from this
		/// person's side, the couple links (SpouseLinks) the person is a partner in.
		/// </summary>
		private IEnumerable<SpouseRelationship> Couples => RelationshipsOf<SpouseRelationship>().Concat(SpouseLinks.Where(l => l.GetOtherPerson(this) != null)
			.Select(l => new SpouseRelationship(l.GetOtherPerson(this), l.SpouseModifier) { Id = l.Id, Privacy = l.Privacy, Facts = l.Facts, Citations = l.Citations, Authors = l.Authors, Notes = l.Notes, Multimedia = l.Multimedia,
				SpouseRelationshipStatus = l.SpouseRelationshipStatus, NumberOfChildren = l.NumberOfChildren, LastSaved = l.LastSaved, SpouseOrder = l.GetOrder(this) }));

		/// <summary>
		/// The parents with the modifier of each link: from the tree's parent-child links (those
		/// the tree file keeps, listed on the person when the tree is loaded) and from the
		/// person's own relationships (those some importers and the merge write).
		/// </summary>
		private IEnumerable<KeyValuePair<Person, ParentChildModifier>> ParentsWithModifier => ParentRelationships.Select(r => new KeyValuePair<Person, ParentChildModifier>(r.RelationTo, r.ParentChildModifier));

		/// <summary>The children with the modifier of each link, from both as the parents are.</summary>
		private IEnumerable<KeyValuePair<Person, ParentChildModifier>> ChildrenWithModifier => ChildRelationships.Select(r => new KeyValuePair<Person, ParentChildModifier>(r.RelationTo, r.ParentChildModifier));

		/// <summary>All parents, natural or not.</summary>
		[XmlIgnore]
		public List<Person> Parents => ParentsWithModifier.Select(p => p.Key).Distinct().ToList();

		/// <summary>The parents whose link is natural.</summary>
		[XmlIgnore]
		public List<Person> NaturalParents => ParentsWithModifier.Where(p => p.Value == ParentChildModifier.Natural).Select(p => p.Key).Distinct().ToList();

		public IEnumerable<Person> GetNaturalParents() => NaturalParents;

		/// <summary>Parents ordered father first, then mother, then the rest.</summary>
		[XmlIgnore]
		public List<Person> OrderedParents => Parents.OrderBy(p => p.Sex == Sex.Male ? 0 : p.Sex == Sex.Female ? 1 : 2).ToList();
		[XmlIgnore]
		public List<Person> OrderedNaturalParents => NaturalParents.OrderBy(p => p.Sex == Sex.Male ? 0 : p.Sex == Sex.Female ? 1 : 2).ToList();

		public Person Father => NaturalParents.FirstOrDefault(p => p.Sex == Sex.Male);
		public Person Mother => NaturalParents.FirstOrDefault(p => p.Sex == Sex.Female);

		[XmlIgnore]
		public List<Person> Children => ChildrenWithModifier.Select(c => c.Key).Distinct().ToList();
		[XmlIgnore]
		public List<Person> NaturalChildren => ChildrenWithModifier.Where(c => c.Value == ParentChildModifier.Natural).Select(c => c.Key).Distinct().ToList();

		[XmlIgnore]
		public List<Person> Spouses => Couples.Select(r => r.RelationTo).Distinct().ToList();
		[XmlIgnore]
		public List<Person> NonPrivateSpouses => Couples.Where(r => r.Privacy == null || !r.Privacy.IsPrivate).Select(r => r.RelationTo).Where(p => !p.IsPrivate).Distinct().ToList();

		/// <summary>Spouses ordered by their spouse order, then by the marriage date.</summary>
		[XmlIgnore]
		public List<Person> SpousesSorted => Couples.OrderBy(r => r.SpouseOrder < 0 ? int.MaxValue : r.SpouseOrder).ThenBy(r => r.PrimaryMarriage?.FactDate?.DisplayDate?.FirstDate ?? double.MaxValue).Select(r => r.RelationTo).Distinct().ToList();

		[XmlIgnore]
		public List<Person> CurrentSpouses => SpousesWith(SpouseModifier.Current);
		[XmlIgnore]
		public List<Person> EngagedSpouses => SpousesWith(SpouseModifier.Engaged);
		[XmlIgnore]
		public List<Person> UnmarriedSpouses => SpousesWith(SpouseModifier.Unmarried, SpouseModifier.NotMarried);
		[XmlIgnore]
		public List<Person> PreviousSpouses => Couples.Where(r => !r.IsCurrent).Select(r => r.RelationTo).Distinct().ToList();

		private List<Person> SpousesWith(params SpouseModifier[] modifiers)
		{
			return Couples.Where(r => modifiers.Contains(r.SpouseModifier)).Select(r => r.RelationTo).Distinct().ToList();
		}

		/// <summary>Everyone sharing at least one parent with this person.</summary>
		[XmlIgnore]
		public List<Person> Siblings => Parents.SelectMany(p => p.Children).Where(c => c != this).Distinct().ToList();

		/// <summary>Those sharing every natural parent with this person.</summary>
		[XmlIgnore]
		public IEnumerable<Person> NaturalSiblings
		{
			get
			{
				List<Person> parents = NaturalParents.ToList();
				if (parents.Count == 0)
					return Enumerable.Empty<Person>();
				return parents.SelectMany(p => p.NaturalChildren).Distinct()
					.Where(c => c != this && parents.All(p => c.NaturalParents.Contains(p)) && c.NaturalParents.Count() == parents.Count);
			}
		}

		/// <summary>Those sharing some but not all natural parents with this person.</summary>
		[XmlIgnore]
		public IEnumerable<Person> HalfSiblings
		{
			get
			{
				List<Person> natural = NaturalSiblings.ToList();
				return NaturalParents.SelectMany(p => p.NaturalChildren).Distinct().Where(c => c != this && !natural.Contains(c));
			}
		}

		/// <summary>Siblings born on the same day as this person.</summary>
		[XmlIgnore]
		public IEnumerable<Person> Twins
		{
			get
			{
				double? born = BirthDate?.DisplayDate?.FirstDate;
				if (born == null || BirthDate.DateDescriptor != DateDescriptor.Exact)
					return Enumerable.Empty<Person>();
				return NaturalSiblings.Where(s => s.BirthDate != null && s.BirthDate.DateDescriptor == DateDescriptor.Exact && s.BirthDate.DisplayDate?.FirstDate == born);
			}
		}

		public bool IsTwin => Twins.Any();
		public bool HasTwin => IsTwin;
		public bool HasMoreThanTwoSpouses => Spouses.Count() > 2;

		public bool HasSpouse => Couples.Any();
		public bool HasChildren => Children.Any();
		public bool HasParents => Parents.Any();
		public bool HasSiblings => Siblings.Any();

		public SpouseRelationship GetSpouseRelationship(Person spouse) => SpouseRelationships.FirstOrDefault(r => r.RelationTo == spouse);
		public SpouseRelationship GetSpouseRelationshipTo(Person spouse) => GetSpouseRelationship(spouse);
		public SpouseRelationship GetSpousalRelationship(Person spouse) => GetSpouseRelationship(spouse);
		public Person GetSpouseTo(Person spouse) => GetSpouseRelationship(spouse)?.RelationTo;
		public ParentRelationship GetParentRelationship(Person parent) => ParentRelationships.FirstOrDefault(r => r.RelationTo == parent);
		public ChildRelationship GetChildRelationship(Person child) => ChildRelationships.FirstOrDefault(r => r.RelationTo == child);

		/// <summary>The natural children this person has in common with the given spouse.</summary>
		public IEnumerable<Person> GetSpousesCommon(Person spouse) => NaturalChildren.Intersect(spouse.NaturalChildren);

		public bool IsSameRecordAs(Person other) => other != null && (other == this || (!string.IsNullOrEmpty(Id) && Id == other.Id));

		#endregion

		#region Creation and upkeep

		public Person()
		{
		}

		/// <summary>A person with one primary birth name made of the given names and the surname, and the default facts.</summary>
		public Person(string names, string surname)
		{
			this.names.Add(new Name(names, surname, true) { NameType = NameType.Birth });
			this.facts.AddDefaultFacts();
		}

		/// <summary>A new person with one blank primary birth name and the default facts.</summary>
		public static Person NewPersonWithEmptyName()
		{
			Person person = new Person();
			person.Names.Names.Add(new Name { NameType = NameType.Birth, IsPrimary = true });
			person.Facts.AddDefaultFacts();
			return person;
		}

		/// <summary>A new person with the default facts and no name at all.</summary>
		public static Person NewPersonWithNoName()
		{
			Person person = new Person();
			person.Facts.AddDefaultFacts();
			return person;
		}

		/// <summary>Makes sure exactly one name is primary: the first primary one, else the first.</summary>
		public void FixPrimaryName()
		{
			if (this.names == null || this.names.Names.Count == 0)
				return;
			Name primary = this.names.Names.FirstOrDefault(n => n.IsPrimary) ?? this.names.Names[0];
			foreach (Name name in this.names.Names)
				name.IsPrimary = name == primary;
			RefreshNames();
		}

		public void RefreshNames()
		{
			OnPropertyChanged(nameof(Names));
			OnPropertyChanged(nameof(PrimaryName));
			OnPropertyChanged(nameof(DisplayName));
			OnPropertyChanged(nameof(SortName));
		}

		/// <summary>Tells the views that the computed values may have changed.</summary>
		public void ResetState()
		{
			OnPropertyChanged(nameof(IsLiving));
			OnPropertyChanged(nameof(Age));
			OnPropertyChanged(nameof(Birth));
			OnPropertyChanged(nameof(Death));
			OnPropertyChanged(nameof(BirthDate));
			OnPropertyChanged(nameof(DeathDate));
			RefreshNames();
		}

		public void ResetPersonData() => ResetState();
		public void Reinitialize() => ResetState();

		#endregion
	}
}
