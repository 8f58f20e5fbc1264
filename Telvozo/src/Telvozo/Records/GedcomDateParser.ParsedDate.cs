/*
 * Supplies shared pieces for parsing dates across several calendars: a record of era, optional
 * day, month, optional year and text; an abstract parser base holding five strings, a calendar
 * type and static regex tables; and static helpers that cast object arguments to string, Regex,
 * CustomDate or DateParser and forward to one call. The static constructor runs once before first
 * use and builds four calendar parsers, two specific cultures, five regexes and three string
 * tables from values fetched by numeric id. OrderRules splits with one of those regexes, so it
 * depends on type initialization having succeeded.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Globalization;
using Telvozo.MyFamilyTree;
using Telvozo.Stubs; namespace Telvozo.Records {
	internal partial class GedcomDateParser {
		internal partial class SchemaServiceConfig {
			private int _StructPolicy;
			/// <summary>
			/// Day is nullable so a date with no day can be told apart from day zero; Year below is
			/// nullable for the same reason, while Era and Month default to 0.
			/// </summary>
			private int? tokenizerPolicy;
			private int m_CollectionPolicy;
			private int? broadcasterPolicy;
			private string m_ThreadPolicy;
			internal int Era {
				get { return _StructPolicy; }
				set { _StructPolicy = value; }
			}
			internal int? Day {
				get { return tokenizerPolicy; }
				set { tokenizerPolicy = value; }
			}
			internal int Month {
				get { return m_CollectionPolicy; }
				set { m_CollectionPolicy = value; }
			}
			internal int? Year {
				get { return broadcasterPolicy; }
				set { broadcasterPolicy = value; }
			}
			internal string Text {
				get { return m_ThreadPolicy; }
				set { m_ThreadPolicy = value; }
			}
			/// <summary>
			/// SetFailureObject runs before StartFailureObject; the second call has an empty body,
			/// so the first is the only step with an effect.
			/// </summary>
			public SchemaServiceConfig() {
				SetFailureObject();
				StartFailureObject(this);
			}

			internal static void StartFailureObject(object instance)
			{
			}
			/// <summary>
			/// Both this and LogoutFailureObject return fixed values and read no state.
			/// </summary>
			internal static bool SelectFailureObject() {
				return true;
			}			internal static bool LogoutFailureObject() {
				return false;
			}			internal static void SetFailureObject() {
				ContextPublisherStub.VerifyFailureUtils();
			}
		}
		internal abstract partial class DateParser {
			private string _ProxyPolicy;
			/// <summary>
			/// Each getter and setter pair in this class reads or writes one private string,
			/// storing the argument as given, null included, with no checks.
			/// </summary>
			internal string ExcludeMessage() {
				return _ProxyPolicy;
			}
			internal void SearchMessage(string setup) {
				_ProxyPolicy = setup;
			}
			private string m_AdapterPolicy;
			internal string ManageMessage() {
				return m_AdapterPolicy;
			}
			internal void GetMessage(string value) {
				m_AdapterPolicy = value;
			}
			private string _FilterPolicy;
			internal string VerifyMessage() {
				return _FilterPolicy;
			}
			internal void FlushMessage(string key) {
				_FilterPolicy = key;
			}
			private string _ItemPolicy;
			internal string RemoveMessage() {
				return _ItemPolicy;
			}
			internal void CancelMessage(string task) {
				_ItemPolicy = task;
			}
			private string parameterPolicy;
			internal string CollectMessage() {
				return parameterPolicy;
			}
			internal void ReadMessage(string instance) {
				parameterPolicy = instance;
			}
			private CalendarDescriptor _StrategyPolicy;
			internal CalendarDescriptor CalendarType {
				get { return _StrategyPolicy; }
				set { _StrategyPolicy = value; }
			}
			/// <summary>
			/// The two abstract parser members and the static regex dictionaries below start as
			/// null; nothing in this class fills them.
			/// </summary>
			private global::MyFamilyTree.Messages.CalendarConverterBase importerPolicy;
			private static object m_AuthenticationPolicy;
			private static object issuerPolicy;
			private static Dictionary<string, Regex> getterPolicy;
			private static Dictionary<string, Regex> factoryPolicy;
			private static Dictionary<string, Regex> _AlgoPolicy;
			private static Dictionary<string, Regex> m_DispatcherPolicy;
			private static Dictionary<string, Regex> _IteratorPolicy;
			private static Dictionary<string, Regex> _ExpressionPolicy;
			private static readonly object m_EventPolicy;
			private static readonly object _ClientPolicy;
			private static Dictionary<string, Regex> proccesorPolicy;
			private static Dictionary<string, Regex> recordPolicy;
			private static Dictionary<string, Regex> templatePolicy;
			private static Dictionary<string, Regex> m_ObserverPolicy;
			private static Dictionary<string, Regex> _DefinitionPolicy;
			private static Dictionary<string, Regex> m_DecoratorPolicy;
			private static Dictionary<string, Regex> _ProducerPolicy;
			private static Dictionary<string, Regex> m_PolicyPolicy;
			private static Dictionary<string, Regex> m_RegistryPolicy;
		}
		/// <summary>
		/// Every wrapper from here on casts its object arguments before use, so passing the wrong
		/// runtime type throws InvalidCastException instead of returning a default.
		/// </summary>
		internal static bool InvokeDistributedWrapper(object policy, object text) {
			return ((DateParser)policy).NewMessage((string)text);
		}
		internal static object CountDistributedWrapper(object first, object second) {
			return ForgotInterceptor(first, second);
		}
		internal static void RegisterDistributedWrapper(object date, CalendarDescriptor def) {
			((CustomDate)date).CalendarType = def;
		}
		internal static object RevertDistributedWrapper(object value) {
			return CountInterceptor(value);
		}
		internal static object AssetDistributedFacade(object value) {
			return DisableInterceptor(value);
		}
		/// <summary>
		/// Treats null, empty and all-whitespace text alike; RestartDistributedFacade further down
		/// only accepts null or empty, so "  " is blank here but not there.
		/// </summary>
		internal static bool PrepareDistributedFacade(object text) {
			return string.IsNullOrWhiteSpace((string)text);
		}
		internal static void ChangeDistributedFacade(object date, DateDescriptor param) {
			((CustomDate)date).DateDescriptor = param;
		}
		internal static object DefineDistributedFacade(object value) {
			return CloneInterceptor(value);
		}
		internal static void DeleteDistributedFacade(object date, object text) {
			((CustomDate)date).Text = (string)text;
		}
		internal static bool ForgotDistributedWrapper() {
			return true;
		}
		internal static bool CalculateDistributedWrapper() {
			return false;
		}
		/// <summary>
		/// Fetches the value stored under a numeric id; callers cast the result to string for
		/// patterns, format strings, culture names and table entries, so a missing id surfaces as a
		/// cast or constructor exception at the caller.
		/// </summary>
		internal static object PatchDistributedFacade(int id) {
			return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
		}
		/// <summary>
		/// Comparison is passed through so the caller chooses case and culture rules; a null text
		/// throws NullReferenceException.
		/// </summary>
		internal static bool StopDistributedFacade(object text, object prefix, StringComparison comparison) {
			return ((string)text).StartsWith((string)prefix, comparison);
		}
		internal static bool ConcatDistributedFacade(object text, object suffix, StringComparison comparison) {
			return ((string)text).EndsWith((string)suffix, comparison);
		}
		internal static int PostDistributedFacade(object text) {
			return ((string)text).Length;
		}
		/// <summary>
		/// Throws ArgumentOutOfRangeException when start plus length runs past the end, so callers
		/// should check PostDistributedFacade first.
		/// </summary>
		internal static object CompareDistributedFacade(object text, int start, int length) {
			return ((string)text).Substring(start, length);
		}
		internal static object CallDistributedFacade(object config) {
			return ((SchemaServiceConfig)config).Text;
		}
		internal static object CreateDistributedFacade(object date) {
			return ((CustomDate)date).Text;
		}
		internal static DateDescriptor InterruptDistributedFacade(object date) {
			return ((CustomDate)date).DateDescriptor;
		}
		internal static void PublishDistributedFacade(object date, int month) {
			((CustomDate)date).StartMonth = month;
		}
		internal static void AddDistributedFacade(object date, int era) {
			((CustomDate)date).StartEra = era;
		}
		/// <summary>
		/// Forwards the caller flag unchanged to the parser instance given as policy, so the
		/// calendar used depends on which parser object is passed.
		/// </summary>
		internal static DateDescriptor InsertDistributedFacade(object policy, object text, bool usecaller) {
			return ((DateParser)policy).DefineMessage((string)text, usecaller);
		}
		internal static object CalcDistributedFacade(object regex, object input) {
			return ((Regex)regex).Match((string)input);
		}
		internal static object OrderDistributedFacade(object capture) {
			return ((System.Text.RegularExpressions.Capture)capture).Value;
		}
		internal static void CancelDistributedFacade(object date, object text) {
			((CustomDate)date).InterpretedText = (string)text;
		}
		internal static void CloneDistributedFacade(object date, int month) {
			((CustomDate)date).EndMonth = month;
		}
		internal static void EnableDistributedFacade(object date, int era) {
			((CustomDate)date).EndEra = era;
		}
		internal static bool RestartDistributedFacade(object text) {
			return string.IsNullOrEmpty((string)text);
		}
		/// <summary>
		/// AwakeDistributedFacade and MoveDistributedFacade both strip leading and trailing
		/// whitespace and give the same result.
		/// </summary>
		internal static object AwakeDistributedFacade(object text) {
			return ((string)text).Trim();
		}
		internal static object MoveDistributedFacade(object text) {
			return ((string)text).Trim();
		}
		internal static object ListDistributedFacade(object text) {
			// The invariant culture keeps the upper-casing stable whatever the current culture is.
			return ((string)text).ToUpperInvariant();
		}
		internal static object DestroyDistributedFacade(object value) {
			return ComputeInterceptor(value);
		}
		/// <summary>
		/// String equality is ordinal and case-sensitive, and two nulls compare equal.
		/// </summary>
		internal static bool PopDistributedFacade(object first, object second) {
			return (string)first == (string)second;
		}
		internal static object ExcludeDistributedFacade(object format, object arg0, object arg1, object arg2) {
			return string.Format((string)format, arg0, arg1, arg2);
		}
		/// <summary>
		/// Hash of the text's UTF-16 characters, one step per char.
		/// </summary>
		internal static uint CustomizeDistributedFacade(object text) {
			return ComputeStringHash((string)text);
		}
		/// <summary>
		/// 32-bit FNV-1a: start from the offset basis, XOR each char in, then multiply by the FNV
		/// prime with silent wraparound, since the project's default unchecked arithmetic lets the
		/// product overflow without throwing. Null skips the loop and returns 2166136261. For "A"
		/// (65): 2166136261 ^ 65 = 0x811C9D84, times 16777619 mod 2^32 = 0xC40BF6CC.
		/// </summary>
		private static uint ComputeStringHash(string text) {
			uint hash = 2166136261u;
			if (text != null) {
				foreach (char ch in text) {
					hash = (ch ^ hash) * 16777619u;
				}
			}
			return hash;
		}
		internal static object ViewDistributedFacade(object regex, object input, object replacement) {
			return ((Regex)regex).Replace((string)input, (string)replacement);
		}
		/// <summary>
		/// With a null trimChars array string.Trim falls back to whitespace, matching
		/// AwakeDistributedFacade.
		/// </summary>
		internal static object InitDistributedFacade(object text, object trimChars) {
			return ((string)text).Trim((char[])trimChars);
		}
		internal static object FindDistributedFacade(object regex, object input) {
			return ((Regex)regex).Matches((string)input);
		}
		/// <summary>
		/// Enumeration steps: take the enumerator here, call IncludeDistributedFacade and read
		/// ValidateDistributedFacade only while it returned true, then pass the enumerator to
		/// QueryDistributedFacade if it is disposable.
		/// </summary>
		internal static object UpdateDistributedFacade(object matches) {
			return ((MatchCollection)matches).GetEnumerator();
		}
		internal static object ValidateDistributedFacade(object enumerator) {
			return ((System.Collections.IEnumerator)enumerator).Current;
		}
		internal static object ReflectDistributedFacade(object value) {
			return RevertInterceptor(value);
		}
		internal static object ResetDistributedFacade(object text, object oldValue, object newValue) {
			return ((string)text).Replace((string)oldValue, (string)newValue);
		}
		internal static bool IncludeDistributedFacade(object enumerator) {
			return ((System.Collections.IEnumerator)enumerator).MoveNext();
		}
		/// <summary>
		/// The cast throws InvalidCastException when the object does not implement IDisposable.
		/// </summary>
		internal static void QueryDistributedFacade(object disposable) {
			((IDisposable)disposable).Dispose();
		}
		internal static object ConnectDistributedFacade(object key) {
			return OrderRules(key);
		}
		internal static object TestDistributedFacade() {
			// Returns the UI culture of the calling thread at call time, so results can differ
			// between threads.
			return CultureInfo.CurrentUICulture;
		}
		internal static object DisableDistributedFacade(object regex, object input) {
			return ((Regex)regex).Split((string)input);
		}
		internal static object CollectDistributedFacade(object format, object arg0, object arg1) {
			return string.Format((string)format, arg0, arg1);
		}
		internal static void FlushDistributedFacade() {
			ContextPublisherStub.VerifyFailureUtils();
		}
		internal static object VisitDistributedFacade(object name) {
			// CreateSpecificCulture throws CultureNotFoundException for a name it does not know,
			// which inside the static constructor fails the whole type.
			return CultureInfo.CreateSpecificCulture((string)name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string OrderRules(object key) {
			// Splits the key with the regex built in the static constructor; exactly two pieces
			// are rejoined through a looked-up format string with each piece trimmed, while any
			// other count, such as one piece when the separator is absent or three when it appears
			// twice, returns the key as it came in.
			string[] parts = (string[])DisableDistributedFacade(m_ProccesorThread, key);
			if (parts.Length != 2) {
				return (string)key;
			}
			return (string)CollectDistributedFacade(PatchDistributedFacade(154114), AwakeDistributedFacade(parts[0]), AwakeDistributedFacade(parts[1]));
		}

		/// <summary>
		/// Instances hold no state of their own here; both calls in the constructor run for each
		/// new parser.
		/// </summary>
		public GedcomDateParser() {
			FlushDistributedFacade();
			SortDistributedFacade(this);
		}

		internal static void SortDistributedFacade(object instance)
		{
		}

		/// <summary>
		/// Runs once before the first use of the type; an exception from any lookup, culture or
		/// regex pattern here becomes a TypeInitializationException, and every later use of the
		/// type fails.
		/// </summary>
		static GedcomDateParser() {
			FlushDistributedFacade();
			gregorian = new GregorianDateParser();
			julian = new JulianDateParser();
			hebrew = new HebrewDateParser();
			frenchRepublican = new FrenchRepublicanDateParser();
			m_FactoryThread = VisitDistributedFacade(PatchDistributedFacade(148618));
			m_AlgoThread = VisitDistributedFacade(PatchDistributedFacade(148604));
			// Compiled regexes trade slower startup for faster matching on each later call; the
			// three after this one also ignore case.
			_DispatcherThread = new Regex((string)PatchDistributedFacade(154148), RegexOptions.Compiled);
			iteratorThread = new Regex((string)PatchDistributedFacade(154170), RegexOptions.IgnoreCase | RegexOptions.Compiled);
			_ExpressionThread = new Regex((string)PatchDistributedFacade(154216), RegexOptions.IgnoreCase | RegexOptions.Compiled);
			m_ProccesorThread = new Regex((string)PatchDistributedFacade(154420), RegexOptions.IgnoreCase | RegexOptions.Compiled);
			// Built without options, so this pattern matches case-sensitively and runs
			// interpreted.
			_RecordThread = new Regex((string)PatchDistributedFacade(154428));
			// A table of 20 looked-up strings; the two tables after it hold 16 each, and entry
			// order is kept as listed, so index-based lookups depend on it.
			_TemplateThread = new string[] {
				(string)PatchDistributedFacade(154670), (string)PatchDistributedFacade(154694),
				(string)PatchDistributedFacade(154088), (string)PatchDistributedFacade(154720),
				(string)PatchDistributedFacade(154748), (string)PatchDistributedFacade(154772),
				(string)PatchDistributedFacade(154798), (string)PatchDistributedFacade(154824),
				(string)PatchDistributedFacade(154852), (string)PatchDistributedFacade(154876),
				(string)PatchDistributedFacade(154902), (string)PatchDistributedFacade(154928),
				(string)PatchDistributedFacade(154956), (string)PatchDistributedFacade(154980),
				(string)PatchDistributedFacade(155006), (string)PatchDistributedFacade(155032),
				(string)PatchDistributedFacade(155060), (string)PatchDistributedFacade(155086),
				(string)PatchDistributedFacade(155114), (string)PatchDistributedFacade(155142)
			};
			_ObserverThread = new string[] {
				(string)PatchDistributedFacade(155172), (string)PatchDistributedFacade(155192),
				(string)PatchDistributedFacade(155214), (string)PatchDistributedFacade(155236),
				(string)PatchDistributedFacade(155260), (string)PatchDistributedFacade(155280),
				(string)PatchDistributedFacade(155302), (string)PatchDistributedFacade(155324),
				(string)PatchDistributedFacade(155348), (string)PatchDistributedFacade(155368),
				(string)PatchDistributedFacade(155390), (string)PatchDistributedFacade(155412),
				(string)PatchDistributedFacade(155436), (string)PatchDistributedFacade(155456),
				(string)PatchDistributedFacade(155478), (string)PatchDistributedFacade(155500)
			};
			m_DefinitionThread = new string[] {
				(string)PatchDistributedFacade(155524), (string)PatchDistributedFacade(155544),
				(string)PatchDistributedFacade(155566), (string)PatchDistributedFacade(155588),
				(string)PatchDistributedFacade(155612), (string)PatchDistributedFacade(155632),
				(string)PatchDistributedFacade(155654), (string)PatchDistributedFacade(155676),
				(string)PatchDistributedFacade(155700), (string)PatchDistributedFacade(155720),
				(string)PatchDistributedFacade(155742), (string)PatchDistributedFacade(155764),
				(string)PatchDistributedFacade(155788), (string)PatchDistributedFacade(155808),
				(string)PatchDistributedFacade(155830), (string)PatchDistributedFacade(155852)
			};
		}
	}
}
