using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;

namespace Telvozo.Records
{
	internal partial class GedcomDateParser
	{
		internal abstract partial class DateParser
		{
			/// <summary>
			/// Determines the date descriptor for the specified qualifier text.
			/// </summary>
			/// <param name="info">The qualifier text.</param>
			/// <param name="usecaller">if set to <c>true</c> [usecaller].</param>
			internal DateDescriptor DefineMessage(string info, Boolean usecaller)
			{
				// With usecaller set, text that the Descriptor pattern does not match counts as an
				// exact date; without it, the match still runs and a failed match falls through to
				// Span.
				if (!CheckFailureObject(Descriptor, info) && usecaller) return DateDescriptor.Exact;
				// The qualifier is taken from the Descriptor match and upper-cased in the
				// invariant culture, so the comparisons below see one casing whatever the user
				// typed.
				string text = (string)PostFailureParams(ConcatFailureParams(CalculateFailureObject(Descriptor, info).ToString()));
				// Each case is picked by the hash of the qualifier text and then confirmed by a
				// full string comparison, because two different strings can share a hash. Several
				// strings lead to the same kind, so there are more cases than kinds.
				switch (CompareFailureParams(text))
				{
					case 122319932U:
						if (CallFailureParams(text, VerifyFailureObject(214634))) return DateDescriptor.About;
						break;
					case 256108771U:
						if (CallFailureParams(text, VerifyFailureObject(214772))) return DateDescriptor.Calculated;
						break;
					case 569730020U:
						if (CallFailureParams(text, VerifyFailureObject(214754)))
							return usecaller ? DateDescriptor.ToOnly : DateDescriptor.Span;
						break;
					case 827215199U:
						if (CallFailureParams(text, VerifyFailureObject(214762))) return DateDescriptor.Calculated;
						break;
					case 870153044U:
						if (CallFailureParams(text, VerifyFailureObject(214698))) return DateDescriptor.Before;
						break;
					case 1148563230U:
						if (CallFailureParams(text, VerifyFailureObject(214646))) return DateDescriptor.About;
						break;
					case 1397546704U:
						if (CallFailureParams(text, VerifyFailureObject(214716))) return DateDescriptor.After;
						break;
					case 1904496762U:
						if (CallFailureParams(text, VerifyFailureObject(214624))) return DateDescriptor.About;
						break;
					case 1913992270U:
						if (CallFailureParams(text, VerifyFailureObject(214796))) return DateDescriptor.Calculated;
						break;
					case 2258401201U:
						if (CallFailureParams(text, VerifyFailureObject(214922))) return DateDescriptor.Range;
						break;
					case 2346978544U:
						if (CallFailureParams(text, VerifyFailureObject(214934))) return DateDescriptor.Interpreted;
						break;
					case 2478748789U:
						if (CallFailureParams(text, VerifyFailureObject(214742)))
							return usecaller ? DateDescriptor.FromOnly : DateDescriptor.Span;
						break;
					case 2539873906U:
						if (CallFailureParams(text, VerifyFailureObject(214660))) return DateDescriptor.Before;
						break;
					case 2633161547U:
						if (CallFailureParams(text, VerifyFailureObject(214868))) return DateDescriptor.Estimated;
						break;
					case 2675692113U:
						if (CallFailureParams(text, VerifyFailureObject(214810))) return DateDescriptor.Calculated;
						break;
					case 2771426729U:
						if (CallFailureParams(text, VerifyFailureObject(214728))) return DateDescriptor.After;
						break;
					case 2774760572U:
						if (CallFailureParams(text, VerifyFailureObject(214882))) return DateDescriptor.Range;
						break;
					case 2910462676U:
						if (CallFailureParams(text, VerifyFailureObject(214670))) return DateDescriptor.Before;
						break;
					case 2912728342U:
						if (CallFailureParams(text, VerifyFailureObject(214892))) return DateDescriptor.Range;
						break;
					case 2940565195U:
						if (CallFailureParams(text, VerifyFailureObject(214834))) return DateDescriptor.Estimated;
						break;
					case 2977572830U:
						if (CallFailureParams(text, VerifyFailureObject(214706))) return DateDescriptor.After;
						break;
					case 3124978452U:
						if (CallFailureParams(text, VerifyFailureObject(214784))) return DateDescriptor.Calculated;
						break;
					case 3214714411U:
						if (CallFailureParams(text, VerifyFailureObject(214946))) return DateDescriptor.Interpreted;
						break;
					case 3236605385U:
						if (CallFailureParams(text, VerifyFailureObject(214846))) return DateDescriptor.Estimated;
						break;
					case 3408558654U:
						if (CallFailureParams(text, VerifyFailureObject(214682))) return DateDescriptor.Before;
						break;
					case 3636696446U:
						if (CallFailureParams(text, VerifyFailureObject(105568))) return DateDescriptor.Interpreted;
						break;
					case 4249934023U:
						if (CallFailureParams(text, VerifyFailureObject(114924))) return DateDescriptor.Estimated;
						break;
					case 4253435599U:
						if (CallFailureParams(text, VerifyFailureObject(214904))) return DateDescriptor.Range;
						break;
				}
				// When the hash is known but the text differs, or no case matches, the result is
				// Exact with usecaller set and Span without it.
				return usecaller ? DateDescriptor.Exact : DateDescriptor.Span;
			}

