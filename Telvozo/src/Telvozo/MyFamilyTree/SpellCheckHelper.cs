/*
 * Collects every non-blank text field of the loaded family data into one flat list of
 * SpellCheckItem entries, then writes corrected text back into the objects it came from. The
 * public collector walks people, multimedia, sources, repositories, tasks, authors and family
 * properties in a fixed order and calls one private overload per object type; each overload adds
 * items tagged with a label (Type) and the object that holds the field (Owner).
 * SetSpellCheckedFields takes that same list and an index and chooses the field to write from the
 * owner's type and the label, so every label string used during collection must match a case in
 * the write-back switch. Stories are read and saved as RTF through one shared hidden RichTextBox.
 * DoEvents lets the screen refresh between people.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Only static members are used; the instance constructor does nothing.
	/// </summary>
	internal sealed class SpellCheckHelper
	{
		public SpellCheckHelper()
		{
		}

		/// <summary>
		/// Adds the author's name and language preference as short text, then hands the address and
		/// each note to their own overloads, so an author's items come before its address and note
		/// items. Null, empty or whitespace-only fields add nothing.
		/// </summary>
		private static void GetSpellingCheckableItems(Author a, ref List<SpellCheckItem> items)
		{
			if (!String.IsNullOrWhiteSpace(a.Name))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Author", Text = a.Name, Owner = a, IsShortText = true });
			}
			if (!String.IsNullOrWhiteSpace(a.LanguagePreference))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Preferred Author Language", Text = a.LanguagePreference, Owner = a, IsShortText = true });
			}
			GetSpellingCheckableItems(a.FullAddress, ref items);
			foreach (Note n in a.Notes.Notes)
			{
				GetSpellingCheckableItems(n, ref items);
			}
		}

		/// <summary>
		/// Note and citation items are added before the association's own Type item. Only that last
		/// item has the Association as Owner, and it is not flagged as short text.
		/// </summary>
		private static void GetSpellingCheckableItems(Association a, ref List<SpellCheckItem> items)
		{
			foreach (Note n in a.Notes.Notes)
			{
				GetSpellingCheckableItems(n, ref items);
			}

			foreach (Citation c in a.Citations.Citations)
			{
				GetSpellingCheckableItems(c, ref items);
			}

			if (!String.IsNullOrWhiteSpace(a.Type))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Association Type", Text = a.Type, Owner = a });
			}
		}

		private static void GetSpellingCheckableItems(FamilyProperties f, ref List<SpellCheckItem> items)
		{
			if (!String.IsNullOrWhiteSpace(f.Title))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Title", Text = f.Title, Owner = f, IsShortText = true });
			}

			if (!String.IsNullOrWhiteSpace(f.Description))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Description", Text = f.Description, Owner = f });
			}

			if (!String.IsNullOrWhiteSpace(f.Copyright))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Copyright", Text = f.Copyright, Owner = f });
			}

			if (!String.IsNullOrWhiteSpace(f.LanguageOfText))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Default Language", Text = f.LanguageOfText, Owner = f, IsShortText = true });
			}

			foreach (Note n in f.Notes.Notes)
			{
				GetSpellingCheckableItems(n, ref items);
			}
		}

		/// <summary>
		/// Every note reached from any path ends here as one "Note" item whose Owner is the Note
		/// itself, so a correction is written to Note.Text. A whitespace-only note yields no item.
		/// </summary>
		private static void GetSpellingCheckableItems(Note n, ref List<SpellCheckItem> items)
		{
			if (!String.IsNullOrWhiteSpace(n.Text))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Note", Text = n.Text, Owner = n });
			}
		}

		/// <summary>
		/// Each non-blank address part becomes one short-text item owned by the Address. The first
		/// line is labelled plain "Address" while the others carry their own labels, and these must
		/// match the Address cases in SetSpellCheckedFields.
		/// </summary>
		private static void GetSpellingCheckableItems(Address a, ref List<SpellCheckItem> items)
		{
			if (!String.IsNullOrWhiteSpace(a.ContactName))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Contact Name", Text = a.ContactName, Owner = a, IsShortText = true });
			}

			if (!String.IsNullOrWhiteSpace(a.Line1))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Address", Text = a.Line1, Owner = a, IsShortText = true });
			}

			if (!String.IsNullOrWhiteSpace(a.Line2))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Address Line 2", Text = a.Line2, Owner = a, IsShortText = true });
			}

			if (!String.IsNullOrWhiteSpace(a.Line3))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Address Line 3", Text = a.Line3, Owner = a, IsShortText = true });
			}

			if (!String.IsNullOrWhiteSpace(a.City))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "City", Text = a.City, Owner = a, IsShortText = true });
			}

			if (!String.IsNullOrWhiteSpace(a.State))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "State", Text = a.State, Owner = a, IsShortText = true });
			}

			if (!String.IsNullOrWhiteSpace(a.Country))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Country", Text = a.Country, Owner = a, IsShortText = true });
			}
		}

		/// <summary>
		/// A task gives at most two items, neither flagged short. Its description uses the shared
		/// label "Description", which write-back resolves through the Task owner type.
		/// </summary>
		private static void GetSpellingCheckableItems(Task t, ref List<SpellCheckItem> items)
		{
			if (!String.IsNullOrWhiteSpace(t.TaskDescription))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Description", Text = t.TaskDescription, Owner = t });
			}

			if (!String.IsNullOrWhiteSpace(t.TaskSummary))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Task Summary", Text = t.TaskSummary, Owner = t });
			}
		}

		/// <summary>
		/// The title is added first, then notes, then the repository's address through the Address
		/// overload.
		/// </summary>
		private static void GetSpellingCheckableItems(Repository r, ref List<SpellCheckItem> items)
		{
			if (!String.IsNullOrWhiteSpace(r.Title))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Title", Text = r.Title, Owner = r, IsShortText = true });
			}

			foreach (Note n in r.Notes.Notes)
			{
				GetSpellingCheckableItems(n, ref items);
			}

			GetSpellingCheckableItems(r.FullAddress, ref items);
		}

		/// <summary>
		/// Fields and notes are added in a fixed order: abbreviation, author, data notes, notes,
		/// publisher, notes of each repository citation, body text, title, then the place of each
		/// data event. The body text is labelled "Note" but owned by the Source and flagged
		/// IsCitationText, so write-back stores it in Source.Text rather than in a Note.
		/// </summary>
		private static void GetSpellingCheckableItems(Source s, ref List<SpellCheckItem> items)
		{
			if (!String.IsNullOrWhiteSpace(s.Abbreviation))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Source Abbreviation", Text = s.Abbreviation, Owner = s, IsShortText = true });
			}

			if (!String.IsNullOrWhiteSpace(s.Author))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Source Author", Text = s.Author, Owner = s, IsShortText = true });
			}

			foreach (Note n in s.DataNotes.Notes)
			{
				GetSpellingCheckableItems(n, ref items);
			}

			foreach (Note n in s.Notes.Notes)
			{
				GetSpellingCheckableItems(n, ref items);
			}

			if (!String.IsNullOrWhiteSpace(s.Publisher))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Publisher", Text = s.Publisher, Owner = s });
			}

			foreach (SourceRepositoryCitation src in s.Repositories)
			{
				foreach (Note n in src.Notes.Notes)
				{
					GetSpellingCheckableItems(n, ref items);
				}
			}

			if (!String.IsNullOrWhiteSpace(s.Text))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Note", Text = s.Text, Owner = s, IsCitationText = true });
			}

			if (!String.IsNullOrWhiteSpace(s.Title))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Title", Text = s.Title, Owner = s, IsShortText = true });
			}

			// Each data event becomes its own owner, so a corrected place is written to that event
			// and not to the Source.
			foreach (SourceDataEvent sde in s.DataEvents)
			{
				if (!String.IsNullOrWhiteSpace(sde.Place))
				{
					items.Add(new SpellCheckItem { Id = String.Empty, Type = "Source Event Place", Text = sde.Place, Owner = sde, IsShortText = true });
				}
			}
		}

		/// <summary>
		/// Notes and citations are added first, then up to six name parts, all flagged short and
		/// owned by the Name.
		/// </summary>
		private static void GetSpellingCheckableItems(Name n, ref List<SpellCheckItem> items)
		{
			foreach (Note n2 in n.Notes.Notes)
			{
				GetSpellingCheckableItems(n2, ref items);
			}

			foreach (Citation c in n.Citations.Citations)
			{
				GetSpellingCheckableItems(c, ref items);
			}

			if (!String.IsNullOrWhiteSpace(n.Names))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Person Names", Text = n.Names, Owner = n, IsShortText = true });
			}

			if (!String.IsNullOrWhiteSpace(n.Nickname))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Person Nickname", Text = n.Nickname, Owner = n, IsShortText = true });
			}

			if (!String.IsNullOrWhiteSpace(n.Prefix))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Person Prefix", Text = n.Prefix, Owner = n, IsShortText = true });
			}

			if (!String.IsNullOrWhiteSpace(n.Suffix))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Person Suffix", Text = n.Suffix, Owner = n, IsShortText = true });
			}

			if (!String.IsNullOrWhiteSpace(n.Surname))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Person Surname", Text = n.Surname, Owner = n, IsShortText = true });
			}

			if (!String.IsNullOrWhiteSpace(n.SurnamePrefix))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Person Surname Prefix", Text = n.SurnamePrefix, Owner = n, IsShortText = true });
			}
		}

		/// <summary>
		/// The place description is owned by the Fact itself, so write-back reaches it through
		/// f.PlaceDetails. Place notes, the address and citations are handled by their own
		/// overloads, so their items have those objects as owners.
		/// </summary>
		private static void GetSpellingCheckableItems(Fact f, ref List<SpellCheckItem> items)
		{
			foreach (Note n in f.Notes.Notes)
			{
				GetSpellingCheckableItems(n, ref items);
			}

			if (!String.IsNullOrWhiteSpace(f.Details))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Fact Details", Text = f.Details, Owner = f });
			}

			if (!String.IsNullOrWhiteSpace(f.Cause))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Cause", Text = f.Cause, Owner = f });
			}

			if (!String.IsNullOrWhiteSpace(f.CustomFactTag))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Custom Fact Label", Text = f.CustomFactTag, Owner = f });
			}

			if (!String.IsNullOrWhiteSpace(f.ResponsibleAgency))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Responsible Agency", Text = f.ResponsibleAgency, Owner = f, IsShortText = true });
			}

			if (!String.IsNullOrWhiteSpace(f.ReligiousAffiliation))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Religious Affiliation", Text = f.ReligiousAffiliation, Owner = f, IsShortText = true });
			}

			if (!String.IsNullOrWhiteSpace(f.PlaceDetails.Description))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Place Additional Description", Text = f.PlaceDetails.Description, Owner = f, IsShortText = true });
			}

			foreach (Note n in f.PlaceDetails.Notes.Notes)
			{
				GetSpellingCheckableItems(n, ref items);
			}

			GetSpellingCheckableItems(f.FullAddress, ref items);

			foreach (Citation c in f.Citations.Citations)
			{
				GetSpellingCheckableItems(c, ref items);
			}
		}

		/// <summary>
		/// Produces only note and citation items; none of them has the relationship itself as
		/// Owner.
		/// </summary>
		private static void GetSpellingCheckableItems(SpouseRelationship s, ref List<SpellCheckItem> items)
		{
			foreach (Note n in s.Notes.Notes)
			{
				GetSpellingCheckableItems(n, ref items);
			}

			foreach (Note n in s.LinkNotes.Notes)
			{
				GetSpellingCheckableItems(n, ref items);
			}

			foreach (Citation c in s.Citations.Citations)
			{
				GetSpellingCheckableItems(c, ref items);
			}
		}

		/// <summary>
		/// Only the link notes are collected for a parent relationship.
		/// </summary>
		private static void GetSpellingCheckableItems(ParentRelationship r, ref List<SpellCheckItem> items)
		{
			foreach (Note n in r.LinkNotes.Notes)
			{
				GetSpellingCheckableItems(n, ref items);
			}
		}

		/// <summary>
		/// The custom role is collected only when RoleInEvent is Custom and the text is not blank.
		/// For example, with any other role, leftover CustomRole text is skipped. Citation.Text is
		/// labelled "Note" and flagged IsCitationText, like Source.Text.
		/// </summary>
		private static void GetSpellingCheckableItems(Citation c, ref List<SpellCheckItem> items)
		{
			if ((c.RoleInEvent == CitationRole.Custom) && (!String.IsNullOrWhiteSpace(c.CustomRole)))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Custom Role", Text = c.CustomRole, Owner = c });
			}

			foreach (Note n in c.Notes.Notes)
			{
				GetSpellingCheckableItems(n, ref items);
			}

			if (!String.IsNullOrWhiteSpace(c.Text))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Note", Text = c.Text, Owner = c, IsCitationText = true });
			}
		}

		/// <summary>
		/// Title, description and place are read from Properties but owned by the PackagedFile
		/// itself. The place reuses the label "Source Event Place", which is also used by
		/// SourceDataEvent.
		/// </summary>
		private static void GetSpellingCheckableItems(PackagedFile p, ref List<SpellCheckItem> items)
		{
			foreach (Note n in p.Notes.Notes)
			{
				GetSpellingCheckableItems(n, ref items);
			}

			foreach (Citation c in p.Citations.Citations)
			{
				GetSpellingCheckableItems(c, ref items);
			}

			if (!String.IsNullOrWhiteSpace(p.Properties.Title))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Title", Text = p.Properties.Title, Owner = p, IsShortText = true });
			}

			if (!String.IsNullOrWhiteSpace(p.Properties.Description))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Description", Text = p.Properties.Description, Owner = p });
			}

			if (!String.IsNullOrWhiteSpace(p.Properties.Place))
			{
				items.Add(new SpellCheckItem { Id = String.Empty, Type = "Source Event Place", Text = p.Properties.Place, Owner = p, IsShortText = true });
			}
		}

		/// <summary>
		/// Loads the story's RTF from LiteDB file storage into the shared rtfStory control, then
		/// keeps both its plain Text, which is checked, and its Rtf, which is used on write-back.
		/// Unlike the other overloads, it does not set Id, so Id stays null.
		/// </summary>
		private static void GetSpellingCheckableItems(Story s, ref List<SpellCheckItem> items)
		{
			try
			{
				using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
				{
					// The null-conditional chain yields null when there is no stories database, no
					// file storage or no file with this FileId. The stream is then left empty and
					// is still passed to LoadFile.
					LiteDB.LiteFileInfo<string> info = Data.Instance.StoriesDb?.FileStorage?.FindById(s.FileId);
					if (info != null)
					{
						info.CopyTo(stream);
						// CopyTo leaves the position at the end of the data; without this rewind,
						// LoadFile would start reading at the end.
						stream.Seek(0, System.IO.SeekOrigin.Begin);
					}
					rtfStory.LoadFile(stream, System.Windows.Forms.RichTextBoxStreamType.RichText);
				}
			}
			catch
			{
				// Any failure while fetching or parsing skips this story entirely. Clearing the
				// control keeps half-loaded content out of the next story.
				rtfStory.Clear();
				return;
			}

			if (!String.IsNullOrWhiteSpace(rtfStory.Text))
			{
				// Rtf is kept alongside Text because write-back rebuilds the story from the RTF,
				// not from the plain text.
				items.Add(new SpellCheckItem { Type = "Story", Text = rtfStory.Text, Owner = s, Rtf = rtfStory.Rtf });
			}

			// Clearing after use keeps this story out of the next use of the shared control.
			rtfStory.Clear();
		}

		/// <summary>
		/// Takes the entry the user corrected, whose Text already holds the new wording, and
		/// decides which entries share that correction. It copies the text into their Text and
		/// CorrectedText, then writes it into each owner's field. correctedItems should be the list
		/// built by the collecting overloads, and selectedIndex must lie within it.
		/// </summary>
		internal static void SetSpellCheckedFields(ref List<SpellCheckItem> correctedItems, int selectedIndex)
		{
			SpellCheckItem correctedItem = correctedItems[selectedIndex];
			List<SpellCheckItem> itemsToUpdate = new List<SpellCheckItem>();
			// Citations, facts and notes can produce several items for one object, so every item
			// whose owner has the same Id (compared ordinally) and whose Type matches is given the corrected text. All
			// other owners update only the selected item, plus the spouse-relationship matches
			// below.
			if ((correctedItem.Owner is Citation) || (correctedItem.Owner is Fact) || (correctedItem.Owner is Note))
			{
				// every item of the same object
				itemsToUpdate.AddRange(correctedItems.Where(i => string.Equals(i.Owner.Id, correctedItem.Owner.Id, StringComparison.Ordinal) && string.Equals(i.Type, correctedItem.Type, StringComparison.Ordinal)).ToList());
			}
			else
			{
				SpouseRelationship relationship = correctedItem.Owner as SpouseRelationship;
				// The selected item is always updated in this branch. For a SpouseRelationship
				// owner, the list also gets every item whose owner is a spouse relationship and
				// whose Id equals both the selected item's Id and the relationship's Id.
				itemsToUpdate.Add(correctedItem);
				if (relationship != null)
				{
					itemsToUpdate.AddRange(correctedItems.Where(i => (string.Equals((i.Owner as SpouseRelationship)?.Id, correctedItem.Id)) && (string.Equals(relationship.Id, i.Id))));
				}
			}

			foreach (SpellCheckItem item in itemsToUpdate)
			{
				// Text is overwritten as well as CorrectedText, so the list shows the correction
				// if it is displayed or checked again.
				item.Text = correctedItem.Text;
				item.CorrectedText = correctedItem.Text;
				ObjectBase o = item.Owner;
				// An item without an owner only has its text changed; nothing is written back.
				if (o == null)
				{
					continue;
				}

				// Owner types are tested one after another in this order and the first match wins.
				// Within each type, only the listed Type labels are written back; any other label
				// is ignored without error. For example, "Citation Page" is handled here but never
				// collected.
				Note n;
				// One label can belong to several owner types, so the owner type picks the field.
				// For example, "Title" goes to a PackagedFile, Source, Repository or
				// FamilyProperties, and "Note" goes to Note.Text, Source.Text or Citation.Text.
				if ((n = o as Note) != null)
				{
					// note
					switch (item.Type)
					{
						case "Note":
							n.Text = item.CorrectedText;
							break;
					}
				}
				else
				{
					Association a;
					if ((a = o as Association) != null)
					{
						// association
						switch (item.Type)
						{
							case "Association Type":
								a.Type = item.CorrectedText;
								break;
						}
					}
					else
					{
						Story s;
						if ((s = o as Story) != null)
						{
							// Story
							switch (item.Type)
							{
								case "Story":
									// The story is rebuilt from item.Rtf, not from CorrectedText,
									// so the caller must place the corrected RTF in Rtf first. It
									// is written as ASCII, so any character outside ASCII becomes
									// '?'.
									using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
									{
										System.IO.StreamWriter sw = new System.IO.StreamWriter(stream, System.Text.Encoding.ASCII);
										sw.Write(item.Rtf);
										sw.Flush();
										// Rewinding after writing lets LoadFile read the RTF from
										// its start.
										stream.Seek(0, System.IO.SeekOrigin.Begin);

										rtfStory.LoadFile(stream, System.Windows.Forms.RichTextBoxStreamType.RichText);
									}

									// If the database, storage or file is missing, the chain
									// yields null and nothing is saved, even though the control
									// was loaded.
									LiteDB.LiteFileStream<string> infoStream = Data.Instance.StoriesDb?.FileStorage?.FindById(s?.FileId)?.OpenWrite();
									try
									{
										if (infoStream != null)
										{
											rtfStory.SaveFile(infoStream, System.Windows.Forms.RichTextBoxStreamType.RichText);
											infoStream.Flush();
										}
									}
									finally
									{
										// The finally block disposes the write stream even when
										// SaveFile throws; the exception still reaches the caller.
										if (infoStream != null)
										{
											infoStream.Dispose();
										}
									}

									// Clearing keeps this story's RTF out of later loads into the
									// shared control.
									rtfStory.Clear();
									break;
							}
						}
						else
						{
							PackagedFile p;
							if ((p = o as PackagedFile) != null)
							{
								// Packaged File
								switch (item.Type)
								{
									// Same label as SourceDataEvent; here the corrected place goes
									// into the file's properties.
									case "Source Event Place":
										p.Properties.Place = item.CorrectedText;
										break;

									case "Title":
										p.Properties.Title = item.CorrectedText;
										break;

									case "Description":
										p.Properties.Description = item.CorrectedText;
										break;
								}
							}
							else
							{
								Name n2;
								if ((n2 = o as Name) != null)
								{
									switch (item.Type)
									{
										// name
										case "Person Names":
											n2.Names = item.CorrectedText;
											break;

										case "Person Nickname":
											n2.Nickname = item.CorrectedText;
											break;

										case "Person Prefix":
											n2.Prefix = item.CorrectedText;
											break;

										case "Person Suffix":
											n2.Suffix = item.CorrectedText;
											break;

										case "Person Surname":
											n2.Surname = item.CorrectedText;
											break;

										case "Person Surname Prefix":
											n2.SurnamePrefix = item.CorrectedText;
											break;
									}
								}
								else
								{
									SourceDataEvent sde;
									if ((sde = o as SourceDataEvent) != null)
									{
										switch (item.Type)
										{
											// source data event
											case "Source Event Place":
												sde.Place = item.CorrectedText;
												break;
										}
									}
									else
									{
										Source s2;
										if ((s2 = o as Source) != null)
										{
											switch (item.Type)
											{
												// source
												case "Source Abbreviation":
													s2.Abbreviation = item.CorrectedText;
													break;

												case "Source Author":
													s2.Author = item.CorrectedText;
													break;

												case "Publisher":
													s2.Publisher = item.CorrectedText;
													break;

												// For a Source owner, "Note" is the source's body
												// text, not a separate Note object.
												case "Note":
													s2.Text = item.CorrectedText;
													break;

												case "Title":
													s2.Title = item.CorrectedText;
													break;
											}
										}
										else
										{
											Repository r;
											if ((r = o as Repository) != null)
											{
												switch (item.Type)
												{
													// repository
													case "Title":
														r.Title = item.CorrectedText;
														break;
												}
											}
											else
											{
												Task t;
												if ((t = o as Task) != null)
												{
													switch (item.Type)
													{
														// task
														case "Description":
															t.TaskDescription = item.CorrectedText;
															break;

														case "Task Summary":
															t.TaskSummary = item.CorrectedText;
															break;
													}
												}
												else
												{
													Citation c;
													if ((c = o as Citation) != null)
													{
														switch (item.Type)
														{
															// citation
															case "Citation Page":
																c.Page = item.CorrectedText;
																break;

															case "Custom Role":
																c.CustomRole = item.CorrectedText;
																break;

															// For a Citation owner, "Note" is the citation's own
															// Text, collected with IsCitationText set.
															case "Note":
																c.Text = item.CorrectedText;
																break;
														}
													}
													else
													{
														Fact f;
														if ((f = o as Fact) != null)
														{
															switch (item.Type)
															{
																// Fact
																case "Fact Details":
																	f.Details = item.CorrectedText;
																	break;

																case "Cause":
																	f.Cause = item.CorrectedText;
																	break;

																case "Custom Fact Label":
																	f.CustomFactTag = item.CorrectedText;
																	break;

																// The place description lives on PlaceDetails, which
																// was collected with the Fact as its owner.
																case "Place Additional Description":
																	f.PlaceDetails.Description = item.CorrectedText;
																	break;

																case "Responsible Agency":
																	f.ResponsibleAgency = item.CorrectedText;
																	break;

																case "Religious Affiliation":
																	f.ReligiousAffiliation = item.CorrectedText;
																	break;
															}
														}
														else
														{
															Address a2;
															if ((a2 = o as Address) != null)
															{
																switch (item.Type)
																{
																	// address
																	case "Contact Name":
																		a2.ContactName = item.CorrectedText;
																		break;

																	// Line1 was collected under the plain label
																	// "Address".
																	case "Address":
																		a2.Line1 = item.CorrectedText;
																		break;

																	case "Address Line 2":
																		a2.Line2 = item.CorrectedText;
																		break;

																	case "Address Line 3":
																		a2.Line3 = item.CorrectedText;
																		break;

																	case "City":
																		a2.City = item.CorrectedText;
																		break;

																	case "State":
																		a2.State = item.CorrectedText;
																		break;

																	case "Country":
																		a2.Country = item.CorrectedText;
																		break;
																}
															}
															else
															{
																FamilyProperties f2;
																if ((f2 = o as FamilyProperties) != null)
																{
																	switch (item.Type)
																	{
																		// family (file) properties
																		case "Title":
																			f2.Title = item.CorrectedText;
																			break;

																		case "Description":
																			f2.Description = item.CorrectedText;
																			break;

																		case "Copyright":
																			f2.Copyright = item.CorrectedText;
																			break;

																		// LanguageOfText was collected under the label
																		// "Default Language".
																		case "Default Language":
																			f2.LanguageOfText = item.CorrectedText;
																			break;
																	}
																}
																else
																{
																	Author a3;
																	// Author is the last type tested; an owner of any
																	// type not listed here is silently left unchanged.
																	if ((a3 = o as Author) != null)
																	{
																		switch (item.Type)
																		{
																			// author
																			case "Author":
																				a3.Name = item.CorrectedText;
																				break;

																			case "Preferred Author Language":
																				a3.LanguagePreference = item.CorrectedText;
																				break;
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Walks the loaded data in a fixed order and appends to items: people, multimedia files,
		/// sources, repositories, tasks, authors, then family properties. That order defines the
		/// indexes later passed to SetSpellCheckedFields. Entries already in the list are kept, so
		/// a non-empty list is extended.
		/// </summary>
		internal static void GetSpellingCheckableItems(object context, ref List<SpellCheckItem> items)
		{
			#region Each person's spell checkable items
			// A person whose privacy is read-only is skipped completely, including facts, names,
			// notes, biology notes and story.
			foreach (Person p in from person in Data.Instance.People where !person.Privacy.IsReadOnly select person)
			{
				#region Facts
				foreach (Fact f in p.Facts)
				{
					GetSpellingCheckableItems(f, ref items);
				}
				#endregion
				foreach (Association a2 in p.Associations)
				{
					GetSpellingCheckableItems(a2, ref items);
				}
				#region Names
				foreach (Name n in p.Names.Names)
				{
					GetSpellingCheckableItems(n, ref items);
				}
				#endregion Names
				#region Spouses / partners
				// Spouse relationships are filtered by their own privacy setting.
				foreach (SpouseRelationship sr in from relationship in p.SpouseRelationships where !relationship.Privacy.IsReadOnly select relationship)
				{
					GetSpellingCheckableItems(sr, ref items);
				}
				#endregion
				#region Parents
				// Parent relationships are filtered by the privacy of the related person
				// (RelationTo), not by a setting on the relationship.
				foreach (ParentRelationship pr in from relationship in p.ParentRelationships where !relationship.RelationTo.Privacy.IsReadOnly select relationship)
				{
					GetSpellingCheckableItems(pr, ref items);
				}
				#endregion
				// HasStory guards the storage lookup, so people without a story never touch the
				// stories database.
				if (p.Story.HasStory)
				{
					GetSpellingCheckableItems(p.Story, ref items);
				}
				#region Notes
				foreach (Note n in p.Notes.Notes)
				{
					GetSpellingCheckableItems(n, ref items);
				}
				#endregion
				#region Citations
				foreach (Citation c in p.Citations.Citations)
				{
					GetSpellingCheckableItems(c, ref items);
				}
				#endregion
				#region Biology
				// Biology notes are collected at person level and then for each YDNA, AtDNA and
				// MtDNA entry.
				foreach (Note n in p.Biology.Notes.Notes)
				{
					GetSpellingCheckableItems(n, ref items);
				}
				foreach (YDNA y in p.Biology.YDNA)
				{
					foreach (Note n in y.Notes.Notes)
					{
						GetSpellingCheckableItems(n, ref items);
					}
				}
				foreach (AtDNA at in p.Biology.AtDNA)
				{
					foreach (Note n in at.Notes.Notes)
					{
						GetSpellingCheckableItems(n, ref items);
					}
				}
				foreach (MtDNA mt in p.Biology.MtDNA)
				{
					foreach (Note n in mt.Notes.Notes)
					{
						GetSpellingCheckableItems(n, ref items);
					}
				}
				#endregion
				// update progress display after each person
				DoEvents();
			}
			#endregion
			#region Iterator 'foreach' loop for packaged files
			// Read-only multimedia files are skipped.
			foreach (PackagedFile p in from packagedFile in Data.Instance.Multimedia where !packagedFile.Privacy.IsReadOnly select packagedFile)
			{
				GetSpellingCheckableItems(p, ref items);
			}
			#endregion
			#region Iterator 'foreach' loop for sources
			// Sources, repositories, tasks and authors are taken with no privacy check.
			foreach (Source s in Data.Instance.Sources)
			{
				GetSpellingCheckableItems(s, ref items);
			}
			#endregion
			#region Iterator 'foreach' loop for repositories
			foreach (Repository r in Data.Instance.Repositories)
			{
				GetSpellingCheckableItems(r, ref items);
			}
			#endregion
			#region Iterator 'foreach' loop for tasks
			foreach (Task t in Data.Instance.Tasks)
			{
				GetSpellingCheckableItems(t, ref items);
			}
			#endregion
			#region Iterator 'foreach' loop for authors
			foreach (Author a2 in Data.Instance.Family.AuthorCollection)
			{
				GetSpellingCheckableItems(a2, ref items);
			}
			#endregion
			#region Final tasks: family properties
			// Family properties are a single object and come last, so their items end the list.
			GetSpellingCheckableItems(Data.Instance.Family.FamilyProperties, ref items);
			#endregion
		}

		/// <summary>
		/// One hidden RichTextBox that the story paths share as an RTF reader and writer. Each use
		/// loads it, reads or saves it, then clears it, so story reads and writes must not overlap.
		/// </summary>
		private static readonly System.Windows.Forms.RichTextBox rtfStory = new System.Windows.Forms.RichTextBox();

		/// <summary>
		/// One piece of checkable text. Owner and Type together decide where a correction is
		/// written; Text holds the original wording and later the corrected wording.
		/// </summary>
		internal class SpellCheckItem
		{
			private string text;
			private string correctedText;
			/// <summary>
			/// The collecting overloads set Id to String.Empty, except for stories, where it stays
			/// null. Grouping of Citation, Fact and Note corrections compares Owner.Id instead.
			/// </summary>
			private string id;
			private ObjectBase owner;
			private Person person;
			/// <summary>
			/// Label that the write-back switch matches ordinally, so it must stay identical on
			/// both sides.
			/// </summary>
			private string type;
			/// <summary>
			/// Only filled for stories; write-back loads this RTF and saves it to storage.
			/// </summary>
			private string rtf;
			/// <summary>
			/// Set for single-line fields such as names, titles, address parts, languages and
			/// places. Notes, descriptions and details leave it false.
			/// </summary>
			private bool isShortText;
			/// <summary>
			/// Set only for Source.Text and Citation.Text, both labelled "Note".
			/// </summary>
			private bool isCitationText;

			public string Text
			{
				get { return text; }
				set { text = value; }
			}

			public string CorrectedText
			{
				get { return correctedText; }
				set { correctedText = value; }
			}

			public string Id
			{
				get { return id; }
				set { id = value; }
			}

			public ObjectBase Owner
			{
				get { return owner; }
				set { owner = value; }
			}

			public Person Person
			{
				get { return person; }
				set { person = value; }
			}

			public string Type
			{
				get { return type; }
				set { type = value; }
			}

			public string Rtf
			{
				get { return rtf; }
				set { rtf = value; }
			}

			public bool IsShortText
			{
				get { return isShortText; }
				internal set { isShortText = value; }
			}

			public bool IsCitationText
			{
				get { return isCitationText; }
				internal set { isCitationText = value; }
			}
		}

		/// <summary>
		/// Holds a start offset, a length, the word, and a list of suggestion strings; it has no
		/// logic of its own.
		/// </summary>
		internal class SpellingError
		{
			private int start;
			private int length;
			private string word;
			private List<String> suggestions;

			public int Start
			{
				get { return start; }
				set { start = value; }
			}

			public int Length
			{
				get { return length; }
				set { length = value; }
			}

			public string Word
			{
				get { return word; }
				set { word = value; }
			}

			public List<String> Suggestions
			{
				get { return suggestions; }
				set { suggestions = value; }
			}
		}

		/// <summary>
		/// Runs a nested dispatcher loop until queued work at Render priority or higher has been
		/// processed, then returns, so the screen can repaint during a long synchronous scan.
		/// Lower-priority work such as Input generally stays queued.
		/// </summary>
		internal static void DoEvents()
		{
			#region Force refresh via ASYNC delegate
			System.Windows.Threading.DispatcherFrame frame = new System.Windows.Threading.DispatcherFrame();
			// The callback is queued behind pending work of equal or higher priority, so stopping
			// the frame happens only after that work has run.
			System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new System.Windows.Threading.DispatcherOperationCallback(delegate(object o)
			{
				frame.Continue = false;
				return null;
			}), null);
			// PushFrame blocks here running dispatcher work until the callback sets Continue to
			// false.
			System.Windows.Threading.Dispatcher.PushFrame(frame);
			#endregion
		}
	}
}
