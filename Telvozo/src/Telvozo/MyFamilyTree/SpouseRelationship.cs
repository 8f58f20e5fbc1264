using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The link from a person to a spouse or partner (RelationTo is the spouse). The couple's
	/// facts, sources and notes belong to the link; the two sides of a pair share them.
	/// </summary>
	[Serializable]
	public class SpouseRelationship : Relationship, IPrivacy, IMultimedia
	{
		internal const string MarriageTag = "MARR";
		internal const string DivorceTag = "DIV";

		private SpouseModifier spouseModifier;

		public SpouseModifier SpouseModifier
		{
			get => this.spouseModifier;
			set { this.spouseModifier = value; OnPropertyChanged(nameof(SpouseModifier)); OnPropertyChanged(nameof(IsCurrent)); }
		}

		public SpouseRelationshipStatus SpouseRelationshipStatus { get; set; } = SpouseRelationshipStatus.Current;
		public FactCollection Facts { get; set; } = new FactCollection();
		public ObservableCollectionBase<Fact> LDSFacts { get; set; } = new ObservableCollectionBase<Fact>();
		public CitationCollection Citations { get; set; } = new CitationCollection();
		public Privacy Privacy { get; set; } = new Privacy();
		public ObservableCollectionBase<string> Authors { get; set; } = new ObservableCollectionBase<string>();
		public int? NumberOfChildren { get; set; }
		/// <summary>Place among the person's spouses; -1 when no order is set.</summary>
		public int SpouseOrder { get; set; } = -1;

		// Fields of older file versions, moved into the current ones on load.
		public Fact ObsoleteMarriage { get; set; }
		public Fact ObsoleteDivorce { get; set; }
		public string ObsoleteSpouseModifier { get; set; }
		public ObservableCollectionBase<Fact> ObsoleteLDSFacts { get; set; } = new ObservableCollectionBase<Fact>();

		/// <summary>Whether the couple is still together: not former, divorced, annulled or separated.</summary>
		public bool IsCurrent
		{
			get
			{
				switch (this.spouseModifier)
				{
					case SpouseModifier.Former:
					case SpouseModifier.Divorced:
					case SpouseModifier.Annulled:
					case SpouseModifier.Separated:
					case SpouseModifier.Deceased:
						return false;
					default:
						return true;
				}
			}
		}

		public Fact PrimaryMarriage => PrimaryFact(MarriageTag) ?? new Fact(MarriageTag, FactType.Family);
		public Fact PrimaryDivorce => PrimaryFact(DivorceTag);

		private Fact PrimaryFact(string tag)
		{
			if (Facts == null)
				return null;
			return Facts.FirstOrDefault(f => f.Tag == tag && f.IsPrimary) ?? Facts.FirstOrDefault(f => f.Tag == tag);
		}

		[XmlIgnore]
		public IEnumerable<Fact> AllFacts => (Facts ?? Enumerable.Empty<Fact>()).Concat(LDSFacts ?? Enumerable.Empty<Fact>());
		[XmlIgnore]
		public IEnumerable<Fact> AllNonHiddenFacts => (Facts ?? Enumerable.Empty<Fact>()).Where(f => f.Privacy == null || !f.Privacy.IsPrivate);
		[XmlIgnore]
		public IEnumerable<Fact> Events => (Facts ?? Enumerable.Empty<Fact>()).Where(f => !f.IsAttribute);

		public SpouseRelationship()
			: base(RelationshipType.Spouse, null)
		{
		}

		public SpouseRelationship(Person spouse, SpouseModifier modifier)
			: base(RelationshipType.Spouse, spouse)
		{
			this.spouseModifier = modifier;
		}

		/// <summary>
		/// The other side of a pair (or a copy pointing at another person): it shares the couple's
		/// facts, sources, notes and media with the given side.
		/// </summary>
		public SpouseRelationship(Person spouse, SpouseRelationship other)
			: this(spouse, other.SpouseModifier)
		{
			SpouseRelationshipStatus = other.SpouseRelationshipStatus;
			Facts = other.Facts;
			LDSFacts = other.LDSFacts;
			Citations = other.Citations;
			Privacy = other.Privacy;
			Authors = other.Authors;
			NumberOfChildren = other.NumberOfChildren;
			LinkNotes = other.LinkNotes;
			Notes = other.Notes;
			Multimedia = other.Multimedia;
		}
	}
}
