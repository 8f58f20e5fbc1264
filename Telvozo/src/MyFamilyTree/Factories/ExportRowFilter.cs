/*
 * Decides whether one exported person row passes a filter. FilterCallback unwraps the row into a
 * Person and rejects anything else. If one of the base class's process checks holds, a single
 * dedicated matcher decides the result. Otherwise each Boolean flag enables comparison of one
 * group of person fields against FilterText, and the first hit returns true. Flags are set through
 * the properties before filtering; with no process active and every flag off, every row is
 * rejected.
 */
using System;

using Telvozo.MyFamilyTree;

using MyFamilyTree.Workers;

namespace MyFamilyTree.Factories
{
	internal sealed class ExportRowFilter : FlagFilter
	{
		#region Fields

		/// <summary>
		/// Each switch is read only by FilterCallback and defaults to false, so no textual field is
		/// compared until its property is set.
		/// </summary>
		private Boolean m_Id;
		private Boolean m_Name;
		private Boolean m_Nickname;
		private Boolean m_Surname;
		private Boolean m_Suffix;
		private Boolean m_Prefix;
		private Boolean m_NamesSurname;
		private Boolean m_FullNamesFullSurname;
		private Boolean m_BirthDate;
		private Boolean m_DeathDate;
		private Boolean m_BirthPlace;
		private Boolean m_DeathPlace;
		private Boolean m_Age;
		private Boolean m_Gender;
		private Boolean m_BloodGroup;
		private Boolean m_EyeColor;
		private Boolean m_HairColor;

		#endregion

		#region Properties

		internal Boolean Id {
			get { return m_Id; }
			set { m_Id = value; }
		}

		internal Boolean Name {
			get { return m_Name; }
			set { m_Name = value; }
		}

		internal Boolean Nickname {
			get { return m_Nickname; }
			set { m_Nickname = value; }
		}

		internal Boolean Surname {
			get { return m_Surname; }
			set { m_Surname = value; }
		}

		internal Boolean Suffix {
			get { return m_Suffix; }
			set { m_Suffix = value; }
		}

		internal Boolean Prefix {
			get { return m_Prefix; }
			set { m_Prefix = value; }
		}

		internal Boolean NamesSurname {
			get { return m_NamesSurname; }
			set { m_NamesSurname = value; }
		}

		internal Boolean FullNamesFullSurname {
			get { return m_FullNamesFullSurname; }
			set { m_FullNamesFullSurname = value; }
		}

		internal Boolean BirthDate {
			get { return m_BirthDate; }
			set { m_BirthDate = value; }
		}

		internal Boolean DeathDate {
			get { return m_DeathDate; }
			set { m_DeathDate = value; }
		}

		internal Boolean BirthPlace {
			get { return m_BirthPlace; }
			set { m_BirthPlace = value; }
		}

		internal Boolean DeathPlace {
			get { return m_DeathPlace; }
			set { m_DeathPlace = value; }
		}

		internal Boolean Age {
			get { return m_Age; }
			set { m_Age = value; }
		}

		internal Boolean Gender {
			get { return m_Gender; }
			set { m_Gender = value; }
		}

		internal Boolean BloodGroup {
			get { return m_BloodGroup; }
			set { m_BloodGroup = value; }
		}

		internal Boolean EyeColor {
			get { return m_EyeColor; }
			set { m_EyeColor = value; }
		}

		internal Boolean HairColor {
			get { return m_HairColor; }
			set { m_HairColor = value; }
		}

		#endregion

		#region Methods

