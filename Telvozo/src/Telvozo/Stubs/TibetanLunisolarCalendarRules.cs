/*
 * Converts between dates that carry leap-month and leap-day flags and a running day number, and
 * supplies the calendar's fixed definition and name tables. GetDayNumber turns year, month and day
 * into a month count plus two folded, interpolated table corrections. GetDateOfDayNumber inverts
 * it through searches whose predicates call GetDayNumber back, so the two must stay consistent.
 * GetFirstDayOfYear and the month-counting methods build on both, walking forward in 28-day steps
 * and counting changes of month or leap flag.
 */
#region

using System;
using Telvozo.Authentication;
using Telvozo.MyFamilyTree;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;
using static System.Math;
using static Telvozo.Stubs.ContextPublisherStub;

#endregion

namespace Telvozo.Stubs {
	/// <inheritdoc />
	/// <summary>
	/// Calendar computations for dates with leap months and leap days.
	/// </summary>
	internal class TibetanLunisolarCalendarRules : CalendarConverterBase {
		#region Constructor

		/// <summary>
		/// Runs once per type: the definition and name tables are built here and later returned by
		/// the accessors below without being rebuilt.
		/// </summary>
		static TibetanLunisolarCalendarRules() {
			CloneSupportedImporter();
			// Definition values: first month 1, first weekday 0, 7 days per week, and 12 for
			// months in year, months in a leap year and named months.
			var message = new CalendarDefinition();
			EnableSupportedImporter(message, PostSupportedImporter(23862));
			RestartSupportedImporter(message, -46410);
			AwakeSupportedImporter(message, 1);
			MoveSupportedImporter(message, 0);
			ListSupportedImporter(message, 7);
			DestroySupportedImporter(message, 12);
			PopSupportedImporter(message, 12);
			ExcludeSupportedImporter(message, 12);
			_GlobalPublisher = message;

			var composer = new CalendarNameTables();
			// Day names and abbreviated day names receive the same seven strings.
			CustomizeSupportedImporter(composer, new[] {
				(string)PostSupportedImporter(23872), (string)PostSupportedImporter(23898), (string)PostSupportedImporter(23924),
				(string)PostSupportedImporter(23954), (string)PostSupportedImporter(23982), (string)PostSupportedImporter(24010),
				(string)PostSupportedImporter(24040)
			});
			ViewSupportedImporter(composer, new[] {
				(string)PostSupportedImporter(23872), (string)PostSupportedImporter(23898), (string)PostSupportedImporter(23924),
				(string)PostSupportedImporter(23954), (string)PostSupportedImporter(23982), (string)PostSupportedImporter(24010),
				(string)PostSupportedImporter(24040)
			});
			// Month tables have 13 slots with an empty slot 0, so month numbers 1 to 12 index them
			// directly.
			InitSupportedImporter(composer, new[] {
				string.Empty, (string)PostSupportedImporter(24068), (string)PostSupportedImporter(24078),
				(string)PostSupportedImporter(24094), (string)PostSupportedImporter(24108), (string)PostSupportedImporter(24122),
				(string)PostSupportedImporter(24142), (string)PostSupportedImporter(24164), (string)PostSupportedImporter(24180),
				(string)PostSupportedImporter(24200), (string)PostSupportedImporter(24222), (string)PostSupportedImporter(24232),
				(string)PostSupportedImporter(24246)
			});
			FindSupportedImporter(composer, new[] {
				string.Empty, (string)PostSupportedImporter(24068), (string)PostSupportedImporter(24078),
				(string)PostSupportedImporter(24094), (string)PostSupportedImporter(24108), (string)PostSupportedImporter(24122),
				(string)PostSupportedImporter(24142), (string)PostSupportedImporter(24164), (string)PostSupportedImporter(24180),
				(string)PostSupportedImporter(24200), (string)PostSupportedImporter(24222), (string)PostSupportedImporter(24232),
				(string)PostSupportedImporter(24246)
			});
			UpdateSupportedImporter(composer, new[] { (string)PostSupportedImporter(24258), (string)PostSupportedImporter(24268) });
			_ComposerPublisher = composer;
		}
		#endregion

		/// <summary>
		/// FillGenericPublisher and RemoveGenericPublisher both hand back the one shared name-table
		/// instance.
		/// </summary>
		internal override CalendarDefinition GetCalendarDefinition() => (CalendarDefinition)_GlobalPublisher;
		internal override CalendarNameTables FillGenericPublisher() => (CalendarNameTables)_ComposerPublisher;
		internal override CalendarNameTables RemoveGenericPublisher() => (CalendarNameTables)_ComposerPublisher;


