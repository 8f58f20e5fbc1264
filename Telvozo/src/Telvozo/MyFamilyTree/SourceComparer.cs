/*
 * Compares two Source records field by field: text fields, repository citations, data events, both
 * note lists and multimedia references. The constructor builds one collection comparer per child
 * list, and Equals and GetHashCode reuse those same instances. The CheckId flag decides, through
 * IsIdEqual and GetIdHashCode, whether identifiers take part.
 */
using System;
namespace Telvozo.MyFamilyTree
{
	class SourceComparer : ObjectBaseComparer<Source>
	{
		StringCollectionComparer _multimedia = new StringCollectionComparer();
		ObjectCollectionComparer<SourceDataEvent> _dataEvents;
		ObjectCollectionComparer<SourceRepositoryCitation> _repositories;
		ObjectCollectionComparer<Note> _notes;
		/// <summary>
		/// The checkId value is passed on to the data-event and repository comparers, so nested
		/// items follow the same identifier rule. The note comparer is built without it.
		/// </summary>
		public SourceComparer(bool checkId = false)
		{
			CheckId = checkId;
			_dataEvents = new ObjectCollectionComparer<SourceDataEvent>()
			{
				Comparer = new SourceDataEventComparer() { CheckId = checkId },
			};
			_repositories = new ObjectCollectionComparer<SourceRepositoryCitation>()
			{
				Comparer = new SourceRepositoryCitationComparer() { CheckId = checkId },
			};
			_notes = new ObjectCollectionComparer<Note>()
			{
				Comparer = new NoteComparer()
			};
		}
		public override bool Equals(Source a, Source b)
		{
			// A null on either side gives false, even when both are null. The checks run in order
			// and stop at the first mismatch. Notes and DataNotes are compared as separate lists,
			// so the same note in the other list does not count as a match.
			if (a != null && b != null &&
				IsIdEqual(a, b) &&
				StringExtensions.EqualsOrBothEmpty(a.Title, b.Title, false) &&
				StringExtensions.EqualsOrBothEmpty(a.Author, b.Author, false) &&
				StringExtensions.EqualsOrBothEmpty(a.Abbreviation, b.Abbreviation, false) &&
				StringExtensions.EqualsOrBothEmpty(a.Publisher, b.Publisher, false) &&
				StringExtensions.EqualsOrBothEmpty(a.Text, b.Text, false) &&
				_repositories.Equals(a.Repositories, b.Repositories) &&
				_dataEvents.Equals(a.DataEvents, b.DataEvents) &&
				_notes.Equals(a.Notes.Notes, b.Notes.Notes) &&
				_notes.Equals(a.DataNotes.Notes, b.DataNotes.Notes) &&
				LinqExtensions.ItemsEqual<string>(a.Multimedia, b.Multimedia))
				return true;
			return false;
		}
		public override int GetHashCode(Source a)
		{
			int hash = FNVHash.Offset;
			// Null and empty strings both contribute 0, so a source with Author null and one with
			// Author "" hash alike.
			var authorHashCode = string.IsNullOrEmpty(a.Author) ? 0 : a.Author.GetHashCode();
			var abbreviationHashCode = string.IsNullOrEmpty(a.Abbreviation) ? 0 : a.Abbreviation.GetHashCode();
			var titleHashCode = string.IsNullOrEmpty(a.Title) ? 0 : a.Title.GetHashCode();
			var publisherHashCode = string.IsNullOrEmpty(a.Publisher) ? 0 : a.Publisher.GetHashCode();
			var textHashCode = string.IsNullOrEmpty(a.Text) ? 0 : a.Text.GetHashCode();
			// The identifier is folded in first. Each later hew call mixes in one more component
			// on top of the running value.
			GetIdHashCode(a, ref hash);
			FNVHash.hew(ref hash, abbreviationHashCode);
			FNVHash.hew(ref hash, authorHashCode);
			FNVHash.hew(ref hash, publisherHashCode);
			FNVHash.hew(ref hash, textHashCode);
			FNVHash.hew(ref hash, titleHashCode);
			FNVHash.hew(ref hash, _notes.GetHashCode(a.Notes.Notes));
			FNVHash.hew(ref hash, _notes.GetHashCode(a.DataNotes.Notes));
			FNVHash.hew(ref hash, _multimedia.GetHashCode(a.Multimedia));
			FNVHash.hew(ref hash, _repositories.GetHashCode(a.Repositories));
			FNVHash.hew(ref hash, _dataEvents.GetHashCode(a.DataEvents));
			return hash;
		}
	}
}