			/// <summary>
			/// Adds the date.
			/// </summary>
			/// <param name="results">The results.</param>
			/// <param name="year">The year.</param>
			/// <param name="day">The day.</param>
			/// <param name="month">The month.</param>
			/// <param name="era">The era.</param>
			/// <param name="original">The original.</param>
			private static void AddDate(ICollection<GedcomDateParser.SchemaServiceConfig> results, Int32 year,
				Int32 day, Int32 month, Int32 era, Object original)
			{
				var date = new GedcomDateParser.SchemaServiceConfig();
				// An all-zero date means nothing numeric was parsed, so the entry keeps only the
				// source text. Era, day, month and year are left unset on that path.
				if (day == 0 && month == 0 && year == 0)
				{
					// The cast assumes original is a string or null; any other type throws
					// InvalidCastException.
					date.Text = (string)original;
					results.Add(date);
					return;
				}

				date.Era = era;
				// Day and year are set only when positive, so zero leaves them at their defaults.
				// Month is always set, even to zero, once any part is non-zero. For example, day
				// 0, month 5, year 1850 sets Month and Year but not Day.
				if (day > 0) date.Day = day;
				date.Month = month;
				if (year > 0) date.Year = year;
				results.Add(date);
			}

			/// <summary>
			/// Calcs the generic annotation.
			/// </summary>
			/// <param name="task">The task.</param>
			/// <param name="map">The map.</param>
			/// <param name="template">The template.</param>
			/// <param name="instance2">The instance2.</param>
			/// <param name="key3">The key3.</param>
			/// <returns></returns>
			internal virtual Boolean CalcGenericAnnotation(String task, Int32 map,
				out Int32 template, out Int32 instance2, out Int32 key3)
			{
				// Qualifier words are stripped first so that the month, day and year patterns see
				// only the date itself.
				task = PublishMessage(task);

				var cust = RegisterFailureObject(CalculateFailureObject(ForgotMessage(), task));

				// The return value of TryParse is ignored: a missing or non-numeric group leaves
				// instance2 at 0. NumberStyles.None rejects signs, spaces and separators, so "+3"
				// or " 3" also give 0.
				int.TryParse((string)(cust == null ? null : CreateFailureParams(cust)), NumberStyles.None,
					(IFormatProvider)AssetFailureParams(), out instance2);
				// The month number comes from ParseMonth applied to the Months match
				// value, not from numeric parsing.
				key3 = ChangeFailureParams(this, RegisterFailureObject(CalculateFailureObject(Months, task)));

				String definition = (string)RegisterFailureObject(CalculateFailureObject(CountMessage(), task));

				// A '/' in the year text is treated as a form this method cannot handle as a
				// single number. It returns false with template set to 0, after instance2 and key3
				// have already been filled in.
				if (RevertFailureObject(definition, '/') >= 0)
				{
					template = 0;
					return false;
				}

				// Digits only, in the invariant culture; text that does not parse leaves template
				// at 0, yet the method still returns true.
				int.TryParse(definition, NumberStyles.None, (IFormatProvider)AssetFailureParams(), out template);
				return true;
			}

