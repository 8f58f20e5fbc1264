/*
 * Reads one multimedia-object record from the GEDCOM line stream, starting at the current line
 * aesc, and hands the result to HandleMediaObject. Lines are read one by one until the level falls
 * back to the record's level, and fields go into a GedcomObje. Each occurrence of the entry tag in
 * the level+1 branch starts a new GedcomObje, so one record can yield several objects. If the
 * record is only a pointer from an owner, the pair is stored in aert and nothing is handed on.
 */
using LiteDB;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
    partial class GedcomImport
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ParseMultimediaObjects(object target, object owner)
        {
            GedcomObje current = new GedcomObje();
            // Level is nullable. If it is null, none of the level comparisons below match, so
            // every line is skipped until LevelAtMost ends the loop.
            int? recordLevel = ((GedcomLine)aesc).Level;
            // When set, the record is only a link from owner to an object defined elsewhere, so
            // the method returns after the loop without calling HandleMediaObject.
            bool isReference = false;
            List<GedcomObje> objects = new List<GedcomObje>();

            if (owner != null && aevn(((GedcomLine)aesc).Tag, aevm(149052)) && ((GedcomLine)aesc).IsPointer)
            {
                // The key joins the owner's Id, a separator and the pointer. The ContainsKey check
                // keeps a repeated owner/pointer pair from being added twice.
                string key = (string)Concat(((ObjectBase)owner).Id, aevm(33910), ((GedcomLine)aesc).XRefPointer);
                if (!aert.ContainsKey(key))
                    aert.Add(key, ((GedcomLine)aesc).XRefPointer);
                isReference = true;
            }

            // The first entry fills the object created up front. Each later entry stores the
            // finished object and starts a fresh one, so three entries push two objects here and
            // the third at the end.
            int entryCount = 0;
            // Only the level+1 title lands here. After the loop it overrides every object's title,
            // including titles read at level+2. An empty value keeps each object's own title.
            string sharedValue = string.Empty;

            while (HasMoreLines() && !aesl)
            {
                // The line is advanced before the level test, so the record's own header line is
                // never processed as a child.
                MoveToNextLine();
                if (LevelAtMost(recordLevel))
                    break;

                GedcomLine line = (GedcomLine)aesc;

                if (line.Level == recordLevel + 1)
                {
                    string tag = line.Tag;
                    if (aevn(tag, aevm(152820)) || aevn(tag, aevm(150306)))
                    {
                        // Fields read before the first entry tag land on the initial object, which
                        // later becomes the first entry.
                        current.FileName = ReadText();
                    }
                    else if (aevn(tag, aevm(52284)))
                    {
                        sharedValue = ReadText();
                        current.Title = sharedValue;
                    }
                    else if (aevn(tag, aevm(153014)) || aevn(tag, aevm(153000)) || aevn(tag, aevm(152986)))
                    {
                        // Diese Tags werden bewusst übersprungen
                    }
                    else if (aevn(tag, aevm(149952)))
                    {
                        double rating;
                        // Scores on a 0–5 scale are normalized, so "4" becomes 0.8.
                        // AllowDecimalPoint alone rejects signs and surrounding spaces, so "-1" or
                        // " 3" is logged and leaves Rating unchanged.
                        if (double.TryParse(line.Data, NumberStyles.AllowDecimalPoint, (IFormatProvider)GetInvariantCulture(), out rating) && rating >= 0d && rating <= 5d)
                            current.Rating = rating / 5d;
                        else
                            WriteLog("", null);
                    }
                    else if (aevn(tag, aevm(152848)))
                    {
                        double rating;
                        // This scale is already 0–1, so "0.75" is stored as is; out-of-range
                        // values are only logged.
                        if (double.TryParse(line.Data, NumberStyles.AllowDecimalPoint, (IFormatProvider)GetInvariantCulture(), out rating) && rating >= 0d && rating <= 1d)
                            current.Rating = rating;
                        else
                            WriteLog("", null);
                    }
                    else if (aevn(tag, aevm(48348)))
                    {
                        current.SourceType = line.Data;
                    }
                    else if (aevn(tag, aevm(48728)))
                    {
                        ReadNote(target, current);
                    }
                    else if (aevn(tag, aevm(48886)))
                    {
                        entryCount++;
                        if (entryCount > 1)
                        {
                            objects.Add(current);
                            current = new GedcomObje();
                        }
                        // Only objects begun by the entry tag get aesd as their import id. An
                        // object with no entry tag never gets one.
                        current.SetImportId(aesd);
                        current.Path = ReadText();
                    }
                    else if (aevn(tag, aevm(149938)))
                    {
                        current.Date = GedcomTypeHelper.ParseGedcomJDate(line.Data);
                    }
                    else
                    {
                        WriteLog("", null);
                    }
                }
                else if (line.Level == recordLevel + 2)
                {
                    // This level covers the same fields as level+1 minus notes and entries, plus
                    // media type. A title here does not reach sharedValue.
                    string tag = line.Tag;
                    if (aevn(tag, aevm(152820)) || aevn(tag, aevm(150306)))
                    {
                        current.FileName = ReadText();
                    }
                    else if (aevn(tag, aevm(52284)))
                    {
                        current.Title = ReadText();
                    }
                    else if (aevn(tag, aevm(149200)))
                    {
                        // Blank is the fallback handed to ParseEnum for data it cannot map.
                        current.MediaType = ParseEnum<SourceMediaType>(line.Data, SourceMediaType.Blank);
                    }
                    else if (aevn(tag, aevm(149952)))
                    {
                        double rating;
                        if (double.TryParse(line.Data, NumberStyles.AllowDecimalPoint, (IFormatProvider)GetInvariantCulture(), out rating) && rating >= 0d && rating <= 5d)
                            current.Rating = rating / 5d;
                        else
                            WriteLog("", null);
                    }
                    else if (aevn(tag, aevm(152848)))
                    {
                        double rating;
                        if (double.TryParse(line.Data, NumberStyles.AllowDecimalPoint, (IFormatProvider)GetInvariantCulture(), out rating) && rating >= 0d && rating <= 1d)
                            current.Rating = rating;
                        else
                            WriteLog("", null);
                    }
                    else if (aevn(tag, aevm(48348)))
                    {
                        current.SourceType = line.Data;
                    }
                    else if (aevn(tag, aevm(149938)))
                    {
                        current.Date = GedcomTypeHelper.ParseGedcomJDate(line.Data);
                    }
                    else
                    {
                        WriteLog("", null);
                    }
                }
                else if (line.Level == recordLevel + 3)
                {
                    // At three levels down, only the media type is taken; any other tag is logged.
                    if (aevn(line.Tag, aevm(149200)))
                        current.MediaType = ParseEnum<SourceMediaType>(line.Data, SourceMediaType.Blank);
                    else
                        WriteLog("", null);
                }
            }

            // The last object is always added, so the list holds at least one object even when no
            // entry tag was seen.
            objects.Add(current);
            if (isReference)
                return;

            foreach (GedcomObje obj in objects)
            {
                if (!IsNullOrEmpty(sharedValue))
                    obj.Title = sharedValue;
                // target and owner are cast here, and each object is handed on with the same pair.
                HandleMediaObject((DataCollection)target, (ObjectWithMultimediaItemBase)owner, obj);
            }
        }
    }
}
