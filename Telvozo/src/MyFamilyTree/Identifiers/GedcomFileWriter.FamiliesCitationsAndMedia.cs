/*
 * Writes GEDCOM lines for families, citations, dates and media objects. Each method reads the
 * writer's shared state (the family dictionary in _PoolThread, the data collection in
 * customerThread, and the _DicThread and containerThread maps) and writes through LoginRules,
 * VisitRules, StopRules and ViewRules. Nesting levels are passed down as ints, so nested output
 * such as a citation and its fields stays at the right depth under the caller. Citation output
 * runs CancelRules → CalculateRules → RemoveRules and CollectRules, and ReadRules writes a media
 * object that InterruptRules built from a packaged file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Telvozo.MyFamilyTree;
using Microsoft.Win32;
using Telvozo.Mocks;
using Telvozo.Services;
using Telvozo.Watchers;
using Microsoft.CSharp;
using MyFamilyTree;

namespace MyFamilyTree.Identifiers
{
    internal partial class GedcomFileWriter : IDisposable
    {
        /// <summary>
        /// For every family, finds the first child entry that sink_Low.SelectConsumer accepts for
        /// the person def. Families with no such child write nothing. For a match, it writes a
        /// level-1 line with the family value, then up to two level-2 child fields and the child's
        /// notes at level 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FlushRules(Person def)
        {
            SerializerAnnotationMock sink_Low;
            Dictionary<string, FamilyUnit>.ValueCollection.Enumerator _Pool;
            KeyValuePair<string, FamilyUnitChild> d;

            sink_Low = new SerializerAnnotationMock();
            sink_Low.person = def;

            // The enumerator is taken by hand so the finally block can dispose it even if a write
            // throws partway through the families.
            _Pool = ((Dictionary<string, FamilyUnit>)_PoolThread).Values.GetEnumerator();
            try
            {
                while (_Pool.MoveNext())
                {
                    FamilyUnit copy;

                    copy = _Pool.Current;
                    d = copy.Children.FirstOrDefault(sink_Low.SelectConsumer);
                    // FirstOrDefault on KeyValuePair returns a default pair, not null, when
                    // nothing matches, so a null Value is what marks "no child found".
                    if (d.Value == null)
                    {
                        continue;
                    }

                    LoginRules(1, (string)CallDistributedRecord(70740), (string)CollectDistributedProcess(copy));
                    // This field is written only when SortDistributedProcess returns true, and the
                    // next one only when PatchDistributedRecord returns false; each test uses its
                    // own getter on the child.
                    if (SortDistributedProcess(FlushDistributedProcess(d.Value), CallDistributedRecord(55682)))
                    {
                        VisitRules(2, (string)CallDistributedRecord(156894), (string)FlushDistributedProcess(d.Value), 255, false);
                    }

                    if (!PatchDistributedRecord(VisitDistributedProcess(d.Value)))
                    {
                        VisitRules(2, (string)CallDistributedRecord(156906), (string)VisitDistributedProcess(d.Value), 255, false);
                    }

                    ViewRules((NoteCollection)GetDistributedProcess(d.Value), 2);
                }
            }
            finally
            {
                _Pool.Dispose();
            }
        }

        /// <summary>
        /// Writes one level-1 line per family whose SearchDistributedProcess or
        /// ComputeDistributedProcess id equals the person's id. The notes come from the matching
        /// side. A person who matches both sides gets two lines for the same family, each with
        /// different notes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillRules(Person param)
        {
            foreach (FamilyUnit setup in ((Dictionary<string, FamilyUnit>)_PoolThread).Values)
            {
                if (setup == null)
                {
                    continue;
                }

                // The ?. gives null when the family has no entry on that side, and that null is
                // what gets compared.
                if (InstantiateDistributedRecord(InvokeDistributedFacade(param), SearchDistributedProcess(setup)?.Id))
                {
                    LoginRules(1, (string)CallDistributedRecord(70704), (string)CollectDistributedProcess(setup));
                    ViewRules((NoteCollection)SetupDistributedProcess(setup), 2);
                }

                // The second side is checked on its own, even when the first side already matched.
                if (!InstantiateDistributedRecord(InvokeDistributedFacade(param), ComputeDistributedProcess(setup)?.Id))
                {
                    continue;
                }

                LoginRules(1, (string)CallDistributedRecord(70704), (string)CollectDistributedProcess(setup));
                ViewRules((NoteCollection)PushDistributedProcess(setup), 2);
            }
        }

        /// <summary>
        /// Writes the two values read from a date as two lines at vis_counter. The early return can
        /// only happen when injectfilter is false, so callers that leave the default true, such as
        /// CalculateRules, always get both lines.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveRules(CustomDate param, int vis_counter, bool injectfilter = true)
        {
            string tracker_Child;
            string peer_Settings;

            tracker_Child = (string)RunDistributedProcess(param);
            peer_Settings = (string)FillDistributedProcess(param);
            if (!injectfilter && PrintDistributedProcess(tracker_Child, CallDistributedRecord(58476)))
            {
                return;
            }

            VisitRules(vis_counter, (string)CallDistributedRecord(54042), tracker_Child, 35, false);
            VisitRules(vis_counter, (string)CallDistributedRecord(156918), peer_Settings, 255, false);
        }

        /// <summary>
        /// Writes every citation in the collection at level caller_low. RegisterDistributedFacade
        /// advances the enumerator, and InstantiateDistributedFacade releases it in the finally
        /// block.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CancelRules(CitationCollection ident, int caller_low)
        {
            IEnumerator<Citation> sink_Low = ident.Citations.GetEnumerator();
            try
            {
                while (RegisterDistributedFacade(sink_Low))
                {
                    Citation current = sink_Low.Current;
                    CalculateRules(current, caller_low);
                }
            }
            finally
            {
                if (sink_Low != null) InstantiateDistributedFacade(sink_Low);
            }
        }

        /// <summary>
        /// Writes one citation as a level-n line with fields at n+1 and n+2, then its media and
        /// notes at n+1. For example, with selection_Low 1 the citation line is at 1, the next two
        /// fields at 2, the role at 3, the date header at 2 with its two lines at 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CalculateRules(Citation first, int selection_Low)
        {
            string response_text;
            CitationRole originator;
            string status_text;
            Quality musician;
            IEnumerator<CustomTag> family;
            string response;

            // A citation is skipped when DefineDistributedRecord accepts its Source, or when the
            // source id is not found in SourceCollection, so no line points at a missing source.
            if (DefineDistributedRecord(first?.Source))
            {
                return;
            }

            if (((DataCollection)customerThread).SourceCollection.Find((string)SelectDistributedProcess(first), null) == null)
            {
                return;
            }

            LoginRules(selection_Low, (string)CallDistributedRecord(54674),
                       (string)CountDistributedFacade(_ProducerThread, SelectDistributedProcess(first)));
            VisitRules(selection_Low + 1, (string)CallDistributedRecord(58382), (string)LogoutDistributedProcess(first), 255, false);
            VisitRules(selection_Low + 1, (string)CallDistributedRecord(29286), SetDistributedProcess(first).ToString(), 255, false);

            response_text = string.Empty;
            // For Custom, the role text is formatted from a looked-up string and
            // ResolveDistributedProcess. Blank leaves it empty. Any other role is written as its
            // enum name.
            originator = StartDistributedProcess(first);
            if (originator == CitationRole.Custom)
            {
                response_text = (string)NewDistributedProcess(CallDistributedRecord(50816), ResolveDistributedProcess(first));
            }
            else if (originator != CitationRole.Blank)
            {
                response_text = StartDistributedProcess(first).ToString();
            }

            // The role line is written even when response_text is still empty.
            VisitRules(selection_Low + 2, (string)CallDistributedRecord(58428), response_text, 15, false);
            ResetRules(selection_Low + 1, (string)CallDistributedRecord(57600));
            // The date goes through RemoveRules with injectfilter true, so both of its lines are
            // written at selection_Low + 2.
            RemoveRules((CustomDate)ReadDistributedProcess(first), selection_Low + 2, true);
            VisitRules(selection_Low + 2, (string)CallDistributedRecord(57588), (string)MapDistributedProcess(first), 255, false);

            // Only the four listed Quality values map to text. Any other non-Blank value writes
            // the line with an empty string.
            if (ManageDistributedProcess(first) != Quality.Blank)
            {
                status_text = string.Empty;
                musician = ManageDistributedProcess(first);
                switch (musician)
                {
                    case Quality.Excellent:
                        status_text = (string)CallDistributedRecord(29104);
                        break;
                    case Quality.Weak:
                        status_text = (string)CallDistributedRecord(37602);
                        break;
                    case Quality.Satisfactory:
                        status_text = (string)CallDistributedRecord(29092);
                        break;
                    case Quality.Good:
                        status_text = (string)CallDistributedRecord(29098);
                        break;
                }

                VisitRules(selection_Low + 1, (string)CallDistributedRecord(156932), status_text, 255, false);
            }

            family = first.CustomTags.GetEnumerator();
            try
            {
                while (RegisterDistributedFacade(family))
                {
                    CustomTag current = family.Current;

                    response = (string)RateDistributedRecord(current);
                    // Only tags whose name matches one of the two looked-up names are printed, one
                    // level below the citation; other tags are ignored.
                    if (InstantiateDistributedRecord(response, CallDistributedRecord(156232)))
                    {
                        VisitRules(selection_Low + 1, (string)CallDistributedRecord(156232), (string)ForgotDistributedRecord(current), 255, false);
                    }
                    else if (InstantiateDistributedRecord(response, CallDistributedRecord(156944)))
                    {
                        VisitRules(selection_Low + 1, (string)CallDistributedRecord(156944), (string)ForgotDistributedRecord(current), 255, false);
                    }
                }
            }
            finally
            {
                if (family != null) InstantiateDistributedFacade(family);
            }

            // Linked media and notes come last, at the same depth as the citation's other fields.
            CollectRules(first, (int)(selection_Low + 1));
            ViewRules((NoteCollection)SetupDistributedRecord(first), selection_Low + 1);
        }

        /// <summary>
        /// For every packaged file that pool_Match.StopConsumer accepts for setup, writes a
        /// level-indexmap reference line holding the value mapped in _DicThread. Files whose key
        /// fails DefineDistributedRecord, or that have no _DicThread entry, are skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CollectRules(ObjectWithMultimediaItemBase setup, int indexmap)
        {
            ParamsParamWorker pool_Match;
            IEnumerator<PackagedFile> _Pool;

            pool_Match = new ParamsParamWorker();
            pool_Match.m_DatabasePolicy = setup;
            // The LINQ query is deferred, so StopConsumer runs file by file as the loop advances,
            // not when the query is built.
            _Pool =
                (from queue_Rules in
                     ((DataCollection)customerThread).PackagedFileCollection
                 where pool_Match.StopConsumer(queue_Rules)
                 select queue_Rules).GetEnumerator();
            try
            {
                while (RegisterDistributedFacade(_Pool))
                {
                    PackagedFile current;

                    current = _Pool.Current;
                    if (DefineDistributedRecord(IncludeDistributedRecord(current)))
                    {
                        continue;
                    }

                    // This check keeps the indexer lookup on the next line from meeting a missing
                    // key.
                    if (!_DicThread.ContainsKey((string)IncludeDistributedRecord(current)))
                    {
                        continue;
                    }

                    LoginRules(indexmap, (string)CallDistributedRecord(156072),
                               (string)InvokeDistributedFacade(_DicThread[(string)IncludeDistributedRecord(current)]));
                }
            }
            finally
            {
                if (_Pool != null) InstantiateDistributedFacade(_Pool);
            }
        }

        /// <summary>
        /// Writes one media object: the record header at level 0, its main line at 1, property
        /// lines at 2, one line at 3 under the level-2 line written just before it, and then its
        /// notes, citations and the SelectRules output at level 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadRules(GedcomMediaObject asset)
        {
            StopRules(0, (string)InvokeDistributedFacade(asset), (string)CallDistributedRecord(156072));
            // The fourth argument is 255 or 30, depending on _IndexerThread.
            VisitRules(1, (string)CallDistributedRecord(55584), (string)ConcatDistributedRecord(asset), _IndexerThread ? 255 : 30, false);
            VisitRules(2, (string)CallDistributedRecord(156958),
                       asset.Date?.ToString((string)CallDistributedRecord(156318)), 255, false);
            // Rating is scaled by five before writing, so a Rating of 2 is written as 10. A null
            // Rating, like a null Date, passes a null value on to VisitRules.
            VisitRules(2, (string)CallDistributedRecord(156972), (asset.Rating * 5)?.ToString(), 255, false);
            VisitRules(2, (string)CallDistributedRecord(55116), (string)StopDistributedRecord(asset), 255, false);
            VisitRules(3, (string)CallDistributedRecord(58006), (string)RemoveDistributedProcess(asset), 255, false);
            VisitRules(2, (string)CallDistributedRecord(58982), (string)VerifyDistributedProcess(asset), 255, false);
            ViewRules((NoteCollection)SetupDistributedRecord(asset), 1);
            CancelRules((CitationCollection)LoginDistributedProcess(asset), 1);
            SelectRules(PrintDistributedRecord(asset), 1);
        }

        /// <summary>
        /// Returns an empty string for SourceMediaType.Blank and the enum name otherwise;
        /// WriteDistributedProcess is read twice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string InstantiateRules(object config)
        {
            SourceMediaType media_Spec;

            media_Spec = WriteDistributedProcess(config);
            if (media_Spec == SourceMediaType.Blank)
            {
                return string.Empty;
            }

            media_Spec = WriteDistributedProcess(config);
            return media_Spec.ToString();
        }

        /// <summary>
        /// Fills a new media object from a packaged file's key, paths, properties and metadata, and
        /// copies a file when a second lookup finds a target name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private GedcomMediaObject InterruptRules(PackagedFile config)
        {
            GedcomMediaObject template;
            string diagnostic_Code;
            string compR;

            // A new GedcomMediaObject is built from the packaged file; the input file is only
            // read here, not modified.
            template = new GedcomMediaObject();
            CheckDistributedProcess(template, IncludeDistributedRecord(config));
            RateDistributedProcess(template, ResetDistributedRecord(rulesThread, ReflectDistributedRecord(config)));
            // The value set here is a default: the containerThread override below replaces it, so
            // it must be set first.
            InvokeDistributedProcess(template,
                                     CalculateDistributedProcess(ForgotDistributedProcess(InstantiateDistributedProcess(config), CallDistributedRecord(16402), string.Empty)));
            // An empty properties value is stored as null instead of as an empty string.
            RevertDistributedProcess(template,
                                     PatchDistributedRecord(RegisterDistributedProcess(CountDistributedProcess(config))) ? null : RegisterDistributedProcess(CountDistributedProcess(config)));
            PrepareDistributedDescriptor(template, AssetDistributedDescriptor(CountDistributedProcess(config)));
            ChangeDistributedDescriptor(template, PrintDistributedRecord(config));
            DefineDistributedDescriptor(template, ReflectDistributedRecord(config));
            // Date and Rating are read straight from the file's PackagedFileProperties. ReadRules
            // later formats the date and scales the rating.
            template.Date = ((PackagedFileProperties)CountDistributedProcess(config)).DateTaken;
            template.Rating = ((PackagedFileProperties)CountDistributedProcess(config)).Rating;

            // The override applies only when reponseThread is false and containerThread has an
            // entry for the object's StopDistributedRecord value.
            if (!reponseThread && containerThread.TryGetValue((string)StopDistributedRecord(template), out diagnostic_Code))
            {
                InvokeDistributedProcess(template, diagnostic_Code);
            }

            // Notes and citations are copied from the packaged file into the new
            // GedcomMediaObject, so ReadRules can print them through the same paths used for
            // other records.
            CollectionHelpers.AddItems<Note>(((NoteCollection)SetupDistributedRecord(template)).Notes,
                                           ((NoteCollection)SetupDistributedRecord(config)).Notes);
            CollectionHelpers.AddItems<Citation>(((CitationCollection)LoginDistributedProcess(template)).Citations,
                                               ((CitationCollection)DeleteDistributedDescriptor(config)).Citations);

            compR = (string)EnableDistributedRecord(ReflectDistributedRecord(config));
            // CopyFile is only called when the looked-up value is non-empty.
            if (!PatchDistributedRecord(compR))
            {
                FileSystemHelper.CopyFile(IncludeDistributedRecord(config),
                                                     ResetDistributedRecord(rulesThread, EnableDistributedRecord(compR)), false);
            }

            return template;
        }

        /// <summary>
        /// Writes one family: the record header at level 0, then the UpdateRules and IncludeRules
        /// output, then the relationship details, and last the SelectRules output at level 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckRules(FamilyUnit setup)
        {
            List<string>.Enumerator matrix_Partial;

            StopRules(0, (string)CollectDistributedProcess(setup), (string)CallDistributedRecord(70636));
            UpdateRules(setup);
            IncludeRules(setup);
            // The child-count and author lines need a relationship. When
            // PatchDistributedDescriptor returns null, only the header, the two helper calls and
            // the final SelectRules output are written.
            if (PatchDistributedDescriptor(setup) != null)
            {
                VisitRules(1, (string)CallDistributedRecord(58888),
                           ((SpouseRelationship)PatchDistributedDescriptor(setup))?.NumberOfChildren?.ToString(), 255, false);

                // Author lines are written only when _HelperThread is set, one level-1 line per
                // author. Each author is mapped through _ClientThread via CountDistributedFacade.
                if (_HelperThread)
                {
                    // ToList takes a snapshot of Authors, and the loop runs over that copy.
                    List<string> credential = ((SpouseRelationship)PatchDistributedDescriptor(setup)).Authors.ToList();
                    matrix_Partial = credential.GetEnumerator();
                    try
                    {
                        while (matrix_Partial.MoveNext())
                        {
                            VisitRules(1, (string)CallDistributedRecord(70692),
                                       (string)CountDistributedFacade(_ClientThread, matrix_Partial.Current), 255, false);
                        }
                    }
                    finally
                    {
                        matrix_Partial.Dispose();
                    }
                }
            }

            SelectRules(StopDistributedDescriptor(setup), 1);
        }
    }
}
