/*
 * Reads one GEDCOM source citation and the lines under it into a Citation, and either links it to
 * a Source or creates one. importCitation starts on the SOUR line held in aesc. It keeps calling
 * GetNextLine until the aesl flag is set or a line comes up that is no deeper than where it
 * started. importCitationData runs the same loop one level deeper for a DATA block. Pointer
 * sources are matched through the shared aerp map. Inline sources get their title, text and notes
 * read here and are added to data.SourceCollection once the loop ends.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    //Reading GEDCOM files
    partial class GedcomImport
    {
        private static Citation importCitation(DataCollection data)
        {
            Citation citation = new Citation();
            Source source = new Source();
            // The starting level is saved now because aesc moves to a new line on every
            // GetNextLine call, so it can no longer be read later.
            int? level = aesc.Level;
            bool source_is_pointer = false;
            string tag = "";

            // The pointer form links the citation to a separate source record; otherwise the
            // citation carries its own inline source description.
            if (aesc.Tag == TagConstants.Source && aesc.IsPointer)
            {
                // aerp maps an XRef pointer to a Source Id, so every citation using the same
                // pointer gets one Id; on the first sighting, this new Source's Id is registered
                // under the pointer.
                if (aerp.ContainsKey(aesc.XRefPointer)) //We have found the Source in the GEDCOM header records
                    source.Id = aerp[aesc.XRefPointer];
                else
                    aerp.Add(aesc.XRefPointer, source.Id);

                citation.Source = source.Id;
                // This flag decides which tags the loop below accepts and whether the Source is
                // added to the collection at the end.
                source_is_pointer = true;
            }
            else
            {
                citation.Source = source.Id;
                // The inline description becomes the Title of a new Source made just for this
                // citation.
                source.Title = ReadText();
            }

            while (GetNextLine())
            {
                //If we ecounter a record not mentioned in the GEDCOM standard we don't process it (to avoid vendor specific records)
                if (aesl)
                    break;

                UpdateProgress();

                //If the line no longer belongs to this citation, we've moved on to the next record
                if (LevelAtMost(level))
                    break;

                tag = aesc.Tag;

                if (source_is_pointer)
                {
                    switch (tag)
                    {
                        case "PAGE":
                            citation.Page = ReadText();
                            break;
                        case "DATA":
                            importCitationData(citation);
                            break;
                        case TagConstants.Quality:
                            citation.Quality = GedcomTypeHelper.ParseGedcomQualityAssessment(aesc.Data);
                            break;
                        case TagConstants.Event:
                            citation.Event = ParseEnum<EventType>(aesc.Data, EventType.EVEN);
                            break;
                        case TagConstants.Role:
                            // Role values are upper-cased before matching, so "husb" and "HUSB"
                            // both give CitationRoleHUSB.
                            switch (aesc.Data.ToUpper())
                            {
                                case "HUSB":
                                    citation.RoleInEvent = CitationRole.CitationRoleHUSB;
                                    break;
                                case "WIFE":
                                    citation.RoleInEvent = CitationRole.CitationRoleWIFE;
                                    break;
                                case "CHIL":
                                    citation.RoleInEvent = CitationRole.CitationRoleCHIL;
                                    break;
                                case "MOTH":
                                    citation.RoleInEvent = CitationRole.CitationRoleMOTH;
                                    break;
                                case "FATH":
                                    citation.RoleInEvent = CitationRole.CitationRoleFATH;
                                    break;
                                case "":
                                    citation.RoleInEvent = CitationRole.Blank;
                                    break;
                                default:
                                    citation.RoleInEvent = CitationRole.Custom;
                                    // A role written in parentheses has them stripped:
                                    // "(godparent)" has length 11, and Substring(1, 9) gives
                                    // "godparent". Text without both parentheses is kept as it is.
                                    if (aesc.Data.StartsWith("(") && aesc.Data.EndsWith(")"))
                                        citation.CustomRole = aesc.Data.Substring(1, aesc.Data.Length - 2);
                                    else
                                        citation.CustomRole = aesc.Data;
                                    break;
                            }
                            break;
                        case "NOTE":
                            ReadNote(data, citation);
                            break;
                        case TagConstants.Multimedia:
                            ParseMultimediaObjects(data, citation);
                            break;
                        case var t when t == TagConstants.CustomCitationTag:
                        case var t2 when t2 == TagConstants.CustomCitationTagAlternative:
                            // Custom citation tags are kept verbatim with their level, and a
                            // missing level is stored as 0.
                            citation.CustomTags.Add(new CustomTag { Tag = aesc.Tag, Data = aesc.Data, Level = aesc.Level.GetValueOrDefault() });
                            break;
                        default:
                            WriteLog("", null);
                            break;
                    }
                }
                else
                {
                    // Inline sources accept only TEXT, NOTE and PAGE, and notes here attach to the
                    // Source, not to the Citation.
                    switch (tag)
                    {
                        case TagConstants.Text:
                            source.Text = ReadText();
                            break;
                        case "NOTE":
                            ReadNote(data, source);
                            break;
                        case "PAGE":
                            citation.Page = ReadText();
                            break;
                        default:
                            WriteLog("", null);
                            break;
                    }
                }
            }

            // Only the inline Source is added here; for a pointer Source, only its Id is recorded
            // in aerp.
            if (!source_is_pointer)
                data.SourceCollection.Add(source);

            return citation;
        }

        /// <summary>
        /// Reads the DATA block under a pointer citation and fills the citation's Text and Date; it
        /// is entered with aesc on the DATA line, whose level bounds the loop.
        /// </summary>
        private static void importCitationData(Citation citation)
        {
            int? level = aesc.Level;
            string tag = "";

            while (GetNextLine())
            {
                //If we ecounter a record not mentioned in the GEDCOM standard we don't process it (to avoid vendor specific records)
                if (aesl)
                    break;

                UpdateProgress();

                //If the line no longer belongs to this data record, we've moved on to the next record
                if (LevelAtMost(level))
                    break;

                tag = aesc.Tag;

                switch (tag)
                {
                    case TagConstants.Text:
                        citation.Text = ReadText();
                        break;
                    case "DATE":
                        citation.Date = GedcomTypeHelper.ParseGedcomDate(aesc.Data);
                        break;
                    case TagConstants.Time:
                        // The time is parsed together with citation.Date as it stands at this
                        // point, so a TIME line that comes before DATE works with whatever Date
                        // held then.
                        GedcomTypeHelper.ParseGedcomMinTime(aesc.Data, citation.Date);
                        break;
                    default:
                        WriteLog("", null);
                        break;
                }
            }
        }
    }
}
