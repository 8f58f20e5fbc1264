using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using Telvozo.Authentication;
using Telvozo.MyFamilyTree;
using Telvozo.Watchers;

namespace Telvozo.Mocks
{
	partial class FtwTextReader
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void PrepareAdapter(object i) {
			Note emitter = new Note();
			int? startLevel = ((GedcomLineBase)_WorkerSchema).Level;
			string pId = string.Empty;

			// Breaking out on m_ComposerSchema still falls through to the store below, so a partly
			// read note is registered.
			while (ChangeSupportedRecord()) {
				if (m_ComposerSchema)
					break;

				// This test runs on the current line before the loop advances, so the identifier
				// and opening text come from the record's own level-0 line.
				if (ConcatSupportedRecord(DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(55426))
					&& ((GedcomLineBase)_WorkerSchema).Level == 0) {
					pId = (string)DisableSupportedRecord(_WorkerSchema);
					AddSupportedProcess(emitter, AwakeSupportedRecord(PublishSupportedProcess(emitter), ListSupportedRecord(_WorkerSchema)));
				}

				DefineSupportedRecord();
				// A line at or above the starting level belongs to the next record, so reading
				// stops here.
				if (((GedcomLineBase)_WorkerSchema).Level <= startLevel)
					break;

				// Only level-1 lines are interpreted; deeper lines go to ChangeAdapter with an
				// empty tag.
				if (((GedcomLineBase)_WorkerSchema).Level != 1) {
					ChangeAdapter("", default(long?));
					continue;
				}

				string tag = (string)DeleteSupportedRecord(_WorkerSchema);
				if (ConcatSupportedRecord(tag, StopSupportedRecord(57942))) {
					AddSupportedProcess(emitter, AwakeSupportedRecord(PublishSupportedProcess(emitter), ListSupportedRecord(_WorkerSchema)));
				} else if (ConcatSupportedRecord(tag, StopSupportedRecord(57914)) || ConcatSupportedRecord(tag, StopSupportedRecord(57892))) {
					AddSupportedProcess(emitter, EnableSupportedRecord(PublishSupportedProcess(emitter), StopSupportedRecord(57972), ListSupportedRecord(_WorkerSchema)));
				} else if (ConcatSupportedRecord(tag, StopSupportedRecord(56860)) || ConcatSupportedRecord(tag, StopSupportedRecord(56838))) {
					ManageSupportedRecord(emitter, ListSupportedRecord(_WorkerSchema));
				} else if (ConcatSupportedRecord(tag, StopSupportedRecord(54000))) {
					((CitationCollection)InsertSupportedProcess(emitter)).Citations.Add((Citation)VerifySupportedRecord(i));
				} else if (ConcatSupportedRecord(tag, StopSupportedRecord(56802)) || ConcatSupportedRecord(tag, StopSupportedRecord(56772))) {
					MapSupportedRecord(emitter, ListSupportedRecord(_WorkerSchema));
				} else if (ConcatSupportedRecord(tag, StopSupportedRecord(56718))) {
					TestAdapter(emitter);
				}
			}

			// Only the first note read under an identifier is kept; a later note with the same
			// identifier is read but dropped.
			if (!m_MockSchema.ContainsKey(pId))
				m_MockSchema.Add(pId, emitter);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DefineAdapter(object param) {
			GedcomMediaObject branch = new GedcomMediaObject();
			CollectSupportedRecord(branch, DisableSupportedRecord(_WorkerSchema));
			CalcSupportedProcess(branch, _SerializerSchema);
			int? startLevel = ((GedcomLineBase)_WorkerSchema).Level;
			List<GedcomMediaObject> processList = new List<GedcomMediaObject>();
			// This is set only by the tag handled at line 88 and decides between registering one
			// entry and handing on all of them.
			bool hasFocus = false;
			int num = 0;

			while (ChangeSupportedRecord()) {
				if (m_ComposerSchema)
					break;

				DefineSupportedRecord();
				int? level = ((GedcomLineBase)_WorkerSchema).Level;
				if (level <= startLevel)
					break;

				if (level == 1) {
					string pId = (string)DeleteSupportedRecord(_WorkerSchema);
					if (ConcatSupportedRecord(pId, StopSupportedRecord(55438))) {
						EnableSupportedProcess(branch, ListSupportedRecord(_WorkerSchema));
					} else if (ConcatSupportedRecord(pId, StopSupportedRecord(56476))) {
						CloneSupportedProcess(branch, CloneSupportedRecord());
					} else if (ConcatSupportedRecord(pId, StopSupportedRecord(57980))) {
						OrderSupportedProcess(branch, CloneSupportedRecord());
						hasFocus = true;
					} else if (ConcatSupportedRecord(pId, StopSupportedRecord(55116)) || ConcatSupportedRecord(pId, StopSupportedRecord(55630))) {
						CancelSupportedProcess(branch, ListSupportedRecord(_WorkerSchema));
					} else if (ConcatSupportedRecord(pId, StopSupportedRecord(55426))) {
						PrintSupportedRecord(param, branch);
					} else if (ConcatSupportedRecord(pId, StopSupportedRecord(56860)) || ConcatSupportedRecord(pId, StopSupportedRecord(56838))) {
						ManageSupportedRecord(branch, ListSupportedRecord(_WorkerSchema));
					} else if (ConcatSupportedRecord(pId, StopSupportedRecord(55584))) {
						// The first occurrence fills the entry created at the top. Each later one
						// sets aside the finished entry and starts a new one with its id. With three
						// occurrences, two entries are set aside here and the third is added after
						// the loop.
						num++;
						if (num > 1) {
							processList.Add(branch);
							branch = new GedcomMediaObject { Id = branch.Id };
						}
						OrderSupportedProcess(branch, CloneSupportedRecord());
					} else if (ConcatSupportedRecord(pId, StopSupportedRecord(54000))) {
						AwakeSupportedProcess(RestartSupportedProcess(branch), VerifySupportedRecord(param));
					} else if (ConcatSupportedRecord(pId, StopSupportedRecord(56802)) || ConcatSupportedRecord(pId, StopSupportedRecord(56772))) {
						MapSupportedRecord(branch, ListSupportedRecord(_WorkerSchema));
					} else if (ConcatSupportedRecord(pId, StopSupportedRecord(56718))) {
						TestAdapter(branch);
					} else {
						ChangeAdapter("", default(long?));
					}
				} else if (level == 2) {
					string pId = (string)DeleteSupportedRecord(_WorkerSchema);
					if (ConcatSupportedRecord(pId, StopSupportedRecord(55630)) || ConcatSupportedRecord(pId, StopSupportedRecord(55116))) {
						CancelSupportedProcess(branch, ListSupportedRecord(_WorkerSchema));
					} else if (ConcatSupportedRecord(pId, StopSupportedRecord(56476))) {
						CloneSupportedProcess(branch, CloneSupportedRecord());
					} else if (ConcatSupportedRecord(pId, StopSupportedRecord(57992))) {
						MoveSupportedProcess(branch, PushAdapter<SourceMediaType>(ListSupportedRecord(_WorkerSchema), SourceMediaType.Blank));
					} else {
						ChangeAdapter("", default(long?));
					}
				} else if (level == 3 && ConcatSupportedRecord((string)DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(58006))) {
					MoveSupportedProcess(branch, PushAdapter<SourceMediaType>(ListSupportedRecord(_WorkerSchema), SourceMediaType.Blank));
				} else {
					ChangeAdapter("", default(long?));
				}
			}

			// The entry still being filled is never set aside inside the loop, so it is added
			// here. The list therefore always holds at least one entry.
			processList.Add(branch);
			// When the tag at line 88 was seen, only the last entry is registered under its key.
			// Earlier entries in processList are not handed on.
			if (hasFocus) {
				configSchema.Add((string)CalculateSupportedFacade(branch), branch);
				return;
			}

			// Shared details are taken from the last entry, branch, which is also in the list.
			// Details read before a split stay only on the earlier entries unless they were read
			// again afterwards.
			foreach (GedcomMediaObject process in processList) {
				CollectSupportedRecord(process, CalculateSupportedFacade(branch));
				CollectionHelpers.AddItems<CustomUniqueId>(process.CustomIds, branch.CustomIds);
				CloneSupportedProcess(process, ListSupportedProcess(branch));
				MapSupportedRecord(process, DestroySupportedProcess(branch));
				ExcludeSupportedProcess(process, PopSupportedProcess(branch));
				ViewSupportedProcess(process, CustomizeSupportedProcess(branch));
				process.Rating = branch.Rating;
				CollectionHelpers.AddItems<Note>(((NoteCollection)InitSupportedProcess(process)).Notes, ((NoteCollection)InitSupportedProcess(branch)).Notes);
				FindSupportedProcess(param, null, process);
			}
		}
	}
}
