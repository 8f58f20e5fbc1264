/*
 * Compares two Citation objects field by field and builds a hash consistent with that comparison.
 * Equals checks ids first, then compares strings ordinally and hands multimedia, date and note
 * collections to comparers fetched from registries. GetHashCode combines the same fields through
 * Fnv1aHasher.
 */
using System;
using App.Hashing;
using Telvozo.MyFamilyTree;

namespace App.Comparison3 {
	class CitationComparer : ObjectBaseComparer<Citation> {
		public override bool Equals (Citation a, Citation b) {
			// Null on either side gives false, so even two nulls count as unequal.
			if (a == null)
				return false;
			if (b == null)
				return false;
			// The id check runs first, so citations with different ids are rejected before any
			// registry comparer is called.
			if (!IsIdEqual (a, b))
				return false;
			// CustomEvent matters only for FACT or EVEN, and CustomRole only for Role.Custom. Two
			// citations with another event kind but different CustomEvent text are still equal.
			return
				App.Comparers.ComparerRegistry.GetStringValueComparer ().Equals (a.Multimedia, b.Multimedia) &&
				StringComparers.Ordinal.Equals (a.Source, b.Source) &&
				StringComparers.Ordinal.Equals (a.Page, b.Page) &&
				StringComparers.Ordinal.Equals (a.CustomReference, b.CustomReference) &&
				Comparers2.ComparerRegistry.GetResearchComparer ().Equals (a.Date, b.Date) &&
				a.Event == b.Event &&
				((a.Event != Telvozo.MyFamilyTree.EventType.FACT && a.Event != Telvozo.MyFamilyTree.EventType.EVEN) || StringComparers.Ordinal.Equals (a.CustomEvent, b.CustomEvent)) &&
				a.Role == b.Role &&
				(a.Role != Telvozo.MyFamilyTree.Role.Custom || StringComparers.Ordinal.Equals (a.CustomRole, b.CustomRole)) &&
				a.Quality == b.Quality &&
				App.Comparers.ComparerRegistry.GetFlatNoteComparer ().Equals (a.ActualTexts.FlatNotes, b.ActualTexts.FlatNotes) &&
				App.Comparers.ComparerRegistry.GetNoteComparer ().Equals (a.Notes.Notes, b.Notes.Notes);
		}
		public override int GetHashCode (Citation a) {
			int hash = GetIdHashCode (a);
			// Each field is hashed with the same comparer Equals uses for it, so equal citations
			// get equal hashes.
			Fnv1aHasher.Combine (ref hash, StringComparers.Ordinal.GetHashCode (a.Source));
			Fnv1aHasher.Combine (ref hash, StringComparers.Ordinal.GetHashCode (a.Page));
			Fnv1aHasher.Combine (ref hash, StringComparers.Ordinal.GetHashCode (a.CustomReference));
			Fnv1aHasher.Combine (ref hash, a.Event.GetHashCode ());
			Fnv1aHasher.Combine (ref hash, Comparers2.ComparerRegistry.GetResearchComparer ().GetHashCode (a.Date));
			Fnv1aHasher.Combine (ref hash, a.Quality.GetHashCode ());
			Fnv1aHasher.Combine (ref hash, a.Role.GetHashCode ());
			Fnv1aHasher.Combine (ref hash, App.Comparers.ComparerRegistry.GetFlatNoteComparer ().GetHashCode (a.ActualTexts.FlatNotes));
			Fnv1aHasher.Combine (ref hash, App.Comparers.ComparerRegistry.GetNoteComparer ().GetHashCode (a.Notes.Notes));
			Fnv1aHasher.Combine (ref hash, App.Comparers.ComparerRegistry.GetStringValueComparer ().GetHashCode (a.Multimedia));
			// Custom text is hashed under exactly the conditions Equals compares it, because
			// ignored text would otherwise split hashes of equal citations.
			if (a.Role == Telvozo.MyFamilyTree.Role.Custom)
				Fnv1aHasher.Combine (ref hash, StringComparers.Ordinal.GetHashCode (a.CustomRole));
			if (a.Event == Telvozo.MyFamilyTree.EventType.FACT || a.Event == Telvozo.MyFamilyTree.EventType.EVEN)
				Fnv1aHasher.Combine (ref hash, StringComparers.Ordinal.GetHashCode (a.CustomEvent));
			return hash;
		}
	}
}
