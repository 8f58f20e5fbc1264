using System;
using System.Text;
using System.Collections.ObjectModel;

namespace Telvozo.Dispatcher
{
    internal partial class Gedcom5Reader
    {
        /// <summary>
        /// Reads one address record. Lines nested below the opening line are read until the level
        /// returns to that line's level, then the combined place text is split into parts.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void AddSetter(object init)
        {
            int? level;
            string tag;
            string[] parts;
            int index;

            // The record's own value is kept only when GetDistributedParser rejects the current
            // field; otherwise it goes to ViewSetter instead.
            if (!GetDistributedParser(PublishDistributedMessage(init)))
            {
                ViewSetter((string)AddDistributedMessage(), new long?(_SerializerThread));
            }
            // Level of the opening line. CreateSetter compares later lines against it to find
            // where the record ends.
            level = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level;
            ListDistributedMessage(init, ChangeDistributedExporter());

            // m_ComposerThread stops reading early, leaving the record as filled so far.
            while (ReadDistributedParser() && !m_ComposerThread)
            {
                MapDistributedParser();
                // The loop ends only when all eleven tag tests and CreateSetter(level) succeed
                // together. If any one test fails, the line is handled by the branches below.
                if (InsertDistributedMessage(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(70916))
                    && InsertDistributedMessage(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(159720))
                    && InsertDistributedMessage(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(55278))
                    && InsertDistributedMessage(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(159734))
                    && InsertDistributedMessage(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(57246))
                    && InsertDistributedMessage(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(159746))
                    && InsertDistributedMessage(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(55288))
                    && InsertDistributedMessage(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(159758))
                    && InsertDistributedMessage(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(55264))
                    && InsertDistributedMessage(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(159770))
                    && InsertDistributedMessage(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(159786))
                    && CreateSetter(level))
                {
                    break;
                }

                // Each branch pair below follows the same rule. While a field fails
                // PrepareDistributedExporter it takes the line value as is. Once it passes, later
                // lines are appended after the separator from VerifyDistributedParser(29346).
                // Repeated lines therefore add to the field and do not overwrite it.
                tag = (string)ManageDistributedParser(_WorkerThread);
                if (LoginDistributedParser(tag, VerifyDistributedParser(159786))
                    || LoginDistributedParser(tag, VerifyDistributedParser(55264))
                    || LoginDistributedParser(tag, VerifyDistributedParser(159770)))
                {
                    // A line value that passes PrepareDistributedExporter leaves the field
                    // unchanged.
                    if (!PrepareDistributedExporter(ConcatDistributedExporter(_WorkerThread)))
                    {
                        if (PrepareDistributedExporter(EnableDistributedMessage(init)))
                        {
                            RestartDistributedMessage(init, ConcatDistributedExporter(_WorkerThread));
                        }
                        else
                        {
                            RestartDistributedMessage(init, DefineDistributedExporter(EnableDistributedMessage(init), VerifyDistributedParser(29346), ConcatDistributedExporter(_WorkerThread)));
                        }
                    }
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(55288))
                    || LoginDistributedParser(tag, VerifyDistributedParser(57246))
                    || LoginDistributedParser(tag, VerifyDistributedParser(159746))
                    || LoginDistributedParser(tag, VerifyDistributedParser(159758)))
                {
                    if (!PrepareDistributedExporter(ConcatDistributedExporter(_WorkerThread)))
                    {
                        if (PrepareDistributedExporter(AwakeDistributedMessage(init)))
                        {
                            MoveDistributedMessage(init, ConcatDistributedExporter(_WorkerThread));
                        }
                        else
                        {
                            MoveDistributedMessage(init, DefineDistributedExporter(AwakeDistributedMessage(init), VerifyDistributedParser(29346), ConcatDistributedExporter(_WorkerThread)));
                        }
                    }
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(159720))
                    || LoginDistributedParser(tag, VerifyDistributedParser(70916)))
                {
                    if (!PrepareDistributedExporter(ConcatDistributedExporter(_WorkerThread)))
                    {
                        if (PrepareDistributedExporter(CalcDistributedMessage(init)))
                        {
                            OrderDistributedMessage(init, ConcatDistributedExporter(_WorkerThread));
                        }
                        else
                        {
                            OrderDistributedMessage(init, DefineDistributedExporter(CalcDistributedMessage(init), VerifyDistributedParser(29346), ConcatDistributedExporter(_WorkerThread)));
                        }
                    }
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(159734))
                    || LoginDistributedParser(tag, VerifyDistributedParser(55278)))
                {
                    if (!PrepareDistributedExporter(ConcatDistributedExporter(_WorkerThread)))
                    {
                        if (PrepareDistributedExporter(CancelDistributedMessage(init)))
                        {
                            CloneDistributedMessage(init, ConcatDistributedExporter(_WorkerThread));
                        }
                        else
                        {
                            CloneDistributedMessage(init, DefineDistributedExporter(CancelDistributedMessage(init), VerifyDistributedParser(29346), ConcatDistributedExporter(_WorkerThread)));
                        }
                    }
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(53988))
                    || LoginDistributedParser(tag, VerifyDistributedParser(157346)))
                {
                    // Single-value tags overwrite their field, so with duplicates the last line
                    // wins.
                    DestroyDistributedMessage(init, ChangeDistributedExporter());
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(55240))
                    || LoginDistributedParser(tag, VerifyDistributedParser(160068)))
                {
                    CustomizeDistributedMessage(init, ChangeDistributedExporter());
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(70940)))
                {
                    ExcludeDistributedMessage(init, ChangeDistributedExporter());
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(70928)))
                {
                    ListDistributedMessage(init, ChangeDistributedExporter());
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(70904)))
                {
                    // A continuation line is joined to the text built so far with the same
                    // separator used for the grouped fields.
                    ListDistributedMessage(init, DefineDistributedExporter(PopDistributedMessage(init), VerifyDistributedParser(29346), ConcatDistributedExporter(_WorkerThread)));
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(58548)))
                {
                    ViewDistributedMessage(init, ChangeDistributedExporter());
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(70964)))
                {
                    FindDistributedMessage(init, ChangeDistributedExporter());
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(70976)))
                {
                    UpdateDistributedMessage(init, ChangeDistributedExporter());
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(70952)))
                {
                    InitDistributedMessage(init, ChangeDistributedExporter());
                }
                else
                {
                    // Tags not listed above are passed to ViewSetter with an empty value and no
                    // id, so the record is still read to its end.
                    ViewSetter("", default(long?));
                }
            }

            // The text is split only when one of the two separator checks succeeds. Otherwise the
            // fields keep exactly what the lines gave.
            if (!ValidateDistributedMessage(PopDistributedMessage(init), VerifyDistributedParser(29346))
                && !ValidateDistributedMessage(PopDistributedMessage(init), VerifyDistributedParser(58618)))
            {
                return;
            }

            // RemoveEmptyEntries drops empty pieces, so "a,,b" gives two parts and not three. The
            // part count can therefore be lower than the number of separators.
            parts = (string[])ReflectDistributedMessage(PopDistributedMessage(init), m_QueueThread, StringSplitOptions.RemoveEmptyEntries);
            // The first three parts go into the fields only when both target fields fail
            // GetDistributedParser. Missing parts become string.Empty, so a short list never
            // indexes out of range.
            if (GetDistributedParser(ResetDistributedMessage(init)) && GetDistributedParser(IncludeDistributedMessage(init)))
            {
                ListDistributedMessage(init, parts.Length > 0 ? parts[0] : string.Empty);
                ExcludeDistributedMessage(init, parts.Length > 1 ? parts[1] : string.Empty);
                CustomizeDistributedMessage(init, parts.Length > 2 ? parts[2] : string.Empty);
                // With three parts or fewer, nothing is left to append. When the fields were
                // already filled, the text was not spread and nothing is appended either.
                if (parts.Length <= 3)
                {
                    return;
                }
                for (index = 3; index < parts.Length; index++)
                {
                    // Each extra part is appended to the field after the separator from
                    // VerifyDistributedParser(35294).
                    CustomizeDistributedMessage(init, DefineDistributedExporter(IncludeDistributedMessage(init), VerifyDistributedParser(35294), parts[index]));
                }
            }
        }

        /// <summary>
        /// Reads one source-data line and its children, then adds one SourceDataEvent per
        /// comma-separated entry of the line's data. All added events share the same date and
        /// place.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void PrintSetter(System.Collections.Generic.ICollection<Telvozo.MyFamilyTree.SourceDataEvent> instance)
        {
            int? level = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level;
            // The split happens before the loop because reading moves _WorkerThread on to the
            // child lines. Split without options keeps empty pieces, so an empty value still
            // yields one entry.
            string[] array = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Data.Split(new char[] { ',' });
            Telvozo.MyFamilyTree.CustomDate date = new Telvozo.MyFamilyTree.CustomDate();
            String text = string.Empty;
            while (DestroySetter() && !m_ComposerThread)
            {
                LogoutSetter();
                if (CreateSetter(level))
                {
                    break;
                }
                string tag = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Tag;
                if (tag == global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(54042))
                {
                    // Every date read here is marked as a span, whatever ParseGedcomDate set. If the
                    // tag repeats, the last date wins.
                    date = global::MyFamilyTree.Messages.GedcomValueParser.ParseGedcomDate(((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Data);
                    date.DateDescriptor = Telvozo.MyFamilyTree.DateDescriptor.Span;
                    continue;
                }
                if (tag == global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(71544))
                {
                    // If the place tag repeats, the last place wins.
                    text = MoveSetter();
                    continue;
                }
                ViewSetter("", default(long?));
            }
            // Events are added only after the loop, so every event gets the final date and place.
            // A missing date leaves a new CustomDate, and a missing place leaves an empty string.
            foreach (string item in array)
            {
                Telvozo.MyFamilyTree.SourceDataEvent item2 = new Telvozo.MyFamilyTree.SourceDataEvent();
                // SortSetter receives EVEN as the default descriptor for an entry.
                item2.Descriptor = SortSetter<Telvozo.MyFamilyTree.EventType>(item, Telvozo.MyFamilyTree.EventType.EVEN);
                item2.DatePeriod = date;
                item2.Place = text;
                instance.Add(item2);
            }
        }

        /// <summary>
        /// Reads one note and its child lines. The note is added to the map's Notes only when it
        /// ends with text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void NewSetter(object config, object map)
        {
            int? level;
            Telvozo.MyFamilyTree.Note note;
            string node, value;
            StringBuilder setter;

            level = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level;
            note = new Telvozo.MyFamilyTree.Note();
            // The opening line's value is taken before the loop because reading moves
            // _WorkerThread.
            node = (string)AddDistributedExporter(_WorkerThread);
            // The builder starts with the value from ChangeDistributedExporter, so continuation
            // lines extend that text.
            setter = new StringBuilder((string)ChangeDistributedExporter());

            while (ReadDistributedParser() && !m_ComposerThread)
            {
                MapDistributedParser();
                if (CreateSetter(level))
                {
                    break;
                }
                string tag = (string)ManageDistributedParser(_WorkerThread);
                if (LoginDistributedParser(tag, VerifyDistributedParser(70904)))
                {
                    // This tag calls QueryDistributedMessage on the builder before appending. The
                    // next tag appends with no such step.
                    QueryDistributedMessage(setter);
                    ConnectDistributedMessage(setter, ConcatDistributedExporter(_WorkerThread));
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(157804)))
                {
                    ConnectDistributedMessage(setter, ConcatDistributedExporter(_WorkerThread));
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(54674)))
                {
                    ((Telvozo.MyFamilyTree.CitationCollection)CloneDistributedPool(note)).Citations.Add((Telvozo.MyFamilyTree.Citation)ReadDistributedExporter(config));
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(157448)))
                {
                    // The flag is set from a case-insensitive match of the line value against
                    // VerifyDistributedParser(51194).
                    TestDistributedMessage(note, WriteDistributedExporter(ConcatDistributedExporter(_WorkerThread), VerifyDistributedParser(51194), StringComparison.InvariantCultureIgnoreCase));
                }
                else
                {
                    ViewSetter("", default(long?));
                }
            }

            // The builder text is used when GetDistributedParser accepts node. Otherwise node is
            // used as it stands, and any continuation lines are dropped.
            value = GetDistributedParser(node) ? setter.ToString() : node;
            // A note whose final value passes GetDistributedParser is discarded, even if citations
            // were read for it.
            if (GetDistributedParser(value))
            {
                return;
            }
            ObservableCollection<Telvozo.MyFamilyTree.Note> notes = ((Telvozo.MyFamilyTree.NoteCollection)IncludeDistributedPool(map)).Notes;
            // The text is set only after the loop, so citations and the flag are already on the
            // note when it is added.
            CancelDistributedPool(note, value);
            notes.Add(note);
        }
    }
}
