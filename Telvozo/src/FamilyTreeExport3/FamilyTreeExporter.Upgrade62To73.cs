/*
 * Upgrades an in-memory family tree DataCollection written by older file-format versions, with
 * each static method checking the version number and returning at once when the data is already
 * new enough for its step. The data argument is cast to DataCollection, and in the two date
 * methods the source argument is cast to FactSource to reach its facts and citations. Every method
 * walks people, facts, citations or sources through an explicit enumerator that is disposed in a
 * finally block, and changes the items in place. Where a selector delegate is needed, it is
 * created on first use and kept in a static DelegateCache field so later calls reuse it.
 */
namespace FamilyTreeExport3
{
	internal abstract partial class FamilyTreeExporter
	{
		/// <summary>
		/// For data older than 7.3, moves each person's single obsolete Y and mitochondrial
		/// haplogroup values into the YDNA and MtDNA lists; for example 7.2 is converted while 7.3
		/// returns at once.
		/// </summary>
		private static void ConvertDnaFormat(object data, double version)
		{
			if (version >= 7.3)
			{
				return;
			}
			// The cast requires data to be a DataCollection and throws InvalidCastException for
			// anything else.
			System.Collections.Generic.IEnumerator<Telvozo.MyFamilyTree.Person> people = ((Telvozo.MyFamilyTree.DataCollection)data).PeopleCollection.GetEnumerator();
			try
			{
				while (MoveNextEnumerator(people))
				{
					Telvozo.MyFamilyTree.Person person = people.Current;
					// A missing Biology is created first, because the haplogroup reads and the
					// list additions below all go through it.
					if (GetPersonBiology(person) == null)
					{
						SetPersonBiology(person, new Telvozo.MyFamilyTree.Biology());
					}
					// A YDNA entry is added only when the obsolete value differs from the
					// localized string with id 9522; otherwise the person's YDNA list is left
					// unchanged.
					if (!AreStringsEqual(person.Biology.ObsoleteHaplogroupY, Localization3.StringTable.GetString(9522)))
					{
						Telvozo.MyFamilyTree.YDNA yDna = new Telvozo.MyFamilyTree.YDNA() { Haplogroup = (string)GetBiologyHaplogroupY(person.Biology) };
						((Telvozo.MyFamilyTree.Biology)GetPersonBiology(person)).YDNA.Add(yDna);
						// Clearing the obsolete field after the copy keeps the haplogroup from
						// being held in both the old field and the new list.
						SetBiologyHaplogroupY(GetPersonBiology(person), null);
					}
					// The mitochondrial value follows the same rule: it is copied into a new MtDNA
					// entry and then cleared only when it differs from localized string 9522.
					if (!AreStringsEqual(GetBiologyHaplogroupM(GetPersonBiology(person)), GetLocalizedText(9522)))
					{
						Telvozo.MyFamilyTree.MtDNA mtDna = new Telvozo.MyFamilyTree.MtDNA();
						SetMtDnaHaplogroup(mtDna, GetBiologyHaplogroupM(GetPersonBiology(person)));
						((Telvozo.MyFamilyTree.Biology)GetPersonBiology(person)).MtDNA.Add(mtDna);
						SetBiologyHaplogroupM(GetPersonBiology(person), null);
					}
				}
			}
			finally
			{
				if (people != null)
				{
					DisposeObject(people);
				}
			}
		}
		