		internal override bool PushGenericPublisher() {
			return true;
		}

		internal override bool InsertGenericPublisher() {
			return true;
		}

		/// <summary>
		/// Text of a date descriptor, extended by a leap day note.
		/// </summary>
		/// <param name="spec">Date descriptor instance</param>
		/// <param name="token"></param>
		/// <returns></returns>
		internal override string TestGenericPublisher(Date spec, string token) {
			string text = base.TestGenericPublisher(spec, token);
			// For a leap day the base text is inserted into a format string as argument {0};
			// otherwise it is returned unchanged.
			return spec.IsLeapDay ? (string)CompareSupportedImporter(PostSupportedImporter(23820), text) : text;
		}

		/// <summary>
		/// Text of a date descriptor (list of dates), extended by a leap month note.
		/// </summary>
		/// <param name="value">Date descriptor instance</param>
		/// <param name="reg"></param>
		/// <param name="template"></param>
		/// <returns></returns>
		internal override string ListGenericPublisher(Date value, string reg, CalendarDateFormatter.ListOrderDispatcher template) {
			string text = base.ListGenericPublisher(value, reg, template);
			return value.IsLeapMonth ? (string)CompareSupportedImporter(PostSupportedImporter(23842), text) : text;
		}

		/// <summary>
		/// The year is truncated to int, and it counts as leap only when GetMonthsInYear reports 13
		/// months.
		/// </summary>
		internal override bool IsLeapYear(double setup) => CallSupportedImporter(this, (int)setup) == 13;

		#region LDist

		/// <summary>
		/// Folds task into 0..3 and then reads or interpolates the table: values above 6 are
		/// negated with task-6, and values above 3 are mirrored as 6-task. Example: 8 gives -f(2),
		/// and 5 gives f(1). Non-integers weight f(ceiling) by Modulo(task,1) and f(floor) by
		/// Modulo(-task,1). Inputs from GetDayNumber lie in 0..12, so indices never pass 3.
		/// </summary>
		private double CalculateBridge(double task) {
			if (task > 6)
				return -CalculateBridge(task - 6);
			if (task > 3)
				return CalculateBridge(6 - task);
			if (CreateSupportedImporter(task))
				return ((double[])wrapperPublisher)[(int)task];
			return InterruptSupportedImporter(task, 1) * CalculateBridge(PublishSupportedImporter(task))
				+ InterruptSupportedImporter(-task, 1) * CalculateBridge(AddSupportedImporter(task));
		}

		/// <summary>
		/// Same folding with period 14 and half-period 7, so inputs of 0..28 read table indices
		/// 0..7. Example: 20 gives -f(6), and 10 gives f(4).
		/// </summary>
		private double CollectBridge(double res) {
			if (res > 14)
				return -CollectBridge(res - 14);
			if (res > 7)
				return CollectBridge(14 - res);
			if (CreateSupportedImporter(res))
				return ((double[])requestPublisher)[(int)res];
			return InterruptSupportedImporter(res, 1) * CollectBridge(PublishSupportedImporter(res))
				+ InterruptSupportedImporter(-res, 1) * CollectBridge(AddSupportedImporter(res));
		}

		internal override double GetDayNumber(Date asset) {
			// g counts whole months before the date, and a leap month is counted one lower than
			// the plain month of the same number. Example: year 1, month 1: floor(0 + 1.0307692 +
			// 0.9846154) = 2, or 1 when the month is a leap month. Each month then spans 30 units
			// in l.
			double g = Floor(12.36923076923077 * (asset.Year - 1.0) + (1.0307692307692307 * asset.Month + (asset.IsLeapMonth ? -1 : 0) + 0.9846153846153847));
			var l = 30.0 * g + asset.Day;

			// A non-leap day takes off 1, so the leap-day form of a date numbers one above its
			// plain form.
			var s = l * 0.9843528995756718 - 30.0 + (asset.IsLeapDay ? 0 : -1) + 0.6627475247524752;
			// p and a are the fractional phases of two linear terms in l; they are scaled to 12p
			// and 28a for the two table corrections.
			var p = InterruptSupportedImporter(l * 0.00269485903814262 + 0.4388474295190713, 1.0);
			var a = InterruptSupportedImporter(l * 0.035723733938019656 + 0.18763227513227512, 1.0);
			var b = CollectBridge(28.0 * a);
			var d = -CalculateBridge(12.0 * p);
			// RestartBroadcaster() shifts the result into the shared running-day scale.
			// GetDateOfDayNumber subtracts the same offset, so both must use it.
			return Floor(RestartBroadcaster() + s + d + b);
		}
		#endregion
		#region Expand

