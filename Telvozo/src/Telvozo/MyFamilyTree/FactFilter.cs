/*
 * Decides whether a fact row of the current person stays visible under the search text held by the
 * base FlagFilter. Facts that are not living facts are hidden whenever the current person is
 * living, before any text is considered. With an empty filter every remaining row is shown.
 * Otherwise the row is kept as soon as any searched field matches: the fact tag, the date summary
 * and the place description are always searched, while the other fields are searched only when
 * their Column flag is set.
 */
namespace Telvozo.MyFamilyTree
{
	public sealed class FactFilter : FlagFilter
	{
		/// <summary>
		/// These flags choose which optional fields take part in the search; the search reads
		/// ColumnDetails, ColumnCause, ColumnResponsibleAgency, ColumnReligiousAffiliation,
		/// ColumnNotes, ColumnAddress, ColumnTemple and ColumnStatus.
		/// </summary>
		internal bool ColumnDate { get; set; }
		internal bool ColumnDetails { get; set; }
		internal bool ColumnCause { get; set; }
		internal bool ColumnAge { get; set; }
		internal bool ColumnPlace { get; set; }
		internal bool ColumnDescription { get; set; }
		internal bool ColumnResponsibleAgency { get; set; }
		internal bool ColumnReligiousAffiliation { get; set; }
		internal bool ColumnTemple { get; set; }
		internal bool ColumnStatus { get; set; }
		internal bool ColumnNotes { get; set; }
		internal bool ColumnSources { get; set; }
		internal bool ColumnAddress { get; set; }
		internal bool ColumnMedia { get; set; }

		public override bool FilterCallback(object item)
		{
			var test = (FactViewModel)item;
			if (test == null)
				return false;

			// The living check uses the globally current person rather than a value stored on this
			// filter.
			var currentPerson = Data.Instance.People.Current;
			if (currentPerson == null)
				return false;

			if (currentPerson.IsLiving && !test.CurrentFact.IsLivingFact)
				return false;

			if (this.IsEmpty)
				return true;

			if (Matches(test.CurrentFact.LocalizedTag))
				return true;

			if (this.ColumnDetails)
			{
				if (Matches(test.Details))
					return true;
			}

			// The same Details flag also covers the numeric detail, matched as its text; a missing
			// number is passed as null.
			if (this.ColumnDetails)
			{
				var numberDetails = test.NumberDetails;
				if (Matches(numberDetails.HasValue ? numberDetails.Value.ToString() : null))
					return true;
			}

			// When the search text is a date query, the first date of the fact is compared as a
			// date; the date's text summary is still tried afterwards.
			if (this.IsDateQuery())
			{
				var checkDateDetail = MatchesDate(test.FactDate.DisplayDate.FirstDate);
				if (checkDateDetail)
					return true;
			}

			var dateMatch = Matches(test.FactDate.DisplayDate.TextSummary);
			if (dateMatch)
				return true;

			if (Matches(test.PlaceDetails.Description))
				return true;

			if (this.ColumnResponsibleAgency)
			{
				if (Matches(test.ResponsibleAgency))
					return true;
			}

			if (this.ColumnReligiousAffiliation)
			{
				if (Matches(test.ReligiousAffiliation))
					return true;
			}

			if (this.ColumnCause)
			{
				if (Matches(test.Cause))
					return true;
			}

			if (this.ColumnNotes)
			{
				// One matching note is enough to keep the row.
				foreach (var note in test.Notes.Notes)
				{
					var wordMatch = Matches(note.Text);
					if (wordMatch)
						return true;
				}
			}

			if (this.ColumnAddress)
			{
				if (Matches(test.FullAddress.TextSummary))
					return true;
			}

			if (this.ColumnTemple && test.IsLDSFact)
			{
				LDSFact test3;

				if ((test3 = (test.CurrentFact as LDSFact)) != null)
				{
					if (Matches(test3.TempleCode.LocalizedValue()))
						return true;
				}
			}

			// Only the status that belongs to the fact's own LDS subtype is searched, and only
			// when its Is...Fact flag confirms that subtype.
			if (this.ColumnStatus && test.IsLDSFact)
			{
				object test2 = test.CurrentFact;

				LDSBaptismFact test4;

				if ((test4 = (test2 as LDSBaptismFact)) != null && test4.IsBaptismFact)
				{
					if (Matches(test4.BaptismDateStatus.LocalizedValue()))
						return true;
				}

				LDSEndowmentFact test5;

				if ((test5 = (test2 as LDSEndowmentFact)) != null && test5.IsEndowmentFact)
				{
					if (Matches(test5.EndowmentDateStatus.LocalizedValue()))
						return true;
				}

				LDSChildSealingFact test6;

				if ((test6 = (test2 as LDSChildSealingFact)) != null && test6.IsChildSealingFact)
				{
					if (Matches(test6.ChildSealingDateStatus.LocalizedValue()))
						return true;
				}

				LDSSpouseSealingFact test7;

				if ((test7 = (test2 as LDSSpouseSealingFact)) != null && test7.IsSpouseSealingFact)
				{
					if (Matches(test7.SpouseSealingDateStatus.LocalizedValue()))
						return true;
				}
			}

			// No searched field matched.
			return false;
		}
	}
}
