/*
 * Writes facts, places, addresses, privacy flags, dates, timestamps and ordinance statuses as
 * level-numbered entries, with each helper placing child entries at level + 1 or level + 2 below
 * the level it is given. WriteFact and WriteFactDetails first filter a fact, then call the smaller
 * helpers in a fixed order, so the helpers' output follows that order. The field cjun gates output
 * that is otherwise dropped: privacy flags, and the fallback form of a date that FormatCustomDate
 * marks as unparsed. Every WriteWrappedBlock call passes its own maximum length for the value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telvozo.MyFamilyTree;

namespace FamilyTreeExport4 {
    partial class GedcomWriter : IDisposable {
        /// <summary>
        /// The evaluator carries the fact and this writer so that its HasMatchingDetails and
        /// IsFamilyMatch methods can be used as checks and as a LINQ predicate.
        /// </summary>
        void WriteFact(int level, Fact fact) {
            FactStatusEvaluator evaluator = new FactStatusEvaluator();
            evaluator.Fact = fact;
            evaluator.Owner = this;
            // A fact marked as not having happened, rejected by IsValidEntry, or without matching
            // details is skipped whole, so no partial entry appears.
            if (GetFactDidNotHappen(evaluator.Fact) || !IsValidEntry(evaluator.Fact) || !evaluator.HasMatchingDetails()) {
                return;
            }
            string tag = (string) GetFactTag(evaluator.Fact);
            // Five known tags are written unchanged. Any other tag must map to a fact type through
            // FactValidator and is then written as its first four characters, with the type as a
            // child value of up to 90 characters.
            if (tag == (string) GetResource(43582)
                || tag == (string) GetResource(57978)
                || AreStringsEqual(tag, Localization3.StringTable.GetString(57816))
                || AreStringsEqual(tag, GetResource(57828))
                || AreStringsEqual(tag, GetResource(57840))) {
                WriteEntry(level, (string) GetFactTag(evaluator.Fact));
            } else {
                // A null tag reaches this branch only when none of the five comparisons matched,
                // and it ends the fact with no output.
                if (tag == null) {
                    return;
                }
                string factType;
                // The lookup uses the fact's Tag and whether it is a family fact; if it fails,
                // nothing at all is written for this fact.
                if (!DistanceCalculators.FactValidator.TryGetFactType(evaluator.Fact.Tag, GetFactIsFamily(evaluator.Fact), out factType)) {
                    return;
                }
                // Substring(0, 4) needs a tag of at least four characters, otherwise it throws
                // ArgumentOutOfRangeException.
                WriteEntry(level, ((string) GetFactTag(evaluator.Fact)).Substring(0, 4));
                WriteWrappedBlock(level + 1, (string) GetResource(46938), factType, 90, false);
            }
            // Children follow in this order: date, place (up to 120 characters), temple, ordinance
            // status, an optional family reference, notes, then citations.
            WriteDate(level + 1, (CustomDate) GetFactDate(evaluator.Fact));
            WriteWrappedBlock(level + 1, (string) GetResource(46430), (string) GetPlaceDescription(GetFactPlaceDetails(evaluator.Fact)), 120, false);
            WriteTemple(level + 1, evaluator.Fact.Temple);
            WriteLdsOrdinance(level + 1, GetFactDateStatus(evaluator.Fact), evaluator.Fact.StatusDate);
            // Only for the first of the five known tags, the first family in familyIndex's
            // enumeration order that IsFamilyMatch accepts is referenced by Id. When none matches,
            // family is null and a null Id is passed on.
            if ((string) GetFactTag(evaluator.Fact) == (string) GetResource(43582)) {
                FamilyLink family = Enumerable.FirstOrDefault((IEnumerable<FamilyLink>) ((Dictionary<string, FamilyLink>) familyIndex).Values, new Func<FamilyLink, bool>(evaluator.IsFamilyMatch));
                WriteFormatted(level + 1, (string) GetResource(46020), family?.Id);
            }
            WriteNoteCollection(level + 1, (NoteCollection) GetFactNotes(evaluator.Fact));
            WriteCitations(level + 1, (CitationCollection) GetFactCitations(evaluator.Fact));
        }

        /// <summary>
        /// Uses the same filter as WriteFact, but requires NeedsSourceReview instead of matching
        /// details. It writes the tag's first four characters, then a fixed flag value, then the
        /// date period with phrases allowed, then notes and citations.
        /// </summary>
        void WriteFactDetails(int level, Fact fact) {
            FactSourceCheck check = new FactSourceCheck();
            check.Fact = fact;
            check.Writer = this;
            if (GetFactDidNotHappen(check.Fact) || !IsValidEntry(check.Fact) || !check.NeedsSourceReview()) {
                return;
            }
            WriteEntry(level, (string) SubstringOf(check.Fact.Tag, 0, 4));
            WriteWrappedBlock(level + 1, (string) GetResource(102314), (string) GetResource(38596), 255, false);
            WriteCustomDatePeriod(level + 1, check.Fact.FactDatePeriod, true);
            WriteNoteCollection(level + 1, (NoteCollection) GetFactNotes(check.Fact));
            WriteCitations(level + 1, (CitationCollection) GetFactCitations(check.Fact));
        }

        /// <summary>
        /// Only a custom age is written. A null age, a calibrated age or any other kind writes
        /// nothing.
        /// </summary>
        void WriteAgeAtEvent(int level, AgeAtEvent age) {
            if (age == null) {
                return;
            }
            AgeAtEventKind kind = GetAgeAtEventKind(age);
            if (kind == AgeAtEventKind.Calibrated) {
                return;
            }
            if (kind != AgeAtEventKind.Custom) {
                return;
            }
            // The prefix stays empty unless the age is marked GreaterThan or LessThan.
            string prefix = string.Empty;
            AgeAtEventPrefix agePrefix = GetAgeAtEventPrefix(age);
            if (agePrefix == AgeAtEventPrefix.GreaterThan) {
                prefix = (string) GetResource(17478);
            } else if (agePrefix == AgeAtEventPrefix.LessThan) {
                prefix = (string) GetResource(17460);
            }
            // Weeks are folded into days before formatting. For example, 2 weeks and 3 days gives
            // 3 + 2 * 7 = 17 days, which is passed with the prefix, years and months.
            WriteWrappedBlock(level, Localization3.StringTable.GetString(46950), (string) FormatText(GetInvariantCulture(), GetResource(276088), new object[] { prefix, GetAgeAtEventYears(age), age.Months, GetAgeAtEventDays(age) + GetAgeAtEventWeeks(age) * 7 }), 255, false);
        }

        /// <summary>
        /// The temple text is resolved through ResolveLookup and written with a five-character
        /// limit.
        /// </summary>
        void WriteTemple(int level, string temple) {
            string code = (string) ResolveLookup(temple);
            WriteWrappedBlock(level, (string) GetResource(54514), code, 5, false);
        }

        /// <summary>
        /// The description goes at this level and the format at level + 1. A coordinate entry with
        /// its latitude and longitude children appears only when both values are non-empty.
        /// </summary>
        void WritePlace(int level, Place place) {
            WriteWrappedBlock(level, (string) GetResource(46430), (string) GetPlaceDescription(place), 120, false);
            WriteWrappedBlock(level + 1, (string) GetResource(46658), (string) GetPlaceFormat2(place), 120, false);
            if (!IsEmptyText(place.GedcomLatitude) && !IsEmptyText(GetPlaceGedcomLongitude(place))) {
                WriteEntry(level + 1, (string) GetResource(38810));
                WriteWrappedBlock(level + 2, (string) GetResource(54756), (string) GetPlaceGedcomLatitude(place), 255, false);
                WriteWrappedBlock(level + 2, (string) GetResource(54768), (string) GetPlaceGedcomLongitude(place), 255, false);
            }
            // Four custom tags are recognised and all others are ignored. Two are written at level
            // + 1 with a 120 limit. The other two are written at level + 2 with a 30 limit, so
            // they nest under whichever level + 1 entry precedes them in place.CustomTags order.
            IEnumerator<CustomTag> tags = place.CustomTags.GetEnumerator();
            try {
                while (MoveNextItem(tags)) {
                    CustomTag customTag = tags.Current;
                    string tag = customTag.Tag;
                    if (tag == (string) GetResource(43966)) {
                        WriteWrappedBlock(level + 1, (string) GetResource(102658), (string) GetCustomTagData(customTag), 120, true);
                    } else if (AreStringsEqual(tag, GetResource(43988))) {
                        WriteWrappedBlock(level + 2, (string) GetResource(46938), (string) GetCustomTagData(customTag), 30, true);
                    } else if (tag == Localization3.StringTable.GetString(44020)) {
                        WriteWrappedBlock(level + 1, (string) GetResource(102670), (string) GetCustomTagData(customTag), 120, true);
                    } else if (AreStringsEqual(tag, Localization3.StringTable.GetString(44042))) {
                        WriteWrappedBlock(level + 2, (string) GetResource(46938), customTag.Data, 30, true);
                    }
                }
            } finally {
                if (tags != null) {
                    DisposeObject(tags);
                }
            }
            // Place notes come after all custom tags, at level + 1.
            WriteNoteCollection(level + 1, (NoteCollection) GetPlaceNotes(place));
        }

        void WriteAddress(int level, Address address) {
            // A null or empty address writes nothing, not even the details entry.
            if (address == null || GetAddressIsEmpty(address)) {
                return;
            }
            // Details are wrapped at 60 characters. Phone, email, fax and website then follow at
            // the same level, with limits of 90, 120, 90 and 120.
            WriteWrapped(level, Localization3.StringTable.GetString(37490), (string) GetAddressDetails(address), 60, true);
            WriteMultiline((string) GetAddressPhone(address), (string) GetResource(37512), 90, level);
            WriteMultiline((string) GetAddressEmail(address), (string) GetResource(37572), 120, level);
            WriteMultiline((string) GetAddressFax(address), (string) GetResource(46210), 90, level);
            WriteMultiline((string) GetAddressWebsite(address), (string) GetResource(37502), 120, level);
        }

        void WritePrivacy(int level, Privacy privacy) {
            // When cjun is false, privacy is never read. When it is true, privacy must not be
            // null, because its properties are read directly.
            if (!cjun) {
                return;
            }
            // Private and read-only are independent, so either flag, both or neither may be
            // written, each with the same fixed value.
            if (GetPrivacyIsPrivate(privacy)) {
                WriteWrappedBlock(level, (string) GetResource(98052), (string) GetResource(38596), 255, false);
            }
            if (privacy.IsReadOnly) {
                WriteWrappedBlock(level, (string) GetResource(98072), (string) GetResource(38596), 255, false);
            }
        }

        /// <summary>
        /// Parsed text is written with a 35-character limit. When allowPhrase is false, text
        /// starting with '(' is treated like unparsed text. The fallback writes ConvertObject(date)
        /// under another tag only when cjun is set; otherwise nothing is written.
        /// </summary>
        void WriteCustomDatePeriod(int level, CustomDate date, bool allowPhrase = true) {
            bool isUnparsed;
            string text = FamilyTreeDates.DateFormatter.FormatCustomDate(date, out isUnparsed);
            if (!isUnparsed && (allowPhrase || !StringExtensions.StringHelpers.StartsWithChar(text, '('))) {
                WriteWrappedBlock(level, (string) GetResource(46232), text, 35, false);
            } else if (cjun) {
                WriteWrappedBlock(level, (string) GetResource(102258), (string) ConvertObject(date), 255, false);
            }
        }

        void WriteDate(int level, CustomDate date) {
            // Only dates whose start calendar is Gregorian are written; other calendars produce no
            // entry and no fallback. Unlike WriteCustomDatePeriod, text starting with '(' is
            // accepted here.
            if ((int) GetCustomDateStartCalendar(date) != (int) CalendarDescriptor.GregorianCalendar) {
                return;
            }
            bool isUnparsed;
            string text = FamilyTreeDates.DateFormatter.FormatCustomDate(date, out isUnparsed);
            if (!isUnparsed) {
                WriteWrappedBlock(level, (string) GetResource(46232), text, 35, false);
            } else if (cjun) {
                WriteWrappedBlock(level, (string) GetResource(102258), (string) ConvertObject(date), 255, false);
            }
        }

        void WriteTimestamp(int level, DateTime timestamp, bool includeTime = true) {
            // default(DateTime) stands for no value, and nothing is written for it.
            if (timestamp == default(DateTime)) {
                return;
            }
            // The date part uses the writer's culture field and the time part uses the invariant
            // culture, and both are upper-cased. The time is written as a child only when
            // includeTime is true.
            string dateText = (string) ToUpperInvariantText(timestamp.ToString(Localization3.StringTable.GetString(54854), (IFormatProvider) culture));
            string timeText = (string) ToUpperInvariantText(timestamp.ToString((string) GetResource(54878), (IFormatProvider) GetInvariantCulture()));
            WriteWrappedBlock(level, (string) GetResource(46232), dateText, 255, false);
            if (!includeTime) {
                return;
            }
            WriteWrappedBlock(level + 1, (string) GetResource(47150), timeText, 255, false);
        }

        void WriteChangeDate(int level, DateTime changed, NoteCollection notes) {
            // An unset change date also suppresses the notes, because they are written only as
            // children of the change entry.
            if (DateTimesEqual(changed, default(DateTime))) {
                return;
            }
            WriteEntry(level, Localization3.StringTable.GetString(54912));
            WriteTimestamp(level + 1, changed, true);
            WriteNoteCollection(level + 1, notes);
        }

        void WriteLdsOrdinance(int level, LDSDateStatus status, DateTime statusDate) {
            // Each recognised status maps to a fixed value under the same tag. Any other status
            // returns before the status date, so a date without a recognised status is dropped.
            switch (status) {
                case LDSDateStatus.Bic:
                    WriteWrappedBlock(level, Localization3.StringTable.GetString(46624), (string) GetResource(44742), 255, false);
                    break;
                case LDSDateStatus.Canceled:
                    WriteWrappedBlock(level, (string) GetResource(46624), (string) GetResource(44762), 255, false);
                    break;
                case LDSDateStatus.Child:
                    WriteWrappedBlock(level, (string) GetResource(46624), Localization3.StringTable.GetString(40236), 255, false);
                    break;
                case LDSDateStatus.Completed:
                    WriteWrappedBlock(level, (string) GetResource(46624), (string) GetResource(44814), 255, false);
                    break;
                case LDSDateStatus.Excluded:
                    WriteWrappedBlock(level, Localization3.StringTable.GetString(46624), (string) GetResource(44836), 255, false);
                    break;
                case LDSDateStatus.Dns:
                    WriteWrappedBlock(level, (string) GetResource(46624), (string) GetResource(44856), 255, false);
                    break;
                case LDSDateStatus.DnsCan:
                    WriteWrappedBlock(level, (string) GetResource(46624), (string) GetResource(44866), 255, false);
                    break;
                case LDSDateStatus.Infant:
                    WriteWrappedBlock(level, (string) GetResource(46624), (string) GetResource(40250), 255, false);
                    break;
                case LDSDateStatus.Pre1970:
                    WriteWrappedBlock(level, Localization3.StringTable.GetString(46624), (string) GetResource(44894), 255, false);
                    break;
                case LDSDateStatus.Stillborn:
                    WriteWrappedBlock(level, (string) GetResource(46624), Localization3.StringTable.GetString(40214), 255, false);
                    break;
                case LDSDateStatus.Submitted:
                    WriteWrappedBlock(level, (string) GetResource(46624), (string) GetResource(44934), 255, false);
                    break;
                case LDSDateStatus.Uncleared:
                    WriteWrappedBlock(level, (string) GetResource(46624), (string) GetResource(44956), 255, false);
                    break;
                default:
                    return;
            }
            // The status date has no time child, and a default date writes nothing here.
            WriteTimestamp(level + 1, statusDate, false);
        }

        /// <summary>
        /// Six roles map to fixed strings. All other roles go to FormatEnumName, with Custom
        /// meaning "use customText" and Blank meaning empty.
        /// </summary>
        static string GetRoleName(Role role, object customText, bool formatCustom = true) {
            switch (role) {
                case Role.Husband:
                    return (string) GetResource(43658);
                case Role.Wife:
                    return Localization3.StringTable.GetString(43646);
                case Role.SpousePartner:
                    return (string) GetResource(44666);
                case Role.Father:
                    return (string) GetResource(44642);
                case Role.Mother:
                    return (string) GetResource(44654);
                case Role.Child:
                    return Localization3.StringTable.GetString(44630);
            }
            return FormatEnumName((Enum) role, (string) customText, (Enum) Role.Custom, (Enum) Role.Blank, true, formatCustom);
        }

        /// <summary>
        /// Enum values are matched by comparing their ToString names. For example, a Custom value
        /// with customText "Godparent" and formatCustom true returns "Godparent" placed into the
        /// format string resource. When formatCustom is false or the text is blank, customText is
        /// returned unchanged.
        /// </summary>
        static string FormatEnumName(Enum value, string customText = "", Enum customValue = null, Enum blankValue = null, bool upperCase = true, bool formatCustom = false) {
            if (blankValue != null && AreStringsEqual(value.ToString(), blankValue.ToString())) {
                return string.Empty;
            }
            if (customValue != null && AreStringsEqual(value.ToString(), customValue.ToString())) {
                if (!formatCustom || IsBlankText(customText)) {
                    return customText;
                }
                return (string) FormatText2(GetInvariantCulture(), GetResource(14754), customText);
            }
            // Any other value returns its member name upper-cased, or lower-cased when upperCase
            // is false.
            if (!upperCase) {
                return (string) ToLowerInvariantText(value.ToString());
            }
            return (string) ToUpperInvariantText(value.ToString());
        }

        void AppendLine(int level, string tag, string value) {
            // Writes to logWriter, not to the export output, formatting level, tag and value with
            // the invariant culture.
            WriteLineText(logWriter, FormatTextFiveArgs(CultureInfo.InvariantCulture, GetResource(276128), level, tag, value));
        }
    }
}
