/*
 * Relays application-wide notifications through one shared hub: callers subscribe with the Add
 * methods, unsubscribe with the Remove methods and fire each notification with its Raise method.
 * Each notification lives in its own private delegate field, which Add and Remove swap with a
 * compare-and-exchange retry loop and which Raise reads once before calling every handler in
 * order. Creating the hub hooks the application settings' PropertyChanged event and the
 * localization manager's LanguageChanged event. From then on, a settings change is mapped by
 * property name to one or more Raise calls, and a language switch refreshes the loaded family.
 * Several Raise methods also work on the loaded people before or after they notify, such as
 * resetting state in parallel batches or refreshing every name.
 */
namespace Genealogy.Shell
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using App.CitationChanges;
    using App.Citations;
    using App.MergeEvents;
    using App.SourceChanges;
    using App.Sources;
    using App.Theming;
    using Telvozo.MyFamilyTree;
    using Telvozo.MyFamilyTreeLocalization;
    using Core.Linq;
    using Events;
    using FamilyTree.Persistence;
    using FamilyTreeEvents;
    using FamilyTreeLoading;
    using Merging;
    using ro;
    using ThemeManager = App.Theming.ThemeManager;

    /// <summary>
    /// Sealed with a private constructor, so the only object is the one Instance hands out. Members
    /// marked public are still reachable only inside the assembly, because the class itself is
    /// internal.
    /// </summary>
    internal sealed class ApplicationHub
    {
        /// <summary>
        /// Null until Instance is first read, and then holds the single hub for the rest of the
        /// process; nothing in this class ever resets it.
        /// </summary>
        private static ApplicationHub instance;

        /// <summary>
        /// Each delegate field from here on holds the combined invocation list of one notification
        /// and is null while nothing is subscribed. Only its paired Add and Remove methods write
        /// it, and only its paired Raise method reads it.
        /// </summary>
        private EventHandler languageChanged;
        private EventHandler refreshed;
        private EventHandler<PathEventArgs> pathChanged;
        private EventHandler closing;
        private EventHandler opened;
        private EventHandler reset;
        private EventHandler<PeopleEventArgs> peopleLoaded;
        private EventHandler initialized;
        private EventHandler started;
        private EventHandler activated;
        private EventHandler<PersonEventArgs> relationChanged;
        private EventHandler<PersonEventArgs> childAdded;
        private EventHandler<PersonEventArgs> personLinked;
        private EventHandler exiting;
        private EventHandler ready;
        private EventHandler closed;
        private EventHandler updated;
        /// <summary>
        /// The handler's argument is the nullable zoom value itself rather than an EventArgs
        /// subclass, so null can reach handlers as a legitimate value.
        /// </summary>
        private EventHandler<double?> zoomChanged;
        private EventHandler progressed;
        private EventHandler selected;
        private EventHandler deselected;
        private EventHandler dirtied;
        private EventHandler saved;
        private EventHandler loading;
        private EventHandler reloaded;
        private EventHandler undone;
        private EventHandler redone;
        /// <summary>
        /// The only notification whose args object is built by the caller; RaiseImportCompleted
        /// forwards it unchanged.
        /// </summary>
        private EventHandler<ImportEventArgs> importCompleted;
        private EventHandler merged;
        private EventHandler exported;
        private EventHandler validating;
        private EventHandler committed;
        private EventHandler rolledBack;
        /// <summary>
        /// Shares PathEventArgs with pathChanged; both Raise methods fill the args the same way,
        /// through zmi.
        /// </summary>
        private EventHandler<PathEventArgs> fileOpened;
        private EventHandler searched;
        private EventHandler filtered;
        private EventHandler sorted;
        private EventHandler highlighted;
        private EventHandler pinned;
        /// <summary>
        /// Carries two Source values and a MergeOption, which RaiseSourceMerged packs into
        /// TreeMergeEventArgs.
        /// </summary>
        private EventHandler<TreeMergeEventArgs> sourceMerged;
        /// <summary>
        /// Carries two Repository values and a MergeOption, packed by RaiseRepositoryMerged into
        /// RepositoryMergeEventArgs.
        /// </summary>
        private EventHandler<RepositoryMergeEventArgs> repositoryMerged;
        private EventHandler<SourceChangedEventArgs> sourceAttached;
        private EventHandler<CitationChangedEventArgs> citationAttached;
        private EventHandler<SourceEventArgs> sourceDetached;
        private EventHandler<CitationEventArgs> citationDetached;
        private EventHandler connected;
        private EventHandler disconnected;

        /// <summary>
        /// Lazily creates the hub. Because the constructor attaches the settings and language
        /// hooks, settings changes made before the first read of this property are not relayed by
        /// the hub.
        /// </summary>
        public static ApplicationHub Instance
        {
            get
            {
                // The first read finds null and constructs the hub; every later read skips this
                // block and returns the stored object.
                if (instance == null)
                {
                    instance = new ApplicationHub();
                }

                return instance;
            }
        }

        /// <summary>
        /// Private, so Instance is the only place a hub is created, and the two static hooks below
        /// are attached once per created hub.
        /// </summary>
        private ApplicationHub()
        {
            // OnSettingsPropertyChanged is static and reaches the hub through Instance, which is
            // already set by the time any settings change can arrive here. Nothing in this class
            // detaches this handler.
            Telvozo.MyFamilyTree.Properties.Settings.Default.PropertyChanged += OnSettingsPropertyChanged;
            // Language switches go to OnLanguageChanged, which refreshes family data; it raises
            // nothing on the hub itself. The languageChanged notification is raised from the
            // settings relay instead.
            LocalizationManager.LanguageChanged += OnLanguageChanged;
        }

        /// <summary>
        /// Refreshes what depends on the display language once the localization manager reports a
        /// switch. It notifies the file loader, processes the whole family, tells listeners the
        /// people changed and re-registers the editor input bindings, in that order.
        /// </summary>
        private void OnLanguageChanged(object sender, EventArgs e)
        {
            // With no tree context there is nothing to refresh, so the method returns before
            // touching the loader, the family or the bindings.
            if (FamilyTreeContext.Instance == null)
            {
                return;
            }

            // The context can exist without a file loader, so the loader is read once and the
            // property notification is skipped when it is null. The remaining steps still run in
            // that case.
            var fileLoader = FamilyTreeContext.Instance.FileLoader;
            if (fileLoader != null)
            {
                // Raises a property change on the loader whose name is the string stored under key
                // 160014, so anything bound to that property reads it again.
                fileLoader.OnPropertyChanged(Localization3.StringTable.cwao(160014));
            }

            // Runs before the change notification on the next line, so listeners reacting to
            // NotifyPeopleChanged see the family after processing has finished.
            FamilyTreeLoader2.ProcessPeopleInParallel(FamilyTreeContext.Instance.Family);
            FamilyTreeLoader2.NotifyPeopleChanged(FamilyTreeContext.Instance.Family);
            // Runs last, after the family has been refreshed; it is the only step here that does
            // not take the family as input.
            EditorInputBindings.InputBindingRegistrar.RegisterEditorBindings();
        }

        /// <summary>
        /// Reports whether propertyName equals the looked-up string for any of the given keys. Each
        /// key is resolved through Localization3.StringTable.cwao on every call with no caching,
        /// and the comparison is the ordinal string ==. For example, IsAnyOf(name, 161758, 161808)
        /// is true when name equals the string for either key. With no keys it returns false.
        /// </summary>
        private static bool IsAnyOf(string propertyName, params int[] keys)
        {
            foreach (int key in keys)
            {
                // Returns on the first match, so keys listed after a matching one are never looked
                // up.
                if (propertyName == Localization3.StringTable.cwao(key))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Maps each settings property change to hub notifications. The branches are tested top to
        /// bottom as an else-if chain, so a name that matches an earlier group never reaches a
        /// later one. The prefix test at the end applies only when no exact-name group matched.
        /// </summary>
        private static void OnSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Read once and reused by every test below, so the PropertyChangedEventArgs is not
            // consulted again.
            string propertyName = e.PropertyName;

            // An empty or null name, which by the PropertyChanged convention means every property
            // changed, returns here without raising any hub notification.
            if (propertyName == "" || propertyName == null)
            {
                return;
            }

            // A single key in this group, which only triggers the saved notification.
            if (IsAnyOf(propertyName, 164862))
            {
                Instance.RaiseSaved();
            }
            else if (IsAnyOf(propertyName, 164116))
            {
                // Disconnected handlers run first. Path handlers then receive PathEventArgs built
                // from a null path, because RaisePathChanged is passed null explicitly.
                Instance.RaiseDisconnected();
                Instance.RaisePathChanged(null);
            }
            else if (IsAnyOf(propertyName, 161688, 161726, 161658))
            {
                // The setting's own property name, not a file system path, is handed to the
                // file-opened handlers as the path argument.
                Instance.RaiseFileOpened(propertyName);
            }
            else if (IsAnyOf(propertyName,
                160922, 161148, 160770, 160506, 160842, 160670, 161042,
                160712, 161268, 160556, 161088, 160618, 161216, 160986))
            {
                // Fourteen keys share this branch. Committed handlers run before RaiseValidating,
                // which first refreshes every name of every loaded person and only then calls the
                // validating handlers.
                Instance.RaiseCommitted();
                Instance.RaiseValidating();
            }
            else if (IsAnyOf(propertyName,
                163810, 162036, 163446, 163174, 162292, 163378, 162514, 162900,
                162352, 161874, 163078, 163614, 163702, 162632, 162858, 163520,
                162806, 162236, 162076, 163560, 162982, 162404, 163408, 163040,
                161932, 162578, 163658, 163288, 163136, 161976, 162746, 163484,
                163758, 162942, 162182, 162454, 162678, 163334, 163232, 162136))
            {
                // The largest group, forty keys, all of which raise only the searched
                // notification.
                Instance.RaiseSearched();
            }
            else if (IsAnyOf(propertyName,
                164566, 164762, 164510, 164794, 164826, 164450, 164728, 164630, 164674))
            {
                // Nine keys, each raising the dirtied notification alone.
                Instance.RaiseDirtied();
            }
            else if (IsAnyOf(propertyName, 164278, 164196, 164244, 164156))
            {
                // Four keys, each raising the pinned notification.
                Instance.RaisePinned();
            }
            else if (IsAnyOf(propertyName, 161456, 161554, 161510, 161372, 161312, 161420))
            {
                // Six keys, each raising the rolled-back notification.
                Instance.RaiseRolledBack();
            }
            else if (IsAnyOf(propertyName, 164074))
            {
                // A single key raising the selected notification.
                Instance.RaiseSelected();
            }
            else if (IsAnyOf(propertyName, 161758, 161808))
            {
                // Deselected handlers run first. RaiseReloaded then resets every loaded person's
                // state in parallel batches before its own handlers run, so this branch does much
                // more work than the deselect-only branch below.
                Instance.RaiseDeselected();
                Instance.RaiseReloaded();
            }
            else if (IsAnyOf(propertyName, 163920, 163850, 163988, 163952))
            {
                // Filtered handlers always run before sorted handlers for these four keys.
                Instance.RaiseFiltered();
                Instance.RaiseSorted();
            }
            else if (IsAnyOf(propertyName, 164384, 164326))
            {
                // These two keys raise deselected only, without the reload performed for 161758
                // and 161808.
                Instance.RaiseDeselected();
            }
            else if (IsAnyOf(propertyName, 160128, 160290, 160242, 160346, 160182, 160390, 160454, 160062))
            {
                // Eight keys raise the hub's languageChanged notification. This path is separate
                // from OnLanguageChanged, which reacts to the localization manager rather than to
                // settings.
                Instance.RaiseLanguageChanged();
            }
            else if (IsAnyOf(propertyName, 164040))
            {
                // The theme manager is told to refresh before the searched handlers run, so those
                // handlers observe the refresh request already issued.
                ThemeManager.NotifyRefreshRequested();
                Instance.RaiseSearched();
            }
            else if (IsAnyOf(propertyName, 161596))
            {
                // A single key raising the connected notification.
                Instance.RaiseConnected();
            }
            else if (propertyName.StartsWith(Localization3.StringTable.cwao(164912), StringComparison.Ordinal))
            {
                // Tested with an ordinal, case-sensitive prefix match, and only after every
                // exact-name group has failed. Any name beginning with the string for key 164912
                // is passed whole to the path-changed handlers.
                Instance.RaisePathChanged(propertyName);
            }
        }

        /// <summary>
        /// Appends handler to the languageChanged list without a lock. The loop retries until the
        /// field still holds the list it read, so concurrent adds and removes on other threads are
        /// not overwritten. Every other Add method in this class follows the same pattern on its
        /// own field.
        /// </summary>
        internal void AddLanguageChanged(EventHandler handler)
        {
            EventHandler current = languageChanged;
            EventHandler previous;

            do
            {
                // Snapshot of the list this attempt builds on. When the exchange below fails, it
                // is refreshed from the value the exchange returned rather than by reading the
                // field again.
                previous = current;
                // Delegate.Combine builds a new list and leaves the old one untouched. With a null
                // previous it returns the handler alone, and with a null handler it returns
                // previous. Adding the same handler twice makes it run twice per raise.
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                // Writes the combined list only if the field still equals previous, and returns
                // what the field held. Worked case: the field is null, this thread combines h1,
                // but another thread stores h2 first. The exchange then returns h2, which is not
                // null, so the loop retries with previous = h2 and stores h2 followed by h1.
                current = Interlocked.CompareExchange(ref languageChanged, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Takes handler off the languageChanged list with the same compare-and-exchange retry as
        /// the add. Every other Remove method here uses the same loop.
        /// </summary>
        internal void RemoveLanguageChanged(EventHandler handler)
        {
            EventHandler current = languageChanged;
            EventHandler previous;

            do
            {
                previous = current;
                // Delegate.Remove drops only the last occurrence of handler. A handler added twice
                // needs two removes, a handler that is not in the list leaves it unchanged, and
                // removing the sole handler yields null, which makes the Raise call a no-op.
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref languageChanged, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Reads the field once through the null-conditional call, so handlers added or removed
        /// while it runs do not change this invocation. Handlers run synchronously on the caller's
        /// thread in registration order. An exception from one handler skips the rest and
        /// propagates to the caller.
        /// </summary>
        internal void RaiseLanguageChanged()
        {
            languageChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Registers a refreshed handler using the shared retry loop.
        /// </summary>
        internal void AddRefreshed(EventHandler handler)
        {
            EventHandler current = refreshed;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                // If another thread changed refreshed since it was read, the exchange returns that
                // newer list and the combine is redone against it.
                current = Interlocked.CompareExchange(ref refreshed, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from refreshed. Passing a handler that was never added completes in one
        /// pass and leaves the list unchanged.
        /// </summary>
        internal void RemoveRefreshed(EventHandler handler)
        {
            EventHandler current = refreshed;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref refreshed, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Nothing inside this class calls this method; the notification fires only when other code
        /// invokes it.
        /// </summary>
        internal void RaiseRefreshed()
        {
            refreshed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to path changes, which the settings relay raises both with a null path and
        /// with a full property name.
        /// </summary>
        internal void AddPathChanged(EventHandler<PathEventArgs> handler)
        {
            EventHandler<PathEventArgs> current = pathChanged;
            EventHandler<PathEventArgs> previous;

            do
            {
                previous = current;
                var combined = (EventHandler<PathEventArgs>)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref pathChanged, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Removes a path-changed handler; one call takes off one occurrence.
        /// </summary>
        internal void RemovePathChanged(EventHandler<PathEventArgs> handler)
        {
            EventHandler<PathEventArgs> current = pathChanged;
            EventHandler<PathEventArgs> previous;

            do
            {
                previous = current;
                var remaining = (EventHandler<PathEventArgs>)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref pathChanged, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// The path defaults to null, and the settings relay passes null explicitly for key 164116.
        /// </summary>
        internal void RaisePathChanged(string path = null)
        {
            // Copied to a local so the null test and the call below use the same list, even if
            // another thread unsubscribes in between.
            var handler = pathChanged;
            // With no subscribers, it returns before the PathEventArgs is created.
            if (handler == null)
            {
                return;
            }

            var args = new PathEventArgs();
            // The path reaches the args only through zmi; the args have nothing else set before
            // the handlers receive them.
            args.zmi(path);
            handler(this, args);
        }

        /// <summary>
        /// Subscribes to the closing notification using the shared retry loop.
        /// </summary>
        internal void AddClosing(EventHandler handler)
        {
            EventHandler current = closing;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref closing, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from closing. A null result leaves the field empty, so RaiseClosing does
        /// nothing.
        /// </summary>
        internal void RemoveClosing(EventHandler handler)
        {
            EventHandler current = closing;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref closing, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Passes the hub as sender with empty args.
        /// </summary>
        internal void RaiseClosing()
        {
            closing?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the opened notification.
        /// </summary>
        internal void AddOpened(EventHandler handler)
        {
            EventHandler current = opened;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref opened, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from opened, with the same last-occurrence rule as every Remove here.
        /// </summary>
        internal void RemoveOpened(EventHandler handler)
        {
            EventHandler current = opened;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref opened, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Notifies opened handlers with the hub as sender.
        /// </summary>
        internal void RaiseOpened()
        {
            opened?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the reset notification.
        /// </summary>
        internal void AddReset(EventHandler handler)
        {
            EventHandler current = reset;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref reset, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from reset.
        /// </summary>
        internal void RemoveReset(EventHandler handler)
        {
            EventHandler current = reset;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref reset, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Passes empty args. No people are touched here, unlike RaiseReloaded.
        /// </summary>
        internal void RaiseReset()
        {
            reset?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the people-loaded notification, whose args carry the loaded people.
        /// </summary>
        internal void AddPeopleLoaded(EventHandler<PeopleEventArgs> handler)
        {
            EventHandler<PeopleEventArgs> current = peopleLoaded;
            EventHandler<PeopleEventArgs> previous;

            do
            {
                previous = current;
                var combined = (EventHandler<PeopleEventArgs>)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref peopleLoaded, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from people-loaded.
        /// </summary>
        internal void RemovePeopleLoaded(EventHandler<PeopleEventArgs> handler)
        {
            EventHandler<PeopleEventArgs> current = peopleLoaded;
            EventHandler<PeopleEventArgs> previous;

            do
            {
                previous = current;
                var remaining = (EventHandler<PeopleEventArgs>)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref peopleLoaded, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// The people sequence is placed in the args as given, without copying. Handlers see
        /// whatever it yields when they enumerate it, and when nobody is subscribed the args object
        /// is never created.
        /// </summary>
        internal void RaisePeopleLoaded(IEnumerable<Person> people)
        {
            peopleLoaded?.Invoke(this, new PeopleEventArgs { People = people });
        }

        /// <summary>
        /// Subscribes to the initialized notification.
        /// </summary>
        internal void AddInitialized(EventHandler handler)
        {
            EventHandler current = initialized;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref initialized, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from initialized.
        /// </summary>
        internal void RemoveInitialized(EventHandler handler)
        {
            EventHandler current = initialized;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref initialized, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Notifies initialized handlers with the hub as sender.
        /// </summary>
        internal void RaiseInitialized()
        {
            initialized?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the started notification; registering still works while the gate in
        /// RaiseStarted is closed.
        /// </summary>
        public void AddStarted(EventHandler handler)
        {
            EventHandler current = started;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref started, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from started.
        /// </summary>
        public void RemoveStarted(EventHandler handler)
        {
            EventHandler current = started;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref started, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// The only Raise method with a precondition: it notifies only when
        /// Telvozo.MyFamilyTree.App.cqjr() returns false.
        /// </summary>
        public void RaiseStarted()
        {
            // When cqjr() returns true the call ends here, and started handlers are not invoked
            // for this call.
            if (Telvozo.MyFamilyTree.App.cqjr())
            {
                return;
            }

            started?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the activated notification.
        /// </summary>
        public void AddActivated(EventHandler handler)
        {
            EventHandler current = activated;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref activated, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from activated.
        /// </summary>
        public void RemoveActivated(EventHandler handler)
        {
            EventHandler current = activated;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref activated, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// The caller's sender is forwarded instead of the hub, so handlers can tell which object
        /// was activated.
        /// </summary>
        public void RaiseActivated(object sender)
        {
            activated?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to relation changes, whose args carry the spouse.
        /// </summary>
        public void AddRelationChanged(EventHandler<PersonEventArgs> handler)
        {
            EventHandler<PersonEventArgs> current = relationChanged;
            EventHandler<PersonEventArgs> previous;

            do
            {
                previous = current;
                var combined = (EventHandler<PersonEventArgs>)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref relationChanged, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from relation changes.
        /// </summary>
        public void RemoveRelationChanged(EventHandler<PersonEventArgs> handler)
        {
            EventHandler<PersonEventArgs> current = relationChanged;
            EventHandler<PersonEventArgs> previous;

            do
            {
                previous = current;
                var remaining = (EventHandler<PersonEventArgs>)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref relationChanged, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Only Spouse is set on the args, and sender comes from the caller rather than the hub.
        /// </summary>
        public void RaiseRelationChanged(object sender, Person spouse)
        {
            relationChanged?.Invoke(sender, new PersonEventArgs { Spouse = spouse });
        }

        /// <summary>
        /// Subscribes to the child-added notification.
        /// </summary>
        public void AddChildAdded(EventHandler<PersonEventArgs> handler)
        {
            EventHandler<PersonEventArgs> current = childAdded;
            EventHandler<PersonEventArgs> previous;

            do
            {
                previous = current;
                var combined = (EventHandler<PersonEventArgs>)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref childAdded, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from child-added.
        /// </summary>
        public void RemoveChildAdded(EventHandler<PersonEventArgs> handler)
        {
            EventHandler<PersonEventArgs> current = childAdded;
            EventHandler<PersonEventArgs> previous;

            do
            {
                previous = current;
                var remaining = (EventHandler<PersonEventArgs>)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref childAdded, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Only Person is set; Spouse and Child keep their defaults in these args.
        /// </summary>
        public void RaiseChildAdded(object sender, Person person)
        {
            childAdded?.Invoke(sender, new PersonEventArgs { Person = person });
        }

        /// <summary>
        /// Subscribes to the person-linked notification.
        /// </summary>
        public void AddPersonLinked(EventHandler<PersonEventArgs> handler)
        {
            EventHandler<PersonEventArgs> current = personLinked;
            EventHandler<PersonEventArgs> previous;

            do
            {
                previous = current;
                var combined = (EventHandler<PersonEventArgs>)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref personLinked, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from person-linked.
        /// </summary>
        public void RemovePersonLinked(EventHandler<PersonEventArgs> handler)
        {
            EventHandler<PersonEventArgs> current = personLinked;
            EventHandler<PersonEventArgs> previous;

            do
            {
                previous = current;
                var remaining = (EventHandler<PersonEventArgs>)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref personLinked, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Sets both Child and Spouse, unlike the other two PersonEventArgs notifications, which
        /// each set one member.
        /// </summary>
        public void RaisePersonLinked(object sender, Person child, Person spouse)
        {
            personLinked?.Invoke(sender, new PersonEventArgs { Child = child, Spouse = spouse });
        }

        /// <summary>
        /// Subscribes to the exiting notification.
        /// </summary>
        internal void AddExiting(EventHandler handler)
        {
            EventHandler current = exiting;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref exiting, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from exiting.
        /// </summary>
        internal void RemoveExiting(EventHandler handler)
        {
            EventHandler current = exiting;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref exiting, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Notifies exiting handlers synchronously, so the caller continues only after every
        /// handler has returned.
        /// </summary>
        internal void RaiseExiting()
        {
            exiting?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the ready notification.
        /// </summary>
        internal void AddReady(EventHandler handler)
        {
            EventHandler current = ready;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref ready, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from ready.
        /// </summary>
        internal void RemoveReady(EventHandler handler)
        {
            EventHandler current = ready;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref ready, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Passes the hub with empty args.
        /// </summary>
        internal void RaiseReady()
        {
            ready?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the closed notification.
        /// </summary>
        internal void AddClosed(EventHandler handler)
        {
            EventHandler current = closed;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref closed, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from closed.
        /// </summary>
        internal void RemoveClosed(EventHandler handler)
        {
            EventHandler current = closed;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref closed, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Notifies closed handlers, separate from the closing notification raised by RaiseClosing.
        /// </summary>
        internal void RaiseClosed()
        {
            closed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the updated notification.
        /// </summary>
        internal void AddUpdated(EventHandler handler)
        {
            EventHandler current = updated;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref updated, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from updated.
        /// </summary>
        internal void RemoveUpdated(EventHandler handler)
        {
            EventHandler current = updated;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref updated, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Passes the hub as sender with empty args.
        /// </summary>
        internal void RaiseUpdated()
        {
            updated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to zoom changes; the handler type is EventHandler of double?.
        /// </summary>
        public void AddZoomChanged(EventHandler<double?> handler)
        {
            EventHandler<double?> current = zoomChanged;
            EventHandler<double?> previous;

            do
            {
                previous = current;
                var combined = (EventHandler<double?>)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref zoomChanged, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from zoom changes.
        /// </summary>
        public void RemoveZoomChanged(EventHandler<double?> handler)
        {
            EventHandler<double?> current = zoomChanged;
            EventHandler<double?> previous;

            do
            {
                previous = current;
                var remaining = (EventHandler<double?>)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref zoomChanged, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// The zoom value is handed to handlers directly as the event argument, so a null zoom
        /// reaches them unchanged.
        /// </summary>
        public void RaiseZoomChanged(double? zoom)
        {
            zoomChanged?.Invoke(this, zoom);
        }

        /// <summary>
        /// Subscribes to the progressed notification.
        /// </summary>
        public void AddProgressed(EventHandler handler)
        {
            EventHandler current = progressed;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref progressed, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from progressed.
        /// </summary>
        public void RemoveProgressed(EventHandler handler)
        {
            EventHandler current = progressed;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref progressed, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Handlers run first; afterwards every loaded person raises two property changes whatever
        /// the handlers did. Both steps run on the caller's thread.
        /// </summary>
        public void RaiseProgressed()
        {
            progressed?.Invoke(this, EventArgs.Empty);

            // Walks FamilyTreeContext.Instance.People in order, raising the property names stored
            // under keys 49080 and 49098 on each person, in that order.
            foreach (var person in FamilyTreeContext.Instance.People)
            {
                person.OnPropertyChanged(Localization3.StringTable.cwao(49080));
                person.OnPropertyChanged(Localization3.StringTable.cwao(49098));
            }
        }

        /// <summary>
        /// Subscribes to the selected notification, which the settings relay raises for key 164074.
        /// </summary>
        public void AddSelected(EventHandler handler)
        {
            EventHandler current = selected;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref selected, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from selected.
        /// </summary>
        public void RemoveSelected(EventHandler handler)
        {
            EventHandler current = selected;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref selected, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Notifies selected handlers with the hub as sender.
        /// </summary>
        public void RaiseSelected()
        {
            selected?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the deselected notification, raised from two separate settings branches.
        /// </summary>
        public void AddDeselected(EventHandler handler)
        {
            EventHandler current = deselected;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref deselected, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from deselected.
        /// </summary>
        public void RemoveDeselected(EventHandler handler)
        {
            EventHandler current = deselected;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref deselected, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Notifies deselected handlers; no people are touched here.
        /// </summary>
        public void RaiseDeselected()
        {
            deselected?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the dirtied notification.
        /// </summary>
        public void AddDirtied(EventHandler handler)
        {
            EventHandler current = dirtied;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref dirtied, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from dirtied.
        /// </summary>
        public void RemoveDirtied(EventHandler handler)
        {
            EventHandler current = dirtied;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref dirtied, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Notifies dirtied handlers with empty args.
        /// </summary>
        public void RaiseDirtied()
        {
            dirtied?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the saved notification.
        /// </summary>
        public void AddSaved(EventHandler handler)
        {
            EventHandler current = saved;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref saved, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from saved.
        /// </summary>
        public void RemoveSaved(EventHandler handler)
        {
            EventHandler current = saved;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref saved, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Raised by the settings relay for key 164862; it carries empty args.
        /// </summary>
        public void RaiseSaved()
        {
            saved?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the loading notification.
        /// </summary>
        public void AddLoading(EventHandler handler)
        {
            EventHandler current = loading;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref loading, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from loading.
        /// </summary>
        public void RemoveLoading(EventHandler handler)
        {
            EventHandler current = loading;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref loading, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Notifies loading handlers; this class never calls it.
        /// </summary>
        public void RaiseLoading()
        {
            loading?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the reloaded notification.
        /// </summary>
        public void AddReloaded(EventHandler handler)
        {
            EventHandler current = reloaded;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref reloaded, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from reloaded.
        /// </summary>
        public void RemoveReloaded(EventHandler handler)
        {
            EventHandler current = reloaded;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref reloaded, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Resets the state of every loaded person in parallel and then notifies the handlers. The
        /// reset therefore always finishes before any reloaded handler runs.
        /// </summary>
        public void RaiseReloaded()
        {
            // ToList materializes the batches once, before any worker starts, so the people
            // sequence is partitioned a single time.
            var batches = SequenceExtensions.Partition(FamilyTreeContext.Instance.People, AppOptions.GetPartitionCount()).ToList();

            // The degree of parallelism and scheduling come from AppOptions.Options, and the batch
            // size from AppOptions.GetPartitionCount(). Each person belongs to exactly one batch, so no person
            // is processed by two workers.
            Parallel.ForEach(batches, AppOptions.Options, job =>
            {
                foreach (Person person in job)
                {
                    // ResetState runs on pool threads, one batch per worker, so it must not depend
                    // on the calling thread.
                    person.ResetState();
                }
            });

            // Parallel.ForEach returns only after every batch has finished, and handlers run back
            // on the calling thread. If any ResetState throws, ForEach raises an
            // AggregateException and the handlers are not called.
            reloaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the undone notification.
        /// </summary>
        public void AddUndone(EventHandler handler)
        {
            EventHandler current = undone;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref undone, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from undone.
        /// </summary>
        public void RemoveUndone(EventHandler handler)
        {
            EventHandler current = undone;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref undone, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Notifies undone handlers with the hub as sender.
        /// </summary>
        public void RaiseUndone()
        {
            undone?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the redone notification.
        /// </summary>
        public void AddRedone(EventHandler handler)
        {
            EventHandler current = redone;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref redone, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from redone.
        /// </summary>
        public void RemoveRedone(EventHandler handler)
        {
            EventHandler current = redone;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref redone, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Notifies redone handlers with empty args.
        /// </summary>
        public void RaiseRedone()
        {
            redone?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the import-completed notification.
        /// </summary>
        public void AddImportCompleted(EventHandler<ImportEventArgs> handler)
        {
            EventHandler<ImportEventArgs> current = importCompleted;
            EventHandler<ImportEventArgs> previous;

            do
            {
                previous = current;
                var combined = (EventHandler<ImportEventArgs>)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref importCompleted, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from import-completed.
        /// </summary>
        public void RemoveImportCompleted(EventHandler<ImportEventArgs> handler)
        {
            EventHandler<ImportEventArgs> current = importCompleted;
            EventHandler<ImportEventArgs> previous;

            do
            {
                previous = current;
                var remaining = (EventHandler<ImportEventArgs>)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref importCompleted, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// The caller's args object, null included, is passed through unchanged, and the same
        /// instance reaches every handler.
        /// </summary>
        public void RaiseImportCompleted(ImportEventArgs args)
        {
            importCompleted?.Invoke(this, args);
        }

        /// <summary>
        /// Subscribes to the merged notification.
        /// </summary>
        public void AddMerged(EventHandler handler)
        {
            EventHandler current = merged;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref merged, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from merged.
        /// </summary>
        public void RemoveMerged(EventHandler handler)
        {
            EventHandler current = merged;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref merged, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Carries no merge details; the typed merge notifications below carry them.
        /// </summary>
        public void RaiseMerged()
        {
            merged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the exported notification.
        /// </summary>
        public void AddExported(EventHandler handler)
        {
            EventHandler current = exported;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref exported, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from exported.
        /// </summary>
        public void RemoveExported(EventHandler handler)
        {
            EventHandler current = exported;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref exported, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Notifies exported handlers with the hub as sender.
        /// </summary>
        public void RaiseExported()
        {
            exported?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the validating notification.
        /// </summary>
        public void AddValidating(EventHandler handler)
        {
            EventHandler current = validating;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref validating, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from validating.
        /// </summary>
        public void RemoveValidating(EventHandler handler)
        {
            EventHandler current = validating;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref validating, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Refreshes every name of every loaded person on the caller's thread, then notifies the
        /// handlers, so they see names that have already been refreshed.
        /// </summary>
        public void RaiseValidating()
        {
            // SelectMany flattens each person's Names.Names into one sequence, and ToList fixes
            // that set of names before the first Refresh call. Five people with two names each
            // give ten refreshes.
            var names = FamilyTreeContext.Instance.People.SelectMany(p => p.Names.Names).ToList();

            foreach (var name in names)
            {
                name.Refresh();
            }

            // Runs even when no people are loaded; the refresh loop then does nothing.
            validating?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the committed notification.
        /// </summary>
        public void AddCommitted(EventHandler handler)
        {
            EventHandler current = committed;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref committed, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from committed.
        /// </summary>
        public void RemoveCommitted(EventHandler handler)
        {
            EventHandler current = committed;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref committed, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// The settings relay calls this before RaiseValidating, so committed handlers run before
        /// any name is refreshed.
        /// </summary>
        public void RaiseCommitted()
        {
            committed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the rolled-back notification.
        /// </summary>
        public void AddRolledBack(EventHandler handler)
        {
            EventHandler current = rolledBack;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref rolledBack, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from rolled-back.
        /// </summary>
        public void RemoveRolledBack(EventHandler handler)
        {
            EventHandler current = rolledBack;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref rolledBack, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Notifies rolled-back handlers with empty args.
        /// </summary>
        public void RaiseRolledBack()
        {
            rolledBack?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the file-opened notification.
        /// </summary>
        public void AddFileOpened(EventHandler<PathEventArgs> handler)
        {
            EventHandler<PathEventArgs> current = fileOpened;
            EventHandler<PathEventArgs> previous;

            do
            {
                previous = current;
                var combined = (EventHandler<PathEventArgs>)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref fileOpened, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from file-opened.
        /// </summary>
        public void RemoveFileOpened(EventHandler<PathEventArgs> handler)
        {
            EventHandler<PathEventArgs> current = fileOpened;
            EventHandler<PathEventArgs> previous;

            do
            {
                previous = current;
                var remaining = (EventHandler<PathEventArgs>)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref fileOpened, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Built the same way as RaisePathChanged, but on its own field. The settings relay passes
        /// a property name as the path.
        /// </summary>
        public void RaiseFileOpened(string path)
        {
            var handler = fileOpened;
            // Returns before allocating the args when nobody is subscribed.
            if (handler == null)
            {
                return;
            }

            var args = new PathEventArgs();
            // The path reaches the args only through zmi, as in RaisePathChanged.
            args.zmi(path);
            handler(this, args);
        }

        /// <summary>
        /// Subscribes to the searched notification, which the settings relay raises from two
        /// branches.
        /// </summary>
        public void AddSearched(EventHandler handler)
        {
            EventHandler current = searched;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref searched, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from searched.
        /// </summary>
        public void RemoveSearched(EventHandler handler)
        {
            EventHandler current = searched;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref searched, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Notifies searched handlers with the hub as sender.
        /// </summary>
        public void RaiseSearched()
        {
            searched?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the filtered notification.
        /// </summary>
        public void AddFiltered(EventHandler handler)
        {
            EventHandler current = filtered;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref filtered, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from filtered.
        /// </summary>
        public void RemoveFiltered(EventHandler handler)
        {
            EventHandler current = filtered;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref filtered, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// The settings relay always calls this before RaiseSorted for the same change.
        /// </summary>
        public void RaiseFiltered()
        {
            filtered?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the sorted notification.
        /// </summary>
        public void AddSorted(EventHandler handler)
        {
            EventHandler current = sorted;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref sorted, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from sorted.
        /// </summary>
        public void RemoveSorted(EventHandler handler)
        {
            EventHandler current = sorted;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref sorted, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Notifies sorted handlers with empty args.
        /// </summary>
        public void RaiseSorted()
        {
            sorted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the highlighted notification.
        /// </summary>
        public void AddHighlighted(EventHandler handler)
        {
            EventHandler current = highlighted;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref highlighted, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from highlighted.
        /// </summary>
        public void RemoveHighlighted(EventHandler handler)
        {
            EventHandler current = highlighted;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref highlighted, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// As with RaiseActivated, the caller chooses the sender instead of the hub.
        /// </summary>
        public void RaiseHighlighted(object sender)
        {
            highlighted?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the pinned notification.
        /// </summary>
        public void AddPinned(EventHandler handler)
        {
            EventHandler current = pinned;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref pinned, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from pinned.
        /// </summary>
        public void RemovePinned(EventHandler handler)
        {
            EventHandler current = pinned;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref pinned, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Notifies pinned handlers with the hub as sender.
        /// </summary>
        public void RaisePinned()
        {
            pinned?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to source merges, whose args carry both sources and the merge option.
        /// </summary>
        public void AddSourceMerged(EventHandler<TreeMergeEventArgs> handler)
        {
            EventHandler<TreeMergeEventArgs> current = sourceMerged;
            EventHandler<TreeMergeEventArgs> previous;

            do
            {
                previous = current;
                var combined = (EventHandler<TreeMergeEventArgs>)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref sourceMerged, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from source merges.
        /// </summary>
        public void RemoveSourceMerged(EventHandler<TreeMergeEventArgs> handler)
        {
            EventHandler<TreeMergeEventArgs> current = sourceMerged;
            EventHandler<TreeMergeEventArgs> previous;

            do
            {
                previous = current;
                var remaining = (EventHandler<TreeMergeEventArgs>)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref sourceMerged, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Packs the two sources and the merge option into one TreeMergeEventArgs that every
        /// handler shares.
        /// </summary>
        public void RaiseSourceMerged(Source first, Source second, MergeOption option)
        {
            var handler = sourceMerged;
            // Returns before the args are allocated when there are no subscribers.
            if (handler == null)
            {
                return;
            }

            var args = new TreeMergeEventArgs();
            // first and second are stored through separate setters, so their order in the args
            // follows the parameter order.
            args.SetFirstSource(first);
            args.SetSecondSource(second);
            args.Option = option;
            handler(this, args);
        }

        /// <summary>
        /// Subscribes to repository merges.
        /// </summary>
        public void AddRepositoryMerged(EventHandler<RepositoryMergeEventArgs> handler)
        {
            EventHandler<RepositoryMergeEventArgs> current = repositoryMerged;
            EventHandler<RepositoryMergeEventArgs> previous;

            do
            {
                previous = current;
                var combined = (EventHandler<RepositoryMergeEventArgs>)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref repositoryMerged, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from repository merges.
        /// </summary>
        public void RemoveRepositoryMerged(EventHandler<RepositoryMergeEventArgs> handler)
        {
            EventHandler<RepositoryMergeEventArgs> current = repositoryMerged;
            EventHandler<RepositoryMergeEventArgs> previous;

            do
            {
                previous = current;
                var remaining = (EventHandler<RepositoryMergeEventArgs>)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref repositoryMerged, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Same shape as RaiseSourceMerged, for repositories: the primary and secondary are stored
        /// through setters, and the option is assigned directly.
        /// </summary>
        public void RaiseRepositoryMerged(Repository primary, Repository secondary, MergeOption option)
        {
            var handler = repositoryMerged;
            // Skips building the args entirely when nobody is subscribed.
            if (handler == null)
            {
                return;
            }

            var args = new RepositoryMergeEventArgs();
            args.SetPrimaryRepository(primary);
            args.SetSecondaryRepository(secondary);
            args.Option = option;
            handler(this, args);
        }

        /// <summary>
        /// Subscribes to source attachments.
        /// </summary>
        public void AddSourceAttached(EventHandler<SourceChangedEventArgs> handler)
        {
            EventHandler<SourceChangedEventArgs> current = sourceAttached;
            EventHandler<SourceChangedEventArgs> previous;

            do
            {
                previous = current;
                var combined = (EventHandler<SourceChangedEventArgs>)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref sourceAttached, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from source attachments.
        /// </summary>
        public void RemoveSourceAttached(EventHandler<SourceChangedEventArgs> handler)
        {
            EventHandler<SourceChangedEventArgs> current = sourceAttached;
            EventHandler<SourceChangedEventArgs> previous;

            do
            {
                previous = current;
                var remaining = (EventHandler<SourceChangedEventArgs>)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref sourceAttached, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Wraps the source in a SourceChangedEventArgs through SetSource, only when a handler
        /// exists.
        /// </summary>
        public void RaiseSourceAttached(Source source)
        {
            var handler = sourceAttached;
            if (handler == null)
            {
                return;
            }

            var args = new SourceChangedEventArgs();
            args.SetSource(source);
            handler(this, args);
        }

        /// <summary>
        /// Subscribes to citation attachments.
        /// </summary>
        public void AddCitationAttached(EventHandler<CitationChangedEventArgs> handler)
        {
            EventHandler<CitationChangedEventArgs> current = citationAttached;
            EventHandler<CitationChangedEventArgs> previous;

            do
            {
                previous = current;
                var combined = (EventHandler<CitationChangedEventArgs>)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref citationAttached, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from citation attachments.
        /// </summary>
        public void RemoveCitationAttached(EventHandler<CitationChangedEventArgs> handler)
        {
            EventHandler<CitationChangedEventArgs> current = citationAttached;
            EventHandler<CitationChangedEventArgs> previous;

            do
            {
                previous = current;
                var remaining = (EventHandler<CitationChangedEventArgs>)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref citationAttached, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Wraps the citation through SetCitation in a CitationChangedEventArgs, which is only
        /// created when the list is not null.
        /// </summary>
        public void RaiseCitationAttached(Citation citation)
        {
            var handler = citationAttached;
            if (handler == null)
            {
                return;
            }

            var args = new CitationChangedEventArgs();
            args.SetCitation(citation);
            handler(this, args);
        }

        /// <summary>
        /// Subscribes to source detachments, which use SourceEventArgs rather than the type used
        /// for attachments.
        /// </summary>
        public void AddSourceDetached(EventHandler<SourceEventArgs> handler)
        {
            EventHandler<SourceEventArgs> current = sourceDetached;
            EventHandler<SourceEventArgs> previous;

            do
            {
                previous = current;
                var combined = (EventHandler<SourceEventArgs>)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref sourceDetached, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from source detachments.
        /// </summary>
        public void RemoveSourceDetached(EventHandler<SourceEventArgs> handler)
        {
            EventHandler<SourceEventArgs> current = sourceDetached;
            EventHandler<SourceEventArgs> previous;

            do
            {
                previous = current;
                var remaining = (EventHandler<SourceEventArgs>)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref sourceDetached, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Same early-return shape as RaiseSourceAttached, with SourceEventArgs filled through
        /// SetSource.
        /// </summary>
        public void RaiseSourceDetached(Source source)
        {
            var handler = sourceDetached;
            if (handler == null)
            {
                return;
            }

            var args = new SourceEventArgs();
            args.SetSource(source);
            handler(this, args);
        }

        /// <summary>
        /// Subscribes to citation detachments.
        /// </summary>
        public void AddCitationDetached(EventHandler<CitationEventArgs> handler)
        {
            EventHandler<CitationEventArgs> current = citationDetached;
            EventHandler<CitationEventArgs> previous;

            do
            {
                previous = current;
                var combined = (EventHandler<CitationEventArgs>)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref citationDetached, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from citation detachments.
        /// </summary>
        public void RemoveCitationDetached(EventHandler<CitationEventArgs> handler)
        {
            EventHandler<CitationEventArgs> current = citationDetached;
            EventHandler<CitationEventArgs> previous;

            do
            {
                previous = current;
                var remaining = (EventHandler<CitationEventArgs>)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref citationDetached, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Sets Citation through an object initializer. With the null-conditional call, the args
        /// are not even constructed when no handler is subscribed.
        /// </summary>
        public void RaiseCitationDetached(Citation citation)
        {
            citationDetached?.Invoke(this, new CitationEventArgs { Citation = citation });
        }

        /// <summary>
        /// Subscribes to the connected notification.
        /// </summary>
        public void AddConnected(EventHandler handler)
        {
            EventHandler current = connected;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref connected, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from connected.
        /// </summary>
        public void RemoveConnected(EventHandler handler)
        {
            EventHandler current = connected;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref connected, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Raised by the settings relay for key 161596.
        /// </summary>
        public void RaiseConnected()
        {
            connected?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the disconnected notification.
        /// </summary>
        public void AddDisconnected(EventHandler handler)
        {
            EventHandler current = disconnected;
            EventHandler previous;

            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref disconnected, combined, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Unsubscribes from disconnected; removing the last handler leaves the field null.
        /// </summary>
        public void RemoveDisconnected(EventHandler handler)
        {
            EventHandler current = disconnected;
            EventHandler previous;

            do
            {
                previous = current;
                var remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref disconnected, remaining, previous);
            } while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// The settings relay calls this before raising a path change with a null path, so
        /// disconnected handlers always run first in that branch.
        /// </summary>
        public void RaiseDisconnected()
        {
            disconnected?.Invoke(this, EventArgs.Empty);
        }
    }
}
