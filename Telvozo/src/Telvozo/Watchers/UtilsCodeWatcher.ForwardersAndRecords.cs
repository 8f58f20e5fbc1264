/*
 * Thin helpers on UtilsCodeWatcher that each cast an object argument to one concrete type and make
 * one call: writing lines to a TextWriter, fetching GEDCOM label strings from Resources, or
 * reading a member of GedcomFileInfo, GedcomByteReader or Fact. Because arguments arrive typed as
 * object, a wrong type fails with InvalidCastException inside the helper rather than at the call
 * site. The nested classes keep their state in private fields, read and written through
 * getter/setter method pairs. The predicate methods compare a Fact's Tag or an AgeAtEvent's
 * PersonId against a stored or looked-up string using case-sensitive ordinal equality. Every
 * constructor here calls ContextPublisherStub.VerifyFailureUtils before doing anything else.
 */
using System;
using System.Windows;
using System.IO;

using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;

namespace Telvozo.Watchers
{
	partial class UtilsCodeWatcher
	{
		/// <summary>
		/// Casts writer to TextWriter and writes only its line terminator, which produces a blank
		/// line. A non-TextWriter argument throws InvalidCastException, and null throws
		/// NullReferenceException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void RestartSupportedAccount(object writer)
		{
			((System.IO.TextWriter)writer).WriteLine();
		}

		/// <summary>
		/// Returns the Gedcom_FileInformation resource text typed as object, so a caller that needs
		/// a string or a format must cast it back.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object AwakeSupportedAccount()
		{
			return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_FileInformation;
		}

		/// <summary>
		/// Same pattern as AwakeSupportedAccount, but returns the Gedcom_FileName resource text.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object MoveSupportedAccount()
		{
			return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_FileName;
		}

		/// <summary>
		/// Composite-formats two arguments into one line. For example, format "{0}: {1}" with
		/// "Name" and "tree.ged" writes "Name: tree.ged". A placeholder index above {1} throws
		/// FormatException, and a null format throws ArgumentNullException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ListSupportedAccount(object writer, object format, object arg0, object arg1)
		{
			((System.IO.TextWriter)writer).WriteLine((string)format, arg0, arg1);
		}

		/// <summary>
		/// Returns the Gedcom_Encoding resource text as object, the same way the other resource
		/// getters do.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object DestroySupportedAccount()
		{
			return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_Encoding;
		}

		private partial class ConfigAnnotationMock
		{
			/// <summary>
			/// Getter half of a pair with PatchBase over valueGetter; together they act as a string
			/// property that reads null until PatchBase is called.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
			public string LoginBase()
			{
				return this.valueGetter;
			}

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
			public void PatchBase(string def)
			{
				this.valueGetter = (string)def;
			}

			/// <summary>
			/// Backing string for LoginBase and PatchBase; null by default.
			/// </summary>
			string valueGetter;

			/// <summary>
			/// Getter over m_DicGetter, paired with ChangeBase; returns null until ChangeBase
			/// stores a value.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
			public string ValidateBase()
			{
				return this.m_DicGetter;
			}

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
			public void ChangeBase(string v)
			{
				this.m_DicGetter = (string)v;
			}

			string m_DicGetter;

			/// <summary>
			/// Getter over listenerGetter, paired with ConcatBase.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
			public bool QueryBase()
			{
				return this.listenerGetter;
			}

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
			public void ConcatBase(bool instancestop)
			{
				this.listenerGetter = (bool)instancestop;
			}

			/// <summary>
			/// Backing flag for QueryBase and ConcatBase; false until ConcatBase sets it.
			/// </summary>
			bool listenerGetter;

			/// <summary>
			/// Runs WriteFailureSpecification first, then passes the new instance to
			/// CheckFailureSpecification. The fields are not touched here, so both strings start
			/// null and the flag starts false.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public ConfigAnnotationMock()
			{
				WriteFailureSpecification();
				CheckFailureSpecification(this);
			}

			/// <summary>
			/// Has an empty body, so passing the instance from the constructor changes no state.
			/// </summary>
			internal static void CheckFailureSpecification(object instance)
			{
			}

			/// <summary>
			/// Returns the constant true with no side effects; LoginFailureSpecification below is
			/// its false counterpart.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool VerifyFailureSpecification()
			{
				return true;
			}

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool LoginFailureSpecification()
			{
				return false;
			}

