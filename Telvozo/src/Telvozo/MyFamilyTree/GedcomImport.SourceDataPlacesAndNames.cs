/*
 * Reads GEDCOM sub-records for sources, repository citations, places and personal names. Each
 * method starts on a parent line and consumes the deeper lines after it until LevelAtMost reports
 * the record has ended or the input runs out. All of them share the current line in aesc, which
 * MoveToNextLine advances, along with the flags tested in each loop, so a caller must leave aesc
 * on the parent tag. Unexpected tags and levels are logged with an empty message and skipped
 * instead of stopping the import.
 */
using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
	partial class GedcomImport
	{
		#region Private Functions
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void ReadSourceData(object context, object source)
		{
			// The level is captured before advancing so that the loop can detect when a following
			// line no longer belongs to this record.
			int? level = ((GedcomLine)aesc).Level;
			// Notes collect in this scratch Source and are copied into source.DataNotes after the
			// loop, while events and the agency are written straight into source.
			Source data = new Source();
			while (HasMoreLines() && !aesl)
			{
				MoveToNextLine();

				if (LevelAtMost(level)) { break; }

				int? lineLevel = ((GedcomLine)aesc).Level;
				// Only level-2 children are dispatched by tag; a line at any other level is logged
				// and ignored.
				if (lineLevel == 2)
				{
					string tag = ((GedcomLine)aesc).Tag;
					if (aevn(tag, aevm(22416))) { ReadEvent(((Source)source).DataEvents); }
					else if (aevn(tag, aevm(149140))) { ((Source)source).ResponsibleAgency = ReadText(); }
					else if (aevn(tag, aevm(48728))) { ReadNote(context, data); }
					else { WriteLog("", default(long?)); }
				}
				else
				{
					WriteLog("", default(long?));
				}
			}
			// The merge runs once, after every child line has been read, even when no note was
			// found.
			CollectionExtensions.Add<Note>(((Source)source).DataNotes.Notes, data.Notes.Notes);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void ReadRepositoryCitation(object context, object source)
		{
			int? level = ((GedcomLine)aesc).Level;
			SourceRepositoryCitation citation = new SourceRepositoryCitation();
			// aers maps a cross-reference pointer to a repository Id, so later citations of the
			// same pointer reuse the Id. A first sighting creates a new Repository just to obtain
			// its Id.
			if (!aers.ContainsKey(((GedcomLine)aesc).XRefPointer))
			{
				Repository repository = new Repository();
				aers.Add(((GedcomLine)aesc).XRefPointer, repository.Id);
				citation.Repository = repository.Id;
			}
			else
			{
				citation.Repository = aers[((GedcomLine)aesc).XRefPointer];
			}

			while (HasMoreLines() && !aesl)
			{
				MoveToNextLine();

				if (LevelAtMost(level)) { break; }

				int? lineLevel = ((GedcomLine)aesc).Level;
				if (lineLevel != 2)
				{
					WriteLog("", default(long?));
					continue;
				}

				string tag = ((GedcomLine)aesc).Tag;
				if (aevn(tag, aevm(48728)))
				{
					ReadNote(context, citation);
				}
				else if (aevn(tag, aevm(149188)))
				{
					// A call number may be followed by a media-type line, so the next line is read
					// ahead. If its tag does not match, aesg is cleared and the media type stays
					// Blank.
					var number = ReadText();
					var mediaType = SourceMediaType.Blank;
					MoveToNextLine();
					if (aevn(((GedcomLine)aesc).Tag, aevm(149200)))
					{
						// Blank is passed to ParseEnum as the fallback value.
						mediaType = ParseEnum<SourceMediaType>(ReadText(), SourceMediaType.Blank);
					}
					else
					{
						aesg = false;
					}
					citation.CallNumbers.Add(new CallNumber { Number = number, MediaType = mediaType });
				}
				else
				{
					WriteLog("", default(long?));
				}
			}

			((Source)source).Repositories.Add(citation);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void SkipSubLines()
		{
			// Reads past every line beneath the current one without using them. aesc is left on
			// the line that stopped the loop.
			int? level = ((GedcomLine)aesc).Level;
			while (HasMoreLines() && !aesl)
			{
				MoveToNextLine();

				if (LevelAtMost(level)) { break; }
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void ReadPlace(object context, object place)
		{
			// The description comes from the current line's own text and is set before any child
			// lines are read.
			int? level = ((GedcomLine)aesc).Level;
			((Place)place).Description = ReadText();
			while (HasMoreLines() && !aesl)
			{
				MoveToNextLine();

				if (LevelAtMost(level)) { break; }

				int? lineLevel = ((GedcomLine)aesc).Level;
				// Children at levels 2 to 4 are accepted, so coordinates nested under an
				// intermediate tag are still found. The tag aevm(51492) passes silently, and
				// Latitude and Longitude keep the raw Data string.
				if (lineLevel == 2 || lineLevel == 3 || lineLevel == 4)
				{
					string tag = ((GedcomLine)aesc).Tag;
					if (aevn(tag, aevm(150266))) { ((Place)place).Latitude = ((GedcomLine)aesc).Data; }
					else if (aevn(tag, aevm(99606))) { ((Place)place).Longitude = ((GedcomLine)aesc).Data; }
					else if (aevn(tag, aevm(48728))) { ReadNote(context, (ObjectBaseWithNote)place); }
					else if (!aevn(tag, aevm(51492))) { WriteLog("", default(long?)); }
				}
				else
				{
					WriteLog("", default(long?));
				}
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static System.Collections.Generic.IEnumerable<Name> ReadNames(object context)
		{
			System.Collections.Generic.List<Name> names = new System.Collections.Generic.List<Name>();
			// The primary name stays uninitialised while its sub-tags are applied and is marked
			// initialised at the end.
			Name name = new Name { IsInitialized = false };
			int? level = ((GedcomLine)aesc).Level;
			GedcomTypeHelper.ParseGedcomName(ReadText(), name);
			while (HasMoreLines() && !aesl)
			{
				MoveToNextLine();

				if (LevelAtMost(level)) { break; }

				int? lineLevel = ((GedcomLine)aesc).Level;
				if (lineLevel != 2)
				{
					WriteLog("", default(long?));
					continue;
				}

				string tag = ((GedcomLine)aesc).Tag;
				// Each of these tags yields a separate Name appended to the list; the primary name
				// is left unchanged.
				if (tag == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(152958))
				{
					var married = new Name { IsInitialized = false, Surname = ((GedcomLine)aesc).Data, NameType = NameType.Married };
					married.IsInitialized = true;
					names.Add(married);
				}
				else if (tag == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(152650) || tag == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(152974))
				{
					var aka = new Name { IsInitialized = false, Names = ((GedcomLine)aesc).Data, NameType = NameType.Aka };
					aka.IsInitialized = true;
					names.Add(aka);
				}
				else if (tag == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(150146)) { name.Patronymic = ReadText(); }
				else if (tag == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(150160)) { name.Matronymic = ReadText(); }
				else if (tag == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(150074)) { name.Prefix = ReadText(); }
				else if (tag == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(150086)) { name.Names = ReadText(); }
				else if (tag == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(150098)) { name.Nickname = ReadText(); }
				else if (tag == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(150110)) { name.SurnamePrefix = ReadText(); }
				else if (tag == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(150122)) { name.Surname = ReadText(); }
				else if (tag == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(150134)) { name.Suffix = ReadText(); }
				else if (tag == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(48728)) { ReadNote(context, name); }
				else if (tag == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(47906)) { name.Citations.Citations.Add(importCitation((DataCollection)context)); }
				else if (tag == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(51308))
				{
					name.NameType = GedcomTypeHelper.ParseGedcomNameType(((GedcomLine)aesc).Data);
					// When the parsed type is Custom, the raw text is also kept in CustomNameType
					// so that the value is not lost.
					if (name.NameType == NameType.Custom)
					{
						name.CustomNameType = ((GedcomLine)aesc).Data;
					}
				}
				else
				{
					WriteLog("", default(long?));
				}
			}
			name.IsInitialized = true;
			// Inserting at index 0 puts the primary name first, ahead of any married or aka names
			// added during the loop. A name line with no children returns a one-element list.
			names.Insert(0, name);
			return names;
		}

		#endregion

	}
}