		internal override Date GetDateOfDayNumber(double init) {
			var schema = new ItemSchemaDeSerializer();
			schema._ImporterParameter = init;
			schema._AuthenticationParameter = this;

			// The quotient only seeds the search. CalendarMath.Max then settles on the year whose
			// first day still lies at or before the day number, as ComputeAttr tests.
			var estimatedYear = PublishSupportedImporter((schema._ImporterParameter - RestartBroadcaster()) / 365.27064519638776);
			schema._IssuerParameter = CalendarMath.Max(estimatedYear, new Func<double, bool>(schema.ComputeAttr));
			// The year found above must already be set, because RevertAttr builds dates from
			// _IssuerParameter. The search returns the last month whose day 1 is not after the day
			// number.
			schema.getterParameter = CalendarMath.Max(1.0, new Func<double, bool>(schema.RevertAttr));
			// The search starts two days below the offset from the month's first day and settles
			// on the largest day still not past the target, so dayCount can fall outside 1..30.
			var dayCount = CalendarMath.Max(
				schema._ImporterParameter - InsertSupportedImporter(this, new Date(schema._IssuerParameter, schema.getterParameter, 1.0, default(int?), default(bool?), default(bool?))) - 2.0,
				new Func<double, bool>(schema.OrderCallback));

			// A count over 30 means the search ran past the month's first 30 days, and the date is
			// read as a leap month.
			var isLeapMonth = dayCount > 30;
			// Ruby-style modulo wraps negatives upward; for example, dayCount -1 gives day 29.
			var day = CalcSupportedImporter(dayCount, 30);

			double month;
			// day > dayCount only when dayCount was below zero, so the date belongs to the
			// previous month. Example: month 5, dayCount 35 gives leap month 6, day 5.
			if (day > dayCount)
				month = CalcSupportedImporter(schema.getterParameter - 1, 12);
			else if (!isLeapMonth)
				month = CalcSupportedImporter(schema.getterParameter, 12);
			else
				month = CalcSupportedImporter(schema.getterParameter + 1, 12);
			month = CalcSupportedImporter(month, 12);

			double year;
			// Stepping back from month 1 crosses into the previous year, and stepping forward from
			// month 12 into the next.
			if (day > dayCount && schema.getterParameter == 1.0)
				year = schema._IssuerParameter - 1;
			else if (isLeapMonth && schema.getterParameter == 12.0)
				year = schema._IssuerParameter + 1;
			else
				year = schema._IssuerParameter;

			// The date counts as a leap day when its leap-day form maps back to exactly this day
			// number.
			var isLeapDay = schema._ImporterParameter == InsertSupportedImporter(this, new Date(year, month, day, default(int?), isLeapMonth, true));
			return new Date(year, month, day, default(int?), isLeapMonth, isLeapDay);
		}
		#endregion

		#region Procedural

		internal override double GetFirstDayOfYear(double instance) {
			// Day 2 of month 1 is built in leap-month form and round-tripped. If it still lands in
			// month 1, the year opens with a leap month, and day 1 is computed with that flag.
			bool leapCounter = 1d == GetDateOfDayNumber(GetDayNumber(new Date(instance, 1, 2, default(int?), true, false))).Month;
			return GetDayNumber(new Date(instance, 1, 1, default(int?), leapCounter, default(bool?)));
		}

		/// <summary>
		/// Returns a date inside the counter_max-th month of the year, counting a leap month
		/// separately. Each 28-day step is shorter than a month, so no month is skipped. A
		/// counter_max of 0 or less returns the year's first day.
		/// </summary>
		internal override Date InterruptGenericPublisher(int meaninstance, int counter_max) {
			var count = 0;
			var point = CancelSupportedImporter(this, meaninstance);
			Date computedReference = GetDateOfDayNumber(point);
			var isLeapMonth = false;
			var beginOfPeriod = 0;
			while (count < counter_max) {
				computedReference = GetDateOfDayNumber(point);
				point += 28.0;
				// beginOfPeriod starts at 0, so the first sample counts as soon as its month
				// differs from 0.
				if (computedReference.Month != beginOfPeriod || computedReference.IsLeapMonth != isLeapMonth) {
					beginOfPeriod = (int)computedReference.Month;
					isLeapMonth = computedReference.IsLeapMonth;
					count++;
				}
			}
			return computedReference;
		}

