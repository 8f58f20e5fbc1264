/*
 * Reads the nested lines under header records of a GEDCOM-style input and stores their values on
 * the current context's source information, or on new alias, family-link and address objects. Each
 * method notes the level of the record it starts on and moves line by line. It returns as soon as
 * a line is at or below that level, and it acts only on tags that the relevant table accepts for
 * the current level. Unknown or unhandled tags are skipped, so one call takes in one sub-tree.
 * ReadHeaderSource passes its corporation and data children to ApplyContactDetails and
 * ApplyTagEntries, which go on from the same cursor.
 */
using System;
using System.Collections.Generic;
using Core;
using Core.Contexts;
using Gedcom2;
using Graph;

namespace FamilyTreeExport
{
	internal partial class RecordReader : GedcomImporter<SpacedTextParser>
	{
		internal static void ReadCharacterSet()
		{
			// The starting level bounds the loop. For a level-1 record with level-2 children, the
			// next level-1 or level-0 line ends this method.
			byte? level = GedcomImporter<SpacedTextParser>.GetCurrentRecord().Level;
			SetHeaderEncoding(currentContext, ReadCurrentValue());
			// Besides the level check, the loop also stops when input runs out or a context
			// becomes active.
			while (HasPendingItems() && !HasActiveContext())
			{
				FlushItem();
				if (GedcomImporter<SpacedTextParser>.IsLevelAtOrBelow(level))
				{
					return;
				}
				Dictionary<string, TagTables.TagDefinition<TagTables.ItemCode>> dictionary = TagTables.ItemCodeTags;
				// Tags the table does not accept at this level go to ReadRecords here, while the
				// sibling methods only advance the cursor.
				if (!IsInRangeForCurrentLevel(dictionary, level, out var value))
				{
					GedcomImporter<SpacedTextParser>.ReadRecords();
					continue;
				}

				if (value.Kind == TagTables.ItemCode.Language)
				{
					SetHeaderLanguage(currentContext, ReadCurrentValue());
				}
				else
				{
					// Item codes other than language are stepped over without being stored.
					AdvanceCursor();
				}
			}
		}

		internal static void ReadHeaderSource()
		{
			byte? level = GedcomImporter<SpacedTextParser>.GetCurrentRecord().Level;
			// The source value on the record's own line is stored before any child line is read.
			SetSourceInfoSource(GetSourceReference(currentContext), ReadValue3());
			while (GedcomImporter<SpacedTextParser>.HasMoreLines() && !HasActiveContext())
			{
				FlushItem();
				if (GedcomImporter<SpacedTextParser>.IsLevelAtOrBelow(level))
				{
					return;
				}
				Dictionary<string, TagTables.TagDefinition<TagTables.FieldKind>> dictionary = TagTables.FieldKindTags;
				if (!IsInRangeForCurrentLevel(dictionary, level, out var value))
				{
					AdvanceCursor();
					continue;
				}

				// The Other kind consumes nothing further on this pass. Unmatched kinds are handed
				// to ReadRecords.
				switch (value.Kind)
				{
					case TagTables.FieldKind.Corporation:
						ApplyContactDetails();
						break;
					case TagTables.FieldKind.Data:
						ApplyTagEntries();
						break;
					case TagTables.FieldKind.Version:
						SetSourceInfoVersion(GetSourceReference(currentContext), GedcomImporter<SpacedTextParser>.ReadSimpleValue());
						break;
					case TagTables.FieldKind.Name:
						// This cast requires currentContext to be a Gedcom5.Header2. Any other
						// type throws InvalidCastException.
						SetSourceInfoName(((Gedcom5.Header2)currentContext).Source, GedcomImporter<SpacedTextParser>.ReadSimpleValue());
						break;
					case TagTables.FieldKind.Other:
						break;
					default:
						GedcomImporter<SpacedTextParser>.ReadRecords();
						break;
				}
			}
		}