			/// <summary>
			/// Registers the message.
			/// </summary>
			/// <param name="instance">The instance.</param>
			/// <returns></returns>
			internal static String RegisterMessage(object instance)
			{
				// Text with no parenthesis is returned as it is. When it has one, the
				// m_AuthenticationPolicy pattern's matches are replaced with the empty string
				// before the result is returned.
				return InterruptFailureParams(instance, _ClientPolicy) < 0 ?
					(string)PostFailureParams(instance) : (string)PostFailureParams(PublishFailureParams(m_AuthenticationPolicy, instance,
					string.Empty));
			}

			/// <summary>
			/// Publishes the message.
			/// </summary>
			/// <param name="item">The item.</param>
			/// <returns></returns>
			internal String PublishMessage(String item)
			{
				var metadata = new StringBuilder(item);

				// Each entry of m_EventPolicy is removed from the text in turn. The order of the
				// array matters when one entry is contained in another, because removing the
				// shorter one first would leave part of the longer one behind.
				for (var c = 0; c < ((string[])m_EventPolicy).Length; c++)
				{
					var cust = ((string[])m_EventPolicy)[c];
					AddFailureParams(metadata, cust, string.Empty);
				}

				return (string)InsertFailureParams(PostFailureParams(metadata.ToString()));
			}

			/// <summary>
			/// Resolves the generic annotation.
			/// </summary>
			/// <param name="i">The i.</param>
			/// <param name="cust">The cust.</param>
			/// <param name="isrule">if set to <c>true</c> [isrule].</param>
			/// <param name="selection2">The selection2.</param>
			internal virtual Boolean ResolveGenericAnnotation(String i, String cust, Boolean isrule, out Int32 selection2)
			{
				// The base class never resolves anything; derived policies override this to give a
				// real result.
				selection2 = 0;
				return false;
			}

			/// <summary>
			/// Initializes the <see cref="DateParser"/> class.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			static DateParser()
			{
				// This runs before any string lookup below, because every VerifyFailureObject call
				// in this constructor depends on it.
				ManageFailureObject();
				// Each pattern cache starts empty here and is shared by every instance, because
				// the fields are static.
				getterPolicy = new Dictionary<string, Regex>();
				factoryPolicy = new Dictionary<string, Regex>();
				_AlgoPolicy = new Dictionary<string, Regex>();
				m_DispatcherPolicy = new Dictionary<string, Regex>();
				_IteratorPolicy = new Dictionary<string, Regex>();
				_ExpressionPolicy = new Dictionary<string, Regex>();
				proccesorPolicy = new Dictionary<string, Regex>();
				recordPolicy = new Dictionary<string, Regex>();
				templatePolicy = new Dictionary<string, Regex>();
				m_ObserverPolicy = new Dictionary<string, Regex>();
				_DefinitionPolicy = new Dictionary<string, Regex>();
				m_DecoratorPolicy = new Dictionary<string, Regex>();
				_ProducerPolicy = new Dictionary<string, Regex>();
				m_PolicyPolicy = new Dictionary<string, Regex>();
				m_RegistryPolicy = new Dictionary<string, Regex>();
				// This list holds the qualifier strings that the switch in DefineMessage checks,
				// plus some extra entries. PublishMessage removes all of them, so any new
				// qualifier must be added both here and in DefineMessage.
				m_EventPolicy = new string[]
				{
					(string)VerifyFailureObject(214624), (string)VerifyFailureObject(214634),
					(string)VerifyFailureObject(214646), (string)VerifyFailureObject(214762),
					(string)VerifyFailureObject(214772), (string)VerifyFailureObject(214810),
					(string)VerifyFailureObject(114924), (string)VerifyFailureObject(214834),
					(string)VerifyFailureObject(214846), (string)VerifyFailureObject(214868),
					(string)VerifyFailureObject(214882), (string)VerifyFailureObject(214892),
					(string)VerifyFailureObject(214904), (string)VerifyFailureObject(214922),
					(string)VerifyFailureObject(122522), (string)VerifyFailureObject(214972),
					(string)VerifyFailureObject(214742), (string)VerifyFailureObject(214754),
					(string)VerifyFailureObject(105568), (string)VerifyFailureObject(214934),
					(string)VerifyFailureObject(214946), (string)VerifyFailureObject(214660),
					(string)VerifyFailureObject(214670), (string)VerifyFailureObject(214682),
					(string)VerifyFailureObject(214706), (string)VerifyFailureObject(214716),
					(string)VerifyFailureObject(214728), (string)VerifyFailureObject(71832),
					(string)VerifyFailureObject(28436), (string)VerifyFailureObject(214978),
					(string)VerifyFailureObject(24258), (string)VerifyFailureObject(157670),
					(string)VerifyFailureObject(157780), (string)VerifyFailureObject(157728),
					(string)VerifyFailureObject(157608), (string)VerifyFailureObject(214994)
				};
				// These are the characters RegisterMessage looks for to decide whether to rewrite
				// the text.
				_ClientPolicy = new Char[] { '(', ')' };
			}

