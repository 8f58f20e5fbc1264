/*
 * Decides whether people, their birth and death details, single facts, spouse relationships and
 * packaged files may be shown. It combines each item's Privacy.IsPrivate flag and the person's
 * IsLiving flag with a user setting picked from the current application view or action.
 * HidePrivateInformation and HideLivingPeople map ApplicationNavigation's CurrentView, then its
 * CurrentAction, to one Settings.Default flag each. IsPersonVisible is the gate that the birth,
 * death, lifespan and fact checks consult; the birth and death checks then pass Birth or Death to
 * IsFactVisible. The static constructor builds the tag lists once, and the nested classes supply
 * the predicates that the LINQ Where calls use.
 */
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTree.Properties;
using Telvozo.Stubs;
using Telvozo.Watchers;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace MyFamilyTree.Licensing
{
    internal static partial class PrivacyVisibility
    {
        /// <summary>
        /// Typed as object but holds a one-element string array; callers cast it to
        /// IEnumerable&lt;string&gt; before handing it to GetFactsWithModifier as the first tag
        /// list.
        /// </summary>
        private static readonly object m_RuleBridge;
        /// <summary>
        /// Second one-element tag list, filled in the static constructor like m_RuleBridge and read
        /// the same way.
        /// </summary>
        private static readonly object _IndexerBridge;

        /// <summary>
        /// Returns a lazy Where sequence over the person's AllIndividualFacts. The predicate keeps
        /// a primary fact whose tag is in tags and whose display date is exact or a valid range;
        /// when allowCustomAge is true, it also keeps one with a Custom, Blank-prefixed age. Both
        /// callers pass true and call ToList at once, so the captured holder is read only during
        /// that enumeration.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.Fact> GetFactsWithModifier(object person, System.Collections.Generic.IEnumerable<string> tags, bool allowCustomAge)
        {
            // The holder object carries the tag list and the flag into ReadIdentifier, because
            // Where takes only a one-argument predicate.
            ReponseInitializerAuth a = new ReponseInitializerAuth();
            a.tags = tags;
            a.m_PublisherAuthentication = allowCustomAge;
            // The cast throws InvalidCastException if person is not a Person; callers reach this
            // only after IsPersonVisible has accepted the same object.
            return ((Telvozo.MyFamilyTree.Person)person).AllIndividualFacts.Where(a.ReadIdentifier);
        }

        /// <summary>
        /// Decides whether a person's birth side may be shown. If the person fails
        /// IsPersonVisible, the answer is false. A living person is judged only by the Birth
        /// fact. A deceased person is judged by the Death fact when there is a dated death fact and
        /// a custom-age death fact; otherwise by the Birth fact. The privacy of whichever fact is
        /// chosen, checked through IsFactVisible, decides the answer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsBirthInformationVisible(object person, bool checkDates = false)
        {
            if (!ValidateSupportedRule(person))
            {
                return false;
            }
            // Both lists already hold only primary, tagged facts that are either dated or carry a
            // Custom, Blank-prefixed age. The three lists below then split them by which of those
            // two conditions they meet.
            System.Collections.Generic.List<Telvozo.MyFamilyTree.Fact> birthFacts = GetFactsWithModifier(person, (System.Collections.Generic.IEnumerable<string>)m_RuleBridge, true).ToList();
            System.Collections.Generic.List<Telvozo.MyFamilyTree.Fact> deathFacts = GetFactsWithModifier(person, (System.Collections.Generic.IEnumerable<string>)_IndexerBridge, true).ToList();
            // Each predicate delegate is built on first use and cached in a static field, so later
            // calls reuse it instead of allocating a new one.
            System.Collections.Generic.List<Telvozo.MyFamilyTree.Fact> datedBirthFacts = birthFacts.Where(ValuePublisherStub._AnnotationAuthentication ?? (ValuePublisherStub._AnnotationAuthentication = ValuePublisherStub._CodeAuthentication.InstantiateIdentifier)).ToList();
            System.Collections.Generic.List<Telvozo.MyFamilyTree.Fact> customAgeDeathFacts = deathFacts.Where(ValuePublisherStub.m_StubAuthentication ?? (ValuePublisherStub.m_StubAuthentication = ValuePublisherStub._CodeAuthentication.InterruptIdentifier)).ToList();
            System.Collections.Generic.List<Telvozo.MyFamilyTree.Fact> datedDeathFacts = deathFacts.Where(ValuePublisherStub.m_ParamAuthentication ?? (ValuePublisherStub.m_ParamAuthentication = ValuePublisherStub._CodeAuthentication.CheckIdentifier)).ToList();
            // A living person has no death side, so only a dated fact from the first tag list can
            // lead to a privacy check.
            if (ReflectSupportedRule(person))
            {
                if (datedBirthFacts.Any())
                {
                    return IncludeSupportedRule(person, ResetSupportedRule(person));
                }
            }
            else
            {
                // Both lists must be non-empty. For example, one death fact with an exact date
                // plus one with a Custom age and Blank prefix qualifies, and so does a single fact
                // that meets both tests; a death fact with only a vague date does not.
                if (datedDeathFacts.Any() && customAgeDeathFacts.Any())
                {
                    return IncludeSupportedRule(person, ConnectSupportedRule(person));
                }
                // Reached by a deceased person without the death pair above; a dated fact from the
                // first tag list still lets the Birth fact's privacy decide.
                if (datedBirthFacts.Any())
                {
                    return IncludeSupportedRule(person, ResetSupportedRule(person));
                }
            }
            // No qualifying fact was found. Without checkDates the answer is false; with it, the
            // answer depends only on the date text and no fact privacy is checked.
            if (!checkDates)
            {
                return false;
            }
            // The null-conditional chain gives null when Birth or its FactDate is missing.
            // QuerySupportedRule(null) is true, so such a person gets false here.
            string text = ((Telvozo.MyFamilyTree.Person)person).Birth?.FactDate?.TextSummary;
            return !QuerySupportedRule(text);
        }

        /// <summary>
        /// Decides whether a person's death side may be shown. A person who fails
        /// IsPersonVisible, or who is living, always gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsDeathInformationVisible(object person, bool checkDates = false)
        {
            if (!ValidateSupportedRule(person))
            {
                return false;
            }
            // A living person is never shown with death information, whatever the settings say.
            if (ReflectSupportedRule(person))
            {
                return false;
            }
            System.Collections.Generic.List<Telvozo.MyFamilyTree.Fact> birthFacts = GetFactsWithModifier(person, (System.Collections.Generic.IEnumerable<string>)m_RuleBridge, true).ToList();
            System.Collections.Generic.List<Telvozo.MyFamilyTree.Fact> deathFacts = GetFactsWithModifier(person, (System.Collections.Generic.IEnumerable<string>)_IndexerBridge, true).ToList();
            System.Collections.Generic.List<Telvozo.MyFamilyTree.Fact> datedBirthFacts = birthFacts.Where(ValuePublisherStub.m_BridgeAuthentication ?? (ValuePublisherStub.m_BridgeAuthentication = ValuePublisherStub._CodeAuthentication.IncludeIdentifier)).ToList();
            System.Collections.Generic.List<Telvozo.MyFamilyTree.Fact> customAgeDeathFacts = deathFacts.Where(ValuePublisherStub.m_SchemaAuthentication ?? (ValuePublisherStub.m_SchemaAuthentication = ValuePublisherStub._CodeAuthentication.UpdateIdentifier)).ToList();
            System.Collections.Generic.List<Telvozo.MyFamilyTree.Fact> datedDeathFacts = deathFacts.Where(ValuePublisherStub.m_ServiceAuthentication ?? (ValuePublisherStub.m_ServiceAuthentication = ValuePublisherStub._CodeAuthentication.CallIdentifier)).ToList();
            // When a dated fact is in the first list and a custom-age fact is in the second, both
            // Birth and Death privacy must pass. A private Birth fact therefore hides the death
            // side too, as long as private information is hidden.
            if (datedBirthFacts.Any() && customAgeDeathFacts.Any())
            {
                if (!IncludeSupportedRule(person, ResetSupportedRule(person)))
                {
                    return false;
                }
                return IncludeSupportedRule(person, ConnectSupportedRule(person));
            }
            // With no such pair, a dated fact in the second list alone lets the Death fact's
            // privacy decide.
            if (datedDeathFacts.Any())
            {
                return IncludeSupportedRule(person, ConnectSupportedRule(person));
            }
            // checkDates widens the answer only when no qualifying fact exists; the default false
            // keeps the result tied to fact privacy.
            if (!checkDates)
            {
                return false;
            }
            // Same fallback as in IsBirthInformationVisible, but it reads the Death date text.
            return !QuerySupportedRule(((Telvozo.MyFamilyTree.Person)person).Death?.FactDate?.TextSummary);
        }

        /// <summary>
        /// Both inner calls pass checkDates as false, so a lifespan is shown only when qualifying
        /// facts exist and their privacy checks pass. Date text alone is never enough.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsLifespanVisible(object person)
        {
            if (!ValidateSupportedRule(person))
            {
                return false;
            }
            // For a living person the lifespan is just the birth side; IsDeathInformationVisible
            // would return false for every living person.
            if (ReflectSupportedRule(person))
            {
                return IsBirthInformationVisible(person, false);
            }
            // A deceased person needs both sides visible. The birth check runs first, so a hidden
            // birth side skips the death lists entirely.
            if (!IsBirthInformationVisible(person, false))
            {
                return false;
            }
            return IsDeathInformationVisible(person, false);
        }

        /// <summary>
        /// Returns false for null. A private person is hidden only while the current view or action
        /// hides private information. Any remaining deceased person is shown, and a living one is
        /// shown unless living people are hidden.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsPersonVisible(object person)
        {
            if (person == null)
            {
                return false;
            }
            // The person's own privacy is tested before the living test. For example, a private,
            // deceased person is hidden only when HidePrivateInformation returns true.
            if (DisableSupportedRule(TestSupportedRule(person)) && CollectSupportedRule())
            {
                return false;
            }
            // A person who is not living passes at this point, even if private, once the check
            // above has let them through.
            if (!ReflectSupportedRule(person))
            {
                return true;
            }
            // For a living person the result is the inverse of the living-people setting that
            // HideLivingPeople picks for the current view or action.
            return !FlushSupportedRule();
        }

        /// <summary>
        /// Fails for a null fact or a hidden person. A family fact is also hidden when the
        /// relationship that holds it, or the spouse on it, is hidden. Finally, the fact's own
        /// privacy flag decides, the same way as for relationships.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsFactVisible(object person, object fact)
        {
            // The holder carries the fact into PushIdentifier for the Where over the person's
            // spouse relationships. The cast throws if fact is a non-null object of another type.
            ImporterSchemaDeSerializer importer = new ImporterSchemaDeSerializer();
            importer._ErrorAuthentication = (Telvozo.MyFamilyTree.Fact)fact;
            if (importer._ErrorAuthentication == null)
            {
                return false;
            }
            if (!ValidateSupportedRule(person))
            {
                return false;
            }
            // Only Family and FamilyLDS facts belong to spouse relationships; every other type
            // skips straight to the fact's own privacy test.
            Telvozo.MyFamilyTree.FactType factType = SortSupportedRule(importer._ErrorAuthentication);
            if (factType == Telvozo.MyFamilyTree.FactType.Family || factType == Telvozo.MyFamilyTree.FactType.FamilyLDS)
            {
                // FirstOrDefault gives null when no relationship holds the fact.
                // IsRelationshipVisible(null) is then false, so the fact is hidden whenever private
                // information is hidden.
                Telvozo.MyFamilyTree.SpouseRelationship relationship = ((Telvozo.MyFamilyTree.Person)person).SpouseRelationships.Where(importer.PushIdentifier).FirstOrDefault();
                // The short-circuit keeps RelationTo from being read when relationship is null.
                // RelationTo must pass the full IsPersonVisible test, so a living spouse can hide
                // the fact under the living-people setting. Even then, the fact is hidden only
                // when HidePrivateInformation also returns true.
                if ((!VisitSupportedRule(relationship) || !ValidateSupportedRule(relationship.RelationTo)) && CollectSupportedRule())
                {
                    return false;
                }
            }
            // A non-private fact is shown; a private one is shown only when the current view or
            // action does not hide private information.
            if (!DisableSupportedRule(GetSupportedRule(importer._ErrorAuthentication)))
            {
                return true;
            }
            return !CollectSupportedRule();
        }

        /// <summary>
        /// Null gives false. Otherwise only the relationship's own Privacy flag and
        /// HidePrivateInformation decide; neither partner is checked here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsRelationshipVisible(object relationship)
        {
            if (relationship == null)
            {
                return false;
            }
            if (!DisableSupportedRule(SearchSupportedRule(relationship)))
            {
                return true;
            }
            return !CollectSupportedRule();
        }

        /// <summary>
        /// Null gives false. When forPrinting is set, a private file is hidden as soon as the
        /// printing hide-private setting is on, whatever view or action is current. Otherwise a
        /// private file follows HidePrivateInformation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsFileVisible(object file, bool forPrinting = false)
        {
            if (file == null)
            {
                return false;
            }
            // The && chain reads the setting before the file's privacy, so PushSupportedRule runs
            // only when forPrinting is true and the printing flag is set.
            if (forPrinting && ComputeSupportedRule(SetupSupportedRule()) && DisableSupportedRule(PushSupportedRule(file)))
            {
                return false;
            }
            // Non-private files are always shown, even when printing.
            if (!DisableSupportedRule(PushSupportedRule(file)))
            {
                return true;
            }
            return !CollectSupportedRule();
        }

        /// <summary>
        /// The view is checked first, and a mapped view wins over any action. Timeline, Places,
        /// Reports and Sources use the reports flag. The two story views use the printing flag. Any
        /// other view falls through to the action switch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal static bool HidePrivateInformation()
        {
            // ApplicationNavigation.Instance is fetched anew for each switch, so view and action
            // are read at the time of the call.
            ApplicationNavigation.AppView currentView = FillSupportedRule(RunSupportedRule());
            switch (currentView)
            {
                case ApplicationNavigation.AppView.Timeline:
                case ApplicationNavigation.AppView.Places:
                case ApplicationNavigation.AppView.Reports:
                case ApplicationNavigation.AppView.Sources:
                    return PrintSupportedRule(SetupSupportedRule());
                case ApplicationNavigation.AppView.PersonPhotosAndStoryView:
                case ApplicationNavigation.AppView.StoryView:
                    return ComputeSupportedRule(SetupSupportedRule());
            }
            // Only reached for unmapped views. For example, the Multimedia view with the Image
            // action uses the image flag here, while HideLivingPeople maps Multimedia to the
            // printing flag.
            ApplicationNavigation.AppAction currentAction = SelectSupportedRule(RunSupportedRule());
            switch (currentAction)
            {
                case ApplicationNavigation.AppAction.CSV:
                    return LogoutSupportedRule(SetupSupportedRule());
                case ApplicationNavigation.AppAction.Reports:
                    return PrintSupportedRule(SetupSupportedRule());
                case ApplicationNavigation.AppAction.Image:
                    return SetSupportedRule(SetupSupportedRule());
                case ApplicationNavigation.AppAction.Printing:
                    return ComputeSupportedRule(SetupSupportedRule());
                // Any other action hides nothing, so IsPersonVisible, IsFactVisible,
                // IsRelationshipVisible and IsFileVisible show private items in that state.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Same mapping as HidePrivateInformation, but it reads the hide-living-people settings.
        /// Multimedia is mapped here as well, to the printing setting.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal static bool HideLivingPeople()
        {
            ApplicationNavigation.AppView currentView = FillSupportedRule(RunSupportedRule());
            switch (currentView)
            {
                case ApplicationNavigation.AppView.Timeline:
                case ApplicationNavigation.AppView.Places:
                case ApplicationNavigation.AppView.Reports:
                case ApplicationNavigation.AppView.Sources:
                    return StartSupportedRule(SetupSupportedRule());
                case ApplicationNavigation.AppView.PersonPhotosAndStoryView:
                case ApplicationNavigation.AppView.StoryView:
                case ApplicationNavigation.AppView.Multimedia:
                    return ResolveSupportedRule(SetupSupportedRule());
            }
            // As in HidePrivateInformation, this switch runs only when the view is not listed
            // above, and an unlisted action yields false.
            ApplicationNavigation.AppAction currentAction = SelectSupportedRule(RunSupportedRule());
            switch (currentAction)
            {
                case ApplicationNavigation.AppAction.CSV:
                    return NewSupportedRule(SetupSupportedRule());
                case ApplicationNavigation.AppAction.Reports:
                    return StartSupportedRule(SetupSupportedRule());
                case ApplicationNavigation.AppAction.Image:
                    return ReadSupportedRule(SetupSupportedRule());
                case ApplicationNavigation.AppAction.Printing:
                    return ResolveSupportedRule(SetupSupportedRule());
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns true without any dialog when the prompt setting is off. Otherwise it shows a
        /// modal dialog owned by the main window and returns its DialogResult. WPF leaves that null
        /// if the window closes without a result, so callers must tell null apart from true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Nullable<bool> TestPrintPrivacyDialog()
        {
            if (!Settings.Default.Printing_Prompt)
            {
                return true;
            }
            PrintPrivacyDialogWindow printPrivacyDialogWindow = new PrintPrivacyDialogWindow();
            // Setting Owner keeps the dialog above and centred on the main window;
            // Application.Current.MainWindow must already exist when this runs.
            printPrivacyDialogWindow.Owner = Application.Current.MainWindow;
            return printPrivacyDialogWindow.ShowDialog();
        }

        /// <summary>
        /// MapSupportedRule runs before the tag arrays are built. Each array holds exactly one tag,
        /// which GetFactsWithModifier matches with Contains.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static PrivacyVisibility()
        {
            MapSupportedRule();
            // The looked-up object is cast to string, so the cast throws if the lookup returns
            // another type; a null result would leave a null tag in the array.
            m_RuleBridge = new string[1] { (string)ManageSupportedRule(45636) };
            _IndexerBridge = new string[1] { (string)ManageSupportedRule(45648) };
        }

        /// <summary>
        /// The one-line helpers below cast an object argument to the concrete model or Settings
        /// type and read one member. A wrong type throws InvalidCastException, and a null argument
        /// throws when the member is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ValidateSupportedRule(object a)
        {
            return IsPersonVisible(a);
        }

        /// <summary>
        /// Used by every visibility check to split living from deceased people.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReflectSupportedRule(object a)
        {
            return ((Telvozo.MyFamilyTree.Person)a).IsLiving;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResetSupportedRule(object a)
        {
            return (object)((Telvozo.MyFamilyTree.Person)a).Birth;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IncludeSupportedRule(object a, object b)
        {
            return IsFactVisible(a, b);
        }

        /// <summary>
        /// True for null, empty or whitespace-only text; the cast throws if a non-string is passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool QuerySupportedRule(object a)
        {
            return string.IsNullOrWhiteSpace((string)a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConnectSupportedRule(object a)
        {
            return (object)((Telvozo.MyFamilyTree.Person)a).Death;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FindSupportedRule()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UpdateSupportedRule()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TestSupportedRule(object a)
        {
            return (object)((Telvozo.MyFamilyTree.Person)a).Privacy;
        }

        /// <summary>
        /// Works for the Privacy object of a person, fact, relationship or packaged file alike.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DisableSupportedRule(object a)
        {
            return ((Telvozo.MyFamilyTree.Privacy)a).IsPrivate;
        }

        /// <summary>
        /// Delegates to the view and action mapping, so the result can change between calls as the
        /// user navigates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CollectSupportedRule()
        {
            return HidePrivateInformation();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FlushSupportedRule()
        {
            return HideLivingPeople();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.FactType SortSupportedRule(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)a).FactType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VisitSupportedRule(object a)
        {
            return IsRelationshipVisible(a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSupportedRule(object a)
        {
            return (object)((Telvozo.MyFamilyTree.Fact)a).Privacy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SearchSupportedRule(object a)
        {
            return (object)((Telvozo.MyFamilyTree.SpouseRelationship)a).Privacy;
        }

        /// <summary>
        /// Returns the shared Settings.Default instance, so every flag read in the mappings
        /// reflects the current user settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetupSupportedRule()
        {
            return Settings.Default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ComputeSupportedRule(object a)
        {
            return ((Settings)a).Printing_HidePrivateInformation;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PushSupportedRule(object a)
        {
            return (object)((Telvozo.MyFamilyTree.PackagedFile)a).Privacy;
        }

        /// <summary>
        /// Returns the shared ApplicationNavigation singleton whose CurrentView and CurrentAction
        /// drive both mappings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RunSupportedRule()
        {
            return (object)ApplicationNavigation.Instance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ApplicationNavigation.AppView FillSupportedRule(object a)
        {
            return ((ApplicationNavigation)a).CurrentView;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PrintSupportedRule(object a)
        {
            return ((Settings)a).Reports_HidePrivateInformation;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ApplicationNavigation.AppAction SelectSupportedRule(object a)
        {
            return ((ApplicationNavigation)a).CurrentAction;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool LogoutSupportedRule(object a)
        {
            return ((Settings)a).CSV_HidePrivateInformation;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SetSupportedRule(object a)
        {
            return ((Settings)a).Image_HidePrivateInformation;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StartSupportedRule(object a)
        {
            return ((Settings)a).Reports_HideLivingPeople;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ResolveSupportedRule(object a)
        {
            return ((Settings)a).Printing_HideLivingPeople;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool NewSupportedRule(object a)
        {
            return ((Settings)a).CSV_HideLivingPeople;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReadSupportedRule(object a)
        {
            return ((Settings)a).Image_HideLivingPeople;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MapSupportedRule()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }

        /// <summary>
        /// Returns the object that CustomerCustomer.DeleteGenericInitializer gives for the id; the
        /// static constructor uses it for the two tag strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ManageSupportedRule(int id)
        {
            return MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
        }

        private sealed partial class ReponseInitializerAuth
        {
            /// <summary>
            /// Both fields are set by GetFactsWithModifier right after construction and must stay
            /// unchanged until the lazy Where sequence has been enumerated.
            /// </summary>
            public System.Collections.Generic.IEnumerable<string> tags;
            public bool m_PublisherAuthentication;

            /// <summary>
            /// Runs ContextPublisherStub.VerifyFailureUtils before each instance is handed out, the
            /// same call the outer static constructor makes.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ReponseInitializerAuth()
            {
                SortFailureDecorator();
                VisitFailureDecorator((object)this);
            }

            internal static void VisitFailureDecorator(object instance)
            {
            }

            /// <summary>
            /// The fact must carry a listed tag and be primary. Its display date must pass
            /// IsExactOrValidRange. If it does not, the fact is accepted only when a custom age is allowed,
            /// its age type is Custom and its prefix is Blank.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ReadIdentifier(Telvozo.MyFamilyTree.Fact fact)
            {
                // The tag test runs first, so facts outside the list are rejected before any date
                // or age is read.
                if (!tags.Contains((string)GetFailureDecorator(fact)))
                {
                    return false;
                }
                // Only a fact whose display date fails IsExactOrValidRange enters this block; a
                // dated fact skips the age tests.
                if (!ComputeFailureDecorator(SetupFailureDecorator(SearchFailureDecorator(fact))))
                {
                    if (!m_PublisherAuthentication)
                    {
                        return false;
                    }
                    // Example with allowCustomAge true: an undated fact with a Custom age and
                    // Blank prefix passes on to the primary test. With any other prefix, or any
                    // other age type, it is rejected here.
                    if (RunFailureDecorator(PushFailureDecorator(fact)) != Telvozo.MyFamilyTree.AgeAtEventType.Custom)
                    {
                        return false;
                    }
                    if (FillFailureDecorator(PushFailureDecorator(fact)) != Telvozo.MyFamilyTree.AgeAtEventPrefix.Blank)
                    {
                        return false;
                    }
                }
                // Checked in both branches, so a non-primary fact is never kept, however well it
                // is dated.
                return PrintFailureDecorator(fact);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void SortFailureDecorator()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CollectFailureDecorator()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool FlushFailureDecorator()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetFailureDecorator(object a)
            {
                return (object)((Telvozo.MyFamilyTree.Fact)a).Tag;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object SearchFailureDecorator(object a)
            {
                return (object)((Telvozo.MyFamilyTree.Fact)a).FactDate;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object SetupFailureDecorator(object a)
            {
                return (object)((Telvozo.MyFamilyTree.CustomDate)a).DisplayDate;
            }

            /// <summary>
            /// The same date test that ValuePublisherStub applies when it splits the lists into
            /// dated facts.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ComputeFailureDecorator(object a)
            {
                return CalendarDateHelpers.IsExactOrValidRange(a);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object PushFailureDecorator(object a)
            {
                return (object)((Telvozo.MyFamilyTree.Fact)a).AgeAtEvent;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Telvozo.MyFamilyTree.AgeAtEventType RunFailureDecorator(object a)
            {
                return ((Telvozo.MyFamilyTree.AgeAtEvent)a).Type;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Telvozo.MyFamilyTree.AgeAtEventPrefix FillFailureDecorator(object a)
            {
                return ((Telvozo.MyFamilyTree.AgeAtEvent)a).Prefix;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PrintFailureDecorator(object a)
            {
                return ((Telvozo.MyFamilyTree.Fact)a).IsPrimary;
            }
        }

        [Serializable]
        private sealed partial class ValuePublisherStub
        {
            /// <summary>
            /// The single instance whose methods become the cached Where delegates; the static
            /// constructor creates it once.
            /// </summary>
            public static readonly ValuePublisherStub _CodeAuthentication;
            /// <summary>
            /// Each field caches one delegate, assigned on the first ?? use in
            /// IsBirthInformationVisible or IsDeathInformationVisible. The first three serve the
            /// birth check and the last three serve the death check.
            /// </summary>
            public static Func<Telvozo.MyFamilyTree.Fact, bool> _AnnotationAuthentication;
            public static Func<Telvozo.MyFamilyTree.Fact, bool> m_StubAuthentication;
            public static Func<Telvozo.MyFamilyTree.Fact, bool> m_ParamAuthentication;
            public static Func<Telvozo.MyFamilyTree.Fact, bool> m_BridgeAuthentication;
            public static Func<Telvozo.MyFamilyTree.Fact, bool> m_SchemaAuthentication;
            public static Func<Telvozo.MyFamilyTree.Fact, bool> m_ServiceAuthentication;

            /// <summary>
            /// VerifyFailureUtils runs here and again in the instance constructor, so it is called
            /// twice while the shared instance is created.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            static ValuePublisherStub()
            {
                SetFailureDecorator();
                _CodeAuthentication = new ValuePublisherStub();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ValuePublisherStub()
            {
                SetFailureDecorator();
                StartFailureDecorator((object)this);
            }

            internal static void StartFailureDecorator(object instance)
            {
            }

            /// <summary>
            /// Passes a fact whose display date is exact or a valid range. CheckIdentifier,
            /// IncludeIdentifier and CallIdentifier run the same test under other names.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool InstantiateIdentifier(Telvozo.MyFamilyTree.Fact fact)
            {
                return ReadFailureDecorator(NewFailureDecorator(ResolveFailureDecorator(fact)));
            }

            /// <summary>
            /// Passes only when the age type is Custom and the prefix is Blank; AgeAtEvent is
            /// fetched once for each comparison. UpdateIdentifier runs the same test.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool InterruptIdentifier(Telvozo.MyFamilyTree.Fact fact)
            {
                return ManageFailureDecorator(MapFailureDecorator(fact)) == Telvozo.MyFamilyTree.AgeAtEventType.Custom && RemoveFailureDecorator(MapFailureDecorator(fact)) == Telvozo.MyFamilyTree.AgeAtEventPrefix.Blank;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CheckIdentifier(Telvozo.MyFamilyTree.Fact fact)
            {
                return ReadFailureDecorator(NewFailureDecorator(ResolveFailureDecorator(fact)));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IncludeIdentifier(Telvozo.MyFamilyTree.Fact fact)
            {
                return ReadFailureDecorator(NewFailureDecorator(ResolveFailureDecorator(fact)));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool UpdateIdentifier(Telvozo.MyFamilyTree.Fact fact)
            {
                return ManageFailureDecorator(MapFailureDecorator(fact)) == Telvozo.MyFamilyTree.AgeAtEventType.Custom && RemoveFailureDecorator(MapFailureDecorator(fact)) == Telvozo.MyFamilyTree.AgeAtEventPrefix.Blank;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CallIdentifier(Telvozo.MyFamilyTree.Fact fact)
            {
                return ReadFailureDecorator(NewFailureDecorator(ResolveFailureDecorator(fact)));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void SetFailureDecorator()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool SelectFailureDecorator()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool LogoutFailureDecorator()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ResolveFailureDecorator(object a)
            {
                return (object)((Telvozo.MyFamilyTree.Fact)a).FactDate;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object NewFailureDecorator(object a)
            {
                return (object)((Telvozo.MyFamilyTree.CustomDate)a).DisplayDate;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ReadFailureDecorator(object a)
            {
                return CalendarDateHelpers.IsExactOrValidRange(a);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object MapFailureDecorator(object a)
            {
                return (object)((Telvozo.MyFamilyTree.Fact)a).AgeAtEvent;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Telvozo.MyFamilyTree.AgeAtEventType ManageFailureDecorator(object a)
            {
                return ((Telvozo.MyFamilyTree.AgeAtEvent)a).Type;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Telvozo.MyFamilyTree.AgeAtEventPrefix RemoveFailureDecorator(object a)
            {
                return ((Telvozo.MyFamilyTree.AgeAtEvent)a).Prefix;
            }
        }

        private sealed partial class ImporterSchemaDeSerializer
        {
            /// <summary>
            /// The fact under test, set by IsFactVisible before the null check and then read by
            /// PushIdentifier for each relationship.
            /// </summary>
            public Telvozo.MyFamilyTree.Fact _ErrorAuthentication;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ImporterSchemaDeSerializer()
            {
                WriteFailureDecorator();
                CheckFailureDecorator((object)this);
            }

            internal static void CheckFailureDecorator(object instance)
            {
            }

            /// <summary>
            /// Matches a relationship that holds the fact in either its Facts or its LDSFacts
            /// collection. Collection.Contains uses the Fact type's equality.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool PushIdentifier(Telvozo.MyFamilyTree.SpouseRelationship relationship)
            {
                // The LDSFacts collection is read only when Facts does not hold the fact.
                if (!((System.Collections.ObjectModel.Collection<Telvozo.MyFamilyTree.Fact>)RateFailureDecorator(relationship)).Contains(_ErrorAuthentication))
                {
                    return ((System.Collections.ObjectModel.Collection<Telvozo.MyFamilyTree.Fact>)InstantiateFailureDecorator(relationship)).Contains(_ErrorAuthentication);
                }
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void WriteFailureDecorator()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool VerifyFailureDecorator()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool LoginFailureDecorator()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object RateFailureDecorator(object a)
            {
                return (object)((Telvozo.MyFamilyTree.SpouseRelationship)a).Facts;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object InstantiateFailureDecorator(object a)
            {
                return (object)((Telvozo.MyFamilyTree.SpouseRelationship)a).LDSFacts;
            }
        }
    }
}
