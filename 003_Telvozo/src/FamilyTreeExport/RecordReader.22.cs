using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telvozo.MyFamilyTree;
using Core;
using Core.Contexts;
using Graph;
using Gedcom5 = Gedcom2.Gedcom5;

namespace FamilyTreeExport
{
	internal partial class RecordReader : GedcomImporter<SpacedTextParser>
	{
		/// <summary>
		/// Gives every record key an id exactly once. A unique-id link whose text is a Guid lends
		/// its compact form to the record and is flagged, so it is not copied again as a custom
		/// id; other records get a new id.
		/// </summary>
		private static void AssignIdentifiers(Dictionary<string, List<Gedcom5.ObjectLink>> linksByKey, Dictionary<string, string> ids)
		{
			foreach (KeyValuePair<string, List<Gedcom5.ObjectLink>> pair in linksByKey)
			{
				if (ids.ContainsKey(pair.Key))
					continue;

				Gedcom5.ObjectLink link = pair.Value.FirstOrDefault(CachedDelegates.Instance.IsUniqueIdLink);
				string id = string.Empty;
				Guid guid;
				if (link != null && AppEnvironment.GuidEncoder.TryParseGuid(link.Id, out guid))
				{
					id = AppEnvironment.GuidEncoder.GuidToCompactString(guid);
					if (!ids.ContainsValue(id))
						link.SetFlagValue(true);
					else
						id = string.Empty;
				}

				if (string.IsNullOrEmpty(id))
					id = AppEnvironment.GuidEncoder.NewGuidString();

				ids.Add(pair.Key, id);
			}
		}

		/// <summary>
		/// Resolves a person reference of the file to a person already imported; null for a blank
		/// or unknown reference.
		/// </summary>
		private static Person FindPerson(object xref)
		{
			string id;
			if (!IsBlankText(xref) && customIdNames.TryGetValue((string)xref, out id))
				return ((DataCollection)dataCollection).PeopleCollection.Find(id, null);

			return null;
		}

		/// <summary>
		/// Whether a family holds anything of its own (facts, notes, a change date or citations),
		/// so that a missing spouse is worth a placeholder person.
		/// </summary>
		private static bool HasRecordContent(object item)
		{
			var family = (Gedcom5.Family2)item;

			if (family.Facts.Any())
				return true;
			if (family.Notes.Any())
				return true;
			if (!IsBlankText(family.GetChangeRecord().GetChangeTime().Date))
				return true;

			return family.Citations.Any();
		}

		/// <summary>
		/// Adds every name of the record to the person; names read as variants (flagged) come
		/// after the names of their own, and the first one added is the primary name. A person
		/// always ends up with at least one name.
		/// </summary>
		private static void CopyNames(List<Gedcom5.Name> names, object target)
		{
			Person person = (Person)target;

			foreach (Gedcom5.Name source in names.OrderBy(n => n.GetPrimaryFlag()))
			{
				Name name = new Name() { IsInitialized = false };
				string givenNames, surname, suffix, nickname;
				// The name line is split as a fallback; each part stored on its own line wins.
				NameParsing.NameParser.ParseFullName(source.Names, out givenNames, out surname, out suffix, out nickname);
				name.Names = source.FirstName ?? givenNames;
				name.Surname = source.Surname ?? surname;
				name.Suffix = source.Suffix ?? suffix;
				name.Nickname = source.Nickname ?? nickname;
				name.SurnamePrefix = source.SurnamePrefix;
				name.Prefix = source.Prefix;
				name.CallName = source.CallName;
				name.Patronymic = source.Patronymic;
				name.Matronymic = source.Matronymic;
				name.Privacy = ConvertPrivacy(source.GetRestriction(), source.IsPrivate, source.IsReadOnly);
				var (nameType, customNameType) = ParseNameType(source.Type);
				name.NameType = nameType;
				name.CustomNameType = customNameType;
				ConvertNotes(source.Notes, name.Notes);
				ConvertCitations(source.Citations, name.Citations);
				name.IsInitialized = true;
				person.Names.Add(name);
			}

			if (!person.Names.Names.Any())
				person.Names.Add(new Name(string.Empty, string.Empty, false));

			person.Names.Names.First().IsPrimary = true;
			person.RefreshNames();
		}

		/// <summary>
		/// Reads the husband or wife line of a family event; its age line goes into the given
		/// age value.
		/// </summary>
		private static void WriteNoteRecords(object age)
		{
			byte? level = GetCurrentRecord().Level;
			while (HasPendingItems() && !HasActiveContext())
			{
				FlushItem();
				if (IsLevelAtOrBelow(level))
					return;

				TagTables.TagDefinition<TagTables.NoteType> tag;
				if (!IsInRangeForCurrentLevel(TagTables.NoteTypeTags, level, out tag))
				{
					ReadRecords();
					continue;
				}

				if (tag.Kind == TagTables.NoteType.AgeAtEvent)
					WriteRecord(age);
				else
					AdvanceCursor();
			}
		}

