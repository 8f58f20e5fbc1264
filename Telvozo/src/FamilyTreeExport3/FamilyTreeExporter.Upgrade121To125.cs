/*
 * Migrates loaded family-tree data in place from older format versions. Each step returns early
 * when the stored version already meets its threshold. All three steps take the data and the fact
 * source as object and cast them, so callers must pass a DataCollection and a FactSource. The 12.1
 * step flags spouse-link facts as family facts. The 12.4 step copies citation and source text into
 * note objects. The 12.5 step moves description, place-format, note, child-count and witness data
 * into their newer places.
 */
namespace FamilyTreeExport3
{
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using Telvozo.MyFamilyTree;
	using CollectionUtilities;
	using CollectionExtensions = CollectionUtilities.CollectionExtensions;

	internal abstract partial class FamilyTreeExporter
	{
		private static void UpgradeToVersion125(object data, object factSource, double version)
		{
			// The version is compared as a double, so 12.4 runs this step and 12.5 skips it.
			if ((version >= 12.5))
			{
				return;
			}
			DataCollection dataCollection = ((DataCollection)(data));
			((FlatNote)(GetFamilyComment(GetFamilyProperties(data)))).Text = ((string)(GetFamilyDescription(GetFamilyProperties(data))));
			// This loops over a copy of the tags. If several tags match, the last one's data wins.
			foreach (CustomTag tag in dataCollection.FamilyProperties.CustomTags.ToList())
			{
				if (AreStringsEqual(GetCustomTagValue(tag), "CustomSourceFormats"))
				{
					((FamilyProperties)(GetFamilyProperties(data))).PlaceFormat = ((string)(GetCustomTagData(tag)));
				}
			}
			List<(NoteCollection, FlatNoteCollection)> notePairs = new List<(NoteCollection, FlatNoteCollection)>();
			notePairs.AddRange(dataCollection.SourceCollection.Select<Source, (NoteCollection, FlatNoteCollection)>(x => (x.Notes, x.FlatNotes)));
			foreach ((NoteCollection notes, FlatNoteCollection flatNotes) in notePairs)
			{
				// Sources without flat notes are skipped.
				if ((flatNotes == null))
				{
					continue;
				}
				// Each flat note becomes a new Note with the same text and format, appended to the
				// source's notes. The flat notes are left in place.
				foreach (FlatNote flatNote in flatNotes.FlatNotes)
				{
					ObservableCollection<Note> noteList = notes.Notes;
					Note note = new Note();
					SetNoteText(note, GetNoteText(flatNote));
					SetNoteFormat(note, flatNote.Format);
					noteList.Add(note);
				}
			}
			foreach (SpouseLink spouseLink in dataCollection.RelationshipCollection.OfType<SpouseLink>())
			{
				// Only links with a child count get a fact. For example, a count of 3 yields a
				// family fact tagged NumberOfChildren with NumberDetails 3.
				if (spouseLink.NumberOfChildren.HasValue)
				{
					object facts = GetSpouseLinkFacts(spouseLink);
					Fact fact = new Fact();
					fact.Tag = "NumberOfChildren";
					SetFactFamily(fact, true);
					fact.NumberDetails = spouseLink.NumberOfChildren;
					((Collection<Fact>)(facts)).Add(fact);
				}
			}
			foreach (Fact fact in ((FactSource)(factSource)).GetFacts())
			{
				// Each witness's person, role, citations and notes are copied into a new
				// association on the same fact.
				foreach (FactWitness witness in fact.ObsoleteWitnesses)
				{
					Association association = new Association();
					association.PersonId = ((string)(GetWitnessPersonId(witness)));
					SetAssociationPersonName(association, GetWitnessPersonName(witness));
					association.Role = GetWitnessRole(witness);
					SetAssociationCustomRole(association, GetWitnessCustomRole(witness));
					MergeCitations(GetAssociationCitations(association), witness.Citations);
					CollectionExtensions.AddRange<Note>(((NoteCollection)(GetAssociationNotes(association))).Notes, witness.Notes.Notes);
					fact.Associations.Add(association);
				}
				// The witnesses are cleared only after the inner loop has finished enumerating
				// them.
				ClearWitnesses(fact.ObsoleteWitnesses);
			}
		}

		private static void UpgradeToVersion124(object data, object factSource, double version)
		{
			if ((version >= 12.4))
			{
				return;
			}
			foreach (Citation citation in ((FactSource)(factSource)).GetCitations())
			{
				// Citations whose text is empty or whitespace get no flat note.
				if (string.IsNullOrWhiteSpace(((string)(GetCitationText(citation)))))
				{
					continue;
				}
				object citationTexts = GetCitationTexts(citation);
				FlatNote flatNote = new FlatNote();
				SetNoteText(flatNote, GetCitationText(citation));
				((FlatNoteCollection)(citationTexts)).Add(flatNote);
			}
			foreach (Source source in ((DataCollection)(data)).SourceCollection)
			{
				if (string.IsNullOrWhiteSpace(source.ObsoleteText))
				{
					continue;
				}
				SetNoteText(GetSourceText(source), GetSourceLegacyText(source));
			}
		}

		private static void UpgradeToVersion121(object data, object factSource, double version)
		{
			if ((version >= 12.1))
			{
				return;
			}
			foreach (SpouseLink spouseLink in ((DataCollection)(data)).RelationshipCollection.OfType<SpouseLink>())
			{
				foreach (Fact fact in ((Collection<Fact>)(GetSpouseLinkFacts(spouseLink))))
				{
					SetFactFamily(fact, true);
				}
			}
		}
	}
}
