/*
 * Reads the sub-records of a GEDCOM-style import: temple codes, enum values, associations, event
 * dates, and child and spouse family links. Each reader starts on the shared `currentLine` and
 * records that line's level. It then moves forward with MoveToNextLine until there are no more
 * lines, `levelZeroReached` is set, or LevelAtMost(starting level) is true, so it consumes only
 * the lines nested under the starting tag. Unknown tags are passed to WriteLog rather than
 * stopping the read. Links are gathered in the shared dictionaries `personIds`, `childLinks`,
 * `factChildLinks` and `spouseLinks`. Their keys are concatenated ids, and the first entry for a
 * key is kept.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
    internal partial class FTWTextImport
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static LDSTempleCode ReadLDSTemple()
        {
            // Matching goes from strict to loose: an exact alias key, then a temple name that
            // contains the code, then an alias key found inside the code.
            string code = ((GedcomLine)currentLine).Data.ToString().Trim();
            string actualTemple;
            string continuedTemple;

            // An exact temple code is used as it is.
            if (Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleAliases().ContainsKey(code))
                return Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleAliases()[code];

            // A code of five characters or fewer that is not an exact alias is logged and returns
            // BLANK without any substring search.
            if (code.Length <= 5)
            {
                WriteLog("", null);
                return LDSTempleCode.BLANK;
            }

            // The search is case-insensitive under the current culture. The first name in the
            // dictionary's key order that contains the code wins, so when several names contain
            // it, that order decides the result.
            actualTemple = Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleCodesByName().Keys.FirstOrDefault(searchTemple => searchTemple.IndexOf(code, StringComparison.CurrentCultureIgnoreCase) >= 0);

            // If the temple name is found then return that temple.
            if (string.IsNullOrEmpty(actualTemple) == false)
                return Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleCodesByName()[actualTemple];

            // The containment runs the other way here: an alias key that appears anywhere inside
            // the longer code text selects that alias's temple code.
            continuedTemple = Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleAliases().Keys.FirstOrDefault(searchTemple => code.IndexOf(searchTemple, StringComparison.CurrentCultureIgnoreCase) >= 0);
            if (string.IsNullOrEmpty(continuedTemple) == false)
                return Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleAliases()[continuedTemple];

            WriteLog("", null);
            return LDSTempleCode.BLANK;
        }

        /// <summary>
        /// Deserializes a enum.
        /// </summary>
        /// <paramref name="toDeserialize">The string to deserialize into an enum.</paramref>
        /// <paramref name="defaultValue">The enum to use if deserialization fails.</paramref>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static T ReadSelection<T>(object toDeserialize, T defaultValue) where T : struct
        {
            T tsDeserialized;
            // The input is cast to string, so a non-string throws InvalidCastException, while a
            // null string makes TryParse return false. Parsing ignores case and also accepts
            // numeric text, which parses even when no member has that value.
            if (Enum.TryParse((string)toDeserialize, true, out tsDeserialized))
            {
                return tsDeserialized;
            }
            else
            {
                WriteLog("empty", null);
                return defaultValue;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadEventAssociation(object fromParent, Person childPerson = null)
        {
            Association fromFuture;
            int? lastLevel;
            string tag;

            // The first time an association's xref pointer is seen, it gets a new encoded Guid.
            // Later associations to the same xref reuse that id, so all of them share one
            // PersonId.
            if (personIds.ContainsKey(((GedcomLine)currentLine).XRefPointer) == false)
            {
                personIds.Add(((GedcomLine)currentLine).XRefPointer, GuidEncoder.Encode(Guid.NewGuid()));
            }
            fromFuture = new Association();
            fromFuture.PersonId = personIds[((GedcomLine)currentLine).XRefPointer];
            lastLevel = ((GedcomLine)currentLine).Level;

            while (HasMoreLines())
            {
                if (levelZeroReached) break;
                // Moving before the level test means the line that ends the block stays current
                // after the loop, ready for the caller to handle.
                MoveToNextLine();
                if (LevelAtMost(lastLevel)) break;

                tag = ((GedcomLine)currentLine).Tag;
                if (tag == "TYPE")
                    fromFuture.Type = ReadText();
                else if (tag == "NOTE")
                    ParseGedcomNotes(fromParent, fromFuture);
                else if (tag == "SOUR")
                    fromFuture.Citations.Citations.Add(ReadSourceCitation(fromParent));
                else
                    WriteLog("", null);
            }

            // Without a `childPerson`, the association's sub-lines are still consumed, but the
            // built Association is discarded.
            if (childPerson == null) return;

            childPerson.Associations.Add(fromFuture);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadEventDate(ObjectBase eventObjectBase = null)
        {
            int? lastLevel;
            CustomDate customDate;
            string tag;

            // A null target is logged, but the loop below still runs so that the date's sub-lines
            // are skipped over.
            if (eventObjectBase == null) WriteLog("", null);

            lastLevel = ((GedcomLine)currentLine).Level;
            customDate = new CustomDate();

            while (HasMoreLines())
            {
                if (levelZeroReached) break;
                MoveToNextLine();
                if (LevelAtMost(lastLevel)) break;

                tag = ((GedcomLine)currentLine).Tag;
                if (tag == "DATE")
                    customDate = GedcomTypeHelper.ParseGedcomDate(((GedcomLine)currentLine).Data);
                else if (tag == GetTagText(48920))
                    customDate.StartTime = DateTime.TryParse(((GedcomLine)currentLine).Data, (IFormatProvider)GetInvariantCulture(), System.Globalization.DateTimeStyles.NoCurrentDateDefault, out DateTime time) ? time : customDate.StartTime;
                else
                    WriteLog("", null);
            }

            if (eventObjectBase == null) return;

            // When DateHelpers.IsInSurvivabilityRange rejects the date, LastSaved is left
            // unchanged.
            if (DateHelpers.IsInSurvivabilityRange(customDate) == false) return;

            try
            {
                // A null StartYear or StartDay, or an impossible day, throws here. For example,
                // year 1900, month 2, day 30 fails and falls back to GetDefaultDate().
                DateTime person = new DateTime(customDate.StartYear.Value, customDate.StartMonth, customDate.StartDay.Value);
                eventObjectBase.LastSaved = person;
            }
            catch
            {
                eventObjectBase.LastSaved = GetDefaultDate();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadFamC(object fromParent, object childPerson)
        {
            int? lastLevel;
            Famc famChild;
            string tag;

            famChild = new Famc();
            // The family comes from the line's xref pointer and the child from the person object's
            // Id.
            famChild.SetFamily(((GedcomLine)currentLine).XRefPointer);
            famChild.SetChild(((ObjectBase)childPerson).Id);
            lastLevel = ((GedcomLine)currentLine).Level;

            while (HasMoreLines())
            {
                if (levelZeroReached) break;
                MoveToNextLine();
                if (LevelAtMost(lastLevel)) break;

                tag = ((GedcomLine)currentLine).Tag;
                if (tag == GetTagText(52832))
                    famChild.SetPedigree(((GedcomLine)currentLine).Data.ToString().Trim());
                else if (tag == "NOTE")
                    ParseGedcomNotes(fromParent, famChild);
                else if (tag == "_STAT")
                    famChild.Status = ((GedcomLine)currentLine).Data.ToString().Trim();
                else
                    WriteLog("", null);
            }

            // The key is the child id followed directly by the family xref. If a link already
            // exists for that pair, the new link is dropped along with its pedigree, notes and
            // status.
            if (childLinks.ContainsKey(famChild.GetChild() + famChild.GetFamily()) == true) return;

            childLinks.Add(famChild.GetChild() + famChild.GetFamily(), famChild);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadInFam(object fromParent)
        {
            Famc tempFamC;
            int? parentLevel;
            string tag;

            tempFamC = new Famc();
            // Here the child is taken from the line's xref pointer and is stored in the family's
            // own Children list, not in `childLinks`.
            tempFamC.SetChild(((GedcomLine)currentLine).XRefPointer);
            parentLevel = ((GedcomLine)currentLine).Level;

            while (HasMoreLines())
            {
                if (levelZeroReached) break;
                MoveToNextLine();
                if (LevelAtMost(parentLevel)) break;
                // Only direct sub-lines, exactly one level deeper, are examined. Deeper lines are
                // skipped without logging. If the parent level is null, every line is skipped,
                // because the comparison is then always unequal.
                if (((GedcomLine)currentLine).Level != parentLevel + 1) continue;

                tag = ((GedcomLine)currentLine).Tag;
                if (tag == "_FREL")
                    tempFamC.SetFatherRelationship(((GedcomLine)currentLine).Data.ToString().Trim());
                else if (tag == "_MREL")
                    tempFamC.SetMotherRelationship(((GedcomLine)currentLine).Data.ToString().Trim());
                else if (tag == GetTagText(46480))
                    tempFamC.SetPreferred(true);
                else
                    WriteLog("", null);
            }

            // A child xref already present in the family's Children keeps its first entry, and the
            // relationship and preferred flags just read are discarded.
            if (((Fam)fromParent).Children.All(child => child.GetChild() != tempFamC.GetChild()))
            {
                ((Fam)fromParent).Children.Add(tempFamC);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadFactFamC(object fromFact, object childPerson)
        {
            Famc famChild;
            int? parentLevel;
            string tag;
            string key;

            famChild = new Famc();
            famChild.SetChild(((ObjectBase)childPerson).Id);
            famChild.SetFamily(((GedcomLine)currentLine).XRefPointer);
            // The fact's Id is stored as the source key, tying this link to the fact it was read
            // under.
            famChild.SetSourceKey(((ObjectBase)fromFact).Id);
            parentLevel = ((GedcomLine)currentLine).Level;

            while (HasMoreLines())
            {
                if (levelZeroReached) break;
                MoveToNextLine();
                if (LevelAtMost(parentLevel)) break;
                if (((GedcomLine)currentLine).Level != parentLevel + 1) continue;

                tag = ((GedcomLine)currentLine).Tag;
                if (tag == GetTagText(46480))
                {
                    // `tag` is reused to hold the fact's own tag. A sequence is stored only when
                    // that tag matches GetTagText(46702); any other fact tag is logged.
                    tag = ((Fact)fromFact).Tag;
                    if (tag == GetTagText(46702))
                        famChild.SetSequence(((GedcomLine)currentLine).Data.ToString().Trim());
                    else
                        WriteLog("", null);
                }
                else
                {
                    WriteLog("", null);
                }
            }

            // Including the fact tag in the key lets one child and family pair hold a separate
            // link for each distinct fact tag, while repeats under the same tag are dropped.
            key = ((ObjectBase)childPerson).Id + ((Fact)fromFact).Tag + famChild.GetFamily();
            if (factChildLinks.ContainsKey(key) == true) return;

            factChildLinks.Add(key, famChild);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadFams(object thisParent, object partnerPerson)
        {
            int? lastLevel;
            Fams famSpouse;
            string tag;

            lastLevel = ((GedcomLine)currentLine).Level;
            famSpouse = new Fams();
            // `Spouse` holds the xref pointer of the line being read, not a person id.
            famSpouse.Spouse = ((GedcomLine)currentLine).XRefPointer;

            while (HasMoreLines())
            {
                if (levelZeroReached) break;
                MoveToNextLine();
                if (LevelAtMost(lastLevel)) break;

                tag = ((GedcomLine)currentLine).Tag;
                if (tag == "NOTE")
                    ParseGedcomNotes(thisParent, famSpouse);
                else
                    WriteLog("", null);
            }

            // The key is the partner's Id concatenated with that xref pointer. The first link for
            // a pair wins, and later duplicates lose their notes.
            if (spouseLinks.ContainsKey(((ObjectBase)partnerPerson).Id + famSpouse.Spouse) == true) return;

            spouseLinks.Add(((ObjectBase)partnerPerson).Id + famSpouse.Spouse, famSpouse);
        }
    }
}
