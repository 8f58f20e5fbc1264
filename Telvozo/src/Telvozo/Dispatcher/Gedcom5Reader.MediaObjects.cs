using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using Telvozo.Watchers;
using Telvozo.Authentication;

namespace Telvozo.Dispatcher
{
    partial class Gedcom5Reader
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ConnectSetter(object first, object cont)
        {
            var citation = new GedcomMediaObject();
            int? startLevel = ((GedcomLineBase)_WorkerThread).Level;
            bool isReference = false;
            var citations = new List<GedcomMediaObject>();

            // Only a block with an owner that matches this tag and passes FillDistributedExporter
            // is treated as a shared reference.
            if (cont != null
                && LoginDistributedParser(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(156072))
                && FillDistributedExporter(_WorkerThread))
            {
                string key = (string)DefineDistributedExporter(SearchDistributedParser(cont), VerifyDistributedParser(40724), AddDistributedExporter(_WorkerThread));
                // A key already seen keeps its first value; duplicates are not added again.
                if (!baseThread.ContainsKey(key))
                    baseThread.Add(key, (string)AddDistributedExporter(_WorkerThread));
                isReference = true;
            }

            int partCount = 0;
            string commonText = string.Empty;

            // Reading stops at the end of input or when m_ComposerThread is set, and the entries
            // collected so far are still attached afterwards.
            while (ReadDistributedParser() && !m_ComposerThread)
            {
                MapDistributedParser();
                // Stops at the first line that is not below the starting level; that line is then
                // left for the caller.
                if (CreateSetter(startLevel))
                    break;

                int? level = ((GedcomLineBase)_WorkerThread).Level;

                if (level == startLevel + 1)
                {
                    string name = (string)ManageDistributedParser(_WorkerThread);
                    if (LoginDistributedParser(name, VerifyDistributedParser(159860))
                        || LoginDistributedParser(name, VerifyDistributedParser(157346)))
                    {
                        ListDistributedPool(citation, ChangeDistributedExporter());
                    }
                    else if (LoginDistributedParser(name, VerifyDistributedParser(58982)))
                    {
                        commonText = (string)ChangeDistributedExporter();
                        MoveDistributedPool(citation, commonText);
                    }
                    else if (LoginDistributedParser(name, VerifyDistributedParser(156972)))
                    {
                        double value;
                        // Only a decimal point is allowed, so signs, thousands separators and
                        // exponents fail to parse and are reported.
                        if (double.TryParse((string)ConcatDistributedExporter(_WorkerThread), NumberStyles.AllowDecimalPoint, (IFormatProvider)InsertDistributedPool(), out value)
                            && value >= 0d && value <= 5d)
                            citation.Rating = value / 5d;
                        else
                            ViewSetter("", default(long?));
                    }
                    else if (LoginDistributedParser(name, VerifyDistributedParser(55116)))
                    {
                        AwakeDistributedPool(citation, ConcatDistributedExporter(_WorkerThread));
                    }
                    else if (LoginDistributedParser(name, VerifyDistributedParser(55426)))
                    {
                        DisableDistributedExporter(first, citation);
                    }
                    else if (LoginDistributedParser(name, VerifyDistributedParser(55584)))
                    {
                        partCount++;
                        if (partCount > 1)
                        {
                            // A second part closes the current entry and starts a fresh one, so
                            // each part becomes its own entry; the first part reuses the entry
                            // begun before the loop.
                            citations.Add(citation);
                            citation = new GedcomMediaObject();
                        }
                        EnableDistributedPool(citation, _SerializerThread);
                        RestartDistributedPool(citation, ChangeDistributedExporter());
                    }
                    else if (LoginDistributedParser(name, VerifyDistributedParser(159888)))
                    {
                        double value;
                        if (double.TryParse((string)ConcatDistributedExporter(_WorkerThread), NumberStyles.AllowDecimalPoint, (IFormatProvider)InsertDistributedPool(), out value)
                            && value >= 0d && value <= 1d)
                            citation.Rating = value;
                        else
                            ViewSetter("", default(long?));
                    }
                    else if (LoginDistributedParser(name, VerifyDistributedParser(156958)))
                    {
                        citation.Date = global::MyFamilyTree.Messages.GedcomValueParser.ParseGedcomJDate(ConcatDistributedExporter(_WorkerThread));
                    }
                    else if (!LoginDistributedParser(name, VerifyDistributedParser(160054))
                        && !LoginDistributedParser(name, VerifyDistributedParser(160040))
                        && !LoginDistributedParser(name, VerifyDistributedParser(160026)))
                    {
                        ViewSetter("", default(long?));
                    }
                }
                else if (level == startLevel + 2)
                {
                    string name = (string)ManageDistributedParser(_WorkerThread);
                    if (LoginDistributedParser(name, VerifyDistributedParser(159860))
                        || LoginDistributedParser(name, VerifyDistributedParser(157346)))
                    {
                        ListDistributedPool(citation, ChangeDistributedExporter());
                    }
                    else if (LoginDistributedParser(name, VerifyDistributedParser(58982)))
                    {
                        MoveDistributedPool(citation, ChangeDistributedExporter());
                    }
                    else if (LoginDistributedParser(name, VerifyDistributedParser(156220)))
                    {
                        // An unknown media type falls back to Blank.
                        CustomizeDistributedPool(citation, SortSetter<Telvozo.MyFamilyTree.SourceMediaType>(ConcatDistributedExporter(_WorkerThread), Telvozo.MyFamilyTree.SourceMediaType.Blank));
                    }
                    else if (LoginDistributedParser(name, VerifyDistributedParser(156972)))
                    {
                        double value;
                        if (double.TryParse((string)ConcatDistributedExporter(_WorkerThread), NumberStyles.AllowDecimalPoint, (IFormatProvider)InsertDistributedPool(), out value)
                            && value >= 0d && value <= 5d)
                            citation.Rating = value / 5d;
                        else
                            ViewSetter("", default(long?));
                    }
                    else if (LoginDistributedParser(name, VerifyDistributedParser(55116)))
                    {
                        AwakeDistributedPool(citation, ConcatDistributedExporter(_WorkerThread));
                    }
                    else if (LoginDistributedParser(name, VerifyDistributedParser(159888)))
                    {
                        double value;
                        if (double.TryParse((string)ConcatDistributedExporter(_WorkerThread), NumberStyles.AllowDecimalPoint, (IFormatProvider)InsertDistributedPool(), out value)
                            && value >= 0d && value <= 1d)
                            citation.Rating = value;
                        else
                            ViewSetter("", default(long?));
                    }
                    else if (LoginDistributedParser(name, VerifyDistributedParser(156958)))
                    {
                        citation.Date = global::MyFamilyTree.Messages.GedcomValueParser.ParseGedcomJDate(ConcatDistributedExporter(_WorkerThread));
                    }
                    else
                    {
                        ViewSetter("", default(long?));
                    }
                }
                else if (level == startLevel + 3)
                {
                    string name = (string)ManageDistributedParser(_WorkerThread);
                    if (LoginDistributedParser(name, VerifyDistributedParser(156220)))
                        CustomizeDistributedPool(citation, SortSetter<Telvozo.MyFamilyTree.SourceMediaType>(ConcatDistributedExporter(_WorkerThread), Telvozo.MyFamilyTree.SourceMediaType.Blank));
                    else
                        ViewSetter("", default(long?));
                }
            }

            // The last entry is never closed inside the loop, so it is added here; this also means
            // at least one entry always exists, even when the block has no child lines.
            citations.Add(citation);
            // A shared reference block is only registered in baseThread by its key and is not
            // attached to the owner here.
            if (isReference)
                return;

            foreach (GedcomMediaObject item in citations)
            {
                // The text read at the first child level applies to every part, so entries split
                // off before that text was reached still receive it; when no text was read, each
                // entry keeps its own.
                if (!GetDistributedParser(commonText))
                    MoveDistributedPool(item, commonText);
                // Entries are attached in the order their parts appeared, after the whole block
                // has been read.
                ConnectDistributedPool(first, cont, item);
            }
        }
    }
}