		/// <summary>
		/// Reads the family link of an adoption event: the family it points to and, from its type
		/// line, which parents adopted.
		/// </summary>
		private static void WriteEventRecord(object item)
		{
			byte? level = GetCurrentRecord().Level;
			SetEventFamily(item, ReadTitle());
			while (HasPendingItems() && !HasActiveContext())
			{
				FlushItem();
				if (IsLevelAtOrBelow(level))
					return;

				TagTables.TagDefinition<TagTables.AttributeField> tag;
				if (!IsInRangeForCurrentLevel(TagTables.AttributeFieldTags, level, out tag))
				{
					ReadRecords();
					continue;
				}

				if (tag.Kind == TagTables.AttributeField.Type)
					((Gedcom5.Event)item).SetFamilyPart((string)ReadValue3());
				else
					AdvanceCursor();
			}
		}

		/// <summary>
		/// Reads the status of an ordinance and the date of that status.
		/// </summary>
		private static void WriteCitationRecords(object item)
		{
			var ordinance = (Gedcom5.Ordinance)item;
			byte? level = GetCurrentRecord().Level;
			WriteRecord(ordinance.Status);
			while (HasPendingItems() && !HasActiveContext())
			{
				FlushItem();
				if (IsLevelAtOrBelow(level))
					return;

				TagTables.TagDefinition<TagTables.CitationType> tag;
				if (!IsInRangeForCurrentLevel(TagTables.CitationTypeTags, level, out tag))
				{
					ReadRecords();
					continue;
				}

				if (tag.Kind == TagTables.CitationType.Date)
					WriteEventDetails(ordinance.StatusDate);
				else
					AdvanceCursor();
			}
		}

		private sealed partial class CachedDelegates
		{
			/// <summary>A media record that carries BLOB text.</summary>
			internal bool IsNotBlankKey(Gedcom5.MultimediaRecord r) { return !IsBlankText(r.GetFileKind()); }

			/// <summary>A media record that points to no further BLOB record: the end of a chain.</summary>
			internal bool HasBlankKey(Gedcom5.MultimediaRecord r) { return IsBlankText(r.GetMediaKind()); }

			/// <summary>A media record that points to the BLOB record that follows it.</summary>
			internal bool IsNotBlankValue(Gedcom5.MultimediaRecord r) { return !IsBlankText(r.GetMediaKind()); }

			internal bool IsUniqueIdLink(Gedcom5.ObjectLink link) { return link.Kind == (string)CreateFromIndex(43368); }
		}

		/// <summary>
		/// Finds the BLOB record that points to the one named by FilterValue.
		/// </summary>
		private sealed class ItemMatcher
		{
			public string FilterValue;

			internal bool MatchesValue(Gedcom5.MultimediaRecord r) { return r.GetMediaKind() == FilterValue; }

			internal bool MatchesValueEquals(Gedcom5.MultimediaRecord r) { return string.Equals(r.GetMediaKind(), FilterValue); }
		}

		/// <summary>
		/// Holds one file reference of a media record, so the warning can name it later.
		/// </summary>
		private sealed class FileContext
		{
			public Gedcom5.MediaFile FileReference;

			internal void WriteReferenceWarning()
			{
				AddLogEntry(FileReference.GetFileSize(), string.Format(CultureInfo.CurrentCulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_FileReferenceNotSupported, FileReference.Reference));
			}
		}

		/// <summary>
		/// Holds the photo made from a file reference, to find a file of the collection that was
		/// resolved from the same place.
		/// </summary>
		private sealed class PackageContext
		{
			public Photo ReferencePhoto;

			internal bool MatchesResolveInfo(PackagedFile file) { return file.ResolveInfo == ReferencePhoto.ResolveInfo; }
		}

		/// <summary>
		/// Limits the alias, event and family-link lookups of ImportRecords to one family.
		/// </summary>
		private sealed class EventFilterClosure
		{
			public Gedcom5.Family2 Family;

			internal bool MatchesSourceChangeId(Gedcom5.Alias a) { return a.GetAlias() == Family.Id; }

			internal bool MatchesSourceChangeFamily(Gedcom5.Alias a) { return a.GetAlias() == Family.Id; }

			internal bool MatchesEventFamily(Gedcom5.Event e) { return e.Family == Family.Id; }

			internal bool MatchesStatusFamily(Gedcom5.FamilyLink l) { return l.GetFamilyId() == Family.Id; }

			/// <summary>An adoption event into this family.</summary>
			internal bool MatchesEventFamilyAndTag(Gedcom5.Event e) { return e.Tag == (string)CreateFromIndex(39584) && e.Family == Family.Id; }

			/// <summary>A birth event into this family.</summary>
			internal bool MatchesEventId(Gedcom5.Event e) { return e.Tag == (string)CreateFromIndex(37236) && e.Family == Family.Id; }

			/// <summary>A christening event into this family.</summary>
			internal bool MatchesEventTagAndFamily(Gedcom5.Event e) { return e.Tag == (string)CreateFromIndex(39526) && e.Family == Family.Id; }

			internal bool MatchesEventTag(Gedcom5.Event e) { return e.Tag == (string)CreateFromIndex(39584) && e.Family == Family.Id; }
		}
	}
}
