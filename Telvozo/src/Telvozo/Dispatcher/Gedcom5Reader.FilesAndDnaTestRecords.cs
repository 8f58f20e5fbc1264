using Telvozo.Authentication;
using Telvozo.MyFamilyTree;
using Telvozo.Watchers;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Telvozo.Dispatcher
{
    internal partial class Gedcom5Reader
    {
        /// <summary>
        /// Creates a packaged file from the tag and adds it to the data collection
        /// </summary>
        /// <param name="info">The data collection</param>
        /// <param name="second">The owner of the multimedia link, or null</param>
        /// <param name="tag">The source of the file</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RemoveSetter(object info, object second, object tag)
        {
            string name;
            if (!PopDistributedCallback(DestroyDistributedCallback(tag)))
            {
                ViewSetter((string)AwakeDistributedExporter(ExcludeDistributedCallback(), DestroyDistributedCallback(tag)), QueryDistributedPool(tag));
                return;
            }
            if (!PackagedFileHelpers.PackagedFileUtil.FilePathExists(DestroyDistributedCallback(tag), out name, new[] { m_InstanceThread }, false))
            {
                ViewSetter((string)AwakeDistributedExporter(RestartDistributedExporter(), DestroyDistributedCallback(tag)), QueryDistributedPool(tag));
                return;
            }
            // The three checks are tested in this order and only the first true one picks the
            // type, so a name matching several kinds becomes a Photo.
            bool isImage = CustomizeDistributedCallback(name);
            bool isVideo = ViewDistributedCallback(name);
            bool isAudio = PopDistributedCallback(name);
            PackagedFile file = null;
            try
            {
                if (isImage)
                {
                    file = new Photo(name, (DataCollection)info);
                }
                else if (isVideo)
                {
                    file = new AudioVideo(name, (DataCollection)info);
                }
                else if (isAudio)
                {
                    file = new Attachment(name, (DataCollection)info);
                }
            }
            catch
            {
                ViewSetter((string)AwakeDistributedExporter(RestartDistributedExporter(), DestroyDistributedCallback(tag)), QueryDistributedPool(tag));
            }
            // The file is null when none of the three kinds matched or a constructor threw. The
            // catch reports the failure but does not return, so this check is what stops the
            // import.
            if (file == null)
            {
                return;
            }
            // Renaming is skipped entirely under this condition, and the file then keeps whatever
            // name its constructor gave it.
            if (!GetDistributedParser(ResetDistributedPool(tag)))
            {
                var proece = new InstanceServiceFactory();
                // The file gets the tag's own name first and is renamed again below only if that
                // name collides. The first assignment must stay so a file is never left without a
                // name.
                InitDistributedCallback(file, ResetDistributedPool(tag));
                proece._TokenizerRegistry = (string)ResetDistributedPool(tag);
                string extension = (string)FindDistributedCallback(ResetDistributedPool(tag));
                string baseName = (string)UpdateDistributedCallback(proece._TokenizerRegistry);
                int number = 1;
                // Each pass builds a new candidate from the base name, the counter and the
                // extension, and the collision check runs again against it. The counter starts at
                // 1 and only grows, so the first free candidate wins. If "x.jpg" is taken and so
                // is the first numbered candidate, the second one is used.
                while (((DataCollection)info).PackagedFileCollection.Any(proece.ResetMap))
                {
                    proece._TokenizerRegistry = (string)ValidateDistributedCallback(InsertDistributedPool(), VerifyDistributedParser(59578), new object[] { baseName, number, extension });
                    number++;
                }
                InitDistributedCallback(file, proece._TokenizerRegistry);
            }
            ((PackagedFileProperties)ReflectDistributedCallback(file)).DateTaken = ((GedcomMediaObject)tag).Date;
            ResetDistributedCallback(ReflectDistributedCallback(file), FindDistributedPool(tag));
            IncludeDistributedCallback(ReflectDistributedCallback(file), InitDistributedPool(tag));
            ConnectDistributedCallback(ReflectDistributedCallback(file), QueryDistributedCallback(tag));
            ReflectDistributedPool(file, ValidateDistributedPool(tag));
            ((PackagedFileProperties)ReflectDistributedCallback(file)).Rating = ((GedcomMediaObject)tag).Rating;
            // Citations are copied one by one into the new file. The finally block releases the
            // enumerator even if a copy throws partway.
            var objs_e = ((CitationCollection)PopDistributedPool(tag)).Citations.GetEnumerator();
            try
            {
                while (ComputeDistributedParser(objs_e))
                {
                    Citation obj = objs_e.Current;
                    ExcludeDistributedPool(TestDistributedCallback(file), obj);
                }
            }
            finally
            {
                if (objs_e != null)
                    PushDistributedParser(objs_e);
            }
            // Notes follow the same pattern as the citations, with the same release on failure.
            var notes_e = ((NoteCollection)IncludeDistributedPool(tag)).Notes.GetEnumerator();
            try
            {
                while (ComputeDistributedParser(notes_e))
                {
                    Note note = notes_e.Current;
                    DisableDistributedCallback(IncludeDistributedPool(file), note);
                }
            }
            finally
            {
                if (notes_e != null)
                    PushDistributedParser(notes_e);
            }
            ((DataCollection)info).PackagedFileCollection.Add(file);
            // With an owner, the file and the owner are linked both ways and the method returns
            // here. Such files are never recorded in m_RefThread.
            if (second != null)
            {
                ((PackagedFileProperties)ReflectDistributedCallback(file)).Tags.Add((string)SearchDistributedParser(second));
                ((ObjectWithMultimediaItemBase)second).Multimedia.Add((string)SearchDistributedParser(file));
                return;
            }
            // Only the first mapping recorded for a file name is kept, and later ones are ignored.
            if (m_RefThread.ContainsKey((string)SearchDistributedParser(file)))
            {
                return;
            }
            m_RefThread.Add((string)SearchDistributedParser(file), (string)SearchDistributedParser(tag));
        }

        /// <summary>
        /// Reads an autosomal DNA entry
        /// </summary>
        /// <param name="last">The biology that receives the entry</param>
        /// <param name="vis">The target of the shared value</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CancelSetter(object last, object vis)
        {
            // The starting depth is captured once. CreateSetter compares later depths against it
            // to find where this entry ends.
            int? level = ((GedcomLineBase)_WorkerThread).Level;
            AtDNA rid = new AtDNA();
            // The loop stops at the end of input, when m_ComposerThread is set, or when
            // CreateSetter reports that the entry is closed.
            while (ReadDistributedParser())
            {
                if (m_ComposerThread)
                    break;
                MapDistributedParser();
                if (CreateSetter(level))
                    break;
                int? currentLevel = ((GedcomLineBase)_WorkerThread).Level;
                // Only direct children at depth 2 are read. Anything deeper or shallower is
                // reported and skipped, not applied.
                if (currentLevel != 2)
                {
                    ViewSetter("", null);
                    continue;
                }
                string elementName = (string)ManageDistributedParser(_WorkerThread);
                // An element name matches at most one branch, checked top to bottom. Unknown names
                // are reported and skipped.
                if (LoginDistributedParser(elementName, VerifyDistributedParser(156766)))
                    CollectDistributedCallback(rid, ConcatDistributedExporter(_WorkerThread));
                else if (LoginDistributedParser(elementName, VerifyDistributedParser(156752)))
                    FlushDistributedCallback(rid, ConcatDistributedExporter(_WorkerThread));
                else if (LoginDistributedParser(elementName, VerifyDistributedParser(156780)))
                    SortDistributedCallback(rid);
                else if (LoginDistributedParser(elementName, VerifyDistributedParser(156852)))
                    VisitDistributedCallback(rid);
                else if (LoginDistributedParser(elementName, VerifyDistributedParser(55426)))
                    DisableDistributedExporter(vis, rid);
                else
                    ViewSetter("", null);
            }
            ((Biology)last).AtDNA.Add(rid);
        }

        /// <summary>
        /// Reads an STR entry
        /// </summary>
        /// <param name="item">The autosomal DNA that receives the entry</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CalculateSetter(object item)
        {
            int? level = ((GedcomLineBase)_WorkerThread).Level;
            AtDNASTR reaskids = new AtDNASTR();
            while (ReadDistributedParser())
            {
                if (m_ComposerThread)
                    break;
                MapDistributedParser();
                if (CreateSetter(level))
                    break;
                int? currentLevel = ((GedcomLineBase)_WorkerThread).Level;
                // STR fields sit one level deeper than the AtDNA entry, at depth 3.
                if (currentLevel != 3)
                {
                    ViewSetter("", null);
                    continue;
                }
                string ack = (string)ManageDistributedParser(_WorkerThread);
                if (LoginDistributedParser(ack, VerifyDistributedParser(156866)))
                    GetDistributedCallback(reaskids, ConcatDistributedExporter(_WorkerThread));
                else if (LoginDistributedParser(ack, VerifyDistributedParser(156880)))
                    SearchDistributedCallback(reaskids, ConcatDistributedExporter(_WorkerThread));
                else
                    ViewSetter("", null);
            }
            ((AtDNA)item).STRs.Add(reaskids);
        }

        /// <summary>
        /// Reads an SNP entry
        /// </summary>
        /// <param name="first">The autosomal DNA that receives the entry</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CollectSetter(object first)
        {
            int? level = ((GedcomLineBase)_WorkerThread).Level;
            AtDNASNP snp = new AtDNASNP();
            while (ReadDistributedParser())
            {
                if (m_ComposerThread)
                    break;
                MapDistributedParser();
                if (CreateSetter(level))
                    break;
                int? currentLevel = ((GedcomLineBase)_WorkerThread).Level;
                // SNP fields are read at depth 3, like STR fields. Other depths are reported and
                // skipped.
                if (currentLevel != 3)
                {
                    ViewSetter("", null);
                    continue;
                }
                string elementName = (string)ManageDistributedParser(_WorkerThread);
                if (LoginDistributedParser(elementName, VerifyDistributedParser(156794)))
                    SetupDistributedCallback(snp, ConcatDistributedExporter(_WorkerThread));
                else if (LoginDistributedParser(elementName, VerifyDistributedParser(156810)))
                    ComputeDistributedCallback(snp, ConcatDistributedExporter(_WorkerThread));
                else if (LoginDistributedParser(elementName, VerifyDistributedParser(156824)))
                    PushDistributedCallback(snp, ConcatDistributedExporter(_WorkerThread));
                else if (LoginDistributedParser(elementName, VerifyDistributedParser(156838)))
                    RunDistributedCallback(snp, ConcatDistributedExporter(_WorkerThread));
                else
                    ViewSetter("", null);
            }
            ((AtDNA)first).SNPs.Add(snp);
        }

        /// <summary>
        /// Reads a mitochondrial DNA entry
        /// </summary>
        /// <param name="spec">The biology that receives the entry</param>
        /// <param name="second">The target of the shared value</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadSetter(object spec, object second)
        {
            int? level = ((GedcomLineBase)_WorkerThread).Level;
            MtDNA mtDNA = new MtDNA();
            while (ReadDistributedParser())
            {
                if (m_ComposerThread)
                    break;
                MapDistributedParser();
                if (CreateSetter(level))
                    break;
                int? currentLevel = ((GedcomLineBase)_WorkerThread).Level;
                // Mitochondrial fields are direct children at depth 2, the same as autosomal ones.
                if (currentLevel != 2)
                {
                    ViewSetter("", null);
                    continue;
                }
                string elementName = (string)ManageDistributedParser(_WorkerThread);
                if (LoginDistributedParser(elementName, VerifyDistributedParser(156480)))
                    FlushDistributedCallback(mtDNA, ConcatDistributedExporter(_WorkerThread));
                else if (LoginDistributedParser(elementName, VerifyDistributedParser(156536)))
                    SelectDistributedCallback(mtDNA, ConcatDistributedExporter(_WorkerThread));
                else if (LoginDistributedParser(elementName, VerifyDistributedParser(156550)))
                    LogoutDistributedCallback(mtDNA);
                else if (LoginDistributedParser(elementName, VerifyDistributedParser(55426)))
                    DisableDistributedExporter(second, mtDNA);
                else if (LoginDistributedParser(elementName, VerifyDistributedParser(156494)))
                    CollectDistributedCallback(mtDNA, ConcatDistributedExporter(_WorkerThread));
                else if (LoginDistributedParser(elementName, VerifyDistributedParser(156522)))
                    PrintDistributedCallback(mtDNA, ChangeDistributedExporter());
                else if (LoginDistributedParser(elementName, VerifyDistributedParser(156508)))
                    FillDistributedCallback(mtDNA, ConcatDistributedExporter(_WorkerThread));
                else
                    ViewSetter("", null);
            }
            ((Biology)spec).MtDNA.Add(mtDNA);
        }
    }
}
