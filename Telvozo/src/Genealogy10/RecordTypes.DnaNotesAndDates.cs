/*
 * Converts stored record fields into family-tree objects: DNA test results, parent-child relation
 * kinds, places with coordinates and notes, coded names, and packed date strings. The methods read
 * from shared lookup dictionaries keyed by integer id or by name (ChildrenById,
 * PersonCategoriesById, PlacesById, CodesById, DnaTestsByName), which must be filled before these
 * helpers run. Missing lookups give empty results (an empty string, a blank Place, Natural)
 * instead of throwing. ImportDnaData is the only method here that attaches its results to a
 * person; the rest return values for the caller to attach.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using App.Values;
using Telvozo.MyFamilyTree;

namespace Genealogy10
{
    internal partial class RecordTypes
	{
		/// <summary>
		/// Adds one DNA entry to person a for each '~'-separated record in b whose test name is
		/// known. Each record is a '^'-separated list of key/value pairs, and its test kind (Y, mt
		/// or autosomal) decides how the '|'-separated markers are parsed.
		/// </summary>
		private static void ImportDnaData(object a, object b)
		{
			if (IsBlankString((string)b))
			{
				return;
			}
			string[] lines = SplitValueText((string)b, new char[] { '~' });
			for (int index = 0; index < lines.Length; index++)
			{
				IEnumerable<string[]> pairs = lines[index].Split(new char[] { '^' }, StringSplitOptions.RemoveEmptyEntries).Select(DelegateCache.FuncParsers.SplitLineAt);
				// ToDictionary throws on a repeated key, so a record that holds the same field
				// twice stops the whole import.
				Dictionary<string, string> fields = pairs.ToDictionary(DelegateCache.FuncParsers.FirstPartOf, DelegateCache.FuncParsers.SecondPartOf);
				DNATest test;
				// The indexer throws KeyNotFoundException if a record has no test-name field at
				// all. A name that is present but not in DnaTestsByName only skips that record.
				if (!DnaTestsByName.TryGetValue(fields[(string)GetResourceString(105922)], out test))
				{
					continue;
				}
				DnaRecordBuilder builder = new DnaRecordBuilder();
				string haplogroup;
				string noteText;
				string suffix;
				string markers;
				fields.TryGetValue((string)GetResourceString(105930), out haplogroup);
				// The test-name value is also kept on the builder, because the autosomal branch
				// below reads it to choose between SNP and STR markers.
				fields.TryGetValue((string)GetResourceString(105922), out builder.Prefix2);
				fields.TryGetValue((string)GetResourceString(50190), out noteText);
				fields.TryGetValue((string)GetResourceString(105942), out suffix);
				fields.TryGetValue(Localization3.StringTable.cwao(105954), out markers);
				if (test is YDNA)
				{
					YDNA ydna = new YDNA();
					SetYdnaHaplogroup(ydna, haplogroup);
					SetDnaTestName(ydna, GetDnaTestName(test));
					object ydnaNotes = GetDnaNotes(ydna);
					Note ydnaNote = new Note();
					SetFlatNoteText(ydnaNote, noteText);
					AddNoteToCollection((Telvozo.MyFamilyTree.NoteCollection)ydnaNotes, ydnaNote);
					// The description joins the test name, a fixed localized separator and the
					// record's suffix field.
					SetDnaDescription(ydna, ConcatThreeStrings(GetDnaTestName(test), GetResourceString(19724), suffix));
					IEnumerable<YDNASTR> ydnaStrs = null;
					if (markers != null)
					{
						ydnaStrs = markers.Split(new char[] { '|' }).Select(DelegateCache.FuncParsers.SplitMarker).Select(builder.BuildYDnaStr);
					}
					CollectionUtilities.CollectionExtensions.AddRange(ydna.STRs, ydnaStrs);
					GetPersonBiology((Telvozo.MyFamilyTree.Person)a).YDNA.Add(ydna);
				}
				if (test is MtDNA)
				{
					MtDNA mtdna = new MtDNA();
					mtdna.Haplogroup = haplogroup;
					mtdna.Name = GetDnaTestName(test);
					object mtdnaNotes = GetDnaNotes(mtdna);
					Note mtdnaNote = new Note();
					SetFlatNoteText(mtdnaNote, noteText);
					AddNoteToCollection((Telvozo.MyFamilyTree.NoteCollection)mtdnaNotes, mtdnaNote);
					// Unlike the Y branch, this one reads the test's Name property directly
					// instead of going through GetDnaTestName.
					mtdna.Description = ConcatThreeStrings(test.Name, GetResourceString(19724), suffix);
					IEnumerable<MtDNASNP> mtdnaSnps = null;
					if (markers != null)
					{
						// Unlike Y markers, each mt marker may yield several SNPs, which is why
						// SelectMany is used.
						mtdnaSnps = SplitIdentifierText(markers, new char[] { '|' }).SelectMany(DelegateCache.FuncParsers.SnpsFromMarker);
					}
					CollectionUtilities.CollectionExtensions.AddRange(mtdna.SNPs, mtdnaSnps);
					GetPersonBiology((Telvozo.MyFamilyTree.Person)a).MtDNA.Add(mtdna);
				}
				if (test is AtDNA)
				{
					AtDNA atdna = new AtDNA();
					atdna.Name = GetDnaTestName(test);
					NoteCollection atdnaNotes = atdna.Notes;
					Note atdnaNote = new Note();
					SetFlatNoteText(atdnaNote, noteText);
					AddNoteToCollection(atdnaNotes, atdnaNote);
					SetDnaDescription(atdna, ConcatThreeStrings(test.Name, GetResourceString(19724), suffix));
					string kind = builder.Prefix2;
					// Either of two test-name values makes the markers SNP pairs. Any other value,
					// including a missing one, treats them as STR values.
					if (AreStringsEqual(kind, GetResourceString(105972)) || AreStringsEqual(kind, GetResourceString(105988)))
					{
						IEnumerable<AtDNASNP> atdnaSnps = null;
						if (markers != null)
						{
							atdnaSnps = SplitIdentifierText(markers, new char[] { '|' }).Select(DelegateCache.FuncParsers.SplitMarkerPairs).Select(builder.BuildAtDnaSnp);
						}
						CollectionUtilities.CollectionExtensions.AddRange(atdna.SNPs, atdnaSnps);
					}
					else
					{
						IEnumerable<AtDNASTR> atdnaStrs = null;
						if (markers != null)
						{
							atdnaStrs = SplitIdentifierText(markers, new char[] { '|' }).Select(DelegateCache.FuncParsers.SplitMarkerValues).Select(builder.BuildAtDnaStr);
						}
						CollectionUtilities.CollectionExtensions.AddRange(atdna.STRs, atdnaStrs);
					}
					GetPersonBiology((Telvozo.MyFamilyTree.Person)a).AtDNA.Add(atdna);
				}
			}
		}
		/// <summary>
		/// Despite its name, this returns the ChildStatus of the child record with id a, or an
		/// empty string when no such record exists.
		/// </summary>
		private static string GetNoteText(int a)
		{
			ChildRecord b;
			if (!ChildrenById.TryGetValue(a, out b))
			{
				return string.Empty;
			}
			return b.ChildStatus;
		}
		/// <summary>
		/// Maps a person-category relation to a modifier plus an optional custom label. Comparisons
		/// are exact and case-sensitive. A missing record or a whitespace-only relation counts as
		/// Natural. Two known labels become Custom with that label, and any other unmatched text
		/// becomes Custom with the raw relation.
		/// </summary>
		private static (ParentChildModifier, string) GetParentChildModifier(int a)
		{
			PersonCategoryRecord b;
			if (!PersonCategoriesById.TryGetValue(a, out b) || string.IsNullOrWhiteSpace(b.Relation))
			{
				return new ValueTuple<ParentChildModifier, string>(ParentChildModifier.Natural, null);
			}
			string c = b.Relation;
			if (c == Localization3.StringTable.cwao(85892))
			{
				return new ValueTuple<ParentChildModifier, string>(ParentChildModifier.Adopted, null);
			}
			if (c == Localization3.StringTable.cwao(85868))
			{
				return new ValueTuple<ParentChildModifier, string>(ParentChildModifier.Natural, null);
			}
			if (c == Localization3.StringTable.cwao(96920))
			{
				return new ValueTuple<ParentChildModifier, string>(ParentChildModifier.Foster, null);
			}
			if (c == Localization3.StringTable.cwao(106004))
			{
				return new ValueTuple<ParentChildModifier, string>(ParentChildModifier.Guardian, null);
			}
			if (c == Localization3.StringTable.cwao(106022))
			{
				return new ValueTuple<ParentChildModifier, string>(ParentChildModifier.Sealing, null);
			}
			if (c == Localization3.StringTable.cwao(106042))
			{
				return new ValueTuple<ParentChildModifier, string>(ParentChildModifier.Custom, Localization3.StringTable.cwao(106042));
			}
			if (c == Localization3.StringTable.cwao(106066))
			{
				return new ValueTuple<ParentChildModifier, string>(ParentChildModifier.Custom, Localization3.StringTable.cwao(106066));
			}
			return new ValueTuple<ParentChildModifier, string>(ParentChildModifier.Custom, b.Relation);
		}
		/// <summary>
		/// Returns true if place a has a description, latitude, longitude or any non-blank note.
		/// Otherwise it returns true only if some extra part is non-blank. A null place relies on
		/// the parts alone, and with no parts it returns false.
		/// </summary>
		private static bool HasMatchingNote(object a, params string[] parts)
		{
			if (a != null)
			{
				if (!IsBlankString(GetPlaceDescription((Telvozo.MyFamilyTree.Place)a)) || !IsBlankString((string)GetPlaceLatitude((Telvozo.MyFamilyTree.Place)a)) || !IsBlankString(((Place)a).Longitude))
				{
					return true;
				}
				if (((NoteCollection)GetPlaceNotes((Telvozo.MyFamilyTree.Place)a)).Notes.Any(DelegateCache.FuncParsers.IsNotBlankNote))
				{
					return true;
				}
			}
			return parts.Any(DelegateCache.FuncParsers.IsNotBlankText);
		}
		/// <summary>
		/// Builds a Place from the stored record with id a. If the record is missing or its
		/// location is blank, it returns an empty Place rather than null.
		/// </summary>
		private static Place BuildPlace(int a)
		{
			PlaceRecord b;
			if (!PlacesById.TryGetValue(a, out b) || IsBlankString((string)GetPlaceLocation(b)))
			{
				return new Place();
			}
			Place l = new Place();
			SetPlaceDescription(l, (string)GetPlaceLocation(b));
			// Coordinates are stored as integers in ten-thousandths of a degree. For example,
			// 515074 becomes "51.5074". Invariant culture keeps '.' as the decimal separator
			// whatever the machine's locale.
			l.Latitude = (GetLatitude(b) * 0.0001).ToString(GetInvariantCulture());
			SetPlaceLongitude(l, (GetLongitude(b) * 0.0001).ToString(GetInvariantCulture()));
			NoteCollection o = l.Notes;
			TextValue h = GetPlaceNoteText(b);
			// The note is added even when the stored note text is blank, unlike AddNotes, which
			// skips blank text.
			AddNoteToCollection(o, (Telvozo.MyFamilyTree.Note)LoadPlaceEntry(h.Value));
			return l;
		}
		private static string GetDescription(int a)
		{
			Address3 b;
			if (CodesById.TryGetValue(a, out b) && !IsBlankString((string)GetTemplateText(b)))
			{
				return (string)GetTemplateText(b);
			}
			return string.Empty;
		}
		/// <summary>
		/// Only the listed codes have names, and any other code returns an empty string.
		/// </summary>
		private static string MapCodeToName(int a)
		{
			switch (a)
			{
				case 104:
					return (string)GetResourceString(44742);
				case 112:
					return (string)GetResourceString(79038);
				case 120:
					return Localization3.StringTable.cwao(9492);
				case 128:
					return (string)GetResourceString(79060);
				case 136:
					return Localization3.StringTable.cwao(79078);
				case 168:
					return Localization3.StringTable.cwao(44856);
				case 176:
					return (string)GetResourceString(44866);
				case 184:
					return (string)GetResourceString(79100);
				case 200:
					return Localization3.StringTable.cwao(79116);
				case 208:
					return (string)GetResourceString(79134);
				case 216:
					return (string)GetResourceString(79178);
				case 232:
					return Localization3.StringTable.cwao(79156);
				default:
					return string.Empty;
			}
		}
		/// <summary>
		/// Parses a packed date string. Position 0 holds a qualifier, position 1 an era flag,
		/// positions 2-9 the start date and positions 10-17 the end date, each date as DDMMYYYY.
		/// Text stored under id b takes priority and is returned as a text-only date.
		/// </summary>
		private static CustomDate ParseCustomDate(object a, byte b = 0)
		{
			string stored = (string)LoadStoreById(b);
			if (!IsNullOrEmptyString(stored))
			{
				return new CustomDate { Text = stored, DateDescriptor = DateDescriptor.TextOnly };
			}
			CustomDate c = new CustomDate();
			if (IsBlankString((string)a))
			{
				return c;
			}
			// A string that is not blank but has no date positions, such as "0", gets only its
			// descriptor and keeps default dates.
			int length = GetStringLength((string)a);
			char kind = GetCharAt((string)a, 0);
			switch (kind)
			{
				case '1':
				case '2':
					SetDateDescriptor(c, DateDescriptor.About);
					break;
				case '3':
					SetDateDescriptor(c, DateDescriptor.Before);
					break;
				case '4':
					SetDateDescriptor(c, DateDescriptor.After);
					break;
				case '5':
					c.DateDescriptor = DateDescriptor.Range;
					break;
				case ':':
					// The form ':' + 17 digits + '\' + text is an interpreted date. The digits
					// occupy the normal era and date positions, so the break lets them be parsed
					// below, with the text after position 18 as the interpretation. Any other ':'
					// string is plain text and returns at once.
					if (length >= 19 && ((string)a).Skip(1).Take(17).All(char.IsDigit) && GetCharAt((string)a, 18) == '\\')
					{
						SetDateDescriptor(c, DateDescriptor.Interpreted);
						SetInterpretedText(c, ((string)a).Substring(19, length - 19));
						break;
					}
					SetDateDescriptor(c, DateDescriptor.TextOnly);
					SetDateText(c, GetSubstring((string)a, 1, length - 1));
					return c;
				case 'h':
					SetDateDescriptor(c, DateDescriptor.Calculated);
					break;
				default:
					SetDateDescriptor(c, DateDescriptor.Exact);
					break;
			}
			// An era flag of '1' sets both eras to 0.
			if (length >= 2 && GetCharAt((string)a, 1) == '1')
			{
				c.StartEra = 0;
				SetEndEra(c, 0);
			}
			if (length >= 10)
			{
				string start = GetSubstring((string)a, 2, 8);
				// A date block equal to the stored placeholder string means no date, so its fields
				// are left unset. For example, "0015031850" gives an Exact date with day 15, month
				// 3 and year 1850.
				if (AreStringsDifferent(start, GetResourceString(106088)))
				{
					c.StartDay = ParseInt(start.Substring(0, 2), GetInvariantCulture());
					SetStartMonth(c, ParseInt(GetSubstring(start, 2, 2), GetInvariantCulture()));
					c.StartYear = int.Parse(GetSubstring(start, 4, 4), GetInvariantCulture());
				}
			}
			if (((string)a).Length < 18)
			{
				return c;
			}
			string end = GetSubstring((string)a, 10, 8);
			if (!AreStringsDifferent(end, GetResourceString(106088)))
			{
				return c;
			}
			c.EndDay = ParseInt(end.Substring(0, 2), CultureInfo.InvariantCulture);
			SetEndMonth(c, ParseInt(end.Substring(2, 2), GetInvariantCulture()));
			c.EndYear = ParseInt(GetSubstring(end, 4, 4), GetInvariantCulture());
			// Having an end date turns any non-Range date into a Span. For example, a '3' (Before)
			// date that has an end date becomes a Span.
			if (GetDateDescriptor(c) != DateDescriptor.Range)
			{
				SetDateDescriptor(c, DateDescriptor.Span);
			}
			return c;
		}
		/// <summary>
		/// Target a must implement INote, and the cast throws otherwise. Blank text adds nothing.
		/// </summary>
		private static void AddNotes(object a, TextValue b)
		{
			if (IsBlankString(b.Value))
			{
				return;
			}
			((INote)a).Notes.Add((Note)LoadPlaceEntry(b.Value));
		}
	}
}