		/// <summary>
		/// For data older than 7.2, sets a legacy type on the LDS facts of every spouse
		/// relationship of each person. It then rebuilds that person's Multimedia from the ids of
		/// the packaged files that belong to the person.
		/// </summary>
		private static void ConvertFactLDSType(object data, double version)
		{
			if (version >= 7.2)
			{
				return;
			}
			System.Collections.Generic.IEnumerator<Telvozo.MyFamilyTree.Person> people = ((Telvozo.MyFamilyTree.DataCollection)data).PeopleCollection.GetEnumerator();
			try
			{
				while (MoveNextEnumerator(people))
				{
					// A fresh context is needed for each person because BelongsToPerson, used as
					// the Where filter below, is bound to this context and the Person stored in
					// it.
					FamilyTreeExporter.PersonContext context = new FamilyTreeExporter.PersonContext();
					context.Person = people.Current;
					System.Collections.Generic.IEnumerator<Telvozo.MyFamilyTree.SpouseRelationship> relationships = FamilyTreeExporter.FactSource.GetSpouseRelationships(context.Person).GetEnumerator();
					try
					{
						while (MoveNextEnumerator(relationships))
						{
							System.Collections.Generic.IEnumerator<Telvozo.MyFamilyTree.Fact> facts = ((System.Collections.ObjectModel.Collection<Telvozo.MyFamilyTree.Fact>)GetSpouseRelationshipLdsFacts(relationships.Current)).GetEnumerator();
							try
							{
								while (MoveNextEnumerator(facts))
								{
									// Every LDS fact gets the same localized text, id 96948,
									// whatever its current value is.
									SetFactLegacyType(facts.Current, GetLocalizedText(96948));
								}
							}
							finally
							{
								if (facts != null)
								{
									DisposeObject(facts);
								}
							}
						}
					}
					finally
					{
						if (relationships != null)
						{
							relationships.Dispose();
						}
					}
					// Where is deferred, so the filter only runs when ReplaceAll walks the ids,
					// and it checks the whole packaged file collection again for each person.
					System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.PackagedFile> files = System.Linq.Enumerable.Where<Telvozo.MyFamilyTree.PackagedFile>((System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.PackagedFile>)((Telvozo.MyFamilyTree.DataCollection)data).PackagedFileCollection, new System.Func<Telvozo.MyFamilyTree.PackagedFile, bool>(context.BelongsToPerson));
					// The id selector is built on the first call and stored in a static field, so
					// later people and later upgrades reuse the same delegate.
					System.Func<Telvozo.MyFamilyTree.PackagedFile, string> selector = FamilyTreeExporter.DelegateCache.FileTextSelector;
					if (selector == null)
					{
						selector = new System.Func<Telvozo.MyFamilyTree.PackagedFile, string>(FamilyTreeExporter.DelegateCache.Selectors.GetPackagedFileId);
						FamilyTreeExporter.DelegateCache.FileTextSelector = selector;
					}
					System.Collections.Generic.IEnumerable<string> fileIds = System.Linq.Enumerable.Select<Telvozo.MyFamilyTree.PackagedFile, string>(files, selector);
					CollectionUtilities.CollectionExtensions.ReplaceAll<string>(context.Person.Multimedia, fileIds);
				}
			}
			finally
			{
				if (people != null)
				{
					people.Dispose();
				}
			}
		}
		
		/// <summary>
		/// For data older than 7.0, runs RunRewriteFactTypes on each person and then repairs file
		/// properties whose last saved date comes before their created date.
		/// </summary>
		private static void ConvertPhotoPaths(object data, double version)
		{
			if (version >= 7d)
			{
				return;
			}
			System.Collections.Generic.IEnumerator<Telvozo.MyFamilyTree.Person> people = ((Telvozo.MyFamilyTree.DataCollection)data).PeopleCollection.GetEnumerator();
			try
			{
				while (MoveNextEnumerator(people))
				{
					RunRewriteFactTypes(people.Current);
				}
			}
			finally
			{
				if (people != null)
				{
					DisposeObject(people);
				}
			}
			// Example: when the created date is later than the last saved date, the created date
			// is set to the last saved date. After that, the created date is no longer later than
			// the last saved date.
			if (IsDateBefore(GetFilePropertiesLastSaved(GetFileProperties(data)), GetFilePropertiesCreated(GetFileProperties(data))))
			{
				((Telvozo.MyFamilyTree.DataCollection)data).FileProperties.CreatedDate = ((Telvozo.MyFamilyTree.FileProperties)GetFileProperties(data)).LastSavedDate;
			}
		}
		
