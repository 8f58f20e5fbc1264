using System;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The bodily side of a person: sex, colours, blood group and the DNA tests.
	/// </summary>
	[Serializable]
	public class Biology : ObjectBaseWithNote, INote
	{
		private Sex sex = Sex.NotYetKnown;

		public Sex Sex
		{
			get => this.sex;
			set { this.sex = value; OnPropertyChanged(nameof(Sex)); OnPropertyChanged(nameof(Gender)); }
		}

		/// <summary>Gender counts its members in the same order as Sex, so one casts to the other.</summary>
		[XmlIgnore]
		public Gender Gender
		{
			get => (Gender)(int)this.sex;
			set => Sex = (Sex)(int)value;
		}

		public EyeColor LeftEyeColor { get; set; } = EyeColor.NotYetKnown;
		public EyeColor RightEyeColor { get; set; } = EyeColor.NotYetKnown;
		public HairColor HairColor { get; set; } = HairColor.NotYetKnown;
		public BloodGroup BloodGroup { get; set; } = BloodGroup.NotYetKnown;
		public ObservableCollectionBase<YDNA> YDNA { get; set; } = new ObservableCollectionBase<YDNA>();
		public ObservableCollectionBase<MtDNA> MtDNA { get; set; } = new ObservableCollectionBase<MtDNA>();
		public ObservableCollectionBase<AtDNA> AtDNA { get; set; } = new ObservableCollectionBase<AtDNA>();

		// Free-text fields of older file versions, moved into the enums above on load.
		public string ObsoleteHairColor { get; set; }
		public string ObsoleteBloodGroup { get; set; }
		public string ObsoleteLeftEyeColor { get; set; }
		public string ObsoleteRightEyeColor { get; set; }
		public string ObsoleteHaplogroupY { get; set; }
		public string ObsoleteHaplogroupM { get; set; }
	}
}
