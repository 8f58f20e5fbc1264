using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Telvozo.Authentication;
using Telvozo.MyFamilyTree;

namespace Telvozo.Mocks
{
    internal partial class FtwTextReader
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExcludeAdapter(object config)
        {
            // Level of the record that owns these attributes; any later line at this level or
            // shallower ends the record.
            int? startLevel = ((GedcomLineBase)_WorkerSchema).Level;
            while (ChangeSupportedRecord())
            {
                // A cancelled import stops here, leaving the fields already read in place.
                if (m_ComposerSchema)
                {
                    return;
                }

                DefineSupportedRecord();
                if (((GedcomLineBase)_WorkerSchema).Level <= startLevel)
                {
                    return;
                }

                // Only direct children (level 1) are interpreted; deeper lines reached here are
                // skipped with their subtree.
                if (((GedcomLineBase)_WorkerSchema).Level != 1)
                {
                    ChangeAdapter("", default(long?));
                    continue;
                }

                string tag = (string)DeleteSupportedRecord(_WorkerSchema);
                // These three tags are accepted but deliberately ignored.
                if (ConcatSupportedRecord(tag, StopSupportedRecord(56240))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(58074))
                    || ConcatSupportedRecord(tag, StopSupportedRecord(58100)))
                {
                    continue;
                }

                if (ConcatSupportedRecord(tag, StopSupportedRecord(58052)))
                {
                    string flag = (string)VisitSupportedProcess(ListSupportedRecord(_WorkerSchema));
                    // Either of two values sets the flag to true; anything else, including an
                    // empty value, sets it to false.
                    if (ConcatSupportedRecord(flag, StopSupportedRecord(51194)) || ConcatSupportedRecord(flag, StopSupportedRecord(58122)))
                    {
                        GetSupportedProcess(ForgotSupportedFacade(config), true);
                    }
                    else
                    {
                        GetSupportedProcess(ForgotSupportedFacade(config), false);
                    }
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(55426)))
                {
                    PrintSupportedRecord(config, ForgotSupportedFacade(config));
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(56802)) || ConcatSupportedRecord(tag, StopSupportedRecord(56772)))
                {
                    MapSupportedRecord(ForgotSupportedFacade(config), ListSupportedRecord(_WorkerSchema));
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(58036)))
                {
                    // An unrecognised temple code becomes BLANK rather than failing the import.
                    SortSupportedProcess(ForgotSupportedFacade(config), PushAdapter<LDSTempleCode>(ListSupportedRecord(_WorkerSchema), LDSTempleCode.BLANK));
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(56718)))
                {
                    TestAdapter((ObjectBase)ForgotSupportedFacade(config));
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(55478)))
                {
                    // Notes are keyed by cross-reference id; the first sighting stores the value
                    // and later duplicates reuse it, so the dictionary lookup below never fails.
                    if (!m_ProductSchema.ContainsKey((string)FindSupportedRecord(_WorkerSchema)))
                    {
                        m_ProductSchema.Add((string)FindSupportedRecord(_WorkerSchema), (string)UpdateSupportedRecord());
                    }

                    FlushSupportedProcess(ForgotSupportedFacade(config), m_ProductSchema[(string)FindSupportedRecord(_WorkerSchema)]);
                }
                else
                {
                    ChangeAdapter("", default(long?));
                }
            }
        }

        /// <summary>
        /// Reads one custom identifier and attaches it to the owning object even when the record
        /// has no value lines.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SearchAdapter(object key, object selection)
        {
            int? startLevel = ((GedcomLineBase)_WorkerSchema).Level;
            CustomUniqueId customId = new CustomUniqueId();
            SearchSupportedProcess(customId, selection);
            while (ChangeSupportedRecord() && !m_ComposerSchema)
            {
                DefineSupportedRecord();
                if (VisitAdapter(startLevel))
                {
                    break;
                }

                string tag = (string)DeleteSupportedRecord(_WorkerSchema);
                if (ConcatSupportedRecord(tag, StopSupportedRecord(58006)))
                {
                    SetupSupportedProcess(customId, ListSupportedRecord(_WorkerSchema));
                }
                else
                {
                    ChangeAdapter("", default(long?));
                }
            }

            ((ObjectBase)key).CustomIds.Add(customId);
        }

        /// <summary>
        /// Reads a source record; only level-2 lines are interpreted, and everything else is
        /// skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SortAdapter(object init, object cfg)
        {
            int? startLevel = ((GedcomLineBase)_WorkerSchema).Level;
            Source source = new Source();
            while (ChangeSupportedRecord() && !m_ComposerSchema)
            {
                DefineSupportedRecord();
                if (VisitAdapter(startLevel))
                {
                    break;
                }

                if (((GedcomLineBase)_WorkerSchema).Level == 2)
                {
                    string tag = (string)DeleteSupportedRecord(_WorkerSchema);
                    if (ConcatSupportedRecord(tag, StopSupportedRecord(55128)))
                    {
                        CollectAdapter(((Source)cfg).DataEvents);
                    }
                    else if (ConcatSupportedRecord(tag, StopSupportedRecord(58132)))
                    {
                        ComputeSupportedProcess(cfg, CloneSupportedRecord());
                    }
                    else if (ConcatSupportedRecord(tag, StopSupportedRecord(55426)))
                    {
                        PrintSupportedRecord(init, source);
                    }
                    else
                    {
                        ChangeAdapter("", default(long?));
                    }
                }
                else
                {
                    ChangeAdapter("", default(long?));
                }
            }

            // Notes are copied once, after the record ends.
            CollectionHelpers.AddItems<Note>(((NoteCollection)PushSupportedProcess(cfg)).Notes, ((NoteCollection)InitSupportedProcess(source)).Notes);
        }

        /// <summary>
        /// Reads a repository reference with its call numbers and adds the citation to the source
        /// once the record ends.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ManageAdapter(object ident, object counter)
        {
            int? startLevel = ((GedcomLineBase)_WorkerSchema).Level;
            SourceRepositoryCitation citation = new SourceRepositoryCitation();
            // Repository references are keyed by their cross-reference id, so every citation of
            // the same id shares one Repository entry; a new Repository is created only for the
            // first sighting.
            if (baseSchema.ContainsKey((string)FindSupportedRecord(_WorkerSchema)))
            {
                RunSupportedProcess(citation, baseSchema[(string)FindSupportedRecord(_WorkerSchema)]);
            }
            else
            {
                Repository repository = new Repository();
                baseSchema.Add((string)FindSupportedRecord(_WorkerSchema), (string)CalculateSupportedFacade(repository));
                RunSupportedProcess(citation, CalculateSupportedFacade(repository));
            }

            while (ChangeSupportedRecord() && !m_ComposerSchema)
            {
                DefineSupportedRecord();
                if (VisitAdapter(startLevel))
                {
                    break;
                }

                if (((GedcomLineBase)_WorkerSchema).Level != 2)
                {
                    ChangeAdapter("", default(long?));
                    continue;
                }

                string tag = (string)DeleteSupportedRecord(_WorkerSchema);
                if (ConcatSupportedRecord(tag, StopSupportedRecord(55426)))
                {
                    PrintSupportedRecord(ident, citation);
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(57536)))
                {
                    string callNumberText = (string)CloneSupportedRecord();
                    SourceMediaType mediaType = SourceMediaType.Blank;
                    DefineSupportedRecord();
                    if (ConcatSupportedRecord(DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(57992)))
                    {
                        // An unparseable media type falls back to Blank, the same value a call
                        // number gets when no media-type line follows.
                        mediaType = PushAdapter<SourceMediaType>(CloneSupportedRecord(), SourceMediaType.Blank);
                    }
                    else
                    {
                        // The read-ahead line was not a media type; clearing this flag appears to
                        // let the loop reuse that line instead of reading past it, so it is not
                        // lost.
                        _SpecificationSchema = false;
                    }

                    ObservableCollection<CallNumber> callNumbers = citation.CallNumbers;
                    CallNumber callNumber = new CallNumber();
                    RegisterSupportedRecord(callNumber, callNumberText);
                    FillSupportedProcess(callNumber, mediaType);
                    callNumbers.Add(callNumber);
                }
                else
                {
                    ChangeAdapter("", default(long?));
                }
            }

            ((Source)counter).Repositories.Add(citation);
        }

        /// <summary>
        /// Skips the entire current record, including all its nested lines, without interpreting
        /// any of them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetAdapter()
        {
            int? startLevel = ((GedcomLineBase)_WorkerSchema).Level;
            while (ChangeSupportedRecord() && !m_ComposerSchema)
            {
                DefineSupportedRecord();
                if (VisitAdapter(startLevel))
                {
                    break;
                }
            }
        }
    }
}