		public override Boolean FilterCallback(Object def)
		{
			#region [ Validate answer ]
			// Rows that are not ExportPersonViewModel instances, or that carry no Person, are
			// rejected before any flag is consulted.
			ExportPersonViewModel model = def as ExportPersonViewModel;
			Person answer = model == null ? null : model.Person;

			if (answer == null) {
				return false;
			}

			#endregion

			#region [ Configured properties ]
			// The process checks run in this order, and the first one that holds returns its
			// matcher's result even when false, so no flag is read; for example, with both
			// CustomizeProcess and SortProcess true, only gender is compared.
			if (this.CustomizeProcess()) {
				return this.MatchesGender(answer.Biology.Gender);
			}

			if (this.SortProcess()) {
				return this.MatchesAge(answer.Age);
			}

			if (this.PrintProcess()) {
				return this.MatchesBirthday(answer.BirthDate == null ? null : answer.BirthDate.DisplayDate);
			}

			if (this.PublishProcess()) {
				return this.MatchesSurname(answer.PrimaryName.Surname);
			}

			if (this.FillProcess()) {
				return this.MatchesStatus(answer.IsLiving);
			}
			#endregion

			#region [ Textual properties ]
			// The Id flag gates four identifier comparisons plus the custom ids; only the primary
			// Id goes through MatchesId, the rest through the general Matches.
			if (this.Id && this.MatchesId(answer.Id)) {
				return true;
			}

			if (this.Id && this.Matches(answer.RecordIdentifier)) {
				return true;
			}

			if (this.Id && this.Matches(answer.RecordFileNumber)) {
				return true;
			}

			if (this.Id && this.Matches(answer.AncestralFileNumber)) {
				return true;
			}

			// Custom ids need exact, case-sensitive equality with FilterText, unlike the
			// case-insensitive enum comparisons further down; a blank filter text skips the loop
			// entirely.
			if (this.Id && !string.IsNullOrWhiteSpace(FilterText)) {
				foreach (CustomUniqueId customId in answer.CustomIds) {
					if (!string.IsNullOrWhiteSpace(customId.Id) && customId.Id == FilterText) {
						return true;
					}
				}
			}

			// Every name record of the person is tried, so a hit on any alternate name passes the
			// row, not only a hit on the primary name.
			foreach (Name name in answer.Names.Names) {
				if (this.FullNamesFullSurname && this.Matches(name.FullNamesFullSurname)) {
					return true;
				}

				if (this.NamesSurname && this.Matches(name.NamesSurname)) {
					return true;
				}

				if (this.Name && this.Matches(name.Names)) {
					return true;
				}

				if (this.Surname && this.Matches(name.Surname)) {
					return true;
				}

				if (this.Nickname && this.Matches(name.Nickname)) {
					return true;
				}

				if (this.Suffix && this.Matches(name.Suffix)) {
					return true;
				}

				if (this.Prefix && this.Matches(name.Prefix)) {
					return true;
				}
			}

			if (this.BirthPlace && this.Matches(answer.Birth.PlaceDetails.Description)) {
				return true;
			}

			if (this.DeathPlace && this.Matches(answer.Death.PlaceDetails.Description)) {
				return true;
			}

			// The DeathDate flag enables two checks: a text match on the date summary here, and a
			// MatchesDate check on the first date below, whereas birth dates are only tested
			// through MatchesDate.
			if (this.DeathDate && this.Matches(answer.DeathDate == null ? null : answer.DeathDate.DisplayDate.TextSummary)) {
				return true;
			}

			if (this.BirthDate && this.MatchesDate(answer.BirthDate == null ? null : answer.BirthDate.DisplayDate.FirstDate)) {
				return true;
			}

			if (this.DeathDate && this.MatchesDate(answer.DeathDate == null ? null : answer.DeathDate.DisplayDate.FirstDate)) {
				return true;
			}

			if (this.Age) {
				Int32? age = answer.Age;

				// Age is compared as its plain number text, so an age of 42 matches filter text
				// "42" but not "042"; a person with no age never matches.
				if (age.HasValue && string.Equals(FilterText, age.ToString(), StringComparison.CurrentCultureIgnoreCase)) {
					return true;
				}
			}

			// Enum values are compared through their localized labels with case ignored, so the
			// filter text must equal the whole label, not just part of it.
			if (this.Gender && string.Equals(FilterText, EnumLocalizationExtensions.LocalizedValue(answer.Biology.Gender), StringComparison.CurrentCultureIgnoreCase)) {
				return true;
			}

			if (this.BloodGroup && string.Equals(FilterText, EnumLocalizationExtensions.LocalizedValue(answer.Biology.BloodGroup), StringComparison.CurrentCultureIgnoreCase)) {
				return true;
			}

			// Eye colour passes if either the left or the right eye matches, checked as two
			// separate tests.
			if (this.EyeColor && string.Equals(FilterText, EnumLocalizationExtensions.LocalizedValue(answer.Biology.LeftEyeColor), StringComparison.CurrentCultureIgnoreCase)) {
				return true;
			}

			if (this.EyeColor && string.Equals(FilterText, EnumLocalizationExtensions.LocalizedValue(answer.Biology.RightEyeColor), StringComparison.CurrentCultureIgnoreCase)) {
				return true;
			}

			if (this.HairColor && string.Equals(FilterText, EnumLocalizationExtensions.LocalizedValue(answer.Biology.HairColor), StringComparison.CurrentCultureIgnoreCase)) {
				return true;
			}
			#endregion

			// Reached only when no process check applied and no enabled field matched.
			return false;
		}

		#endregion
	}
}
