/*
 * Writes the details of a person, fact, place or address as nested tag-value lines through
 * VisitRules, passing each line a level, a tag, a value and a length limit such as 60, 120 or 255.
 * Child lines go at level + 1 or level + 2 under their parent. DeleteRules ties the helpers
 * together for LDS ordinance facts: it calls RemoveRules for the date, ListRules for the place,
 * CancelRules for citations and ViewRules for notes, and ListRules calls ViewRules again for place
 * notes. Writer fields change the output: _ReaderThread stops ordinance output, tagThread changes
 * the address head line, and merchantThread and singletonThread decide whether the unknown and
 * intersex sex values are written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Globalization;
using MyFamilyTree;
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Identifiers
{
    internal partial class GedcomFileWriter : IDisposable
    {
        /// <summary>
        /// Writes one age line for an age-at-event value. A null value or the Calculated type
        /// writes nothing. Custom builds its value from prefix text plus years, months and days
        /// through AgeAtEventFormat. Stillborn, Child and Infant write a fixed word instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TestRules(AgeAtEvent asset, int level)
        {
            if (asset == null)
            {
                return;
            }

            // The prefix text stays empty for None and for any prefix other than LessThan or
            // GreaterThan, so the format still gets a first argument.
            string text = string.Empty;
            switch (asset.Type)
            {
                case AgeAtEventType.Calculated:
                    break;
                case AgeAtEventType.Custom:
                    AgeAtEventPrefix prefix = asset.Prefix;
                    if (prefix != AgeAtEventPrefix.None)
                    {
                        if (prefix == AgeAtEventPrefix.LessThan)
                        {
                            text = Strings.LessThanAgeAtEventPrefixText;
                        }
                        else
                        {
                            if (prefix == AgeAtEventPrefix.GreaterThan)
                            {
                                text = Strings.GreaterThanAgetAtEventPrefixText;
                            }
                        }
                    }

                    // The counts are formatted even when all three are zero, so a custom age
                    // always produces a line.
                    VisitRules(level, Strings.Age, string.Format(Strings.AgeAtEventFormat, text, asset.Years, asset.Months, asset.Days), 255, false);
                    break;
                case AgeAtEventType.Stillborn:
                    VisitRules(level, Strings.Age, Strings.Stillborn, 255, false);
                    break;
                case AgeAtEventType.Child:
                    VisitRules(level, Strings.Age, Strings.Child, 255, false);
                    break;
                case AgeAtEventType.Infant:
                    VisitRules(level, Strings.Age, Strings.Infant, 255, false);
                    break;
            }
        }

        /// <summary>
        /// Writes the place description capped at 120, then a coordinates group if latitude or
        /// longitude is set, then the place notes one level down.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ListRules(Place config, int level)
        {
            VisitRules(level, Strings.Place, config.Description, 120, false);
            // If either value is non-empty, both the latitude and longitude lines are passed on at
            // level + 2 under the coordinates head, even when only one of them is set.
            if (!string.IsNullOrEmpty(config.Latitude) || !string.IsNullOrEmpty(config.Longitude))
            {
                ResetRules(level + 1, Strings.Coordinates);
                VisitRules(level + 2, Strings.Latitude, config.Latitude, 255, false);
                VisitRules(level + 2, Strings.Longitude, config.Longitude, 255, false);
            }
            ViewRules(config.Notes, level + 1);
        }

        /// <summary>
        /// Writes one LDS ordinance fact in this order: tag line, status with its date, fact date,
        /// temple, family reference for child sealings, place, citations and notes. Nothing at all
        /// is written while _ReaderThread is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteRules(Fact spec, int level, Person role)
        {
            // The person is wrapped in the pair so that its RateConsumer can serve as the
            // predicate over family children further down.
            ValPolicy pair = new ValPolicy();
            pair.person = role;
            if (_ReaderThread)
            {
                return;
            }

            string text = string.Empty;
            string tag = spec.Tag;
            // The tag decides which fact subclass the cast expects. A fact whose tag does not
            // match its runtime type throws InvalidCastException here.
            if (tag == Strings.LdsBaptismTag || tag == Strings.LdsConfirmationTag)
            {
                LDSBaptismDateStatus lDSBaptismDateStatus = ((LDSBaptismFact)spec).Status;
                text = lDSBaptismDateStatus.ToString();
            }
            else if (tag == Strings.LdsEndowmentTag || tag == Strings.LdsInitiatoryTag)
            {
                LDSEndowmentDateStatus lDSEndowmentDateStatus = ((LDSEndowmentFact)spec).Status;
                text = lDSEndowmentDateStatus.ToString();
            }
            else if (tag == Strings.LdsSpouseSealingTag)
            {
                LDSSpouseSealingDateStatus lDSSpouseSealingDateStatus = ((LDSSpouseSealingFact)spec).Status;
                text = lDSSpouseSealingDateStatus.ToString();
            }
            else if (tag == Strings.LdsChildSealingTag)
            {
                LDSChildSealingDateStatus lDSChildSealingDateStatus = ((LDSChildSealingFact)spec).Status;
                text = lDSChildSealingDateStatus.ToString();
            }

            ResetRules(level, spec.Tag);
            // The status line and its nested date are written only when the status name differs
            // from StatusNone. The status date is turned into local time, formatted with
            // StatusDateFormat in StatusDateCulture and upper-cased.
            if (text != Strings.StatusNone)
            {
                VisitRules(level + 1, Strings.Status, text.ToUpperInvariant(), 255, false);
                DateTime dateChanged = spec.StatusDate.ToLocalTime();
                string text2 = dateChanged.ToString(Strings.StatusDateFormat, new CultureInfo(Strings.StatusDateCulture, false)).ToUpperInvariant();
                VisitRules(level + 2, Strings.Date, text2, 255, false);
            }

            RemoveRules(spec.Date, level + 1, true);
            // Every fact reaching this point is cast to LDSFact for its temple code. The temple
            // line is skipped when the code's name equals TempleNone.
            LDSTempleCode code = ((LDSFact)spec).TempleCode;
            string text3 = code.ToString();
            if (text3 != Strings.TempleNone)
            {
                VisitRules(level + 1, Strings.Temple, text3, 255, false);
            }

            // For a child sealing, the code looks for the family whose husband id equals ParentId
            // and whose wife id equals OtherParentId. A missing husband or wife gives a null id,
            // which matches only a null parent id.
            if (spec.Tag == Strings.LdsChildSealingTag && pair.person != null)
            {
                // Families are visited in the dictionary's enumeration order. The first matching
                // family with a child accepted by RateConsumer gets the reference line, and the
                // loop then stops.
                foreach (FamilyUnit value2 in ((Dictionary<string, FamilyUnit>)_PoolThread).Values)
                {
                    ObjectBase father = value2.Husband;
                    string fatherId = father != null ? father.Id : null;
                    if (fatherId != spec.ParentId)
                    {
                        continue;
                    }

                    ObjectBase mother = value2.Wife;
                    string motherId = mother != null ? mother.Id : null;
                    if (motherId != spec.OtherParentId)
                    {
                        continue;
                    }

                    if (value2.Children.Any(pair.RateConsumer))
                    {
                        LoginRules(level + 1, Strings.Person, value2.Id);
                        break;
                    }
                }
            }

            ListRules(spec.PlaceDetails, level + 1);
            CancelRules(spec.Citations, level + 1);
            ViewRules(spec.Notes, level + 1);
        }

        /// <summary>
        /// Writes an address block. When istag is set, CurrentAddress is put in front of the
        /// address, phone, email, fax and website tags. Nothing is written if the address is null
        /// or its TextSummary is empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FindRules(Address address, int level, bool istag = false)
        {

            var local = String.Empty;
            if (istag)
            {
                local = Strings.CurrentAddress;
            }
            else
            {
                local = string.Empty;
            }

            string summary = null;
            if (address != null)
            {
                summary = address.TextSummary;
            }

            if (string.IsNullOrEmpty(summary))
            {
                return;
            }

            // With tagThread set, the head line carries no value and a zero limit. Otherwise it
            // carries Line1, followed by Continued lines for Line2 and Line3. In both branches the
            // flag on the second line is set only when a third line follows.
            if (tagThread)
            {
                VisitRules(level, local + Strings.Address, null, 0, true);
            }
            else
            {
                VisitRules(level, local + Strings.Address, address.Line1, 60, true);
                VisitRules(level + 1, Strings.Continued, address.Line2, 60, !string.IsNullOrEmpty(address.Line3));
                VisitRules(level + 1, Strings.Continued, address.Line3, 60, false);
            }

            // The structured address lines are always written under the head, whichever form the
            // head line took.
            VisitRules(level + 1, Strings.Line1, address.Line1, 60, false);
            VisitRules(level + 1, Strings.Line2, address.Line2, 60, !string.IsNullOrEmpty(address.Line3));
            VisitRules(level + 1, Strings.Line3, address.Line3, 60, false);
            VisitRules(level + 1, Strings.City, address.City, 60, false);
            VisitRules(level + 1, Strings.StateProvinceTerritory, address.State, 60, false);
            VisitRules(level + 1, Strings.PostalCode, address.PostalCode, 10, false);
            VisitRules(level + 1, Strings.Country, address.Country, 60, false);
            VisitRules(level + 1, Strings.ContactName, address.ContactName, 255, false);
            // Contact lines get the address's own level, so they sit beside the address line
            // rather than under it.
            CompareRules(address.Phone, local + Strings.Phone, 90, level);
            CompareRules(address.Email, local + Strings.Email, 120, level);
            CompareRules(address.Fax, local + Strings.Fax, 90, level);
            CompareRules(address.Website, local + Strings.Website, 120, level);
        }

        /// <summary>
        /// Splits the text on '\n' and writes each non-empty piece as its own line with the same
        /// tag, up to three lines. For example, "a\n\nb\nc\nd" writes a, b and c and drops d. A
        /// piece ending in a carriage return keeps it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CompareRules(string text, string tag, int maxLength, int level)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            string[] sarr = text.Split('\n');
            int count = 0;

            for (int i = 0; i < sarr.Length; i++)
            {
                var restext = sarr[i];
                if (restext.Length <= 0)
                {
                    continue;
                }

                // The limit is checked after the empty-piece skip, so blank pieces never use up
                // one of the three slots.
                if (count >= 3)
                {
                    break;
                }

                count++;
                VisitRules(level, tag, restext, maxLength, false);
            }
        }

        /// <summary>
        /// Writes a date-time line, or nothing for null. Unlike the status date in DeleteRules, no
        /// conversion to local time is applied. Month names come from m_PrinterThread used as the
        /// format provider.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LogoutRules(DateTime? date, int level)
        {
            if (date == null)
            {
                return;
            }

            // Dates are written as month, day, year and twenty-four-hour time in upper case, for
            // example "MAR 5 2021 03:07:09".
            var text = date.Value.ToString("MMM d yyyy HH:mm:ss", (IFormatProvider)m_PrinterThread).ToUpperInvariant();
            VisitRules(level, Strings.Date, text, 255, false);
        }

        /// <summary>
        /// Always writes the sex line at level 1, whatever the caller's nesting. The value stays
        /// empty for Unknown when merchantThread is off, for Intersex when singletonThread is off,
        /// and for any unlisted Gender, and VisitRules is still called with that empty value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateRules(Person res)
        {
            string line = string.Empty;
            var sex = res.Gender;

            switch (sex)
            {
                case Gender.Male:
                    line = Strings.SexMale;
                    break;

                case Gender.Female:
                    line = Strings.SexFemale;
                    break;

                case Gender.Unknown:

                    if (merchantThread)
                    {
                        line = Strings.SexUnknown;
                    }

                    break;

                case Gender.Other:
                    line = Strings.SexOther;
                    break;

                case Gender.Intersex:

                    if (singletonThread)
                    {
                        line = Strings.SexIntersex;
                    }

                    break;
            }

            VisitRules(1, Strings.Sex, line, 255, false);
        }

        /// <summary>
        /// Writes at most one privacy line, and none when no flag is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DestroyRules(Privacy value, int level)
        {
            // The combined flag is checked first, so a private and read-only record gets one line.
            if (value.IsPrivateAndReadOnly)
            {
                VisitRules(level, Strings.Privacy, Strings.PrivateAndReadOnly, 255, false);
            }
            else if (value.IsPrivate)
            {
                VisitRules(level, Strings.Privacy, Strings.Private, 255, false);
            }
            else if (value.IsReadOnly)
            {
                VisitRules(level, Strings.Privacy, Strings.ReadOnly, 255, false);
            }
        }

        /// <summary>
        /// Writes each note's text at the given level through AssetRules. A null collection writes
        /// nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ViewRules(NoteCollection def, int level)
        {
            if (def == null)
            {
                return;
            }

            // Notes are read through FirstPerKey with their text as key, and the enumerator is
            // disposed in the finally block even if writing a note throws.
            IEnumerator<Note> enumerator = MyFamilyTree.Licensing.EnumerableExtensions.FirstPerKey<Note, string>(def.Notes, t => t.Text).GetEnumerator();

            try
            {
                while (enumerator.MoveNext())
                {
                    var current = enumerator.Current;

                    AssetRules(current.Text, level);

                    // Only chart notes get an attachment line, nested one level under the note
                    // text just written.
                    if (!current.IsChartNote)
                    {
                        continue;
                    }

                    VisitRules(level + 1, Strings.Attachment, Strings.AttachmentValue, 255, false);
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }
        }
    }
}
