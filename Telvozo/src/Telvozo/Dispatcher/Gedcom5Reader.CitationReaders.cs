using System.Collections.ObjectModel;

namespace Telvozo.Dispatcher
{
    internal partial class Gedcom5Reader
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Telvozo.MyFamilyTree.Citation CalcSetter(object item)
        {
            Telvozo.MyFamilyTree.Citation citation = new Telvozo.MyFamilyTree.Citation();
            Telvozo.MyFamilyTree.Source source = new Telvozo.MyFamilyTree.Source();
            // Level of the opening line, taken before the loop. Every later line is tested against
            // it so that reading stops where this citation's block ends.
            int? startLevel = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level;
            bool isReference = false;

            // On a match whose value is a pointer, the citation refers to a shared source instead
            // of carrying its own text. isReference then sends the later lines into the citation
            // branch.
            if (LoginDistributedParser(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(54674)) && FillDistributedExporter(_WorkerThread))
            {
                // A key that has been seen before reuses the source already registered under it.
                // Without this, each citation of the same pointer would point at a different
                // source.
                if (_DatabaseThread.ContainsKey((string)AddDistributedExporter(_WorkerThread)))
                {
                    ViewDistributedExporter(source, _DatabaseThread[(string)AddDistributedExporter(_WorkerThread)]);
                }
                else
                {
                    // A new key is registered with this source's value so later citations of the
                    // same pointer resolve to it.
                    _DatabaseThread.Add((string)AddDistributedExporter(_WorkerThread), (string)SearchDistributedParser(source));
                }
                InvokeDistributedPool(citation, SearchDistributedParser(source));
                isReference = true;
            }
            else
            {
                // Without a pointer, the line's value becomes the new source's text and the
                // citation links to that source.
                InvokeDistributedPool(citation, SearchDistributedParser(source));
                InstantiateDistributedExporter(source, ChangeDistributedExporter());
            }

            while (ReadDistributedParser())
            {
                // A stop flag ends reading before the current line is processed, leaving the
                // citation partly filled.
                if (m_ComposerThread)
                {
                    break;
                }
                MapDistributedParser();
                // Stops at the first line that ends the block. That line is not consumed here, so
                // the caller can handle it.
                if (CreateSetter(startLevel))
                {
                    break;
                }

                string tag = (string)ManageDistributedParser(_WorkerThread);
                // In the inline case, sub-lines describe the source itself. Only the tag handled
                // at 63 also goes to the citation.
                if (!isReference)
                {
                    if (LoginDistributedParser(tag, VerifyDistributedParser(57588)))
                    {
                        RegisterDistributedExporter(source, ChangeDistributedExporter());
                    }
                    else if (LoginDistributedParser(tag, VerifyDistributedParser(55426)))
                    {
                        DisableDistributedExporter(item, source);
                    }
                    else if (LoginDistributedParser(tag, VerifyDistributedParser(58382)))
                    {
                        CountDistributedPool(citation, ChangeDistributedExporter());
                    }
                    else
                    {
                        // Unrecognised tags are handed to ViewSetter with an empty string and no
                        // number, then skipped.
                        ViewSetter("", default(System.Nullable<long>));
                    }
                    // Skips the citation-only handling below, so inline sub-lines never set role,
                    // quality or events.
                    continue;
                }

                if (LoginDistributedParser(tag, VerifyDistributedParser(58428)))
                {
                    string role = (string)FillDistributedPool(ConcatDistributedExporter(_WorkerThread));
                    if (LoginDistributedParser(role, VerifyDistributedParser(58440)))
                    {
                        ChangeDistributedMessage(citation, Telvozo.MyFamilyTree.CitationRole.CitationRoleCHIL);
                    }
                    else if (LoginDistributedParser(role, VerifyDistributedParser(53702)))
                    {
                        ChangeDistributedMessage(citation, Telvozo.MyFamilyTree.CitationRole.CitationRoleHUSB);
                    }
                    else if (LoginDistributedParser(role, VerifyDistributedParser(53714)))
                    {
                        ChangeDistributedMessage(citation, Telvozo.MyFamilyTree.CitationRole.CitationRoleWIFE);
                    }
                    else if (LoginDistributedParser(role, VerifyDistributedParser(58452)))
                    {
                        ChangeDistributedMessage(citation, Telvozo.MyFamilyTree.CitationRole.CitationRoleMOTH);
                    }
                    else if (LoginDistributedParser(role, VerifyDistributedParser(58464)))
                    {
                        ChangeDistributedMessage(citation, Telvozo.MyFamilyTree.CitationRole.CitationRoleFATH);
                    }
                    else if (role != null && PrepareDistributedMessage(role) == 0)
                    {
                        ChangeDistributedMessage(citation, Telvozo.MyFamilyTree.CitationRole.Blank);
                    }
                    else
                    {
                        ChangeDistributedMessage(citation, Telvozo.MyFamilyTree.CitationRole.Custom);
                        if (DefineDistributedMessage(ConcatDistributedExporter(_WorkerThread), VerifyDistributedParser(58476))
                            && DeleteDistributedMessage(ConcatDistributedExporter(_WorkerThread), VerifyDistributedParser(58482)))
                        {
                            // For a custom role that passes both checks, drop the first and last
                            // characters, for example "(Witness)" (length 9) becomes the 7
                            // characters from index 1, "Witness".
                            ConcatDistributedMessage(citation, StopDistributedMessage(ConcatDistributedExporter(_WorkerThread), 1, PatchDistributedMessage(ConcatDistributedExporter(_WorkerThread)) - 2));
                        }
                        else
                        {
                            ConcatDistributedMessage(citation, ConcatDistributedExporter(_WorkerThread));
                        }
                    }
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(58382)))
                {
                    CountDistributedPool(citation, ChangeDistributedExporter());
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(156932)))
                {
                    AssetDistributedMessage(citation, RevertDistributedPool(ConcatDistributedExporter(_WorkerThread)));
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(55426)))
                {
                    DisableDistributedExporter(item, citation);
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(57600)))
                {
                    RegisterDistributedPool(citation);
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(156072)))
                {
                    CollectDistributedExporter(item, citation);
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(29286)))
                {
                    PostDistributedMessage(citation, SortSetter<Telvozo.MyFamilyTree.EventType>(ConcatDistributedExporter(_WorkerThread), Telvozo.MyFamilyTree.EventType.EVEN));
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(156944)) || LoginDistributedParser(tag, VerifyDistributedParser(156232)))
                {
                    // A custom tag keeps the line's value, its tag name and its level, so an
                    // unknown extension can still be stored and written back.
                    ObservableCollection<Telvozo.MyFamilyTree.CustomTag> customTags = citation.CustomTags;
                    Telvozo.MyFamilyTree.CustomTag customTag = new Telvozo.MyFamilyTree.CustomTag();
                    AssetDistributedPool(customTag, ConcatDistributedExporter(_WorkerThread));
                    PrepareDistributedPool(customTag, ManageDistributedParser(_WorkerThread));
                    DeleteDistributedPool(customTag, DefineDistributedPool(ChangeDistributedPool(_WorkerThread)));
                    customTags.Add(customTag);
                }
                else
                {
                    ViewSetter("", default(System.Nullable<long>));
                }
            }

            // Only sources made inline are added to the collection. Referenced sources are reached
            // through _DatabaseThread and are not added again.
            if (!isReference)
            {
                ((Telvozo.MyFamilyTree.DataCollection)item).SourceCollection.Add(source);
            }
            return citation;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ResolveSetter(object reference)
        {
            // Captured before the loop for the same block-end test as in CalcSetter.
            int? startLevel = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level;

            while (ReadDistributedParser())
            {
                if (m_ComposerThread)
                {
                    break;
                }
                MapDistributedParser();
                if (CreateSetter(startLevel))
                {
                    break;
                }

                string tag = (string)ManageDistributedParser(_WorkerThread);
                if (LoginDistributedParser(tag, VerifyDistributedParser(57588)))
                {
                    CompareDistributedMessage(reference, ChangeDistributedExporter());
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(54042)))
                {
                    CallDistributedMessage(reference, PostDistributedExporter(ConcatDistributedExporter(_WorkerThread)));
                }
                else if (LoginDistributedParser(tag, VerifyDistributedParser(156918)))
                {
                    InterruptDistributedMessage(ConcatDistributedExporter(_WorkerThread), CreateDistributedMessage(reference));
                }
                else
                {
                    // Tags not handled here are passed to ViewSetter and otherwise ignored.
                    ViewSetter("", default(System.Nullable<long>));
                }
            }
        }
    }
}