			/// <summary>
			/// Only forwards to ContextPublisherStub.VerifyFailureUtils; the constructor depends on
			/// this running before the instance is handed to CheckFailureSpecification.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void WriteFailureSpecification()
			{
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}
		}

		/// <summary>
		/// Forwards value unchanged to EncodingNameTable.NameOfEncoding and returns its result
		/// typed as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object PopSupportedAccount(object value)
		{
			return Telvozo.Stubs.EncodingNameTable.NameOfEncoding(value);
		}

		/// <summary>
		/// Holds three strings, a SpouseModifier, a FactCollection and a flag, each in its own
		/// private field. All are reached through getter/setter method pairs except the
		/// FactCollection, which is the Facts property. Because it derives from ObjectBaseWithNote,
		/// that base constructor runs before this class's constructor body.
		/// </summary>
		private class AccountSystemListener : ObjectBaseWithNote
		{
			/// <summary>
			/// Getter over m_CustomerGetter, paired with EnableBase; reads null until EnableBase
			/// runs.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
			public string WriteBase()
			{
				return this.m_CustomerGetter;
			}

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
			public void EnableBase(string key)
			{
				this.m_CustomerGetter = (string)key;
			}

			string m_CustomerGetter;

			/// <summary>
			/// Getter over interceptorGetter, paired with ForgotBase.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
			public string MapBase()
			{
				return this.interceptorGetter;
			}

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
			public void ForgotBase(string setup)
			{
				this.interceptorGetter = (string)setup;
			}

			string interceptorGetter;

			/// <summary>
			/// Getter over rulesGetter, paired with CountBase.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
			public string DisableBase()
			{
				return this.rulesGetter;
			}

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
			public void CountBase(string key)
			{
				this.rulesGetter = (string)key;
			}

			string rulesGetter;

			/// <summary>
			/// Getter over setterGetter, paired with OrderRef; it returns the field's default until
			/// OrderRef assigns it.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
			public SpouseModifier RevertBase()
			{
				return this.setterGetter;
			}

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
			public void OrderRef(SpouseModifier asset)
			{
				this.setterGetter = (SpouseModifier)asset;
			}

			SpouseModifier setterGetter;

