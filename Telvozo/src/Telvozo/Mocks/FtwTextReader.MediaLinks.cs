using System;
using System.Collections.Generic;
using Telvozo.Authentication;
using Telvozo.MyFamilyTree;
using Telvozo.Watchers;

namespace Telvozo.Mocks
{
    partial class FtwTextReader
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void RemoveAdapter(object first, object selection)
        {
            GedcomMediaObject mockB;
            int? baseLevel;
            bool isRegistered;
            List<GedcomMediaObject> mocks;
            int index;
            string key, updated;
            int? level, expected;
            string mockNewMediaType;

            mockB = new GedcomMediaObject();
            baseLevel = ((GedcomLineBase)_WorkerSchema).Level;
            isRegistered = false;
            mocks = new List<GedcomMediaObject>();

            // Registration happens only when a selection is given and the current record matches
            // both checks; a null selection skips it and leaves isRegistered false.
            if (selection != null
                && ConcatSupportedRecord(DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(55438))
                && StartSupportedRecord(_WorkerSchema))
            {
                key = (string)EnableSupportedRecord(CalculateSupportedFacade(selection), StopSupportedRecord(40724), FindSupportedRecord(_WorkerSchema));
                // Each key is stored once per selection; a repeated key keeps the value first
                // added, so a later record never overwrites it.
                if (!m_RefSchema.ContainsKey(key))
                {
                    m_RefSchema.Add(key, (string)FindSupportedRecord(_WorkerSchema));
                }
                isRegistered = true;
            }

            index = 0;
            updated = String.Empty;

            // Records are read until the reader runs out or m_ComposerSchema is set;
            // VisitAdapter(baseLevel) also ends the walk, so the loop only handles entries below
            // the starting level.
            while (ChangeSupportedRecord() && !m_ComposerSchema)
            {
                DefineSupportedRecord();
                if (VisitAdapter(baseLevel))
                {
                    break;
                }

                level = ((GedcomLineBase)_WorkerSchema).Level;
                // Levels are counted from the starting record, so with a base of 0 this branch
                // handles entries at level 1, the next at 2 and the last at 3. If baseLevel is
                // null the sum is null and no branch matches.
                expected = baseLevel + 1;
                if (level == expected)
                {
                    mockNewMediaType = (string)DeleteSupportedRecord(_WorkerSchema);
                    if (ConcatSupportedRecord(mockNewMediaType, StopSupportedRecord(55584)))
                    {
                        index++;
                        // An item is added to the list only when the next matching entry begins,
                        // so the first match fills the item created up front instead of leaving an
                        // empty one behind.
                        if (index > 1)
                        {
                            mocks.Add(mockB);
                            mockB = new GedcomMediaObject();
                        }
                        OrderSupportedProcess(mockB, CloneSupportedRecord());
                    }
                    else if (ConcatSupportedRecord(mockNewMediaType, StopSupportedRecord(55630)) ||
                        ConcatSupportedRecord(mockNewMediaType, StopSupportedRecord(55116)))
                    {
                        CancelSupportedProcess(mockB, ListSupportedRecord(_WorkerSchema));
                    }
                    else if (ConcatSupportedRecord(mockNewMediaType, StopSupportedRecord(56476)))
                    {
                        // The last value seen here is kept in updated and applied to every
                        // collected item after the loop, not only to the item being built.
                        updated = (string)CloneSupportedRecord();
                        CloneSupportedProcess(mockB, updated);
                    }
                    else if (ConcatSupportedRecord(mockNewMediaType, StopSupportedRecord(55426)))
                    {
                        PrintSupportedRecord(first, mockB);
                    }
                    else
                    {
                        ChangeAdapter("", null);
                    }
                    // Each branch ends the pass once its level has matched, so one record is never
                    // checked against a deeper level as well.
                    continue;
                }

                level = ((GedcomLineBase)_WorkerSchema).Level;
                expected = baseLevel + 2;
                if (level == expected)
                {
                    mockNewMediaType = (string)DeleteSupportedRecord(_WorkerSchema);
                    if (ConcatSupportedRecord(mockNewMediaType, StopSupportedRecord(55630)) ||
                        ConcatSupportedRecord(mockNewMediaType, StopSupportedRecord(55116)))
                    {
                        CancelSupportedProcess(mockB, ListSupportedRecord(_WorkerSchema));
                    }
                    else if (ConcatSupportedRecord(mockNewMediaType, StopSupportedRecord(56476)))
                    {
                        CloneSupportedProcess(mockB, CloneSupportedRecord());
                    }
                    else if (ConcatSupportedRecord(mockNewMediaType, StopSupportedRecord(57992)))
                    {
                        MoveSupportedProcess(mockB, PushAdapter<SourceMediaType>(ListSupportedRecord(_WorkerSchema), SourceMediaType.Blank));
                    }
                    else
                    {
                        ChangeAdapter("", null);
                    }
                    continue;
                }

                level = ((GedcomLineBase)_WorkerSchema).Level;
                expected = baseLevel + 3;
                if (level == expected)
                {
                    mockNewMediaType = (string)DeleteSupportedRecord(_WorkerSchema);
                    if (ConcatSupportedRecord(mockNewMediaType, StopSupportedRecord(57992)))
                    {
                        MoveSupportedProcess(mockB, PushAdapter<SourceMediaType>(ListSupportedRecord(_WorkerSchema), SourceMediaType.Blank));
                    }
                    else
                    {
                        ChangeAdapter("", null);
                    }
                }
            }

            // The item still being built is added here, so the list always holds at least one
            // item, even when no matching entry was found.
            mocks.Add(mockB);
            // When a key was registered the items are not passed on; only an unregistered walk
            // reaches the final loop.
            if (isRegistered)
            {
                return;
            }

            foreach (var iItem in mocks)
            {
                // updated starts as String.Empty and changes only when the matching entry at the
                // first level below the base is read; the check guards against applying it when
                // that entry never appeared.
                if (!NewSupportedRecord(updated))
                {
                    CloneSupportedProcess(iItem, updated);
                }
                FindSupportedProcess(first, selection, iItem);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void CancelAdapter(object def)
        {
            int? constant;
            string mockNewMediaType;

            // The adapter is reset with _SerializerSchema only when the descriptor already holds a
            // value.
            if (!NewSupportedRecord(CalculateSupportedProcess(def)))
            {
                ChangeAdapter((string)InvokeSupportedProcess(), _SerializerSchema);
            }
            // The level is read before the loop starts, so VisitAdapter can detect when the walk
            // leaves this record's subtree.
            constant = ((GedcomLineBase)_WorkerSchema).Level;
            CountSupportedProcess(def, CloneSupportedRecord());

            while (ChangeSupportedRecord() && !m_ComposerSchema)
            {
                // The reader advances before the record is checked, as in CalculateAdapter:
                // CloneSupportedRecord leaves the record after the address text current, so the
                // first call keeps it and the first pass handles it once.
                DefineSupportedRecord();
                // The walk stops only when the record matches none of the six handled kinds and
                // VisitAdapter reports the end of the subtree.
                if (RegisterSupportedProcess(DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(57172)) &&
                    RegisterSupportedProcess(DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(57200)) &&
                    RegisterSupportedProcess(DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(57214)) &&
                    RegisterSupportedProcess(DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(57246)) &&
                    RegisterSupportedProcess(DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(57236)) &&
                    RegisterSupportedProcess(DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(55264)) &&
                    VisitAdapter(constant))
                {
                    break;
                }

                mockNewMediaType = (string)DeleteSupportedRecord(_WorkerSchema);

                if (ConcatSupportedRecord(mockNewMediaType, StopSupportedRecord(57172)) ||
                    ConcatSupportedRecord(mockNewMediaType, StopSupportedRecord(57200)))
                {
                    // Empty record values are skipped, so existing descriptor values are never
                    // cleared by a blank entry.
                    if (!CancelSupportedRecord(ListSupportedRecord(_WorkerSchema)))
                    {
                        // An empty descriptor takes the record value directly; otherwise the two
                        // are combined through EnableSupportedRecord with the same separator used
                        // in the other branches.
                        if (CancelSupportedRecord(RevertSupportedProcess(def)))
                        {
                            AssetSupportedDescriptor(def, ListSupportedRecord(_WorkerSchema));
                        }
                        else
                        {
                            AssetSupportedDescriptor(def, EnableSupportedRecord(RevertSupportedProcess(def), StopSupportedRecord(29346), ListSupportedRecord(_WorkerSchema)));
                        }
                    }
                }
                else if (ConcatSupportedRecord(mockNewMediaType, StopSupportedRecord(57214)))
                {
                    if (!CancelSupportedRecord(ListSupportedRecord(_WorkerSchema)))
                    {
                        if (CancelSupportedRecord(PrepareSupportedDescriptor(def)))
                        {
                            ChangeSupportedDescriptor(def, ListSupportedRecord(_WorkerSchema));
                        }
                        else
                        {
                            ChangeSupportedDescriptor(def, EnableSupportedRecord(PrepareSupportedDescriptor(def), StopSupportedRecord(29346), ListSupportedRecord(_WorkerSchema)));
                        }
                    }
                }
                else if (ConcatSupportedRecord(mockNewMediaType, StopSupportedRecord(55264)))
                {
                    if (!CancelSupportedRecord(ListSupportedRecord(_WorkerSchema)))
                    {
                        if (CancelSupportedRecord(DefineSupportedDescriptor(def)))
                        {
                            DeleteSupportedDescriptor(def, ListSupportedRecord(_WorkerSchema));
                        }
                        else
                        {
                            DeleteSupportedDescriptor(def, EnableSupportedRecord(DefineSupportedDescriptor(def), StopSupportedRecord(29346), ListSupportedRecord(_WorkerSchema)));
                        }
                    }
                }
                else if (ConcatSupportedRecord(mockNewMediaType, StopSupportedRecord(57236)) ||
                    ConcatSupportedRecord(mockNewMediaType, StopSupportedRecord(57246)))
                {
                    if (!CancelSupportedRecord(ListSupportedRecord(_WorkerSchema)))
                    {
                        if (CancelSupportedRecord(PatchSupportedDescriptor(def)))
                        {
                            StopSupportedDescriptor(def, ListSupportedRecord(_WorkerSchema));
                        }
                        else
                        {
                            StopSupportedDescriptor(def, EnableSupportedRecord(PatchSupportedDescriptor(def), StopSupportedRecord(29346), ListSupportedRecord(_WorkerSchema)));
                        }
                    }
                }
                else
                {
                    ChangeAdapter("", null);
                }
            }
        }
    }
}
