/*
 * Writes one genealogy fact as nested level, tag and value lines, with children at level + 1 and
 * level + 2. Three writers divide facts by two flags: WriteFactEntry takes facts that happened and
 * are not LDS facts, WriteEventDetails takes facts marked as not having happened, and
 * WriteOrdinanceFact takes LDS facts. WriteFactEntry and WriteOrdinanceFact wrap the fact and this
 * writer in a small helper object whose predicates look up the matching entry in the shared
 * familyLinks dictionary. WriteFactEntry also reads personXrefs and fallbackText to write
 * references to associated people.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;
using DistanceCalculators;
using Localization3;

namespace FamilyTreeExport2
{
    internal partial class GedcomWriter : IDisposable
    {
        /// <summary>
        /// The CheckableItem carries the fact, this writer, the person and the spouse, so its
        /// predicate methods can be passed straight to FirstOrDefault when looking up the family
        /// link and the ages.
        /// </summary>
        private void WriteFactEntry(int level, Fact fact, Person person, Person spouse = null, bool excludeTag = false)
        {
            CheckableItem item = new CheckableItem();
            item.Fact = fact;
            item.Context = this;
            item.ExcludeTag = excludeTag;
            item.person = person;
            item.SpousePerson = spouse;

            // Facts that did not happen go through WriteEventDetails and ordinance facts through
            // WriteOrdinanceFact, so both are dropped here to avoid writing them twice.
            if (GetFactDidNotHappen(item.Fact) || GetFactIsLdsFact(item.Fact))
                return;
            // A living person's fact is written only when the fact is marked IsLivingFact;
            // otherwise nothing at all is written, not even a masked tag.
            if (!item.Fact.IsLivingFact && GetPersonIsLiving(item.person))
                return;

            bool restricted = !GetCheckableItemFlag(item);
            // This blank-tag check comes before the restricted branch, so a restricted fact with a
            // blank tag writes nothing.
            if (string.IsNullOrWhiteSpace((string)GetFactTag(item.Fact)))
                return;

            // A restricted fact keeps just its tag with a fixed text value, and only when
            // FactValidator.IsBareEventTag accepts the tag. Date, place, notes and everything else are
            // withheld.
            if (restricted)
            {
                if (FactValidator.IsBareEventTag(GetFactTag(item.Fact)))
                    WriteNamedValue(level, (string)GetFactTag(item.Fact), (string)LookupText(38596), false, null);
                return;
            }

            // Each branch that writes its own type line clears writeType, so the type block below
            // does not add a second one.
            bool writeType = true;
            string tag = (string)GetFactTag(item.Fact);
            string customTag;
            // These two tags are not written as themselves: a fixed line is written, and its type
            // joins a looked-up prefix with the fact's tag type.
            if (AreStringsEqual(tag, LookupText(54406)))
            {
                WriteIndentedLine(level, (string)LookupText(39118));
                WriteNamedValue(level + 1, StringTable.cwao(46938), (string)ConcatenateStrings(LookupText(54430), GetFactTagType(item.Fact)), false, null);
                writeType = false;
            }
            else if (AreStringsEqual(tag, LookupText(43484)))
            {
                WriteIndentedLine(level, (string)LookupText(39118));
                WriteNamedValue(level + 1, StringTable.cwao(46938), (string)ConcatenateStrings(StringTable.cwao(54472), GetFactTagType(item.Fact)), false, null);
                writeType = false;
            }
            else if (tag == null)
            {
                WriteIndentedLine(level, item.Fact.Tag);
            }
            else if (FactValidator.TryGetCustomTagType(item.Fact.Tag, item.Fact.IsFamily, out customTag))
            {
                // A custom tag is written cut by SubstringText to index 0, length 4, carrying the
                // details, and the custom type returned by TryGetCustomTagType goes in the type
                // line.
                WriteNamedValue(level, (string)SubstringText(GetFactTag(item.Fact), 0, 4), (string)GetFactDetails(item.Fact), true, null);
                WriteNamedValue(level + 1, StringTable.cwao(46938), customTag, false, null);
                writeType = false;
            }
            else if (tag == (string)LookupText(44522))
            {
                WriteNamedValue(level, item.Fact.Tag, item.Fact.Details, true, null);
                // A default type line is written only when the fact has no tag type of its own.
                // When it has one, writeType stays true and the type block below writes that type.
                if (string.IsNullOrWhiteSpace((string)GetFactTagType(item.Fact)))
                {
                    WriteNamedValue(level + 1, (string)LookupText(46938), (string)LookupText(44522), false, null);
                    writeType = false;
                }
            }
            else if (tag == StringTable.cwao(44500)
                || tag == StringTable.cwao(13512)
                || tag == (string)LookupText(37314)
                || AreStringsEqual(tag, LookupText(37302))
                || AreStringsEqual(tag, LookupText(39646))
                || AreStringsEqual(tag, LookupText(38584))
                || AreStringsEqual(tag, StringTable.cwao(44534))
                || AreStringsEqual(tag, LookupText(44546))
                || AreStringsEqual(tag, LookupText(38572))
                || AreStringsEqual(tag, StringTable.cwao(44488))
                || AreStringsEqual(tag, LookupText(44558)))
            {
                // Each tag in this group is written with the fact's Details as its value.
                WriteNamedValue(level, (string)GetFactTag(item.Fact), item.Fact.Details, true, null);
            }
            else if (AreStringsEqual(tag, StringTable.cwao(43462)) || AreStringsEqual(tag, LookupText(43472)))
            {
                // The number is formatted with a looked-up format string and the invariant
                // culture, so the output does not depend on the machine's culture. A null
                // NumberDetails gives an empty value.
                int? numberDetails = item.Fact.NumberDetails;
                string numberText = numberDetails.HasValue
                    ? numberDetails.Value.ToString((string)LookupText(40406), (IFormatProvider)InvariantFormat)
                    : string.Empty;
                WriteNamedValue(level, (string)GetFactTag(item.Fact), numberText, true, null);
            }
            else
            {
                // Any other tag is written as a bare line using the fact's own Tag property.
                WriteIndentedLine(level, item.Fact.Tag);
            }

            if (writeType)
            {
                // For tags accepted by IsAllowedValue, a null tag type falls back to a looked-up
                // default text. Other tags pass their tag type through unchanged.
                if (IsAllowedValue(GetFactTag(item.Fact)))
                    WriteNamedValue(level + 1, (string)LookupText(46938), (string)(GetFactTagType(item.Fact) ?? LookupText(39620)), false, null);
                else
                    WriteNamedValue(level + 1, (string)LookupText(46938), (string)GetFactTagType(item.Fact), false, null);
            }

            WriteCustomDate(level + 1, (CustomDate)GetFactDate(item.Fact), null);
            WritePlace(level + 1, item.Fact.PlaceDetails);
            WriteContactInfo(level + 1, (Address)GetFactAddress(item.Fact));

            // The tag is read again because the branches above leave tag holding whatever the last
            // comparison used.
            tag = (string)GetFactTag(item.Fact);
            if (tag == (string)LookupText(37236) || AreStringsEqual(tag, LookupText(39526)))
            {
                // This takes the first family link, in the dictionary's enumeration order, that
                // item.IsFamilyRelated accepts. The reference is written only when such a link
                // exists and its Id is not blank.
                FamilyLink link = ((Dictionary<string, FamilyLink>)familyLinks).Values.FirstOrDefault(item.IsFamilyRelated);
                if (!IsBlank(link != null ? link.Id : null))
                    WriteEntry(level + 1, (string)LookupText(46020), (string)GetFamilyRelationId(link));
            }

            // A family fact can hold ages for both partners. Each age is written under its own
            // header line, and only when it exists and its kind is not zero.
            if (item.Fact.IsFamily)
            {
                AgeAtEvent personAge = item.Fact.Ages.FirstOrDefault(item.IsPersonEventById);
                if (personAge != null && Convert.ToInt32(GetAgeKind(personAge)) != 0)
                {
                    WriteIndentedLine(level + 1, (string)LookupText(43658));
                    WriteAgeAtEvent(personAge, level + 2);
                }

                AgeAtEvent spouseAge = item.Fact.Ages.FirstOrDefault(item.IsSpouseEventById);
                if (spouseAge != null && Convert.ToInt32(GetAgeKind(spouseAge)) != 0)
                {
                    WriteIndentedLine(level + 1, (string)LookupText(43646));
                    WriteAgeAtEvent(spouseAge, level + 2);
                }
            }
            else
            {
                // An individual fact's single age is handed to WriteAgeAtEvent at the child level
                // without the checks the family case makes.
                WriteAgeAtEvent(item.Fact.AgeAtEvent, level + 1);
            }

            WriteNamedValue(level + 1, (string)LookupText(46972), (string)GetFactResponsibleAgency(item.Fact), false, null);
            WriteNamedValue(level + 1, StringTable.cwao(44558), (string)GetFactReligiousAffiliation(item.Fact), false, null);
            WriteNamedValue(level + 1, (string)LookupText(46960), (string)GetFactCause(item.Fact), false, null);
            WritePrivacy(level + 1, item.Fact.Privacy, null);

            foreach (Association association in item.Fact.Associations)
            {
                // An association without a person id cannot be cross-referenced. It is written
                // with fallbackText as the reference and the person's name as a subordinate value.
                if (string.IsNullOrWhiteSpace((string)GetAssociationPersonId(association)))
                {
                    WriteEntry(level + 1, (string)LookupText(53372), (string)fallbackText);
                    WriteNamedValue(level + 2, (string)LookupText(53384), association.PersonName, false, null);
                }
                else
                {
                    // A linked association writes the cross-reference that personXrefs holds for
                    // the associated person's id.
                    WriteEntry(level + 1, (string)LookupText(53372), (string)LookupKey(personXrefs, GetAssociationPersonId(association)));
                }
                WriteRole(level + 2, GetAssociationRole(association), (string)GetCustomRole(association));
                WriteCitations(level + 2, (CitationCollection)GetAssociationCitations(association));
                WriteNoteCollection(level + 2, association.Notes);
            }

            // Custom ids, notes, citations and multimedia close the record, each at the child
            // level.
            WriteCustomIds(level + 1, (string)GetObjectId(item.Fact), item.Fact.CustomIds, false, false, true);
            WriteNoteCollection(level + 1, (NoteCollection)GetFactNotes(item.Fact));
            WriteCitations(level + 1, (CitationCollection)GetFactCitations(item.Fact));
            WriteMultimediaRefs(level + 1, item.Fact.Multimedia);
        }

        /// <summary>
        /// Handles only facts marked as not having happened that are not LDS facts. Unlike
        /// WriteFactEntry, the fact's tag is written as the value of a fixed looked-up tag, not as
        /// the line's own tag.
        /// </summary>
        private void WriteEventDetails(int level, Fact fact)
        {
            if (!GetFactDidNotHappen(fact) || GetFactIsLdsFact(fact))
                return;
            if (IsBlank(GetFactTag(fact)))
                return;

            bool writeType = true;
            string tag = (string)GetFactTag(fact);
            string customTag;
            // Both special tags become the same fixed value, and their tag type goes in the
            // subordinate line.
            if (AreStringsEqual(tag, LookupText(54406)) || AreStringsEqual(tag, LookupText(43484)))
            {
                WriteNamedValue(level, (string)LookupText(54506), StringTable.cwao(39118), false, null);
                WriteNamedValue(level + 1, (string)LookupText(53384), (string)GetFactTagType(fact), false, null);
                writeType = false;
            }
            else if (tag != null && FactValidator.TryGetCustomTagType(GetFactTag(fact), fact.IsFamily, out customTag))
            {
                // Substring(0, 4) throws when the tag is shorter than four characters, so custom
                // tags here must be at least that long.
                WriteNamedValue(level, (string)LookupText(54506), ((string)GetFactTag(fact)).Substring(0, 4), true, null);
                WriteNamedValue(level + 1, StringTable.cwao(53384), customTag, false, null);
                writeType = false;
            }
            else
            {
                WriteNamedValue(level, (string)LookupText(54506), fact.Tag, false, null);
            }

            if (writeType)
                WriteNamedValue(level + 1, (string)LookupText(53384), (string)GetFactTagType(fact), false, null);

            // Only the date period is written here, not GetFactDate, followed by notes and
            // citations. No place, age or association is written.
            WriteCustomDate(level + 1, (CustomDate)GetFactDatePeriod(fact), null);
            WriteNoteCollection(level + 1, (NoteCollection)GetFactNotes(fact));
            WriteCitations(level + 1, (CitationCollection)GetFactCitations(fact));
        }

        /// <summary>
        /// Writes a church ordinance fact. Non-ordinance facts are ignored,
        /// and so are restricted ones, which are left out entirely rather than masked.
        /// </summary>
        private void WriteOrdinanceFact(int level, Fact fact)
        {
            // The FactDataChecker carries the fact and this writer, so GetTrackableItemFlag and
            // the IsFamilyRelated predicate can read both.
            FactDataChecker checker = new FactDataChecker();
            checker.Fact = fact;
            checker.Context = this;

            if (!checker.Fact.IsLdsFact)
                return;

            bool restricted = !GetTrackableItemFlag(checker);
            if (IsBlank(GetFactTag(checker.Fact)) || restricted)
                return;

            WriteIndentedLine(level, (string)GetFactTag(checker.Fact));
            WriteCustomDate(level + 1, (CustomDate)GetFactDate(checker.Fact), null);
            WriteNamedValue(level + 1, StringTable.cwao(54514), (string)GetFactTemple(checker.Fact), false, null);
            WritePlace(level + 1, (Place)GetFactPlaceDetails(checker.Fact));
            // The ordinance status and its own date are written after the ordinary date, temple
            // and place.
            WriteOrdinanceDate(level + 1, GetFactDateStatus(checker.Fact), GetFactStatusDate(checker.Fact));

            // For this one tag, a family reference is written from the first matching link. Unlike
            // WriteFactEntry, the call is made even when no link matches, with null as the id.
            if (AreStringsEqual(checker.Fact.Tag, StringTable.cwao(43582)))
            {
                FamilyLink link = ((Dictionary<string, FamilyLink>)familyLinks).Values.FirstOrDefault(checker.IsFamilyRelated);
                WriteEntry(level + 1, (string)LookupText(46020), link != null ? link.Id : null);
            }

            WriteNoteCollection(level + 1, checker.Fact.Notes);
            WriteCitations(level + 1, (CitationCollection)GetFactCitations(checker.Fact));
        }
    }
}
