/*
 * Builds a Fact from the GEDCOM line the shared cursor aesc points at, then from that line's
 * nested sub-lines. ParseFact first maps some source tags onto a different tag, often with a
 * CustomFactTag. It reads the line's value as a bounded number or as text, then advances the
 * cursor through the following lines. Each direct child is handed to a helper that fills one part
 * of the fact, and the loop stops at the next line that is not deeper than the fact.
 * ParseAgeAtEvent runs inside that loop and reads the same current line, so the cursor must sit on
 * the age sub-line when it is called.
 */
using System;
using System.Globalization;

namespace Telvozo.MyFamilyTree
{
    internal partial class GedcomImport
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Fact ParseFact(object record, object family)
        {
            Fact fact = new Fact();
            // The caller must leave the cursor on the fact's own line; its level bounds the
            // sub-record read below.
            GedcomLine line = (GedcomLine)aesc;
            int? level = line.Level;
            fact.Tag = line.Tag;

            // Several source tags collapse onto one generic tag, and the original meaning moves
            // into CustomFactTag; tags with no match keep their own Tag unchanged.
            string tag = fact.Tag;
            if (aevn(tag, DecodeString(152550)) || aevn(tag, DecodeString(152564)))
            {
                fact.Tag = (string)DecodeString(46116);
                fact.CustomFactTag = (string)DecodeString(46286);
            }
            else if (aevn(tag, DecodeString(152594)))
            {
                fact.Tag = (string)DecodeString(46116);
                fact.CustomFactTag = (string)DecodeString(153086);
            }
            else if (aevn(tag, DecodeString(152484)))
            {
                fact.Tag = (string)DecodeString(52058);
            }
            else if (aevn(tag, DecodeString(152524)) || aevn(tag, DecodeString(152536)))
            {
                fact.Tag = (string)DecodeString(46116);
                fact.CustomFactTag = (string)DecodeString(46334);
            }
            else if (aevn(tag, DecodeString(152496)))
            {
                fact.Tag = (string)DecodeString(46116);
            }
            else if (aevn(tag, DecodeString(152576)))
            {
                fact.Tag = (string)DecodeString(46116);
                fact.CustomFactTag = (string)DecodeString(153102);
            }

            // The original line tag is tested here, not the remapped fact.Tag, so numeric facts
            // are recognised by what was read from the file.
            if (aevn(line.Tag, DecodeString(52180)) || aevn(line.Tag, DecodeString(52190)))
            {
                int number;
                // NumberStyles.None rejects signs, spaces and separators, and the range check
                // keeps 0 to 999; "12" gives 12, while "-1", " 5" or "1000" take the logging
                // branch and leave NumberDetails unset.
                if (int.TryParse(line.Data, NumberStyles.None, (IFormatProvider)GetInvariantCulture(), out number) && number >= 0 && number < 1000)
                {
                    fact.NumberDetails = number;
                }
                else
                {
                    WriteLog("", null);
                }
            }
            else
            {
                fact.Details = ReadText();
            }

            // Each pass advances the cursor before looking at the line, so the fact's own line is
            // never handled twice; the loop also stops when aesl is set.
            while (HasMoreLines() && !aesl)
            {
                if (aesl)
                {
                    break;
                }
                MoveToNextLine();
                // A line at the fact's level or shallower begins the next record, so the loop
                // stops before using it and leaves the cursor there for the caller.
                if (LevelAtMost(level))
                {
                    break;
                }

                line = (GedcomLine)aesc;
                // Only direct children are dispatched; for a fact at level 1, level-2 lines are
                // handled and level-3 lines are skipped here unless a helper has already consumed
                // them.
                if (line.Level != level + 1)
                {
                    continue;
                }

                string subTag = line.Tag;
                if (aevn(subTag, DecodeString(48460)))
                {
                    ProcessAddress(fact.FullAddress);
                }
                else if (aevn(subTag, DecodeString(51308)))
                {
                    // A type value equal to the fact's own tag adds nothing, so CustomFactTag is
                    // cleared to empty rather than repeating the tag.
                    fact.CustomFactTag = aevn(fact.Tag, line.Data) ? string.Empty : line.Data;
                }
                else if (aevn(subTag, DecodeString(152680))
                    || aevn(subTag, DecodeString(152706))
                    || aevn(subTag, DecodeString(48510))
                    || aevn(subTag, DecodeString(48496))
                    || aevn(subTag, DecodeString(48520))
                    || aevn(subTag, DecodeString(152718))
                    || aevn(subTag, DecodeString(152694))
                    || aevn(subTag, DecodeString(64218))
                    || aevn(subTag, DecodeString(50548))
                    || aevn(subTag, DecodeString(152730))
                    || aevn(subTag, DecodeString(152746)))
                {
                    // All eleven of these sub-tags feed the same address object that the address
                    // branch above fills.
                    ProcessAddressContinuation(fact.FullAddress);
                }
                else if (aevn(subTag, DecodeString(149898)))
                {
                    // The time is applied to whatever FactDate holds at this point, and a later
                    // date sub-line replaces FactDate, so the result depends on which of the two
                    // lines comes first.
                    GedcomTypeHelper.ParseGedcomMaxTime(line.Data, fact.FactDate);
                }
                else if (aevn(subTag, DecodeString(47906)))
                {
                    fact.Citations.Citations.Add(importCitation((DataCollection)record));
                }
                else if (aevn(subTag, DecodeString(152434))
                    || aevn(subTag, DecodeString(150320))
                    || aevn(subTag, DecodeString(153042)))
                {
                    // Three different sub-tags all set the same Privacy value, so when more than
                    // one appears, the last one wins.
                    fact.Privacy = GedcomTypeHelper.ParseGedcomRestrictionNotice(line.Data);
                }
                else if (aevn(subTag, DecodeString(149140)))
                {
                    fact.ResponsibleAgency = ReadText();
                }
                else if (aevn(subTag, DecodeString(52150)))
                {
                    ParseAgeAtEvent(fact.AgeAtEvent);
                }
                else if (aevn(subTag, DecodeString(48728)))
                {
                    ReadNote(record, fact);
                }
                else if (aevn(subTag, DecodeString(150188)))
                {
                    fact.Cause = ReadText();
                }
                else if (aevn(subTag, DecodeString(64846)))
                {
                    ReadPlace(record, fact.PlaceDetails);
                }
                else if (aevn(subTag, DecodeString(47220)))
                {
                    // Range forms are normalised: a double date becomes Span, After becomes
                    // FromOnly and Before becomes ToOnly. A Span value set first is left alone by
                    // the two checks that follow.
                    fact.FactDate = GedcomTypeHelper.ParseGedcomDate(line.Data);
                    if (fact.FactDate.IsDoubleDate)
                    {
                        fact.FactDate.DateDescriptor = DateDescriptor.Span;
                    }
                    if (fact.FactDate.DateDescriptor == DateDescriptor.After)
                    {
                        fact.FactDate.DateDescriptor = DateDescriptor.FromOnly;
                    }
                    if (fact.FactDate.DateDescriptor == DateDescriptor.Before)
                    {
                        fact.FactDate.DateDescriptor = DateDescriptor.ToOnly;
                    }
                }
                else if (aevn(subTag, DecodeString(149052)))
                {
                    ParseMultimediaObjects(record, fact);
                }
                else if (aevn(subTag, DecodeString(150200)))
                {
                    ImportFactWitnessAssociation(fact);
                }
                else if (aevn(subTag, DecodeString(52262)))
                {
                    fact.ReligiousAffiliation = ReadText();
                }
                else
                {
                    // Unrecognised direct children are logged and otherwise dropped.
                    WriteLog("", null);
                }
            }

            // Whether the fact is a family fact depends only on whether a family object was passed
            // in, not on the tag.
            fact.FactType = family == null ? FactType.Individual : FactType.Family;
            return fact;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ParseAgeAtEvent(AgeAtEvent age)
        {
            GedcomLine line = (GedcomLine)aesc;
            // Keyword matching uses an upper-cased copy, while the pattern and prefix checks
            // further down use the original data.
            string value = (string)ToUpperInvariant(line.Data);

            // Each of the three keyword values sets a fixed type and returns without filling
            // Years, Months or Days.
            if (aevn(value, DecodeString(52312)))
            {
                age.Type = AgeAtEventType.Stillborn;
                return;
            }
            if (aevn(value, DecodeString(50932)))
            {
                age.Type = AgeAtEventType.Child;
                return;
            }
            if (aevn(value, DecodeString(52334)))
            {
                age.Type = AgeAtEventType.Infant;
                return;
            }

            // Any value other than the three keywords is marked Calculated.
            age.Type = AgeAtEventType.Calculated;
            if (age.Type != default(AgeAtEventType))
            {
                return;
            }

            // Data that fails the aesp pattern is logged, and the age fields keep their earlier
            // values.
            if (!IsMatch(aesp, line.Data))
            {
                WriteLog("", null);
                return;
            }

            age.Type = AgeAtEventType.Custom;
            // The leading literal sets the prefix: the first string gives LessThan, the second
            // gives GreaterThan, and anything else gives Blank.
            if (StartsWith(line.Data, DecodeString(46960)))
            {
                age.Prefix = AgeAtEventPrefix.LessThan;
            }
            else if (StartsWith(line.Data, DecodeString(46966)))
            {
                age.Prefix = AgeAtEventPrefix.GreaterThan;
            }
            else
            {
                age.Prefix = AgeAtEventPrefix.Blank;
            }

            int years;
            int months;
            int days;
            // Each unit is taken from its own match, with that unit's marker text stripped before
            // parsing. On failure int.TryParse writes 0, so an absent component such as missing
            // months is stored as 0 rather than left unchanged.
            int.TryParse((string)Replace(GetCaptureValue(Match(line.Data, DecodeString(52350))), DecodeString(38846), string.Empty), NumberStyles.None, (IFormatProvider)GetInvariantCulture(), out years);
            int.TryParse((string)Replace(GetCaptureValue(Match(line.Data, DecodeString(52374))), DecodeString(52398), string.Empty), NumberStyles.None, (IFormatProvider)GetInvariantCulture(), out months);
            int.TryParse((string)Replace(GetCaptureValue(Match(line.Data, DecodeString(52404))), DecodeString(38922), string.Empty), NumberStyles.None, (IFormatProvider)GetInvariantCulture(), out days);

            // All three fields are overwritten together, so values from an earlier parse into the
            // same AgeAtEvent do not survive.
            age.Years = years;
            age.Months = months;
            age.Days = days;
        }
    }
}
