/*
 * Writes ordinance statuses, roles, ages, places, contact details, privacy flags and dates as
 * level-numbered tag/value lines. Each helper writes its own line at the given level and any
 * detail lines at level + 1 or level + 2. Tags and fixed values come from text looked up by
 * numeric id. Every helper has some input for which it writes nothing (null, blank,
 * default(DateTime) or an unmatched enum value), so callers need not check first. Date output goes
 * through WriteDateValue, WriteDateOnly and WriteDateTime, which each repeat the default-date
 * check.
 */
using Telvozo.MyFamilyTree;
using Localization3;
using System;

namespace FamilyTreeExport2
{
	internal partial class GedcomWriter : IDisposable
	{
		/// <summary>
		/// Each listed status writes the same status tag at level with a status-specific value,
		/// then the date beneath it through WriteDateValue, which leaves out default(DateTime). The
		/// switch has no default branch, so a status value not listed writes nothing, not even the
		/// tag.
		/// </summary>
		private void WriteOrdinanceDate(int level, LDSDateStatus status, DateTime stat)
		{
			switch (status)
			{
				case LDSDateStatus.Bic:
					{
						WriteNamedValue(level, (string)LookupText(46624), (string)LookupText(44742), false, null);
						WriteDateValue(level + 1, stat);
					}
					break;

				case LDSDateStatus.Canceled:
					{
						WriteNamedValue(level, (string)LookupText(46624), (string)LookupText(44762), false, null);
						WriteDateValue(level + 1, stat);
					}
					break;

				case LDSDateStatus.Child:
					{
						WriteNamedValue(level, (string)LookupText(46624), (string)LookupText(40236), false, null);
						WriteDateValue(level + 1, stat);
					}
					break;

				case LDSDateStatus.Completed:
					{
						WriteNamedValue(level, (string)LookupText(46624), StringTable.cwao(44814), false, null);
						WriteDateValue(level + 1, stat);
					}
					break;

				case LDSDateStatus.Excluded:
					{
						WriteNamedValue(level, (string)LookupText(46624), StringTable.cwao(44836), false, null);
						WriteDateValue(level + 1, stat);
					}
					break;

				case LDSDateStatus.Dns:
					{
						WriteNamedValue(level, StringTable.cwao(46624), (string)LookupText(44856), false, null);
						WriteDateValue(level + 1, stat);
					}
					break;

				case LDSDateStatus.DnsCan:
					{
						WriteNamedValue(level, (string)LookupText(46624), (string)LookupText(54526), false, null);
						WriteDateValue(level + 1, stat);
					}
					break;

				case LDSDateStatus.Infant:
					{
						WriteNamedValue(level, (string)LookupText(46624), StringTable.cwao(40250), false, null);
						WriteDateValue(level + 1, stat);
					}
					break;

				case LDSDateStatus.Pre1970:
					{
						WriteNamedValue(level, StringTable.cwao(46624), (string)LookupText(54544), false, null);
						WriteDateValue(level + 1, stat);
					}
					break;

				case LDSDateStatus.Stillborn:
					{
						WriteNamedValue(level, (string)LookupText(46624), (string)LookupText(40214), false, null);
						WriteDateValue(level + 1, stat);
					}
					break;

				case LDSDateStatus.Submitted:
					{
						WriteNamedValue(level, (string)LookupText(46624), (string)LookupText(44934), false, null);
						WriteDateValue(level + 1, stat);
					}
					break;

				case LDSDateStatus.Uncleared:
					{
						WriteNamedValue(level, (string)LookupText(46624), (string)LookupText(44956), false, null);
						WriteDateValue(level + 1, stat);
					}
					break;
			}
		}
		/// <summary>
		/// Role.Blank writes nothing; every other role writes one role line, and the generic group
		/// adds one detail line.
		/// </summary>
		private void WriteRole(int level, Role role, string customRole)
		{
			switch (role)
			{
				case Role.Blank:
					break;

				case Role.Neighbor:
					{
						WriteNamedValue(level, (string)LookupText(54564), (string)LookupText(54632), false, null);
					}
					break;

				case Role.Officiator:
					{
						WriteNamedValue(level, (string)LookupText(54564), (string)LookupText(54666), false, null);
					}
					break;

				case Role.MultipleBirth:
					{
						WriteNamedValue(level, (string)LookupText(54564), StringTable.cwao(54646), false, null);
					}
					break;

				case Role.Clergy:
					{
						WriteNamedValue(level, (string)LookupText(54564), (string)LookupText(54690), false, null);
					}
					break;

				case Role.Witness:
					{
						WriteNamedValue(level, StringTable.cwao(54564), (string)LookupText(54604), false, null);
					}
					break;

				case Role.GodParent:
					{
						WriteNamedValue(level, (string)LookupText(54564), StringTable.cwao(54592), false, null);
					}
					break;

				case Role.Friend:
					{
						WriteNamedValue(level, (string)LookupText(54564), (string)LookupText(54616), false, null);
					}
					break;

				// These listed roles, plus any enum value not matched elsewhere, share this
				// branch: a generic role value, then a level + 1 line holding customRole for
				// Role.Custom, or else the enum name uppercased (Role.Bridesmaid gives
				// BRIDESMAID).
				case Role.Sponsor:
				case Role.Relative:
				case Role.Bestman:
				case Role.Bridesmaid:
				case Role.PageBoy:
				case Role.Son:
				case Role.Daughter:
				case Role.Custom:
				default:
					{
						WriteNamedValue(level, StringTable.cwao(54564), (string)LookupText(39032), false, null);
						WriteNamedValue(level + 1, (string)LookupText(53384), role == Role.Custom ? customRole : role.ToString().ToUpperInvariant(), false, null);
					}
					break;

				case Role.Child:
					{
						WriteNamedValue(level, (string)LookupText(54564), StringTable.cwao(44630), false, null);
					}
					break;

				case Role.Husband:
					{
						WriteNamedValue(level, StringTable.cwao(54564), (string)LookupText(43658), false, null);
					}
					break;

				case Role.Wife:
					{
						WriteNamedValue(level, StringTable.cwao(54564), (string)LookupText(43646), false, null);
					}
					break;

				case Role.SpousePartner:
					{
						WriteNamedValue(level, (string)LookupText(54564), (string)LookupText(44666), false, null);
					}
					break;

				case Role.Father:
					{
						WriteNamedValue(level, (string)LookupText(54564), (string)LookupText(44642), false, null);
					}
					break;

				case Role.Mother:
					{
						WriteNamedValue(level, (string)LookupText(54564), (string)LookupText(44654), false, null);
					}
					break;

				case Role.Parent:
					{
						WriteNamedValue(level, StringTable.cwao(54564), (string)LookupText(54576), false, null);
					}
					break;
			}
		}
		/// <summary>
		/// A null age writes nothing, and a kind other than TextOnly or Custom also falls through
		/// without output.
		/// </summary>
		private void WriteAgeAtEvent(AgeAtEvent age, int level)
		{
			if (age == null) return;

			switch (GetAgeKind(age))
			{
				// Free text is not parsed: a bare age line comes first, with the raw text as a
				// level + 1 value.
				case AgeAtEventKind.TextOnly:
					WriteIndentedLine(level, StringTable.cwao(46950));
					WriteNamedValue(level + 1, (string)LookupText(53384), age.Text, false, null);
					break;

				case AgeAtEventKind.Custom:
					{
						var text = String.Empty;

						var prefix = GetAgeAtEventPrefix(age);

						// The prefix stays empty unless the age is marked greater-than or
						// less-than, so plain ages pass an empty first format argument.
						if (prefix == AgeAtEventPrefix.GreaterThan)
							text = (string)LookupText(17478);
						else if (prefix == AgeAtEventPrefix.LessThan)
							text = (string)LookupText(17460);

						// Prefix, years, months, weeks and days fill a looked-up composite format
						// under the invariant culture, giving a single value; the format string
						// decides how the five arguments appear.
						WriteNamedValue(level, StringTable.cwao(46950), String.Format((IFormatProvider)GetInvariantCulture(), (string)LookupText(54706), new object[] {
							text,
							GetAgeYears(age),
							GetAgeMonths(age),
							GetAgeWeeks(age),
							GetAgeDays(age) }), false, null);
					}
					break;
			}
		}
		private void WritePlace(int level, Place place)
		{
			// A place with a null or whitespace description is skipped whole, including its
			// translations, coordinates, custom ids and notes.
			if (String.IsNullOrWhiteSpace((string)GetPlaceDescription(place))) return;

			WriteNamedValue(level, (string)LookupText(46430), (string)GetPlaceDescription(place), false, null);

			// The format line is written without a check, one level below the description.
			WriteNamedValue(level + 1, (string)LookupText(46658), place.Format, false, null);

			WriteNonEmptyText(level + 1, (string)GetPlaceLanguage(place));

			// Translations with a blank description or blank language are skipped. Each kept one
			// gets a level + 1 value, with its language below it at level + 2 through
			// WriteNonEmptyText.
			foreach (var translation in place.Translations)
			{
				if (String.IsNullOrWhiteSpace((string)GetPlaceTranslationDescription(translation)))
					continue;
				if (IsBlank(GetPlaceTranslationLanguage(translation)))
					continue;

				WriteNamedValue(level + 1, (string)LookupText(53514), (string)GetPlaceTranslationDescription(translation), false, null);
				WriteNonEmptyText(level + 2, translation.Language);
			}

			// Coordinates appear only when both latitude and longitude are present: a container
			// line at level + 1 with each coordinate at level + 2.
			if (!IsNullOrEmptyString(GetPlaceGedcomLatitude(place))
				&& !String.IsNullOrEmpty(place.GedcomLongitude))
			{
				WriteIndentedLine(level + 1, (string)LookupText(38810));
				WriteNamedValue(level + 2, StringTable.cwao(54756), (string)GetPlaceGedcomLatitude(place), false, null);
				WriteNamedValue(level + 2, (string)LookupText(54768), (string)GetPlaceGedcomLongitude(place), false, null);
			}

			// Custom ids and notes are written at the place's own level, not nested under the
			// description line.
			WriteCustomIds(level, null, place.CustomIds, false, true, false);

			WriteNoteCollection(level, place.Notes);
		}
		private void WriteContactInfo(int level, Address address)
		{
			// A null or empty address writes nothing, so no contact lines appear for it.
			if (address == null) return;

			if (IsAddressEmpty(address)) return;

			// Details go through WriteOptionalValue, unlike the WriteNamedValue calls used
			// elsewhere in these helpers.
			WriteOptionalValue(level, (string)LookupText(37490), (string)GetAddressDetails(address), false);

			// Phone, email, fax and website each go through WriteEachLine at the same level.
			// WriteEachLine takes the value before the tag, the reverse of WriteNamedValue's
			// order.
			WriteEachLine(address.Phone, (string)LookupText(37512), level);
			WriteEachLine((string)GetAddressEmail(address), (string)LookupText(37572), level);
			WriteEachLine((string)GetAddressFax(address), (string)LookupText(46210), level);
			WriteEachLine(address.Website, (string)LookupText(37502), level);
		}
		private void WritePrivacy(int level, Privacy privacy, string tag = null)
		{
			// A null tag falls back to a looked-up default, which lets callers reuse this method
			// under another tag.
			if (tag == null) tag = (string)LookupText(54780);

			// Two flags map to at most one line: private and read-only, private only, and
			// read-only only each get their own value. When neither flag is set, nothing is
			// written.
			if (IsPrivacyPrivate(privacy))
			{
				if (IsPrivacyReadOnly(privacy))
					WriteNamedValue(level, tag, StringTable.cwao(54792), false, null);
				else
					WriteNamedValue(level, tag, (string)LookupText(44092), false, null);
			}
			else if (IsPrivacyReadOnly(privacy))
			{
				WriteNamedValue(level, tag, (string)LookupText(44138), false, null);
			}
		}
		private void WriteCustomDate(int level, CustomDate date, string tag = null)
		{
			// The method uses the first form that has data: a resolved value, else free text, else
			// only a start time. With none of these it writes nothing.
			var value = (string)ResolveDqValue(date);
			var alternate = (string)ResolveDqAlternate(date);
			var text = (string)ResolveGzValue(date);

			if (!IsBlank(value))
			{
				WriteNamedValue(level, tag ?? (string)LookupText(46232), value, false, null);

				// Interpreted dates add the original interpreted text as a level + 1 value.
				if (GetCustomDateDescriptor(date) == DateDescriptor.Interpreted)
					WriteNamedValue(level + 1, (string)LookupText(53384), date.InterpretedText, false, null);

				// GetValueOrDefault yields default(DateTime) for a null StartTime, and
				// WriteDateTime skips that, so no time line appears.
				WriteDateTime(level + 1, date.StartTime.GetValueOrDefault());
			}
			else if (!String.IsNullOrWhiteSpace(text))
			{
				// Text form: a bare tag line, then the alternate value, the time and the text
				// under its own tag, all at level + 1.
				WriteIndentedLine(level, tag ?? (string)LookupText(46232));
				WriteNamedValue(level + 1, (string)LookupText(53384), alternate, false, null);
				WriteDateTime(level + 1, date.StartTime.GetValueOrDefault());
				WriteNamedValue(level + 1, (string)LookupText(54826), text, false, null);
			}
			else if (date.StartTime.HasValue)
			{
				WriteIndentedLine(level, tag ?? (string)LookupText(46232));
				WriteDateTime(level + 1, date.StartTime.GetValueOrDefault());
			}
		}
		private void WriteDateValue(int level, DateTime time)
		{
			// The date goes at level and the time goes under it at level + 1, and both are skipped
			// for default(DateTime).
			if (AreDateTimesEqual(time, default(DateTime))) return;

			WriteDateOnly(level, time);
			WriteDateTime(level + 1, time);
		}
		private void WriteDateOnly(int level, DateTime time)
		{
			if (AreDateTimesEqual(time, default(DateTime))) return;

			// The date is formatted with a looked-up pattern under the invariant format provider
			// and then uppercased, so the output does not depend on the current culture.
			var value = time.ToString(StringTable.cwao(54854), (IFormatProvider)InvariantFormat).ToUpperInvariant();

			WriteNamedValue(level, (string)LookupText(46232), value, false, null);
		}
		private void WriteDateTime(int level, DateTime time)
		{
			if (AreDateTimesEqual(time, default(DateTime))) return;

			var value = (string)ToUpperInvariantText(time.ToString(StringTable.cwao(54878), (IFormatProvider)GetInvariantCulture()));

			// Only UTC values get the extra suffix; Local and Unspecified times are written
			// without it.
			if (time.Kind == DateTimeKind.Utc)
			{
				value = (string)ConcatenateStrings(value, LookupText(54906));
			}

			WriteNamedValue(level, (string)LookupText(47150), value, false, null);
		}
		private void WriteDateWithNotes(int level, DateTime anniversary, NoteCollection notes)
		{
			// With a default date the whole block is skipped, including notes that would otherwise
			// go at level + 1.
			if (anniversary == default(DateTime)) return;

			WriteIndentedLine(level, (string)LookupText(54912));
			WriteDateValue(level + 1, anniversary);
			WriteNoteCollection(level + 1, notes);
		}
		private void WriteDateIfPresent(int level, DateTime anniversary)
		{
			// This is the same pattern as WriteDateWithNotes but with a different container tag
			// and no notes.
			if (anniversary == default(DateTime)) return;

			WriteIndentedLine(level, (string)LookupText(54924));
			WriteDateValue(level + 1, anniversary);
		}
		private void WriteNonEmptyText(int level, string value)
		{
			// A value that IsClValid rejects writes nothing.
			if (!IsClValid(value)) return;

			WriteNamedValue(level, (string)LookupText(46280), value, false, null);
		}
	}
}