			/// <summary>
			/// Resolves the failure object.
			/// </summary>
			/// <returns>The failure object.</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool ResolveFailureObject()
			{
				return true;
			}

			/// <summary>
			/// Nots the failure object.
			/// </summary>
			/// <returns>The failure object.</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool NewFailureObject()
			{
				return false;
			}

			/// <summary>
			/// Gets the type failure object.
			/// </summary>
			/// <param name="a">The rule.</param>
			/// <returns>The failure object.</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static Type ReadFailureObject(object a)
			{
				return a.GetType();
			}

			/// <summary>
			/// Maps the failure object.
			/// </summary>
			/// <param name="a">The a.</param>
			/// <returns>The failure object.</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object MapFailureObject(object a)
			{
				return ((MemberInfo)a).Name;
			}

			/// <summary>
			/// Manages the failure object.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void ManageFailureObject()
			{
				ContextPublisherStub.VerifyFailureUtils();
			}

			/// <summary>
			/// Verifies the failure object.
			/// </summary>
			/// <param name="info_Y">The info_ y.</param>
			/// <returns>The failure object.</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object VerifyFailureObject(int info_Y)
			{
				return CustomerCustomer.DeleteGenericInitializer(info_Y);
			}

			/// <summary>
			/// Logins the failure object.
			/// </summary>
			/// <param name="a">The a.</param>
			/// <returns>The failure object.</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object LoginFailureObject(object a)
			{
				return string.Concat((string[])a);
			}

			/// <summary>
			/// Writes the failure object.
			/// </summary>
			/// <param name="a">The a.</param>
			/// <param name="b">The b.</param>
			/// <param name="c">The c.</param>
			/// <returns>The failure object.</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object WriteFailureObject(object a, object b, object c)
			{
				return string.Concat((string)a, (string)b, (string)c);
			}

			/// <summary>
			/// Checks the failure object.
			/// </summary>
			/// <param name="a">The a.</param>
			/// <param name="b">The b.</param>
			/// <returns>The failure object.</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool CheckFailureObject(object a, object b)
			{
				// The casts mean a null Regex throws NullReferenceException and a value of the
				// wrong type throws InvalidCastException; the same holds for the similar helpers
				// below.
				return ((Regex)a).IsMatch((string)b);
			}

			/// <summary>
			/// Rates the failure object.
			/// </summary>
			/// <param name="a">The a.</param>
			/// <param name="b">The b.</param>
			/// <returns>The failure object.</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool RateFailureObject(object a, object b)
			{
				return ((DateParser)a).PostGenericAnnotation((string)b);
			}

			/// <summary>
			/// Starts the with failure object.
			/// </summary>
			/// <param name="a">a.</param>
			/// <param name="b">The b.</param>
			/// <param name="c">The c.</param>
			/// <returns>The failure object.</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool InstantiateFailureObject(object a, object b, StringComparison c)
			{
				return ((string)a).StartsWith((string)b, c);
			}

