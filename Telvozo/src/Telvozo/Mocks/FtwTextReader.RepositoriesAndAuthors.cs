using Telvozo.Authentication;
using Telvozo.MyFamilyTree;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Telvozo.Mocks {
    partial class FtwTextReader {

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void RegisterAdapter(object last) {
            // Built before the loop so every branch below fills the same instance.
            var repository = new Repository();
            var startLevel = ((GedcomLineBase)_WorkerSchema).Level;

            // Runs only while ChangeSupportedRecord keeps returning true and m_ComposerSchema
            // stays false; if either changes, the repository built so far is still added below.
            while (ChangeSupportedRecord() && !m_ComposerSchema) {
                if (ConcatSupportedRecord(DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(55454))) {
                    // The key is read only at level 0, so a record's key is taken once from its
                    // header entry and not from nested entries.
                    if (((GedcomLineBase)_WorkerSchema).Level == 0) {
                        var key = (string)DisableSupportedRecord(_WorkerSchema);
                        // A key seen before reuses the cached value for this repository; a new key
                        // stores this repository's value under it, so later duplicates share one
                        // entry.
                        if (baseSchema.ContainsKey(key)) {
                            CollectSupportedRecord(repository, baseSchema[key]);
                        } else {
                            baseSchema.Add(key, (string)CalculateSupportedFacade(repository));
                        }
                    }
                }

                // Advances before the level checks, so the level tests below look at the next
                // entry rather than the header.
                DefineSupportedRecord();

                // The loop ends once the level falls back to or below the level recorded at entry,
                // so nested records handled inside never end the outer one early.
                if (((GedcomLineBase)_WorkerSchema).Level <= startLevel) {
                    break;
                }

                // Only entries directly at level 1 are treated as commands for this record; deeper
                // entries are passed to ChangeAdapter and skipped.
                if (((GedcomLineBase)_WorkerSchema).Level != 1) {
                    ChangeAdapter("", null);
                    continue;
                }

                var command = DeleteSupportedRecord(_WorkerSchema);

                // Several command values lead to the same action; this order only decides which
                // branch a value reaches when it could match more than one.
                if (ConcatSupportedRecord(command, StopSupportedRecord(57172))
                    || ConcatSupportedRecord(command, StopSupportedRecord(57246))
                    || ConcatSupportedRecord(command, StopSupportedRecord(55264))
                    || ConcatSupportedRecord(command, StopSupportedRecord(57200))
                    || ConcatSupportedRecord(command, StopSupportedRecord(57214))
                    || ConcatSupportedRecord(command, StopSupportedRecord(57236))) {
                    RateSupportedRecord(ValidateSupportedProcess(repository));
                } else if (ConcatSupportedRecord(command, StopSupportedRecord(56802))
                    || ConcatSupportedRecord(command, StopSupportedRecord(56772))) {
                    MapSupportedRecord(repository, ListSupportedRecord(_WorkerSchema));
                } else if (ConcatSupportedRecord(command, StopSupportedRecord(53988))) {
                    UpdateSupportedProcess(repository, CloneSupportedRecord());
                } else if (ConcatSupportedRecord(command, StopSupportedRecord(56718))) {
                    TestAdapter(repository);
                } else if (ConcatSupportedRecord(command, StopSupportedRecord(56838))
                    || ConcatSupportedRecord(command, StopSupportedRecord(56860))) {
                    ManageSupportedRecord(repository, ListSupportedRecord(_WorkerSchema));
                } else if (ConcatSupportedRecord(command, StopSupportedRecord(57256))) {
                    InstantiateSupportedRecord(ValidateSupportedProcess(repository));
                } else if (ConcatSupportedRecord(command, StopSupportedRecord(55426))) {
                    PrintSupportedRecord(last, repository);
                } else {
                    ChangeAdapter("", null);
                }
            }

            ((DataCollection)last).RepositoryCollection.Add(repository);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void PublishAdapter(object info) {
            var author = new Author();
            var startLevel = ((GedcomLineBase)_WorkerSchema).Level;

            while (ChangeSupportedRecord() && !m_ComposerSchema) {
                if (ConcatSupportedRecord(DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(55478))) {
                    if (((GedcomLineBase)_WorkerSchema).Level == 0) {
                        var key = (string)DisableSupportedRecord(_WorkerSchema);
                        if (m_ProductSchema.ContainsKey(key)) {
                            CollectSupportedRecord(author, m_ProductSchema[key]);
                        } else {
                            m_ProductSchema.Add(key, (string)CalculateSupportedFacade(author));
                        }

                        // After the key has been cached, an author whose value matches tokenSchema
                        // is flagged through ReflectSupportedProcess.
                        if (ConcatSupportedRecord(CalculateSupportedFacade(author), tokenSchema)) {
                            ReflectSupportedProcess(author, true);
                        }
                    }
                }

                DefineSupportedRecord();

                // Same exit rule as RegisterAdapter: return once the level drops back to or below
                // the level recorded at entry.
                if (((GedcomLineBase)_WorkerSchema).Level <= startLevel) {
                    break;
                }

                if (((GedcomLineBase)_WorkerSchema).Level != 1) {
                    ChangeAdapter("", null);
                    continue;
                }

                var command = DeleteSupportedRecord(_WorkerSchema);

                if (ConcatSupportedRecord(command, StopSupportedRecord(55564))) {
                    // When NewSupportedRecord accepts the current value, the incoming value is
                    // used as is; otherwise it is joined with the existing value.
                    if (NewSupportedRecord(QuerySupportedProcess(author))) {
                        TestSupportedProcess(author, ListSupportedRecord(_WorkerSchema));
                    } else {
                        TestSupportedProcess(author, ConnectSupportedProcess(StopSupportedRecord(38380), new string[] { (string)QuerySupportedProcess(author), (string)ListSupportedRecord(_WorkerSchema) }));
                    }
                } else if (ConcatSupportedRecord(command, StopSupportedRecord(57200))
                    || ConcatSupportedRecord(command, StopSupportedRecord(55264))
                    || ConcatSupportedRecord(command, StopSupportedRecord(57246))
                    || ConcatSupportedRecord(command, StopSupportedRecord(57236))
                    || ConcatSupportedRecord(command, StopSupportedRecord(57172))
                    || ConcatSupportedRecord(command, StopSupportedRecord(57214))) {
                    RateSupportedRecord(IncludeSupportedProcess(author));
                } else if (ConcatSupportedRecord(command, StopSupportedRecord(57076))
                    || ConcatSupportedRecord(command, StopSupportedRecord(57042))) {
                    DisableSupportedProcess(author, ListSupportedRecord(_WorkerSchema));
                } else if (ConcatSupportedRecord(command, StopSupportedRecord(55438))) {
                    SelectSupportedRecord(info, author);
                } else if (ConcatSupportedRecord(command, StopSupportedRecord(57256))) {
                    InstantiateSupportedRecord(IncludeSupportedProcess(author));
                } else if (ConcatSupportedRecord(command, StopSupportedRecord(53988))) {
                    ResetSupportedProcess(author, CloneSupportedRecord());
                } else if (ConcatSupportedRecord(command, StopSupportedRecord(55426))
                    || ConcatSupportedRecord(command, StopSupportedRecord(58018))) {
                    PrintSupportedRecord(info, author);
                } else if (ConcatSupportedRecord(command, StopSupportedRecord(56802))
                    || ConcatSupportedRecord(command, StopSupportedRecord(56772))) {
                    MapSupportedRecord(author, ListSupportedRecord(_WorkerSchema));
                } else if (ConcatSupportedRecord(command, StopSupportedRecord(56718))) {
                    TestAdapter(author);
                } else {
                    ChangeAdapter("", null);
                }
            }

            ((Collection<Author>)CollectSupportedProcess(info)).Add(author);
        }
    }
}
