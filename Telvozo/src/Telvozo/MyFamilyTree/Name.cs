using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// One name of a person, split into its parts. Names holds all given names, separated by
	/// spaces; Surname and SurnamePrefix make the family name.
	/// </summary>
	[Serializable]
	public class Name : ObjectBaseWithNote, IPrivacy, INote, ICitation
	{
		private string names, surname, surnamePrefix, prefix, suffix, nickname;
		private bool isPrimary;
		private bool isInitialized = true;

		public string Names
		{
			get => this.names;
			set { this.names = value; OnNameChanged(nameof(Names)); }
		}

		public string Surname
		{
			get => this.surname;
			set { this.surname = value; OnNameChanged(nameof(Surname)); }
		}

		public string SurnamePrefix
		{
			get => this.surnamePrefix;
			set { this.surnamePrefix = value; OnNameChanged(nameof(SurnamePrefix)); }
		}

		public string Prefix
		{
			get => this.prefix;
			set { this.prefix = value; OnNameChanged(nameof(Prefix)); }
		}

		public string Suffix
		{
			get => this.suffix;
			set { this.suffix = value; OnNameChanged(nameof(Suffix)); }
		}

		public string Nickname
		{
			get => this.nickname;
			set { this.nickname = value; OnNameChanged(nameof(Nickname)); }
		}

		public string CallName { get; set; }
		public string Patronymic { get; set; }
		public string Matronymic { get; set; }
		public NameType NameType { get; set; }
		/// <summary>The label of a name whose NameType is Custom.</summary>
		public string CustomNameType { get; set; }
		public string CustomDisplayFormat { get; set; }
		public NamePartOption PartOption { get; set; }
		public bool IsNameOverrideSet { get; set; }
		public bool IsImported { get; set; }
		public bool ImportedTranslations { get; set; }
		public ObservableCollectionBase<NameTranslation> Translations { get; set; } = new ObservableCollectionBase<NameTranslation>();
		public CitationCollection Citations { get; set; } = new CitationCollection();
		public Privacy Privacy { get; set; } = new Privacy();

		// Fields of older file versions, moved into the current ones on load.
		public Citation ObsoleteCitation { get; set; }
		public NameType ObsoleteNameType { get; set; }
		/// <summary>The relationships an older file tied a married name to.</summary>
		public ObservableCollectionBase<Relationship> Relationships { get; set; } = new ObservableCollectionBase<Relationship>();

		public bool IsPrimary
		{
			get => this.isPrimary;
			set { this.isPrimary = value; OnPropertyChanged(nameof(IsPrimary)); }
		}

		/// <summary>
		/// False while the name is being filled in part by part; the derived full name is
		/// announced once it is set back to true.
		/// </summary>
		[XmlIgnore]
		public bool IsInitialized
		{
			get => this.isInitialized;
			set { this.isInitialized = value; if (value) OnPropertyChanged(nameof(FullNamesFullSurname)); }
		}

		[XmlIgnore]
		public bool IsPrivate
		{
			get => Privacy != null && Privacy.IsPrivate;
			set { if (Privacy == null) Privacy = new Privacy(); Privacy.IsPrivate = value; }
		}

		/// <summary>The first of the given names.</summary>
		public string FirstName
		{
			get
			{
				string first = SplitNames(this.names).FirstOrDefault();
				return first ?? string.Empty;
			}
		}

		public string FirstGivenName => FirstName;
		public bool HasFirstGivenName => !string.IsNullOrEmpty(FirstName);
		public string GivenName => this.names?.Trim() ?? string.Empty;
		public bool HasGivenName => !string.IsNullOrWhiteSpace(this.names);
		public string LastName => this.surname ?? string.Empty;
		public string FirstNameSoundexCode => Soundex.Encode(FirstName);

		/// <summary>The surname with its prefix, as "van der Berg".</summary>
		public string FullSurname => Join(this.surnamePrefix, this.surname);

		public string FirstNameSurname => Join(FirstName, FullSurname);
		public string NamesSurname => Join(this.names, FullSurname);
		public string FullNamesFullSurname => Join(this.prefix, this.names, FullSurname, this.suffix);

		/// <summary>Surname first, for sorting: "Berg, van der, Jan Pieter".</summary>
		public string SortName
		{
			get
			{
				string family = this.surname?.Trim() ?? string.Empty;
				if (!string.IsNullOrWhiteSpace(this.surnamePrefix))
					family = string.IsNullOrEmpty(family) ? this.surnamePrefix.Trim() : family + ", " + this.surnamePrefix.Trim();
				string given = this.names?.Trim() ?? string.Empty;
				if (string.IsNullOrEmpty(family))
					return given;
				return string.IsNullOrEmpty(given) ? family : family + ", " + given;
			}
		}

		internal static IEnumerable<string> SplitNames(string names)
		{
			return (names ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		}

		private static string Join(params string[] parts)
		{
			return string.Join(" ", parts.Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => p.Trim()));
		}

		private void OnNameChanged(string propertyName)
		{
			OnPropertyChanged(propertyName);
			if (this.isInitialized)
				OnPropertyChanged(nameof(FullNamesFullSurname));
		}

		/// <summary>Announces the derived names again, so views and validation read them anew.</summary>
		internal void Refresh()
		{
			OnPropertyChanged(nameof(FullNamesFullSurname));
			OnPropertyChanged(nameof(SortName));
		}

		public override string ToString() => FullNamesFullSurname;

		public Name()
		{
		}

		public Name(string names, string surname, bool isPrimary)
		{
			this.names = names;
			this.surname = surname;
			this.isPrimary = isPrimary;
		}
	}
}