		/// <summary>
		/// Runs only for 6.0 up to, but not including, 6.3; for example 6.0 and 6.2 are converted,
		/// while 5.9 and 6.3 return at once.
		/// </summary>
		private static void ConvertUncertainDate(object data, object source, double version)
		{
			if (version >= 6.3 || version < 6d)
			{
				return;
			}
			// The custom dates of facts, then of citations, then of every source's event periods
			// each get RunApplyTextOnlyDescriptor.
			System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.Fact> facts = ((FamilyTreeExporter.FactSource)source).GetFacts();
			System.Func<Telvozo.MyFamilyTree.Fact, Telvozo.MyFamilyTree.CustomDate> factSelector = FamilyTreeExporter.DelegateCache.FactCustomDateAlt;
			if (factSelector == null)
			{
				factSelector = new System.Func<Telvozo.MyFamilyTree.Fact, Telvozo.MyFamilyTree.CustomDate>(FamilyTreeExporter.DelegateCache.Selectors.GetFactDateValue);
				FamilyTreeExporter.DelegateCache.FactCustomDateAlt = factSelector;
			}
			// Select is lazy, so GetFactDateValue runs for each fact as the enumerator advances,
			// just before that fact's date is passed to RunApplyTextOnlyDescriptor.
			System.Collections.Generic.IEnumerator<Telvozo.MyFamilyTree.CustomDate> dates = System.Linq.Enumerable.Select<Telvozo.MyFamilyTree.Fact, Telvozo.MyFamilyTree.CustomDate>(facts, factSelector).GetEnumerator();
			try
			{
				while (MoveNextEnumerator(dates))
				{
					RunApplyTextOnlyDescriptor(dates.Current);
				}
			}
			finally
			{
				if (dates != null)
				{
					DisposeObject(dates);
				}
			}
			System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.Citation> citations = ((FamilyTreeExporter.FactSource)source).GetCitations();
			System.Func<Telvozo.MyFamilyTree.Citation, Telvozo.MyFamilyTree.CustomDate> citationSelector = FamilyTreeExporter.DelegateCache.CitationCustomDateAlt;
			if (citationSelector == null)
			{
				citationSelector = new System.Func<Telvozo.MyFamilyTree.Citation, Telvozo.MyFamilyTree.CustomDate>(FamilyTreeExporter.DelegateCache.Selectors.GetCitationDateValue);
				FamilyTreeExporter.DelegateCache.CitationCustomDateAlt = citationSelector;
			}
			// The same dates variable is reused for the citation enumerator, which is safe because
			// the fact enumerator was already disposed in the finally block above.
			dates = System.Linq.Enumerable.Select<Telvozo.MyFamilyTree.Citation, Telvozo.MyFamilyTree.CustomDate>(citations, citationSelector).GetEnumerator();
			try
			{
				while (dates.MoveNext())
				{
					RunApplyTextOnlyDescriptor(dates.Current);
				}
			}
			finally
			{
				if (dates != null)
				{
					DisposeObject(dates);
				}
			}
			Telvozo.MyFamilyTree.ObservableCollectionBase<Telvozo.MyFamilyTree.Source> sources = ((Telvozo.MyFamilyTree.DataCollection)data).SourceCollection;
			System.Func<Telvozo.MyFamilyTree.Source, System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.CustomDate>> sourceSelector = FamilyTreeExporter.DelegateCache.SourceCustomDatesAlt;
			if (sourceSelector == null)
			{
				sourceSelector = new System.Func<Telvozo.MyFamilyTree.Source, System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.CustomDate>>(FamilyTreeExporter.DelegateCache.Selectors.GetSourceEventPeriods);
				FamilyTreeExporter.DelegateCache.SourceCustomDatesAlt = sourceSelector;
			}
			// SelectMany flattens the event periods of all sources into one sequence, so a source
			// with no periods adds nothing to it.
			dates = System.Linq.Enumerable.SelectMany<Telvozo.MyFamilyTree.Source, Telvozo.MyFamilyTree.CustomDate>((System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.Source>)sources, sourceSelector).GetEnumerator();
			try
			{
				while (MoveNextEnumerator(dates))
				{
					RunApplyTextOnlyDescriptor(dates.Current);
				}
			}
			finally
			{
				if (dates != null)
				{
					DisposeObject(dates);
				}
			}
		}
		
