/*
 * Computes summary statistics for the loaded family tree and exposes each one as a string
 * formatted for the current UI culture, so views can bind to them. CalculateStatistics resets a
 * set of static counters and walks FamilyTreeData.Instance: people with their names, facts, spouse
 * relationships and citations, then multimedia, sources, repositories and authors. It then fills
 * in the deepest generation count and the earliest and latest fact years. The counters are static,
 * so every instance, including the lazily created Instance, reports the same values.
 * InvokePropertyChanged raises change notifications so bound views read the getters again; the
 * nested ProductDic supplies cached LINQ delegates, and ParameterSystemListener holds the shared
 * maximum for the parallel generation scan.
 */
using Telvozo;
using Telvozo.Authentication;
using Telvozo.Stubs;
using Telvozo.Watchers;
using Telvozo.MyFamilyTree;
using Telvozo.Listeners;
using Telvozo.MyFamilyTreeLocalization;
using MyFamilyTree.Exceptions;
using MyFamilyTree.Licensing;
using MyFamilyTree.Workers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace MyFamilyTree.Configurations
{
	partial class SummaryCountStatistics : PropertyChangedBase
	{
		#region Header Methods
		/// <summary>
		/// Each helper in this region wraps one property read, comparison or call, taking and
		/// returning object where the caller casts. An argument of the wrong runtime type fails
		/// with InvalidCastException at the cast inside the helper, not at the call site.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ManageDistributedBase()
		{
			// The value is cast to IFormatProvider by every count getter, so all the numbers are
			// formatted for the current UI culture.
			return LocalizationManager.CurrentUICulture;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ReadDistributedBase()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool MapDistributedBase()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object RemoveDistributedBase(int info_Y)
		{
			// Looks up a string by the numeric key it receives; callers cast the result to string
			// and use it either as a fallback display text or as a property name for change
			// notification.
			return CustomerCustomer.DeleteGenericInitializer(info_Y);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static CalendarDescriptor VerifyDistributedBase()
		{
			// Supplies the calendar that MinYear and MaxYear pass to FormatEpoch, so the year
			// range follows the current calendar setting.
			return CalendarDateFormatter.CurrentCalendarDescriptor;
		}

		/// <summary>
		/// Raises PropertyChanged on the given object for the given name; InvokePropertyChanged
		/// calls this once per statistic.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void LoginDistributedBase(object a, object b)
		{
			((PropertyChangedBase)a).OnPropertyChanged((string)b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object WriteDistributedBase()
		{
			// Every read of the tree in CalculateStatistics and its two helpers goes through this
			// accessor.
			return FamilyTreeData.Instance;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CheckDistributedBase(object a)
		{
			return ((Person)a).Story;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object RateDistributedBase(object a)
		{
			return ((Person)a).LDSFacts;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int InstantiateDistributedBase(object a)
		{
			// Gives the element count of a fact collection.
			return ((Collection<Fact>)a).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ForgotDistributedBase(object a)
		{
			// CalculateStatistics reads this twice per person: once to count living people and
			// once, inverted, to count the rest, so each person lands in exactly one of the two
			// counters.
			return ((Person)a).IsLiving;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CalculateDistributedBase(object a)
		{
			return ((Person)a).Names;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InvokeDistributedBase(object a)
		{
			return ((Name)a).Names;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CountDistributedBase()
		{
			// The localized text for an unknown value; the name count compares given names against
			// it so that placeholder names are not counted.
			return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Unknown;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool RegisterDistributedBase(object a, object b)
		{
			// String inequality in C# compares values ordinally, so a given name counts as
			// differing from the placeholder unless it matches exactly, case included.
			return (string)a != (string)b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool RevertDistributedBase(object a)
		{
			// Only null or "" count as empty here, unlike CreateDistributedReg below, which also
			// treats whitespace-only text as empty.
			return string.IsNullOrEmpty((string)a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object AssetDistributedReg(object a)
		{
			return ((Name)a).Surname;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PrepareDistributedReg(object a)
		{
			return ((Name)a).Citations;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ChangeDistributedReg(object a)
		{
			// Uses ValidCitationCount rather than the raw size of the collection, so the citation
			// total includes only citations that this collection reports as valid.
			return ((CitationCollection)a).ValidCitationCount;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool DefineDistributedReg(object a)
		{
			// Advances an enumerator through the non-generic interface; the manual while loops in
			// CalculateStatistics rely on this to step through each collection.
			return ((System.Collections.IEnumerator)a).MoveNext();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DeleteDistributedReg(object a)
		{
			((IDisposable)a).Dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int PatchDistributedReg(object a)
		{
			// Count of a person's relationship links; CalculateStatistics halves it per person.
			return ((Collection<RelationshipLink>)a).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object StopDistributedReg(object a)
		{
			return ((Person)a).Biology;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Gender ConcatDistributedReg(object a)
		{
			// Reads the gender from a Biology object, which StopDistributedReg takes from a
			// person; the gender counters compare it against Male, Female and Unknown.
			return ((Biology)a).Gender;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PostDistributedReg(object a)
		{
			return ((Person)a).Facts;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CompareDistributedReg(object a)
		{
			return ((Fact)a).FullAddress;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallDistributedReg(object a)
		{
			// The address text that is tested for being blank; a fact, repository or author adds
			// to the address count only when this is non-blank.
			return ((Address)a).TextSummary;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool CreateDistributedReg(object a)
		{
			// Treats null, "" and whitespace-only text alike, so an address or place description
			// made only of spaces is not counted.
			return string.IsNullOrWhiteSpace((string)a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InterruptDistributedReg(object a)
		{
			return ((Fact)a).PlaceDetails;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PublishDistributedReg(object a)
		{
			// The place description of a fact; when it is non-blank, the fact adds to the place
			// count.
			return ((Place)a).Description;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object AddDistributedReg(object a)
		{
			return ((Fact)a).Citations;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static SpouseModifier InsertDistributedReg(object a)
		{
			// The modifier of a spouse relationship decides whether it adds to the marriage count,
			// the divorce count, or neither.
			return ((SpouseRelationship)a).SpouseModifier;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CalcDistributedReg(object a)
		{
			return ((SpouseRelationship)a).Facts;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object OrderDistributedReg(object a)
		{
			return ((SpouseRelationship)a).LDSFacts;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CancelDistributedReg(object a)
		{
			return ((SpouseRelationship)a).Citations;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CloneDistributedReg(object a)
		{
			return ((Person)a).Citations;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static PackagedFileType EnableDistributedReg(object a)
		{
			// Only files of type Image add to the photo count; every packaged file adds to the
			// multimedia count.
			return ((PackagedFile)a).Type;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int RestartDistributedReg(object a)
		{
			return ((Collection<Source>)a).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object AwakeDistributedReg(object a)
		{
			return ((Repository)a).FullAddress;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object MoveDistributedReg(object a)
		{
			// The family object of the tree, whose data collection provides the author list that
			// the address count walks.
			return ((FamilyTreeData)a).Family;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ListDistributedReg(object a)
		{
			return ((DataCollection)a).AuthorCollection;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object DestroyDistributedReg(object a)
		{
			return ((Author)a).FullAddress;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PopDistributedReg()
		{
			// Runs the parallel generation-depth scan, which stores its result in m_ValueProxy.
			PopulateMaxGenerations();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ExcludeDistributedReg()
		{
			// Fills in the earliest and latest fact year fields, which MinYear and MaxYear read.
			PopulateMinMaxYear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int CustomizeDistributedReg()
		{
			// The core count scales how many chunks PopulateMaxGenerations splits the people into.
			return ParallelLoopOptions.GetNumberOfCores();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ViewDistributedReg()
		{
			ContextPublisherStub.VerifyFailureUtils();
		}
		#endregion

		[Serializable]
		private sealed partial class ProductDic
		{
			/// <summary>
			/// The single shared instance; its instance methods are bound into the cached delegate
			/// fields below.
			/// </summary>
			public static readonly ProductDic _ManagerDic;

			/// <summary>
			/// Runs the same check the outer constructor uses before creating the shared instance,
			/// so it has run before any delegate is bound.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			static ProductDic()
			{
				ResetFailureListener();
				_ManagerDic = new ProductDic();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public ProductDic()
			{
				ResetFailureListener();
				IncludeFailureListener(this);
			}

			internal static void IncludeFailureListener(object instance)
			{
			}

			/// <summary>
			/// Keeps a person only when the surname of the primary name is not null, empty or
			/// whitespace; the surname count uses it as its filter.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool AddGenericField(Person setup)
			{
				return !TestFailureListener(ConnectFailureListener(QueryFailureListener(setup)));
			}
			public static Func<Person, bool> _WatcherDic;

			/// <summary>
			/// Trims the surname, which means " Smith" and "Smith" fall into the same group;
			/// grouping uses ordinary string equality, so "smith" forms a separate group.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal string PrintGenericField(Person instance)
			{
				return (string)DisableFailureListener(ConnectFailureListener(QueryFailureListener(instance)));
			}
			public static Func<Person, string> _ValDic;

			/// <summary>
			/// Passes each group through unchanged; the surname count counts groups, so only their
			/// number matters.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal IGrouping<string, Person> NewGenericField(IGrouping<string, Person> asset)
			{
				return asset;
			}
			public static Func<IGrouping<string, Person>, IGrouping<string, Person>> _TokenDic;

			/// <summary>
			/// True when the given names differ from the localized unknown text and at least one of
			/// given names or surname is non-empty. This is the rule under which
			/// CalculateStatistics adds one to the name count.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool MoveGenericField(Name res)
			{
				return (
					SortFailureListener(CollectFailureListener(res), FlushFailureListener())
					&& (
						!VisitFailureListener(CollectFailureListener(res))
						|| !VisitFailureListener(ConnectFailureListener(res))
					)
				);
			}
			public static Func<Name, bool> _StatusDic;

			/// <summary>
			/// Supplies all of a person's individual facts to SelectMany, which pairs each one with
			/// its owner through DefineGenericField.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal IEnumerable<Fact> PrepareGenericField(Person init)
			{
				return init.AllIndividualFacts;
			}
			public static Func<Person, IEnumerable<Fact>> _WorkerDic;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ImporterProcessException<Person, Fact> DefineGenericField(Person first, Fact result)
			{
				return new ImporterProcessException<Person, Fact>(first, result);
			}
			public static Func<Person, Fact, ImporterProcessException<Person, Fact>> _MappingDic;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool RegisterGenericField(ImporterProcessException<Person, Fact> value)
			{
				// A fact with no FactDate passes null to IsExactOrValidRange through the ?. operator
				// instead of throwing.
				return CalendarDateHelpers.IsExactOrValidRange(value.ViewCode().FactDate?.DisplayDate);
			}
			public static Func<ImporterProcessException<Person, Fact>, bool> m_SerializerDic;

			/// <summary>
			/// Unwraps the pair back to its fact after filtering, so the later steps only see
			/// facts.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal Fact PublishGenericField(ImporterProcessException<Person, Fact> instance)
			{
				return instance.ViewCode();
			}
			public static Func<ImporterProcessException<Person, Fact>, Fact> m_SpecificationDic;

			/// <summary>
			/// Id is read through ObjectBase and cast to string, so FirstPerKey keys each fact by
			/// its identifier.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal string ExcludeGenericField(Fact def)
			{
				return (string)GetFailureListener(def);
			}
			public static Func<Fact, string> instanceDic;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal double? SearchGenericField(Fact asset)
			{
				// A missing FactDate passes null to GetFirstFixedDate.
				return CalendarDateHelpers.GetFirstFixedDate(asset.FactDate?.DisplayDate);
			}
			public static Func<Fact, double?> modelDic;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void ResetFailureListener()
			{
				ContextPublisherStub.VerifyFailureUtils();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool ValidateFailureListener()
			{
				return true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool ReflectFailureListener()
			{
				return false;
			}

			/// <summary>
			/// Gives the primary name of a person, from which the surname helpers read.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object QueryFailureListener(object a)
			{
				return ((Person)a).PrimaryName;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ConnectFailureListener(object a)
			{
				return ((Name)a).Surname;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool TestFailureListener(object a)
			{
				return string.IsNullOrWhiteSpace((string)a);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object DisableFailureListener(object a)
			{
				// Removes leading and trailing whitespace; it is called only after
				// TestFailureListener has ruled out a null surname.
				return ((string)a).Trim();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object CollectFailureListener(object a)
			{
				return ((Name)a).Names;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object FlushFailureListener()
			{
				return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Unknown;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool SortFailureListener(object a, object b)
			{
				return (string)a != (string)b;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool VisitFailureListener(object a)
			{
				// Null or "" only; whitespace-only given names or surnames are treated as
				// non-empty by MoveGenericField.
				return string.IsNullOrEmpty((string)a);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetFailureListener(object a)
			{
				return ((ObjectBase)a).Id;
			}
		}

		private sealed partial class ParameterSystemListener
		{
			/// <summary>
			/// Lock object guarding _ComposerDic; it must be set before Parallel.ForEach starts,
			/// because lock on a null reference throws ArgumentNullException.
			/// </summary>
			public object _GlobalDic;
			/// <summary>
			/// Running maximum of ancestor generations across all chunks; workers only ever raise
			/// it.
			/// </summary>
			public int _ComposerDic;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public ParameterSystemListener()
			{
				ComputeFailureListener();
				PushFailureListener(this);
			}

			internal static void PushFailureListener(object instance)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void SortGenericField(IEnumerable<Person> param)
			{
				int maxGenerations = 0;
				foreach (Person person in param)
				{
					// int.MaxValue is passed as the second argument, so this call is not held to a
					// smaller limit.
					int generations = RelationshipCalculator.GetMaxAncestorGenerations(person, int.MaxValue);
					if (generations > maxGenerations)
					{
						maxGenerations = generations;
					}
				}
				lock (_GlobalDic)
				{
					// Comparing inside the lock keeps a smaller chunk result from overwriting a
					// larger one written by another thread.
					if (maxGenerations > _ComposerDic)
					{
						_ComposerDic = maxGenerations;
					}
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void ComputeFailureListener()
			{
				ContextPublisherStub.VerifyFailureUtils();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool SearchFailureListener()
			{
				return true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool SetupFailureListener()
			{
				return false;
			}
		}

		/// <summary>
		/// Counts only packaged files of type Image, while MultimediaCount counts every packaged
		/// file.
		/// </summary>
		public string PhotosCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return getterProxy.ToString((System.IFormatProvider)ManageDistributedBase()); }
		}

		/// <summary>
		/// People whose Story is non-null and reports HasStory.
		/// </summary>
		public string NotesCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _FactoryProxy.ToString((System.IFormatProvider)ManageDistributedBase()); }
		}

		/// <summary>
		/// The fact total is held as a double because each visit to a spouse-relationship fact adds
		/// 0.5; casting to int truncates, so 12.5 is shown as 12.
		/// </summary>
		public string FactsCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return ((int)m_AlgoProxy).ToString((System.IFormatProvider)ManageDistributedBase()); }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string OrderMerchant()
		{
			// Number of people flagged as living.
			return dispatcherProxy.ToString((System.IFormatProvider)ManageDistributedBase());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string SetMerchant()
		{
			// Number of people not flagged as living; together with the living count this equals
			// PeopleCount.
			return iteratorProxy.ToString((System.IFormatProvider)ManageDistributedBase());
		}

		public string MultimediaCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return ((int)expressionProxy).ToString((System.IFormatProvider)ManageDistributedBase()); }
		}

		/// <summary>
		/// Sum of valid citations on names, facts, relationships and people. Relationship-level
		/// citations are added at half weight per visit, and the cast truncates any leftover half.
		/// </summary>
		public string CitationsCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return ((int)proccesorProxy).ToString((System.IFormatProvider)ManageDistributedBase()); }
		}

		public string SourcesCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return m_RecordProxy.ToString((System.IFormatProvider)ManageDistributedBase()); }
		}

		/// <summary>
		/// Number of repositories in the tree.
		/// </summary>
		public string RepositoriesCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return templateProxy.ToString((System.IFormatProvider)ManageDistributedBase()); }
		}

		/// <summary>
		/// Number of distinct trimmed primary surnames among people who have a non-blank one.
		/// </summary>
		public string SurnamesCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return m_DicProxy.ToString((System.IFormatProvider)ManageDistributedBase()); }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetNamesCount()
		{
			// Adds the fact total and the counted names before truncating, so 10.5 facts and 3
			// names give 13.
			return ((int)(m_AlgoProxy + creatorProxy)).ToString((System.IFormatProvider)ManageDistributedBase());
		}

		/// <summary>
		/// Each qualifying spouse relationship adds 0.5 per visit. If a relationship is listed
		/// under both partners, the two halves make one marriage; a relationship seen only once
		/// leaves 0.5, which truncates to 0.
		/// </summary>
		public string MarriagesCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return ((int)observerProxy).ToString((System.IFormatProvider)ManageDistributedBase()); }
		}

		public string DivorcesCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return ((int)definitionProxy).ToString((System.IFormatProvider)ManageDistributedBase()); }
		}

		public string MinYear
		{
			// Without a year, the getter falls back to a looked-up string rather than formatting a
			// null.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				if (m_CustomerProxy.HasValue)
				{
					CalendarDescriptor a = VerifyDistributedBase();
					return CalendarDateFormatter.FormatEpoch(new double?(m_CustomerProxy.Value), a, true, false, 1);
				}
				else
				{
					// Same lookup key as in MaxYear, so an empty range shows the same text for
					// both ends.
					return (string)RemoveDistributedBase(23056);
				}
			}
		}

		public string MaxYear
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				if (m_InterceptorProxy.HasValue)
				{
					CalendarDescriptor a = VerifyDistributedBase();
					return CalendarDateFormatter.FormatEpoch(new double?(m_InterceptorProxy.Value), a, true, false, 1);
				}
				else
				{
					return (string)RemoveDistributedBase(23056);
				}
			}
		}

		/// <summary>
		/// Half of every person's relationship-link count, summed; a link that appears on both
		/// people adds up to one.
		/// </summary>
		public string RelationshipsCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return ((int)_PoolProxy).ToString((System.IFormatProvider)ManageDistributedBase()); }
		}

		/// <summary>
		/// Each person adds to exactly one of the male, female or unknown counters only when their
		/// gender equals one of those three values.
		/// </summary>
		public string MalesCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return decoratorProxy.ToString((System.IFormatProvider)ManageDistributedBase()); }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetUnknownGenderCount()
		{
			return m_PolicyProxy.ToString((System.IFormatProvider)ManageDistributedBase());
		}

		public string FemalesCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _ProducerProxy.ToString((System.IFormatProvider)ManageDistributedBase()); }
		}

		/// <summary>
		/// One more than the deepest ancestor chain that PopulateMaxGenerations found; with no
		/// people the maximum stays 0, so this shows 1.
		/// </summary>
		public string MaxGenerations
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return m_ValueProxy.ToString((System.IFormatProvider)ManageDistributedBase()); }
		}

		/// <summary>
		/// Incremented once per person visited, so it equals the number of people in the tree.
		/// </summary>
		public string PeopleCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return registryProxy.ToString((System.IFormatProvider)ManageDistributedBase()); }
		}

		public string PlacesCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return ((int)eventProxy).ToString((System.IFormatProvider)ManageDistributedBase()); }
		}

		/// <summary>
		/// Counts non-blank address summaries on person facts, on relationship facts at half weight
		/// per visit, on repositories and on authors.
		/// </summary>
		public string AddressesCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return ((int)clientProxy).ToString((System.IFormatProvider)ManageDistributedBase()); }
		}

		/// <summary>
		/// Backing counters for the getters above. All are static and shared, and they are rebuilt
		/// only by CalculateStatistics.
		/// </summary>
		static int getterProxy;
		static int _FactoryProxy;
		static double m_AlgoProxy;
		static int dispatcherProxy;
		static int iteratorProxy;
		static double expressionProxy;
		static double proccesorProxy;
		static int m_RecordProxy;
		static int templateProxy;
		static double observerProxy;
		static double definitionProxy;
		static int decoratorProxy;
		static int _ProducerProxy;
		static int m_PolicyProxy;
		static int registryProxy;
		static double eventProxy;
		static double clientProxy;
		static int creatorProxy;
		static double _PoolProxy;
		static int m_ValueProxy;
		static int m_DicProxy;
		/// <summary>
		/// Earliest fact year, or null when no fact yields one; MinYear formats it.
		/// </summary>
		static Nullable<double> m_CustomerProxy;
		/// <summary>
		/// Latest fact year, or null when no fact yields one; MaxYear formats it.
		/// </summary>
		static Nullable<double> m_InterceptorProxy;

		public static SummaryCountStatistics Instance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return (SummaryCountStatistics)(_ListenerProxy ?? (_ListenerProxy = new SummaryCountStatistics())); }
		}
		static object _ListenerProxy;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SummaryCountStatistics()
		{
			ViewDistributedReg();
		}

		/// <summary>
		/// The getters compute their text from the static counters on every read, so bindings show
		/// new figures only after these notifications are raised. There is one notification per
		/// looked-up property name, in a fixed order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void InvokePropertyChanged()
		{
			LoginDistributedBase(this, RemoveDistributedBase(176682));
			LoginDistributedBase(this, RemoveDistributedBase(176708));
			LoginDistributedBase(this, RemoveDistributedBase(176740));
			LoginDistributedBase(this, RemoveDistributedBase(176764));
			LoginDistributedBase(this, RemoveDistributedBase(176792));
			LoginDistributedBase(this, RemoveDistributedBase(176824));
			LoginDistributedBase(this, RemoveDistributedBase(176854));
			LoginDistributedBase(this, RemoveDistributedBase(176894));
			LoginDistributedBase(this, RemoveDistributedBase(176924));
			LoginDistributedBase(this, RemoveDistributedBase(176950));
			LoginDistributedBase(this, RemoveDistributedBase(176974));
			LoginDistributedBase(this, RemoveDistributedBase(177008));
			LoginDistributedBase(this, RemoveDistributedBase(177034));
			LoginDistributedBase(this, RemoveDistributedBase(177066));
			LoginDistributedBase(this, RemoveDistributedBase(177098));
			LoginDistributedBase(this, RemoveDistributedBase(177126));
			LoginDistributedBase(this, RemoveDistributedBase(81930));
			LoginDistributedBase(this, RemoveDistributedBase(81980));
			LoginDistributedBase(this, RemoveDistributedBase(177164));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CalculateStatistics()
		{
			// The counters accumulate with +=, so without this reset a second run would add on top
			// of the first; 40 people would be reported as 80.
			getterProxy = 0;
			_FactoryProxy = 0;
			m_AlgoProxy = 0.0;
			dispatcherProxy = 0;
			iteratorProxy = 0;
			expressionProxy = 0.0;
			proccesorProxy = 0.0;
			m_RecordProxy = 0;
			templateProxy = 0;
			observerProxy = 0.0;
			definitionProxy = 0.0;
			decoratorProxy = 0;
			_ProducerProxy = 0;
			m_PolicyProxy = 0;
			registryProxy = 0;
			eventProxy = 0.0;
			clientProxy = 0.0;
			creatorProxy = 0;
			_PoolProxy = 0.0;
			m_ValueProxy = 0;
			m_CustomerProxy = null;
			m_InterceptorProxy = null;
			m_DicProxy = 0;

			// Filters people with a non-blank primary surname, groups them by trimmed surname, and
			// counts the groups. Three people named "Lee", "Lee " and "Kim" give 2.
			m_DicProxy = ((IEnumerable<Person>)((FamilyTreeData)WriteDistributedBase()).People)
				.Where(ProductDic._WatcherDic ?? (ProductDic._WatcherDic = ProductDic._ManagerDic.AddGenericField))
				.GroupBy(ProductDic._ValDic ?? (ProductDic._ValDic = ProductDic._ManagerDic.PrintGenericField))
				.Select(ProductDic._TokenDic ?? (ProductDic._TokenDic = ProductDic._ManagerDic.NewGenericField))
				.Count();

			using (IEnumerator<Person> people = ((FamilyTreeData)WriteDistributedBase()).People.GetEnumerator())
			{
				while (DefineDistributedReg(people))
				{
					Person person = people.Current;
					registryProxy++;
					object story = CheckDistributedBase(person);
					// A null Story is checked first, so people without one simply add nothing.
					_FactoryProxy += (story != null && ((Story)story).HasStory) ? 1 : 0;
					dispatcherProxy += ForgotDistributedBase(person) ? 1 : 0;
					iteratorProxy += ForgotDistributedBase(person) ? 0 : 1;
					using (IEnumerator<Name> names = ((NameCollection)CalculateDistributedBase(person)).Names.GetEnumerator())
					{
						while (DefineDistributedReg(names))
						{
							Name name = names.Current;
							// Because && binds tighter than ||, this adds 0 when the given names
							// equal the localized unknown text, or when both given names and
							// surname are null or empty. A name with given names "Ann" and no
							// surname adds 1.
							creatorProxy += (!RegisterDistributedBase(InvokeDistributedBase(name), CountDistributedBase()) || RevertDistributedBase(InvokeDistributedBase(name)) && RevertDistributedBase(AssetDistributedReg(name))) ? 0 : 1;
							proccesorProxy += ChangeDistributedReg(PrepareDistributedReg(name));
						}
					}
					// Half weight here assumes each link is seen from both ends; five links on one
					// person add 2.5.
					_PoolProxy += PatchDistributedReg(person.RelationshipLinks) * 0.5;
					decoratorProxy += (ConcatDistributedReg(StopDistributedReg(person)) == Gender.Male) ? 1 : 0;
					_ProducerProxy += (ConcatDistributedReg(StopDistributedReg(person)) == Gender.Female) ? 1 : 0;
					m_PolicyProxy += (ConcatDistributedReg(StopDistributedReg(person)) == Gender.Unknown) ? 1 : 0;
					// Every person fact adds 1 to the fact total, adds to the address and place
					// counts when those texts are non-blank, and adds its valid citations.
					using (IEnumerator<Fact> facts = ((Collection<Fact>)PostDistributedReg(person)).GetEnumerator())
					{
						while (DefineDistributedReg(facts))
						{
							Fact fact = facts.Current;
							clientProxy += CreateDistributedReg(CallDistributedReg(CompareDistributedReg(fact))) ? 0 : 1;
							eventProxy += CreateDistributedReg(PublishDistributedReg(InterruptDistributedReg(fact))) ? 0 : 1;
							m_AlgoProxy += 1.0;
							proccesorProxy += ChangeDistributedReg(AddDistributedReg(fact));
						}
					}
					// LDS facts are counted exactly like ordinary facts, so both kinds appear in
					// the same fact, address, place and citation totals.
					using (IEnumerator<Fact> ldsFacts = ((Collection<Fact>)RateDistributedBase(person)).GetEnumerator())
					{
						while (DefineDistributedReg(ldsFacts))
						{
							Fact fact = ldsFacts.Current;
							clientProxy += CreateDistributedReg(CallDistributedReg(CompareDistributedReg(fact))) ? 0 : 1;
							eventProxy += CreateDistributedReg(PublishDistributedReg(InterruptDistributedReg(fact))) ? 0 : 1;
							m_AlgoProxy += 1.0;
							proccesorProxy += ChangeDistributedReg(AddDistributedReg(fact));
						}
					}
					using (IEnumerator<SpouseRelationship> spouses = person.SpouseRelationships.GetEnumerator())
					{
						while (DefineDistributedReg(spouses))
						{
							SpouseRelationship spouseRelationship = spouses.Current;
							// Any modifier other than Engaged or Unmarried counts toward
							// marriages, Divorced included, so a divorced couple adds to both the
							// marriage and the divorce totals.
							observerProxy += (InsertDistributedReg(spouseRelationship) == SpouseModifier.Engaged || InsertDistributedReg(spouseRelationship) == SpouseModifier.Unmarried) ? 0.0 : 0.5;
							definitionProxy += (InsertDistributedReg(spouseRelationship) != SpouseModifier.Divorced) ? 0.0 : 0.5;
							// Relationship facts add only half of each amount per visit. If both
							// partners list the relationship, a fact with 2 valid citations adds 1
							// citation on each visit, and 2 in total.
							using (IEnumerator<Fact> spouseFacts = ((Collection<Fact>)CalcDistributedReg(spouseRelationship)).GetEnumerator())
							{
								while (DefineDistributedReg(spouseFacts))
								{
									Fact fact = spouseFacts.Current;
									m_AlgoProxy += 0.5;
									clientProxy += CreateDistributedReg(CallDistributedReg(CompareDistributedReg(fact))) ? 0.0 : 0.5;
									eventProxy += CreateDistributedReg(PublishDistributedReg(InterruptDistributedReg(fact))) ? 0.0 : 0.5;
									proccesorProxy += ChangeDistributedReg(AddDistributedReg(fact)) * 0.5;
								}
							}
							using (IEnumerator<Fact> spouseLdsFacts = ((Collection<Fact>)OrderDistributedReg(spouseRelationship)).GetEnumerator())
							{
								while (DefineDistributedReg(spouseLdsFacts))
								{
									Fact fact = spouseLdsFacts.Current;
									m_AlgoProxy += 0.5;
									clientProxy += CreateDistributedReg(CallDistributedReg(CompareDistributedReg(fact))) ? 0.0 : 0.5;
									eventProxy += CreateDistributedReg(PublishDistributedReg(InterruptDistributedReg(fact))) ? 0.0 : 0.5;
									proccesorProxy += ChangeDistributedReg(AddDistributedReg(fact)) * 0.5;
								}
							}
							// Citations attached to the relationship itself also use half weight,
							// for the same reason as its facts.
							proccesorProxy += ChangeDistributedReg(CancelDistributedReg(spouseRelationship)) * 0.5;
						}
					}
					// The person's own citations are added once, at full weight.
					proccesorProxy += ChangeDistributedReg(CloneDistributedReg(person));
				}
			}

			// Walks every packaged file once: all files add to the multimedia total, and only
			// images add to the photo total.
			using (IEnumerator<PackagedFile> files = ((FamilyTreeData)WriteDistributedBase()).Multimedia.GetEnumerator())
			{
				while (DefineDistributedReg(files))
				{
					PackagedFile file = files.Current;
					getterProxy += (EnableDistributedReg(file) == PackagedFileType.Image) ? 1 : 0;
					expressionProxy += 1.0;
				}
			}

			// Sources are counted directly from the collection size, with no per-item test.
			m_RecordProxy = RestartDistributedReg(((FamilyTreeData)WriteDistributedBase()).Sources);

			// Repositories are counted one each, and any repository with a non-blank address
			// summary also adds to the address total.
			using (IEnumerator<Repository> repositories = ((FamilyTreeData)WriteDistributedBase()).Repositories.GetEnumerator())
			{
				while (DefineDistributedReg(repositories))
				{
					Repository repository = repositories.Current;
					templateProxy++;
					clientProxy += CreateDistributedReg(CallDistributedReg(AwakeDistributedReg(repository))) ? 0 : 1;
				}
			}

			// Authors come from the family's data collection and only add to the address total;
			// there is no separate author count.
			using (IEnumerator<Author> authors = ((Collection<Author>)ListDistributedReg(MoveDistributedReg(WriteDistributedBase()))).GetEnumerator())
			{
				while (DefineDistributedReg(authors))
				{
					Author author = authors.Current;
					clientProxy += CreateDistributedReg(CallDistributedReg(DestroyDistributedReg(author))) ? 0 : 1;
				}
			}

			// Both scans run after all the counters are filled, and each writes only its own
			// fields, so they do not disturb the totals above.
			PopDistributedReg();
			ExcludeDistributedReg();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void PopulateMaxGenerations()
		{
			// A fresh state object per run, so the maximum from an earlier calculation cannot
			// carry over.
			ParameterSystemListener globalState = new ParameterSystemListener();
			// Assigned before the parallel loop, which locks on this object.
			globalState._GlobalDic = new object();
			// Splits People into chunks, asking for three times the value from GetNumberOfCores, so
			// Parallel.ForEach can work on them concurrently. Each chunk keeps its own maximum and
			// only merges it into _ComposerDic under the shared lock.
			List<IEnumerable<Person>> list = EnumerableExtensions.SplitRoundRobin<Person>(((FamilyTreeData)WriteDistributedBase()).People, CustomizeDistributedReg() * 3).ToList<IEnumerable<Person>>();
			globalState._ComposerDic = 0;
			Parallel.ForEach<IEnumerable<Person>>(list, new Action<IEnumerable<Person>>(globalState.SortGenericField));
			// Parallel.ForEach returns only after every chunk has finished, so the maximum is
			// complete before the +1 is applied.
			m_ValueProxy = globalState._ComposerDic + 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void PopulateMinMaxYear()
		{
			// Collects the facts of every person, tagged with their owner. It keeps only those
			// whose display date IsExactOrValidRange accepts, and passes them to FirstPerKey keyed by each
			// fact's Id. Each fact's display date is then turned into a year value that may be
			// null.
			List<double?> list = EnumerableExtensions.FirstPerKey<Fact, string>(
				((IEnumerable<Person>)((FamilyTreeData)WriteDistributedBase()).People)
					.SelectMany(
						ProductDic._WorkerDic ?? (ProductDic._WorkerDic = ProductDic._ManagerDic.PrepareGenericField),
						ProductDic._MappingDic ?? (ProductDic._MappingDic = ProductDic._ManagerDic.DefineGenericField))
					.Where(ProductDic.m_SerializerDic ?? (ProductDic.m_SerializerDic = ProductDic._ManagerDic.RegisterGenericField))
					.Select(ProductDic.m_SpecificationDic ?? (ProductDic.m_SpecificationDic = ProductDic._ManagerDic.PublishGenericField)),
				ProductDic.instanceDic ?? (ProductDic.instanceDic = ProductDic._ManagerDic.ExcludeGenericField))
				.Select(ProductDic.modelDic ?? (ProductDic.modelDic = ProductDic._ManagerDic.SearchGenericField))
				.ToList<double?>();
			// Any checks only that the list is non-empty. If every entry is null, Min and Max on
			// double? still return null, and MinYear and MaxYear show the fallback text.
			if (list.Any<double?>())
			{
				// Min and Max on double? skip nulls, so values of null, 1850 and 1920 give 1850
				// and 1920.
				m_CustomerProxy = list.Min();
				m_InterceptorProxy = list.Max();
			}
			else
			{
				m_CustomerProxy = null;
				m_InterceptorProxy = null;
			}
		}
	}
}
