/*
 * Writes one fact of a person or family as a nested group of level-numbered lines. WriteFact first
 * drops facts that did not happen, fail IsValidEntry, are non-living facts of a living person,
 * have a blank tag, or are untracked. It then picks the head line by comparing the tag against a
 * chain of resource strings. After that it writes optional type, date, place, address, family
 * link, ages, agency, religion, cause, associations, notes, citations, multimedia, custom ids and
 * custom tags one or two levels deeper. The shared flags cjul, cjun and useResiLineValue decide
 * whether details go on the head line or on a sub-line, and whether privacy, associations and
 * custom tags are written.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telvozo.MyFamilyTree;

namespace FamilyTreeExport4
{
    internal partial class GedcomWriter : IDisposable
    {
        /// <summary>
        /// Writes the head line at level and its sub-records at level + 1 or level + 2. otherPerson
        /// is used only for the second age record of family facts, and showAll is passed on through
        /// the context.
        /// </summary>
        private void WriteFact(int level, Fact fact, Person person, Person otherPerson = null, bool showAll = false)
        {
            // The context holds the fact, the writer and both persons, so that its predicates
            // IsFamilyRelationship, MatchesPerson and MatchesOtherPerson can be passed as method
            // groups to FirstOrDefault further down.
            FactContext context = new FactContext();
            context.Fact = fact;
            context.Owner = this;
            context.ShowAll = showAll;
            context.person = person;
            context.OtherPerson = otherPerson;

            if (GetFactDidNotHappen(context.Fact))
                return;

            // Returns when IsValidEntry is false, so every later step runs only for facts where it
            // reports true.
            if (!IsValidEntry(context.Fact))
                return;

            // A fact not marked as a living fact is skipped whenever the person is reported as
            // living; facts marked as living facts pass this check regardless.
            if (!GetFactIsLivingFact(context.Fact) && GetPersonIsLiving(context.person))
                return;

            // Tracking is decided before the blank-tag check, but it is only acted on after a tag
            // is known to be present.
            bool untracked = !IsFactTracked(context);

            if (IsBlankText(context.Fact.Tag))
                return;

            string tag = (string)GetFactTag(context.Fact);

            // Untracked facts never get the full block. One tag returns with nothing written,
            // three tags get a single line holding the tag and a fixed resource value at the
            // fact's own level, and every other untracked tag writes nothing.
            if (untracked)
            {
                if (tag == (string)GetResource(37236))
                    return;

                if (tag == (string)GetResource(39526)
                    || AreStringsEqual(tag, Localization3.StringTable.cwao(37248))
                    || tag == (string)GetResource(39118))
                {
                    WriteWrappedBlock(level, (string)GetFactTag(context.Fact), (string)GetResource(38596), 255, false);
                }

                return;
            }

            // Stays true unless a branch writes its own type sub-line; when true, the generic type
            // line after the dispatch chain is written.
            bool writeType = true;
            string familyType;
            tag = (string)GetFactTag(context.Fact);

            // This tag and the next are both written under the same head tag resource, with the
            // fact's tag type and a branch-specific fixed value as sub-lines, so the generic type
            // line is suppressed.
            if (AreStringsEqual(tag, GetResource(54406)))
            {
                WriteEntry(level, (string)GetResource(39118));
                WriteWrappedBlock(level + 1, Localization3.StringTable.cwao(46938), (string)GetFactTagType(context.Fact), 90, false);
                WriteWrappedBlock(level + 1, (string)GetResource(102454), (string)GetResource(55508), 255, false);
                writeType = false;
            }
            else if (AreStringsEqual(tag, GetResource(43484)))
            {
                WriteEntry(level, Localization3.StringTable.cwao(39118));
                WriteWrappedBlock(level + 1, (string)GetResource(46938), (string)GetFactTagType(context.Fact), 90, false);
                WriteWrappedBlock(level + 1, (string)GetResource(102454), (string)GetResource(37218), 255, false);
                writeType = false;
            }
            else if (tag != null && DistanceCalculators.FactValidator.TryGetCustomTagType(tag, GetFactIsFamily(context.Fact), out familyType))
            {
                if (cjul || GetFactIsAttribute(context.Fact))
                {
                    WriteWrappedBlock(level, (string)SubstringOf(context.Fact.Tag, 0, 4), (string)GetFactDetails(context.Fact), 30, true);
                }
                else
                {
                    WriteEntry(level, (string)SubstringOf(GetFactTag(context.Fact), 0, 4));
                    if (cjun)
                        WriteWrappedBlock(level + 1, (string)GetResource(102384), (string)GetFactDetails(context.Fact), 90, false);
                }

                WriteWrappedBlock(level + 1, (string)GetResource(46938), familyType, 90, false);
                writeType = false;
            }
            else if (AreStringsEqual(tag, GetResource(44522)))
            {
                // The type line is written here from the tag's own resource only when the fact has
                // no tag type of its own. Otherwise writeType stays true, and the generic step
                // writes the fact's type.
                WriteWrappedBlock(level, tag, (string)GetFactDetails(context.Fact), 30, true);
                if (string.IsNullOrWhiteSpace((string)GetFactTagType(context.Fact)))
                {
                    WriteWrappedBlock(level + 1, Localization3.StringTable.cwao(46938), (string)GetResource(44522), 90, false);
                    writeType = false;
                }
            }
            else if (AreStringsEqual(tag, Localization3.StringTable.cwao(44500))
                || AreStringsEqual(tag, Localization3.StringTable.cwao(37302))
                || AreStringsEqual(tag, GetResource(44546)))
            {
                // These three tags pass the raw Details to WriteWrappedRepeat rather than going
                // through GetFactDetails.
                WriteWrappedRepeat(level, tag, context.Fact.Details, 248, true);
            }
            else if (AreStringsEqual(tag, GetResource(13512))
                || AreStringsEqual(tag, GetResource(38584))
                || AreStringsEqual(tag, Localization3.StringTable.cwao(44488))
                || AreStringsEqual(tag, GetResource(44558)))
            {
                WriteWrappedBlock(level, tag, (string)GetFactDetails(context.Fact), 90, true);
            }
            else if (AreStringsEqual(tag, GetResource(37314)) || AreStringsEqual(tag, Localization3.StringTable.cwao(38572)))
            {
                // The first tag is governed by useResiLineValue and the second by cjul; when the flag
                // is off, the details go on a sub-line and only when cjun is set.
                bool fullDetails = AreStringsEqual(tag, GetResource(37314)) ? useResiLineValue : cjul;
                if (fullDetails)
                {
                    WriteWrappedBlock(level, tag, (string)GetFactDetails(context.Fact), 90, true);
                }
                else
                {
                    WriteEntry(level, tag);
                    if (cjun)
                        WriteWrappedBlock(level + 1, (string)GetResource(102384), (string)GetFactDetails(context.Fact), 90, false);
                }
            }
            else if (AreStringsEqual(tag, Localization3.StringTable.cwao(39646)) || AreStringsEqual(tag, GetResource(44534)))
            {
                WriteWrappedBlock(level, context.Fact.Tag, (string)GetFactDetails(context.Fact), 120, true);
            }
            else if (AreStringsEqual(tag, GetResource(43472)) && GetFactIsFamily(context.Fact))
            {
                int? familyNumber = context.Fact.NumberDetails;
                if (familyNumber.HasValue)
                    WriteWrappedBlock(level, tag, familyNumber.Value.ToString((string)GetResource(40406), new CultureInfo((string)GetResource(55532), false)), 3, false);
                return;
            }
            else if (AreStringsEqual(tag, GetResource(43472)) || AreStringsEqual(tag, GetResource(43462)))
            {
                // Unlike the family case, this branch does not return, so the type line and the
                // remaining sub-records are still written afterwards.
                int? number = context.Fact.NumberDetails;
                if (number.HasValue)
                    WriteWrappedBlock(level, tag, number.Value.ToString((string)GetResource(40406), new CultureInfo((string)GetResource(55532), false)), 3, true);
            }
            else
            {
                // Any tag not matched above gets a bare head line without details.
                WriteEntry(level, tag);
            }

            if (writeType)
            {
                // For custom tags a missing tag type falls back to resource 39620; other tags pass
                // the fact's type as it is.
                if (DistanceCalculators.FactValidator.IsCustomTag(tag))
                    WriteWrappedBlock(level + 1, (string)GetResource(46938), (string)(GetFactTagType(context.Fact) ?? GetResource(39620)), 90, false);
                else
                    WriteWrappedBlock(level + 1, (string)GetResource(46938), (string)GetFactTagType(context.Fact), 90, false);
            }

            WriteCustomDatePeriod(level + 1, (CustomDate)GetFactDate(context.Fact), true);
            WritePlace(level + 1, context.Fact.PlaceDetails);
            WriteAddress(level + 1, (Address)GetFactAddress(context.Fact));

            // For two tags, the first entry in familyIndex that matches IsFamilyRelationship adds
            // a link line carrying that family's id. The line is written only when the link exists
            // and its Id is not blank.
            tag = (string)GetFactTag(context.Fact);
            if (tag == Localization3.StringTable.cwao(37236) || AreStringsEqual(tag, GetResource(39526)))
            {
                FamilyLink link = ((Dictionary<string, FamilyLink>)familyIndex).Values.FirstOrDefault(context.IsFamilyRelationship);
                string linkId = link == null ? null : link.Id;
                if (!IsBlankText(linkId))
                    WriteFormatted(level + 1, (string)GetResource(46020), (string)GetFamilyLinkId(link));
            }

            // A family fact can hold several ages. The first age that matches each person is
            // written under its own head line at level + 1, with the age details at level + 2. An
            // age whose Kind is the default value is skipped.
            if (GetFactIsFamily(context.Fact))
            {
                AgeAtEvent personAge = context.Fact.Ages.FirstOrDefault(context.MatchesPerson);
                if (personAge != null && personAge.Kind != default)
                {
                    WriteEntry(level + 1, (string)GetResource(43658));
                    WriteAgeAtEvent(level + 2, personAge);
                }

                AgeAtEvent otherAge = context.Fact.Ages.FirstOrDefault(context.MatchesOtherPerson);
                if (otherAge != null && otherAge.Kind != default)
                {
                    WriteEntry(level + 1, Localization3.StringTable.cwao(43646));
                    WriteAgeAtEvent(level + 2, otherAge);
                }
            }
            else
            {
                // A non-family fact has a single age, written directly at level + 1.
                WriteAgeAtEvent(level + 1, (AgeAtEvent)GetFactAgeAtEvent(context.Fact));
            }

            WriteWrappedBlock(level + 1, Localization3.StringTable.cwao(46972), (string)GetFactResponsibleAgency(context.Fact), 120, false);
            WriteWrappedBlock(level + 1, (string)GetResource(44558), context.Fact.ReligiousAffiliation, 90, false);
            WriteWrappedBlock(level + 1, (string)GetResource(46960), (string)GetFactCause(context.Fact), 90, false);

            // Privacy and associations are only written when cjun is set.
            if (cjun)
            {
                WritePrivacy(level + 1, (Privacy)GetFactPrivacy(context.Fact));

                foreach (Association association in context.Fact.Associations)
                {
                    // An association with no person id falls back to the stored name; otherwise
                    // the id is translated through personXrefs.
                    if (string.IsNullOrWhiteSpace((string)GetPersonId(association)))
                        WriteWrappedBlock(level + 1, (string)GetResource(102398), (string)GetAssociationPersonName(association), 255, false);
                    else
                        WriteFormatted(level + 1, (string)GetResource(102398), (string)Translate(personXrefs, GetPersonId(association)));

                    // The role name is built from the association's role and custom role. The
                    // association's citations and notes then nest one level below its person line.
                    string role = GetRoleName(GetAssociationRole(association), association.CustomRole, false);
                    WriteWrappedBlock(level + 2, (string)GetResource(103284), role, 255, false);
                    WriteCitations(level + 2, (CitationCollection)GetAssociationCitations(association));
                    WriteNoteCollection(level + 2, (NoteCollection)GetAssociationNotes(association));
                }
            }

            WriteNoteCollection(level + 1, context.Fact.Notes);
            WriteCitations(level + 1, (CitationCollection)GetFactCitations(context.Fact));
            WriteMultimediaLinks(level + 1, context.Fact.Multimedia);
            // Custom ids are passed the fact's own level rather than level + 1.
            WriteCustomIds(level, context.Fact.CustomIds, null, true);

            // Only custom tags whose tag equals one resource string are written. They go at the
            // fixed level 2, whatever the fact's level.
            if (cjun)
            {
                foreach (CustomTag customTag in context.Fact.CustomTags)
                {
                    if ((string)GetCustomTagTag(customTag) == Localization3.StringTable.cwao(102440))
                        WriteWrappedBlock(2, (string)GetCustomTagTag(customTag), (string)GetCustomTagData(customTag), 255, false);
                }
            }
        }
    }
}