		internal static void ApplyContactDetails()
		{
			byte? level = GedcomImporter<SpacedTextParser>.GetCurrentRecord().Level;
			// The vendor comes from the corporation line itself; its child lines supply the
			// contact entries.
			SetSourceInfoVendor(GetSourceReference(currentContext), ReadNextValue());
			// Unlike the other loops, this one stops at a top-level line rather than on an active
			// context.
			while (HasPendingItems() && !GedcomImporter<SpacedTextParser>.GetIsTopLevel())
			{
				FlushItem();
				if (GedcomImporter<SpacedTextParser>.IsLevelAtOrBelow(level))
				{
					return;
				}
				Dictionary<string, TagTables.TagDefinition<TagTables.ContactKind>> dictionary = TagTables.ContactKindTags;
				if (!IsInRangeForCurrentLevel(dictionary, level, out var value))
				{
					AdvanceCursor();
					continue;
				}

				switch (value.Kind)
				{
					case TagTables.ContactKind.Address:
						// The address is filled in place on the object that GetSourceInfoAddress
						// returns.
						ReadAddress(GetSourceInfoAddress(GetSourceReference(currentContext)));
						break;
					case TagTables.ContactKind.Phone:
						{
							// Phone and email go through the Header2 cast, and fax and website
							// through the SendingSystem cast. A mismatched type throws
							// InvalidCastException, and a null value passes the string cast and is
							// added.
							string phone = (string)ReadNextValue();
							((Gedcom5.Header2)currentContext).Source.GetPhones().Add(phone);
							break;
						}
					case TagTables.ContactKind.Fax:
						{
							string fax = (string)ReadNextValue();
							((Gedcom5.SendingSystem)GetSourceReference(currentContext)).GetFaxes().Add(fax);
							break;
						}
					case TagTables.ContactKind.Website:
						{
							string website = (string)ReadNextValue();
							((Gedcom5.SendingSystem)GetSourceReference(currentContext)).GetWebsites().Add(website);
							break;
						}
					case TagTables.ContactKind.Email:
						{
							string email = (string)ReadNextValue();
							((Gedcom5.Header2)currentContext).Source.GetEmails().Add(email);
							break;
						}
					default:
						AdvanceCursor();
						break;
				}
			}
		}

		internal static void ApplyTagEntries()
		{
			byte? level = GedcomImporter<SpacedTextParser>.GetCurrentRecord().Level;
			SetSourceInfoData(((Gedcom5.Header2)currentContext).Source, ReadNextValue());
			while (HasPendingItems() && !HasActiveContext())
			{
				// This loop advances with ReadNextRecord, where the other loops call FlushItem.
				GedcomImporter<SpacedTextParser>.ReadNextRecord();
				if (GedcomImporter<SpacedTextParser>.IsLevelAtOrBelow(level))
				{
					return;
				}
				Dictionary<string, TagTables.TagDefinition<TagTables.TagKind>> dictionary = TagTables.TagKindTags;
				if (!IsInRangeForCurrentLevel(dictionary, level, out var value))
				{
					AdvanceCursor();
					continue;
				}

				switch (value.Kind)
				{
					case TagTables.TagKind.Date:
						// The date children are read into the timestamp object that the source
						// information already holds.
						ReadTimeStamp(GetSourceInfoDate(GetSourceReference(currentContext)));
						break;
					case TagTables.TagKind.Copyright:
						SetSourceInfoCopyright(GetSourceReference(currentContext), ReadValue3());
						break;
					default:
						AdvanceCursor();
						break;
				}
			}
		}

		internal static Gedcom5.Alias BuildNoteBundle()
		{
			byte? level = GedcomImporter<SpacedTextParser>.GetCurrentRecord().Level;
			Gedcom5.Alias alias = new Gedcom5.Alias();
			// The title on the starting line becomes the alias. The loop then only appends notes.
			alias.SetAlias((string)ReadTitle());
			while (GedcomImporter<SpacedTextParser>.HasMoreLines() && !HasActiveContext())
			{
				FlushItem();
				if (GedcomImporter<SpacedTextParser>.IsLevelAtOrBelow(level))
				{
					break;
				}
				Dictionary<string, TagTables.TagDefinition<TagTables.NoteCategory>> dictionary = TagTables.NoteCategoryTags;
				if (!IsInRangeForCurrentLevel(dictionary, level, out var value))
				{
					AdvanceCursor();
					continue;
				}

				if (value.Kind == TagTables.NoteCategory.Note)
				{
					// RunReadNote's result is cast to Note. Any other record type throws
					// InvalidCastException.
					Gedcom5.Note note = (Gedcom5.Note)RunReadNote();
					alias.Notes.Add(note);
				}
				else
				{
					AdvanceCursor();
				}
			}
			// The alias is returned even when input ends mid-record, with whatever notes were read
			// so far.
			return alias;
		}

