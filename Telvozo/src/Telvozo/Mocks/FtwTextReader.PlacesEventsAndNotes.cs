using System;
using System.Collections.Generic;
using System.Text;

namespace Telvozo.Mocks
{
    internal partial class FtwTextReader
    {
        /// <summary>
        /// Parse the Event and Place
        /// </summary>
        /// <param name="info">Event information</param>
        private static void CalculateAdapter(Object info)
        {
            // Reads the record block for one event and fills in its place and address parts. It
            // stops when the record level returns to the level of the opening record.
            Int32? _iterSchema;
            String _valueSchema;
            String[] item;
            Int32 idx;

            if (!NewSupportedRecord(CalculateSupportedProcess(info)))
            {
                ChangeAdapter((String)InvokeSupportedProcess(), _SerializerSchema);
            }
            // The opening record's level is kept so the loop can tell when a record no longer
            // belongs to this event.
            _iterSchema = ((Authentication.GedcomLineBase)_WorkerSchema).Level;
            CountSupportedProcess(info, CloneSupportedRecord());

            // m_ComposerSchema ends the read early, even when more records remain.
            while (ChangeSupportedRecord() && !m_ComposerSchema)
            {
                DefineSupportedRecord();
                // The loop ends early only when all six checks and the level check pass together.
                // If any one check fails, the record is handled by the branches below.
                if (RegisterSupportedProcess(DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(57172))
                    && RegisterSupportedProcess(DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(57200))
                    && RegisterSupportedProcess(DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(57214))
                    && RegisterSupportedProcess(DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(57246))
                    && RegisterSupportedProcess(DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(57236))
                    && RegisterSupportedProcess(DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(55264))
                    && VisitAdapter(_iterSchema))
                {
                    break;
                }

                _valueSchema = (String)DeleteSupportedRecord(_WorkerSchema);
                // Both of these tags append the record's value to the existing text, joined by the
                // 29346 separator, so wrapped lines collect into one value.
                if (ConcatSupportedRecord(_valueSchema, StopSupportedRecord(57892)) || ConcatSupportedRecord(_valueSchema, StopSupportedRecord(57914)))
                {
                    CountSupportedProcess(info, EnableSupportedRecord(ConcatSupportedDescriptor(info), StopSupportedRecord(29346), ListSupportedRecord(_WorkerSchema)));
                }
                else if (ConcatSupportedRecord(_valueSchema, StopSupportedRecord(58574)))
                {
                    InterruptSupportedDescriptor(info, CloneSupportedRecord());
                }
                else if (ConcatSupportedRecord(_valueSchema, StopSupportedRecord(57200)) || ConcatSupportedRecord(_valueSchema, StopSupportedRecord(57172)))
                {
                    // An empty value never overwrites or extends a field. A field that is still
                    // empty takes the value as it is. Otherwise the value is joined onto the field
                    // with the 29346 separator, so later lines extend earlier ones.
                    if (!CancelSupportedRecord(ListSupportedRecord(_WorkerSchema)))
                    {
                        if (CancelSupportedRecord(RevertSupportedProcess(info)))
                        {
                            AssetSupportedDescriptor(info, ListSupportedRecord(_WorkerSchema));
                        }
                        else
                        {
                            AssetSupportedDescriptor(info, EnableSupportedRecord(RevertSupportedProcess(info), StopSupportedRecord(29346), ListSupportedRecord(_WorkerSchema)));
                        }
                    }
                }
                else if (ConcatSupportedRecord(_valueSchema, StopSupportedRecord(55264)))
                {
                    if (!CancelSupportedRecord(ListSupportedRecord(_WorkerSchema)))
                    {
                        if (CancelSupportedRecord(DefineSupportedDescriptor(info)))
                        {
                            DeleteSupportedDescriptor(info, ListSupportedRecord(_WorkerSchema));
                        }
                        else
                        {
                            DeleteSupportedDescriptor(info, EnableSupportedRecord(DefineSupportedDescriptor(info), StopSupportedRecord(29346), ListSupportedRecord(_WorkerSchema)));
                        }
                    }
                }
                else if (ConcatSupportedRecord(_valueSchema, StopSupportedRecord(58548)))
                {
                    CallSupportedDescriptor(info, CloneSupportedRecord());
                }
                else if (ConcatSupportedRecord(_valueSchema, StopSupportedRecord(58600)))
                {
                    PublishSupportedDescriptor(info, CloneSupportedRecord());
                }
                else if (ConcatSupportedRecord(_valueSchema, StopSupportedRecord(57246)) || ConcatSupportedRecord(_valueSchema, StopSupportedRecord(57236)))
                {
                    if (!CancelSupportedRecord(ListSupportedRecord(_WorkerSchema)))
                    {
                        if (CancelSupportedRecord(PatchSupportedDescriptor(info)))
                        {
                            StopSupportedDescriptor(info, ListSupportedRecord(_WorkerSchema));
                        }
                        else
                        {
                            StopSupportedDescriptor(info, EnableSupportedRecord(PatchSupportedDescriptor(info), StopSupportedRecord(29346), ListSupportedRecord(_WorkerSchema)));
                        }
                    }
                }
                else if (ConcatSupportedRecord(_valueSchema, StopSupportedRecord(58528)))
                {
                    CompareSupportedDescriptor(info, CloneSupportedRecord());
                }
                else if (ConcatSupportedRecord(_valueSchema, StopSupportedRecord(58508)))
                {
                    PostSupportedDescriptor(info, CloneSupportedRecord());
                }
                else if (ConcatSupportedRecord(_valueSchema, StopSupportedRecord(58488)))
                {
                    CountSupportedProcess(info, CloneSupportedRecord());
                }
                else if (ConcatSupportedRecord(_valueSchema, StopSupportedRecord(58560)))
                {
                    CreateSupportedDescriptor(info, CloneSupportedRecord());
                }
                else if (ConcatSupportedRecord(_valueSchema, StopSupportedRecord(57214)))
                {
                    if (!CancelSupportedRecord(ListSupportedRecord(_WorkerSchema)))
                    {
                        if (CancelSupportedRecord(PrepareSupportedDescriptor(info)))
                        {
                            ChangeSupportedDescriptor(info, ListSupportedRecord(_WorkerSchema));
                        }
                        else
                        {
                            ChangeSupportedDescriptor(info, EnableSupportedRecord(PrepareSupportedDescriptor(info), StopSupportedRecord(29346), ListSupportedRecord(_WorkerSchema)));
                        }
                    }
                }
                else
                {
                    // Any tag not listed above goes to ChangeAdapter with empty arguments, so it
                    // fills in no field.
                    ChangeAdapter(String.Empty, null);
                }
            }

            // Only text that holds one of these two separators is split into parts. Text without
            // them stays in one field.
            if (AddSupportedDescriptor(ConcatSupportedDescriptor(info), StopSupportedRecord(29346))
                || AddSupportedDescriptor(ConcatSupportedDescriptor(info), StopSupportedRecord(58618)))
            {
                // Empty entries are dropped before the parts are placed. For example, text that
                // splits into "a", "", "b" gives two parts, so the third field is set to empty.
                item = (String[])InsertSupportedDescriptor(ConcatSupportedDescriptor(info), _QueueSchema, StringSplitOptions.RemoveEmptyEntries);
                // The split parts fill the three fields only when both checked fields are still
                // empty. This keeps values already read from the records.
                if (NewSupportedRecord(CalcSupportedDescriptor(info)) && NewSupportedRecord(OrderSupportedDescriptor(info)))
                {
                    CountSupportedProcess(info, item.Length > 0 ? item[0] : String.Empty);
                    PostSupportedDescriptor(info, item.Length > 1 ? item[1] : String.Empty);
                    CompareSupportedDescriptor(info, item.Length > 2 ? item[2] : String.Empty);
                    // Parts after the third are joined one by one with the 35294 separator. For
                    // example, with five parts, parts 3 and 4 are each appended in turn.
                    for (idx = 3; idx < item.Length; idx++)
                    {
                        CompareSupportedDescriptor(info, EnableSupportedRecord(OrderSupportedDescriptor(info), StopSupportedRecord(35294), item[idx]));
                    }
                }
            }
        }
        /// <summary>
        /// Builds one source event for each comma-separated entry in the opening record's data.
        /// Every event shares the same date range and place.
        /// </summary>
        private static void CollectAdapter(ICollection<Telvozo.MyFamilyTree.SourceDataEvent> def)
        {
            System.Int32? _iterSchema = ((Authentication.GedcomLineBase)_WorkerSchema).Level;
            // String.Split on an empty string returns one empty entry. So empty data still adds
            // one event, and its descriptor is parsed from "".
            String[] _indexSchema = ((Authentication.GedcomLineBase)_WorkerSchema).Data.Split(new Char[] {','});
            // If no date record follows, the events keep a default CustomDate.
            Telvozo.MyFamilyTree.CustomDate datePeriod = new Telvozo.MyFamilyTree.CustomDate();
            String place = String.Empty;

            while (ValidateAdapter() && !m_ComposerSchema)
            {
                PatchAdapter();
                // Reading stops when the level returns to the opening record's level. Child
                // records are read before any events are created.
                if (VisitAdapter(_iterSchema))
                {
                    break;
                }
                String tag = ((Authentication.GedcomLineBase)_WorkerSchema).Tag;
                if (tag == global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(54042))
                {
                    datePeriod = global::MyFamilyTree.Messages.GedcomValueParser.ParseGedcomDate(((Authentication.GedcomLineBase)_WorkerSchema).Data);
                    // The parsed date is always marked as a span, whatever the date text itself
                    // says.
                    datePeriod.DateDescriptor = Telvozo.MyFamilyTree.DateDescriptor.Span;
                }
                else if (tag == global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(55596))
                {
                    place = InstantiateAdapter();
                }
                else
                {
                    ChangeAdapter(String.Empty, null);
                }
            }
            foreach (String item in _indexSchema)
            {
                var sourceEvent = new Telvozo.MyFamilyTree.SourceDataEvent();
                // An entry that does not parse falls back to SourceEventDescriptor.EVEN.
                sourceEvent.Descriptor = PushAdapter<Telvozo.MyFamilyTree.EventType>(item, Telvozo.MyFamilyTree.EventType.EVEN);
                sourceEvent.DatePeriod = datePeriod;
                sourceEvent.Place = place;
                def.Add(sourceEvent);
            }
        }
        /// <summary>
        /// Reads the text of a note. It attaches citations found in the note's child records, and
        /// adds the finished note to the note collection of second.
        /// </summary>
        private static void ReadAdapter(Object res, Object second)
        {
            System.Int32? _iterSchema = ((Authentication.GedcomLineBase)_WorkerSchema).Level;
            StringBuilder text = new StringBuilder((String)ListSupportedRecord(_WorkerSchema));
            Telvozo.MyFamilyTree.Note note = new Telvozo.MyFamilyTree.Note();
            // A non-empty reference on the opening record takes precedence over any text gathered
            // from the child records.
            String reference = (String)FindSupportedRecord(_WorkerSchema);
            String content, _valueSchema;

            while (ChangeSupportedRecord() && !m_ComposerSchema)
            {
                DefineSupportedRecord();
                if (VisitAdapter(_iterSchema))
                {
                    break;
                }
                _valueSchema = (String)DeleteSupportedRecord(_WorkerSchema);
                // These two tags start a new line before the value is appended. The other text tag
                // appends with no break.
                if (ConcatSupportedRecord(_valueSchema, StopSupportedRecord(57892)) || ConcatSupportedRecord(_valueSchema, StopSupportedRecord(57914)))
                {
                    CancelSupportedDescriptor(text);
                    CloneSupportedDescriptor(text, ListSupportedRecord(_WorkerSchema));
                }
                else if (ConcatSupportedRecord(_valueSchema, StopSupportedRecord(57942)))
                {
                    CloneSupportedDescriptor(text, ListSupportedRecord(_WorkerSchema));
                }
                else if (ConcatSupportedRecord(_valueSchema, StopSupportedRecord(54000)))
                {
                    ((Telvozo.MyFamilyTree.CitationCollection)InsertSupportedProcess(note)).Citations.Add((Telvozo.MyFamilyTree.Citation)VerifySupportedRecord(res));
                }
                else
                {
                    ChangeAdapter(String.Empty, null);
                }
            }

            // If content ends up empty, no note is added, so blank notes are never stored.
            content = NewSupportedRecord(reference) ? text.ToString() : reference;
            if (!NewSupportedRecord(content))
            {
                var notes = ((Telvozo.MyFamilyTree.NoteCollection)InitSupportedProcess(second)).Notes;
                var newNote = note;
                AddSupportedProcess(newNote, content);
                notes.Add(newNote);
            }
        }
        /// <summary>
        /// Returns the place value. Continuation records that follow it are joined on, and the
        /// shared _ParamsSchema builder is reused for this.
        /// </summary>
        private static String InstantiateAdapter()
        {
            Int32? _iterSchema = ((Authentication.GedcomLineBase)_WorkerSchema).Level;
            String _valueSchema = (String)ListSupportedRecord(_WorkerSchema);
            String _keySchema;
            // _groupSchema records whether the builder has been reset and seeded with the original
            // value. This happens at most once for each call.
            Boolean _groupSchema = false;

            while (ChangeSupportedRecord() && !m_ComposerSchema)
            {
                DefineSupportedRecord();
                if (VisitAdapter(_iterSchema))
                {
                    break;
                }
                _keySchema = (String)DeleteSupportedRecord(_WorkerSchema);
                if (ConcatSupportedRecord(_keySchema, StopSupportedRecord(57892)) || ConcatSupportedRecord(_keySchema, StopSupportedRecord(57914)))
                {
                    // The first continuation clears the builder and writes the original value into
                    // it. Later continuations only append, so the original text is not repeated.
                    if (!_groupSchema)
                    {
                        EnableSupportedDescriptor(_ParamsSchema);
                        CloneSupportedDescriptor(_ParamsSchema, _valueSchema);
                        _groupSchema = true;
                    }
                    CancelSupportedDescriptor(_ParamsSchema);
                    CloneSupportedDescriptor(_ParamsSchema, ListSupportedRecord(_WorkerSchema));
                }
                else if (ConcatSupportedRecord(_keySchema, StopSupportedRecord(57942)))
                {
                    if (!_groupSchema)
                    {
                        EnableSupportedDescriptor(_ParamsSchema);
                        CloneSupportedDescriptor(_ParamsSchema, _valueSchema);
                        _groupSchema = true;
                    }
                    CloneSupportedDescriptor(_ParamsSchema, ListSupportedRecord(_WorkerSchema));
                }
                else
                {
                    // Any other tag clears _SpecificationSchema. This ends the loop after the
                    // record has been consumed.
                    _SpecificationSchema = false;
                }
                if (!_SpecificationSchema)
                {
                    break;
                }
            }

            // With no continuation records, the original value is returned and the builder is left
            // unread.
            if (_groupSchema)
            {
                return _ParamsSchema.ToString();
            }
            return _valueSchema;
        }
    }
}
