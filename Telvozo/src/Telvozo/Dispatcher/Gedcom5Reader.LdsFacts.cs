#region Imports

    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Microsoft.CSharp.RuntimeBinder;
    using Telvozo.Authentication;
    using Telvozo.MyFamilyTree;

#endregion
namespace Telvozo.Dispatcher {
    internal partial class Gedcom5Reader {

        /// <summary>
        /// Shared cache of dynamic call sites, one per kind, type and member name. Every helper
        /// below reads and fills it under a lock, because the methods are static and may run on
        /// more than one thread.
        /// </summary>
        private static readonly Dictionary<string, CallSite> dynamicSites = new Dictionary<string, CallSite>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static LDSFact ExcludeSetter(object key, object map) {
            object fact;
            string recordTag = (string)ManageDistributedParser(_WorkerThread);

            if (LoginDistributedParser(recordTag, VerifyDistributedParser(59140)) || LoginDistributedParser(recordTag, VerifyDistributedParser(59172))) {
                fact = new LDSBaptismFact((string)ManageDistributedParser(_WorkerThread));
                SetDynamicMember<FactType>(fact, (string)VerifyDistributedParser(59152), FactType.LDS);
            } else if (LoginDistributedParser(recordTag, VerifyDistributedParser(59184)) || LoginDistributedParser(recordTag, VerifyDistributedParser(90032))) {
                fact = new LDSEndowmentFact((string)ManageDistributedParser(_WorkerThread));
                SetDynamicMember<FactType>(fact, (string)VerifyDistributedParser(59152), FactType.LDS);
            } else if (LoginDistributedParser(recordTag, VerifyDistributedParser(29274))) {
                fact = new LDSSpouseSealingFact((string)ManageDistributedParser(_WorkerThread));
                // Only the spouse sealing is given FamilyLDS; every other ordinance gets LDS.
                SetDynamicMember<FactType>(fact, (string)VerifyDistributedParser(59152), FactType.FamilyLDS);
            } else if (LoginDistributedParser(recordTag, VerifyDistributedParser(59196))) {
                fact = new LDSChildSealingFact((string)ManageDistributedParser(_WorkerThread));
                SetDynamicMember<FactType>(fact, (string)VerifyDistributedParser(59152), FactType.LDS);
            } else {
                fact = new LDSBaptismFact((string)ManageDistributedParser(_WorkerThread));
                SetDynamicMember<FactType>(fact, (string)VerifyDistributedParser(59152), FactType.LDS);
            }

            // The record's level is captured once, so sub-lines are judged relative to it and not
            // to the line currently being read.
            int? level = ((GedcomLineBase)_WorkerThread).Level;

            while (ReadDistributedParser() && !m_ComposerThread) {
                MapDistributedParser();
                if (CreateSetter(level)) {
                    break;
                }
                // Only direct children (level + 1) are interpreted. Deeper lines reaching this
                // point are skipped through ViewSetter.
                if (((GedcomLineBase)_WorkerThread).Level != level + 1) {
                    ViewSetter("", (long?)null);
                    continue;
                }

                string tag = (string)ManageDistributedParser(_WorkerThread);

                // The status enum depends on the record tag, and unparsable text falls back to
                // Blank. The record tag 90032 makes an endowment above, so it takes its status.
                if (LoginDistributedParser(tag, VerifyDistributedParser(156906))) {
                    if (LoginDistributedParser(recordTag, VerifyDistributedParser(59140)) || LoginDistributedParser(recordTag, VerifyDistributedParser(59172))) {
                        SetDynamicMember<LDSBaptismDateStatus>(fact, (string)VerifyDistributedParser(59306), SortSetter<LDSBaptismDateStatus>(ConcatDistributedExporter(_WorkerThread), LDSBaptismDateStatus.Blank));
                    } else if (LoginDistributedParser(recordTag, VerifyDistributedParser(59184)) || LoginDistributedParser(recordTag, VerifyDistributedParser(90032))) {
                        SetDynamicMember<LDSEndowmentDateStatus>(fact, (string)VerifyDistributedParser(59344), SortSetter<LDSEndowmentDateStatus>(ConcatDistributedExporter(_WorkerThread), LDSEndowmentDateStatus.Blank));
                    } else if (LoginDistributedParser(recordTag, VerifyDistributedParser(29274))) {
                        SetDynamicMember<LDSSpouseSealingDateStatus>(fact, (string)VerifyDistributedParser(59386), SortSetter<LDSSpouseSealingDateStatus>(ConcatDistributedExporter(_WorkerThread), LDSSpouseSealingDateStatus.Blank));
                    } else if (LoginDistributedParser(recordTag, VerifyDistributedParser(59196))) {
                        SetDynamicMember<LDSChildSealingDateStatus>(fact, (string)VerifyDistributedParser(59436), SortSetter<LDSChildSealingDateStatus>(ConcatDistributedExporter(_WorkerThread), LDSChildSealingDateStatus.Blank));
                    }

                    // Reads one line ahead. A 54042 line at level + 2 under the status is skipped.
                    // Otherwise m_SpecificationThread is cleared, and the line that was read stays
                    // for the loop to handle.
                    MapDistributedParser();
                    if (LoginDistributedParser(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(54042)) && ((GedcomLineBase)_WorkerThread).Level == level + 2) {
                        ViewSetter("", (long?)null);
                    } else {
                        m_SpecificationThread = false;
                    }
                } else if (LoginDistributedParser(tag, VerifyDistributedParser(156918))) {
                    InvokeDynamicStaticMember(ChangeDistributedCallback(PrepareDistributedCallback(33555855)), (string)VerifyDistributedParser(160166), (string)ConcatDistributedExporter(_WorkerThread), GetDynamicMember(fact, (string)VerifyDistributedParser(59224)));
                } else if (LoginDistributedParser(tag, VerifyDistributedParser(54674))) {
                    // Sources are added through the fact's nested 51226 member, reached by two
                    // dynamic reads, not on the fact itself.
                    InvokeDynamicMember<Citation>(GetDynamicMember(GetDynamicMember(fact, (string)VerifyDistributedParser(51226)), (string)VerifyDistributedParser(51226)), (string)VerifyDistributedParser(59272), (Citation)ReadDistributedExporter(key));
                } else if (LoginDistributedParser(tag, VerifyDistributedParser(159474)) || LoginDistributedParser(tag, VerifyDistributedParser(157360)) || LoginDistributedParser(tag, VerifyDistributedParser(160082))) {
                    SetDynamicMember<Privacy>(fact, (string)VerifyDistributedParser(59484), (Privacy)InitDistributedExporter(ConcatDistributedExporter(_WorkerThread)));
                } else if (LoginDistributedParser(tag, VerifyDistributedParser(70740))) {
                    // This sub-line is handled only for child sealings; under every other record
                    // it is skipped.
                    if (LoginDistributedParser(recordTag, VerifyDistributedParser(59196))) {
                        ManageDistributedMessage(fact as Fact, map);
                    } else {
                        ViewSetter("", (long?)null);
                    }
                } else if (LoginDistributedParser(tag, VerifyDistributedParser(55426))) {
                    DisableDistributedExporter(key, fact as Fact);
                } else if (LoginDistributedParser(tag, VerifyDistributedParser(71544))) {
                    SetDynamicMember<string>(GetDynamicMember(fact, (string)VerifyDistributedParser(59244)), (string)VerifyDistributedParser(37186), (string)ChangeDistributedExporter());
                } else if (LoginDistributedParser(tag, VerifyDistributedParser(54042))) {
                    SetDynamicMember<CustomDate>(fact, (string)VerifyDistributedParser(59224), (CustomDate)PostDistributedExporter(ConcatDistributedExporter(_WorkerThread)));
                } else if (LoginDistributedParser(tag, VerifyDistributedParser(71556))) {
                    SetDynamicMember<LDSTempleCode>(fact, (string)VerifyDistributedParser(59282), DeleteDistributedCallback());
                } else {
                    // Unknown sub-tags are skipped rather than rejected, so one unsupported line
                    // does not end the record.
                    ViewSetter("", (long?)null);
                }
            }

            // Every branch above assigns an LDSFact subtype, so this cast cannot fail.
            return (LDSFact)fact;
        }

