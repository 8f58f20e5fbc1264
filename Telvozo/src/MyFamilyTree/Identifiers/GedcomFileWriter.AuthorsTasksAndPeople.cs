/*
 * Writes the author, task and person sections of the output as nested lines through StopRules,
 * ResetRules and VisitRules, whose first argument is a level that rises with nesting: 0 for a
 * record, 1 for its fields, and 2 and 3 inside the MtDNA, YDNA and AtDNA entries. Each key string
 * comes from CallDistributedRecord by number. ExcludeRules and SearchRules walk the author and
 * task collections reached through customerThread. The task path hands each task to ManageRules
 * for lines shared by ObjectBase items, and both paths end each record with the same SelectRules
 * call on PrintDistributedRecord's result. CustomizeRules and VerifyRules sort a person's facts
 * before handing each to InsertRules or DeleteRules, and many single lines or whole passes depend
 * on the bool results of GetDistributedFacade and SearchDistributedFacade.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using Telvozo;
using Telvozo.Dispatcher;
using Telvozo.MyFamilyTree;
using MyFamilyTree;
using System.Management;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Identifiers
{
    internal partial class GedcomFileWriter : IDisposable
    {
        #region Authors
        /// <summary>
        /// Writes one record per author when the collection from
        /// RevertDistributedFacade(customerThread) has any and SearchDistributedFacade did not
        /// first report true; otherwise it writes a record built only from fixed key strings and
        /// returns once GetDistributedFacade reports true. Because skipAuthors is cleared in that
        /// branch, a further pass of the loop checks the author collection again and writes the
        /// authors if it now has any.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ExcludeRules()
        {
            GetDistributedFacade();
            bool skipAuthors = SearchDistributedFacade();
            while (true)
            {
                if (!skipAuthors && Enumerable.Any((IEnumerable<Author>)RevertDistributedFacade(customerThread)))
                {
                    foreach (Author author in (Collection<Author>)RevertDistributedFacade(customerThread))
                    {
                        // main falls back to ChangeDistributedProcess() when
                        // PatchDistributedRecord reports true for the author's own value; the
                        // author-less record writes that same fallback under the same key 53988.
                        var main = (string)(PatchDistributedRecord(DefineDistributedProcess(author)) ? ChangeDistributedProcess() : DefineDistributedProcess(author));

                        // The level-0 line combines the _ClientThread field with
                        // InvokeDistributedFacade(author); SearchRules builds its task line the
                        // same way from creatorThread.
                        StopRules(0, (string)CountDistributedFacade(_ClientThread, InvokeDistributedFacade(author)), (string)CallDistributedRecord(70692));
                        VisitRules(1, (string)CallDistributedRecord(53988), main, 60);
                        FindRules((Address)DeleteDistributedProcess(author), 1, false);
                        CollectRules(author, 1);

                        // The address lines are skipped when PatchDistributedRecord reports true
                        // for the raw value; otherwise the value is split on commas and filtered
                        // through ChangeRules.
                        if (!PatchDistributedRecord(PatchDistributedProcess(author)))
                        {
                            var emailAddrs = Enumerable.Where((IEnumerable<string>)StopDistributedProcess(PatchDistributedProcess(author), new[] { ',' }), ChangeRules).ToList();
                            // Whatever ConcatDistributedProcess reports is capped at 3: a report
                            // of 5 gives 3 and a report of 2 gives 2. Take never reads past the
                            // end of the list.
                            int count = ConcatDistributedProcess(emailAddrs) > 3 ? 3 : ConcatDistributedProcess(emailAddrs);
                            foreach (var email in Enumerable.Take(emailAddrs, count))
                            {
                                // Each address within the cap is written only if
                                // GetDistributedFacade reports true at that point.
                                if (GetDistributedFacade())
                                {
                                    VisitRules(1, (string)CallDistributedRecord(106720), (string)PostDistributedProcess(email), 90);
                                }
                            }
                        }

                        // regThread is a field, so whether this line appears depends on writer
                        // state rather than on the author.
                        if (regThread)
                        {
                            VisitRules(1, (string)CallDistributedRecord(70800), (string)CompareDistributedProcess(author), 30);
                        }
                        VisitRules(1, (string)CallDistributedRecord(156266), (string)PrepareDistributedProcess(author), 12);

                        // Notes and the SelectRules pass come last for each author, after all of
                        // its level-1 value lines.
                        ViewRules((NoteCollection)SetupDistributedRecord(author), 1);
                        SelectRules(PrintDistributedRecord(author), 1);
                    }
                    return;
                }

                skipAuthors = false;
                // Reached when skipAuthors was set or the collection was empty; it reuses keys
                // 73068, 70692 and 53988.
                StopRules(0, (string)CallDistributedRecord(73068), (string)CallDistributedRecord(70692));
                // If GetDistributedFacade reports false here, the loop runs again with skipAuthors
                // cleared.
                if (GetDistributedFacade())
                {
                    VisitRules(1, (string)CallDistributedRecord(53988), (string)ChangeDistributedProcess());
                    return;
                }
            }
        }
        #endregion
        #region Tasks
        /// <summary>
        /// Writes the tasks of customerThread, read as a DataCollection. It writes nothing at all
        /// unless GetDistributedFacade reports true and TaskCollection has an entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void SearchRules()
        {
            if (GetDistributedFacade() && Enumerable.Any(((DataCollection)customerThread).TaskCollection))
            {
                foreach (Task task in ((DataCollection)customerThread).TaskCollection)
                {
                    bool regHelper = SearchDistributedFacade();
                    if (GetDistributedFacade())
                    {
                        // The task's level-0 line depends on GetDistributedFacade, but the lines
                        // below are written regardless.
                        StopRules(0, (string)CountDistributedFacade(creatorThread, InvokeDistributedFacade(task)), (string)CallDistributedRecord(156084));
                    }

                    // ManageRules runs first, so its level-1 lines and custom IDs come before the
                    // task's own fields.
                    ManageRules(task);

                    // The field block is written at least once and repeated for as long as
                    // GetDistributedFacade reports false after a pass.
                    do
                    {
                        VisitRules(1, (string)CallDistributedRecord(156276), (string)CallDistributedProcess(task));
                        VisitRules(1, (string)CallDistributedRecord(156290), (string)CreateDistributedProcess(task));
                        // Both dates use the same format string from key 156318; a date with no
                        // value passes null.
                        VisitRules(1, (string)CallDistributedRecord(156304), task.StartDate.HasValue ? task.StartDate.GetValueOrDefault().ToString((string)CallDistributedRecord(156318)) : null);
                        VisitRules(1, (string)CallDistributedRecord(156342), task.CompletedDate.HasValue ? task.CompletedDate.GetValueOrDefault().ToString((string)CallDistributedRecord(156318)) : null);
                        VisitRules(1, (string)CallDistributedRecord(156356), InterruptDistributedProcess(task).ToString());
                        VisitRules(1, (string)CallDistributedRecord(156370), PublishDistributedProcess(task).ToString());
                        SelectRules(PrintDistributedRecord(task), 1);
                    }
                    while (!GetDistributedFacade());
                }
            }
        }
        #endregion
        #region Preferences
        /// <summary>
        /// Writes a single level-0 line carrying only the key string from 156384.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void SortRules()
        {
            ResetRules(0, (string)CallDistributedRecord(156384));
        }

        /// <summary>
        /// Writes the lines shared by ObjectBase items: two level-1 lines gated by
        /// GetDistributedFacade, then each custom ID. The second value comes from
        /// PoolOrderDispatcher.FindList on the same InvokeDistributedFacade result that feeds each
        /// record's level-0 line.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ManageRules(ObjectBase item)
        {
            bool typeAddrHelper = SearchDistributedFacade();
            if (GetDistributedFacade())
            {
                VisitRules(1, (string)CallDistributedRecord(156266), (string)PrepareDistributedProcess(item), 18);
                VisitRules(1, (string)CallDistributedRecord(156396), PoolOrderDispatcher.FindList(InvokeDistributedFacade(item), true));
            }

            foreach (var customId in item.CustomIds)
            {
                // A custom ID is skipped entirely when PatchDistributedRecord reports true for its
                // AddDistributedProcess value.
                if (PatchDistributedRecord(AddDistributedProcess(customId)))
                {
                    continue;
                }

                SearchDistributedFacade();
                if (GetDistributedFacade())
                {
                    VisitRules(1, (string)CallDistributedRecord(70810), (string)AddDistributedProcess(customId), 20);
                }

                // Written for each custom ID that was not skipped, whether or not the level-1 line
                // above it was written.
                VisitRules(2, (string)CallDistributedRecord(58006), (string)InsertDistributedProcess(customId), 40);
            }
        }
        #endregion
        #region People
        /// <summary>
        /// Writes the data that CalcDistributedProcess(def) returns: colour and blood-group lines
        /// at level 1, then one level-1 block per MtDNA, YDNA and AtDNA entry. Each block holds
        /// level-2 fields, level-2 headers with level-3 values for each SNP or STR, and the entry's
        /// notes at level 2. CalcDistributedProcess is called anew for each value rather than held
        /// in a local.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void GetRules(Person def)
        {
            if (!SearchDistributedFacade())
            {
                SearchDistributedFacade();
                // Each enum is written as its name, or as null when it equals Unknown. This line
                // and the next appear only when the first SearchDistributedFacade call reports
                // false.
                VisitRules(1, (string)CallDistributedRecord(156408), OrderDistributedProcess(CalcDistributedProcess(def)) != HairColor.Unknown ? OrderDistributedProcess(CalcDistributedProcess(def)).ToString() : null);
                VisitRules(1, (string)CallDistributedRecord(156422), CancelDistributedProcess(CalcDistributedProcess(def)) != EyeColor.Unknown ? CancelDistributedProcess(CalcDistributedProcess(def)).ToString() : null);
            }

            // These two lines follow on every call, under the same rule that turns Unknown into
            // null.
            VisitRules(1, (string)CallDistributedRecord(156436), CloneDistributedProcess(CalcDistributedProcess(def)) != EyeColor.Unknown ? CloneDistributedProcess(CalcDistributedProcess(def)).ToString() : null);
            VisitRules(1, (string)CallDistributedRecord(156450), EnableDistributedProcess(CalcDistributedProcess(def)) != BloodGroup.Unknown ? EnableDistributedProcess(CalcDistributedProcess(def)).ToString() : null);

            foreach (var item in ((Biology)CalcDistributedProcess(def)).MtDNA)
            {
                ResetRules(1, (string)CallDistributedRecord(156464));

                VisitRules(2, (string)CallDistributedRecord(156480), (string)RestartDistributedProcess(item));
                VisitRules(2, (string)CallDistributedRecord(156494), (string)AwakeDistributedProcess(item));
                VisitRules(2, (string)CallDistributedRecord(156508), (string)MoveDistributedProcess(item));
                VisitRules(2, (string)CallDistributedRecord(156522), (string)ListDistributedProcess(item));
                VisitRules(2, (string)CallDistributedRecord(156536), (string)DestroyDistributedProcess(item));

                foreach (var snp in item.SNPs)
                {
                    bool childHelper = GetDistributedFacade();
                    // The SNP's level-2 header depends on SearchDistributedFacade reporting false,
                    // but its level-3 value is written either way.
                    if (!SearchDistributedFacade())
                    {
                        SearchDistributedFacade();
                        ResetRules(2, (string)CallDistributedRecord(156550));
                    }

                    VisitRules(3, (string)CallDistributedRecord(156564), (string)PopDistributedProcess(snp));
                    SearchDistributedFacade();
                }

                ViewRules((NoteCollection)SetupDistributedRecord(item), 2);
            }

            foreach (var item in ((Biology)CalcDistributedProcess(def)).YDNA)
            {
                ResetRules(1, (string)CallDistributedRecord(156578));

                VisitRules(2, (string)CallDistributedRecord(156594), (string)RestartDistributedProcess(item));
                VisitRules(2, (string)CallDistributedRecord(156608), (string)AwakeDistributedProcess(item));
                VisitRules(2, (string)CallDistributedRecord(156622), (string)ExcludeDistributedProcess(item));

                foreach (var snp in item.SNPs)
                {
                    ResetRules(2, (string)CallDistributedRecord(156636));

                    bool deadHelper = SearchDistributedFacade();
                    if (GetDistributedFacade())
                    {
                        // Of this SNP's three level-3 values, only this one is gated.
                        VisitRules(3, (string)CallDistributedRecord(156650), (string)CustomizeDistributedProcess(snp));
                    }

                    VisitRules(3, (string)CallDistributedRecord(156666), (string)ViewDistributedProcess(snp));

                    VisitRules(3, (string)CallDistributedRecord(156680), (string)InitDistributedProcess(snp));
                }

                foreach (var str in item.STRs)
                {
                    bool copyHelper = GetDistributedFacade();
                    bool skipHeader = SearchDistributedFacade();
                    // If the first SearchDistributedFacade call reported true, the first pass
                    // writes only the 156722 line. Each further pass, taken while the call at the
                    // bottom reports true, writes the header, the 156708 line and the 156722 line.
                    do
                    {
                        if (!skipHeader)
                        {
                            ResetRules(2, (string)CallDistributedRecord(156694));
                            VisitRules(3, (string)CallDistributedRecord(156708), (string)FindDistributedProcess(str));
                        }
                        skipHeader = false;

                        VisitRules(3, (string)CallDistributedRecord(156722), (string)UpdateDistributedProcess(str));
                    }
                    while (SearchDistributedFacade());
                }

                ViewRules((NoteCollection)SetupDistributedRecord(item), 2);
            }

            foreach (var item in ((Biology)CalcDistributedProcess(def)).AtDNA)
            {
                ResetRules(1, (string)CallDistributedRecord(156736));

                VisitRules(2, (string)CallDistributedRecord(156752), (string)RestartDistributedProcess(item));
                VisitRules(2, (string)CallDistributedRecord(156766), (string)AwakeDistributedProcess(item));

                foreach (var snp in item.SNPs)
                {
                    bool dieHelper = GetDistributedFacade();
                    ResetRules(2, (string)CallDistributedRecord(156780));
                    VisitRules(3, (string)CallDistributedRecord(156794), (string)ValidateDistributedProcess(snp));

                    // Three paths. If the first call reports false, the 156810, 156824 and gated
                    // 156838 lines are written. If both calls report true, only 156838 is written
                    // and the loop moves on. If the first reports true and the second false, the
                    // 156824 and gated 156838 lines are written. Key 156838 thus appears at most
                    // once per SNP.
                    if (!SearchDistributedFacade())
                    {
                        VisitRules(3, (string)CallDistributedRecord(156810), (string)ReflectDistributedProcess(snp));
                    }
                    else if (SearchDistributedFacade())
                    {
                        VisitRules(3, (string)CallDistributedRecord(156838), (string)IncludeDistributedProcess(snp));
                        continue;
                    }

                    VisitRules(3, (string)CallDistributedRecord(156824), (string)ResetDistributedProcess(snp));

                    if (GetDistributedFacade())
                    {
                        VisitRules(3, (string)CallDistributedRecord(156838), (string)IncludeDistributedProcess(snp));
                    }
                }

                foreach (var str in item.STRs)
                {
                    bool wifeHelper = GetDistributedFacade();
                    // The header depends only on this first call reporting false; the next call's
                    // result is discarded, and both level-3 lines follow either way.
                    bool skipHeader = SearchDistributedFacade();
                    SearchDistributedFacade();
                    if (!skipHeader)
                    {
                        ResetRules(2, (string)CallDistributedRecord(156852));
                    }

                    VisitRules(3, (string)CallDistributedRecord(156866), (string)QueryDistributedProcess(str));
                    VisitRules(3, (string)CallDistributedRecord(156880), (string)ConnectDistributedProcess(str));
                }

                ViewRules((NoteCollection)SetupDistributedRecord(item), 2);
            }
        }

        /// <summary>
        /// Hands each fact from TestDistributedProcess(i) that CallConsumer accepts to InsertRules
        /// at level 1, ordered by the double key from PushConsumer. Both delegates are built on
        /// first use and cached in static fields of CodeParamService, so later calls reuse them.
        /// OrderBy is a stable sort, so facts with equal keys keep their source order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void CustomizeRules(Person i)
        {
            foreach (Fact f in Enumerable.OrderBy(Enumerable.Where((IEnumerable<Fact>)TestDistributedProcess(i), GedcomFileWriter.CodeParamService._ReponsePolicy ?? (GedcomFileWriter.CodeParamService._ReponsePolicy = new Func<Fact, bool>(GedcomFileWriter.CodeParamService._IndexerPolicy.CallConsumer))), GedcomFileWriter.CodeParamService.parserPolicy ?? (GedcomFileWriter.CodeParamService.parserPolicy = new Func<Fact, double>(GedcomFileWriter.CodeParamService._IndexerPolicy.PushConsumer))))
            {
                SearchDistributedFacade();
                // A fact is skipped whenever GetDistributedFacade reports false for it.
                if (GetDistributedFacade())
                {
                    InsertRules(f, 1, i);
                }
            }
        }

        /// <summary>
        /// Follows the pattern of CustomizeRules without a filter: every fact from
        /// DisableDistributedProcess(config) is ordered by the InsertConsumer key and handed to
        /// DeleteRules at level 1 when GetDistributedFacade reports true. The ordering delegate is
        /// cached in mapperPolicy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void VerifyRules(Person config)
        {
            foreach (Fact f in Enumerable.OrderBy((IEnumerable<Fact>)DisableDistributedProcess(config), GedcomFileWriter.CodeParamService.mapperPolicy ?? (GedcomFileWriter.CodeParamService.mapperPolicy = new Func<Fact, double>(GedcomFileWriter.CodeParamService._IndexerPolicy.InsertConsumer))))
            {
                if (GetDistributedFacade())
                {
                    SearchDistributedFacade();
                    DeleteRules(f, 1, config);
                }
            }
        }
        #endregion
    }
}
