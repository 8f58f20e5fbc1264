using System.IO;
using System;
using System.Text;
using System.Collections.Generic;
using Telvozo.MyFamilyTree;
using Telvozo.Dispatcher;
using Telvozo.Authentication;
using MyFamilyTree.Workers;
using Telvozo.Stubs;
using Telvozo.MyFamilyTreeLocalization.Properties;
using System.Runtime.CompilerServices;
using Telvozo.Watchers;

namespace Telvozo.Mocks
{
    partial class FtwTextReader
    {
		#region Test support

		#region ParserInitializerAuth members

		/// <summary>
		/// Holds plain fields behind non-inlined accessors, so each value is read or written
		/// through a separate method call.
		/// </summary>
		class ParserInitializerAuth : ObjectBaseWithNote
		{
			string m_RegistryIssuer;
			string eventIssuer;
			string clientIssuer;
			string creatorIssuer;
			string poolIssuer;
			string m_ValueIssuer;
			bool _DicIssuer;
			string listenerIssuer;
			string customerIssuer;

			/// <summary>
			/// NoInlining keeps every accessor a real call site instead of letting the JIT fold it
			/// into the caller; the same attribute is used on every member below.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public string QueryMock() => m_RegistryIssuer;
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void ConcatMock(string param) => m_RegistryIssuer = param;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string WriteMock() => eventIssuer;
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void EnableMock(string item) => eventIssuer = item;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string MapMock() => clientIssuer;
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void ForgotMock(string asset) => clientIssuer = asset;

