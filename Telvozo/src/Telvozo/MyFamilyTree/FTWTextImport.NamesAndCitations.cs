/*
 * Reads name, source-citation and multimedia sub-structures from a GEDCOM-style line stream into
 * model objects. Each reader records the level of the current line. It then advances with
 * MoveToNextLine until LevelAtMost reports a line at that level or shallower, or until
 * levelZeroReached is set. Lines it does not interpret go to WriteLog. The readers share the
 * static currentLine, sourceIds and objectPointers, and they nest: ReadNames calls
 * ReadSourceCitation for SOUR lines, which in turn calls ReadMultimedia and
 * ReadSourceCitationData.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Windows;

namespace Telvozo.MyFamilyTree
{
    internal partial class FTWTextImport
    {
		#region // * Name *

		/// <summary>
		/// Returns the primary name at index 0 followed by one Aka name per level-2 N line, in file
		/// order. For example, a name with two N children yields three entries, with the aliases at
		/// indexes 1 and 2.
		/// </summary>
		private static IEnumerable<Name> ReadNames(object main)
        {
			List<Name> nameList = new List<Name>();
			Name nameobj = new Name() { IsInitialized = false };
			// The starting level is captured before the loop, so any deeper line counts as a child
			// and the first sibling or parent line ends the loop.
			int? currentLevel = ((GedcomLine)currentLine).Level;

			// The primary name is parsed from the current line first. Child lines such as GIV or
			// SURN assign their fields afterwards, so those values replace what this parse set.
			GedcomTypeHelper.ParseGedcomName(ReadText(), nameobj);

			while (HasMoreLines() && !levelZeroReached)
			{
				MoveToNextLine();

				if (LevelAtMost(currentLevel))
                    break;

				// Only lines at level 2 are interpreted. Lines at any other level are handed to
				// WriteLog.
				switch (((GedcomLine)currentLine).Level)
				{
                    case 2:
					    {
						    switch (((GedcomLine)currentLine).Tag)
						    {
							    #region // case N
							    case "N":
								{
									// An alias takes only the text of its N line as Names. Lines
									// below it are not tied to the alias.
									Name alias = new Name() { IsInitialized = false, Names = ReadText(), NameType = NameType.Aka };
									alias.IsInitialized = true;
									nameList.Add(alias);
								}
								break;
							#endregion

							#region // case TYPE
							case "TYPE":
							    // A TYPE value the helper reports as Custom keeps its raw data in
							    // CustomNameType, so the original wording is not lost.
							    nameobj.NameType = GedcomTypeHelper.ParseGedcomNameType(((GedcomLine)currentLine).Data);
							    if (nameobj.NameType == NameType.Custom)
									nameobj.CustomNameType = ((GedcomLine)currentLine).Data;
							    break;
						    #endregion

						    #region // case NPFX
						    case "NPFX":
							    nameobj.Prefix = ReadText();
							    break;
						    #endregion

						    #region // case GIV
						    case "GIV":
							    nameobj.Names = ReadText();
							    break;
						    #endregion

						    #region // case NICK
						    case "NICK":
							    nameobj.Nickname = ReadText();
							    break;
						    #endregion

						    #region // case SURNPFX
						    case "SURNPFX":
							    nameobj.SurnamePrefix = ReadText();
							    break;
						    #endregion

						    #region // case SURN
						    case "SURN":
							    nameobj.Surname = ReadText();
							    break;
						    #endregion

						    #region // case NSFX
						    case "NSFX":
							    nameobj.Suffix = ReadText();
							    break;
						    #endregion

                            #region // case SOUR
                            case "SOUR":
							    // ReadSourceCitation consumes the citation's own child lines
							    // before returning the citation to add here.
							    nameobj.Citations.Citations.Add(ReadSourceCitation(main));
							    break;
						    #endregion

						    #region // case NOTE
						    case "NOTE":
							    // A note under a name is read through the note reader and stored
							    // on the name itself.
							    ParseGedcomNotes(main, nameobj);
							    break;
						    #endregion

							default:
								WriteLog("", null);
								break;
					    }
				    }
				    break;

				    default:
					    {
						    WriteLog("", null);
					    }
					    break;
				}
            }

			// The primary name is marked initialized only after all its children are read.
			// Inserting it at index 0 places it ahead of the aliases added during the loop.
			nameobj.IsInitialized = true;
			nameList.Insert(0, nameobj);

			return nameList;
        }
		#endregion

		// * Source Citation *

		private static Citation ReadSourceCitation(object main)
		{
			// Two forms are handled. In the pointer form (tag koo(47178) with IsPointer), the
			// citation gets a source id shared through sourceIds. In the inline form, a new Source
			// titled from ReadText is created, and its child lines fill that Source.
			Citation     citation;
			Source       src;

			int?  l;
			bool  isReference;
			string  tmp;

			citation = new Citation();
			src = new Source();
			l = ((GedcomLine)currentLine).Level;
			isReference = false;

			//pointer
			if (StringEquals(((GedcomLine)currentLine).Tag, koo(47178)) && ((GedcomLine)currentLine).IsPointer)
			{
				// The first citation of a pointer registers the freshly created src.Id under it.
				// Every later citation with the same pointer reuses that id, so all of them cite
				// one source.
				if (sourceIds.ContainsKey(((GedcomLine)currentLine).XRefPointer) == false)
				{
					sourceIds.Add(((GedcomLine)currentLine).XRefPointer, src.Id);
				}
				else
				{
					src.Id = sourceIds[((GedcomLine)currentLine).XRefPointer];
				}
				citation.Source = src.Id;
				isReference = true;
			}
			else
			{
				citation.Source = src.Id;
				src.Title = ReadText();
			}

			while (HasMoreLines() && !levelZeroReached)
			{
				MoveToNextLine();

				if (LevelAtMost(l))
					break;

				tmp = ((GedcomLine)currentLine).Tag;

				// For an inline source, only text and note tags are read, and they go to the
				// Source. Event, media, role, page, data and quality are read only for pointer
				// citations.
				if (!isReference)
				{
					if (StringEquals(tmp, koo(50890)))
					{
						src.Text = ReadText();
					}
					else if (StringEquals(tmp, koo(48728)))
					{
						ParseGedcomNotes(main, src);
					}
					else
					{
						WriteLog("", null);
					}
				}
				else if (StringEquals(tmp, koo(48360)))
				{
					// An event value that ReadSelection cannot match falls back to EventType.EVEN.
					citation.Event = ReadSelection<EventType>(((GedcomLine)currentLine).Data, EventType.EVEN);
				}
				else if (StringEquals(tmp, koo(48740)))
				{
					ReadMultimedia(main, citation);
				}
				else if (StringEquals(tmp, koo(51730)))
				{
					// The role value is upper-cased before comparison. A recognized value maps to
					// a fixed role, empty data maps to Blank, and anything else maps to Custom.
					// Reassigning tmp is harmless because the tag is re-read on each pass.
					tmp = (string)ToUpperInvariant(((GedcomLine)currentLine).Data);

					if (StringEquals(tmp, koo(51742)))
					{
						citation.RoleInEvent = CitationRole.CitationRoleCHIL;
					}
					else if (StringEquals(tmp, koo(46868)))
					{
						citation.RoleInEvent = CitationRole.CitationRoleHUSB;
					}
					else if (StringEquals(tmp, koo(46880)))
					{
						citation.RoleInEvent = CitationRole.CitationRoleWIFE;
					}
					else if (StringEquals(tmp, koo(51754)))
					{
						citation.RoleInEvent = CitationRole.CitationRoleMOTH;
					}
					else if (StringEquals(tmp, koo(51766)))
					{
						citation.RoleInEvent = CitationRole.CitationRoleFATH;
					}
					else if (tmp != null && GetLength(tmp) == 0)
					{
						citation.RoleInEvent = CitationRole.Blank;
					}
					else
					{
						citation.RoleInEvent = CitationRole.Custom;
						// When the raw data begins with the koo(51778) marker and ends with the
						// koo(51784) marker, one character is trimmed from each end (start 1,
						// length minus 2). A 6-character value therefore keeps its middle 4
						// characters.
						if (StartsWithOrdinal(((GedcomLine)currentLine).Data, koo(51778)) && EndsWithOrdinal(((GedcomLine)currentLine).Data, koo(51784)))
						{
							citation.CustomRole = (string)SubstringOf(((GedcomLine)currentLine).Data, 1, GetTextLength(((GedcomLine)currentLine).Data) - 2);
						}
						else
						{
							citation.CustomRole = ((GedcomLine)currentLine).Data;
						}
					}
				}
				else if (StringEquals(tmp, koo(51684)))
				{
					citation.Page = ReadText();
				}
				else if (StringEquals(tmp, koo(48728)))
				{
					ParseGedcomNotes(main, citation);
				}
				else if (StringEquals(tmp, koo(50902)))
				{
					ReadSourceCitationData(citation);
				}
				else if (StringEquals(tmp, koo(51696)))
				{
					citation.Quality = GedcomTypeHelper.ParseGedcomQualityAssessment(((GedcomLine)currentLine).Data);
				}
				else
				{
					WriteLog("", null);
				}
			}

			// Only inline sources are added to SourceCollection here. Pointer citations carry just
			// the id taken from sourceIds.
			if (!isReference)
				((DataCollection)main).SourceCollection.Add(src);

			return citation;
		}

        #region // * Personal Data *

        /// <summary>
        /// Reads the children of a citation's data line into Text and Date. The argument is cast to
        /// Citation, so it must be one.
        /// </summary>
        private static void ReadSourceCitationData(object citation)
        {
            int? lDataLevel;
            string tmp;

            lDataLevel = ((GedcomLine)currentLine).Level;

            while (HasMoreLines() && !levelZeroReached)
            {
                MoveToNextLine();

                if (LevelAtMost(lDataLevel))
                    break;

                tmp = ((GedcomLine)currentLine).Tag;

                if (StringEquals(tmp, koo(50890)))
                {
                    ((Citation)citation).Text = ReadText();
                }
                else
                    if (StringEquals(tmp, koo(47220)))
                {
                    ((Citation)citation).Date = GedcomTypeHelper.ParseGedcomDate(((GedcomLine)currentLine).Data);
                }
                else
                {
                    WriteLog("", null);
                }
            }
        }

        #endregion

		// **** PersonalObjeData ****
		private static void ReadMultimedia(object main, object member)
        {
            // Reads a media block for member. Each koo(48886) line at level+1 starts a new
            // GedcomObje, and lines at level+2 and level+3 set type, title or media type on the
            // current object. Lines deeper than level+3 are skipped without a WriteLog call.
            GedcomObje geobj;
            int? level;
            int? l;
            bool isReference;
            List<GedcomObje> gedcomobjeList;
            int objCount;
            string strTemp;
            string tag;

            geobj = new GedcomObje();
            level = ((GedcomLine)currentLine).Level;
            isReference = false;
            gedcomobjeList = new List<GedcomObje>();

            if (member != null && StringEquals(((GedcomLine)currentLine).Tag, koo(48740)) && ((GedcomLine)currentLine).IsPointer)
            {
                // The key joins the member's Id, a separator and the pointer. The same media
                // pointer under two members therefore gets two entries, while a repeat under one
                // member is stored once.
                string key = (string)ConcatThree(((ObjectBase)member).Id, koo(33910), ((GedcomLine)currentLine).XRefPointer);
                if (objectPointers.ContainsKey(key) == false)
                    objectPointers.Add(key, ((GedcomLine)currentLine).XRefPointer);
                isReference = true;
            }

            objCount = 0;
            strTemp = string.Empty;

            while (HasMoreLines() && !levelZeroReached)
            {
                MoveToNextLine();

                if (LevelAtMost(level))
                    break;

                l = ((GedcomLine)currentLine).Level;

                if (l == level + 1)
                {
                    tag = ((GedcomLine)currentLine).Tag;

                    if (StringEquals(tag, koo(48886)))
                    {
                        // The first path line fills the initial object. Each later one pushes the
                        // current object to the list and starts a fresh one. With the final add
                        // after the loop, two path lines yield two objects.
                        objCount++;
                        if (objCount > 1)
                        {
                            gedcomobjeList.Add(geobj);
                            geobj = new GedcomObje();
                        }
                        geobj.Path = ReadText();
                    }
                    else if (StringEquals(tag, koo(48932)) || StringEquals(tag, koo(48348)))
                    {
                        geobj.SourceType = ((GedcomLine)currentLine).Data;
                    }
                    else if (StringEquals(tag, koo(49778)))
                    {
                        // strTemp keeps the last title seen at level+1, for use when the objects
                        // are attached.
                        strTemp = ReadText();
                        geobj.Title = strTemp;
                    }
                    else if (StringEquals(tag, koo(48728)))
                    {
                        ParseGedcomNotes(main, geobj);
                    }
                    else
                    {
                        WriteLog("", null);
                    }
                }
                else if (l == level + 2)
                {
                    tag = ((GedcomLine)currentLine).Tag;

                    if (StringEquals(tag, koo(48932)) || StringEquals(tag, koo(48348)))
                    {
                        geobj.SourceType = ((GedcomLine)currentLine).Data;
                    }
                    else if (StringEquals(tag, koo(49778)))
                    {
                        geobj.Title = ReadText();
                    }
                    else if (StringEquals(tag, koo(51294)))
                    {
                        geobj.MediaType = ReadSelection<SourceMediaType>(((GedcomLine)currentLine).Data, SourceMediaType.Blank);
                    }
                    else
                    {
                        WriteLog("", null);
                    }
                }
                else if (l == level + 3)
                {
                    tag = ((GedcomLine)currentLine).Tag;

                    if (StringEquals(tag, koo(51294)))
                    {
                        geobj.MediaType = ReadSelection<SourceMediaType>(((GedcomLine)currentLine).Data, SourceMediaType.Blank);
                    }
                    else
                    {
                        WriteLog("", null);
                    }
                }
            }

            // The current object is always added, even when no path line was seen, so the list
            // holds at least one object.
            gedcomobjeList.Add(geobj);

            // For a pointer the objects are collected but not attached. The link was already
            // recorded in objectPointers under the member's key.
            if (isReference)
                return;

			foreach (GedcomObje g in gedcomobjeList)
			{
				// A non-empty level+1 title is applied to every object, replacing any title set at
				// level+2.
				if (!IsNullOrEmpty(strTemp))
				{
					g.Title = strTemp;
				}
				// Each object is handed to HandleMediaObject together with main and member.
				HandleMediaObject(main, member, g);
			}
        }
    }
}
