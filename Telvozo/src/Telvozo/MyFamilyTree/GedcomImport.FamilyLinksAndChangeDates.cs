/*
 * Reads GEDCOM sub-records from the shared current line (aesc), turning temple codes, enum text,
 * associations, change dates and family links into model objects. Each record reader takes the
 * level of the line it starts on, then moves forward until LevelAtMost(level) holds, aesl is set
 * or no lines remain. The line that ends the loop stays current for the caller. Family links go
 * into the dictionaries aerx, aery and aerw under composite keys, and only the first link for a
 * given key is stored.
 */
namespace Telvozo.MyFamilyTree
{
    using System;
    using System.Linq;

    /// <summary>
    /// Imports GEDCOM.
    /// </summary>
    internal partial class GedcomImport
    {
        /// <summary>
        /// Reads an LDS temple code from the current line.
        /// </summary>
        private static LDSTempleCode ReadTempleCode()
        {
            // The TempleCodeMatch instance holds the trimmed code, so its two predicate methods
            // can compare dictionary keys against it.
            var lookup = new TempleCodeMatch();
            lookup.code = (string)Trim((((GedcomLine)aesc).Data));
            // An exact alias match is tried first and returns at once, so the prefix searches
            // below run only when it fails.
            if (Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleAliases().ContainsKey(lookup.code))
                return Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleAliases()[lookup.code];

            // A value longer than 5 characters is tried first with KeyStartsWithCode against the keys of lbg(),
            // then with CodeStartsWithKey against the keys of lbh().
            if (GetStringLength(lookup.code) > 5)
            {
                // FirstOrDefault yields null when no key matches, and IsNullOrEmpty turns that
                // into a miss; when several keys match, the first in enumeration order wins.
                string name = Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleCodesByName().Keys.FirstOrDefault(new Func<string, bool>(lookup.KeyStartsWithCode));
                if (!IsNullOrEmpty(name))
                    return Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleCodesByName()[name];

                // This second search runs only when the name search failed, so name matches take
                // precedence over alias prefixes.
                string code = Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleAliases().Keys.FirstOrDefault(new Func<string, bool>(lookup.CodeStartsWithKey));
                if (!IsNullOrEmpty(code))
                    return Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleAliases()[code];
            }

            // An unknown or short code is logged and mapped to BLANK instead of throwing, so the
            // import goes on.
            WriteLog("", null);
            return LDSTempleCode.BLANK;
        }

        /// <summary>
        /// Parses an enum value, ignoring case; falls back to the given default.
        /// </summary>
        private static T ParseEnum<T>(object value, T defaultValue) where T : struct
        {
            T result;
            // Case is ignored, so "male" and "MALE" both parse; a null string makes TryParse
            // return false, which leads to the default.
            if (Enum.TryParse<T>((string)value, true, out result))
                return result;

            WriteLog("", null);
            return defaultValue;
        }

        /// <summary>
        /// Imports a Gedcom association.
        /// </summary>
        private static void ImportAssociation(object context, Person person = null)
        {
            // Each distinct pointer gets one encoded Guid, so repeated references to the same
            // pointer share one PersonId.
            if (!aero.ContainsKey(((GedcomLine)aesc).XRefPointer))
                aero.Add(((GedcomLine)aesc).XRefPointer, GuidEncoder.Encode(Guid.NewGuid()));

            var association = new Association();
            association.PersonId = aero[((GedcomLine)aesc).XRefPointer];

            int? level = ((GedcomLine)aesc).Level;
            // The loop stops on the first line for which LevelAtMost(level) is true, so only the
            // association's sub-lines are consumed.
            while (HasMoreLines() && !aesl)
            {
                MoveToNextLine();
                if (LevelAtMost(level))
                    break;

                string tag = ((GedcomLine)aesc).Tag;
                // Sub-tags are read into the association; an unrecognised tag is logged and
                // skipped, not treated as an error.
                if (aevn(tag, aevm(149104)))
                    association.Type = ReadText();
                else if (aevn(tag, aevm(48728)))
                    ReadNote(context, association);
                else if (aevn(tag, aevm(47906)))
                    association.Citations.Citations.Add(importCitation((DataCollection)context));
                else
                    WriteLog("", null);
            }

            // Without a person the association is built and then dropped, but the aero entry added
            // above remains.
            if (person != null)
                person.Associations.Add(association);
        }

        /// <summary>
        /// Imports a Gedcom change date into the object's last-saved date.
        /// </summary>
        private static void ImportChangeDate(ObjectBase objectBase = null)
        {
            // A missing target is only logged; the sub-lines are still read so the reader moves
            // past them.
            if (objectBase == null)
                WriteLog("", null);

            int? level = ((GedcomLine)aesc).Level;
            var customDate = new CustomDate();

            while (HasMoreLines() && !aesl)
            {
                MoveToNextLine();
                if (LevelAtMost(level))
                    break;

                string tag = ((GedcomLine)aesc).Tag;
                // A later date line reassigns customDate, so a time parsed into the earlier object
                // before it is not carried over.
                if (aevn(tag, aevm(47220)))
                    customDate = GedcomTypeHelper.ParseGedcomDate(((GedcomLine)aesc).Data);
                else if (aevn(tag, aevm(48920)))
                    GedcomTypeHelper.ParseGedcomMinTime(((GedcomLine)aesc).Data, customDate);
                else
                    WriteLog("", null);
            }

            // Only a target together with a date that IsInSurvivabilityRange accepts leads to a
            // write; LastSaved takes year, month and day only, so parsed time is not used here.
            if (objectBase != null && DateHelpers.IsInSurvivabilityRange(customDate))
            {
                try
                {
                    // Year and day are read with .Value, so both must be set. An impossible
                    // combination, such as month 2 with day 30, makes the DateTime constructor
                    // throw. The catch then sets LastSaved from GetNow() instead of stopping the
                    // import.
                    objectBase.LastSaved = new DateTime(customDate.StartYear.Value,
                        customDate.StartMonth, customDate.StartDay.Value);
                }
                catch
                {
                    objectBase.LastSaved = GetNow();
                }
            }
        }

