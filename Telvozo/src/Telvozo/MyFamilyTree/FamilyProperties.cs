using System;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The properties of the tree file as a whole: title, description, home person, family crest,
	/// submitter and LDS settings.
	/// </summary>
	[Serializable]
	public class FamilyProperties : ObjectBaseWithNote, INote
	{
		public string Title { get; set; }
		public string Description { get; set; }
		public string Copyright { get; set; }
		public FlatNote Comment { get; set; } = new FlatNote();
		public string Language { get; set; }
		public string LanguageOfText { get; set; }
		public string Destination { get; set; }
		public string Submitter { get; set; }
		public string PlaceFormat { get; set; }
		public string HomePersonId { get; set; }
		public string CurrentPersonId { get; set; }
		public string LastSavedPersonId { get; set; }
		/// <summary>The person the charts start from.</summary>
		public string StartPersonId { get; set; }
		/// <summary>The person whose surname names the family.</summary>
		public string FamilyDisplayNamePersonId { get; set; }
		public Photo FamilyCrest { get; set; }
		public LDSTempleCode TempleCode { get; set; }
		public bool IsTempleReady { get; set; }

		// Fields of older file versions, moved into the current ones on load.
		public string ObsoleteDescription { get; set; }
		public string ObsoleteFamilyCrest { get; set; }

		public bool HasFamilyCrest => FamilyCrest != null;

		// The family crest under its name in older versions.
		[XmlIgnore]
		public Photo Photo
		{
			get => FamilyCrest;
			set => FamilyCrest = value;
		}

		public bool HasPhoto => HasFamilyCrest;
	}
}