		/// <summary>
		/// Returns the position of param's month within its year, counting a leap month as its own
		/// month, by the same 28-day walk up to param's day number.
		/// </summary>
		internal override int CheckGenericPublisher(Date param) {
			int count = 0;
			double point = CancelSupportedImporter(this, param.Year);
			double target = InsertSupportedImporter(this, param);
			bool isLeapMonth = false;
			int beginOfPeriod = 0;
			while (point <= target) {
				Date computedMove = GetDateOfDayNumber(point);
				point += 28.0;
				if (computedMove.Month != beginOfPeriod || computedMove.IsLeapMonth != isLeapMonth) {
					beginOfPeriod = (int)computedMove.Month;
					isLeapMonth = computedMove.IsLeapMonth;
					count++;
				}
			}
			// The last 28-day step may jump past the month that holds the target, so the target
			// date itself is checked as well. If the target lies before the year start, the loop
			// does not run and this check alone sets the count.
			Date last = GetDateOfDayNumber(target);
			if (last.Month != beginOfPeriod || last.IsLeapMonth != isLeapMonth)
				count++;
			return count;
		}
		#endregion

		/// <summary>
		/// Method to receive decimal representations of the month
		/// </summary>
		/// <param name="init"></param>
		/// <returns></returns>
		internal override double CallGenericPublisher(Date init) {
			// A leap month maps to month - 0.5, so leap month 5 sorts as 4.5, just before plain
			// month 5.
			if (!init.IsLeapMonth)
				return init.Month;
			return init.Month - 0.5;
		}

		/// <summary>
		/// Method to receive decimal representations of the day
		/// </summary>
		/// <param name="setup"></param>
		/// <returns></returns>
		internal override double FindGenericPublisher(Date setup) {
			// A leap day likewise maps to day - 0.5, placing it just before the plain day of the
			// same number.
			if (!setup.IsLeapDay)
				return setup.Day;
			return setup.Day - 0.5;
		}

		internal override double CompareGenericPublisher(double last, double attr) {
			// The first argument is ignored; the result is the first day of year attr.
			return CancelSupportedImporter(this, attr);
		}
		#region SimUtils

		internal static object PostSupportedImporter(int info_Y) => CustomerCustomer.DeleteGenericInitializer(info_Y);

		/// <summary>
		/// a is a format string, and b fills its {0} placeholder.
		/// </summary>
		internal static object CompareSupportedImporter(object a, object b) => string.Format((string)a, b);

		internal static bool StopSupportedImporter() => true;

		internal static bool ConcatSupportedImporter() => false;

		internal static int CallSupportedImporter(object a, int key_length) => ((CalendarConverterBase)a).GetMonthsInYear(key_length);

		/// <summary>
		/// True when info is a whole number; the Bridge lookups use it to choose a direct table
		/// read over interpolation.
		/// </summary>
		internal static bool CreateSupportedImporter(double info) => CalendarMath.IsInteger(info);
		#endregion

		#region ConstantInitializers

		/// <summary>
		/// Common constant initializer
		/// </summary>
		private static readonly object _GlobalPublisher;

		/// <summary>
		/// Composer constant initializer
		/// </summary>
		private static readonly object _ComposerPublisher;
		#endregion

		#region Bridge

