/*
 * Acts as the application-wide notification hub for the family tree. One lazily created instance
 * holds a delegate chain per notification, and each chain has a subscribe method, an unsubscribe
 * method and a raise method. Subscribing and unsubscribing replace the whole chain through a
 * compare-and-swap retry loop; raising copies the chain to a local, returns on null, fills a
 * freshly built args object where the notification has one, and invokes it. Building the instance
 * hooks CheckError to the application settings' PropertyChanged and InterruptError to
 * LocalizationManager.LanguageChanged. CheckError turns a changed setting's name into one or more
 * hub notifications, and InterruptError re-announces four per-person properties and resets each
 * person. The small static helpers at the end wrap single casts and calls that the methods above
 * route through, and a nested class supplies the per-chunk reset used by StopError.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Telvozo.Services;
using Telvozo.Stubs;
using Telvozo.Listeners;
using Telvozo.Dispatcher;
using Telvozo.Authentication;
using MyFamilyTree.Filter;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.MyFamilyTree;
using MyFamilyTree.Configurations;
using MyFamilyTree.Workers;
using MyFamilyTree.Messages;
using MyFamilyTree.Classes;
using MyFamilyTree.Licensing;


namespace MyFamilyTree.Serialization
{
    internal sealed partial class AppEventHub
    {
        /// <summary>
        /// Holds the single hub instance. It is typed as object, so every read through Instance
        /// casts it back to AppEventHub.
        /// </summary>
        private static object serializerAnnotation;
        /// <summary>
        /// Each delegate field here is the subscriber chain for one notification and is null while
        /// nobody is subscribed. The subscribe and unsubscribe methods replace a field only through
        /// Interlocked.CompareExchange, and each raise method reads its field once into a local.
        /// Because delegates are immutable, a raise sees either the chain from before or the chain
        /// from after a concurrent change, never a partly built one.
        /// </summary>
        private EventHandler m_SpecificationAnnotation;
        /// <summary>
        /// The only chain typed for ReportSettingsChangeEventArgs; UpdateError raises it, and
        /// CheckError reaches UpdateError both for prefixed setting names and for one exact name.
        /// </summary>
        private EventHandler<ReportSettingsChangeEventArgs> _InstanceAnnotation;
        private EventHandler m_ModelAnnotation;
        private EventHandler m_GlobalAnnotation;
        private EventHandler m_ComposerAnnotation;
        private EventHandler m_WrapperAnnotation;
        /// <summary>
        /// Raised by ListError, which hands subscribers the caller's object as sender instead of
        /// this hub.
        /// </summary>
        private EventHandler _RequestAnnotation;
        /// <summary>
        /// These three chains share FamilyMembersEventArgs but fill different slots: DeleteError
        /// sets Spouse on this one, FindError sets Person on methodAnnotation, and CompareError
        /// sets Child and then Spouse on m_UtilsAnnotation.
        /// </summary>
        private EventHandler<FamilyMembersEventArgs> _CandidateAnnotation;
        private EventHandler<FamilyMembersEventArgs> methodAnnotation;
        private EventHandler<FamilyMembersEventArgs> m_UtilsAnnotation;
        private EventHandler _QueueAnnotation;
        private EventHandler stateAnnotation;
        private EventHandler paramsAnnotation;
        private EventHandler _ConfigurationAnnotation;
        private EventHandler _VisitorAnnotation;
        private EventHandler m_PropertyAnnotation;
        private EventHandler messageAnnotation;
        private EventHandler m_ConsumerAnnotation;
        private EventHandler classAnnotation;
        /// <summary>
        /// PatchError forwards a caller-built ZoomFactorEventArgs on this chain; every other typed
        /// chain gets a fresh args object built inside its raise method.
        /// </summary>
        private EventHandler<ZoomFactorEventArgs> m_ResolverAnnotation;
        private EventHandler m_DescriptorAnnotation;
        private EventHandler roleAnnotation;
        private EventHandler _TestsAnnotation;
        private EventHandler _ExceptionAnnotation;
        private EventHandler m_TaskAnnotation;
        private EventHandler _RepositoryAnnotation;
        private EventHandler _ObjectAnnotation;
        private EventHandler _ProcAnnotation;
        /// <summary>
        /// Raised by EnableError with a caller-supplied sender, like _RequestAnnotation.
        /// </summary>
        private EventHandler _FieldOrder;
        private EventHandler _SystemOrder;
        /// <summary>
        /// Each chain from here down has its own args type, and its raise method builds a new args
        /// object and fills it through one or two setter helpers before invoking.
        /// </summary>
        private EventHandler<ObserverOrderDispatcher> m_InitializerOrder;
        private EventHandler<RepositoryReplacementEventArgs> _PublisherOrder;
        private EventHandler<EditSourceRequestedEventArgs> codeOrder;
        private EventHandler<CitationLinksUpdatedEventArgs> _AnnotationOrder;
        private EventHandler<CitationSourceEventArgs> _StubOrder;
        private EventHandler<CitationPageEventArgs> _ParamOrder;

        /// <summary>
        /// Returns the single hub, creating it on the first read while the backing field is still
        /// null. That first read also runs the constructor, which attaches the settings and
        /// language handlers. Later reads only cast the stored object back to AppEventHub.
        /// </summary>
        public static AppEventHub Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (AppEventHub)(serializerAnnotation ?? (serializerAnnotation = new AppEventHub())); }
        }

        /// <summary>
        /// Runs when Instance finds no hub yet. The order is fixed: the ContextPublisherStub check
        /// runs first, then the settings handler and then the language handler are attached. Raises
        /// that come before that first read of Instance have no hub to go through.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private AppEventHub()
        {
            // ManageSupportedTests only forwards to ContextPublisherStub.VerifyFailureUtils. If
            // that throws, the constructor fails before any handler is attached and the backing
            // field stays null.
            ManageSupportedTests();
            RemoveSupportedTests(this);

            // CheckError is static, so this subscription holds no reference to the hub. Each time
            // the settings event fires, the handler reaches the hub again through Instance.
            LoginSupportedTests(VerifySupportedTests(), new PropertyChangedEventHandler(CheckError));

            // InterruptError is an instance method, so this subscription to the static
            // LanguageChanged event keeps the hub reachable for as long as it stays attached.
            WriteSupportedTests(new EventHandler(InterruptError));
        }

        /// <summary>
        /// Handles a display-language switch. For each person in the open tree it raises four
        /// property-change notifications and then calls ResetState.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InterruptError(object ident, EventArgs cont)
        {
            // People is walked with an explicit enumerator. CalculateSupportedTests calls MoveNext
            // and InvokeSupportedTests disposes it, and together they behave like a foreach loop.
            IEnumerator<Person> people = ((FamilyTreeData)CheckSupportedTests()).People.GetEnumerator();
            try
            {
                // MoveNext returns false once the collection is exhausted. An empty tree raises
                // nothing and resets nothing.
                while (CalculateSupportedTests(people))
                {
                    Person person = people.Current;
                    // Each of these four calls looks up a string by its id through
                    // RateSupportedTests and passes it to the person's OnPropertyChanged as the
                    // property name. The four run in this fixed order for one person before that
                    // person's reset.
                    InstantiateSupportedTests(person, RateSupportedTests(29974));
                    InstantiateSupportedTests(person, RateSupportedTests(30026));
                    InstantiateSupportedTests(person, RateSupportedTests(30076));
                    InstantiateSupportedTests(person, RateSupportedTests(30128));
                    // People are handled one at a time on the calling thread. The next person's
                    // notifications start only after this ResetState returns, unlike StopError,
                    // which resets people in parallel chunks.
                    ForgotSupportedTests(person);
                }
            }
            finally
            {
                // Disposal is in finally, so the enumerator is released even when a
                // property-changed handler or ResetState throws part-way through the people.
                if (people != null)
                {
                    InvokeSupportedTests(people);
                }
            }
        }

        /// <summary>
        /// Static handler for Settings.Default.PropertyChanged. The tests run from top to bottom
        /// and stop at the first hit. A name that starts with the string for id 30178 goes to
        /// UpdateError with the full name. Otherwise the first exact-match group that contains the
        /// name decides which raise methods run. A name that is in no group raises nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CheckError(object setup, PropertyChangedEventArgs attr)
        {
            // CountSupportedTests casts the args and reads PropertyName. Every test below compares
            // this one string.
            string name = (string)CountSupportedTests(attr);

            // The prefix test comes before every exact-match group and returns early, so a name
            // with this prefix never reaches those groups, even if it also equals one of their
            // strings.
            if (RegisterSupportedTests(name, RateSupportedTests(30178)))
            {
                ((AppEventHub)RevertSupportedTests()).UpdateError(name);
                return;
            }

            // Worked example: for a name equal to the string for 31064, the prefix test fails, all
            // 14 comparisons in this group fail, and the next group matches on its second id, so
            // only QueryError runs. Each comparison fetches its string again through
            // RateSupportedTests.
            if (MatchesAny(name, 30198, 30248, 30310, 30362, 30404, 30462, 30534,
                                 30614, 30678, 30734, 30780, 30840, 30908, 30960))
            {
                // Both raises go through the same hub, and StartError's subscribers finish before
                // ChangeError's start.
                ChangeSupportedProxy(RevertSupportedTests());
                DefineSupportedProxy(RevertSupportedTests());
            }
            else if (MatchesAny(name, 31004, 31064, 31112, 31148, 31202, 31246))
            {
                // QueryError raises the m_TaskAnnotation chain.
                DeleteSupportedProxy(RevertSupportedTests());
            }
            else if (MatchesAny(name, 31288, 31310, 31340))
            {
                // ConcatError raises the _RepositoryAnnotation chain.
                PatchSupportedProxy(RevertSupportedTests());
            }
            else if (MatchesAny(name, 31364, 31402))
            {
                // AssetError runs first, then StopError, which resets every person in parallel
                // before raising messageAnnotation. The later group with ids 32986 and 33032 calls
                // AssetError alone, without the reset.
                StopSupportedProxy(RevertSupportedTests());
                ConcatSupportedProxy(RevertSupportedTests());
            }
            else if (MatchesAny(name, 31456, 31502, 31560, 31604, 31664, 31708, 31768,
                                      31814, 31868, 31924, 31984, 32036, 32086, 32126,
                                      32182, 32222, 32264, 32306, 32346, 32404, 32442,
                                      32512, 32550, 32590, 32628, 32666, 32704, 32740))
            {
                // All 28 ids in this group lead to the single _ObjectAnnotation chain through
                // InvokeError.
                PostSupportedProxy(RevertSupportedTests());
            }
            else if (MatchesAny(name, 32794))
            {
                // This name calls a static routine on AppThemeManager and does not raise any
                // hub event.
                CompareSupportedProxy();
            }
            else if (MatchesAny(name, 32814))
            {
                // ViewError raises the _ConfigurationAnnotation chain.
                CallSupportedProxy(RevertSupportedTests());
            }
            else if (MatchesAny(name, 32846))
            {
                ((AppEventHub)RevertSupportedTests()).UpdateError(null);
            }
            else if (MatchesAny(name, 32872, 32898, 32932, 32952))
            {
                // RateError raises the _SystemOrder chain.
                CreateSupportedProxy(RevertSupportedTests());
            }
            else if (MatchesAny(name, 32986, 33032))
            {
                // This is the same AssetError raise as the two-id group above, but StopError's
                // parallel reset does not run here.
                StopSupportedProxy(RevertSupportedTests());
            }
            else if (MatchesAny(name, 33086, 33134, 33178, 33230, 33262, 33284, 33304))
            {
                // SelectError raises the m_PropertyAnnotation chain. A name that falls past this
                // test triggers nothing.
                InterruptSupportedProxy(RevertSupportedTests());
            }
        }

        /// <summary>
        /// Returns true as soon as name equals the string for one of the ids, checking them in the
        /// order given, and returns false for an empty id list. The comparison is the string ==
        /// operator, which is ordinal and case-sensitive and treats null as equal only to null.
        /// </summary>
        private static bool MatchesAny(string name, params int[] ids)
        {
            foreach (int id in ids)
            {
                // The lookup runs on every iteration, so a match on the third id costs three
                // lookups and three comparisons.
                if (PrepareSupportedProxy(name, RateSupportedTests(id)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds a handler to the m_SpecificationAnnotation chain without a lock. It builds the
        /// combined chain from the value it read, and CompareExchange installs that chain only if
        /// the field still holds the same value. If another thread changed the field in between,
        /// CompareExchange returns the newer chain and the loop recombines from it, so a concurrent
        /// subscription is not lost.
        /// </summary>
        internal void OrderPrototype(EventHandler first)
        {
            EventHandler internalFirst = m_SpecificationAnnotation;
            EventHandler assumedFirst;
            EventHandler sourceDelegate;

            do
            {
                assumedFirst = internalFirst;
                // PublishSupportedProxy is Delegate.Combine. A null chain yields the handler
                // itself, and a handler added twice appears twice in the chain, so it then runs
                // twice per raise.
                sourceDelegate = (EventHandler)PublishSupportedProxy(assumedFirst, first);
                // CompareExchange returns what the field held before the call. A result equal to
                // the assumed value means the swap took place and the loop ends.
                internalFirst = Interlocked.CompareExchange
                    (ref m_SpecificationAnnotation, sourceDelegate, assumedFirst);
            } while (internalFirst != assumedFirst);
        }


        /// <summary>
        /// Removes a handler from the m_SpecificationAnnotation chain, using the same retry loop as
        /// OrderPrototype. AddSupportedProxy is Delegate.Remove: removing a handler that is not in
        /// the chain leaves the chain unchanged, and removing the last handler sets the field back
        /// to null.
        /// </summary>
        internal void SetupPrototype(EventHandler spec)
        {
            EventHandler internalFirst = m_SpecificationAnnotation;
            EventHandler assumedFirst;
            EventHandler sourceDelegate;

            do
            {
                assumedFirst = internalFirst;
                sourceDelegate = (EventHandler)AddSupportedProxy(assumedFirst, spec);
                internalFirst = Interlocked.CompareExchange
                    (ref m_SpecificationAnnotation, sourceDelegate, assumedFirst);
            } while (internalFirst != assumedFirst);
        }


        /// <summary>
        /// Raises m_SpecificationAnnotation with this hub as sender and EventArgs.Empty. The field
        /// is read once into a local, so a concurrent unsubscribe that sets the field to null
        /// cannot turn the invoke into a call on null after the check has passed.
        /// </summary>
        internal void IncludeError()
        {
            EventHandler handler = m_SpecificationAnnotation;
            // No registered classes or methods
            if (handler == null) return;
            // Subscribers run synchronously on the calling thread in the order they were added. An
            // exception in one of them propagates to the caller and skips the subscribers after
            // it.
            InsertSupportedProxy(handler, this, EventArgs.Empty);
        }


        /// <summary>
        /// Adds a listener for the UpdateError notification, which carries a ReportSettingsChangeEventArgs
        /// argument.
        /// </summary>
        internal void InitPrototype(EventHandler<ReportSettingsChangeEventArgs> ident)
        {
            // This chain is combined with Delegate.Combine directly rather than through
            // PublishSupportedProxy, and the result is cast to the generic handler type. The retry
            // loop is the same as in OrderPrototype.
            EventHandler<ReportSettingsChangeEventArgs> initialize = _InstanceAnnotation;
            EventHandler<ReportSettingsChangeEventArgs> formerInit;

            do
            {
                formerInit = initialize;
                EventHandler<ReportSettingsChangeEventArgs> queryInit =
                    (EventHandler<ReportSettingsChangeEventArgs>)Delegate.Combine
                        (formerInit, ident);
                initialize = Interlocked.CompareExchange
                    (ref _InstanceAnnotation, queryInit, formerInit);
            } while (initialize != formerInit);
        }


        /// <summary>
        /// Removes a listener from the UpdateError chain with Delegate.Remove in the same retry
        /// loop. Removal matches delegates by target and method, so a new delegate built for the
        /// same method on the same object removes the original.
        /// </summary>
        internal void AwakePrototype(EventHandler<ReportSettingsChangeEventArgs> def)
        {
            EventHandler<ReportSettingsChangeEventArgs> initialize = _InstanceAnnotation;
            EventHandler<ReportSettingsChangeEventArgs> formerInit;

            do
            {
                formerInit = initialize;
                EventHandler<ReportSettingsChangeEventArgs> queryInit =
                    (EventHandler<ReportSettingsChangeEventArgs>)Delegate.Remove
                        (formerInit, def);
                initialize = Interlocked.CompareExchange
                    (ref _InstanceAnnotation, queryInit, formerInit);
            } while (initialize != formerInit);
        }


        /// <summary>
        /// Raises the report-settings chain with a new ReportSettingsChangeEventArgs whose category
        /// comes from param through SetCategory. CheckError passes the full setting name for
        /// prefixed names and null for one exact name, so listeners can receive a null category.
        /// </summary>
        internal void UpdateError(string param = null)
        {
            EventHandler<ReportSettingsChangeEventArgs> handler = _InstanceAnnotation;
            // No registered classes or methods
            if (handler == null) return;
            AppEventHub args = this;
            // A fresh args object is built for each raise, and only after the null check, so
            // nothing is allocated when there are no listeners and one raise's values never reach
            // another raise's handlers.
            var argComputer = new ReportSettingsChangeEventArgs();
            CalcSupportedProxy(argComputer, param);
            handler(args, argComputer);
        }


        /// <summary>
        /// Adds a handler to the m_ModelAnnotation chain. The loop is written as while(true) with a
        /// break on a successful swap, which behaves exactly like the do/while form in
        /// OrderPrototype.
        /// </summary>
        internal void ReflectPrototype(EventHandler task)
        {
            EventHandler initial = m_ModelAnnotation;
            EventHandler inspectChekcer;
            EventHandler sourceDelegate;

            do
            {
                inspectChekcer = initial;
                sourceDelegate = (EventHandler)PublishSupportedProxy(inspectChekcer, task);
                initial = Interlocked.CompareExchange
                    (ref m_ModelAnnotation, sourceDelegate, inspectChekcer);
                if (initial == inspectChekcer) break;
            } while (true);
        }


        /// <summary>
        /// Removes a handler from m_ModelAnnotation through Delegate.Remove in the same
        /// break-on-success retry loop.
        /// </summary>
        internal void PostPrototype(EventHandler value)
        {
            EventHandler version = m_ModelAnnotation;
            EventHandler inspectChekcer;
            EventHandler sourceDelegate;

            do
            {
                inspectChekcer = version;
                sourceDelegate = (EventHandler)AddSupportedProxy(inspectChekcer, value);
                version = Interlocked.CompareExchange
                    (ref m_ModelAnnotation, sourceDelegate, inspectChekcer);
                if (version == inspectChekcer) break;
            } while (true);
        }


        /// <summary>
        /// Raises m_ModelAnnotation with this hub as sender and empty args. It returns quietly when
        /// nobody is subscribed.
        /// </summary>
        internal void CallError()
        {
            EventHandler handler = m_ModelAnnotation;
            // No registered classes or methods
            if (handler == null) return;
            InsertSupportedProxy(handler, this, EventArgs.Empty);
        }


        /// <summary>
        /// Adds a handler to the m_GlobalAnnotation chain. If two threads subscribe at once, one
        /// swap fails and that thread recombines from the chain the other thread installed.
        /// </summary>
        internal void CalcPrototype(EventHandler v)
        {
             EventHandler initial = m_GlobalAnnotation;
             EventHandler inspectChekcer;
             EventHandler sourceDelegate;

            do
            {
                inspectChekcer = initial;
                sourceDelegate = (EventHandler)PublishSupportedProxy(inspectChekcer, v);
                initial = Interlocked.CompareExchange
                    (ref m_GlobalAnnotation, sourceDelegate, inspectChekcer);
                if (initial == inspectChekcer) break;
            } while (true);
        }


        /// <summary>
        /// Removes a handler from m_GlobalAnnotation. A handler that was never added leaves the
        /// chain as it was, and the swap still succeeds.
        /// </summary>
        internal void ResolvePrototype(EventHandler config)
        {
            EventHandler version = m_GlobalAnnotation;
            EventHandler inspectChekcer;
            EventHandler sourceDelegate;

            do
            {
                inspectChekcer = version;
                sourceDelegate = (EventHandler)AddSupportedProxy(inspectChekcer, config);
                version = Interlocked.CompareExchange
                    (ref m_GlobalAnnotation, sourceDelegate, inspectChekcer);
                if (version == inspectChekcer) break;
            } while (true);
        }


        /// <summary>
        /// Raises m_GlobalAnnotation with this hub as sender.
        /// </summary>
        internal void PushError()
        {
            EventHandler handler = m_GlobalAnnotation;
    		// No registered classes or methods
            if (handler == null) return;
            InsertSupportedProxy(handler, this, EventArgs.Empty);
        }


        /// <summary>
        /// Adds a handler to the m_ComposerAnnotation chain with the Combine-then-CompareExchange
        /// loop.
        /// </summary>
        internal void RestartPrototype(EventHandler config)
        {
            EventHandler supplement = m_ComposerAnnotation;
            EventHandler record;
            EventHandler sourceDelegate;

            do
            {
                record = supplement;
                sourceDelegate = (EventHandler)PublishSupportedProxy(record, config);
                supplement = Interlocked.CompareExchange
                    (ref m_ComposerAnnotation, sourceDelegate, record);
            } while (supplement != record);
        }


        /// <summary>
        /// Removes a handler from m_ComposerAnnotation with Delegate.Remove and the same loop.
        /// </summary>
        internal void AddPrototype(EventHandler reference)
        {
            EventHandler spares = m_ComposerAnnotation;
            EventHandler record;
            EventHandler assign;

            do
            {
                record = spares;
                assign = (EventHandler)AddSupportedProxy(record, reference);
                spares = Interlocked.CompareExchange
                    (ref m_ComposerAnnotation, assign, record);
            } while (spares != record);
        }


        /// <summary>
        /// Raises m_ComposerAnnotation from a single read of the field. It does nothing when the
        /// chain is null.
        /// </summary>
        internal void InsertError()
        {
            EventHandler value = m_ComposerAnnotation;
            if (value == null) return;
            InsertSupportedProxy(value, this, EventArgs.Empty);
        }


        /// <summary>
        /// Adds a handler to the m_WrapperAnnotation chain. Unlike the internal subscribe methods
        /// above, this one is public.
        /// </summary>
        public void NewPrototype(EventHandler reference)
        {
            EventHandler andifrule = m_WrapperAnnotation;
            EventHandler signature;
            EventHandler assign;

            do
            {
                signature = andifrule;
                assign = (EventHandler)PublishSupportedProxy(signature, reference);
                andifrule = Interlocked.CompareExchange
                    (ref m_WrapperAnnotation, assign, signature);
            } while (andifrule != signature);
        }


        /// <summary>
        /// Removes a handler from m_WrapperAnnotation. If the handler was added twice, only the
        /// last occurrence is removed, and one copy keeps running.
        /// </summary>
        public void MovePrototype(EventHandler last)
        {
            EventHandler initial = m_WrapperAnnotation;
            EventHandler algorithm;
            EventHandler sourceDelegate;

            do
            {
                algorithm = initial;
                sourceDelegate = (EventHandler)AddSupportedProxy(algorithm, last);
                initial = Interlocked.CompareExchange(ref m_WrapperAnnotation, sourceDelegate, algorithm);
            } while (initial != algorithm);
        }


        /// <summary>
        /// Raises m_WrapperAnnotation with this hub as sender and EventArgs.Empty.
        /// </summary>
        public void TestError()
        {
            EventHandler evt = m_WrapperAnnotation;
            // No registered classes or methods
            if (evt == null) return;
            InsertSupportedProxy(evt, this, EventArgs.Empty);
            }


        /// <summary>
        /// Adds a handler to the _RequestAnnotation chain with the lock-free retry loop.
        /// </summary>
        public void DefinePrototype(EventHandler instance)
        {
            EventHandler valDel = _RequestAnnotation;
            EventHandler inspectObP;
            EventHandler sourceDelegate;

            do
            {
                inspectObP = valDel;
                sourceDelegate = (EventHandler)PublishSupportedProxy(inspectObP, instance);
                valDel = Interlocked.CompareExchange
                    (ref _RequestAnnotation, sourceDelegate, inspectObP);
                if (valDel == inspectObP) break;
            } while (true);
        }


        /// <summary>
        /// Removes a handler from _RequestAnnotation. When the last handler is removed, the field
        /// becomes null and ListError returns early.
        /// </summary>
        public void RegisterPrototype(EventHandler task)
        {
            EventHandler asset = _RequestAnnotation;
            EventHandler inspectObP;
            EventHandler sourceDelegate;

            do
            {
                inspectObP = asset;
                sourceDelegate = (EventHandler)AddSupportedProxy(inspectObP, task);
                asset = Interlocked.CompareExchange
                    (ref _RequestAnnotation, sourceDelegate, inspectObP);
                if (asset == inspectObP) break;
            } while (true);
        }


        /// <summary>
        /// Unlike most raise methods here, this one passes the caller's asset argument to
        /// subscribers as sender instead of this hub. The argument can be any object, null
        /// included.
        /// </summary>
        public void ListError(object asset)
        {
            EventHandler handler = _RequestAnnotation;
    		// No registered classes or methods
            if (handler == null) return;
            InsertSupportedProxy(handler, asset, EventArgs.Empty);
        }


        /// <summary>
        /// Subscribers here receive a FamilyMembersEventArgs that DeleteError fills with the given person in
        /// its Spouse slot.
        /// </summary>
        public void ExcludePrototype(EventHandler<FamilyMembersEventArgs> param)
        {
            // The handler is combined directly with Delegate.Combine, keeping the
            // FamilyMembersEventArgs handler type. The retry loop matches OrderPrototype's.
            EventHandler<FamilyMembersEventArgs> internalParam = _CandidateAnnotation;
            EventHandler<FamilyMembersEventArgs> assumedParam;
            EventHandler<FamilyMembersEventArgs> sourceDelegate;

            do
            {
                assumedParam = internalParam;
                sourceDelegate = (EventHandler<FamilyMembersEventArgs>)Delegate.Combine(assumedParam, param);
                internalParam = Interlocked.CompareExchange(ref _CandidateAnnotation, sourceDelegate, assumedParam);
            } while (internalParam != assumedParam);
        }


        /// <summary>
        /// Removes a handler from _CandidateAnnotation. Removing one that is not subscribed leaves
        /// the chain unchanged.
        /// </summary>
        public void SearchPrototype(EventHandler<FamilyMembersEventArgs> spec)
        {
            EventHandler<FamilyMembersEventArgs> internalParam = _CandidateAnnotation;
            EventHandler<FamilyMembersEventArgs> assumedParam;
            EventHandler<FamilyMembersEventArgs> sourceDelegate;

            do
            {
                assumedParam = internalParam;
                sourceDelegate = (EventHandler<FamilyMembersEventArgs>)Delegate.Remove(assumedParam, spec);
                internalParam = Interlocked.CompareExchange(ref _CandidateAnnotation, sourceDelegate, assumedParam);
            } while (internalParam != assumedParam);
        }


        /// <summary>
        /// Raises _CandidateAnnotation with the caller's init as sender and a new
        /// FamilyMembersEventArgs.
        /// </summary>
        public void DeleteError(object init, Person counter)
        {
            EventHandler<FamilyMembersEventArgs> handler = _CandidateAnnotation;
            // No registered classes or methods
            if (handler == null) return;
            object args = init;
            var argSession = new FamilyMembersEventArgs();
            // Only Spouse is assigned. Person and Child keep the values a new
            // FamilyMembersEventArgs starts with.
            OrderSupportedProxy(argSession, counter);
            handler(args, argSession);
        }


        /// <summary>
        /// Adds a handler to the methodAnnotation chain, the one FindError raises.
        /// </summary>
        public void ManagePrototype(EventHandler<FamilyMembersEventArgs> spec)
        {
            EventHandler<FamilyMembersEventArgs> internalMethod = methodAnnotation;
            EventHandler<FamilyMembersEventArgs> param_fig;
            EventHandler<FamilyMembersEventArgs> sourceDelegate;

            do
            {
                param_fig = internalMethod;
                sourceDelegate = (EventHandler<FamilyMembersEventArgs>)Delegate.Combine
                    (param_fig, spec);
                internalMethod = Interlocked.CompareExchange
                    (ref methodAnnotation, sourceDelegate, param_fig);
            } while (internalMethod != param_fig);
        }


        /// <summary>
        /// Removes a handler from methodAnnotation with Delegate.Remove in the retry loop.
        /// </summary>
        public void GetPrototype(EventHandler<FamilyMembersEventArgs> init)
        {
            EventHandler<FamilyMembersEventArgs> staff = methodAnnotation;
            EventHandler<FamilyMembersEventArgs> msgs;
            EventHandler<FamilyMembersEventArgs> sourceDelegate;

            do
            {
                msgs = staff;
                sourceDelegate = (EventHandler<FamilyMembersEventArgs>)Delegate.Remove(msgs, init);
                staff = Interlocked.CompareExchange(ref methodAnnotation, sourceDelegate, msgs);
            } while (staff != msgs);
        }


        /// <summary>
        /// Same shape as DeleteError, but the person is placed in the args' Person property and the
        /// methodAnnotation chain is raised. The sender is the caller's last argument.
        /// </summary>
        public void FindError(object last, Person counter)
        {
            EventHandler<FamilyMembersEventArgs> hehandler = methodAnnotation;
            // No registered classes or methods
            if (hehandler == null) return;
            object horderActor = last;
            var hredirectThread = new FamilyMembersEventArgs();
            CancelSupportedProxy(hredirectThread, counter);
            hehandler(horderActor, hredirectThread);
        }


        /// <summary>
        /// Adds a handler to the m_UtilsAnnotation chain, the one CompareError raises.
        /// </summary>
        public void VerifyPrototype(EventHandler<FamilyMembersEventArgs> ident)
        {
            EventHandler<FamilyMembersEventArgs> internalParam = m_UtilsAnnotation;
            EventHandler<FamilyMembersEventArgs> assumedParam;
            EventHandler<FamilyMembersEventArgs> sourceDelegate;

            do
            {
                assumedParam = internalParam;
                sourceDelegate = (EventHandler<FamilyMembersEventArgs>)Delegate.Combine
                    (assumedParam, ident);
                internalParam = Interlocked.CompareExchange(ref m_UtilsAnnotation, sourceDelegate, assumedParam);
            } while (internalParam != assumedParam);
        }


        /// <summary>
        /// Removes a handler from m_UtilsAnnotation.
        /// </summary>
        public void FlushPrototype(EventHandler<FamilyMembersEventArgs> value)
        {
            EventHandler<FamilyMembersEventArgs> internalParam = m_UtilsAnnotation;
            EventHandler<FamilyMembersEventArgs> assumedParam;
            EventHandler<FamilyMembersEventArgs> sourceDelegate;

            do
            {
                assumedParam = internalParam;
                sourceDelegate = (EventHandler<FamilyMembersEventArgs>)Delegate.Remove(assumedParam, value);
                internalParam = Interlocked.CompareExchange(ref m_UtilsAnnotation, sourceDelegate, assumedParam);
            } while (internalParam != assumedParam);
        }


        /// <summary>
        /// Raises m_UtilsAnnotation with one args object holding two people: ord is set as Child
        /// first and state as Spouse second. The sender is the caller's param.
        /// </summary>
        public void CompareError(object param, Person ord, Person state)
        {
            EventHandler<FamilyMembersEventArgs> handler = m_UtilsAnnotation;
            // No registered classes or methods
            if (handler == null) return;
            object args = param;
            var argstate = new FamilyMembersEventArgs();
            CloneSupportedProxy(argstate, ord);
            OrderSupportedProxy(argstate, state);
            handler(args, argstate);
        }


        /// <summary>
        /// Adds v to the _QueueAnnotation chain through Delegate.Combine inside the
        /// break-on-success retry loop. CancelPrototype below is the matching removal.
        /// </summary>
        internal void RemovePrototype(EventHandler v)
        {
            EventHandler channel = _QueueAnnotation;
            EventHandler archive;
            EventHandler sourceDelegate;

            do
            {
                archive = channel;
                sourceDelegate = (EventHandler)PublishSupportedProxy(archive, v);
                channel = Interlocked.CompareExchange
                    (ref _QueueAnnotation, sourceDelegate, archive);
                if (channel == archive) break;
            } while (true);
        }


        /// <summary>
        /// Removes asset from the _QueueAnnotation chain through Delegate.Remove.
        /// </summary>
        internal void CancelPrototype(EventHandler asset)
        {
            EventHandler channel = _QueueAnnotation;
            EventHandler archive;
            EventHandler sourceDelegate;

            do
            {
                archive = channel;
                sourceDelegate = (EventHandler)AddSupportedProxy(archive, asset);
                channel = Interlocked.CompareExchange
                    (ref _QueueAnnotation, sourceDelegate, archive);
                if (channel == archive) break;
            } while (true);
        }


        /// <summary>
        /// Raises _QueueAnnotation with this hub as sender.
        /// </summary>
        internal void LogoutError()
        {
            EventHandler handler = _QueueAnnotation;
    		// No registered classes or methods
            if (handler == null) return;
            InsertSupportedProxy(handler, this, EventArgs.Empty);
        }


        /// <summary>
        /// Adds a handler to the stateAnnotation chain.
        /// </summary>
        public void CollectPrototype(EventHandler setup)
        {
            EventHandler initial = stateAnnotation;
            EventHandler inspectChekcer;
            EventHandler sourceDelegate;

            do
            {
                inspectChekcer = initial;
                sourceDelegate = (EventHandler)PublishSupportedProxy(inspectChekcer, setup);
                initial = Interlocked.CompareExchange
                    (ref stateAnnotation, sourceDelegate, inspectChekcer);
                if (initial == inspectChekcer) break;
            } while (true);
        }


        /// <summary>
        /// Removes a handler from the stateAnnotation chain.
        /// </summary>
        public void ReadPrototype(EventHandler key)
        {
            EventHandler version = stateAnnotation;
            EventHandler inspectChekcer;
            EventHandler sourceDelegate;

            do
            {
                inspectChekcer = version;
                sourceDelegate = (EventHandler)AddSupportedProxy(inspectChekcer, key);
                version = Interlocked.CompareExchange
                    (ref stateAnnotation, sourceDelegate, inspectChekcer);
                if (version == inspectChekcer) break;
            } while (true);
        }


        /// <summary>
        /// Raises stateAnnotation from a single read of the field.
        /// </summary>
        public void CreateError()
        {
            EventHandler handler = stateAnnotation;
    		// No registered classes or methods
            if (handler == null) return;
            InsertSupportedProxy(handler, this, EventArgs.Empty);
        }


        /// <summary>
        /// Adds a handler to the paramsAnnotation chain with the do/while retry form.
        /// </summary>
        public void InterruptPrototype(EventHandler key)
        {
            EventHandler archive = paramsAnnotation;
            EventHandler bundle;
            EventHandler sourceDelegate;

            do
            {
                bundle = archive;
                sourceDelegate = (EventHandler)PublishSupportedProxy(bundle, key);
                archive = Interlocked.CompareExchange
                    (ref paramsAnnotation, sourceDelegate, bundle);
            } while (archive != bundle);
        }


        /// <summary>
        /// Removes a handler from paramsAnnotation.
        /// </summary>
        public void CheckPrototype(EventHandler instance)
        {
            EventHandler vesion = paramsAnnotation;
            EventHandler purge;
            EventHandler sourceDelegate;

            do
            {
                purge = vesion;
                sourceDelegate = (EventHandler)AddSupportedProxy(purge, instance);
                vesion = Interlocked.CompareExchange
                    (ref paramsAnnotation, sourceDelegate, purge);
            } while (vesion != purge);
        }


        /// <summary>
        /// Raises paramsAnnotation with this hub as sender and empty args.
        /// </summary>
        public void DestroyError()
        {
            EventHandler handler = paramsAnnotation;
    		// No registered classes or methods
            if (handler == null) return;
            InsertSupportedProxy(handler, this, EventArgs.Empty);
        }


        /// <summary>
        /// Adds a handler to the _ConfigurationAnnotation chain, the one ViewError raises.
        /// </summary>
        public void UpdatePrototype(EventHandler setup)
        {
            EventHandler valDel = _ConfigurationAnnotation;
            EventHandler options;
            EventHandler sourceDelegate;

            do
            {
                options = valDel;
                sourceDelegate = (EventHandler)PublishSupportedProxy(options, setup);
                valDel = Interlocked.CompareExchange
                    (ref _ConfigurationAnnotation, sourceDelegate, options);
                if (valDel == options) break;
            } while (true);
        }


        /// <summary>
        /// Removes a handler from _ConfigurationAnnotation.
        /// </summary>
        public void CallPrototype(EventHandler info)
        {
            EventHandler internalConfig = _ConfigurationAnnotation;
            EventHandler assumedConfig;
            EventHandler sourceDelegate;

            do
            {
                assumedConfig = internalConfig;
                sourceDelegate = (EventHandler)AddSupportedProxy(assumedConfig, info);
                internalConfig = Interlocked.CompareExchange(ref _ConfigurationAnnotation, sourceDelegate, assumedConfig);
            } while (internalConfig != assumedConfig);
        }


        /// <summary>
        /// Raises _ConfigurationAnnotation. CheckError calls this for the setting name looked up
        /// with id 32814.
        /// </summary>
        public void ViewError()
        {
            EventHandler handler = _ConfigurationAnnotation;
            // No registered classes or methods
            if (handler == null) return;
            InsertSupportedProxy(handler, this, EventArgs.Empty);
        }


        /// <summary>
        /// Adds a handler to the _VisitorAnnotation chain, the one AssetError raises.
        /// </summary>
        public void InsertPrototype(EventHandler param)
        {
            EventHandler guard = _VisitorAnnotation;
            EventHandler dead;
            EventHandler sourceDelegate;

            do
            {
                dead = guard;
                sourceDelegate = (EventHandler)PublishSupportedProxy(dead, param);
                guard = Interlocked.CompareExchange(ref _VisitorAnnotation, sourceDelegate, dead);
            } while (guard != dead);
        }


        /// <summary>
        /// Removes a handler from _VisitorAnnotation.
        /// </summary>
        public void TestPrototype(EventHandler i)
        {
            EventHandler initial = _VisitorAnnotation;
            EventHandler populate;
            EventHandler sourceDelegate;

            do
            {
                populate = initial;
                sourceDelegate = (EventHandler)AddSupportedProxy(populate, i);
                initial = Interlocked.CompareExchange
                    (ref _VisitorAnnotation, sourceDelegate, populate);
            } while (initial != populate);
        }


        /// <summary>
        /// Raises _VisitorAnnotation. CheckError reaches it from two groups: ids 31364 and 31402
        /// together with StopError, and ids 32986 and 33032 alone.
        /// </summary>
        public void AssetError()
        {
            EventHandler handler = _VisitorAnnotation;
            // No registered classes or methods
            if (handler == null) return;
            InsertSupportedProxy(handler, this, EventArgs.Empty);
        }


        /// <summary>
        /// Adds a handler to the m_PropertyAnnotation chain, the one SelectError raises.
        /// </summary>
        public void DeletePrototype(EventHandler ident)
        {
            EventHandler owner = m_PropertyAnnotation;
            EventHandler provider;
            EventHandler sourceDelegate;

            do
            {
                provider = owner;
                sourceDelegate = (EventHandler)PublishSupportedProxy(provider, ident);
                owner = Interlocked.CompareExchange(ref m_PropertyAnnotation, sourceDelegate, provider);
            } while (owner != provider);
        }


        /// <summary>
        /// Removes a handler from m_PropertyAnnotation.
        /// </summary>
        public void FindPrototype(EventHandler spec)
        {
            EventHandler inspect = m_PropertyAnnotation;
            EventHandler msgs;
            EventHandler sourceDelegate;

            do
            {
                msgs = inspect;
                sourceDelegate = (EventHandler)AddSupportedProxy(msgs, spec);
                inspect = Interlocked.CompareExchange
                    (ref m_PropertyAnnotation, sourceDelegate, msgs);
                if (inspect == msgs) break;
            } while (true);
        }


        /// <summary>
        /// Raises m_PropertyAnnotation. CheckError calls this for its last group of seven ids.
        /// </summary>
        public void SelectError()
        {
            EventHandler evt = m_PropertyAnnotation;
            // No registered classes or methods
            if (evt == null) return;
            InsertSupportedProxy(evt, this, EventArgs.Empty);
        }


        /// <summary>
        /// Adds a handler to messageAnnotation, the chain StopError raises after its parallel
        /// reset.
        /// </summary>
        public void LogoutPrototype(EventHandler task)
        {
            EventHandler initial = messageAnnotation;
            EventHandler inspectChekcer;
            EventHandler sourceDelegate;

            do
            {
                inspectChekcer = initial;
                sourceDelegate = (EventHandler)PublishSupportedProxy(inspectChekcer, task);
                initial = Interlocked.CompareExchange
                    (ref messageAnnotation, sourceDelegate, inspectChekcer);
                if (initial == inspectChekcer) break;
            } while (true);
        }


        /// <summary>
        /// Removes a handler from messageAnnotation.
        /// </summary>
        public void CreatePrototype(EventHandler asset)
        {
            EventHandler version = messageAnnotation;
            EventHandler inspectChekcer;
            EventHandler sourceDelegate;

            do
            {
                inspectChekcer = version;
                sourceDelegate = (EventHandler)AddSupportedProxy(inspectChekcer, asset);
                version = Interlocked.CompareExchange
                    (ref messageAnnotation, sourceDelegate, inspectChekcer);
                if (version == inspectChekcer) break;
            } while (true);
        }


        /// <summary>
        /// Resets every person in the tree first and raises messageAnnotation only afterwards.
        /// Parallel.ForEach returns only when all chunks are done, so subscribers never run while
        /// resets are still in progress. If a chunk throws, Parallel.ForEach rethrows inside an
        /// AggregateException and the chain is not raised. The reset runs even when nobody is
        /// subscribed, because the null check comes after it.
        /// </summary>
        public void StopError()
        {
            // The people are split into chunks, with the chunk count taken from ParallelLoopOptions.
            // ToList materialises the chunks before the parallel run starts.
            Parallel.ForEach
                (EnumerableExtensions.SplitRoundRobin<Person>(((FamilyTreeData)CheckSupportedTests()).People, EnableSupportedProxy()).ToList(),
                 (ParallelOptions)RestartSupportedProxy(),
                 DefinitionProcessException._WriterStrategy ?? (DefinitionProcessException._WriterStrategy =
                     DefinitionProcessException.m_AccountStrategy.PatchCallback));

            // The chain is read only after the reset has finished, so a handler subscribed while
            // the reset was running is included in this raise.
            EventHandler handler = messageAnnotation;
            // No registered classes or methods
            if (handler == null) return;
            InsertSupportedProxy(handler, this, EventArgs.Empty);
        }


        /// <summary>
        /// Adds a handler to the m_ConsumerAnnotation chain.
        /// </summary>
        public void ViewPrototype(EventHandler info)
        {
            EventHandler channel = m_ConsumerAnnotation;
            EventHandler archive;
            EventHandler sourceDelegate;

            do
            {
                archive = channel;
                sourceDelegate = (EventHandler)PublishSupportedProxy(archive, info);
                channel = Interlocked.CompareExchange
                    (ref m_ConsumerAnnotation, sourceDelegate, archive);
                if (channel == archive) break;
            } while (true);
        }


        /// <summary>
        /// Removes a handler from m_ConsumerAnnotation with Delegate.Remove in the retry loop.
        /// </summary>
        public void AssetPrototype(EventHandler param)
        {
            EventHandler supplement = m_ConsumerAnnotation;
            EventHandler record;
            EventHandler assign;

            do
            {
                record = supplement;
                assign = (EventHandler)AddSupportedProxy(record, param);
                supplement = Interlocked.CompareExchange
                    (ref m_ConsumerAnnotation, assign, record);
            } while (supplement != record);
        }


        /// <summary>
        /// Raises m_ConsumerAnnotation. It does nothing when the chain is null.
        /// </summary>
        public void ResetError()
        {
            EventHandler value = m_ConsumerAnnotation;
            if (value == null) return;
            InsertSupportedProxy(value, this, EventArgs.Empty);
        }


        /// <summary>
        /// Adds a handler to the classAnnotation chain.
        /// </summary>
        public void StopPrototype(EventHandler instance)
        {
            EventHandler internalClass = classAnnotation;
            EventHandler param_fig;
            EventHandler sourceDelegate;

            do
            {
                param_fig = internalClass;
                sourceDelegate = (EventHandler)PublishSupportedProxy(param_fig, instance);
                internalClass = Interlocked.CompareExchange(ref classAnnotation, sourceDelegate, param_fig);
            } while (internalClass != param_fig);
        }


        /// <summary>
        /// Removes a handler from classAnnotation.
        /// </summary>
        public void ResetPrototype(EventHandler ident)
        {
            EventHandler operation = classAnnotation;
            EventHandler phase;
            EventHandler sourceDelegate;

            do
            {
                phase = operation;
                sourceDelegate = (EventHandler)AddSupportedProxy(phase, ident);
                operation = Interlocked.CompareExchange(ref classAnnotation, sourceDelegate, phase);
            } while (operation != phase);
        }


        /// <summary>
        /// Raises classAnnotation with this hub as sender.
        /// </summary>
        public void LoginError()
        {
            EventHandler evt = classAnnotation;
            // No registered classes or methods
            if (evt == null) return;
            InsertSupportedProxy(evt, this, EventArgs.Empty);
        }


        /// <summary>
        /// Adds a handler to the zoom chain, combining directly with Delegate.Combine to keep the
        /// ZoomFactorEventArgs handler type.
        /// </summary>
        public void PatchPrototype(EventHandler<ZoomFactorEventArgs> value)
        {
            EventHandler<ZoomFactorEventArgs> addConfig = m_ResolverAnnotation;
            EventHandler<ZoomFactorEventArgs> supConfig;
            EventHandler<ZoomFactorEventArgs> sourceDelegate;

            do
            {
                supConfig = addConfig;
                sourceDelegate = (EventHandler<ZoomFactorEventArgs>)Delegate.Combine
                    (supConfig, value);
                addConfig = Interlocked.CompareExchange
                    (ref m_ResolverAnnotation, sourceDelegate, supConfig);
            } while (addConfig != supConfig);
        }


        /// <summary>
        /// Removes a handler from the zoom chain with the same lock-free loop.
        /// </summary>
        public void VisitPrototype(EventHandler<ZoomFactorEventArgs> config)
        {
            EventHandler<ZoomFactorEventArgs> addConfig = m_ResolverAnnotation;
            EventHandler<ZoomFactorEventArgs> supConfig;
            EventHandler<ZoomFactorEventArgs> sourceDelegate;

            do
            {
                supConfig = addConfig;
                sourceDelegate = (EventHandler<ZoomFactorEventArgs>)Delegate.Remove
                    (supConfig, config);
                addConfig = Interlocked.CompareExchange
                    (ref m_ResolverAnnotation, sourceDelegate, supConfig);
            } while (addConfig != supConfig);
        }


        /// <summary>
        /// Passes the caller's ZoomFactorEventArgs through unchanged instead of building a new one.
        /// The null-conditional invoke reads the field once, which has the same effect as the
        /// copy-then-check in the other raise methods. Every subscriber receives the same args
        /// instance, so if it is mutable, a change made by one handler is seen by the handlers
        /// after it.
        /// </summary>
        public void PatchError(ZoomFactorEventArgs first)
        {
            m_ResolverAnnotation?.Invoke(this, first);
        }


        /// <summary>
        /// Adds a handler to the m_DescriptorAnnotation chain.
        /// </summary>
        public void ChangePrototype(EventHandler instance)
        {
            EventHandler initial = m_DescriptorAnnotation;
            EventHandler inspectChekcer;
            EventHandler sourceDelegate;

            do
            {
                inspectChekcer = initial;
                sourceDelegate = (EventHandler)PublishSupportedProxy(inspectChekcer, instance);
                initial = Interlocked.CompareExchange
                    (ref m_DescriptorAnnotation, sourceDelegate, inspectChekcer);
                if (initial == inspectChekcer) break;
            } while (true);
        }


        /// <summary>
        /// Removes a handler from m_DescriptorAnnotation.
        /// </summary>
        public void StartPrototype(EventHandler init)
        {
            EventHandler version = m_DescriptorAnnotation;
            EventHandler inspectChekcer;
            EventHandler sourceDelegate;

            do
            {
                inspectChekcer = version;
                sourceDelegate = (EventHandler)AddSupportedProxy(inspectChekcer, init);
                version = Interlocked.CompareExchange
                    (ref m_DescriptorAnnotation, sourceDelegate, inspectChekcer);
                if (version == inspectChekcer) break;
            } while (true);
        }


        /// <summary>
        /// Raises m_DescriptorAnnotation from a single read of the field.
        /// </summary>
        public void VisitError()
        {
            EventHandler handler = m_DescriptorAnnotation;
    		// No registered classes or methods
            if (handler == null) return;
            InsertSupportedProxy(handler, this, EventArgs.Empty);
        }


        /// <summary>
        /// Adds a handler to the roleAnnotation chain.
        /// </summary>
        public void ConcatPrototype(EventHandler first)
        {
            EventHandler initRoute = roleAnnotation;
            EventHandler orderError;
            EventHandler sourceDelegate;

            do
            {
                orderError = initRoute;
                sourceDelegate = (EventHandler)PublishSupportedProxy(orderError, first);
                initRoute = Interlocked.CompareExchange
                    (ref roleAnnotation, sourceDelegate, orderError);
                if (initRoute == orderError) break;
            } while (true);
        }


        /// <summary>
        /// Removes a handler from roleAnnotation with Delegate.Remove.
        /// </summary>
        public void InvokePrototype(EventHandler value)
        {
            EventHandler initRoute = roleAnnotation;
            EventHandler orderError;
            EventHandler sourceDelegate;

            do
            {
                orderError = initRoute;
                sourceDelegate = (EventHandler)AddSupportedProxy(orderError, value);
                initRoute = Interlocked.CompareExchange
                    (ref roleAnnotation, sourceDelegate, orderError);
                if (initRoute == orderError) break;
            } while (true);
        }


        /// <summary>
        /// Raises roleAnnotation with this hub as sender and empty args.
        /// </summary>
        public void ValidateError()
        {
            EventHandler handler = roleAnnotation;
            // No registered classes or methods
            if (handler == null) return;
            InsertSupportedProxy(handler, this, EventArgs.Empty);
        }


        /// <summary>
        /// Adds a handler to _TestsAnnotation by calling Delegate.Combine directly, which has the
        /// same effect as going through PublishSupportedProxy.
        /// </summary>
        public void EnablePrototype(EventHandler item)
        {
            EventHandler internalParam = _TestsAnnotation;
            EventHandler assumedParam;
            EventHandler sourceDelegate;

            do
            {
                assumedParam = internalParam;
                sourceDelegate = (EventHandler)Delegate.Combine(assumedParam, item);
                internalParam = Interlocked.CompareExchange(ref _TestsAnnotation, sourceDelegate, assumedParam);
            } while (internalParam != assumedParam);
        }


        /// <summary>
        /// Removes a handler from _TestsAnnotation.
        /// </summary>
        public void RatePrototype(EventHandler ident)
        {
            EventHandler initRoute = _TestsAnnotation;
            EventHandler orderError;
            EventHandler sourceDelegate;

            do
            {
                orderError = initRoute;
                sourceDelegate = (EventHandler)AddSupportedProxy(orderError, ident);
                initRoute = Interlocked.CompareExchange
                    (ref _TestsAnnotation, sourceDelegate, orderError);
                if (initRoute == orderError) break;
            } while (true);
        }


        /// <summary>
        /// Raises _TestsAnnotation. CheckError's 14-id group calls this right after StartError.
        /// </summary>
        public void ChangeError()
        {
            EventHandler handler = _TestsAnnotation;
            // No registered classes or methods
            if (handler == null) return;
            InsertSupportedProxy(handler, this, EventArgs.Empty);
        }


        /// <summary>
        /// Adds a handler to the _ExceptionAnnotation chain.
        /// </summary>
        public void ForgotPrototype(EventHandler value)
        {
            EventHandler domainObjectsShadow = _ExceptionAnnotation;
            EventHandler objectsControl;
            EventHandler sourceDelegate;

            do
            {
                objectsControl = domainObjectsShadow;
                sourceDelegate = (EventHandler)PublishSupportedProxy(objectsControl, value);
                domainObjectsShadow = Interlocked.CompareExchange
                    (ref _ExceptionAnnotation, sourceDelegate, objectsControl);
            } while (domainObjectsShadow != objectsControl);
        }


        /// <summary>
        /// Removes a handler from _ExceptionAnnotation.
        /// </summary>
        public void ClonePrototype(EventHandler def)
        {
            EventHandler internalParam = _ExceptionAnnotation;
            EventHandler assumedParam;
            EventHandler sourceDelegate;

            do
            {
                assumedParam = internalParam;
                sourceDelegate = (EventHandler)AddSupportedProxy(assumedParam, def);
                internalParam = Interlocked.CompareExchange
                    (ref _ExceptionAnnotation, sourceDelegate, assumedParam);
            } while (internalParam != assumedParam);
        }


        /// <summary>
        /// Raises _ExceptionAnnotation. For CheckError's 14-id group this is the first of the two
        /// raises.
        /// </summary>
        public void StartError()
        {
            EventHandler handler = _ExceptionAnnotation;
            // No registered classes or methods
            if (handler == null) return;
            InsertSupportedProxy(handler, this, EventArgs.Empty);
        }


        /// <summary>
        /// Adds a handler to the m_TaskAnnotation chain.
        /// </summary>
        public void CountPrototype(EventHandler item)
        {
            EventHandler addTask = m_TaskAnnotation;
            EventHandler supTask;
            EventHandler sourceDelegate;

            do
            {
                supTask = addTask;
                sourceDelegate = (EventHandler)PublishSupportedProxy(supTask, item);
                addTask = Interlocked.CompareExchange
                    (ref m_TaskAnnotation, sourceDelegate, supTask);
            } while (addTask != supTask);
        }


        /// <summary>
        /// Removes a handler from m_TaskAnnotation.
        /// </summary>
        public void ComputePrototype(EventHandler instance)
        {
            EventHandler valDel = m_TaskAnnotation;
            EventHandler publishValDel;
            EventHandler sourceDelegate;

            do
            {
                publishValDel = valDel;
                sourceDelegate = (EventHandler)AddSupportedProxy(publishValDel, instance);
                valDel = Interlocked.CompareExchange
                    (ref m_TaskAnnotation, sourceDelegate, publishValDel);
                if (valDel == publishValDel) break;
            } while (true);
        }


        /// <summary>
        /// Raises m_TaskAnnotation. CheckError calls this for its six-id group.
        /// </summary>
        public void QueryError()
        {
            EventHandler handler = m_TaskAnnotation;
            // No registered classes or methods
            if (handler == null) return;
            InsertSupportedProxy(handler, this, EventArgs.Empty);
        }


        /// <summary>
        /// Adds a handler to the _RepositoryAnnotation chain.
        /// </summary>
        public void OrderPredicate(EventHandler setup)
        {
            EventHandler valDel = _RepositoryAnnotation;
            EventHandler inspectObP;
            EventHandler sourceDelegate;

            do
            {
                inspectObP = valDel;
                sourceDelegate = (EventHandler)PublishSupportedProxy(inspectObP, setup);
                valDel = Interlocked.CompareExchange
                    (ref _RepositoryAnnotation, sourceDelegate, inspectObP);
                if (valDel == inspectObP) break;
            } while (true);
        }


        /// <summary>
        /// Removes a handler from _RepositoryAnnotation.
        /// </summary>
        public void SetupPredicate(EventHandler first)
        {
            EventHandler addTask = _RepositoryAnnotation;
            EventHandler supTask;
            EventHandler sourceDelegate;

            do
            {
                supTask = addTask;
                sourceDelegate = (EventHandler)AddSupportedProxy(supTask, first);
                addTask = Interlocked.CompareExchange
                    (ref _RepositoryAnnotation, sourceDelegate, supTask);
            } while (addTask != supTask);
        }


        /// <summary>
        /// Raises _RepositoryAnnotation. CheckError calls this for ids 31288, 31310 and 31340.
        /// </summary>
        public void ConcatError()
        {
            EventHandler handler = _RepositoryAnnotation;
    		// No registered classes or methods
            if (handler == null) return;
            InsertSupportedProxy(handler, this, EventArgs.Empty);
        }


        /// <summary>
        /// Adds a handler to the _ObjectAnnotation chain.
        /// </summary>
        public void InitPredicate(EventHandler asset)
        {
            EventHandler modelInstance = _ObjectAnnotation;
            EventHandler inspectedInstance;
            EventHandler sourceDelegate;

            do
            {
                inspectedInstance = modelInstance;
                sourceDelegate = (EventHandler)PublishSupportedProxy(inspectedInstance, asset);
                modelInstance = Interlocked.CompareExchange
                    (ref _ObjectAnnotation, sourceDelegate, inspectedInstance);
                if (modelInstance == inspectedInstance) break;
            } while (true);
        }


        /// <summary>
        /// Removes a handler from _ObjectAnnotation.
        /// </summary>
        public void AwakePredicate(EventHandler ident)
        {
            EventHandler subactin = _ObjectAnnotation;
            EventHandler msgpub;
            EventHandler sourceDelegate;

            do
            {
                msgpub = subactin;
                sourceDelegate = (EventHandler)AddSupportedProxy(msgpub, ident);
                subactin = Interlocked.CompareExchange
                    (ref _ObjectAnnotation, sourceDelegate, msgpub);
            } while (subactin != msgpub);
        }


        /// <summary>
        /// Raises _ObjectAnnotation, the chain that CheckError's largest group of 28 ids leads to.
        /// </summary>
        public void InvokeError()
        {
            EventHandler obser = _ObjectAnnotation;
   			// No registered classes or methods
            if (obser == null) return;
    		InsertSupportedProxy(obser, this, EventArgs.Empty);
        }


        /// <summary>
        /// Adds a handler to the _ProcAnnotation chain.
        /// </summary>
        public void ReflectPredicate(EventHandler spec)
        {
            EventHandler modelInstance = _ProcAnnotation;
            EventHandler inspectedInstance;
            EventHandler sourceDelegate;

            do
            {
                inspectedInstance = modelInstance;
                sourceDelegate = (EventHandler)PublishSupportedProxy(inspectedInstance, spec);
                modelInstance = Interlocked.CompareExchange
                    (ref _ProcAnnotation, sourceDelegate, inspectedInstance);
                if (modelInstance == inspectedInstance) break;
            } while (true);
        }


        /// <summary>
        /// Removes a handler from _ProcAnnotation with Delegate.Remove in the break-on-success
        /// loop.
        /// </summary>
        public void PostPredicate(EventHandler asset)
        {
            EventHandler valDel = _ProcAnnotation;
            EventHandler inspectObP;
            EventHandler sourceDelegate;

             do
             {
                inspectObP = valDel;
                sourceDelegate = (EventHandler)AddSupportedProxy(inspectObP, asset);
                valDel = Interlocked.CompareExchange
                    (ref _ProcAnnotation, sourceDelegate, inspectObP);
                if (valDel == inspectObP) break;
             } while (true);
         }


        /// <summary>
        /// Raises _ProcAnnotation with this hub as sender.
        /// </summary>
        public void WriteError()
        {
            EventHandler handler = _ProcAnnotation;
            // No registered classes or methods
            if (handler == null) return;
            InsertSupportedProxy(handler, this, EventArgs.Empty);
        }


        /// <summary>
        /// Adds a handler to the _FieldOrder chain.
        /// </summary>
        public void CalcPredicate(EventHandler value)
        {
            EventHandler order = _FieldOrder;
            EventHandler provider;
            EventHandler sourceDelegate;

            do
            {
                provider = order;
                sourceDelegate = (EventHandler)PublishSupportedProxy(provider, value);
                order = Interlocked.CompareExchange(ref _FieldOrder, sourceDelegate, provider);
            } while (order != provider);
        }


        /// <summary>
        /// Removes a handler from _FieldOrder.
        /// </summary>
        public void ResolvePredicate(EventHandler first)
        {
            EventHandler inspect = _FieldOrder;
            EventHandler msgs;
            EventHandler sourceDelegate;

            do
            {
                msgs = inspect;
                sourceDelegate = (EventHandler)AddSupportedProxy(msgs, first);
                inspect = Interlocked.CompareExchange
                    (ref _FieldOrder, sourceDelegate, msgs);
                if (inspect == msgs) break;
            } while (true);
        }


        /// <summary>
        /// Passes the caller's info to subscribers as sender rather than this hub, as ListError
        /// does. Null is passed through unchanged.
        /// </summary>
        public void EnableError(object info)
        {
            EventHandler evt = _FieldOrder;
            // No registered classes or methods
            if (evt == null) return;
            InsertSupportedProxy(evt, info, EventArgs.Empty);
        }


        /// <summary>
        /// Adds a handler to the _SystemOrder chain.
        /// </summary>
        public void RestartPredicate(EventHandler res)
        {
            EventHandler addTask = _SystemOrder;
            EventHandler supTask;
            EventHandler sourceDelegate;

            do
            {
                supTask = addTask;
                sourceDelegate = (EventHandler)PublishSupportedProxy(supTask, res);
                addTask = Interlocked.CompareExchange
                    (ref _SystemOrder, sourceDelegate, supTask);
            } while (addTask != supTask);
        }


        /// <summary>
        /// Removes a handler from _SystemOrder.
        /// </summary>
        public void AddPredicate(EventHandler item)
        {
            EventHandler supTask = _SystemOrder;
            EventHandler publishSupTask;
            EventHandler sourceDelegate;

            do
            {
                publishSupTask = supTask;
                sourceDelegate = (EventHandler)AddSupportedProxy(publishSupTask, item);
                supTask = Interlocked.CompareExchange
                    (ref _SystemOrder, sourceDelegate, publishSupTask);
            } while (supTask != publishSupTask);
        }


        /// <summary>
        /// Raises _SystemOrder. CheckError calls this for its four-id group.
        /// </summary>
        public void RateError()
        {
            EventHandler handler = _SystemOrder;
    		// No registered classes or methods
            if (handler == null) return;
            InsertSupportedProxy(handler, this, EventArgs.Empty);
        }


        /// <summary>
        /// Adds a handler to the m_InitializerOrder chain, whose args type is
        /// ObserverOrderDispatcher.
        /// </summary>
        public void NewPredicate(EventHandler<ObserverOrderDispatcher> config)
        {
            EventHandler<ObserverOrderDispatcher> addSubscription = m_InitializerOrder;
            EventHandler<ObserverOrderDispatcher> supSubscription;
            EventHandler<ObserverOrderDispatcher> sourceDelegate;

            do
            {
                supSubscription = addSubscription;
                sourceDelegate = (EventHandler<ObserverOrderDispatcher>)Delegate.Combine
                    (supSubscription, config);
                addSubscription = Interlocked.CompareExchange
                    (ref m_InitializerOrder, sourceDelegate, supSubscription);
            } while (addSubscription != supSubscription);
        }


        /// <summary>
        /// Removes a handler from m_InitializerOrder.
        /// </summary>
        public void MovePredicate(EventHandler<ObserverOrderDispatcher> param)
        {
            EventHandler<ObserverOrderDispatcher> internalSubscription = m_InitializerOrder;
            EventHandler<ObserverOrderDispatcher> assumedSubscription;
            EventHandler<ObserverOrderDispatcher> sourceDelegate;

            do
            {
                assumedSubscription = internalSubscription;
                sourceDelegate = (EventHandler<ObserverOrderDispatcher>)Delegate.Remove
                    (assumedSubscription, param);
                internalSubscription = Interlocked.CompareExchange
                    (ref m_InitializerOrder, sourceDelegate, assumedSubscription);
            } while (internalSubscription != assumedSubscription);
        }


        /// <summary>
        /// Raises m_InitializerOrder with one args object carrying two sources: i goes into Source
        /// and cfg into DoubleClickSource. The sender is this hub.
        /// </summary>
        public void MapError(Source i, Source cfg)
        {
            EventHandler<ObserverOrderDispatcher> handler = m_InitializerOrder;
            // No registered classes or methods
            if (handler == null) return;
            AppEventHub args = this;
            var argsubobj = new ObserverOrderDispatcher();
            AwakeSupportedProxy(argsubobj, i);
            MoveSupportedProxy(argsubobj, cfg);
            handler(args, argsubobj);
        }


        /// <summary>
        /// Adds a handler to the repository-replacement chain.
        /// </summary>
        public void DefinePredicate(EventHandler<RepositoryReplacementEventArgs> asset)
        {
            EventHandler<RepositoryReplacementEventArgs> publisher = _PublisherOrder;
            EventHandler<RepositoryReplacementEventArgs> provider;
            EventHandler<RepositoryReplacementEventArgs> sourceDelegate;

            do
            {
                provider = publisher;
                sourceDelegate = (EventHandler<RepositoryReplacementEventArgs>)Delegate.Combine
                    (provider, asset);
                publisher = Interlocked.CompareExchange
                    (ref _PublisherOrder, sourceDelegate, provider);
            } while (publisher != provider);
        }


        /// <summary>
        /// Removes a handler from the repository-replacement chain.
        /// </summary>
        public void RegisterPredicate(EventHandler<RepositoryReplacementEventArgs> setup)
        {
            EventHandler<RepositoryReplacementEventArgs> subscriber = _PublisherOrder;
            EventHandler<RepositoryReplacementEventArgs> subject;
            EventHandler<RepositoryReplacementEventArgs> sourceDelegate;

            do
            {
                subject = subscriber;
                sourceDelegate = (EventHandler<RepositoryReplacementEventArgs>)Delegate.Remove
                    (subject, setup);
                subscriber = Interlocked.CompareExchange
                    (ref _PublisherOrder, sourceDelegate, subject);
            } while (subscriber != subject);
        }

        /// <summary>
        /// The two repositories are applied to the args in order, first through SetRepositoryToReplace and
        /// then through SetRepository.
        /// </summary>
        public void ForgotError(Repository key, Repository ord)
        {
            EventHandler<RepositoryReplacementEventArgs> handler = _PublisherOrder;
            // No registered classes or methods
            if (handler == null) return;
            AppEventHub args = this;
            var argProvider = new RepositoryReplacementEventArgs();
            ListSupportedProxy(argProvider, key);
            DestroySupportedProxy(argProvider, ord);
            // Both setters have run before any subscriber sees the args object.
            handler(args, argProvider);
        }


        /// <summary>
        /// Adds a handler to the codeOrder chain, the one CloneError raises.
        /// </summary>
        public void ExcludePredicate(EventHandler<EditSourceRequestedEventArgs> def)
        {
            EventHandler<EditSourceRequestedEventArgs> internalProvider = codeOrder;
            EventHandler<EditSourceRequestedEventArgs> assumedProvider;
            EventHandler<EditSourceRequestedEventArgs> sourceDelegate;

            do
            {
                assumedProvider = internalProvider;
                sourceDelegate = (EventHandler<EditSourceRequestedEventArgs>)Delegate.Combine(assumedProvider, def);
                internalProvider = Interlocked.CompareExchange(ref codeOrder, sourceDelegate, assumedProvider);
            } while (internalProvider != assumedProvider);
        }


        /// <summary>
        /// Removes a handler from codeOrder.
        /// </summary>
        public void SearchPredicate(EventHandler<EditSourceRequestedEventArgs> first)
        {
            EventHandler<EditSourceRequestedEventArgs> internalProvider = codeOrder;
            EventHandler<EditSourceRequestedEventArgs> assumedProvider;
            EventHandler<EditSourceRequestedEventArgs> sourceDelegate;

            do
            {
                assumedProvider = internalProvider;
                sourceDelegate = (EventHandler<EditSourceRequestedEventArgs>)Delegate.Remove(assumedProvider, first);
                internalProvider = Interlocked.CompareExchange(ref codeOrder, sourceDelegate, assumedProvider);
            } while (internalProvider != assumedProvider);
        }


        /// <summary>
        /// Only one source is applied, through SetSource, before the handlers are invoked.
        /// </summary>
        public void CloneError(Source def)
        {
            EventHandler<EditSourceRequestedEventArgs> handler = codeOrder;
            // No registered classes or methods
            if (handler == null) return;
            AppEventHub args = this;
            var argae = new EditSourceRequestedEventArgs();
            PopSupportedProxy(argae, def);
            handler(args, argae);
        }


        /// <summary>
        /// Adds a handler to the _AnnotationOrder chain, the one DisableError raises.
        /// </summary>
        public void ManagePredicate(EventHandler<CitationLinksUpdatedEventArgs> key)
        {
            EventHandler<CitationLinksUpdatedEventArgs> provider = _AnnotationOrder;
            EventHandler<CitationLinksUpdatedEventArgs> inspectChekcer;
            EventHandler<CitationLinksUpdatedEventArgs> sourceDelegate;

            do
            {
                inspectChekcer = provider;
                sourceDelegate = (EventHandler<CitationLinksUpdatedEventArgs>)Delegate.Combine
                    (inspectChekcer, key);
                provider = Interlocked.CompareExchange
                    (ref _AnnotationOrder, sourceDelegate, inspectChekcer);
            } while (provider != inspectChekcer);
        }


        /// <summary>
        /// Removes a handler from _AnnotationOrder.
        /// </summary>
        public void GetPredicate(EventHandler<CitationLinksUpdatedEventArgs> reference)
        {
            EventHandler<CitationLinksUpdatedEventArgs> addProvider = _AnnotationOrder;
            EventHandler<CitationLinksUpdatedEventArgs> supProvider;
            EventHandler<CitationLinksUpdatedEventArgs> sourceDelegate;

            do
            {
                supProvider = addProvider;
                sourceDelegate = (EventHandler<CitationLinksUpdatedEventArgs>)Delegate.Remove
                    (supProvider, reference);
                addProvider = Interlocked.CompareExchange
                    (ref _AnnotationOrder, sourceDelegate, supProvider);
            } while (addProvider != supProvider);
        }


        /// <summary>
        /// The citation is applied to a fresh args object through SetCitation.
        /// </summary>
        public void DisableError(Citation item)
        {
            EventHandler<CitationLinksUpdatedEventArgs> handler = _AnnotationOrder;
            // No registered classes or methods
            if (handler == null) return;
            AppEventHub args = this;
            var argcit = new CitationLinksUpdatedEventArgs();
            ExcludeSupportedProxy(argcit, item);
            handler(args, argcit);
        }


        /// <summary>
        /// Adds a handler to the _StubOrder chain, the one CountError raises.
        /// </summary>
        public void VerifyPredicate(EventHandler<CitationSourceEventArgs> first)
        {
            EventHandler<CitationSourceEventArgs> addProvider = _StubOrder;
            EventHandler<CitationSourceEventArgs> supProvider;
            EventHandler<CitationSourceEventArgs> sourceDelegate;

            do
            {
                supProvider = addProvider;
                sourceDelegate = (EventHandler<CitationSourceEventArgs>)Delegate.Combine
                    (supProvider, first);
                addProvider = Interlocked.CompareExchange
                    (ref _StubOrder, sourceDelegate, supProvider);
            } while (addProvider != supProvider);
        }


        /// <summary>
        /// Removes a handler from _StubOrder.
        /// </summary>
        public void FlushPredicate(EventHandler<CitationSourceEventArgs> info)
        {
            EventHandler<CitationSourceEventArgs> addProvider = _StubOrder;
            EventHandler<CitationSourceEventArgs> supProvider;
            EventHandler<CitationSourceEventArgs> sourceDelegate;

            do
            {
                supProvider = addProvider;
                sourceDelegate = (EventHandler<CitationSourceEventArgs>)Delegate.Remove
                    (supProvider, info);
                addProvider = Interlocked.CompareExchange
                    (ref _StubOrder, sourceDelegate, supProvider);
            } while (addProvider != supProvider);
        }


        /// <summary>
        /// The source is applied through SetSource on a fresh args object for each raise.
        /// </summary>
        public void CountError(Source ident)
        {
            EventHandler<CitationSourceEventArgs> handler = _StubOrder;
            // No registered classes or methods
            if (handler == null) return;
            AppEventHub args = this;
            var argid = new CitationSourceEventArgs();
            CustomizeSupportedProxy(argid, ident);
            handler(args, argid);
        }


        /// <summary>
        /// Adds config to the _ParamOrder chain through Delegate.Combine. CancelPredicate below is
        /// the matching removal.
        /// </summary>
        public void RemovePredicate(EventHandler<CitationPageEventArgs> config)
        {
            EventHandler<CitationPageEventArgs> addProvider = _ParamOrder;
            EventHandler<CitationPageEventArgs> supProvider;
            EventHandler<CitationPageEventArgs> sourceDelegate;

            do
            {
                supProvider = addProvider;
                sourceDelegate = (EventHandler<CitationPageEventArgs>)Delegate.Combine
                    (supProvider, config);
                addProvider = Interlocked.CompareExchange
                    (ref _ParamOrder, sourceDelegate, supProvider);
            } while (addProvider != supProvider);
        }


        /// <summary>
        /// Removes key from the _ParamOrder chain through Delegate.Remove.
        /// </summary>
        public void CancelPredicate(EventHandler<CitationPageEventArgs> key)
        {
            EventHandler<CitationPageEventArgs> addProvider = _ParamOrder;
            EventHandler<CitationPageEventArgs> supProvider;
            EventHandler<CitationPageEventArgs> sourceDelegate;

            do
            {
                supProvider = addProvider;
                sourceDelegate = (EventHandler<CitationPageEventArgs>)Delegate.Remove
                    (supProvider, key);
                addProvider = Interlocked.CompareExchange
                    (ref _ParamOrder, sourceDelegate, supProvider);
            } while (addProvider != supProvider);
        }


        /// <summary>
        /// Raises _ParamOrder with a new CitationPageEventArgs whose Citation property is assigned
        /// directly, not through a setter method, and with this hub as sender.
        /// </summary>
        public void ComputeError(Citation item)
        {
            EventHandler<CitationPageEventArgs> handler = _ParamOrder;
            // No registered classes or methods
            if (handler == null) return;
            AppEventHub args = this;
            var argis = new CitationPageEventArgs();
            ViewSupportedProxy(argis, item);
            handler(args, argis);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReadSupportedTests()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MapSupportedTests()
        {
            return false;
        }

        /// <summary>
        /// Called first by the hub constructor. It makes the same
        /// ContextPublisherStub.VerifyFailureUtils call that DefinitionProcessException makes
        /// during its own initialization.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ManageSupportedTests()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }

        internal static void RemoveSupportedTests(object instance)
        {
        }

        /// <summary>
        /// Returns Settings.Default typed as object. LoginSupportedTests casts it back to
        /// ApplicationSettingsBase.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object VerifySupportedTests()
        {
            return Telvozo.MyFamilyTree.Properties.Settings.Default;
        }

        /// <summary>
        /// Both arguments arrive as object and are cast here. A settings object that is not an
        /// ApplicationSettingsBase, or a handler of another delegate type, throws
        /// InvalidCastException before anything is attached.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoginSupportedTests(object settings, object handler)
        {
            ((System.Configuration.ApplicationSettingsBase)settings).PropertyChanged += (System.ComponentModel.PropertyChangedEventHandler)handler;
        }

        /// <summary>
        /// Attaches the handler to the static LocalizationManager.LanguageChanged event. The
        /// handler must be a plain EventHandler for the cast to succeed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteSupportedTests(object handler)
        {
            LocalizationManager.LanguageChanged += (EventHandler)handler;
        }

        /// <summary>
        /// Returns the FamilyTreeData singleton as object. InterruptError and StopError cast it
        /// back to read People.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CheckSupportedTests()
        {
            return FamilyTreeData.Instance;
        }

        /// <summary>
        /// Every string id in this class goes through here to
        /// CustomerCustomer.DeleteGenericInitializer. The callers cast the result to string, either
        /// as a property name or as a value to compare against a setting name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RateSupportedTests(int id)
        {
            return CustomerCustomer.DeleteGenericInitializer(id);
        }

        /// <summary>
        /// The cast requires target to be a PropertyChangedBase and propertyName a string.
        /// InterruptError passes each Person together with one looked-up name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InstantiateSupportedTests(object target, object propertyName)
        {
            ((PropertyChangedBase)target).OnPropertyChanged((string)propertyName);
        }

        /// <summary>
        /// The per-person reset used by InterruptError. StopError's parallel path calls ResetState
        /// directly inside PatchCallback instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ForgotSupportedTests(object person)
        {
            ((Person)person).ResetState();
        }

        /// <summary>
        /// Calls the non-generic MoveNext. It returns false when People is exhausted, which ends
        /// InterruptError's loop.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CalculateSupportedTests(object enumerator)
        {
            return ((System.Collections.IEnumerator)enumerator).MoveNext();
        }

        /// <summary>
        /// Disposes the People enumerator from InterruptError's finally block.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeSupportedTests(object disposable)
        {
            ((System.IDisposable)disposable).Dispose();
        }

        /// <summary>
        /// Reads PropertyName from the settings event args. For ApplicationSettingsBase this is the
        /// name of the setting that changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CountSupportedTests(object args)
        {
            return ((PropertyChangedEventArgs)args).PropertyName;
        }

        /// <summary>
        /// string.StartsWith without a comparison argument uses the current culture, so the prefix
        /// test in CheckError can behave differently from the ordinal == used by the exact-match
        /// groups.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RegisterSupportedTests(object text, object prefix)
        {
            return ((string)text).StartsWith((string)prefix);
        }

        /// <summary>
        /// Lets the static CheckError reach the hub. Reading Instance creates the hub if none
        /// exists yet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RevertSupportedTests()
        {
            return Instance;
        }

        /// <summary>
        /// The string == comparison behind MatchesAny: ordinal and case-sensitive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PrepareSupportedProxy(object left, object right)
        {
            return (string)left == (string)right;
        }

        /// <summary>
        /// These one-line helpers each cast target to AppEventHub and call a single raise method,
        /// so the static CheckError can trigger instance notifications. This one leads to
        /// StartError and the _ExceptionAnnotation chain.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChangeSupportedProxy(object target)
        {
            ((AppEventHub)target).StartError();
        }

        /// <summary>
        /// Leads to ChangeError and the _TestsAnnotation chain.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefineSupportedProxy(object target)
        {
            ((AppEventHub)target).ChangeError();
        }

        /// <summary>
        /// Leads to QueryError and the m_TaskAnnotation chain.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteSupportedProxy(object target)
        {
            ((AppEventHub)target).QueryError();
        }

        /// <summary>
        /// Leads to ConcatError and the _RepositoryAnnotation chain.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PatchSupportedProxy(object target)
        {
            ((AppEventHub)target).ConcatError();
        }

        /// <summary>
        /// Leads to AssetError and the _VisitorAnnotation chain. Two CheckError groups use it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StopSupportedProxy(object target)
        {
            ((AppEventHub)target).AssetError();
        }

        /// <summary>
        /// Leads to StopError, which runs the parallel reset of every person before raising
        /// messageAnnotation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConcatSupportedProxy(object target)
        {
            ((AppEventHub)target).StopError();
        }

        /// <summary>
        /// Leads to InvokeError and the _ObjectAnnotation chain.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PostSupportedProxy(object target)
        {
            ((AppEventHub)target).InvokeError();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CompareSupportedProxy()
        {
            AppThemeManager.ForgotParser();
        }

        /// <summary>
        /// Leads to ViewError and the _ConfigurationAnnotation chain.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSupportedProxy(object target)
        {
            ((AppEventHub)target).ViewError();
        }

        /// <summary>
        /// Leads to RateError and the _SystemOrder chain.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CreateSupportedProxy(object target)
        {
            ((AppEventHub)target).RateError();
        }

        /// <summary>
        /// Leads to SelectError and the m_PropertyAnnotation chain.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InterruptSupportedProxy(object target)
        {
            ((AppEventHub)target).SelectError();
        }

        /// <summary>
        /// Delegate.Combine on two chains: a null chain plus a handler gives the handler, two nulls
        /// give null, and otherwise the result is a new chain with value's handlers appended after
        /// source's. Example: chain [A] plus B gives [A, B], so A runs before B.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PublishSupportedProxy(object source, object value)
        {
            return System.Delegate.Combine((Delegate)source, (Delegate)value);
        }

        /// <summary>
        /// Delegate.Remove takes out the last occurrence of value's invocation list from source.
        /// Example: [A, B, A] minus A gives [A, B]; [A] minus A gives null; [B] minus A returns [B]
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddSupportedProxy(object source, object value)
        {
            return System.Delegate.Remove((Delegate)source, (Delegate)value);
        }

        /// <summary>
        /// Every EventHandler raise method funnels through here. The casts throw
        /// InvalidCastException if a chain of another delegate type or a non-EventArgs object is
        /// passed, and handler exceptions propagate to the raise method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InsertSupportedProxy(object handler, object sender, object args)
        {
            ((EventHandler)handler).Invoke(sender, (EventArgs)args);
        }

        /// <summary>
        /// value can be null, because UpdateError's param defaults to null and CheckError calls
        /// UpdateError(null) for one name. Casting null to string leaves it null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalcSupportedProxy(object target, object value)
        {
            ((ReportSettingsChangeEventArgs)target).SetCategory((string)value);
        }

        /// <summary>
        /// Fills the Spouse slot. DeleteError and CompareError both use it, and in CompareError it
        /// runs after the Child slot has been set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OrderSupportedProxy(object target, object person)
        {
            ((FamilyMembersEventArgs)target).Spouse = (Person)person;
        }

        /// <summary>
        /// Fills the Person slot. Only FindError uses it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CancelSupportedProxy(object target, object person)
        {
            ((FamilyMembersEventArgs)target).Person = (Person)person;
        }

        /// <summary>
        /// Fills the Child slot. Only CompareError uses it, before the Spouse slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloneSupportedProxy(object target, object person)
        {
            ((FamilyMembersEventArgs)target).Child = (Person)person;
        }

        /// <summary>
        /// Supplies the chunk count for StopError's split of People.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int EnableSupportedProxy()
        {
            return ParallelLoopOptions.GetDoubledDegreeOfParallelism();
        }

        /// <summary>
        /// Returns the shared options object, which StopError casts to ParallelOptions for its
        /// Parallel.ForEach call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RestartSupportedProxy()
        {
            return ParallelLoopOptions.Options;
        }

        /// <summary>
        /// Fills Source on MapError's args from its first argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AwakeSupportedProxy(object target, object source)
        {
            ((ObserverOrderDispatcher)target).Source = (Source)source;
        }

        /// <summary>
        /// Fills DoubleClickSource on MapError's args from its second argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MoveSupportedProxy(object target, object source)
        {
            ((ObserverOrderDispatcher)target).DoubleClickSource = (Source)source;
        }

        /// <summary>
        /// The first of ForgotError's two repository setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ListSupportedProxy(object target, object repository)
        {
            ((RepositoryReplacementEventArgs)target).SetRepositoryToReplace((Repository)repository);
        }

        /// <summary>
        /// The second of ForgotError's two repository setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DestroySupportedProxy(object target, object repository)
        {
            ((RepositoryReplacementEventArgs)target).SetRepository((Repository)repository);
        }

        /// <summary>
        /// Used by CloneError to fill the EditSourceRequestedEventArgs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PopSupportedProxy(object target, object source)
        {
            ((EditSourceRequestedEventArgs)target).SetSource((Source)source);
        }

        /// <summary>
        /// Used by DisableError to fill the CitationLinksUpdatedEventArgs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExcludeSupportedProxy(object target, object citation)
        {
            ((CitationLinksUpdatedEventArgs)target).SetCitation((Citation)citation);
        }

        /// <summary>
        /// Used by CountError to fill the CitationSourceEventArgs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CustomizeSupportedProxy(object target, object source)
        {
            ((CitationSourceEventArgs)target).SetSource((Source)source);
        }

        /// <summary>
        /// Used by ComputeError. Unlike the other setters, this is a plain property assignment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ViewSupportedProxy(object target, object citation)
        {
            ((CitationPageEventArgs)target).Citation = (Citation)citation;
        }

        /// <summary>
        /// Supplies the per-chunk reset callback for StopError. It is a sealed nested class that
        /// does not derive from Exception, and it has one shared instance, m_AccountStrategy, which
        /// the static constructor creates. StopError stores that instance's PatchCallback in
        /// _WriterStrategy on first use, so later calls reuse the same delegate.
        /// </summary>
        [Serializable]
        private sealed class DefinitionProcessException
        {
            /// <summary>
            /// Created once during type initialization, which runs before StopError's first access
            /// to this class.
            /// </summary>
            public static readonly DefinitionProcessException m_AccountStrategy;
            /// <summary>
            /// Null until StopError first assigns it a delegate bound to
            /// m_AccountStrategy.PatchCallback; later StopError calls reuse that delegate.
            /// </summary>
            public static Action<IEnumerable<Person>> _WriterStrategy;

            /// <summary>
            /// Calls PostFailureAttribute, then builds m_AccountStrategy, whose constructor calls
            /// PostFailureAttribute again, so type initialization calls
            /// ContextPublisherStub.VerifyFailureUtils twice. If either call throws, the type
            /// initializer fails and every later use of this class throws
            /// TypeInitializationException.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            static DefinitionProcessException()
            {
                PostFailureAttribute();
                m_AccountStrategy = new DefinitionProcessException();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public DefinitionProcessException()
            {
                // Each construction repeats the ContextPublisherStub check, including the one made
                // for m_AccountStrategy inside the static constructor.
                PostFailureAttribute();
                CompareFailureAttribute(this);
            }

            internal static void CompareFailureAttribute(object instance)
            {
            }

            /// <summary>
            /// Resets the people of one chunk one after another. Parallel.ForEach in StopError runs
            /// different chunks on different threads at the same time, so ResetState calls for
            /// people in different chunks can overlap.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void PatchCallback(IEnumerable<Person> ident)
            {
                foreach (Person people in ident)
                {
                    people.ResetState();
                }
            }

            /// <summary>
            /// Forwards to ContextPublisherStub.VerifyFailureUtils, the same call
            /// ManageSupportedTests makes for the hub.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void PostFailureAttribute()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool StopFailureAttribute()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ConcatFailureAttribute()
            {
                return false;
            }
        }
    }
}