			public string Status
			{
				[MethodImpl(MethodImplOptions.NoInlining)] get => creatorIssuer;
				[MethodImpl(MethodImplOptions.NoInlining)] set => creatorIssuer = value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string ComputeMock() => poolIssuer;
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void RevertMock(string first) => poolIssuer = first;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string SetupConfig() => m_ValueIssuer;
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetConfig(string instance) => m_ValueIssuer = instance;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool AwakeConfig() => _DicIssuer;
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void RunConfig(bool issetup) => _DicIssuer = issetup;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string PostConfig() => listenerIssuer;
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void PopConfig(string value) => listenerIssuer = value;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string ResolveConfig() => customerIssuer;
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void ConnectConfig(string config) => customerIssuer = config;

			/// <summary>
			/// The constructor runs the base constructor first and then calls RevertFailureProxy,
			/// so constructing this object always reaches ContextPublisherStub.VerifyFailureUtils.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public ParserInitializerAuth() : base() => RevertFailureProxy();

			/// <summary>
			/// Fixed results: CountFailureProxy always returns true and RegisterFailureProxy always
			/// returns false, whatever the object's state.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool CountFailureProxy()
			{
				return true;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool RegisterFailureProxy()
			{
				return false;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void RevertFailureProxy()
			{
				ContextPublisherStub.VerifyFailureUtils();
			}
		}
		#endregion

		#region WorkerParamWorker members

		/// <summary>
		/// Same shape as ParserInitializerAuth, with a single string field exposed through Spouse.
		/// </summary>
		class WorkerParamWorker : ObjectBaseWithNote
		{
			string _InterceptorIssuer;

			public string Spouse
			{
				[MethodImpl(MethodImplOptions.NoInlining)] get => _InterceptorIssuer;
				[MethodImpl(MethodImplOptions.NoInlining)] set => _InterceptorIssuer = value;
			}

			/// <summary>
			/// Construction always ends in ChangeFailureWorker, and so in
			/// ContextPublisherStub.VerifyFailureUtils, after the base constructor has run.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public WorkerParamWorker() : base() => ChangeFailureWorker();

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool AssetFailureWorker()
			{
				return true;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool PrepareFailureWorker()
			{
				return false;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void ChangeFailureWorker()
			{
				ContextPublisherStub.VerifyFailureUtils();
			}
		}
		#endregion

		#region InterpreterErrorMessage members

		partial class InterpreterErrorMessage : ObjectWithMultimediaItemBase
		{
			string _RulesIssuer;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string NewConfig() => _RulesIssuer;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void MoveConfig(string spec) => _RulesIssuer = spec;

			string setterIssuer;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string DefineConfig() => setterIssuer;
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void RegisterConfig(string setup) => setterIssuer = setup;

			string m_ComparatorIssuer;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string ExcludeConfig() => m_ComparatorIssuer;
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SearchConfig(string last) => m_ComparatorIssuer = last;

			FactCollection printerIssuer;
			public FactCollection Facts
			{
				[MethodImpl(MethodImplOptions.NoInlining)] get => printerIssuer;
				[MethodImpl(MethodImplOptions.NoInlining)] set => printerIssuer = value;
			}

			FactCollection m_AttributeIssuer;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public FactCollection CustomizeConfig() => m_AttributeIssuer;
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void VerifyConfig(FactCollection task) => m_AttributeIssuer = task;

			Privacy helperIssuer;

			public Privacy Privacy
			{
				[MethodImpl(MethodImplOptions.NoInlining)] get => helperIssuer;
				[MethodImpl(MethodImplOptions.NoInlining)] set => helperIssuer = value;
			}

			/// <summary>
			/// Citations, Children and Authors are readonly and have no setter, and no constructor
			/// in this part assigns them. Callers can change their contents but cannot replace the
			/// instances.
			/// </summary>
			private readonly CitationCollection m_RegIssuer;
			public CitationCollection Citations
			{
				[MethodImpl(MethodImplOptions.NoInlining)] get => m_RegIssuer;
			}

			private readonly System.Collections.Generic.List<ParserInitializerAuth> readerIssuer;
			public System.Collections.Generic.List<ParserInitializerAuth> Children
			{
				[MethodImpl(MethodImplOptions.NoInlining)] get => readerIssuer;
			}

			private readonly System.Collections.Generic.List<string> merchantIssuer;
			public System.Collections.Generic.List<string> Authors
			{
				[MethodImpl(MethodImplOptions.NoInlining)] get => merchantIssuer;
			}

			/// <summary>
			/// Nullable, so a null NumberOfChildren stays distinct from a count of zero.
			/// </summary>
			private int? _SingletonIssuer;

			public int? NumberOfChildren
			{
				[MethodImpl(MethodImplOptions.NoInlining)] get => _SingletonIssuer;
				[MethodImpl(MethodImplOptions.NoInlining)] set => _SingletonIssuer = value;
			}

			/// <summary>
			/// No setter is shown in this part, so InterruptConfig returns the field's current
			/// value, false unless it is assigned elsewhere.
			/// </summary>
			private bool ruleIssuer;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool InterruptConfig() => ruleIssuer;
		}
		#endregion

		#endregion

		#region Swapped (renamed) members

		/// <summary>
		/// Each helper below takes object and casts it to the type it expects. An argument of the
		/// wrong type throws InvalidCastException. A null argument throws NullReferenceException
		/// when a member is accessed, except for the setter-free casts that pass the null straight
		/// on.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool QuerySupportedParser(object a) => ((ParserInitializerAuth)a).AwakeConfig();

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConnectSupportedParser(object a) => ((ParserInitializerAuth)a).ResolveConfig();

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object TestSupportedParser(object a) => ((ParserInitializerAuth)a).SetupConfig();

		/// <summary>
		/// Forwards to ViewAdapter with no cast, so the argument's type is checked there rather
		/// than here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ParentChildModifier DisableSupportedParser(object a) => ViewAdapter(a);

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CollectSupportedParser(object a) => ((ParserInitializerAuth)a).ComputeMock();

		/// <summary>
		/// Argument order is passed through unchanged to SelectAdapter: a, b, comp, c, param3, d.
		/// Reordering the parameters here would silently swap them at the target.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void FlushSupportedParser(object a, object b, ParentChildModifier comp, object c, ParentChildStatus param3, object d) => SelectAdapter(a, b, comp, c, param3, d);

		/// <summary>
		/// Uses the invariant culture, so for example "i" becomes "I" under every current culture,
		/// including Turkish.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object SortSupportedParser(object a) => ((string)a).ToUpperInvariant();

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object VisitSupportedParser(object a) => ((AgeAtEvent)a).PersonId;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSupportedParser(object a, object b) => ((Person)a).GetSpouseRelationship((Person)b);

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object SearchSupportedParser(object a) => ((SpouseRelationship)a).LDSFacts;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object SetupSupportedParser(object a) => ((SpouseRelationship)a).Facts;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ComputeSupportedParser(object a) => ((SpouseRelationship)a).Privacy;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PushSupportedParser(object a) => ((InterpreterErrorMessage)a).Privacy;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool RunSupportedParser(object a) => ((Privacy)a).IsPrivate;

		/// <summary>
		/// Writes the flag straight onto the Privacy object. Every holder of that same instance
		/// sees the change.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void FillSupportedParser(object a, bool moveconfig) => ((Privacy)a).IsPrivate = moveconfig;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool PrintSupportedParser(object a) => ((Privacy)a).IsReadOnly;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SelectSupportedParser(object a, bool canres) => ((Privacy)a).IsReadOnly = canres;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object LogoutSupportedParser(object a) => ((SpouseRelationship)a).LinkNotes;

		/// <summary>
		/// The second argument must be a char[]. Passing a single char or a string fails the cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object SetSupportedParser(object a, object b) => ((string)a).Split((char[])b);

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool StartSupportedParser(object a) => ((CitationCollection)a).HasItems;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ResolveSupportedParser(object a) => ((SpouseRelationship)a).Citations;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void NewSupportedParser(object a, ParentChildStatus spec) => ((ParentRelationship)a).Status = (FamilyChildStatus)spec;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReadSupportedParser(object a) => ((ParentRelationship)a).LinkNotes;

		/// <summary>
		/// GetDoubledDegreeOfParallelism and Options are static members, so these helpers act on shared state rather
		/// than on an instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int MapSupportedParser() => ParallelLoopOptions.GetDoubledDegreeOfParallelism();

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ManageSupportedParser() => ParallelLoopOptions.Options;

		/// <summary>
		/// Each clear helper needs the exact generic type. For example, a Dictionary&lt;string,
		/// object&gt; will not cast to Dictionary&lt;string, string&gt;.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RemoveSupportedParser(object a) => ((Dictionary<string, string>)a).Clear();

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void VerifySupportedParser(object a) => ((Dictionary<string, Note>)a).Clear();

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void LoginSupportedParser(object a) => ((Dictionary<string, GedcomMediaObject>)a).Clear();

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void WriteSupportedParser(object a) => ((Dictionary<string, ParserInitializerAuth>)a).Clear();

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CheckSupportedParser(object a) => ((Dictionary<string, WorkerParamWorker>)a).Clear();

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RateSupportedParser(object a) => ((List<InterpreterErrorMessage>)a).Clear();

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InstantiateSupportedParser(object a) => ((Stack<string>)a).Clear();

		/// <summary>
		/// Returns the same StringBuilder after clearing it, so calls can be chained on the result.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ForgotSupportedParser(object a) => ((StringBuilder)a).Clear();

		/// <summary>
		/// Disposes the stream. Later reads or writes on it throw ObjectDisposedException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CalculateSupportedParser(object a) => ((Stream)a).Dispose();
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InvokeSupportedParser() => Telvozo.Dispatcher.GedcomEncodingChecker.Close();

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CountSupportedParser(object a) => ((GedcomStringReader)a).ReadLine();

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RegisterSupportedParser(object a) => FtwTextReader.InvokeAdapter(a);

		/// <summary>
		/// Returns the Boolean result of Parse, so callers must check it to tell whether the text
		/// was accepted.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool RevertSupportedParser(object a, object b) => ((GedcomLineBase)a).Parse((string)b);

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AssetSupportedExporter(object a) => ((GedcomByteReader)a).EndOfStream;

		/// <summary>
		/// Localized strings are looked up from Resources at call time, so the text follows the
		/// current UI culture.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PrepareSupportedExporter() => Resources.Gedcom_NoIssuesDetected;

		/// <summary>
		/// Callers supply the TextWriter and own its lifetime. DefineSupportedExporter closes it,
		/// and after that further WriteLine calls throw.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ChangeSupportedExporter(object a, object b) => ((TextWriter)a).WriteLine((string)b);

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefineSupportedExporter(object a) => ((TextWriter)a).Close();

		/// <summary>
		/// Encoding.UTF8 is the shared static instance, and when used for writing it emits a
		/// byte-order mark.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object DeleteSupportedExporter() => Encoding.UTF8;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PatchSupportedExporter() => Resources.Gedcom_ImportLog;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void StopSupportedExporter(object a) => ((TextWriter)a).WriteLine();

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatSupportedExporter() => Resources.Gedcom_FileInformation;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PostSupportedExporter() => Resources.Gedcom_FileName;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CompareSupportedExporter(object a) => ((FTWTextFileInfo)a).Path;

		/// <summary>
		/// The format string takes two arguments, {0} and {1}. For example, "{0}: {1}" with "Name"
		/// and "a.ged" writes "Name: a.ged".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CallSupportedExporter(object a, object b, object c, object d) => ((TextWriter)a).WriteLine((string)b, c, d);

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateSupportedExporter() => Resources.Gedcom_Encoding;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InterruptSupportedExporter(object a) => EncodingNameTable.NameOfEncoding(a);

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool PublishSupportedExporter(object a) => ((FTWTextFileInfo)a).IsEncodingUncertain;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object AddSupportedExporter() => Resources.Gedcom_Uncertain;

		/// <summary>
		/// The three-argument overload writes the format with {0} through {2}. A placeholder index
		/// above 2 throws FormatException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InsertSupportedExporter(object a, object b, object c, object d, object e) => ((TextWriter)a).WriteLine((string)b, c, d, e);

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CalcSupportedExporter() => ContextPublisherStub.VerifyFailureUtils();

		/// <summary>
		/// Position is a long, so offsets in files larger than 2 GB are kept whole when passed to
		/// ReadString.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static long CancelSupportedExporter(object a) => ((GedcomByteReader)a).Position;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CloneSupportedExporter(long setupend) => GedcomEncodingChecker.ReadString(setupend);

		#endregion
	}
}