        /// <summary>
        /// Imports a child-to-family link of an individual.
        /// </summary>
        private static void ImportChildToFamilyLink(object context, object person)
        {
            var famc = new Famc();
            famc.Family = ((GedcomLine)aesc).XRefPointer;
            // Child is the importing person's Id, while Family keeps the raw pointer from the
            // line.
            famc.Child = ((ObjectBase)person).Id;

            int? level = ((GedcomLine)aesc).Level;
            while (HasMoreLines() && !aesl)
            {
                MoveToNextLine();
                if (LevelAtMost(level))
                    break;

                string tag = ((GedcomLine)aesc).Tag;
                // Pedigree and status are stored trimmed; notes are attached to the link itself.
                if (aevn(tag, aevm(149874)))
                    famc.Pedigree = (string)Trim((((GedcomLine)aesc).Data));
                else if (aevn(tag, aevm(48728)))
                    ReadNote(context, famc);
                else if (aevn(tag, aevm(149886)))
                    famc.Status = (string)Trim((((GedcomLine)aesc).Data));
                else
                    WriteLog("", null);
            }

            // The key is built from child Id and family pointer, so a repeated link for the same
            // pair, with any notes read for it, is dropped.
            string key = (string)Concat(famc.Child, famc.Family);
            if (!aerx.ContainsKey(key))
                aerx.Add(key, famc);
        }

        /// <summary>
        /// Imports a child of a family.
        /// </summary>
        private static void ImportFamilyChild(object family)
        {
            var child = new NewChildLinkMatch();
            child.famc = new Famc();
            child.famc.Child = ((GedcomLine)aesc).XRefPointer;

            int? level = ((GedcomLine)aesc).Level;
            while (HasMoreLines() && !aesl)
            {
                MoveToNextLine();
                if (LevelAtMost(level))
                    break;

                // Lines deeper than one level below the child line are skipped without logging,
                // unlike unknown direct sub-tags.
                if (((GedcomLine)aesc).Level != level + 1)
                    continue;

                string tag = ((GedcomLine)aesc).Tag;
                // The two relation tags fill separate fields, and the adoption tag only sets a
                // flag; its data is ignored.
                if (aevn(tag, aevm(52852)))
                    child.famc.RelationToFather = (string)Trim((((GedcomLine)aesc).Data));
                else if (aevn(tag, aevm(52866)))
                    child.famc.RelationToMother = (string)Trim((((GedcomLine)aesc).Data));
                else if (aevn(tag, aevm(46702)))
                    child.famc.IsAdopted = true;
                else
                    WriteLog("", null);
            }

            // All returns true for an empty list, so the first child is always added. Later ones
            // are added only if IsOtherChild accepts every existing entry.
            if (((Fam)family).Children.All(new Func<Famc, bool>(child.IsOtherChild)))
                ((Fam)family).Children.Add(child.famc);
        }

        /// <summary>
        /// Imports a family link of a fact.
        /// </summary>
        private static void ImportFactFamilyLink(object fact, object owner)
        {
            var famc = new Famc();
            famc.Child = ((ObjectBase)owner).Id;
            famc.Family = ((GedcomLine)aesc).XRefPointer;
            // FactId ties the link to the fact that holds it, besides the child and family.
            famc.FactId = ((ObjectBase)fact).Id;

            int? level = ((GedcomLine)aesc).Level;
            while (HasMoreLines() && !aesl)
            {
                MoveToNextLine();
                if (LevelAtMost(level))
                    break;

                if (((GedcomLine)aesc).Level != level + 1)
                    continue;

                string tag = ((GedcomLine)aesc).Tag;
                // Only one sub-tag is read, and only when the fact's own tag matches it too; any
                // other combination is logged.
                if (!aevn(tag, aevm(46702)))
                    WriteLog("", null);
                else if (aevn(((Fact)fact).Tag, aevm(46702)))
                    famc.AdoptedBy = (string)Trim((((GedcomLine)aesc).Data));
                else
                    WriteLog("", null);
            }

            // The fact tag is part of the key, so the same family linked from facts with different
            // tags gives separate entries.
            string key = (string)Concat(((ObjectBase)owner).Id, ((Fact)fact).Tag, famc.Family);
            if (!aery.ContainsKey(key))
                aery.Add(key, famc);
        }

        /// <summary>
        /// Imports a spouse-to-family link of an individual.
        /// </summary>
        private static void ImportSpouseToFamilyLink(object context, object person)
        {
            int? level = ((GedcomLine)aesc).Level;
            var fams = new Fams();
            // The current line's pointer is stored in Spouse; notes are the only sub-tag read.
            fams.Spouse = ((GedcomLine)aesc).XRefPointer;

            while (HasMoreLines() && !aesl)
            {
                MoveToNextLine();
                if (LevelAtMost(level))
                    break;

                string tag = ((GedcomLine)aesc).Tag;
                if (aevn(tag, aevm(48728)))
                    ReadNote(context, fams);
                else
                    WriteLog("", null);
            }

            // The key is the person's Id plus that pointer, so a second link from the same person
            // to the same pointer is dropped.
            string key = (string)Concat(((ObjectBase)person).Id, fams.Spouse);
            if (!aerw.ContainsKey(key))
                aerw.Add(key, fams);
        }
    }
}
