/*
 * These static helpers cover four kinds of work: reading bits and 16-bit values from a byte
 * buffer, path and string operations, clearing the shared lookup tables, and reading or setting
 * properties on genealogy types such as Person, Fact, Name, Note and CustomDate. Arguments and
 * results are typed as object, so callers hand over untyped values and each helper casts them
 * back. A wrong type throws InvalidCastException, and a null target throws NullReferenceException
 * when a property is reached. The static constructor builds the thirteen tables once, and the
 * thirteen Clear helpers later empty them, one helper per table type. Several helpers only pass
 * their argument on to proxy methods elsewhere in the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;

namespace Telvozo.Watchers
{
	internal partial class RoleBridge
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string ResetProxy(object data, int index, int bit)
		{
			// Checks the bit at position bit of the byte at index. The next line checks the bit
			// just above it, so the pair are adjacent bits of the same byte.
			bool first = RestartSupportedUtils(((byte[])data)[index], bit);
			bool second = RestartSupportedUtils(((byte[])data)[index], bit + 1);
			// Positions 4 and above use one pair of string keys and lower positions use another.
			// In both branches, first is tested before second, so when both bits are set only the
			// first one's text is returned.
			if (bit >= 4)
			{
				// With bit 4 and first true, the result is the text for key 51128. With bit 0 and
				// only second true, the result is the text for that same key, so the two branches
				// share one string.
				if (first)
					return (string)RemoveSupportedInstance(51128);
				if (second)
					return (string)RemoveSupportedInstance(53806);
				// When neither bit is set, an empty string is returned rather than null, so
				// callers can concatenate the result directly.
				return string.Empty;
			}
			if (first)
				return (string)RemoveSupportedInstance(35486);
			if (second)
				return (string)RemoveSupportedInstance(51128);
			return string.Empty;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int LoginProxy(object value, int selection)
		{
			// Reads two bytes in little-endian order. The byte at selection is the low half and
			// the next byte is the high half. For example, bytes 0x34 then 0x12 give 0x12 << 8
			// plus 0x34, which is 0x1234 or 4660. The result is always between 0 and 65535.
			// selection + 1 must be inside the array or IndexOutOfRangeException is thrown.
			return (((byte[])value)[selection + 1] << 8) + ((byte[])value)[selection];
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RoleBridge()
		{
			// AwakeSupportedUtils runs before the instance is handed to MoveSupportedUtils, so any
			// shared setup it does is in place first.
			AwakeSupportedUtils();
			MoveSupportedUtils(this);
		}

		/// <summary>
		/// Takes the new instance and does nothing with it, because the body is empty.
		/// </summary>
		internal static void MoveSupportedUtils(object instance)
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static RoleBridge()
		{
			// AwakeSupportedUtils runs before any table is created, so it must not touch these
			// static dictionaries.
			AwakeSupportedUtils();
			// These tables are keyed by nullable int. Dictionary still rejects a null key with
			// ArgumentNullException, so only non-null ids can be stored.
			testsBridge = new Dictionary<int?, GetterAuthentication>();
			_ExceptionBridge = new Dictionary<int?, TestsStubService>();
			_TaskBridge = new Dictionary<int?, MerchantAuthentication>();
			m_RepositoryBridge = new Dictionary<int?, RequestPredicateLicense>();
			m_ObjectBridge = new Dictionary<int?, MappingAuthentication>();
			procBridge = new Dictionary<int?, InvocationPredicateProperty>();
			fieldSchema = new Dictionary<int?, ProcessSystemListener>();
			m_SystemSchema = new Dictionary<int?, RepositoryAuthentication>();
			initializerSchema = new Dictionary<int?, CodeIssuer>();
			publisherSchema = new Dictionary<int?, ErrorIssuer>();
			_CodeSchema = new Dictionary<int?, ProcessIssuer>();
			annotationSchema = new Dictionary<int?, CollectionIssuer>();
			// Unlike the other tables, this one is keyed by plain int and maps ids to strings.
			m_StubSchema = new Dictionary<int, string>();
			// Fetches the Encoding for code page 437. On .NET Core and later, a code page outside
			// the built-in set is available only after CodePagesEncodingProvider is registered.
			// Otherwise GetEncoding throws NotSupportedException.
			_BridgeSchema = CheckSupportedInstance(437);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object MapSupportedInstance(object path)
		{
			// For "C:\\a\\b.ged" this returns "C:\\a". A root path or a null input yields null.
			return System.IO.Path.GetDirectoryName((string)path);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ManageSupportedInstance(object path)
		{
			// For "C:\\a\\b.ged" this returns "b". Only the last extension is stripped, so
			// "x.tar.gz" gives "x.tar".
			return System.IO.Path.GetFileNameWithoutExtension((string)path);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object RemoveSupportedInstance(int key)
		{
			// Looks up a string by its integer key. The bit reader above casts the result to
			// string.
			return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(key);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object VerifySupportedInstance(object first, object second)
		{
			// string.Concat treats a null argument as empty, so concatenating "a" with null gives
			// "a" and does not throw.
			return
  string.Concat((string)first, (string)second);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object LoginSupportedInstance(object first, object second)
		{
			// If second is rooted, Path.Combine returns second and discards first. A null argument
			// throws ArgumentNullException.
			return System.IO.Path.Combine((string)first, (string)second);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool WriteSupportedInstance(object value)
		{
			return global::MyFamilyTree.Factories.MockServiceFactory.SearchValue(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CheckSupportedInstance(int codePage)
		{
			// An unknown code page makes GetEncoding throw, so a failure here surfaces while the
			// static constructor is running.
			return System.Text.Encoding.GetEncoding(codePage);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RateSupportedInstance(object value)
		{
			ViewProxy(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InstantiateSupportedInstance(object value)
		{
			DestroyProxy(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ForgotSupportedInstance(object value)
		{
			AssetProxy(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CalculateSupportedInstance()
		{
			InterruptProxy();
		}
		/// <summary>
		/// This method and the twelve after it each empty one table. Each casts its argument to a
		/// single dictionary type, so the table passed must match the method exactly.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InvokeSupportedInstance(object table)
		{
			((Dictionary<int?, GetterAuthentication>)table).Clear();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CountSupportedInstance(object table)
		{
			((Dictionary<int?, TestsStubService>)table).Clear();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RegisterSupportedInstance(object table)
		{
			((Dictionary<int?, MerchantAuthentication>)table).Clear();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RevertSupportedInstance(object table)
		{
			((Dictionary<int?, RequestPredicateLicense>)table).Clear();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AssetSupportedProducer(object table)
		{
			((Dictionary<int?, MappingAuthentication>)table).Clear();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PrepareSupportedProducer(object table)
		{
			((Dictionary<int?, InvocationPredicateProperty>)table).Clear();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ChangeSupportedProducer(object table)
		{
			((Dictionary<int?, ProcessSystemListener>)table).Clear();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefineSupportedProducer(object table)
		{
			((Dictionary<int?, RepositoryAuthentication>)table).Clear();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DeleteSupportedProducer(object table)
		{
			((Dictionary<int?, CodeIssuer>)table).Clear();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PatchSupportedProducer(object table)
		{
			((Dictionary<int?, ErrorIssuer>)table).Clear();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void StopSupportedProducer(object table)
		{
			((Dictionary<int?, ProcessIssuer>)table).Clear();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ConcatSupportedProducer(object table)
		{
			((Dictionary<int?, CollectionIssuer>)
  table).Clear();
		}
		/// <summary>
		/// This is the only Clear helper whose table uses a plain int key. It matches the
		/// int-to-string table created in the static constructor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PostSupportedProducer(object table)
		{
			((Dictionary<int, string>)table).Clear();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool NewSupportedInstance()
		{
			// Returns the constant true and reads no state.
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ReadSupportedInstance()
		{
			// Returns the constant false and reads no state.
			return false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CompareSupportedProducer()
		{
			CheckProxy();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CallSupportedProducer()
		{
			IncludeProxy();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int CreateSupportedProducer(object table)
		{
			// Returns the number of entries in the GetterAuthentication table. An empty table
			// gives 0.
			return ((Dictionary<int?, GetterAuthentication>)table).Count;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int InterruptSupportedProducer(object record)
		{
			return ((GetterAuthentication)record).Id;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PublishSupportedProducer(object item)
		{
			// Returns the Id of any ObjectBase boxed as object, so the caller must cast it back.
			return ((ObjectBase)item).Id;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddSupportedProducer(object person, object value)
		{
			((Person)person).Story =
  (Story)value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InsertSupportedProducer(object person, object value)
		{
			((Person)person).Biology = (Biology)value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CalcSupportedProducer(object person)
		{
			// Returns the person's PrimaryName as object. Callers pair it with the surname and
			// given-name setters further down.
			return ((Person)person).PrimaryName;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object OrderSupportedProducer(object record)
		{
			// Reads the surname field of a source record, which is then written into a Name.
			return ((GetterAuthentication)record).Surname;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CancelSupportedProducer(object name, object value)
		{
			((Name)name).Surname = (string)value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CloneSupportedProducer(object record)
		{
			return ((GetterAuthentication)record).Name;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void EnableSupportedProducer(object name, object value)
		{
			((Name)name).Names = (string)value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object RestartSupportedProducer(object record)
		{
			// Reads the gender from the source record. ListSupportedProducer then writes a Gender
			// onto the person's Biology.
			return ((GetterAuthentication)record).Gender;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AwakeSupportedProducer(object first, object second)
		{
			// Both operands are cast to string, so == compares the text and not the references.
			// Two nulls compare equal, and null against "" does not.
			return (string)first ==
  (string)second;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object MoveSupportedProducer(object person)
		{
			return ((Person)person).Biology;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ListSupportedProducer(object biology, Gender gender)
		{
			((Biology)biology).Gender = gender;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object DestroySupportedProducer(object person)
		{
			return ((Person)person).Birth;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PopSupportedProducer(object record)
		{
			// Birth and death dates come from the source record as objects. They are converted
			// through the proxy-backed helpers below before being stored on a Fact.
			return ((GetterAuthentication)record).BirthDate;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ExcludeSupportedProducer(object value)
		{
			return
  CompareProxy(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CustomizeSupportedProducer(object fact, object value)
		{
			((Fact)fact).FactDate = (CustomDate)value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ViewSupportedProducer(object fact)
		{
			return ((Fact)fact).FactDate;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InitSupportedProducer(object record)
		{
			return ((GetterAuthentication)record).FillServer();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DateTime FindSupportedProducer(object value)
		{
			return CreateProxy(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object UpdateSupportedProducer(object record)
		{
			return ((GetterAuthentication)record).CalculateServer();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DateDescriptor ValidateSupportedProducer(object value)
		{
			// Derives a DateDescriptor from a raw value. ReflectSupportedProducer then attaches
			// that descriptor to a CustomDate.
			return LogoutProxy(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ReflectSupportedProducer(object date, DateDescriptor descriptor)
		{
			((CustomDate)date).DateDescriptor = descriptor;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ResetSupportedProducer(object record)
		{
			// Place is read here as an int from the record. It is not a Place object, unlike the
			// value that IncludeSupportedProducer assigns to Fact.PlaceDetails.
			return ((GetterAuthentication)record).Place;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void IncludeSupportedProducer(object fact, object value)
		{
			((Fact)fact).PlaceDetails = (Place)value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object QuerySupportedProducer(object record)
		{
			return ((GetterAuthentication)record).DeathDate;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConnectSupportedProducer(object place)
		{
			return ((Place)place).Description;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object TestSupportedProducer(object person)
		{
			return ((Person)person).Death;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object DisableSupportedProducer(object record)
		{
			return ((GetterAuthentication)record).CheckServer();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CollectSupportedProducer(object record)
		{
			return ((GetterAuthentication)record).CallServer();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void FlushSupportedProducer(object person, bool isLiving)
		{
			((Person)person).IsLiving = isLiving;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int SortSupportedProducer(object record)
		{
			return ((GetterAuthentication)record).AddServer();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int VisitSupportedProducer(object record)
		{
			return ((GetterAuthentication)record).MoveServer();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetSupportedProducer(object record)
		{
			// Military, Medical and Event are integer fields of the source record. They are read
			// the same way as Place.
			return ((GetterAuthentication)record).Military;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int SearchSupportedProducer(object record)
		{
			return ((GetterAuthentication)record).Medical;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int SetupSupportedProducer(object record)
		{
			return ((GetterAuthentication)record).Event;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ComputeSupportedProducer(object fact, FactType factType)
		{
			((Fact)fact).FactType = factType;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PushSupportedProducer(object fact, object value)
		{
			((Fact)
  fact).Tag = (string)value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RunSupportedProducer(object fact, bool isPrimary)
		{
			((Fact)fact).IsPrimary = isPrimary;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FillSupportedProducer(object item)
		{
			// Notes is read through the ObjectBaseWithNote base type, so one helper serves any
			// subtype that carries notes.
			return
  ((ObjectBaseWithNote)item).Notes;
		}
		/// <summary>
		/// The CodeIssuer helpers expose StartDate, EndDate, Level and Degree, and also call
		/// SetMock and RunMock. The ErrorIssuer, ProcessIssuer and CollectionIssuer groups below
		/// share the same StartDate and EndDate pattern.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PrintSupportedProducer(object record)
		{
			return ((CodeIssuer)record).StartDate;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object SelectSupportedProducer(object record)
		{
			return ((CodeIssuer)record).EndDate;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object LogoutSupportedProducer(object first, object second)
		{
			return FindProxy(first, second);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object SetSupportedProducer(object note)
		{
			return
  ((Note)note).Text;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object StartSupportedProducer(object record)
		{
			return ((CodeIssuer)record).Level;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ResolveSupportedProducer(object text)
		{
			// Returns true for null, for "", and for text made only of whitespace such as "  ".
			// Callers can use it to skip empty notes.
			return string.IsNullOrWhiteSpace((string)text);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object NewSupportedProducer(object format, object first, object second)
		{
			// For format "{0} {1}" with "a" and "b" this returns "a b". A placeholder such as {2}
			// throws FormatException, and a null format throws ArgumentNullException.
			return string.Format((string)format, first, second);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ReadSupportedProducer(object note, object value)
		{
			((Note)note).Text = (string)value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object MapSupportedProducer(object record)
		{
			return ((CodeIssuer)record).SetMock();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ManageSupportedProducer(object record)
		{
			return ((CodeIssuer)record).RunMock();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object RemoveSupportedProducer(object record)
		{
			return ((CodeIssuer)record).Degree;
		}
		/// <summary>
		/// ErrorIssuer records carry a Title in place of the Level and Degree fields found on
		/// CodeIssuer.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object VerifySupportedProducer(object record)
		{
			return ((ErrorIssuer)record).StartDate;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object LoginSupportedProducer(object record)
		{
			return ((ErrorIssuer)record).EndDate;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object WriteSupportedProducer(object record)
		{
			return ((ErrorIssuer)record).Title;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CheckSupportedProducer(object fact, object value)
		{
			((Fact)
  fact).Details = (string)value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RateSupportedProducer(object fact, object value)
		{
			((Fact)fact).CustomFactTag = (string)value;
		}
		/// <summary>
		/// ProcessIssuer records carry Rank and Status, both returned boxed as object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InstantiateSupportedProducer(object record)
		{
			return ((ProcessIssuer)record).StartDate;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ForgotSupportedProducer(object record)
		{
			return ((ProcessIssuer)record).EndDate;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CalculateSupportedProducer(object record)
		{
			return ((ProcessIssuer)record).Rank;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InvokeSupportedProducer(object record)
		{
			return ((ProcessIssuer)record).Status;
		}
		/// <summary>
		/// CollectionIssuer records carry Diagnosis and Status alongside the shared date range.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CountSupportedProducer(object record)
		{
			return ((CollectionIssuer)record).StartDate;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object RegisterSupportedProducer(object record)
		{
			return ((CollectionIssuer)record).EndDate;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object RevertSupportedProducer(object record)
		{
			return ((CollectionIssuer)record).Diagnosis;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object AssetSupportedEvent(object record)
		{
			return ((CollectionIssuer)record).Status;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PrepareSupportedEvent(object record)
		{
			return ((RepositoryAuthentication)record).ConcatAdvisor();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ChangeSupportedEvent(object text)
		{
			// Uppercases with invariant culture rules, so "birt" always becomes "BIRT" whatever
			// the current culture. A null input throws NullReferenceException.
			return
  ((string)text).ToUpperInvariant();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static uint DefineSupportedEvent(object text)
		{
			// Returns a uint hash of the text, computed by StringHasher. Equal strings always give
			// equal hashes, so the value can pick a branch before the full text is compared.
			return StringHasher.ComputeStringHash((string)text);
		}
	}
}
