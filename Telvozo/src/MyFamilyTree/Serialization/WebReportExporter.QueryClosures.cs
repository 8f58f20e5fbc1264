/*
 * Nested helper classes of WebReportExporter that hold caller-set values and expose instance
 * methods used as selectors and predicates over calendar entries, people, facts, places, citations
 * and packaged files. Each class follows one pattern: the constructor calls
 * ContextPublisherStub.VerifyFailureUtils and then an empty static method that receives the new
 * instance. The public fields are assigned after construction, and the methods read them at call
 * time, so every field a method uses must be set before that method runs. ValErrorMessage also
 * reads its own members such as _RegistryPool, m_ClientPool, creatorPool, poolPool and valuePool.
 * TagBridgeID only holds static dynamic call sites.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using Telvozo.Records;
using Telvozo.Services;
using Telvozo.Shared;
using Telvozo.Stubs;
using Telvozo.Watchers;

using MyFamilyTree.Configurations;
using MyFamilyTree.Filter;
using MyFamilyTree.Identifiers;
using MyFamilyTree.Messages;
using MyFamilyTree.Properties;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Serialization
{
	internal partial class WebReportExporter
	{
		private sealed partial class ValErrorMessage
		{
			/// <summary>
			/// Wraps a calendar-entry pair together with the value returned by
			/// CalendarDateHelpers.GetDate for its included initializer.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal GetterPublisherStub<EventBridgeID<DecoratorSystem<CalendarItem, double>, Date>, Date> ListTask(
				EventBridgeID<DecoratorSystem<CalendarItem, double>, Date> def) {
				// The input pair is kept unchanged as the first element, so a later step such as
				// DeleteTask can reach the inner decorator again through
				// ListInitializer().CallInitializer().
				return new GetterPublisherStub<EventBridgeID<DecoratorSystem<CalendarItem, double>, Date>, Date>(def,
					CalendarDateHelpers.GetDate(_RegistryPool, def.CallInitializer().IncludeInitializer()));
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal object[] DeleteTask(GetterPublisherStub<EventBridgeID<DecoratorSystem<CalendarItem, double>, Date>, Date> stub) {
				// Returns a two-element array: the FindHelper() value first, then the result of
				// m_ClientPool.DisableAttribute. Both arguments to DisableAttribute come from the
				// same inner decorator, which is reached through
				// ListInitializer().CallInitializer() twice.
				return new object[] { WebReportExporter.FindHelper(),
					m_ClientPool.DisableAttribute(stub.ListInitializer().CallInitializer().InterruptInitializer(),
						stub.ListInitializer().CallInitializer().IncludeInitializer()) };
			}
			/// <summary>
			/// The element name and the attribute name go through PrepareFailureList and then
			/// ChangeFailureList, so each looked-up value must be a string. The attribute value is
			/// passed as the raw looked-up object. The day string is produced with the flag false
			/// and PiePoints.Day.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal System.Xml.Linq.XElement FindTask(
				int vPosition) {
				// Builds one XML element with a single attribute, followed by the content produced
				// by GetFormattedDayString for vPosition.
				return new System.Xml.Linq.XElement((System.Xml.Linq.XName)ChangeFailureList(PrepareFailureList(169276)), new object[] {
					new System.Xml.Linq.XAttribute(
						(System.Xml.Linq.XName)ChangeFailureList(PrepareFailureList(169136)), PrepareFailureList(217546)),
					Telvozo.Authentication.CalendarDateFormatter.GetFormattedDayString(
						_RegistryPool, vPosition, false,
						Telvozo.Authentication.PiePoints.Day) });
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal PoolSystem<int, int> CompareTask(
				int first_count) {
				// Pairs the input with (first_count + creatorPool) reduced by CalendarMath.Modulo
				// over poolPool, then cast to int. For example, first_count 5, creatorPool 3 and
				// poolPool 7 give Modulo(8, 7), so the pair is (5, 1) for an ordinary remainder.
				return new PoolSystem<int, int>(first_count,
					(int)MyFamilyTree.Workers.CalendarMath.Modulo(first_count + creatorPool, poolPool));
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal string LogoutTask(PoolSystem<int, int> init) {
				// Takes the int from the pair's CreateInitializer() and the month of valuePool
				// cast to int, and passes both to the month-of-year formatter together with
				// _RegistryPool.
				return Telvozo.Authentication.CalendarDateFormatter.GetFormattedMonthOfYearString(_RegistryPool, init.CreateInitializer(), (int)valuePool.Month);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void RevertFailureField() {
				// Only forwards to the shared ContextPublisherStub.VerifyFailureUtils routine, the
				// same one every constructor in this file calls first.
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool CountFailureField() {
				// Returns the constant true, so any && chain that includes it depends only on its
				// other operands.
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool RegisterFailureField() {
				// Returns the constant false, so negating it inside an && chain leaves the result
				// to the other operands.
				return false;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object PrepareFailureList(int id) {
				// Looks up an object by integer id through
				// CustomerCustomer.DeleteGenericInitializer. FindTask uses the returned values as
				// XML names and as an attribute value.
				return MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object ChangeFailureList(object value) {
				// The cast to string comes first, so a looked-up value that is not a string throws
				// InvalidCastException here rather than inside the XElement constructor.
				return (System.Xml.Linq.XName)(string)value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object DefineFailureList() {
				// Returns the same FindHelper() value that DeleteTask places at index 0 of its
				// array.
				return WebReportExporter.FindHelper();
			}
		}
		/// <summary>
		/// Holds one Date together with a ValErrorMessage. The ValErrorMessage is needed only for
		/// its _RegistryPool, which CreateTask passes to GetFixedDate.
		/// </summary>
		private sealed class TokenErrorMessage
		{
			/// <summary>
			/// The date converted to a fixed day number by CreateTask. The same value is used for
			/// every item passed to that instance.
			/// </summary>
			public Date _DicPool;
			public WebReportExporter.ValErrorMessage listenerPool;
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public TokenErrorMessage() {
				// Every constructor in this file uses this order: run the shared verification
				// first, then call the empty per-class hook with this.
				StopFailureList();
				ConcatFailureList(this);
			}

			/// <summary>
			/// Empty hook. It receives the instance but reads and changes nothing.
			/// </summary>
			internal static void ConcatFailureList(object instance)
			{
			}
			/// <summary>
			/// Every item passed to one instance gets the same number, because the date and the
			/// registry come from fields and not from res.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal DecoratorSystem<WebReportExporter.CalendarItem, double> CreateTask(
				WebReportExporter.CalendarItem res) {
				// listenerPool and _DicPool must both be set before CreateTask is called. The
				// result of GetFixedDate must have a value, or reading .Value throws.
				return new DecoratorSystem<WebReportExporter.CalendarItem, double>(res,
					(double)CalendarDateHelpers.GetFixedDate(listenerPool._RegistryPool, _DicPool).Value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void StopFailureList() {
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool DeleteFailureList() {
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool PatchFailureList() {
				return false;
			}
		}
		/// <summary>
		/// Filters dated records by a single-day date against nullable bounds. customerPool is an
		/// exclusive upper bound. interceptorPool is an inclusive lower bound, and only DestroyTask
		/// reads it.
		/// </summary>
		private sealed class AdapterSystemListener
		{
			/// <summary>
			/// Upper bound, exclusive. If it is null, the lifted &lt; comparison is false, so all
			/// three predicates reject every record.
			/// </summary>
			public double? customerPool;
			/// <summary>
			/// Lower bound, inclusive. If it is null, the lifted &gt;= comparison is false, so
			/// DestroyTask rejects every record.
			/// </summary>
			public double? interceptorPool;
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public AdapterSystemListener() {
				CallFailureList();
				CreateFailureList(this);
			}

			internal static void CreateFailureList(object instance)
			{
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal bool DestroyTask(
				InvocationSchemaDeSerializer<Person, CustomDate> res) {
				// The .Value reads run only after IsSingleDay returns true. For example, with
				// interceptorPool 10 and customerPool 20, FirstDate 10 passes, 19.5 passes, and 20
				// fails.
				return CalendarDateHelpers.IsSingleDay(res.dd) && res.dd.FirstDate.Value < customerPool && res.dd.FirstDate.Value >= interceptorPool;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal bool ViewTask(
				AdapterSystem<Person, CustomDate> item) {
				// Applies the same single-day and upper-bound rule as DestroyTask, but to the bd
				// date, with no lower bound.
				return CalendarDateHelpers.IsSingleDay(item.bd) && item.bd.FirstDate.Value < customerPool;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal bool AssetTask(
				CandidateStubService<FactorySystem<IssuerPublisherStub<RegistryBridgeID<AttrParamWorker<Family, Person>, Person>, SpouseLink>, Fact>, CustomDate> setup) {
				// FlushInitializer is called twice, once for the single-day check and once for the
				// bound. The bound is read only when the first call passes IsSingleDay.
				return CalendarDateHelpers.IsSingleDay(setup.FlushInitializer()) && setup.FlushInitializer().FirstDate.Value < customerPool;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void CallFailureList() {
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool PostFailureList() {
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool CompareFailureList() {
				return false;
			}
		}
		private sealed class RulesPool
		{
			/// <summary>
			/// Chooses which side of the female test is selected: true keeps only females, and
			/// false keeps everyone whose gender is not Female.
			/// </summary>
			public bool gender;
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public RulesPool() {
				AddFailureList();
				InsertFailureList(this);
			}

			internal static void InsertFailureList(object instance)
			{
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal bool SelectTask(
				Person instance) {
				// The == operators group left to right, as (gender == Female) == gender. For
				// example, with gender false, a male person gives false == false, which is true. A
				// person of unknown gender is also kept.
				return OrderFailureList(CalcFailureList(instance)) == Gender.Female == gender;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void AddFailureList() {
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool InterruptFailureList() {
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool PublishFailureList() {
				return false;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object CalcFailureList(object value) {
				// Throws InvalidCastException if the value is not a Person.
				return ((Person)value).Biology;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static Gender OrderFailureList(object value) {
				// Throws NullReferenceException if the person has no Biology.
				return ((Biology)value).Gender;
			}
		}
		private sealed class SystemAnnotationWatcher
		{
			/// <summary>
			/// Multiplier applied to the first date by StopTask.
			/// </summary>
			public int setterPool;
			/// <summary>
			/// Inclusive lower bound for ResetTask.
			/// </summary>
			public double _ComparatorPool;
			/// <summary>
			/// Inclusive upper bound for ResetTask.
			/// </summary>
			public double printerPool;
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public SystemAnnotationWatcher() {
				EnableFailureList();
				RestartFailureList(this);
			}

			internal static void RestartFailureList(object instance)
			{
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal double? StopTask(
				MessageSchemaConfig<BroadcasterPrototypeFilter<Person, Fact>, CustomDate> key) {
				// FirstDate is nullable, and the result keeps that null instead of throwing.
				var firstDate = key.ChangeInitializer().FirstDate;

				// The multiplier is read from the field once, at the start of the call.
				var factor = setterPool;

				double? result;
				// A missing first date gives null. Otherwise the date is scaled, so FirstDate 3
				// with setterPool 2 gives 6.
				if (!firstDate.HasValue)
					result = null;
				else
					result = firstDate.GetValueOrDefault() * factor;

				return result;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal bool ResetTask(
				ReportDataItem key) {
				// CancelFailureList returns true, so the range check always runs. For example,
				// with bounds 100 and 200, fixed dates 100 and 200 pass and 201 fails. If the
				// lower bound is above the upper bound, nothing passes.
				return CancelFailureList() ? key.FixedDate >= _ComparatorPool && key.FixedDate <= printerPool : false;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void EnableFailureList() {
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool CancelFailureList() {
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool CloneFailureList() {
				return false;
			}
		}
		private sealed class AttributePool
		{
			/// <summary>
			/// Accept places that have valid coordinates.
			/// </summary>
			public bool m_HelperPool;
			/// <summary>
			/// Accept places that do not have valid coordinates.
			/// </summary>
			public bool m_RegPool;
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public AttributePool() {
				ListFailureList();
				DestroyFailureList(this);
			}

			internal static void DestroyFailureList(object instance)
			{
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal bool LoginTask(
				Mapping<Person, Fact> config) {
				// A missing, empty or whitespace-only place description rejects the fact before
				// either flag is consulted.
				if ( string.IsNullOrWhiteSpace(config.RemoveSystem().PlaceDetails.Description) ) {
					return false;
				}

				// The coordinate test chooses which flag decides. With both flags true, every
				// described place passes. With only m_HelperPool true, only places with valid
				// coordinates pass. RemoveSystem is called up to three times.
				return config.RemoveSystem().PlaceDetails.HasValidCoordinates && m_HelperPool ||
				       !config.RemoveSystem().PlaceDetails.HasValidCoordinates && m_RegPool;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void ListFailureList() {
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool AwakeFailureList() {
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool MoveFailureList() {
				return false;
			}
		}
		private sealed class TagPool
		{
			/// <summary>
			/// The source that citations must point to. It must be set before PatchTask runs, or
			/// reading its Id throws NullReferenceException.
			/// </summary>
			public Source _ContextPool;
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public TagPool() {
				InitFailureList();
				FindFailureList(this);
			}

			internal static void FindFailureList(object instance)
			{
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal bool PatchTask(
				ResolverPrototypeProperty<BroadcasterPrototypeFilter<Person, Fact>, Citation> config) {
				// Keeps a citation only when its Attribute.Source equals this source's Id under
				// the != operator of their type.
				if ( config.Attribute.Source != _ContextPool.Id ) {
					return false;
				}

				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void InitFailureList() {
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool CustomizeFailureList() {
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool ViewFailureList() {
				return false;
			}
		}
		private sealed class ComposerServiceFactory
		{
			/// <summary>
			/// Age threshold that VisitTask uses as a strict lower bound.
			/// </summary>
			public int m_ContainerPool;
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public ComposerServiceFactory() {
				ReflectFailureList();
				ResetFailureList(this);
			}

			internal static void ResetFailureList(object instance)
			{
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal bool VisitTask(
				Person res) {
				// A person with no recorded age is rejected.
				if ( !res.Age.HasValue ) {
					return false;
				}

				// The two constant calls return true and !false, so the result is age above the
				// threshold and not living. For example, with a threshold of 100, age 101 not
				// living passes, age 100 fails, and age 105 living fails.
				return res.Age.GetValueOrDefault() > m_ContainerPool && UpdateFailureList() && !ValidateFailureList() && !IncludeFailureList(res);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void ReflectFailureList() {
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool UpdateFailureList() {
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool ValidateFailureList() {
				return false;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool IncludeFailureList(object value) {
				return ((Person)value).IsLiving;
			}
		}
		private sealed class BroadcasterPredicateProperty
		{
			/// <summary>
			/// Calculator that is asked about deceased status only for people already marked
			/// living.
			/// </summary>
			public DeceasedStatusCalculator exporterPool;
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public BroadcasterPredicateProperty() {
				TestFailureList();
				DisableFailureList(this);
			}

			internal static void DisableFailureList(object instance)
			{
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal bool ValidateTask(
				Person asset) {
				// The living check runs first. Because of short-circuiting, IsDeceased is only
				// called for living people.
				return CollectFailureList(asset) && FlushFailureList(exporterPool, asset);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void TestFailureList() {
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool QueryFailureList() {
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool ConnectFailureList() {
				return false;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool CollectFailureList(object value) {
				return ((Person)value).IsLiving;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool FlushFailureList(object message, object person) {
				// Throws InvalidCastException if either argument is not of the expected type.
				return ((DeceasedStatusCalculator)message).IsDeceased((Person)person);
			}
		}
		private sealed class ParserPublisherStub
		{
			/// <summary>
			/// The person whose primary image is matched against files by ChangeTask.
			/// </summary>
			public Person person;
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public ParserPublisherStub() {
				GetFailureList();
				SearchFailureList(this);
			}

			internal static void SearchFailureList(object instance)
			{
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal bool ChangeTask(
				PackagedFile ident) {
				// Matches a file whose Id equals the person's PrimaryImageId. Both values are cast
				// to string, so a non-string throws. Because string == is ordinal and treats two
				// nulls as equal, a file with a null Id also matches a person with no primary
				// image.
				return PushFailureList(SetupFailureList(ident), ComputeFailureList(person));
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void GetFailureList() {
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool SortFailureList() {
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool VisitFailureList() {
				return false;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object SetupFailureList(object value) {
				return ((ObjectBase)value).Id;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object ComputeFailureList(object value) {
				return ((Person)value).PrimaryImageId;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool PushFailureList(object left, object right) {
				return (string)left == (string)right;
			}
		}
		private sealed class PagePool
		{
			/// <summary>
			/// File name that StartTask looks for.
			/// </summary>
			public string m_AttrPool;
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public PagePool() {
				PrintFailureList();
				SelectFailureList(this);
			}

			internal static void SelectFailureList(object instance)
			{
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal bool StartTask(
				PackagedFile config) {
				// Compares the file's FileName with m_AttrPool using string ==, which is ordinal
				// and case-sensitive. For example, "Photo.jpg" does not match "photo.jpg".
				return SetFailureList(LogoutFailureList(config), m_AttrPool);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void PrintFailureList() {
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool RunFailureList() {
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool FillFailureList() {
				return false;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object LogoutFailureList(object value) {
				return ((PackagedFile)value).FileName;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool SetFailureList(object left, object right) {
				return (string)left == (string)right;
			}
		}
		/// <summary>
		/// Holds eight shared static dynamic call sites. Each one binds an operation that takes one
		/// object and returns an object. Each field stays null until it is assigned, and once
		/// assigned it is shared by every user of the class.
		/// </summary>
		private static class TagBridgeID
		{
			public static System.Runtime.CompilerServices.CallSite<System.Func<
				System.Runtime.CompilerServices.CallSite, object, object>> m_ReaderPool;
			public static System.Runtime.CompilerServices.CallSite<System.Func<
				System.Runtime.CompilerServices.CallSite, object, object>> merchantPool;
			public static System.Runtime.CompilerServices.CallSite<System.Func<
				System.Runtime.CompilerServices.CallSite, object, object>> _SingletonPool;
			public static System.Runtime.CompilerServices.CallSite<System.Func<
				System.Runtime.CompilerServices.CallSite, object, object>> m_RulePool;
			public static System.Runtime.CompilerServices.CallSite<System.Func<
				System.Runtime.CompilerServices.CallSite, object, object>> indexerPool;
			public static System.Runtime.CompilerServices.CallSite<System.Func<
				System.Runtime.CompilerServices.CallSite, object, object>> reponsePool;
			public static System.Runtime.CompilerServices.CallSite<System.Func<
				System.Runtime.CompilerServices.CallSite, object, object>> _ParserPool;
			public static System.Runtime.CompilerServices.CallSite<System.Func<
				System.Runtime.CompilerServices.CallSite, object, object>> _MapperPool;
		}
	}
}
