/*
 * Static helpers that each take an untyped object, cast it to a family-tree model type (Fact,
 * Place, Address, Privacy, AgeAtEvent, Citation or a base record) and return one property. They
 * also cover a date formatting call, a whitespace test and string equality, so callers working
 * with plain objects can read fact details without knowing the concrete types. ValPolicy holds one
 * Person and tests dictionary entries of FamilyUnitChild against it. It runs
 * ContextPublisherStub.VerifyFailureUtils when it is constructed.
 */
using System;
using System.Collections.Generic;
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;

namespace MyFamilyTree.Identifiers {
	internal partial class GedcomFileWriter : IDisposable {
		private sealed partial class ServiceServiceConfig {
			/// <summary>
			/// Hands the value straight to GedcomDateFormatter.Write and returns its result
			/// untouched.
			/// </summary>
			internal static object RemoveFailureSystem(object value) {
				return Properties.GedcomDateFormatter.Write(value);
			}

			/// <summary>
			/// The string cast throws InvalidCastException for a non-string argument, while null,
			/// empty and whitespace-only text all give true.
			/// </summary>
			internal static bool VerifyFailureSystem(object text) {
				return string.IsNullOrWhiteSpace((string)text);
			}

			/// <summary>
			/// This and the accessors below cast without checking, so a wrong type throws
			/// InvalidCastException and a null argument throws NullReferenceException when the
			/// property is read.
			/// </summary>
			internal static object LoginFailureSystem(object fact) {
				return ((Telvozo.MyFamilyTree.Fact)fact).PlaceDetails;
			}

			internal static object WriteFailureSystem(object place) {
				return ((Telvozo.MyFamilyTree.Place)place).Description;
			}

			internal static object CheckFailureSystem(object place) {
				return ((Telvozo.MyFamilyTree.Place)place).Longitude;
			}

			internal static object RateFailureSystem(object place) {
				return ((Telvozo.MyFamilyTree.Place)place).Latitude;
			}

			internal static object InstantiateFailureSystem(object fact) {
				return ((Telvozo.MyFamilyTree.Fact)fact).Details;
			}

			internal static object ForgotFailureSystem(object fact) {
				return ((Telvozo.MyFamilyTree.Fact)fact).CustomFactTag;
			}

			internal static object CalculateFailureSystem(object fact) {
				return ((Telvozo.MyFamilyTree.Fact)fact).ResponsibleAgency;
			}

			internal static object InvokeFailureSystem(object fact) {
				return ((Telvozo.MyFamilyTree.Fact)fact).ReligiousAffiliation;
			}

			internal static object CountFailureSystem(object fact) {
				return ((Telvozo.MyFamilyTree.Fact)fact).Cause;
			}

			/// <summary>
			/// Casts to ObjectBaseWithNote rather than Fact, so notes can be read from any record
			/// type deriving from it.
			/// </summary>
			internal static object RegisterFailureSystem(object item) {
				return ((Telvozo.MyFamilyTree.ObjectBaseWithNote)item).Notes;
			}

			internal static object RevertFailureSystem(object fact) {
				return ((Telvozo.MyFamilyTree.Fact)fact).Citations;
			}

			internal static object AssetFailureRole(object fact) {
				return ((Telvozo.MyFamilyTree.Fact)fact).FullAddress;
			}

			internal static object PrepareFailureRole(object address) {
				return ((Telvozo.MyFamilyTree.Address)address).TextSummary;
			}

			internal static object ChangeFailureRole(object fact) {
				return ((Telvozo.MyFamilyTree.Fact)fact).Privacy;
			}

			internal static bool DefineFailureRole(object privacy) {
				return ((Telvozo.MyFamilyTree.Privacy)privacy).IsPrivate;
			}

			internal static bool DeleteFailureRole(object privacy) {
				return ((Telvozo.MyFamilyTree.Privacy)privacy).IsReadOnly;
			}

			internal static Telvozo.MyFamilyTree.FactType PatchFailureRole(object fact) {
				return ((Telvozo.MyFamilyTree.Fact)fact).FactType;
			}

			internal static object StopFailureRole(object fact) {
				return ((Telvozo.MyFamilyTree.Fact)fact).AgeAtEvent;
			}

			internal static Telvozo.MyFamilyTree.AgeAtEventType ConcatFailureRole(object age) {
				return ((Telvozo.MyFamilyTree.AgeAtEvent)age).Type;
			}

			internal static object PostFailureRole(object citation) {
				return ((Telvozo.MyFamilyTree.Citation)citation).Source;
			}

			internal static object CompareFailureRole(object age) {
				return ((Telvozo.MyFamilyTree.AgeAtEvent)age).PersonId;
			}

			/// <summary>
			/// ObjectBase is the widest cast among these helpers, so the Id of any record can be
			/// read through it.
			/// </summary>
			internal static object CallFailureRole(object item) {
				return ((Telvozo.MyFamilyTree.ObjectBase)item).Id;
			}

			/// <summary>
			/// Casting both sides to string makes == compare contents instead of references, and
			/// two nulls count as equal.
			/// </summary>
			internal static bool CreateFailureRole(object left, object right) {
				return (string)left == (string)right;
			}

			/// <summary>
			/// Exact negation of CreateFailureRole, with the same null handling.
			/// </summary>
			internal static bool InterruptFailureRole(object left, object right) {
				return (string)left != (string)right;
			}
		}

		/// <summary>
		/// Captures one person so RateConsumer can act as a filter over keyed FamilyUnitChild
		/// entries, and m_TokenPolicy has the same delegate shape.
		/// </summary>
		private sealed class ValPolicy {
			public Telvozo.MyFamilyTree.Person person;

			public Func<KeyValuePair<string, GedcomFileWriter.FamilyUnitChild>, bool> m_TokenPolicy;

			/// <summary>
			/// Runs VerifyFailureUtils first, then CalcFailureRole, whose body is empty.
			/// </summary>
			public ValPolicy() {
				InsertFailureRole();
				CalcFailureRole(this);
			}

			internal static void CalcFailureRole(object instance)
			{
			}

			internal bool RateConsumer(KeyValuePair<string, GedcomFileWriter.FamilyUnitChild> value) {
				// Child is compared with person by reference through the object cast, so a
				// distinct Person with equal data does not match, and the Status test must also
				// pass.
				return value.Value.Child == (object)person && value.Value.Status == global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(59634);
			}

			internal static void InsertFailureRole() {
				ContextPublisherStub.VerifyFailureUtils();
			}

			/// <summary>
			/// Constant results that ignore all state.
			/// </summary>
			internal static bool PublishFailureRole() {
				return true;
			}

			internal static bool AddFailureRole() {
				return false;
			}
		}
	}
}
