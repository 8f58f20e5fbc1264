using System;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A couple, kept once: Person1 and Person2 are the two partners, with their facts, sources
	/// and notes.
	/// </summary>
	[Serializable]
	public class SpouseLink : RelationshipLink, IPrivacy, IAssociation, IMultimedia, ILastSaved, ICitation
	{
		public SpouseRelationshipStatus SpouseRelationshipStatus { get; set; } = SpouseRelationshipStatus.Current;
		public FactCollection Facts { get; set; } = new FactCollection();
		public CitationCollection Citations { get; set; } = new CitationCollection();
		public Privacy Privacy { get; set; } = new Privacy();
		public ObservableCollectionBase<Association> Associations { get; set; } = new ObservableCollectionBase<Association>();
		public ObservableCollectionBase<string> Authors { get; set; } = new ObservableCollectionBase<string>();
		public NoteCollection LastSavedNotes { get; set; } = new NoteCollection();
		public int? NumberOfChildren { get; set; }
		/// <summary>Place of this couple among Person1's partners; -1 when not set.</summary>
		public int SpouseOrder { get; set; } = -1;
		/// <summary>Place of this couple among Person2's partners; -1 when not set.</summary>
		public int PersonOrder { get; set; } = -1;

		/// <summary>
		/// The status as a spouse modifier, for the reports; a status the modifiers lack (a filed
		/// divorce, a dissolved union) shows as the nearest one.
		/// </summary>
		public SpouseModifier SpouseModifier
		{
			get
			{
				switch (SpouseRelationshipStatus)
				{
					case SpouseRelationshipStatus.DivorceFiled: return SpouseModifier.Separated;
					case SpouseRelationshipStatus.Dissolved: return SpouseModifier.Former;
					default: return (SpouseModifier)Enum.Parse(typeof(SpouseModifier), SpouseRelationshipStatus.ToString());
				}
			}
		}

		/// <summary>The place of this couple among the given partner's couples (SpouseOrder for Person1, PersonOrder for Person2).</summary>
		public int GetOrder(Person person) => person == Person1 ? SpouseOrder : PersonOrder;

		/// <summary>The given partner's link to this couple as a family unit.</summary>
		public FamilySpouseLink GetFamilySpouseLink(Person spouse) => spouse?.FamilySpouseLinks.FirstOrDefault(l => l.Family == this);

		/// <summary>The given child's link to this couple as a family unit.</summary>
		public FamilyChildLink GetFamilyChildLink(Person child) => child?.FamilyChildLinks.FirstOrDefault(l => l.Family == this);

		public Person Person => Person1;
		public Person Spouse => Person2;

		public Fact PrimaryMarriage => PrimaryFact(SpouseRelationship.MarriageTag);
		public Fact PrimaryDivorce => PrimaryFact(SpouseRelationship.DivorceTag);

		private Fact PrimaryFact(string tag)
		{
			if (Facts == null)
				return null;
			return Facts.FirstOrDefault(f => f.Tag == tag && f.IsPrimary) ?? Facts.FirstOrDefault(f => f.Tag == tag);
		}

		public SpouseLink()
		{
		}

		public SpouseLink(Person person1, Person person2, SpouseRelationshipStatus status)
		{
			Person1 = person1;
			Person2 = person2;
			SpouseRelationshipStatus = status;
		}
	}
}