        /// <summary>
        /// Builds the binder only on the first request for a key, and returns the cached site after
        /// that. The caller must always ask for the same TDelegate under the same key, or the cast
        /// fails.
        /// </summary>
        private static CallSite<TDelegate> GetDynamicSite<TDelegate>(string siteKey, Func<CallSiteBinder> createBinder) where TDelegate : class {
            lock (dynamicSites) {
                CallSite site;
                if (!dynamicSites.TryGetValue(siteKey, out site)) {
                    site = CallSite<TDelegate>.Create(createBinder());
                    dynamicSites.Add(siteKey, site);
                }
                return (CallSite<TDelegate>)site;
            }
        }

        private static void SetDynamicMember<T>(object target, string name, T value) {
            // The key includes typeof(T) because each T produces a different delegate type. If two
            // T values shared a key, the cast in GetDynamicSite would fail for the second one.
            var site = GetDynamicSite<Func<CallSite, object, T, object>>("set|" + typeof(T).FullName + "|" + name, () =>
                Binder.SetMember(CSharpBinderFlags.None, name, typeof(Gedcom5Reader), new[] {
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                }));
            site.Target(site, target, value);
        }

        private static object GetDynamicMember(object target, string name) {
            var site = GetDynamicSite<Func<CallSite, object, object>>("get|" + name, () =>
                Binder.GetMember(CSharpBinderFlags.None, name, typeof(Gedcom5Reader), new[] {
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
                }));
            return site.Target(site, target);
        }

        private static void InvokeDynamicMember<T>(object target, string name, T argument) {
            var site = GetDynamicSite<Action<CallSite, object, T>>("invoke|" + typeof(T).FullName + "|" + name, () =>
                Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, name, null, typeof(Gedcom5Reader), new[] {
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                }));
            site.Target(site, target, argument);
        }

        private static void InvokeDynamicStaticMember(Type type, string name, string argument, object value) {
            var site = GetDynamicSite<Action<CallSite, Type, string, object>>("static|" + type.FullName + "|" + name, () =>
                Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, name, null, typeof(Gedcom5Reader), new[] {
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsStaticType, null),
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
                }));
            site.Target(site, type, argument, value);
        }
    }
}
