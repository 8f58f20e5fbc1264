/*
 * Upgrades legacy family-tree data. ConvertObsoleteDate splits the old single start and end
 * DateTime values into separate day, month, year and time fields and maps the old descriptor flags
 * to one DateDescriptor. RemoveSeparators and RemoveMatchedSeparators strip characters from text.
 * ConvertId rewrites object and citation ids through a shared IdMap, so a citation Source that
 * equals an old object id gets that object's new id. The numbered ApplyConversion methods forward
 * to individual upgrade steps, reordering and casting their object arguments, and the remaining
 * methods read or write one property of a cast object.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
    public abstract partial class FileConversions
    {
		/// <summary>
		/// Both obsolete values are copied into the split fields and then cleared, and only after
		/// that is DateDescriptor chosen. The range flag is checked first, then the text flag, then
		/// the single-date descriptor. Example: a start of 1900-03-15 14:30:00 gives StartDay 15,
		/// StartMonth 3, StartYear 1900 and StartTime 0001-01-01 14:30:00. A missing start gives a
		/// null StartDay and StartYear but a StartMonth of 0, and midnight as the time.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  ConvertObsoleteDate(object  date)
		{
			CustomDate customDate = (CustomDate)date;
			DateTime? value = customDate.ObsoleteStartDate;
			customDate.StartDay = value.HasValue ? value.Value.Day : (int?)null;
			value = customDate.ObsoleteStartDate;
			customDate.StartMonth = value.HasValue ? value.Value.Month : 0;
			value = customDate.ObsoleteStartDate;
			customDate.StartYear = value.HasValue ? value.Value.Year : (int?)null;
			// Only the hour, minute and second survive. The date part is fixed at year 1, month 1,
			// day 1. GetValueOrDefault makes a missing value come out as 00:00:00.
			customDate.StartTime = new DateTime(1, 1, 1,
				customDate.ObsoleteStartDate.GetValueOrDefault().Hour,
				customDate.ObsoleteStartDate.GetValueOrDefault().Minute,
				customDate.ObsoleteStartDate.GetValueOrDefault().Second);
			value = customDate.ObsoleteEndDate;
			customDate.EndDay = value.HasValue ? value.Value.Day : (int?)null;
			value = customDate.ObsoleteEndDate;
			customDate.EndMonth = value.HasValue ? value.Value.Month : 0;
			value = customDate.ObsoleteEndDate;
			customDate.EndYear = value.HasValue ? value.Value.Year : (int?)null;
			customDate.EndTime = new DateTime(1, 1, 1,
				customDate.ObsoleteEndDate.GetValueOrDefault().Hour,
				customDate.ObsoleteEndDate.GetValueOrDefault().Minute,
				customDate.ObsoleteEndDate.GetValueOrDefault().Second);
			// This must stay after both copies, because the split fields above read these values.
			customDate.ObsoleteStartDate = null;
			customDate.ObsoleteEndDate = null;
			// For a range, ObsoleteIsTextDate and ObsoleteDescriptor are ignored. A start
			// descriptor other than From or Between leaves DateDescriptor as it was.
			if (customDate.ObsoleteIsDateRange)
			{
				StartDateDescriptor startDescriptor = customDate.ObsoleteStartDateDescriptor;
				if (startDescriptor == StartDateDescriptor.From)
				{
					customDate.DateDescriptor = DateDescriptor.Span;
				}
				else if (startDescriptor == StartDateDescriptor.Between)
				{
					customDate.DateDescriptor = DateDescriptor.Range;
				}
				return;
			}
			if (customDate.ObsoleteIsTextDate)
			{
				customDate.DateDescriptor = DateDescriptor.TextOnly;
				return;
			}
			// Single-date descriptors map one to one, except From becomes FromOnly and To becomes
			// ToOnly. A value not listed leaves DateDescriptor unchanged.
			switch (customDate.ObsoleteDescriptor)
			{
				case SingleDateDescriptor.None:
					customDate.DateDescriptor = DateDescriptor.Exact;
					break;
				case SingleDateDescriptor.About:
					customDate.DateDescriptor = DateDescriptor.About;
					break;
				case SingleDateDescriptor.Before:
					customDate.DateDescriptor = DateDescriptor.Before;
					break;
				case SingleDateDescriptor.After:
					customDate.DateDescriptor = DateDescriptor.After;
					break;
				case SingleDateDescriptor.Estimated:
					customDate.DateDescriptor = DateDescriptor.Estimated;
					break;
				case SingleDateDescriptor.Calculated:
					customDate.DateDescriptor = DateDescriptor.Calculated;
					break;
				case SingleDateDescriptor.Interpreted:
					customDate.DateDescriptor = DateDescriptor.Interpreted;
					break;
				case SingleDateDescriptor.From:
					customDate.DateDescriptor = DateDescriptor.FromOnly;
					break;
				case SingleDateDescriptor.To:
					customDate.DateDescriptor = DateDescriptor.ToOnly;
					break;
			}
		}
		/// <summary>
		/// The text must be a non-null string, or the first IndexOfAny call throws.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static string  RemoveSeparators(object  text)
		{
			// Each pass deletes only the first matching character, so the loop runs once per
			// match. If the set holds '/', then "a/b/c" takes two passes to become "abc".
			char[] separators = (char[])InvalidFileNameChars();
			int index;
			while ((index = ((string)text).IndexOfAny(separators)) != -1)
			{
				text = ((string)text).Remove(index, 1);
			}
			// After the character loop, every occurrence of this resource string is removed as
			// well.
			text = ((string)text).Replace((string)GetString(215984), string.Empty);
			return (string)text;
		}
		/// <summary>
		/// Same removal loop as RemoveSeparators, but the position to delete comes from IndexOfAnySeparator
		/// instead of IndexOfAny.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static string  RemoveMatchedSeparators(object  text)
		{
			char[] separators = (char[])InvalidFileNameChars();
			int index;
			// The loop ends only when IndexOfAnySeparator returns -1. Each pass shortens the text
			// by one character.
			while ((index = IndexOfAnySeparator(text, separators)) != -1)
			{
				text = ((string)text).Remove(index, 1);
			}
			text = ((string)text).Replace((string)GetString(215984), string.Empty);
			return (string)text;
		}
		/// <summary>
		/// Only citations accepted by IsCitationToConvert are touched. Both Id and Source go
		/// through ConvertId with the same map, so a Source naming an already converted id gets
		/// that same replacement.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void  ConvertCitationIds(object  citations, ref FileConversions.IdMap  idMap)
		{
			// Where is lazy, but the loop below changes only properties of each citation, not the
			// collection, so enumerating it stays valid.
			IEnumerable<Citation> selected = ((IEnumerable<Citation>)((CitationCollection)citations).Citations).Where(new Func<Citation, bool>(FileConversions.CitationFilters.Instance.IsCitationToConvert));
			foreach (Citation citation in selected)
			{
				citation.Id = ConvertId(GetObjectId(citation), ref idMap);
				citation.Source = ConvertId(citation.Source, ref idMap);
			}
		}
		/// <summary>
		/// The item's current Id is replaced with its ConvertId result. The map is updated as a
		/// side effect, so later references to the old id resolve to the same new one.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void  ConvertObjectId(object  item, ref FileConversions.IdMap  idMap)
		{
			SetObjectId(item, ConvertId(((ObjectBase)item).Id, ref idMap));
		}
		/// <summary>
		/// The checks run in this order: blank, already mapped, 22 characters, 36 characters,
		/// anything else. Example: a 36-character GUID string becomes its compact form, and that
		/// pair is recorded. A second call with the same string returns the recorded value without
		/// parsing again.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static string  ConvertId(object  id, ref FileConversions.IdMap  idMap)
		{
			// Null, empty or whitespace ids come back unchanged and are never recorded in the map.
			if (IsNullOrWhiteSpace(id))
			{
				return (string)id;
			}
			string existing;
			// Looking the id up first keeps each old id mapped to one new id. It also keeps the
			// Add calls below from throwing on a duplicate key.
			if (idMap.NewIdsByOldId.TryGetValue((string)id, out existing))
			{
				return existing;
			}
			int length = ((string)id).Length;
			// A 22-character id is returned as is and not added to the map.
			if (length == 22)
			{
				return (string)id;
			}
			if (length == 36)
			{
				// The Guid constructor throws FormatException if a 36-character string is not a
				// valid GUID.
				string converted = AppEnvironment.GuidEncoder.GuidToCompactString(new Guid((string)id));
				idMap.NewIdsByOldId.Add((string)id, converted);
				return converted;
			}
			// Any other length, for example a 10-character id, gets a brand-new id. Recording it
			// makes every later reference to that old id receive the same new value.
			string created = (string)CreateId();
			idMap.NewIdsByOldId.Add((string)id, created);
			return created;
		}
		/// <summary>
		/// Citations rejected by IsCitationToRenumber are dropped. The rest are added back in their
		/// original order after Index is reset to 0.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  RenumberCitations(object  citations)
		{
			// ToList is needed before Clear. A lazy Where would otherwise read from the list after
			// it had been emptied and keep nothing.
			List<Citation> kept = ((IEnumerable<Citation>)((CitationCollection)citations).Citations).Where(new Func<Citation, bool>(FileConversions.CitationFilters.Instance.IsCitationToRenumber)).ToList();
			((CitationCollection)citations).Citations.Clear();
			((CitationCollection)citations).Index = 0;
			// Re-adding goes through the collection's Add, not the raw list, and starts after
			// Index was set to 0.
			foreach (Citation citation in kept)
			{
				((CitationCollection)citations).Add(citation);
			}
		}
		/// <summary>
		/// Sets DateDescriptor to TextOnly and clears both times and both BC flags, but only in the
		/// two cases below. Otherwise the date is left untouched.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  NormalizeTextOnlyDate(object  date)
		{
			CustomDate customDate = (CustomDate)date;
			bool toTextOnly;
			// First case: the text-date flag is set, neither obsolete date is present, and
			// InterpretedText is not blank.
			if (customDate.ObsoleteIsTextDate && !customDate.ObsoleteStartDate.HasValue && !customDate.ObsoleteEndDate.HasValue && !IsNullOrWhiteSpace(customDate.InterpretedText))
			{
				toTextOnly = true;
			}
			else
			{
				// Second case: the text-date flag is clear, there is no obsolete start date, and
				// Text is not blank. The end date is not checked here.
				toTextOnly = !customDate.ObsoleteIsTextDate && !customDate.ObsoleteStartDate.HasValue && !string.IsNullOrWhiteSpace(customDate.Text);
			}
			if (!toTextOnly)
			{
				return;
			}
			customDate.DateDescriptor = DateDescriptor.TextOnly;
			customDate.StartTime = null;
			customDate.EndTime = null;
			SetObsoleteIsStartBC(date, false);
			SetObsoleteIsEndBC(date, false);
		}
		/// <summary>
		/// ApplyConversion01 through ApplyConversion19 each forward to one upgrade step. Their
		/// differing parameter orders are remapped in the call, and casts to DataCollection or
		/// IMyConverter throw InvalidCastException on another type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  ApplyConversion01(object  data, object  argument, double  version)
		{
			ApplyV13FactDate(data, argument, version);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  ApplyConversion02(object  data, object  argument, double  version)
		{
			ConvertFamilyNamesToNames(data, argument, version);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  ApplyConversion03(object  data, double  version)
		{
			ConvertBirthMarriedToNameType(data, version);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  ApplyConversion04(object  data, double  version, object  argument)
		{
			// Same target as ApplyConversion20, but here the version arrives as a double and the
			// string as an object.
			SetDataVersion((DataCollection)data, version, (string)argument);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  ApplyConversion05(object  data, double  version)
		{
			TowardV2_4(data, version);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  ApplyConversion06(object  data, double  version, object  argument)
		{
			TowardV2_5(data, version, argument);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  ApplyConversion07(object  data, double  version, object  argument)
		{
			ConvertLegacyPackagedFiles(data, version, argument);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  ApplyConversion08(object  data, double  version)
		{
			ChangeFrom5To5_1(data, version);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  ApplyConversion09(object  data, object  argument, double  version)
		{
			ChangeFrom5_1To6(data, argument, version);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  ApplyConversion10(object  data, object  argument, double  version)
		{
			ConvertDateAccuracy((DataCollection)data, version, argument);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  ApplyConversion11(object  data, object  argument, double  version)
		{
			ConvertUncertainDate((DataCollection)data, version, argument);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  ApplyConversion12(object  data, double  version)
		{
			ConvertFactLDSType((DataCollection)data, version);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  ApplyConversion13(object  data, double  version, object  first, object  second)
		{
			UpgradeToMissingPackageFileExtensions(data, version, first, second);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  ApplyConversion14(object  data, double  version)
		{
			UpConvertNullNames(data, version);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  ApplyConversion15(object  data, object  argument, double  version)
		{
			FactAgesConvert((DataCollection)data, (IMyConverter)argument, version);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  ApplyConversion16(object  data, object  argument, double  version)
		{
			MultimediaConvert((DataCollection)data, (IMyConverter)argument, version);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  ApplyConversion17(object  data, double  version)
		{
			DropParentAssociations(data, version);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  ApplyConversion18(object  data, object  argument, double  version)
		{
			// Runs in the FamilyTreeExport3 exporter, not in this class.
			global::FamilyTreeExport3.FamilyTreeExporter.RunNormalizeFamilyData(data, argument, version);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  ApplyConversion19(object  data, object  argument, double  version)
		{
			global::FamilyTreeExport3.FamilyTreeExporter.RunCollectSpouseFacts(data, argument, version);
		}
		/// <summary>
		/// From here on the helpers take object parameters and cast them. Passing the wrong type
		/// throws InvalidCastException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object  GetFileProperties(object  data)
		{
			return ((DataCollection)data).FileProperties;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  SetFileVersion(object  properties, object  value)
		{
			((FileProperties)properties).Version = (string)value;
		}
		/// <summary>The one instance of the conversions, once one is made.</summary>
		private static FileConversions bhgo;
		/// <summary>
		/// Returns true until the shared instance field has been assigned. Until then GetInstance
		/// returns null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool  HasNoInstance()
		{
			return bhgo == null;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static FileConversions  GetInstance()
		{
			return bhgo;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object  GetSpouseRelationshipFacts(object  relationship)
		{
			return ((SpouseRelationship)relationship).Facts;
		}
		/// <summary>
		/// Uses the non-generic IEnumerator, so any enumerator object implementing it can be
		/// advanced through this helper.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool  MoveNext(object  enumerator)
		{
			return ((System.Collections.IEnumerator)enumerator).MoveNext();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  DisposeObject(object  disposable)
		{
			((IDisposable)disposable).Dispose();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object  GetPersonFacts(object  person)
		{
			return ((Person)person).Facts;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool  IsPackagedFileResolved(object  file)
		{
			return ((PackagedFile)file).IsResolved;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object  GetPackagedFileName(object  file)
		{
			return ((PackagedFile)file).FileName;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object  GetFileNameWithoutExtension(object  path)
		{
			return System.IO.Path.GetFileNameWithoutExtension((string)path);
		}
		/// <summary>
		/// A null argument is accepted and reports true. A non-string argument throws on the cast.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool  IsNullOrWhiteSpace(object  text)
		{
			return string.IsNullOrWhiteSpace((string)text);
		}
		/// <summary>
		/// Used by ConvertId for ids whose length is neither 22 nor 36.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object  CreateId()
		{
			return AppEnvironment.GuidEncoder.NewGuidString();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static CalendarDescriptor  GetCalendarType(object  date)
		{
			return ((CustomDate)date).CalendarType;
		}
		/// <summary>
		/// Passes the descriptor to CalendarRegistry.GetCalendarSystem and returns the result as an
		/// object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object  ConvertCalendarType(CalendarDescriptor  calendar)
		{
			return global::App.Calendars.CalendarRegistry.GetCalendarSystem(calendar);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  SetSuspendPropertyChangedEvent(object  item, bool value)
		{
			((PropertyChangedBase)item).SuspendPropertyChangedEvent = value;
		}
		/// <summary>
		/// StartMonth is a plain int. After ConvertObsoleteDate with no start date it reads 0, not
		/// null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int  GetStartMonth(object  date)
		{
			return ((CustomDate)date).StartMonth;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  SetStartMonth(object  date, int value)
		{
			((CustomDate)date).StartMonth = value;
		}
		/// <summary>
		/// Like StartMonth, EndMonth is 0 when ConvertObsoleteDate found no end date.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int  GetEndMonth(object  date)
		{
			return ((CustomDate)date).EndMonth;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  SetEndMonth(object  date, int value)
		{
			((CustomDate)date).EndMonth = value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object  GetAuthorCollection(object  data)
		{
			return ((DataCollection)data).AuthorCollection;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object  GetAuthorObsoleteAncestralFileNumber(object  author)
		{
			return ((Author)author).ObsoleteAncestralFileNumber;
		}
		/// <summary>
		/// Returns an object. Callers such as RemoveSeparators cast it to string.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object  GetString(int  id)
		{
			return vf.cgl.bxef(id);
		}
		/// <summary>
		/// Unboxes the first argument as double. A boxed int or any other type throws
		/// InvalidCastException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  ApplyConversion20(object  data, object  first, object  second)
		{
			SetDataVersion((DataCollection)data, (double)first, (string)second);
		}
		/// <summary>
		/// These accessors read and write the obsolete author, person and spouse-relationship
		/// fields, casting each value to string when setting.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object  GetAuthorObsoleteRecordFileNumber(object  author)
		{
			return ((Author)author).ObsoleteRecordFileNumber;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  SetAuthorObsoleteRecordFileNumber(object  author, object  value)
		{
			((Author)author).ObsoleteRecordFileNumber = (string)value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  SetAuthorObsoleteLanguagePreference(object  author, object  value)
		{
			((Author)author).ObsoleteLanguagePreference = (string)value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object  GetPersonObsoleteRecordFileNumber(object  person)
		{
			return ((Person)person).ObsoleteRecordFileNumber;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  SetPersonObsoleteAncestralFileNumber(object  person, object  value)
		{
			((Person)person).ObsoleteAncestralFileNumber = (string)value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void  SetPersonObsoleteRecordFileNumber(object  person, object  value)
		{
			((Person)person).ObsoleteRecordFileNumber = (string)value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object  GetSpouseRelationshipObsoleteLdsFacts(object  relationship)
		{
			return ((SpouseRelationship)relationship).ObsoleteLDSFacts;
		}
	}
}
