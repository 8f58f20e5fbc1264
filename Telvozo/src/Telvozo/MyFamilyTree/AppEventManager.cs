/*
 * Holds one shared hub of application events, created on first use of Instance. Its constructor
 * subscribes to changes in the stored settings and to language changes. Settings changes are
 * routed by property name into group events such as chart, map, name or photo settings. Every
 * other event is raised by callers through the matching On or Notify method, and handlers run
 * synchronously on the caller's thread. The name refresh fans work out across threads, but it
 * finishes before its event is raised.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Telvozo.MyFamilyTreeLocalization;

namespace Telvozo.MyFamilyTree
{
    internal sealed partial class AppEventManager
    {
        /// <summary>
        /// Each id is resolved through GetText to a person property name. On a language change
        /// every person gets one notification per id, so four per person.
        /// </summary>
        private static readonly int[] PersonDisplayPropertyIds = { 23124, 23176, 23226, 23278 };

        /// <summary>
        /// Any setting whose name starts with this text is treated as a report setting. It returns
        /// early, so it is never tested against the groups below.
        /// </summary>
        private const int ReportSettingPrefixId = 23328;

        /// <summary>
        /// A change to any setting in this group raises ChartSettingsChanged and then
        /// LayoutChanged, in that order.
        /// </summary>
        private static readonly int[] ChartSettingIds =
        {
            23348, 23398, 23460, 23512, 23554, 23612, 23684, 23764, 23828, 23884, 23930, 23990, 24058, 24110
        };

        private static readonly int[] MapSettingIds = { 24154, 24214, 24262, 24298, 24352, 24396 };

        private static readonly int[] ToolbarSettingIds = { 24438, 24460, 24490 };

        /// <summary>
        /// Name settings raise DateSettingsChanged first and NameSettingsChanged second, so date
        /// listeners have already run when names are refreshed.
        /// </summary>
        private static readonly int[] NameSettingIds = { 24514, 24552 };

        private static readonly int[] DisplaySettingIds =
        {
            24606, 24652, 24710, 24754, 24814, 24858, 24918, 24964, 25018, 25074, 25134, 25186, 25236, 25276,
            25332, 25372, 25414, 25456, 25496, 25554, 25592, 25662, 25700, 25740, 25778, 25816, 25854, 25890
        };

        /// <summary>
        /// Unlike the array groups, this id and ReportSettingId are compared by exact equality
        /// against a single resolved name.
        /// </summary>
        private const int CalendarSettingId = 25944;

        private const int ReportSettingId = 25976;

        private static readonly int[] StatisticsSettingIds = { 26002, 26028, 26062, 26082 };

        private static readonly int[] DateSettingIds = { 26116, 26162 };

        private static readonly int[] PhotoSettingIds = { 26216, 26264, 26308, 26360, 26392, 26414, 26434 };

        /// <summary>
        /// Backing field for Instance. It stays null until the first read of Instance, so the
        /// constructor's subscriptions do not exist before then.
        /// </summary>
        private static AppEventManager instance;

        public static AppEventManager Instance
        {
            // Creates the instance on the first read and returns the same object on later reads.
            get { return instance ?? (instance = new AppEventManager()); }
        }

        private AppEventManager()
        {
            dwo(this);
            // Nothing in this class removes these two subscriptions, so they stay active for the
            // life of the shared instance.
            Properties.Settings.Default.PropertyChanged += OnSettingsPropertyChanged;
            LocalizationManager.LanguageChanged += OnLanguageChanged;
        }

        internal static void dwo(object instance)
        {
        }

        /// <summary>
        /// Every name comparison in this class goes through this lookup. The result of appo is cast
        /// to string, and the cast throws InvalidCastException if the object is not a string.
        /// </summary>
        private static string GetText(int id)
        {
            return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
        }

        private static bool IsOneOf(string propertyName, int[] ids)
        {
            // Resolves the ids one at a time and stops at the first match. A property in none of
            // the groups resolves every id of each group tested, about seventy lookups in all.
            return ids.Any(id => propertyName == GetText(id));
        }

        private void OnLanguageChanged(object sender, EventArgs e)
        {
            // Works through Data.Instance.People on the calling thread. For example, 10 people
            // produce 40 OnPropertyChanged calls.
            foreach (Person person in Data.Instance.People)
            {
                foreach (int id in PersonDisplayPropertyIds)
                {
                    person.OnPropertyChanged(GetText(id));
                }
            }
        }

        private static void OnSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The static handler reaches the singleton through Instance, which the constructor has
            // already assigned by the time any setting can change.
            string propertyName = e.PropertyName;

            // The prefix test runs before the group tests. A matching property name is passed on
            // as the category, so report listeners can tell which setting changed.
            if (propertyName.StartsWith(GetText(ReportSettingPrefixId)))
            {
                Instance.OnReportSettingsChanged(propertyName);
                return;
            }

            // The else-if chain raises only the first group that matches. A name listed in two
            // arrays reaches only the earlier group, and a name in none of them raises nothing.
            if (IsOneOf(propertyName, ChartSettingIds))
            {
                Instance.OnChartSettingsChanged();
                Instance.OnLayoutChanged();
            }
            else if (IsOneOf(propertyName, MapSettingIds))
            {
                Instance.OnMapSettingsChanged();
            }
            else if (IsOneOf(propertyName, ToolbarSettingIds))
            {
                Instance.OnToolbarSettingsChanged();
            }
            else if (IsOneOf(propertyName, NameSettingIds))
            {
                Instance.OnDateSettingsChanged();
                Instance.OnNameSettingsChanged();
            }
            else if (IsOneOf(propertyName, DisplaySettingIds))
            {
                Instance.OnDisplaySettingsChanged();
            }
            else if (propertyName == GetText(CalendarSettingId))
            {
                Instance.OnCalendarSettingsChanged();
            }
            else if (propertyName == GetText(ReportSettingId))
            {
                // The exact report setting passes null as the category, the same value as the
                // parameter's default, unlike the prefixed names, which pass their own name.
                Instance.OnReportSettingsChanged(null);
            }
            else if (IsOneOf(propertyName, StatisticsSettingIds))
            {
                Instance.OnStatisticsSettingsChanged();
            }
            else if (IsOneOf(propertyName, DateSettingIds))
            {
                Instance.OnDateSettingsChanged();
            }
            else if (IsOneOf(propertyName, PhotoSettingIds))
            {
                Instance.OnPhotoSettingsChanged();
            }
        }

        internal event EventHandler TreeChanged;

        internal void OnTreeChanged()
        {
            // The null-conditional call reads the delegate once and does nothing when no handler
            // is attached. The event arguments are then not built at all.
            TreeChanged?.Invoke(this, EventArgs.Empty);
        }

        internal event EventHandler<ReportSettingsChangedEventArgs> ReportSettingsChanged;

        internal void OnReportSettingsChanged(string propertyName = null)
        {
            // Copies the delegate before the null test so a handler removed in between cannot
            // cause a null call. When there are no subscribers, no arguments object is allocated.
            EventHandler<ReportSettingsChangedEventArgs> handler = ReportSettingsChanged;
            if (handler == null) return;

            ReportSettingsChangedEventArgs args = new ReportSettingsChangedEventArgs();
            // Category carries either a prefixed setting name or null. Handlers must accept null
            // as meaning the single report setting or an unspecified change.
            args.Category = propertyName;
            handler(this, args);
        }

        internal event EventHandler TreeLoaded;

        internal void OnTreeLoaded()
        {
            TreeLoaded?.Invoke(this, EventArgs.Empty);
        }

        internal event EventHandler TreeSaved;

        internal void OnTreeSaved()
        {
            TreeSaved?.Invoke(this, EventArgs.Empty);
        }

        internal event EventHandler TreeClosed;

        internal void OnTreeClosed()
        {
            TreeClosed?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler PeopleChanged;

        public void OnPeopleChanged()
        {
            PeopleChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler PersonSelected;

        public void OnPersonSelected(object sender)
        {
            // This event and PersonEdited, PersonAdded, SpouseAdded and ChildAdded pass the
            // caller's sender instead of this. Handlers can then see which view or control started
            // the change.
            PersonSelected?.Invoke(sender, EventArgs.Empty);
        }

        public event EventHandler<FamilyEventArgs> SpouseAdded;

        public void OnSpouseAdded(object sender, Person spouse)
        {
            SpouseAdded?.Invoke(sender, new FamilyEventArgs { Spouse = spouse });
        }

        public event EventHandler<FamilyEventArgs> PersonAdded;

        public void OnPersonAdded(object sender, Person person)
        {
            PersonAdded?.Invoke(sender, new FamilyEventArgs { Person = person });
        }

        public event EventHandler<FamilyEventArgs> ChildAdded;

        public void OnChildAdded(object sender, Person child, Person spouse)
        {
            // Both people travel in one args object. The Person field is left unset for child
            // additions.
            ChildAdded?.Invoke(sender, new FamilyEventArgs { Child = child, Spouse = spouse });
        }

        internal event EventHandler TreeCleared;

        internal void OnTreeCleared()
        {
            TreeCleared?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler FamiliesChanged;

        public void OnFamiliesChanged()
        {
            FamiliesChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler EventsChanged;

        public void OnEventsChanged()
        {
            EventsChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler CalendarSettingsChanged;

        public void OnCalendarSettingsChanged()
        {
            CalendarSettingsChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler DateSettingsChanged;

        public void OnDateSettingsChanged()
        {
            DateSettingsChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler DateFormatterUpdated;

        public void OnDateFormatterUpdated()
        {
            DateFormatterUpdated?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler PhotoSettingsChanged;

        public void OnPhotoSettingsChanged()
        {
            PhotoSettingsChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler NameSettingsChanged;

        public void OnNameSettingsChanged()
        {
            // The people are split into batches sized by the processor count, and ToList builds
            // them all before Parallel.ForEach starts. ForEach blocks until every batch is done.
            Parallel.ForEach(
                LinqExtensions.Batch(Data.Instance.People, ParallelOptionsHelper.GetProcessorCount()).ToList(),
                ParallelOptionsHelper.Options,
                batch =>
                {
                    // Each batch runs on one worker, so persons in different batches are handled
                    // concurrently. person.RefreshNames must not touch shared state without its own
                    // locking.
                    foreach (Person person in batch)
                    {
                        person.RefreshNames();
                    }
                });

            // Raised only after every person's names have been refreshed, so handlers see the
            // updated names.
            NameSettingsChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler SourcesChanged;

        public void OnSourcesChanged()
        {
            SourcesChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler RepositoriesChanged;

        public void OnRepositoriesChanged()
        {
            RepositoriesChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler<ZoomChangedEventArgs> ZoomChanged;

        public void OnZoomChanged(ZoomChangedEventArgs e)
        {
            ZoomChanged?.Invoke(this, e);
        }

        public event EventHandler CitationsChanged;

        public void OnCitationsChanged()
        {
            CitationsChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler PlacesChanged;

        public void OnPlacesChanged()
        {
            PlacesChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler LayoutChanged;

        public void OnLayoutChanged()
        {
            LayoutChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler ChartSettingsChanged;

        public void OnChartSettingsChanged()
        {
            ChartSettingsChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler MapSettingsChanged;

        public void OnMapSettingsChanged()
        {
            MapSettingsChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler ToolbarSettingsChanged;

        public void OnToolbarSettingsChanged()
        {
            ToolbarSettingsChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler DisplayRefresh;

        public void OnDisplayRefresh()
        {
            DisplayRefresh?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised before the current view is switched, so listeners can commit pending edits.
        /// </summary>
        public event EventHandler ViewChanging;

        public void NotifyViewChanging()
        {
            // Raised synchronously, so every handler, including any that commits pending edits,
            // returns before the caller goes on to switch the view.
            ViewChanging?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler DisplaySettingsChanged;

        public void OnDisplaySettingsChanged()
        {
            DisplaySettingsChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler NotesChanged;

        public void OnNotesChanged()
        {
            NotesChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler PersonEdited;

        public void OnPersonEdited(object sender)
        {
            PersonEdited?.Invoke(sender, EventArgs.Empty);
        }

        public event EventHandler StatisticsSettingsChanged;

        public void OnStatisticsSettingsChanged()
        {
            StatisticsSettingsChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler<ReplaceSourceEventArgs> SourceReplaced;

        public void OnSourceReplaced(Source oldSource, Source newSource)
        {
            // Old and new are passed together so a single handler can redirect every reference
            // from the replaced source to its successor. The same pattern is used for
            // repositories.
            EventHandler<ReplaceSourceEventArgs> handler = SourceReplaced;
            if (handler == null) return;

            ReplaceSourceEventArgs args = new ReplaceSourceEventArgs();
            args.SourceToReplace = oldSource;
            args.Source = newSource;
            handler(this, args);
        }

        public event EventHandler<ReplaceRepositoryEventArgs> RepositoryReplaced;

        public void OnRepositoryReplaced(Repository oldRepository, Repository newRepository)
        {
            EventHandler<ReplaceRepositoryEventArgs> handler = RepositoryReplaced;
            if (handler == null) return;

            ReplaceRepositoryEventArgs args = new ReplaceRepositoryEventArgs();
            args.RepositoryToReplace = oldRepository;
            args.Repository = newRepository;
            handler(this, args);
        }

        public event EventHandler<EditSourceEventArgs> EditSourceRequested;

        public void OnEditSourceRequested(Source source)
        {
            EventHandler<EditSourceEventArgs> handler = EditSourceRequested;
            if (handler == null) return;

            EditSourceEventArgs args = new EditSourceEventArgs();
            args.Source = source;
            handler(this, args);
        }

        public event EventHandler<CitationLinksChangedEventArgs> CitationLinksChanged;

        public void OnCitationLinksChanged(Citation citation)
        {
            EventHandler<CitationLinksChangedEventArgs> handler = CitationLinksChanged;
            if (handler == null) return;

            CitationLinksChangedEventArgs args = new CitationLinksChangedEventArgs();
            args.Citation = citation;
            handler(this, args);
        }

        public event EventHandler<CitationSourceChangedEventArgs> CitationSourceChanged;

        public void OnCitationSourceChanged(Source source)
        {
            EventHandler<CitationSourceChangedEventArgs> handler = CitationSourceChanged;
            if (handler == null) return;

            CitationSourceChangedEventArgs args = new CitationSourceChangedEventArgs();
            args.Source = source;
            handler(this, args);
        }

        public event EventHandler<CitationPageChangedEventArgs> CitationPageChanged;

        public void OnCitationPageChanged(Citation citation)
        {
            // The object initializer sits inside the null-conditional call, so the arguments are
            // built only when a handler exists. This matches the explicit null tests above.
            CitationPageChanged?.Invoke(this, new CitationPageChangedEventArgs { Citation = citation });
        }
    }
}
