using System;
using System.Collections.Generic;
using System.Globalization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Imports a GEDCOM file.
    /// </summary>
    partial class GedcomImport
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        static void ReadObjectRecord(object reader)
        {
            GedcomObje iff = new GedcomObje();
            // The record id comes from the cross-reference on the record's opening line. All
            // linked objects receive this id later.
            iff.Id = ((GedcomLine)aesc).XRefId;

            int? firstObjeLevel = ((GedcomLine)aesc).Level;

            List<GedcomObje> currentObje = new List<GedcomObje>();
            bool imports = false;

            int subObjeLevel = 0;

            // Reading stops at the first line whose level is not deeper than the record's own
            // line, or when HasMoreLines fails or aesl is set.
            while (HasMoreLines() && !aesl)
            {
                MoveToNextLine();
                GedcomLine line = (GedcomLine)aesc;
                int? currentLevel = line.Level;
                if (currentLevel <= firstObjeLevel)
                    break;

                string tag = line.Tag;
                // Level 1 lines are attributes of the record or file links. Level 2 and 3 lines
                // refine the most recent object, and tags not handled here go to WriteLog.
                if (currentLevel == 1)
                {
                    if (aevn(tag, aevm(64112)))
                        AddUserReferenceNumber(iff, line.Data);
                    else if (aevn(tag, aevm(47906)))
                        iff.Citations.AddCitation(importCitation((DataCollection)reader));
                    else if (aevn(tag, aevm(152820)))
                        iff.FileName = ReadText();
                    else if (aevn(tag, aevm(52284)))
                        iff.Title = ReadText();
                    else if (aevn(tag, aevm(51282)))
                    {
                        iff.Path = ReadText();
                        imports = true;
                    }
                    else if (aevn(tag, aevm(152834)))
                        iff.FileName = ReadText();
                    else if (aevn(tag, aevm(149952)))
                    {
                        // A rating on a 0–5 scale is normalised to 0–1, so 4 becomes 0.8. Values
                        // outside the range, or values that fail to parse, go to WriteLog.
                        if (double.TryParse(line.Data, NumberStyles.AllowDecimalPoint, (IFormatProvider)GetInvariantCulture(), out var result) && result >= 0.0 && result <= 5.0)
                            iff.Rating = result / 5.0;
                        else
                            WriteLog("", null);
                    }
                    else if (aevn(tag, aevm(48348)))
                        iff.SourceType = line.Data;
                    else if (aevn(tag, aevm(48728)))
                        ReadNote(reader, iff);
                    else if (aevn(tag, aevm(149376)))
                        TakeUniqueId(iff, line.Data);
                    else if (aevn(tag, aevm(48886)))
                    {
                        subObjeLevel++;
                        if (subObjeLevel > 1)
                        {
                            // From the second file link onward, the object built so far is set
                            // aside and a fresh one started with the record id, so each link gets
                            // its own object. Fields read after a link belong to that link's object.
                            currentObje.Add(iff);
                            iff = new GedcomObje { Id = iff.Id };
                        }
                        iff.SetImportId(aesd);
                        iff.Path = ReadText();
                    }
                    else if (aevn(tag, aevm(150442)))
                        ImportChangeDate(iff);
                    else if (aevn(tag, aevm(150306)))
                        iff.FileName = ReadText();
                    else if (aevn(tag, aevm(152848)))
                    {
                        // This rating is already on a 0–1 scale and is stored unchanged. With
                        // AllowDecimalPoint only, a leading sign is rejected, so negative input
                        // never parses.
                        if (double.TryParse(line.Data, NumberStyles.AllowDecimalPoint, (IFormatProvider)GetInvariantCulture(), out var result1) && result1 >= 0.0 && result1 <= 1.0)
                            iff.Rating = result1;
                        else
                            WriteLog("", null);
                    }
                    else if (aevn(tag, aevm(149246)))
                        iff.RecordIdentifier = line.Data;
                    else if (aevn(tag, aevm(149052)))
                        iff.Title = line.Data;
                    else if (aevn(tag, aevm(149938)))
                        iff.Date = GedcomTypeHelper.ParseGedcomJDate(line.Data);
                    else
                        WriteLog("", null);
                }
                else if (currentLevel == 2)
                {
                    if (aevn(tag, aevm(152862)))
                        iff.Description = ReadText();
                    else if (aevn(tag, aevm(152820)))
                        iff.FileName = ReadText();
                    else if (aevn(tag, aevm(52284)))
                        iff.Title = ReadText();
                    else if (aevn(tag, aevm(149200)))
                        iff.MediaType = ParseEnum<SourceMediaType>(line.Data, SourceMediaType.Blank);
                    else if (aevn(tag, aevm(152834)))
                        iff.FileName = ReadText();
                    else if (aevn(tag, aevm(149952)))
                    {
                        if (double.TryParse(line.Data, NumberStyles.AllowDecimalPoint, (IFormatProvider)GetInvariantCulture(), out var result2) && result2 >= 0.0 && result2 <= 5.0)
                            iff.Rating = result2 / 5.0;
                        else
                            WriteLog("", null);
                    }
                    else if (aevn(tag, aevm(48348)))
                        iff.SourceType = line.Data;
                    else if (aevn(tag, aevm(150306)))
                        iff.FileName = ReadText();
                    else if (aevn(tag, aevm(152848)))
                    {
                        if (double.TryParse(line.Data, NumberStyles.AllowDecimalPoint, (IFormatProvider)GetInvariantCulture(), out var result3) && result3 >= 0.0 && result3 <= 1.0)
                            iff.Rating = result3;
                        else
                            WriteLog("", null);
                    }
                    else if (aevn(tag, aevm(149938)))
                        iff.Date = GedcomTypeHelper.ParseGedcomJDate(line.Data);
                    else
                        WriteLog("", null);
                }
                else if (currentLevel == 3)
                {
                    // Level 3 accepts a single tag; anything else is reported through WriteLog.
                    if (aevn(tag, aevm(51308)))
                        iff.MediaType = ParseEnum<SourceMediaType>(line.Data, SourceMediaType.Blank);
                    else
                        WriteLog("", null);
                }
                else
                {
                    WriteLog("", null);
                }
            }

            // The last object is added here, so the list is never empty: it holds one entry per
            // file link, or a single entry when there are none.
            currentObje.Add(iff);

            // Once the location tag has been seen, only the final object is registered under the
            // record id. Any objects set aside earlier are not registered.
            if (imports)
            {
                aerr.Add(iff.Id, iff);
                return;
            }

            // Shared details are copied from the final object onto every entry, including the
            // final object itself, whose own custom ids and notes are not added to it again. So
            // values read after the last file link are the ones all entries get.
            foreach (var s in currentObje)
            {
                s.Id = iff.Id;
                if (s != iff)
                    CollectionExtensions.Add(s.CustomIds, iff.CustomIds);
                s.Description = iff.Description;
                s.Title = iff.Title;
                s.RecordIdentifier = iff.RecordIdentifier;
                s.Rating = iff.Rating;
                s.Date = iff.Date;
                s.LastSaved = iff.LastSaved;
                s.FileName = iff.FileName;
                if (s != iff)
                    CollectionExtensions.Add(s.Notes.Notes, iff.Notes.Notes);
                s.SetImportId(iff.GetImportId());
                HandleMediaObject((DataCollection)reader, null, s);
            }
        }
    }
}