			/// <summary>
			/// Read/write property over _ComparatorGetter with no null check on either side, so
			/// Facts reads null until something assigns it.
			/// </summary>
			public FactCollection Facts 
			{
				[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get 
				{
					return this._ComparatorGetter;
				}
				[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set 
				{
					this._ComparatorGetter = (FactCollection)value;
				}
			}

			FactCollection _ComparatorGetter;

			/// <summary>
			/// Getter over _PrinterGetter, paired with RunRef; false until RunRef sets it.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
			public bool AwakeRef()
			{
				return this._PrinterGetter;
			}

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
			public void RunRef(bool comparesetup)
			{
				this._PrinterGetter = (bool)comparesetup;
			}

			bool _PrinterGetter;

			/// <summary>
			/// Its only step is ForgotFailureSpecification, and it initializes none of the fields.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public AccountSystemListener()
			{
				ForgotFailureSpecification();
			}

			/// <summary>
			/// Returns the constant true; InstantiateFailureSpecification returns the constant
			/// false. Neither has side effects.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool RateFailureSpecification()
			{
				return true;
			}

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool InstantiateFailureSpecification()
			{
				return false;
			}

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void ForgotFailureSpecification()
			{
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}
		}

		/// <summary>
		/// Reads GedcomFileInfo.IsEncodingUncertain. The argument must be a GedcomFileInfo, or the
		/// cast throws.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool ExcludeSupportedAccount(object fileInfo)
		{
			return ((Telvozo.MyFamilyTree.GedcomFileInfo)fileInfo).IsEncodingUncertain;
		}

		/// <summary>
		/// Returns the Gedcom_Uncertain resource text typed as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object CustomizeSupportedAccount()
		{
			return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_Uncertain;
		}

		/// <summary>
		/// Three-argument counterpart of ListSupportedAccount. For example, "{0} {1} ({2})" with
		/// "Encoding", "UTF-8" and "?" writes "Encoding UTF-8 (?)". A {3} placeholder throws
		/// FormatException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ViewSupportedAccount(object writer, object format, object arg0, object arg1, object arg2)
		{
			((System.IO.TextWriter)writer).WriteLine((string)format, arg0, arg1, arg2);
		}	

		private sealed partial class AttributeGetter
		{
			/// <summary>
			/// String that PostRef matches against. It is null until set, and a null tag matches
			/// only a fact whose Tag is also null.
			/// </summary>
			public string tag;

			/// <summary>
			/// Reads the fact's Tag through RevertFailureSpecification and compares it with
			/// this.tag. For example, tag "BIRT" matches a fact tagged "BIRT" but not one tagged
			/// "birt", because the comparison is ordinal and case-sensitive.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal bool PostRef(Telvozo.MyFamilyTree.Fact reference)
			{
				return AssetFailureToken(RevertFailureSpecification(reference), this.tag);
			}

			/// <summary>
			/// Calls CountFailureSpecification, then hands the instance to
			/// RegisterFailureSpecification, whose body is empty; tag is left null.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public AttributeGetter()
			{
				CountFailureSpecification();
				RegisterFailureSpecification(this);
			}

			internal static void RegisterFailureSpecification(object instance)
			{
			}

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void CountFailureSpecification()
			{
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}

			/// <summary>
			/// Constant true, with CalculateFailureSpecification's constant false counterpart just
			/// below; neither reads state.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool CalculateFailureSpecification()
			{
				return true;
			}

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool InvokeFailureSpecification()
			{
				return false;
			}

			/// <summary>
			/// Returns Fact.Tag typed as object. A null fact throws NullReferenceException.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object RevertFailureSpecification(object fact)
			{
				return ((Telvozo.MyFamilyTree.Fact)fact).Tag;
			}

			/// <summary>
			/// Casts both sides to string and uses string ==, which compares by ordinal value, not
			/// by reference. Two nulls compare equal, null and "" do not, and a non-string argument
			/// throws InvalidCastException.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool AssetFailureToken(object left, object right)
			{
				return (string)left == (string)right;
			}
		}

		/// <summary>
		/// Returns the Gedcom_Version resource text typed as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object InitSupportedAccount()
		{
			return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_Version;
		}

		/// <summary>
		/// Reads GedcomFileInfo.Version and returns it typed as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object FindSupportedAccount(object fileInfo)
		{
			return ((Telvozo.MyFamilyTree.GedcomFileInfo)fileInfo).Version;
		}

		/// <summary>
		/// Only forwards to ContextPublisherStub.VerifyFailureUtils.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void UpdateSupportedAccount()
		{
			Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
		}

		[Serializable]
		private sealed partial class ReaderGetter
		{
			/// <summary>
			/// Compares the fact's Tag with the string PostFailureToken looks up for 29310. CalcRef
			/// and ResolveRef follow the same path with 29320 and 29298.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal bool PopRef(Telvozo.MyFamilyTree.Fact ident)
			{
				return CompareFailureToken(ConcatFailureToken(ident), PostFailureToken(29310));
			}

			/// <summary>
			/// Shared instance created once by the static constructor; it is readonly, so it cannot
			/// be replaced afterward.
			/// </summary>
			public static readonly ReaderGetter m_MerchantGetter;

			/// <summary>
			/// Calls PatchFailureToken and then builds the shared instance. Because the instance
			/// constructor also calls PatchFailureToken, the first use of the type makes that call
			/// twice.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			static ReaderGetter()
			{
				PatchFailureToken();
				m_MerchantGetter = new ReaderGetter();
			}

			/// <summary>
			/// Calls PatchFailureToken, then passes the instance to StopFailureToken, which does
			/// nothing.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public ReaderGetter()
			{
				PatchFailureToken();
				StopFailureToken(this);
			}

			internal static void StopFailureToken(object instance)
			{
			}

			/// <summary>
			/// Is true only when the fact's Tag equals, ordinally, the string returned for 29320.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal bool CalcRef(Telvozo.MyFamilyTree.Fact reference)
			{
				return CompareFailureToken(ConcatFailureToken(reference), PostFailureToken(29320));
			}

			/// <summary>
			/// Is true only when the fact's Tag equals, ordinally, the string returned for 29298.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal bool ResolveRef(Telvozo.MyFamilyTree.Fact last)
			{
				return CompareFailureToken(ConcatFailureToken(last), PostFailureToken(29298));
			}

			/// <summary>
			/// Public static delegate slot that starts null; invoking it before assignment throws
			/// NullReferenceException. The same holds for m_RuleGetter, _IndexerGetter and
			/// _ReponseGetter below.
			/// </summary>
			public static System.Func<Telvozo.MyFamilyTree.Fact, bool> singletonGetter;

			/// <summary>
			/// Tests the fact's FactType, read through CallFailureToken, against FactType.Family,
			/// rather than testing its Tag.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
			internal bool ConnectRef(Telvozo.MyFamilyTree.Fact last)
			{
				return CallFailureToken(last) == Telvozo.MyFamilyTree.FactType.Family;
			}

			public static System.Func<Telvozo.MyFamilyTree.Fact, bool> m_RuleGetter;

			public static System.Func<Telvozo.MyFamilyTree.Fact, bool> _IndexerGetter;

			public static System.Func<Telvozo.MyFamilyTree.Fact, bool> _ReponseGetter;

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void PatchFailureToken()
			{
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool DefineFailureToken()
			{
				return true;
			}

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool DeleteFailureToken()
			{
				return false;
			}

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object ConcatFailureToken(object fact)
			{
				return ((Telvozo.MyFamilyTree.Fact)fact).Tag;
			}

			/// <summary>
			/// Passes the integer to CustomerCustomer.DeleteGenericInitializer and returns its
			/// result as object. CompareFailureToken later casts that result to string, so a
			/// non-string result throws there.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object PostFailureToken(int info_Y)
			{
				return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
			}

			/// <summary>
			/// Ordinal string equality, with the same null and cast behaviour as
			/// AttributeGetter.AssetFailureToken.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool CompareFailureToken(object left, object right)
			{
				return (string)left == (string)right;
			}

			/// <summary>
			/// Returns Fact.FactType; a null fact throws NullReferenceException.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static Telvozo.MyFamilyTree.FactType CallFailureToken(object fact)
			{
				return ((Telvozo.MyFamilyTree.Fact)fact).FactType;
			}
		}

		private sealed partial class ParserGetter
		{
			/// <summary>
			/// PersonId that RestartRef matches against; null until assigned.
			/// </summary>
			public string mapperGetter;

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal bool RestartRef(Telvozo.MyFamilyTree.AgeAtEvent value)
			{
				return CalcFailureToken(InsertFailureToken(value), this.mapperGetter);
			}

			/// <summary>
			/// Delegate slot that starts null; the constructor does not assign it.
			/// </summary>
			public System.Func<Telvozo.MyFamilyTree.AgeAtEvent, bool> tagGetter;

			/// <summary>
			/// Calls PublishFailureToken, then hands the instance to AddFailureToken, which has an
			/// empty body.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public ParserGetter()
			{
				PublishFailureToken();
				AddFailureToken(this);
			}

			internal static void AddFailureToken(object instance)
			{
			}

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void PublishFailureToken()
			{
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool CreateFailureToken()
			{
				return true;
			}

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool InterruptFailureToken()
			{
				return false;
			}

			/// <summary>
			/// Returns AgeAtEvent.PersonId typed as object; a null argument throws
			/// NullReferenceException.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object InsertFailureToken(object ageAtEvent)
			{
				return ((Telvozo.MyFamilyTree.AgeAtEvent)ageAtEvent).PersonId;
			}

			/// <summary>
			/// Casts both values to string and compares them ordinally; null equals only null.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool CalcFailureToken(object left, object right)
			{
				return (string)left == (string)right;
			}
		}

		/// <summary>
		/// Auto layout lets the runtime choose the field arrangement. The single reference field
		/// defaults to null in a zero-initialized struct.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		private struct HelperGetter
		{
			public UtilsCodeWatcher.AccountSystemListener regGetter;
		}

		/// <summary>
		/// Is true for both null and "", but false for whitespace such as " ". A non-string
		/// argument throws InvalidCastException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool IncludeSupportedAccount(object text)
		{
			return string.IsNullOrEmpty((string)text);
		}

		/// <summary>
		/// Returns the GedcomByteReader's Position as a long.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static long ReflectSupportedAccount(object reader)
		{
			return ((Telvozo.MyFamilyTree.GedcomByteReader)reader).Position;
		}

		/// <summary>
		/// Forwards the long unchanged to GedcomEncodingChecker.ReadString and returns its result
		/// typed as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ResetSupportedAccount(long setupend)
		{
			return Telvozo.Dispatcher.GedcomEncodingChecker.ReadString(setupend);
		}
	}
}