		internal static Gedcom5.FamilyLink BuildStatusNoteBundle()
		{
			byte? level = GedcomImporter<SpacedTextParser>.GetCurrentRecord().Level;
			Gedcom5.FamilyLink familyLink = new Gedcom5.FamilyLink();
			// The starting line's title becomes the family id. Relation and status are written
			// into objects the link already holds.
			familyLink.SetFamilyId((string)ReadTitle());
			while (HasPendingItems() && !HasActiveContext())
			{
				FlushItem();
				if (GedcomImporter<SpacedTextParser>.IsLevelAtOrBelow(level))
				{
					break;
				}
				Dictionary<string, TagTables.TagDefinition<TagTables.NoteKind2>> dictionary = TagTables.NoteKind2Tags;
				if (!IsInRangeForCurrentLevel(dictionary, level, out var value))
				{
					AdvanceCursor();
					continue;
				}

				switch (value.Kind)
				{
					case TagTables.NoteKind2.Relation:
						WriteRole(familyLink.GetRelationType());
						break;
					case TagTables.NoteKind2.Status:
						// Status is passed as a property, while relation comes from
						// GetRelationType. Both are filled in place by WriteRole.
						WriteRole(familyLink.Status);
						break;
					case TagTables.NoteKind2.Note:
						{
							Gedcom5.Note note = (Gedcom5.Note)RunReadNote();
							familyLink.Notes.Add(note);
							break;
						}
					default:
						AdvanceCursor();
						break;
				}
			}
			return familyLink;
		}

		internal static void ApplyAddressDetails(object individual)
		{
			byte? level = GedcomImporter<SpacedTextParser>.GetCurrentRecord().Level;
			// One Address is created per call and added to the individual after the loop, even if
			// no address child appears.
			Gedcom5.Address address = new Gedcom5.Address();
			while (HasPendingItems() && !HasActiveContext())
			{
				FlushItem();
				if (GedcomImporter<SpacedTextParser>.IsLevelAtOrBelow(level))
				{
					break;
				}
				Dictionary<string, TagTables.TagDefinition<TagTables.DetailKind>> dictionary = TagTables.DetailKindTags;
				if (!IsInRangeForCurrentLevel(dictionary, level, out var value))
				{
					AdvanceCursor();
					continue;
				}

				switch (value.Kind)
				{
					case TagTables.DetailKind.Address:
						ReadAddress(address);
						break;
					case TagTables.DetailKind.Phone:
						{
							// This case reads with ReadValue, while the other cases here use
							// ReadNextValue.
							string phone = GedcomImporter<SpacedTextParser>.ReadValue();
							((Gedcom5.Individual)individual).GetOccupations().Add(phone);
							break;
						}
					case TagTables.DetailKind.Fax:
						{
							// The individual argument must be a Gedcom5.Individual. Otherwise this
							// cast and the final Add throw InvalidCastException.
							string fax = (string)ReadNextValue();
							((Gedcom5.Individual)individual).GetReligions().Add(fax);
							break;
						}
					case TagTables.DetailKind.Email:
						{
							string email = (string)ReadNextValue();
							((Gedcom5.Individual)individual).GetEducations().Add(email);
							break;
						}
					case TagTables.DetailKind.Website:
						{
							string website = (string)ReadNextValue();
							((Gedcom5.Individual)individual).GetMilitaryServices().Add(website);
							break;
						}
					default:
						AdvanceCursor();
						break;
				}
			}
			((Gedcom5.Individual)individual).GetAddresses().Add(address);
		}
	}
}
