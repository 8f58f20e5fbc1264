/*
 * Writes the GEDCOM lines for value objects: ages, places, LDS ordinances, addresses, contact
 * values, dates, gender, privacy flags, notes and change stamps. Every line ends up as a "level
 * tag value" string appended to GedcomWriter through the four line writers at the end, formatted
 * with the invariant culture. Nesting is expressed only by the level number, so callers pass level
 * + 1 or level + 2 for subordinate lines, and a parent line must be written before the calls that
 * emit its children. Note text is never written inline: WriteLongText takes an id from NoteMap,
 * stores the text once in UniqueNoteBuffer under that id and writes a pointer line instead.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;
using System.IO;

namespace Telvozo.MyFamilyTree
{
    partial class GedcomExport : IDisposable
    {
        /// <summary>
        /// Passed to WriteText as the maxLength argument for most single values; the narrower
        /// widths below are used for phone, postal code, address and long free-text fields.
        /// </summary>
        const int COLUMN_WIDTH = 255;
        const int PHONE_WIDTH = 90;
        const int POST_CODE_WIDTH = 10;
        const int ADDRESS_WIDTH = 60;
        const int LONG_VALUE_WIDTH = 120;

        const string TAG_PLACE = @"PLAC";
        const string TAG_GENDER = @"SEX";
        const string TAG_BAPTISM = @"BAPL";
        const string TAG_BAPTISM_TAG_NAME = @"BAPM";
        const string TAG_ENDOWMENT_TAG_NAME = @"ENDL";
        const string TAG_ENDOWMENT_ALIAS = @"_ENDL";
        const string TAG_SEALING_TAG_NAME = @"SLGS";
        const string TAG_CHILD_SEALING_TAG_NAME = @"SLGC";
        const string TAG_DATE = @"DATE";
        const string TAG_NOTE = @"NOTE";
        const string TAG_TEMPLE = @"TEMP";
        const string TAG_STATUS = @"STAT";
        const string TAG_CHILD_FAMILY = @"FAMC";
        const string TAG_CHANGE = @"CHAN";
        const string TAG_EMAIL = @"EMAIL";
        const string TAG_WWW = @"WWW";
        const string TAG_PHONE = @"PHON";
        const string TAG_FAX = @"FAX";
        const string TAG_AGE = @"AGE";
        const string TAG_TIME = @"TIME";
        const string TAG_MAP = @"MAP";
        const string TAG_LATITUDE = @"LATI";
        const string TAG_LONGITUDE = @"LONG";
        const string TAG_ADDRESS = @"ADDR";
        const string TAG_CONTINUED = @"CONT";
        const string TAG_ADDRESS_LINE1 = @"ADR1";
        const string TAG_ADDRESS_LINE2 = @"ADR2";
        const string TAG_ADDRESS_LINE3 = @"ADR3";
        const string TAG_CITY = @"CITY";
        const string TAG_STATE = @"STAE";
        const string TAG_POSTAL_CODE = @"POST";
        const string TAG_COUNTRY = @"CTRY";
        const string TAG_CONTACT_NAME = @"_CONTACT";
        const string ADDRESS_PREFIX = @"_";

        /// <summary>
        /// WritePrivacy maps the privacy flags to one of these three RESN values.
        /// </summary>
        const string TAG_VIEWING_PRIVACY_REQUIREMENTS = @"RESN";
        const string TAG_VIEWING_PRIVATE_BECAUSE_I_DECIDED = @"privacy";
        const string TAG_VIEWING_PRIVATE_TO_PROTECT_THE_OTHERS_WELLBEING = @"locked";
        const string TAG_VIEWING_PRIVATE_BECAUSE_I_DECIDED_AND_TO_PROTECT_THE_OTHERS_WELLBEING = @"confidential";

        const string AGE_INFANT = @"INFANT";
        const string AGE_STILLBORN = @"STILLBORN";
        const string AGE_CHILD = @"CHILD";
        const string AGE_GREATER_THAN = @">";
        const string AGE_LESS_THAN = @"<";
        /// <summary>
        /// Custom ages are built from this format; for example prefix "&gt;", 42 years, 3 months
        /// and 0 days give "&gt;42y 3m 0d".
        /// </summary>
        const string AGE_FORMAT = @"{0}{1}y {2}m {3}d";

        /// <summary>
        /// Both are compared with enum ToString() results, so an enum member named None suppresses
        /// the STAT or TEMP line.
        /// </summary>
        const string NO_STATUS = @"None";
        const string NO_TEMPLE = @"None";

        const string FILE_CULTURE = @"en-US";
        const string FILE_TIME_FORMAT = @"HH:mm:ss";

        const string RECORD_FORMAT = @"{0} {1} {2}";
        const string TAG_FORMAT = @"{0} {1}";
        const string REFERENCE_FORMAT = @"{0} {1} @{2}@";
        const string COMPOSITE_TAG_FORMAT = @"{0}{1}";

        #region Value objects

        /// <summary>
        /// A null age writes nothing, and a Type value outside the four cases below falls through
        /// the switch without writing a line.
        /// </summary>
        void WriteAgeAtEvent (AgeAtEvent age, int level)
        {
            if (age == null) {
                return;
            }
            switch (age.Type) {
            case AgeAtEventType.Infant:
                WriteText (level, TAG_AGE, AGE_INFANT, COLUMN_WIDTH, false);
                break;
            case AgeAtEventType.Stillborn:
                WriteText (level, TAG_AGE, AGE_STILLBORN, COLUMN_WIDTH, false);
                break;
            case AgeAtEventType.Child:
                WriteText (level, TAG_AGE, AGE_CHILD, COLUMN_WIDTH, false);
                break;
            case AgeAtEventType.Custom:
                // Prefix stays empty when the age is neither greater-than nor less-than, so the
                // value starts directly with the years, as in "12y 0m 0d".
                var prefix = string.Empty;
                if (age.Prefix == AgeAtEventPrefix.GreaterThan) {
                    prefix = AGE_GREATER_THAN;
                } else if (age.Prefix == AgeAtEventPrefix.LessThan) {
                    prefix = AGE_LESS_THAN;
                }
                WriteText (level, TAG_AGE, string.Format (AGE_FORMAT, prefix, age.Years, age.Months, age.Days), COLUMN_WIDTH, false);
                break;
            }
        }

        /// <summary>
        /// The place is dereferenced without a null check. The MAP block opens when either
        /// coordinate is present, and then both LATI and LONG are passed to WriteText, even if one
        /// of them is empty.
        /// </summary>
        void WritePlaceDetails (Place place, int level)
        {
            WriteText (level, TAG_PLACE, place.Description, LONG_VALUE_WIDTH, false);
            if (!string.IsNullOrEmpty (place.GedcomLatitude) || !string.IsNullOrEmpty (place.GedcomLongitude)) {
                WriteTag (level + 1, TAG_MAP);
                WriteText (level + 2, TAG_LATITUDE, place.GedcomLatitude, COLUMN_WIDTH, false);
                WriteText (level + 2, TAG_LONGITUDE, place.GedcomLongitude, COLUMN_WIDTH, false);
            }
            WriteNotes (place.Notes, level + 1);
        }

        /// <summary>
        /// The fact is cast to a tag-specific subtype to read its status. Each cast throws
        /// InvalidCastException if the fact's runtime type does not match its tag, and the LDSFact
        /// cast for the temple code applies to every tag.
        /// </summary>
        void WriteOrdinance (Fact fact, int level, Person person)
        {
            // Returns before any tag is written, so when GedcomExport_UseLDSOrdinances is set the ordinance produces no
            // lines at all, not even its citations or notes.
            if (GedcomExport_UseLDSOrdinances) {
                return;
            }
            // For a tag matching none of the four branches, status stays empty, which differs from
            // NO_STATUS, so a STAT line with an empty value and its DATE line are still written.
            var status = string.Empty;
            var tag = fact.Tag;
            if (tag == TAG_BAPTISM || tag == TAG_BAPTISM_TAG_NAME) {
                status = ((LDSBaptismFact)fact).BaptismDateStatus.ToString ();
            } else if (tag == TAG_ENDOWMENT_ALIAS || tag == TAG_ENDOWMENT_TAG_NAME) {
                status = ((LDSEndowmentFact)fact).EndowmentDateStatus.ToString ();
            } else if (tag == TAG_SEALING_TAG_NAME) {
                status = ((LDSSpouseSealingFact)fact).SpouseSealingDateStatus.ToString ();
            } else if (tag == TAG_CHILD_SEALING_TAG_NAME) {
                status = ((LDSChildSealingFact)fact).ChildSealingDateStatus.ToString ();
            }
            WriteTag (level, fact.Tag);
            if (status != NO_STATUS) {
                WriteText (level + 1, TAG_STATUS, status.ToUpperInvariant (), COLUMN_WIDTH, false);
                // The DATE under STAT is the fact's LastSaved stamp converted to local time. The
                // ordinance's own date is written afterwards, one level up, by WriteDate.
                var lastSaved = fact.LastSaved.ToLocalTime ();
                var date = lastSaved.ToString (DateTypeExtension.FORMAT_FILE_FULL_DATE_AND_TIME, new CultureInfo (FILE_CULTURE, false)).ToUpperInvariant ();
                WriteText (level + 2, TAG_DATE, date, COLUMN_WIDTH, false);
            }
            WriteDate (fact.FactDate, level + 1, true);
            var temple = ((LDSFact)fact).TempleCode.ToString ();
            if (temple != NO_TEMPLE) {
                WriteText (level + 1, TAG_TEMPLE, temple, COLUMN_WIDTH, false);
            }
            // For a child sealing, this looks for the family whose husband id equals ParentId,
            // whose wife id equals OtherParentId, and whose Children contain the person's id. A
            // missing spouse yields a null id, so it matches only a null parent id. The first
            // match writes FAMC, and if none matches no FAMC line appears.
            if (fact.Tag == TAG_CHILD_SEALING_TAG_NAME && person != null) {
                foreach (var family in ((Dictionary<string, Fam>)FamilyMap).Values) {
                    var husbandId = family.Husband != null ? family.Husband.Id : null;
                    if (husbandId != fact.ParentId) {
                        continue;
                    }
                    var wifeId = family.Wife != null ? family.Wife.Id : null;
                    if (wifeId != fact.OtherParentId) {
                        continue;
                    }
                    if (!family.Children.Any (m => m.Key == person.Id)) {
                        continue;
                    }
                    WriteReference (level + 1, TAG_CHILD_FAMILY, family.Id);
                    break;
                }
            }
            WritePlaceDetails (fact.PlaceDetails, level + 1);
            WriteCitations (fact.Citations, level + 1);
            WriteNotes (fact.Notes, level + 1);
        }

        /// <summary>
        /// A null address, or one whose TextSummary is empty, writes nothing at all, including its
        /// phone, email, fax and web values. The optional "_" prefix goes on ADDR and the four
        /// contact tags but not on the structured subtags.
        /// </summary>
        void WriteAddress (Address address, int level, bool prefixed = false)
        {
            var prefix = prefixed ? ADDRESS_PREFIX : string.Empty;
            var summary = address == null ? null : address.TextSummary;
            if (string.IsNullOrEmpty (summary)) {
                return;
            }
            // When GedcomExport_UseStructuredOnlyAddresses is set, the ADDR line carries no value and the structured ADR1 to ADR3
            // subtags below hold the lines. Otherwise Line1 rides on ADDR with CONT lines for the
            // rest, and the subtags are written as well.
            if (GedcomExport_UseStructuredOnlyAddresses) {
                WriteText (level, prefix + TAG_ADDRESS, null, 0, true);
            } else {
                WriteText (level, prefix + TAG_ADDRESS, address.Line1, ADDRESS_WIDTH, true);
                // CONT lines carry Line2 and Line3, and the final argument is true for Line2 only
                // when a non-blank Line3 follows it.
                WriteText (level + 1, TAG_CONTINUED, address.Line2, ADDRESS_WIDTH, !string.IsNullOrWhiteSpace (address.Line3));
                WriteText (level + 1, TAG_CONTINUED, address.Line3, ADDRESS_WIDTH, false);
            }
            WriteText (level + 1, TAG_ADDRESS_LINE1, address.Line1, ADDRESS_WIDTH, false);
            WriteText (level + 1, TAG_ADDRESS_LINE2, address.Line2, ADDRESS_WIDTH, !string.IsNullOrWhiteSpace (address.Line3));
            WriteText (level + 1, TAG_ADDRESS_LINE3, address.Line3, ADDRESS_WIDTH, false);
            WriteText (level + 1, TAG_CITY, address.City, ADDRESS_WIDTH, false);
            WriteText (level + 1, TAG_STATE, address.State, ADDRESS_WIDTH, false);
            WriteText (level + 1, TAG_POSTAL_CODE, address.PostalCode, POST_CODE_WIDTH, false);
            WriteText (level + 1, TAG_COUNTRY, address.Country, ADDRESS_WIDTH, false);
            WriteText (level + 1, TAG_CONTACT_NAME, address.ContactName, COLUMN_WIDTH, false);
            // Contact values are written at the ADDR level, not beneath it, so with level 1 and
            // prefixed set they appear as "1 _PHON ..." next to "1 _ADDR".
            WriteValues (address.Phone, prefix + TAG_PHONE, PHONE_WIDTH, level);
            WriteValues (address.Email, prefix + TAG_EMAIL, LONG_VALUE_WIDTH, level);
            WriteValues (address.Fax, prefix + TAG_FAX, PHONE_WIDTH, level);
            WriteValues (address.WWW, prefix + TAG_WWW, LONG_VALUE_WIDTH, level);
        }

        /// <summary>
        /// Splits a multi-line value on '\n', skips blank entries and writes at most three lines
        /// with the same tag. For example, "a\n\nb\nc\nd" writes a, b and c and drops d.
        /// </summary>
        void WriteValues (string values, string tag, int maxLength, int level)
        {
            if (string.IsNullOrWhiteSpace (values)) {
                return;
            }
            var splitedValues = values.Split ('\n');
            var written = 0;
            for (int i = 0; i < splitedValues.Length; i++) {
                // The counter is checked before each write, so the third written value is the last
                // one and any later non-blank entries are ignored.
                if (written >= 3) {
                    return;
                }
                if (string.IsNullOrWhiteSpace (splitedValues [i])) {
                    continue;
                }
                WriteText (level, tag, splitedValues [i], maxLength, false);
                written++;
            }
        }

        /// <summary>
        /// A null timeout writes nothing. Otherwise the value is formatted with FORMAT_FILE_DATE
        /// and fileDateCulture and then uppercased.
        /// </summary>
        void WriteTimeout (DateTime? timeout, int level)
        {
            if (!timeout.HasValue) {
                return;
            }
            var date = timeout.Value.ToString (DateTypeExtension.FORMAT_FILE_DATE, (IFormatProvider)fileDateCulture).ToUpperInvariant ();
            WriteText (level, TAG_DATE, date, COLUMN_WIDTH, false);
        }

        /// <summary>
        /// The SEX line is always written at level 1. A Gender value not handled by the switch
        /// leaves the value empty.
        /// </summary>
        void WriteGender (Person person)
        {
            var value = string.Empty;
            switch (person.Biology.Gender) {
            case Gender.Male:
                value = @"MALE";
                break;
            case Gender.Female:
                value = @"FEMALE";
                break;
            case Gender.Unknown:
                // Unknown and Intersex yield an empty value unless GedcomExport_UseXSexValue or GedcomExport_UseNSexValue allows them.
                // Either way WriteLine is still called with the empty value.
                if (GedcomExport_UseXSexValue) {
                    value = @"UNKNOWN";
                }
                break;
            case Gender.Transgender:
                value = @"TRANSGENDER";
                break;
            case Gender.Intersex:
                if (GedcomExport_UseNSexValue) {
                    value = @"INTERSEX";
                }
                break;
            }
            WriteText (1, TAG_GENDER, value, COLUMN_WIDTH, false);
        }

        /// <summary>
        /// The combined flag is checked first, so it wins over IsPrivate and IsReadOnly. With none
        /// of the flags set, no RESN line is written.
        /// </summary>
        void WritePrivacy (Privacy privacy, int level)
        {
            if (privacy.IsPrivateAndReadOnly) {
                WriteText (level, TAG_VIEWING_PRIVACY_REQUIREMENTS, TAG_VIEWING_PRIVATE_BECAUSE_I_DECIDED_AND_TO_PROTECT_THE_OTHERS_WELLBEING, COLUMN_WIDTH, false);
            } else if (privacy.IsPrivate) {
                WriteText (level, TAG_VIEWING_PRIVACY_REQUIREMENTS, TAG_VIEWING_PRIVATE_BECAUSE_I_DECIDED, COLUMN_WIDTH, false);
            } else if (privacy.IsReadOnly) {
                WriteText (level, TAG_VIEWING_PRIVACY_REQUIREMENTS, TAG_VIEWING_PRIVATE_TO_PROTECT_THE_OTHERS_WELLBEING, COLUMN_WIDTH, false);
            }
        }

        void WriteNotes (NoteCollection notes, int level)
        {
            if (notes == null) {
                return;
            }
            // Notes whose Text repeats are reduced by DistinctBy keyed on the text. A note flagged
            // IsChartNote gets an extra NOTE line one level deeper with a fixed value.
            using (var note = LinqExtensions.DistinctBy (notes.Notes, m => m.Text).GetEnumerator ()) {
                while (note.MoveNext ()) {
                    WriteLongText (note.Current.Text, level);
                    if (!note.Current.IsChartNote) {
                        continue;
                    }
                    WriteText (level + 1, TAG_NOTE, @"@N1@", COLUMN_WIDTH, false);
                }
            }
        }

        /// <summary>
        /// Blank text writes nothing. Equal text passed through NoteMap.GetId yields the id that
        /// the buffer and the pointer line share. The ContainsKey check keeps Add from being called
        /// twice when the same id comes up again from another note.
        /// </summary>
        void WriteLongText (string text, int level)
        {
            if (string.IsNullOrWhiteSpace (text)) {
                return;
            }
            var id = ((GedcomIdMap)NoteMap).GetId (text);
            if (!UniqueNoteBuffer.ContainsKey (id)) {
                UniqueNoteBuffer.Add (id, text);
            }
            WriteReference (level, TAG_NOTE, id);
        }

        void WriteChangeDate (DateTime changed, int level)
        {
            // DateTime.MinValue marks a missing change date, and no CHAN block is written for it.
            if (changed == DateTime.MinValue) {
                return;
            }
            // The date and the time are both taken from the local-time value. The CultureInfo
            // created with useUserOverride false keeps the machine's user settings from altering
            // the en-US formats.
            var date = changed.ToLocalTime ().ToString (DateTypeExtension.FORMAT_FILE_FULL_DATE_AND_TIME, new CultureInfo (FILE_CULTURE, false)).ToUpperInvariant ();
            var time = changed.ToLocalTime ().ToString (FILE_TIME_FORMAT, new CultureInfo (FILE_CULTURE, false)).ToUpperInvariant ();
            WriteTag (level, TAG_CHANGE);
            WriteText (level + 1, TAG_DATE, date, COLUMN_WIDTH, false);
            // TIME sits at level + 2, under DATE rather than beside it.
            WriteText (level + 2, TAG_TIME, time, COLUMN_WIDTH, false);
        }

        #endregion

        #region Tags

        /// <summary>
        /// Writes a single "level tag value" line, such as "1 SEX MALE", directly to the writer
        /// without any length handling.
        /// </summary>
        void WriteRecord (int level, string tag, string value)
        {
            ((TextWriter)GedcomWriter).WriteLine (string.Format (CultureInfo.InvariantCulture, RECORD_FORMAT, level, tag, value));
        }

        /// <summary>
        /// Writes a tag with no value, such as "1 MAP", which opens a block for the lines that
        /// follow at deeper levels.
        /// </summary>
        void WriteTag (int level, string tag)
        {
            ((TextWriter)GedcomWriter).WriteLine (string.Format (CultureInfo.InvariantCulture, TAG_FORMAT, level, tag));
        }

        void WriteReference (int level, string tag, string id)
        {
            ((TextWriter)GedcomWriter).WriteLine (string.Format (CultureInfo.InvariantCulture, REFERENCE_FORMAT, level, tag, id));
        }

        void WriteCompositeLine (int level, string prefix, string tag, string value)
        {
            // Joins prefix and tag with nothing between them, so "_" and "EMAIL" become "_EMAIL",
            // and passes the result to WriteText with the general width.
            WriteText (level, string.Format (CultureInfo.InvariantCulture, COMPOSITE_TAG_FORMAT, prefix, tag), value, COLUMN_WIDTH, false);
        }

        #endregion
    }
}
