/*
 * Reads the lines under one individual record and one source record from a parsed line stream and
 * builds a Gedcom5.Individual or Gedcom5.Source2 from them. Both methods follow the same pattern.
 * They note the level of the opening line and take a key from the matching dictionary. They then
 * loop over following lines until one is at the same or a shallower level, or a top-level line is
 * reached. Each line's tag is looked up in a tag table and dispatched by its kind. The finished
 * object is stored in individualsById or sourcesById, the state shared with the rest of the
 * partial class.
 */
using System.Collections.Generic;
using System.Linq;
using Core;
using Core.Contexts;
using Graph;
using Gedcom5 = Gedcom2.Gedcom5;
using IndividualTag = Graph.TagTables.IndividualTag;
using SourceTag = Graph.TagTables.SourceTag;

namespace FamilyTreeExport
{
	internal partial class RecordReader : GedcomImporter<SpacedTextParser>
	{
		private static void ReadIndividualRecord()
		{
			// Level of the opening line; only lines with a strictly greater level belong to this
			// record. For example, with a record at level 0, a following line at level 1 is read
			// and the next line at level 0 ends the loop.
			byte? level = GetCurrentRecord().Level;
			var individual = new Gedcom5.Individual();
			// The key is taken before any tags are read, so a record with no lines still ends up
			// in individualsById under its own key.
			individual.Id = GetUniqueKeyOrDefault<Gedcom5.Individual>(individualsById);

			while (HasPendingItems() && !GetIsTopLevel())
			{
				// The level check below is made on whichever record is current after FlushItem,
				// not on the line the loop started from.
				FlushItem();
				byte? currentLevel = GetCurrentRecord().Level;
				// Because both levels are nullable, the comparison is false if either is null, so
				// a line without a level does not end the record.
				if (currentLevel <= level)
					break;

				TagTables.TagDefinition<IndividualTag> definition;
				// A tag that is missing from IndividualTags or not allowed at this depth is passed
				// to ReadRecords, and the loop goes on with the next line.
				if (!IsInRangeForCurrentLevel<IndividualTag>(TagTables.IndividualTags, level, out definition))
				{
					ReadRecords();
					continue;
				}

				switch (definition.Kind)
				{
					case IndividualTag.Image:
						// The Image, Video, Audio and Document cases each build their object link
						// with a different CreateFromIndex argument, while Media passes a string
						// from StringTable.
						individual.GetObjectLinks().Add(ReadObjectLink(CreateFromIndex(43368)));
						break;
					case IndividualTag.Privacy:
						WriteRecord(individual.GetRestriction());
						break;
					case IndividualTag.Private:
						individual.IsPrivate = RunReadPrivacyFlag();
						break;
					case IndividualTag.ReadOnly:
						individual.IsReadOnly = RunReadPrivacyFlag();
						break;
					case IndividualTag.Name:
						ReadPersonNames(individual, false);
						break;
					case IndividualTag.Sex:
						ReadCitations(individual);
						break;
					case IndividualTag.Event:
					case IndividualTag.Attribute:
						individual.Facts.Add((Gedcom5.Event)RunReadEvent(false, definition.Tag, definition.Description));
						break;
					// Death clears IsLiving before it adds the fact, so among Living, Alive,
					// Deceased and Death, the last one read decides IsLiving.
					case IndividualTag.Death:
						individual.IsLiving = false;
						individual.Facts.Add((Gedcom5.Event)RunReadEvent(false, definition.Tag, definition.Description));
						break;
					case IndividualTag.Baptism:
					case IndividualTag.Endowment:
						individual.GetOrdinances().Add(ReadOrdinance(false, definition.Tag));
						break;
					case IndividualTag.ChildFamily:
						individual.GetFamilyLinks().Add(BuildStatusNoteBundle());
						break;
					case IndividualTag.Alias:
						individual.GetAliases().Add(BuildNoteBundle());
						break;
					case IndividualTag.Association:
						// An association is collected only when the current line has a hierarchy
						// link; otherwise the line takes the same ReadRecords path as an unknown
						// tag. FamilyName, Reservation and Title use the same check.
						if (HasHierarchyLink(GetCurrentRecord()))
							CollectAssociations(individual.Associations);
						else
							ReadRecords();
						break;
					case IndividualTag.Multimedia:
						individual.Multimedia.Add(ReadMultimediaLink());
						break;
					case IndividualTag.Change:
						ParseDateParts(individual);
						break;
					case IndividualTag.Note:
						individual.Notes.Add((Gedcom5.Note)RunReadNote());
						break;
					case IndividualTag.Source:
						individual.Citations.Add((Gedcom5.SourceCitation)RunReadCitation());
						break;
					case IndividualTag.Address:
						var address = new Gedcom5.Address();
						ReadAddress(address);
						individual.GetAddresses().Add(address);
						break;
					case IndividualTag.Phone:
						individual.GetOccupations().Add((string)ReadNextValue());
						break;
					case IndividualTag.Fax:
						individual.GetReligions().Add((string)ReadNextValue());
						break;
					case IndividualTag.Website:
						individual.GetMilitaryServices().Add((string)ReadNextValue());
						break;
					case IndividualTag.Email:
						individual.GetEducations().Add((string)ReadNextValue());
						break;
					case IndividualTag.Residence:
						ApplyAddressDetails(individual);
						break;
					case IndividualTag.Label:
						RunReadChangeRecord(GetIndividualChangeRecord(individual));
						break;
					case IndividualTag.Ignored:
						ReadRecords();
						break;
					case IndividualTag.Nickname:
						// An enabled Nickname line is stored as a plain string, and any other is
						// parsed as a full name with the second argument true, unlike the Name
						// case.
						if (GetCurrentRecord().GetIsEnabled())
							individual.GetNicknames().Add((string)GetHierarchyName(GetCurrentRecord()));
						else
							ReadPersonNames(individual, true);
						break;
					case IndividualTag.Media:
						individual.GetObjectLinks().Add((Gedcom5.ObjectLink)RunReadObjectLink(Localization3.StringTable.GetString(43326)));
						break;
					case IndividualTag.FamilyName:
						if (HasHierarchyLink(GetCurrentRecord()))
							individual.GetFamilyNames().Add((string)GetHierarchyName(GetCurrentRecord()));
						else
							ReadRecords();
						break;
					case IndividualTag.Document:
						individual.GetObjectLinks().Add((Gedcom5.ObjectLink)RunReadObjectLink(CreateFromIndex(38608)));
						break;
					case IndividualTag.Reservation:
						if (HasHierarchyLink(GetCurrentRecord()))
							individual.GetReservations().Add((string)GetHierarchyName(GetCurrentRecord()));
						else
							ReadRecords();
						break;
					case IndividualTag.Video:
						individual.GetObjectLinks().Add(ReadObjectLink(CreateFromIndex(39072)));
						break;
					case IndividualTag.Audio:
						individual.GetObjectLinks().Add(ReadObjectLink(CreateFromIndex(43378)));
						break;
					case IndividualTag.Title:
						if (HasHierarchyLink(GetCurrentRecord()))
							individual.GetTitles().Add((string)GetHierarchyName(GetCurrentRecord()));
						else
							ReadRecords();
						break;
					case IndividualTag.FamilyCrest:
						individual.FamilyCrest = ReadCurrentName();
						break;
					case IndividualTag.HairColor:
						WriteRecord(GetHairColor(individual));
						break;
					case IndividualTag.SkinColor:
						WriteRecord(individual.GetSkinColor());
						break;
					case IndividualTag.BloodGroup:
						WriteRecord(individual.BloodGroup);
						break;
					case IndividualTag.Detail:
						WriteRecord(GetIndividualEyeColor(individual));
						break;
					case IndividualTag.RecordState:
						RunReadEntryList(individual);
						break;
					case IndividualTag.Validation:
						RunReadFeatures(individual);
						break;
					case IndividualTag.Entries:
						ReadEntries(individual);
						break;
					case IndividualTag.EndOfTree:
						SetIsEndOfTree(individual, RunReadPrivacyFlag());
						break;
					case IndividualTag.FlagOne:
						individual.Flag1 = RunReadPrivacyFlag();
						break;
					case IndividualTag.FlagTwo:
						individual.Flag2 = ReadPrivacyFlag();
						break;
					case IndividualTag.FlagThree:
						individual.Flag3 = RunReadPrivacyFlag();
						break;
					case IndividualTag.FlagFour:
						individual.Flag4 = ReadPrivacyFlag();
						break;
					case IndividualTag.FlagFive:
						individual.Flag5 = ReadPrivacyFlag();
						break;
					case IndividualTag.FlagSix:
						individual.Flag6 = RunReadPrivacyFlag();
						break;
					case IndividualTag.FlagSeven:
						individual.Flag7 = ReadPrivacyFlag();
						break;
					case IndividualTag.FlagEight:
						individual.Flag8 = RunReadPrivacyFlag();
						break;
					case IndividualTag.FlagNine:
						individual.Flag9 = RunReadPrivacyFlag();
						break;
					case IndividualTag.Living:
						individual.IsLiving = RunReadPrivacyFlag();
						break;
					case IndividualTag.Alive:
						individual.IsLiving = true;
						break;
					case IndividualTag.Deceased:
						individual.IsLiving = false;
						// Deceased also stores the value read by ReadValue3 as the death text.
						SetDeathText(individual, ReadValue3());
						break;
					default:
						ReadRecords();
						break;
				}
			}

			// A later record with the same key overwrites the earlier one in individualsById rather
			// than raising an error.
			individualsById[(string)GetPersonId(individual)] = individual;
		}

