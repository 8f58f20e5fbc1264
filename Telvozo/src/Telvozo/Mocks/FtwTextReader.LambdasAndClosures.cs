using System;
using System.Collections.Generic;
using System.Linq;
using System.Dynamic;
using System.Windows;
using Telvozo.MyFamilyTree;
using MyFamilyTree.Classes;
using Telvozo.Stubs;

namespace Telvozo.Mocks
{
    partial class FtwTextReader
    {
        private sealed partial class StatusIssuer
        {
            /// <summary>
            /// Returns the citations reached through init.CancelField(), with no filtering or
            /// copying here.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal IEnumerable<Citation> ForgotConfig(ListInvocationClass<Person, SpouseRelationship> init)
            {
                return init.CancelField().Citations.Citations;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Citation CloneConfig(ListInvocationClass<Person, SpouseRelationship> setup, Citation result)
            {
                return result;
            }

            /// <summary>
            /// Yields the person's VisitInterceptor sequence unchanged.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal IEnumerable<Fact> DisableConfig(Person reference)
            {
                return reference.AllIndividualFacts;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Fact CountConfig(Person info, Fact caller)
            {
                return caller;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Person ComputeConfig(Person def)
            {
                return def;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Source RevertConfig(Source config)
            {
                return config;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Author OrderBase(Author asset)
            {
                return asset;
            }

            /// <summary>
            /// Yields the person's SpouseRelationships as they stand.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal IEnumerable<SpouseRelationship> SetupBase(Person instance)
            {
                return instance.SpouseRelationships;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal SpouseRelationship SetBase(Person init, SpouseRelationship pol)
            {
                return pol;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void InitBase(IEnumerable<Note> config)
            {
                // Notes are rewritten in place, so every holder of these Note instances sees the
                // substituted text. A null entry in the sequence is skipped, but a null Text on a
                // non-null note makes Contains throw.
                foreach (var note in config)
                {
                    // Keys are applied in the schema's enumeration order against the text as
                    // already rewritten. If one key's replacement text contains another key, that
                    // key is expanded only when it is visited later in the same pass, so results
                    // depend on that order.
                    foreach(var entry in FtwTextReader.m_MockSchema)
                    {
                        // The Contains check only avoids a needless Replace; Replace alone would
                        // give the same text. A null entry.Value.Text would make Replace remove
                        // every occurrence of the key rather than fail.
                        if(note != null && note.Text.Contains(entry.Key))
                        {
                            // Replace is ordinal and case-sensitive and swaps every occurrence.
                            // For example, a key appearing twice in one note is replaced twice by
                            // the same referenced note text.
                            note.Text = note.Text.Replace(entry.Key, entry.Value.Text);
                        }
                    }
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void AwakeBase(IEnumerable<Person> param)
            {
                // Each person gets a fresh Story, so any story built earlier is discarded rather
                // than appended to.
                foreach(var set in param)
                {
                    set.Story = new Story();
                    // Note texts are joined in the order of set.Notes.Notes with the separator
                    // returned for 57972. A person with no notes gets an empty ImportText, and a
                    // single note yields its text with no separator.
                    set.Story.ImportText = string.Join((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(57972), from note in set.Notes.Notes
                                                           select RunBase(note));
                }
            }

            /// <summary>
            /// Returns the note's text through a cast, so a non-Note argument fails with
            /// InvalidCastException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal string RunBase(Note param)
            {
                return (string)VerifyFailureWorker(param);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void ResolveFailureWorker()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool SetFailureWorker()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool StartFailureWorker()
            {
                return false;
            }

            /// <summary>
            /// Cast to Fact is unchecked, so any other object throws InvalidCastException, and null
            /// throws NullReferenceException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ReadFailureWorker(object a)
            {
                return ((Fact)a).Tag;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object MapFailureWorker(int info_Y)
            {
                return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
            }

            /// <summary>
            /// Both operands are cast to string, so this is value equality on text. Two nulls
            /// compare equal, while a non-string argument throws.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ManageFailureWorker(object a, object b)
            {
                return (string)a == (string)b;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static FactType RemoveFailureWorker(object a)
            {
                return ((Fact)a).FactType;
            }

            /// <summary>
            /// Same cast rule as ReadFailureWorker, applied to Note.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object VerifyFailureWorker(object a)
            {
                return ((Note)a).Text;
            }
        }

        private sealed class InitializerGetter
        {
            public InterpreterErrorMessage m_PublisherGetter;

            public Func<KeyValuePair<string, ParserInitializerAuth>, bool> _CodeGetter;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public InitializerGetter()
            {
                CheckFailureWorker();
                RateFailureWorker(this);
            }

            internal static void RateFailureWorker(object instance)
            {
            }

            /// <summary>
            /// Predicate over schema entries: it matches an entry when its WriteMock value equals
            /// the current m_PublisherGetter.NewConfig(). m_PublisherGetter must be assigned before
            /// the predicate runs, or it throws NullReferenceException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool ReflectBase(KeyValuePair<string, ParserInitializerAuth> param)
            {
                return param.Value.WriteMock() == m_PublisherGetter.NewConfig();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void CheckFailureWorker()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool LoginFailureWorker()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool WriteFailureWorker()
            {
                return false;
            }
        }

        private sealed class MappingParamWorker
        {
            public KeyValuePair<string, ParserInitializerAuth> m_AnnotationGetter;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public MappingParamWorker()
            {
                CalculateFailureWorker();
                InvokeFailureWorker(this);
            }

            internal static void InvokeFailureWorker(object instance)
            {
            }

            /// <summary>
            /// Matches a fact to the captured schema entry by comparing the fact's Id, read through
            /// ObjectBase, with the entry's PostConfig() text as strings. m_AnnotationGetter must
            /// be set before calling, and a fact not derived from ObjectBase throws.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool PostBase(Fact res)
            {
                return RevertFailureWorker(CountFailureWorker(res), RegisterFailureWorker(m_AnnotationGetter.Value));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void CalculateFailureWorker()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool InstantiateFailureWorker()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ForgotFailureWorker()
            {
                return false;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CountFailureWorker(object a)
            {
                return ((ObjectBase)a).Id;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object RegisterFailureWorker(object a)
            {
                return ((ParserInitializerAuth)a).PostConfig();
            }

            /// <summary>
            /// Value equality on strings. Two nulls match, so a fact with no Id matches an entry
            /// whose PostConfig() returns null.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool RevertFailureWorker(object a, object b)
            {
                return (string)a == (string)b;
            }
        }

        private sealed class StubGetter
        {
            public string paramGetter;

            public Func<AgeAtEvent, bool> m_BridgeGetter;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public StubGetter()
            {
                ChangeFailureSpecification();
                DefineFailureSpecification(this);
            }

            internal static void DefineFailureSpecification(object instance)
            {
            }

            /// <summary>
            /// Selects ages belonging to the person whose id is in paramGetter. The comparison is
            /// string equality, so a null paramGetter matches only ages with a null PersonId.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool PopBase(AgeAtEvent key)
            {
                return PatchFailureSpecification(DeleteFailureSpecification(key), paramGetter);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void ChangeFailureSpecification()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool AssetFailureSpecification()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool PrepareFailureSpecification()
            {
                return false;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object DeleteFailureSpecification(object a)
            {
                return ((AgeAtEvent)a).PersonId;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool PatchFailureSpecification(object a, object b)
            {
                return (string)a == (string)b;
            }
        }

        /// <summary>
        /// Cached dynamic call sites; each field holds one binding, keyed by argument and result
        /// shape, so it is created once and then reused.
        /// </summary>
        private static class ExpressionPrototypeFilter
        {
            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, global::Telvozo.MyFamilyTree.FactType, object>> _MapperIssuer;

            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, global::Telvozo.MyFamilyTree.FactType, object>> tagIssuer;

            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, global::Telvozo.MyFamilyTree.FactType, object>> contextIssuer;

            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, global::Telvozo.MyFamilyTree.FactType, object>> _ContainerIssuer;

            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, global::Telvozo.MyFamilyTree.FactType, object>> _ExporterIssuer;

            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, global::Telvozo.MyFamilyTree.FactType, object>> pageIssuer;

            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, global::Telvozo.MyFamilyTree.CustomDate, object>> attrIssuer;

            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>> callbackIssuer;

            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string, object>> interpreterIssuer;

            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>> infoIssuer;

            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>> _IdentifierIssuer;

            public static global::System.Runtime.CompilerServices.CallSite<global::System.Action<global::System.Runtime.CompilerServices.CallSite, object, global::Telvozo.MyFamilyTree.Citation>> m_ServerIssuer;

            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, global::Telvozo.MyFamilyTree.LDSTempleCode, object>> m_DatabaseIssuer;

            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, global::Telvozo.MyFamilyTree.LDSBaptismDateStatus, object>> advisorIssuer;

            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, global::Telvozo.MyFamilyTree.LDSEndowmentDateStatus, object>> _MockIssuer;

            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, global::Telvozo.MyFamilyTree.LDSSpouseSealingDateStatus, object>> _ConfigIssuer;

            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, global::Telvozo.MyFamilyTree.LDSChildSealingDateStatus, object>> baseIssuer;

            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, global::Telvozo.MyFamilyTree.Privacy, object>> refIssuer;

            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, global::Telvozo.MyFamilyTree.LDSFact>> m_FacadeIssuer;
        }
    }
}