		/// <summary>
		/// Runs only for versions from 6.0 up to, but not including, 6.2, so 6.2 files skip this
		/// step even though they still go through ConvertUncertainDate.
		/// </summary>
		private static void ConvertDateAccuracy(object data, object source, double version)
		{
			if (version >= 6.2 || version < 6d)
			{
				return;
			}
			// Fact dates here come from GetFactDateDirect through a separate cache field, not from
			// the selector ConvertUncertainDate uses; the null-coalescing assignment stores the
			// delegate on the first call.
			System.Collections.Generic.IEnumerator<Telvozo.MyFamilyTree.CustomDate> dates = System.Linq.Enumerable.Select<Telvozo.MyFamilyTree.Fact, Telvozo.MyFamilyTree.CustomDate>(((FamilyTreeExporter.FactSource)source).GetFacts(), FamilyTreeExporter.DelegateCache.FactCustomDateLast ?? (FamilyTreeExporter.DelegateCache.FactCustomDateLast = new System.Func<Telvozo.MyFamilyTree.Fact, Telvozo.MyFamilyTree.CustomDate>(FamilyTreeExporter.DelegateCache.Selectors.GetFactDateDirect))).GetEnumerator();
			try
			{
				while (dates.MoveNext())
				{
					RunApplySpanDescriptor(dates.Current);
				}
			}
			finally
			{
				if (dates != null)
				{
					DisposeObject(dates);
				}
			}
			System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.Citation> citations = ((FamilyTreeExporter.FactSource)source).GetCitations();
			// This citation selector is cached separately from the one in ConvertUncertainDate, so
			// each method keeps its own delegate.
			System.Func<Telvozo.MyFamilyTree.Citation, Telvozo.MyFamilyTree.CustomDate> citationSelector = FamilyTreeExporter.DelegateCache.CitationCustomDateLast;
			if (citationSelector == null)
			{
				citationSelector = new System.Func<Telvozo.MyFamilyTree.Citation, Telvozo.MyFamilyTree.CustomDate>(FamilyTreeExporter.DelegateCache.Selectors.GetCitationDateDirect);
				FamilyTreeExporter.DelegateCache.CitationCustomDateLast = citationSelector;
			}
			dates = System.Linq.Enumerable.Select<Telvozo.MyFamilyTree.Citation, Telvozo.MyFamilyTree.CustomDate>(citations, citationSelector).GetEnumerator();
			try
			{
				while (dates.MoveNext())
				{
					// Citation dates get ApplySpanDescriptor, while fact and source dates in this
					// step get RunApplySpanDescriptor.
					ApplySpanDescriptor(dates.Current);
				}
			}
			finally
			{
				if (dates != null)
				{
					dates.Dispose();
				}
			}
			// Source event dates come from a different selector than the event periods used in
			// ConvertUncertainDate.
			dates = System.Linq.Enumerable.SelectMany<Telvozo.MyFamilyTree.Source, Telvozo.MyFamilyTree.CustomDate>((System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.Source>)((Telvozo.MyFamilyTree.DataCollection)data).SourceCollection, FamilyTreeExporter.DelegateCache.SourceCustomDatesLast ?? (FamilyTreeExporter.DelegateCache.SourceCustomDatesLast = new System.Func<Telvozo.MyFamilyTree.Source, System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.CustomDate>>(FamilyTreeExporter.DelegateCache.Selectors.GetSourceEventDatesAlt))).GetEnumerator();
			try
			{
				// Each source event date from the flattened sequence is handled the same way as
				// the fact dates at the start of this method.
				while (dates.MoveNext())
				{
					RunApplySpanDescriptor(dates.Current);
				}
			}
			finally
			{
				if (dates != null)
				{
					DisposeObject(dates);
				}
			}
		}
	}
}