		/// <summary>
		/// Reads one source record with the same level rules as ReadIndividualRecord. Its key is taken
		/// before the loop, and the record is stored in sourcesById after the loop.
		/// </summary>
		private static void ReadSourceRecord()
		{
			byte? level = GetCurrentRecord().Level;
			var source = new Gedcom5.Source2();
			// The key is drawn from sourcesById, so source keys are unique only against other
			// sources, not against individuals.
			SetCitationId(source, GetUniqueKeyOrDefault<Gedcom5.Source2>(sourcesById));

			while (HasPendingItems() && !GetIsTopLevel())
			{
				FlushItem();
				byte? currentLevel = GetCurrentRecord().Level;
				if (currentLevel <= level)
					break;

				TagTables.TagDefinition<SourceTag> definition;
				// Lines that fail the level or table check are handed to ReadRecords, as in
				// ReadIndividualRecord.
				if (!IsInRangeForCurrentLevel<SourceTag>(TagTables.SourceTags, level, out definition))
				{
					ReadRecords();
					continue;
				}

				switch (definition.Kind)
				{
					case SourceTag.Author:
						SetCitationAuthor(source, ReadCurrentValue());
						break;
					case SourceTag.Title:
					// Title and Name both write the title, so if both appear, the later one
					// overwrites the earlier.
					case SourceTag.Name:
						SetCitationTitle(source, ReadCurrentValue());
						break;
					case SourceTag.Abbreviation:
						SetCitationAbbreviation(source, ReadValue());
						break;
					case SourceTag.Repository:
						source.RepositoryCitations.Add(ReadRepositoryCitation());
						break;
					case SourceTag.CallNumber:
						// A call number is attached only when there is exactly one repository
						// citation so far. With zero or two or more, there is no single target and
						// the line is skipped. For example, two Repository lines followed by a
						// CallNumber give a count of 2, and the call number is dropped.
						if (GetRepositoryCitationCount(source.RepositoryCitations) != 1)
						{
							AdvanceCursor();
							break;
						}
						// The count was just checked to be 1, so First returns that single
						// citation.
						Gedcom5.RepositoryCitation repositoryCitation = source.RepositoryCitations.First();
						var callNumber = new Gedcom5.SourceCallNumber();
						SetCallNumber(callNumber, ReadValue3());
						repositoryCitation.GetCallNumbers().Add(callNumber);
						break;
					case SourceTag.Publisher:
						SetCitationPublisher(source, ReadFullValue());
						break;
					case SourceTag.Text:
						((Gedcom5.Note)GetCitationText(source)).Text = (string)ReadCurrentValue();
						break;
					case SourceTag.Note:
						source.Notes.Add((Gedcom5.Note)RunReadNote());
						break;
					case SourceTag.Multimedia:
						source.Multimedia.Add(ReadMultimediaLink());
						break;
					case SourceTag.Data:
						RunReadSourceData(source.Data);
						break;
					case SourceTag.Date:
						SetCitationDate(source, ReadSimpleValue());
						break;
					case SourceTag.Summary:
						RunReadChangeRecord(GetCitationSummary(source));
						break;
					case SourceTag.Media:
						source.GetObjectLinks().Add(ReadObjectLink(Localization3.StringTable.GetString(43326)));
						break;
					case SourceTag.Image:
						source.GetObjectLinks().Add((Gedcom5.ObjectLink)RunReadObjectLink(CreateFromIndex(43368)));
						break;
					case SourceTag.Document:
						source.GetObjectLinks().Add(ReadObjectLink(CreateFromIndex(38608)));
						break;
					case SourceTag.Custom:
						// A custom line becomes an Extension holding the raw tag, the trimmed
						// hierarchy path as Level, and the line's value, so a tag not known to the
						// table is still kept.
						List<Gedcom5.Extension> extensions = source.GetExtensions();
						var extension = new Gedcom5.Extension();
						SetExtensionTag(extension, GetCurrentRecord().Tag);
						extension.Level = ((string)GetHierarchyPath(GetCurrentRecord())).Trim();
						SetExtensionData(extension, ReadCurrentValue());
						extensions.Add(extension);
						break;
					default:
						// Unlike the individual reader, tags that are in the table but not handled
						// here move the cursor with AdvanceCursor instead of ReadRecords.
						AdvanceCursor();
						break;
				}
			}

			// The record is stored under the key held by the source after reading; a second source
			// with the same key replaces the first.
			sourcesById[(string)GetCitationId(source)] = source;
		}
	}
}
