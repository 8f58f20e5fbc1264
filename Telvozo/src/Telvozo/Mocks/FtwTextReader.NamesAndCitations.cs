using System.Collections.Generic;
using Telvozo.MyFamilyTree;
using Telvozo.Authentication;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;

namespace Telvozo.Mocks
{
    partial class FtwTextReader
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void CustomizeAdapter(object init, object ivk)
        {
            PrintSupportedProcess(ivk, CloneSupportedRecord());
            // The starting level bounds the loop. VisitAdapter(level) ends it at the first record
            // that is no longer nested under this one.
            int? level = ((GedcomLineBase) _WorkerSchema).Level;
            // The loop also stops on m_ComposerSchema, so truncated or aborted input ends the read
            // without an error.
            while (ChangeSupportedRecord() && !m_ComposerSchema)
            {
                DefineSupportedRecord();
                if (VisitAdapter(level)) { break; }
                int? tagLevel = ((GedcomLineBase) _WorkerSchema).Level;
                // Only subrecords at levels 2 to 4 are interpreted. Anything deeper or shallower
                // is skipped with its children.
                if (tagLevel == 2 || tagLevel == 3 || tagLevel == 4)
                {
                    string tag = (string) DeleteSupportedRecord(_WorkerSchema);
                    if (ConcatSupportedRecord(tag, StopSupportedRecord(58148)))
                    {
                        SelectSupportedProcess(ivk, ListSupportedRecord(_WorkerSchema));
                    }
                    else if (ConcatSupportedRecord(tag, StopSupportedRecord(58168)))
                    {
                        LogoutSupportedProcess(ivk, ListSupportedRecord(_WorkerSchema));
                    }
                    else if (ConcatSupportedRecord(tag, StopSupportedRecord(55426)))
                    {
                        PrintSupportedRecord(init, ivk);
                    }
                    else if (!ConcatSupportedRecord(tag, StopSupportedRecord(58190)))
                    {
                        // Unknown tags are skipped along with their nested records, so unsupported
                        // data does not end the import.
                        ChangeAdapter("", null);
                    }
                }
                else
                {
                    ChangeAdapter("", null);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static IEnumerable<Name> VerifyAdapter(object def)
        {
            List<Name> names = new List<Name>();
            // PushCustomer stays false while fields are being filled in and is switched on only
            // once the name is complete.
            Name primary = new Name {IsInitialized = false};
            int? level = ((GedcomLineBase) _WorkerSchema).Level;
            GedcomValueParser.ParseGedcomName(InstantiateAdapter(), primary);
            while (ValidateAdapter() && !m_ComposerSchema)
            {
                PatchAdapter();
                if (VisitAdapter(level)) { break; }
                // Only direct level-2 children belong to the name. Deeper records reach this
                // branch only when they were not consumed by a nested reader, and are skipped.
                if (((GedcomLineBase) _WorkerSchema).Level == 2)
                {
                    string tag = ((GedcomLineBase) _WorkerSchema).Tag;
                    if (tag == CustomerCustomer.DeleteGenericInitializer(56734))
                    {
                        // Each alias is a separate Name built from this one line. It is finished
                        // immediately, unlike the primary, which is completed after the loop.
                        Name alias = new Name { IsInitialized = false, Names = InstantiateAdapter(), NameType = NameType.Aka };
                        alias.IsInitialized = true;
                        names.Add(alias);
                    }
                    else if (tag == CustomerCustomer.DeleteGenericInitializer(58242))
                    {
                        primary.Prefix = InstantiateAdapter();
                    }
                    else if (tag == CustomerCustomer.DeleteGenericInitializer(58268))
                    {
                        primary.Names = InstantiateAdapter();
                    }
                    else if (tag == CustomerCustomer.DeleteGenericInitializer(58292))
                    {
                        primary.Nickname = InstantiateAdapter();
                    }
                    else if (tag == CustomerCustomer.DeleteGenericInitializer(58312))
                    {
                        primary.SurnamePrefix = InstantiateAdapter();
                    }
                    else if (tag == CustomerCustomer.DeleteGenericInitializer(58338))
                    {
                        primary.Surname = InstantiateAdapter();
                    }
                    else if (tag == CustomerCustomer.DeleteGenericInitializer(58356))
                    {
                        primary.Suffix = InstantiateAdapter();
                    }
                    else if (tag == CustomerCustomer.DeleteGenericInitializer(55426))
                    {
                        ReadAdapter(def, primary);
                    }
                    else if (tag == CustomerCustomer.DeleteGenericInitializer(54000))
                    {
                        // The nested citation reader consumes its own subrecords and stops when it
                        // meets a record at or above its starting level. This loop then continues
                        // with the next sibling.
                        primary.Citations.Citations.Add(FlushAdapter(def));
                    }
                    else if (tag == CustomerCustomer.DeleteGenericInitializer(58006))
                    {
                        primary.NameType = GedcomValueParser.ParseGedcomNameType(((GedcomLineBase) _WorkerSchema).Data);
                        // For a custom type, the raw text is kept as well, since the enum value
                        // alone cannot hold it.
                        if (primary.NameType == NameType.Custom)
                        {
                            primary.CustomNameType = ((GedcomLineBase) _WorkerSchema).Data;
                        }
                    }
                    else
                    {
                        ChangeAdapter("", null);
                    }
                }
                else
                {
                    ChangeAdapter("", null);
                }
            }
            // The primary name is finalised and inserted at index 0 only after every subrecord has
            // been read. Callers therefore always get it first, followed by aliases in file order,
            // and the list is never empty.
            primary.IsInitialized = true;
            names.Insert(0, primary);
            return names;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Citation FlushAdapter(object v)
        {
            Citation citation = new Citation();
            Source source = new Source();
            // Captured before any reading so the loop below ends at this citation's own boundary.
            int? level = ((GedcomLineBase) _WorkerSchema).Level;
            bool isReference = false;

            // A citation whose record carries a key points to a shared source. The first time a
            // key is seen, it is registered with this new source's value. Every later citation
            // with the same key is tied to the already-registered value, so repeated references
            // resolve to one entry.
            if (ConcatSupportedRecord(DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(54000)) && StartSupportedRecord(_WorkerSchema))
            {
                string key = (string) FindSupportedRecord(_WorkerSchema);
                if (advisorSchema.ContainsKey(key))
                {
                    CollectSupportedRecord(source, advisorSchema[key]);
                }
                else
                {
                    advisorSchema.Add(key, (string) CalculateSupportedFacade(source));
                }
                SetSupportedProcess(citation, CalculateSupportedFacade(source));
                isReference = true;
            }
            else
            {
                SetSupportedProcess(citation, CalculateSupportedFacade(source));
                CalculateSupportedRecord(source, CloneSupportedRecord());
            }

            while (ChangeSupportedRecord() && !m_ComposerSchema)
            {
                DefineSupportedRecord();
                if (VisitAdapter(level)) { break; }
                string tag = (string) DeleteSupportedRecord(_WorkerSchema);
                // An inline source (no key) only accepts source-level subrecords. Citation details
                // such as page, role, date and notes are read only for referenced sources.
                if (!isReference)
                {
                    if (ConcatSupportedRecord(tag, StopSupportedRecord(57588)))
                    {
                        AssetSupportedProcess(source, CloneSupportedRecord());
                    }
                    else if (ConcatSupportedRecord(tag, StopSupportedRecord(55426)))
                    {
                        PrintSupportedRecord(v, source);
                    }
                    else
                    {
                        ChangeAdapter("", null);
                    }
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(57600)))
                {
                    ResolveSupportedProcess(citation);
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(58394)))
                {
                    ReadSupportedProcess(citation, NewSupportedProcess(ListSupportedRecord(_WorkerSchema)));
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(58382)))
                {
                    StartSupportedProcess(citation, CloneSupportedRecord());
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(55426)))
                {
                    PrintSupportedRecord(v, citation);
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(55128)))
                {
                    RateSupportedProcess(citation, PushAdapter<Telvozo.MyFamilyTree.EventType>(ListSupportedRecord(_WorkerSchema), Telvozo.MyFamilyTree.EventType.EVEN));
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(55438)))
                {
                    SelectSupportedRecord(v, citation);
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(58428)))
                {
                    // The role text is compared against fixed codes first. Whatever matches none
                    // of them and is not blank becomes a custom role.
                    string role = (string) VisitSupportedProcess(ListSupportedRecord(_WorkerSchema));
                    if (ConcatSupportedRecord(role, StopSupportedRecord(58440)))
                    {
                        ManageSupportedProcess(citation, CitationRole.CitationRoleCHIL);
                    }
                    else if (ConcatSupportedRecord(role, StopSupportedRecord(53702)))
                    {
                        ManageSupportedProcess(citation, CitationRole.CitationRoleHUSB);
                    }
                    else if (ConcatSupportedRecord(role, StopSupportedRecord(53714)))
                    {
                        ManageSupportedProcess(citation, CitationRole.CitationRoleWIFE);
                    }
                    else if (ConcatSupportedRecord(role, StopSupportedRecord(58452)))
                    {
                        ManageSupportedProcess(citation, CitationRole.CitationRoleMOTH);
                    }
                    else if (ConcatSupportedRecord(role, StopSupportedRecord(58464)))
                    {
                        ManageSupportedProcess(citation, CitationRole.CitationRoleFATH);
                    }
                    else if (role != null && MapSupportedProcess(role) == 0)
                    {
                        ManageSupportedProcess(citation, CitationRole.Blank);
                    }
                    else
                    {
                        ManageSupportedProcess(citation, CitationRole.Custom);
                        if (RemoveSupportedProcess(ListSupportedRecord(_WorkerSchema), StopSupportedRecord(58476))
                            && VerifySupportedProcess(ListSupportedRecord(_WorkerSchema), StopSupportedRecord(58482)))
                        {
                            // Takes LoginSupportedProcess(...) - 2 characters starting at index 1,
                            // so one character is dropped from each end. A 7-character value keeps
                            // its middle 5. This runs only when both the opening and the closing
                            // checks above pass; otherwise the value is stored as read.
                            CheckSupportedProcess(citation, WriteSupportedProcess(ListSupportedRecord(_WorkerSchema), 1, LoginSupportedProcess(ListSupportedRecord(_WorkerSchema)) - 2));
                        }
                        else
                        {
                            CheckSupportedProcess(citation, ListSupportedRecord(_WorkerSchema));
                        }
                    }
                }
                else
                {
                    ChangeAdapter("", null);
                }
            }

            // Only inline sources are added to the collection. Referenced ones were already
            // registered under their key, so adding them here would create duplicates.
            if (!isReference)
            {
                ((DataCollection) v).SourceCollection.Add(source);
            }
            return citation;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void FillAdapter(object value)
        {
            // Reads the children of the current record and stops at the first record that is not
            // nested under it.
            int? level = ((GedcomLineBase) _WorkerSchema).Level;
            while (ChangeSupportedRecord() && !m_ComposerSchema)
            {
                DefineSupportedRecord();
                if (VisitAdapter(level)) { break; }
                string tag = (string) DeleteSupportedRecord(_WorkerSchema);
                if (ConcatSupportedRecord(tag, StopSupportedRecord(57588)))
                {
                    InstantiateSupportedProcess(value, CloneSupportedRecord());
                }
                else if (ConcatSupportedRecord(tag, StopSupportedRecord(54042)))
                {
                    // The pointer value is looked up before storing it. Any other tag is skipped.
                    ForgotSupportedProcess(value, DestroySupportedRecord(ListSupportedRecord(_WorkerSchema)));
                }
                else
                {
                    ChangeAdapter("", null);
                }
            }
        }
    }
}
