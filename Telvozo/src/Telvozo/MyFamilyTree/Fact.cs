using System;
using System.Linq;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// One event or attribute of a person or a couple: a GEDCOM tag (BIRT, DEAT, MARR, ...), its
	/// date, place and details, the ages of those present, witnesses and sources.
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(LDSBaptismFact))]
	[XmlInclude(typeof(LDSEndowmentFact))]
	[XmlInclude(typeof(LDSChildSealingFact))]
	[XmlInclude(typeof(LDSSpouseSealingFact))]
	public partial class Fact : ObjectWithMultimediaItemBase, IPrivacy, IAssociation, INote, IMultimedia, ICitation
	{
		private string tag;
		private CustomDate factDate = new CustomDate();
		private Place placeDetails = new Place();
		private Address address = new Address();
		private bool isPrimary;
		private bool didNotHappen;

		public string Tag
		{
			get => this.tag;
			set { this.tag = value; OnPropertyChanged(nameof(Tag)); }
		}

		/// <summary>A further word on the kind of event, as GEDCOM's TYPE.</summary>
		public string TagType { get; set; }
		public string CustomFactTag { get; set; }
		public int CustomIndex { get; set; }
		public FactType FactType { get; set; }

		public CustomDate FactDate
		{
			get => this.factDate;
			set { this.factDate = value; OnPropertyChanged(nameof(FactDate)); }
		}

		/// <summary>The end of a period, for facts that last (a residence, an occupation).</summary>
		public CustomDate FactDatePeriod { get; set; }
		public CustomDate Date => FactDate;
		public CustomDate DatePeriod => FactDatePeriod;

		public Place PlaceDetails
		{
			get => this.placeDetails;
			set { this.placeDetails = value; OnPropertyChanged(nameof(PlaceDetails)); }
		}

		public Address Address
		{
			get => this.address;
			set { this.address = value; OnPropertyChanged(nameof(Address)); }
		}

		[XmlIgnore]
		public Address FullAddress
		{
			get => this.address;
			set => Address = value;
		}

		public string Details { get; set; }
		public int? NumberDetails { get; set; }
		public string Cause { get; set; }
		public string ReligiousAffiliation { get; set; }
		public string ResponsibleAgency { get; set; }
		public AgeAtEvent AgeAtEvent { get; set; } = new AgeAtEvent();
		/// <summary>The ages of each person of a family fact, one AgeAtEvent per person.</summary>
		public ObservableCollectionBase<AgeAtEvent> Ages { get; set; } = new ObservableCollectionBase<AgeAtEvent>();
		public ObservableCollectionBase<FactWitness> Witnesses { get; set; } = new ObservableCollectionBase<FactWitness>();
		public ObservableCollectionBase<Association> Associations { get; set; } = new ObservableCollectionBase<Association>();
		public CitationCollection Citations { get; set; } = new CitationCollection();
		public Privacy Privacy { get; set; } = new Privacy();

		/// <summary>Whether this fact belongs to a couple rather than to one person.</summary>
		public bool IsFamily { get; set; }
		/// <summary>Id of the couple (spouse relationship) a family fact belongs to.</summary>
		public string FamilyId { get; set; }
		/// <summary>For a child's sealing: the ids of the two parents.</summary>
		public string ParentId { get; set; }
		public string OtherParentId { get; set; }

		// LDS ordinance fields.
		public string Temple { get; set; }
		public LDSDateStatus DateStatus { get; set; }
		public DateTime StatusDate { get; set; }

		/// <summary>Whether the fact is held by both people of a couple.</summary>
		public bool IsShared { get; set; }

		public bool IsPrimary
		{
			get => this.isPrimary;
			set { this.isPrimary = value; OnPropertyChanged(nameof(IsPrimary)); }
		}

		public bool DidNotHappen
		{
			get => this.didNotHappen;
			set { this.didNotHappen = value; OnPropertyChanged(nameof(DidNotHappen)); }
		}

		// Fields of older file versions, moved into the current ones on load.
		public string ObsoleteFactType { get; set; }
		public string ObsoleteAddress { get; set; }
		public Citation ObsoleteCitation { get; set; }
		public ObservableCollectionBase<FactWitness> ObsoleteWitnesses { get; set; } = new ObservableCollectionBase<FactWitness>();
		public AddressCollection ObsoleteAddresses { get; set; } = new AddressCollection();

		public bool IsAttribute => FactType == FactType.Attribute;
		public bool IsLdsFact => FactType == FactType.LDS || FactType == FactType.FamilyLDS;
		public bool IsLDS => IsLdsFact;

		/// <summary>
		/// Whether the fact may stand for a living person: a death, burial, cremation or probate
		/// marks the end of life; everything else may happen while alive.
		/// </summary>
		public bool IsLivingFact => !IsEndOfLifeTag(Tag);

		internal static bool IsEndOfLifeTag(string tag)
		{
			switch (tag)
			{
				case "DEAT":
				case "BURI":
				case "CREM":
				case "PROB":
					return true;
				default:
					return false;
			}
		}

		/// <summary>Only a fact that may occur more than once can be set primary among its kind.</summary>
		public bool CanSetAsPrimary => !IsLdsFact;
		public bool CanSetAsDidNotHappen => !IsAttribute;

		public bool HasDate => FactDate?.DisplayDate?.FirstDate != null;
		public bool HasDateOrPlace => HasDate || !string.IsNullOrWhiteSpace(PlaceDetails?.Description);

		/// <summary>Sort key: the first day of the date, undated facts last.</summary>
		public double ChronologicalSortValue => FactDate?.DisplayDate?.FirstDate ?? double.MaxValue;
		/// <summary>Place of the fact in a written list: by date, undated facts last.</summary>
		public double Rank => ChronologicalSortValue;

		public string LocalizedTag => string.IsNullOrEmpty(CustomFactTag) ? Tag : CustomFactTag;

		public Fact()
		{
		}

		public Fact(string tag, FactType factType)
		{
			this.tag = tag;
			FactType = factType;
		}
	}
}