			/// <summary>
			/// Ends the with failure object.
			/// </summary>
			/// <param name="a">a.</param>
			/// <param name="b">The b.</param>
			/// <param name="c">The c.</param>
			/// <returns>The failure object.</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool ForgotFailureObject(object a, object b, StringComparison c)
			{
				return ((string)a).EndsWith((string)b, c);
			}

			/// <summary>
			/// Finds the failure object.
			/// </summary>
			/// <param name="a">a.</param>
			/// <param name="b">The b.</param>
			/// <returns>The failure object.</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object CalculateFailureObject(object a, object b)
			{
				return ((Regex)a).Match((string)b);
			}

			/// <summary>
			/// Gets the index failure object.
			/// </summary>
			/// <param name="a">a.</param>
			/// <returns>The failure object.</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int InvokeFailureObject(object a)
			{
				return ((Capture)a).Index;
			}

			/// <summary>
			/// Gets the length failure object.
			/// </summary>
			/// <param name="a">a.</param>
			/// <returns>The failure object.</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int CountFailureObject(object a)
			{
				return ((Capture)a).Length;
			}

			/// <summary>
			/// Gets the value failure object.
			/// </summary>
			/// <param name="a">a.</param>
			/// <returns>The failure object.</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object RegisterFailureObject(object a)
			{
				return ((Capture)a).Value;
			}

			/// <summary>
			/// Indexes the of failure object.
			/// </summary>
			/// <param name="a">a.</param>
			/// <param name="b">The b.</param>
			/// <returns>The failure object.</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int RevertFailureObject(object a, char b)
			{
				// Gives -1 when the character is absent, which is the "not found" test used above.
				return ((string)a).IndexOf(b);
			}

			/// <summary>
			/// Assets the failure object parameters.
			/// </summary>
			/// <returns>The failure object parameters.</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object AssetFailureParams()
			{
				return CultureInfo.InvariantCulture;
			}

			/// <summary>
			/// Ises the success failure object parameters.
			/// </summary>
			/// <param name="a">The group.</param>
			/// <returns>The failure object parameters.</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool PrepareFailureParams(object a)
			{
				return ((System.Text.RegularExpressions.Group)a).Success;
			}

			/// <summary>
			/// Counts the pop annotations failure object parameters.
			/// </summary>
			/// <param name="a">The code document.</param>
			/// <param name="b">The task.</param>
			/// <returns>The failure object parameters.</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int ChangeFailureParams(object a, object b)
			{
				return ((DateParser)a).ParseMonth((string)b);
			}

			/// <summary>
			/// Begins the presenting failure object parameters.
			/// </summary>
			/// <param name="a">The metadata.</param>
			/// <param name="asset">The asset.</param>
			/// <returns>The failure object parameters.</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool DefineFailureParams(object a, Double asset)
			{
				return ((CalendarConverterBase)a).IsLeapYear(asset);
			}

			/// <summary>
			/// Ends the presenting failure object parameters.
			/// </summary>
			/// <param name="a">The metadata.</param>
			/// <param name="key">The key.</param>
			/// <returns>The failure object parameters.</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool DeleteFailureParams(object a, Date key)
			{
				return ((CalendarConverterBase)a).PublishGenericCode(key);
			}

			/// <summary>
			/// Moves the next failure object parameters.
			/// </summary>
			/// <param name="a">a.</param>
			/// <returns>The failure object parameters.</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool PatchFailureParams(object a)
			{
				return ((System.Collections.IEnumerator)a).MoveNext();
			}

			/// <summary>
			/// Disposes the failure object parameters.
			/// </summary>
			/// <param name="a">a.</param>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void StopFailureParams(object a)
			{
				((IDisposable)a).Dispose();
			}

			/// <summary>
			/// To the upper invariant.
			/// </summary>
			/// <param name="a">The cust.</param>
			/// <returns>The failure object parameters.</returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ConcatFailureParams(object a)
			{
				// ToUpperInvariant is used so that culture rules do not change the result, such as
				// the Turkish dotted and dotless i.
				return ((string)a).ToUpperInvariant();
			}
		}
	}
}