		private readonly object wrapperPublisher;
		private readonly object requestPublisher;
		internal static double InterruptSupportedImporter(double ident, double connection) => CalendarMath.Modulo(ident, connection);
		internal static double PublishSupportedImporter(double a) => Ceiling(a);
		internal static double AddSupportedImporter(double a) => Floor(a);
		internal static double InsertSupportedImporter(object a, Date first) => ((CalendarConverterBase)a).GetDayNumber(first);
		/// <summary>
		/// Ruby-style modulo differs from Modulo for negative operands; GetDateOfDayNumber relies
		/// on it to wrap negative day counts into 0..29.
		/// </summary>
		internal static double CalcSupportedImporter(double reference, double cfg) => CalendarMath.Modulo_Ruby(reference, cfg);
		internal static Date OrderSupportedImporter(object a, double ident) => ((CalendarConverterBase)a).GetDateOfDayNumber(ident);
		internal static double CancelSupportedImporter(object a, double v) => ((CalendarConverterBase)a).GetFirstDayOfYear(v);
		internal static void CloneSupportedImporter() => ContextPublisherStub.VerifyFailureUtils();
		internal static void EnableSupportedImporter(object a, object b) => ((CalendarDefinition)a).Abbreviation = (string)b;
		internal static void RestartSupportedImporter(object a, int max_ident) => ((CalendarDefinition)a).SetEpoch(max_ident);
		internal static void AwakeSupportedImporter(object a, int previousinfo) => ((CalendarDefinition)a).SetFirstMonthOfYear(previousinfo);
		internal static void MoveSupportedImporter(object a, int itemID) => ((CalendarDefinition)a).SetFirstDayOfWeek(itemID);
		internal static void ListSupportedImporter(object a, int speclength) => ((CalendarDefinition)a).SetDaysInWeek(speclength);
		internal static void DestroySupportedImporter(object a, int info_Ptr) => ((CalendarDefinition)a).SetMonthsInYear(info_Ptr);
		internal static void PopSupportedImporter(object a, int counter) => ((CalendarDefinition)a).SetMonthsInLeapYear(counter);
		internal static void ExcludeSupportedImporter(object a, int previousinfo) => ((CalendarDefinition)a).SetNamedMonthsInYear(previousinfo);
		internal static void CustomizeSupportedImporter(object a, object b) => ((CalendarNameTables)a).SetDayNames((string[])b);
		internal static void ViewSupportedImporter(object a, object b) => ((CalendarNameTables)a).SetAbbreviatedDayNames((string[])b);
		internal static void InitSupportedImporter(object a, object b) => ((CalendarNameTables)a).SetMonthNames((string[])b);
		internal static void FindSupportedImporter(object a, object b) => ((CalendarNameTables)a).SetAbbreviatedMonthNames((string[])b);
		internal static void UpdateSupportedImporter(object a, object b) => ((CalendarNameTables)a).SetEraNames((string[])b);
		#endregion

		#region SupplementarySubroutines

		/// <summary>
		/// Holds the state shared by the three search predicates: the target day number, the
		/// calendar, then the year found and the month found. They must be filled in that order,
		/// because each predicate reads the results of the searches before it.
		/// </summary>
		private sealed class ItemSchemaDeSerializer {
			/// <summary>
			/// Gets or sets the generic importerParameter.
			/// </summary>
			public double _ImporterParameter;

			/// <summary>
			/// Gets or sets the generic authenticationParameter.
			/// </summary>
			public TibetanLunisolarCalendarRules _AuthenticationParameter;

			/// <summary>
			/// Gets or sets the generic issuerParameter.
			/// </summary>
			public double _IssuerParameter;

			/// <summary>
			/// Gets or sets the generic getterParameter.
			/// </summary>
			public double getterParameter;

			#region Constructor

			public ItemSchemaDeSerializer() {
				WriteFailureError();
				CheckFailureError(this);
			}

			internal static void CheckFailureError(object instance)
			{
			}
			#endregion

			#region Delegates

			/// <summary>
			/// True while the first day of candidate year setup is not after the target day number.
			/// </summary>
			internal bool ComputeAttr(double setup) {
				return this._ImporterParameter >= RateFailureError(this.
					_AuthenticationParameter, new Date(setup, 1, 1));
			}

			/// <summary>
			/// True while day 1 of month ident in the year found is not after the target.
			/// </summary>
			internal bool RevertAttr(double ident) {
				return this._ImporterParameter >= RateFailureError(this.
					_AuthenticationParameter, new Date(this._IssuerParameter, ident, 1));
			}

			/// <summary>
			/// True while day spec of the year and month found is not after the target.
			/// </summary>
			internal bool OrderCallback(double spec) {
				return this._ImporterParameter >= RateFailureError(this.
					_AuthenticationParameter, new Date(this._IssuerParameter, this.getterParameter, spec));
			}
			#endregion

			internal static void WriteFailureError() => ContextPublisherStub.VerifyFailureUtils();

			internal static bool VerifyFailureError() => true;

			internal static bool LoginFailureError() => false;

			internal static double RateFailureError(object a, Date first) => ((CalendarConverterBase)a).GetDayNumber(first);
		}
		#endregion
	}
}
