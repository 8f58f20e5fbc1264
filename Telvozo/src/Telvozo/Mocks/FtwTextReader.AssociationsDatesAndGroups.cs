using Telvozo.Authentication;
using Telvozo.Dispatcher;
using Telvozo.MyFamilyTree;
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Telvozo.Mocks
{
    partial class FtwTextReader
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static LDSTempleCode CallAdapter()
        {
            ExporterInvocationClass adapter;
            string labellingKey,
                tuple;

            adapter = new ExporterInvocationClass();
            adapter.m_ProductIssuer = (string)VisitSupportedProcess(NewSupportedDescriptor(ListSupportedRecord(_WorkerSchema)));
            // An exact key match is tried first and returned directly, before any looser search.
            if (FamilySearchTempleCodes.GetTempleAliases().ContainsKey(adapter.m_ProductIssuer))
            {
                return FamilySearchTempleCodes.GetTempleAliases()[adapter.m_ProductIssuer];
            }
            // The looser searches run only when this measure exceeds 5; otherwise the result is
            // BLANK.
            if (LoginSupportedProcess(adapter.m_ProductIssuer) > 5)
            {
                // FirstOrDefault yields null when no key matches, so NewSupportedRecord guards the
                // indexer before the value is read.
                labellingKey = FamilySearchTempleCodes.GetTempleCodesByName().Keys.FirstOrDefault(adapter.TestConfig);
                if (!NewSupportedRecord(labellingKey))
                {
                    return FamilySearchTempleCodes.GetTempleCodesByName()[labellingKey];
                }
                // The second dictionary is searched only if the first gave no usable key.
                tuple = FamilySearchTempleCodes.GetTempleAliases().Keys.FirstOrDefault(adapter.ListConfig);
                if (!NewSupportedRecord(tuple))
                {
                    return FamilySearchTempleCodes.GetTempleAliases()[tuple];
                }
            }
            // Reaching here means no match in either dictionary; the miss is reported and BLANK
            // returned.
            ChangeAdapter("", null);
            return LDSTempleCode.BLANK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static T PushAdapter<T>(object reference, T b)
            where T : struct
        {
            T a;
            // Parsing ignores case; reference must be a string or the cast throws, and a null
            // string simply fails the parse.
            if (Enum.TryParse((string)reference, true, out a))
            {
                return a;
            }
            // On a failed parse the miss is reported and the caller's default b is returned
            // unchanged.
            ChangeAdapter("", null);
            return b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void InsertAdapter(object reference, Person cust = null)
        {
            Association item;
            int? until;
            string id;

            // The value for a key is produced once and reused, so repeated references to the same
            // key share one lookup result.
            if (!_DatabaseSchema.ContainsKey((string)FindSupportedRecord(_WorkerSchema)))
            {
                _DatabaseSchema.Add((string)FindSupportedRecord(_WorkerSchema), (string)UpdateSupportedRecord());
            }
            item = new Association();
            ReadSupportedDescriptor(item, _DatabaseSchema[(string)FindSupportedRecord(_WorkerSchema)]);
            // The level is captured before reading further, because the loop must stop once the
            // cursor leaves this record's subtree, which VisitAdapter checks against it.
            until = ((GedcomLineBase)_WorkerSchema).Level;
            while (ChangeSupportedRecord())
            {
                // This flag is tested before anything else on each pass, so a set flag ends the
                // loop even if more records remain.
                if (m_ComposerSchema)
                {
                    break;
                }
                DefineSupportedRecord();
                if (VisitAdapter(until))
                {
                    break;
                }
                id = (string)DeleteSupportedRecord(_WorkerSchema);
                if (ConcatSupportedRecord(id, StopSupportedRecord(59502)))
                {
                    MapSupportedDescriptor(item, CloneSupportedRecord());
                }
                else if (ConcatSupportedRecord(id, StopSupportedRecord(55426)))
                {
                    PrintSupportedRecord(reference, item);
                }
                else if (ConcatSupportedRecord(id, StopSupportedRecord(54000)))
                {
                    ((CitationCollection)ManageSupportedDescriptor(item)).Citations.Add((Citation)VerifySupportedRecord(reference));
                }
                else
                {
                    // Unrecognised sub-records are reported and skipped; the loop keeps going.
                    ChangeAdapter("", null);
                }
            }
            // With no person given, the association is still parsed, which consumes its
            // sub-records, but it is attached nowhere.
            cust?.Associations.Add(item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void TestAdapter(ObjectBase task = null)
        {
            int? ident;
            string labellingKey;
            CustomDate date;

            // A missing target is only reported; parsing continues so the date's sub-records are
            // still consumed.
            if (task == null)
            {
                ChangeAdapter("", null);
            }
            ident = ((GedcomLineBase)_WorkerSchema).Level;
            // A fresh date is the starting value; a later matching sub-record can replace it
            // outright, and any sub-record read after that applies to the replacement.
            date = new CustomDate();
            while (ChangeSupportedRecord())
            {
                if (m_ComposerSchema)
                {
                    break;
                }
                DefineSupportedRecord();
                if (VisitAdapter(ident))
                {
                    break;
                }
                labellingKey = (string)DeleteSupportedRecord(_WorkerSchema);
                if (ConcatSupportedRecord(labellingKey, StopSupportedRecord(54042)))
                {
                    date = (CustomDate)DestroySupportedRecord(ListSupportedRecord(_WorkerSchema));
                }
                else if (ConcatSupportedRecord(labellingKey, StopSupportedRecord(55618)))
                {
                    RemoveSupportedDescriptor(ListSupportedRecord(_WorkerSchema), date);
                }
                else
                {
                    ChangeAdapter("", null);
                }
            }
            // Nothing is written unless a target exists and the collected date passes
            // VerifySupportedDescriptor.
            if (task != null && VerifySupportedDescriptor(date))
            {
                try
                {
                    // DateTime rejects an out-of-range month or day, and a null StartYear or
                    // StartDay throws from .Value, so any of these falls through to the catch and
                    // the fallback value is stored instead.
                    DateTime value = new DateTime(date.StartYear.Value, CustomizeSupportedRecord(date), date.StartDay.Value);
                    ExcludeSupportedProcess(task, value);
                }
                catch
                {
                    ExcludeSupportedProcess(task, LoginSupportedDescriptor());
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ListAdapter(object spec, object col)
        {
            ParserInitializerAuth item;
            int? ident;
            string id;

            item = new ParserInitializerAuth();
            // Both fields are set before the loop so that sub-records read afterwards can refine
            // the same item.
            WriteSupportedDescriptor(item, FindSupportedRecord(_WorkerSchema));
            CheckSupportedDescriptor(item, CalculateSupportedFacade(col));
            ident = ((GedcomLineBase)_WorkerSchema).Level;
            while (ChangeSupportedRecord())
            {
                if (m_ComposerSchema)
                {
                    break;
                }
                DefineSupportedRecord();
                if (VisitAdapter(ident))
                {
                    break;
                }
                id = (string)DeleteSupportedRecord(_WorkerSchema);
                if (ConcatSupportedRecord(id, StopSupportedRecord(59530)))
                {
                    RateSupportedDescriptor(item, VisitSupportedProcess(NewSupportedDescriptor(ListSupportedRecord(_WorkerSchema))));
                }
                else if (ConcatSupportedRecord(id, StopSupportedRecord(55426)))
                {
                    PrintSupportedRecord(spec, item);
                }
                else if (ConcatSupportedRecord(id, StopSupportedRecord(59208)))
                {
                    InstantiateSupportedDescriptor(item, VisitSupportedProcess(NewSupportedDescriptor(ListSupportedRecord(_WorkerSchema))));
                }
                else
                {
                    ChangeAdapter("", null);
                }
            }
            // Check-then-add keeps the first item for a key, so Add never throws on a duplicate;
            // later duplicates are discarded after being fully parsed.
            if (!_WatcherSchema.ContainsKey((string)AwakeSupportedRecord(ForgotSupportedDescriptor(item), CalculateSupportedDescriptor(item))))
            {
                _WatcherSchema.Add((string)AwakeSupportedRecord(ForgotSupportedDescriptor(item), CalculateSupportedDescriptor(item)), item);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void DeleteAdapter(object ident)
        {
            ManagerIssuer value;
            int? outcome;
            string id;

            value = new ManagerIssuer();
            // The new entry is created up front so every recognised child record writes into it.
            value.watcherIssuer = new ParserInitializerAuth();
            CheckSupportedDescriptor(value.watcherIssuer, FindSupportedRecord(_WorkerSchema));
            outcome = ((GedcomLineBase)_WorkerSchema).Level;
            while (ChangeSupportedRecord())
            {
                if (m_ComposerSchema)
                {
                    break;
                }
                DefineSupportedRecord();
                if (VisitAdapter(outcome))
                {
                    break;
                }
                // Only direct children (one level deeper than the opening record) are dispatched;
                // deeper records are passed over here without being reported.
                if (((GedcomLineBase)_WorkerSchema).Level != outcome + 1)
                {
                    continue;
                }
                id = (string)DeleteSupportedRecord(_WorkerSchema);
                if (ConcatSupportedRecord(id, StopSupportedRecord(59550)))
                {
                    InvokeSupportedDescriptor(value.watcherIssuer, VisitSupportedProcess(NewSupportedDescriptor(ListSupportedRecord(_WorkerSchema))));
                }
                else if (ConcatSupportedRecord(id, StopSupportedRecord(59564)))
                {
                    CountSupportedDescriptor(value.watcherIssuer, VisitSupportedProcess(NewSupportedDescriptor(ListSupportedRecord(_WorkerSchema))));
                }
                else if (ConcatSupportedRecord(id, StopSupportedRecord(53314)))
                {
                    // A matching child only sets the flag; its own contents are not read.
                    RegisterSupportedDescriptor(value.watcherIssuer, true);
                }
                else
                {
                    ChangeAdapter("", null);
                }
            }
            // The entry is added only when every existing child passes DeleteConfig; with no
            // children yet, All returns true and the entry is always added.
            if (((InterpreterErrorMessage)ident).Children.All(value.DeleteConfig))
            {
                ((InterpreterErrorMessage)ident).Children.Add(value.watcherIssuer);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void FindAdapter(object res, object caller)
        {
            ParserInitializerAuth _item;
            int? id;
            string tuple;

            _item = new ParserInitializerAuth();
            CheckSupportedDescriptor(_item, CalculateSupportedFacade(caller));
            WriteSupportedDescriptor(_item, FindSupportedRecord(_WorkerSchema));
            RevertSupportedDescriptor(_item, CalculateSupportedFacade(res));
            id = ((GedcomLineBase)_WorkerSchema).Level;
            while (ChangeSupportedRecord())
            {
                if (m_ComposerSchema)
                {
                    break;
                }
                DefineSupportedRecord();
                if (VisitAdapter(id))
                {
                    break;
                }
                // Only direct children are dispatched, so nested sub-records of a child are
                // skipped silently rather than reported as unknown.
                if (((GedcomLineBase)_WorkerSchema).Level != id + 1)
                {
                    continue;
                }
                tuple = (string)DeleteSupportedRecord(_WorkerSchema);
                // A child whose tag does not match is reported and the rest of its handling is
                // skipped.
                if (!ConcatSupportedRecord(tuple, StopSupportedRecord(53314)))
                {
                    ChangeAdapter("", null);
                    continue;
                }
                // The tag is taken from res here, not from the child record, so the branch below
                // depends on res alone.
                tuple = (string)MoveSupportedDescriptor(res);
                if (ConcatSupportedRecord(tuple, StopSupportedRecord(53536)))
                {
                    AssetSupportedParser(_item, VisitSupportedProcess(NewSupportedDescriptor(ListSupportedRecord(_WorkerSchema))));
                }
                else
                {
                    ChangeAdapter("", null);
                }
            }
            // The key is built from the caller, the tag of res and the item, and the first item
            // stored under a key wins; a repeated key drops the later item.
            if (!m_ValSchema.ContainsKey((string)EnableSupportedRecord(CalculateSupportedFacade(caller), MoveSupportedDescriptor(res), CalculateSupportedDescriptor(_item))))
            {
                m_ValSchema.Add((string)EnableSupportedRecord(CalculateSupportedFacade(caller), MoveSupportedDescriptor(res), CalculateSupportedDescriptor(_item)), _item);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CompareAdapter(object item, object second)
        {
            int? env_prev;
            WorkerParamWorker _item;
            string tuple;

            env_prev = ((GedcomLineBase)_WorkerSchema).Level;
            // The item is created and keyed from the opening record before its children are read.
            _item = new WorkerParamWorker();
            PrepareSupportedParser(_item, FindSupportedRecord(_WorkerSchema));
            while (ChangeSupportedRecord())
            {
                if (m_ComposerSchema)
                {
                    break;
                }
                DefineSupportedRecord();
                if (VisitAdapter(env_prev))
                {
                    break;
                }
                tuple = (string)DeleteSupportedRecord(_WorkerSchema);
                if (ConcatSupportedRecord(tuple, StopSupportedRecord(55426)))
                {
                    PrintSupportedRecord(item, _item);
                }
                else
                {
                    ChangeAdapter("", null);
                }
            }
            // Same first-wins rule as the other caches: an item whose key is already present is
            // built but not stored.
            if (!managerSchema.ContainsKey((string)AwakeSupportedRecord(CalculateSupportedFacade(second), ChangeSupportedParser(_item))))
            {
                managerSchema.Add((string)AwakeSupportedRecord(CalculateSupportedFacade(second), ChangeSupportedParser(_item)), _item);
            }
        }
    }
}
