/*
 * Defines three nested data holders inside Paf4Reader that store name, contact and date-related
 * record values in plain fields. ContainerInitializerAuth pairs a text string with an IsText flag.
 * TestsCodeWatcher uses it for its BirthDate, DeathDate and several method-pair slots, so a date
 * there is held as text plus a flag rather than as a DateTime. RefAnnotationMock is a flat record
 * of strings and one int. Every accessor only reads or writes one field, with no validation or
 * conversion, and is marked NoInlining so each access is a real call. The two constructors shown
 * first call a static step that forwards to ContextPublisherStub.VerifyFailureUtils, then hand the
 * new instance to an empty static method.
 */
using System;
using System.Runtime.CompilerServices;
using Telvozo.Stubs;

namespace Telvozo.Maps
{
    internal partial class Paf4Reader
    {
		private partial class ContainerInitializerAuth
		{
			/// <summary>
			/// The flag and Text are stored independently, so setting one never changes the other;
			/// callers that build or read a value must keep the two consistent themselves.
			/// </summary>
			public bool IsText
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return m_SchemaAlgo;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					m_SchemaAlgo = value;
				}
			}

			/// <summary>
			/// Any string, null included, is stored and returned as given; nothing here trims,
			/// parses or checks it against IsText.
			/// </summary>
			public string Text
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return serviceAlgo;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					serviceAlgo = value;
				}
			}

			/// <summary>
			/// Order matters only in that ResolveFailureIssuer runs before the instance escapes; if
			/// VerifyFailureUtils throws, the exception leaves the constructor and no object is
			/// returned.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public ContainerInitializerAuth()
			{
				ResolveFailureIssuer();
				NewFailureIssuer(this);
			}

			/// <summary>
			/// The body is empty, so the instance passed from the constructor is received and
			/// dropped with no effect.
			/// </summary>
			internal static void NewFailureIssuer(object instance)
			{
			}

			/// <summary>
			/// Returns the constant true without reading any state, so every call gives the same
			/// result.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool SetFailureIssuer()
			{
				return true;
			}

			/// <summary>
			/// Returns the constant false without reading any state.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool StartFailureIssuer()
			{
				return false;
			}

			/// <summary>
			/// Does nothing but forward to ContextPublisherStub.VerifyFailureUtils; the constructor
			/// relies on this being its first step.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void ResolveFailureIssuer()
			{
				ContextPublisherStub.VerifyFailureUtils();
			}
		}

		private partial class RefAnnotationMock
		{
			/// <summary>
			/// Each field in this group backs exactly one accessor below, either a named property
			/// or a SpecialName get/set method pair, and none is touched anywhere else in this
			/// class.
			/// </summary>
			private string m_ErrorAlgo;

			private string m_PrototypeAlgo;

			private string _PredicateAlgo;

			private string m_InvocationAlgo;

			private string _ProcessAlgo;

			private string m_AccountAlgo;

			private string m_WriterAlgo;

			private string _StructAlgo;

			private string m_TokenizerAlgo;

			private int collectionAlgo;

			/// <summary>
			/// CheckVal and IncludeVal form a getter/setter pair over m_ErrorAlgo; SpecialName
			/// marks them to tools as special members, but they still behave as ordinary method
			/// calls.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public string CheckVal()
			{
				return m_ErrorAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void IncludeVal(string def)
			{
				m_ErrorAlgo = def;
			}

			/// <summary>
			/// Plain storage for the surname string, with no case folding or trimming applied.
			/// </summary>
			public string Surname
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return m_PrototypeAlgo;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					m_PrototypeAlgo = value;
				}
			}

			/// <summary>
			/// InsertVal and TestVal read and write _PredicateAlgo, which no named property
			/// exposes.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public string InsertVal()
			{
				return _PredicateAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void TestVal(string instance)
			{
				_PredicateAlgo = instance;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public string DeleteVal()
			{
				return m_InvocationAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void FindVal(string ident)
			{
				m_InvocationAlgo = ident;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public string LogoutVal()
			{
				return _ProcessAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void CreateVal(string value)
			{
				_ProcessAlgo = value;
			}

			/// <summary>
			/// Country, Phone, AFN and Email each store one string exactly as assigned, with no
			/// format check.
			/// </summary>
			public string Country
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return m_AccountAlgo;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					m_AccountAlgo = value;
				}
			}

			public string Phone
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return m_WriterAlgo;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					m_WriterAlgo = value;
				}
			}

			public string AFN
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return _StructAlgo;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					_StructAlgo = value;
				}
			}

			public string Email
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return m_TokenizerAlgo;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					m_TokenizerAlgo = value;
				}
			}

			/// <summary>
			/// Returns the stored int unchanged and performs no checking; ChangeVal below is the
			/// only writer of collectionAlgo.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public int ValidateVal()
			{
				return collectionAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void ChangeVal(int last_High)
			{
				collectionAlgo = last_High;
			}

			/// <summary>
			/// Follows the same two-step order as ContainerInitializerAuth: ManageFailureIssuer
			/// first, then the empty RemoveFailureIssuer(this).
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public RefAnnotationMock()
			{
				ManageFailureIssuer();
				RemoveFailureIssuer(this);
			}

			/// <summary>
			/// Empty body; the instance argument has no effect.
			/// </summary>
			internal static void RemoveFailureIssuer(object instance)
			{
			}

			/// <summary>
			/// Returns the constant true regardless of state.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool ReadFailureIssuer()
			{
				return true;
			}

			/// <summary>
			/// Returns the constant false regardless of state.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool MapFailureIssuer()
			{
				return false;
			}

			/// <summary>
			/// Only forwards to ContextPublisherStub.VerifyFailureUtils.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void ManageFailureIssuer()
			{
				ContextPublisherStub.VerifyFailureUtils();
			}
		}

		private partial class TestsCodeWatcher
		{
			/// <summary>
			/// Each field here backs one accessor pair and is used by nothing else in this class.
			/// Six fields hold ContainerInitializerAuth references, two hold DateTime values, and
			/// the rest are strings or ints.
			/// </summary>
			private string m_BroadcasterAlgo;

			private string _ThreadAlgo;

			private string connectionAlgo;

			private string proxyAlgo;

			/// <summary>
			/// Backs BirthDate, so a birth date is stored as a text-plus-flag object rather than as
			/// a DateTime.
			/// </summary>
			private ContainerInitializerAuth adapterAlgo;

			private string filterAlgo;

			private int m_ItemAlgo;

			private ContainerInitializerAuth parameterAlgo;

			private string strategyAlgo;

			private int _ImporterAlgo;

			private ContainerInitializerAuth authenticationAlgo;

			private string m_IssuerAlgo;

			private int m_GetterAlgo;

			private ContainerInitializerAuth m_FactoryAlgo;

			private string _AlgoAlgo;

			private int dispatcherAlgo;

			private ContainerInitializerAuth m_IteratorAlgo;

			private string m_ExpressionAlgo;

			private int m_ProccesorAlgo;

			private ContainerInitializerAuth recordAlgo;

			private string _TemplateAlgo;

			private int _ObserverAlgo;

			private int definitionAlgo;

			private int decoratorAlgo;

			private int _ProducerAlgo;

			private int m_PolicyAlgo;

			/// <summary>
			/// _RegistryAlgo and eventAlgo are DateTime values, so they cannot be null, unlike the
			/// ContainerInitializerAuth fields. Their getters return a copy, so changing the copy
			/// leaves the field as it was.
			/// </summary>
			private DateTime _RegistryAlgo;

			private DateTime eventAlgo;

			private string clientAlgo;

			private string _CreatorAlgo;

			/// <summary>
			/// QueryVal and ConcatVal read and write m_BroadcasterAlgo as a getter/setter pair.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public string QueryVal()
			{
				return m_BroadcasterAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void ConcatVal(string value)
			{
				m_BroadcasterAlgo = value;
			}

			public string Surname
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return _ThreadAlgo;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					_ThreadAlgo = value;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public string RateVal()
			{
				return connectionAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void MapVal(string value)
			{
				connectionAlgo = value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public string CloneVal()
			{
				return proxyAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void DisableVal(string value)
			{
				proxyAlgo = value;
			}

			/// <summary>
			/// The getter returns the stored reference, not a copy, so changing IsText or Text
			/// through the returned object is seen by every holder of that same instance.
			/// </summary>
			public ContainerInitializerAuth BirthDate
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return adapterAlgo;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					adapterAlgo = value;
				}
			}

			/// <summary>
			/// BirthPlace is a separate string and is not linked to BirthDate; either can be set
			/// without the other.
			/// </summary>
			public string BirthPlace
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return filterAlgo;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					filterAlgo = value;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public int SetToken()
			{
				return m_ItemAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void InitToken(int ID_reference)
			{
				m_ItemAlgo = ID_reference;
			}

			/// <summary>
			/// RunToken and ReflectToken share the reference semantics of BirthDate: the object
			/// passed in is stored as is, null included.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public ContainerInitializerAuth RunToken()
			{
				return parameterAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void ReflectToken(ContainerInitializerAuth def)
			{
				parameterAlgo = def;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public string PopToken()
			{
				return strategyAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void CalcToken(string first)
			{
				strategyAlgo = first;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public int ConnectToken()
			{
				return _ImporterAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void RestartToken(int reference_count)
			{
				_ImporterAlgo = reference_count;
			}

			/// <summary>
			/// Same storage as BirthDate, backed by authenticationAlgo; assigning one instance to
			/// both properties makes them share state.
			/// </summary>
			public ContainerInitializerAuth DeathDate
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return authenticationAlgo;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					authenticationAlgo = value;
				}
			}

			public string DeathPlace
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return m_IssuerAlgo;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					m_IssuerAlgo = value;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public int DefineToken()
			{
				return m_GetterAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void RegisterToken(int ID_task)
			{
				m_GetterAlgo = ID_task;
			}

			/// <summary>
			/// ExcludeToken/SearchToken, RemoveToken/CancelToken and UpdateToken/CallToken are
			/// three more ContainerInitializerAuth slots with the same shared-reference behaviour.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public ContainerInitializerAuth ExcludeToken()
			{
				return m_FactoryAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void SearchToken(ContainerInitializerAuth param)
			{
				m_FactoryAlgo = param;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public string ManageToken()
			{
				return _AlgoAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void GetToken(string ident)
			{
				_AlgoAlgo = ident;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public int VerifyToken()
			{
				return dispatcherAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void FlushToken(int version_config)
			{
				dispatcherAlgo = version_config;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public ContainerInitializerAuth RemoveToken()
			{
				return m_IteratorAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void CancelToken(ContainerInitializerAuth value)
			{
				m_IteratorAlgo = value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public string CollectToken()
			{
				return m_ExpressionAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void ReadToken(string init)
			{
				m_ExpressionAlgo = init;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public int InterruptToken()
			{
				return m_ProccesorAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void CheckToken(int i_X)
			{
				m_ProccesorAlgo = i_X;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public ContainerInitializerAuth UpdateToken()
			{
				return recordAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void CallToken(ContainerInitializerAuth asset)
			{
				recordAlgo = asset;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public string InsertToken()
			{
				return _TemplateAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void TestToken(string res)
			{
				_TemplateAlgo = res;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public int DeleteToken()
			{
				return _ObserverAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void FindToken(int row_spec)
			{
				_ObserverAlgo = row_spec;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public int LogoutToken()
			{
				return definitionAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void CreateToken(int config_low)
			{
				definitionAlgo = config_low;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public int ViewToken()
			{
				return decoratorAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void AssetToken(int next_ident)
			{
				decoratorAlgo = next_ident;
			}

			/// <summary>
			/// An int, not a string, so it can hold only a number, and zero and negative values are
			/// stored as given.
			/// </summary>
			public int Note
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return _ProducerAlgo;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					_ProducerAlgo = value;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public int LoginToken()
			{
				return m_PolicyAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void PatchToken(int mean_asset)
			{
				m_PolicyAlgo = mean_asset;
			}

			/// <summary>
			/// ValidateToken does no validation; it returns the DateTime last given to ChangeToken,
			/// and QueryToken/ConcatToken do the same for eventAlgo.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public DateTime ValidateToken()
			{
				return _RegistryAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void ChangeToken(DateTime config)
			{
				_RegistryAlgo = config;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public DateTime QueryToken()
			{
				return eventAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void ConcatToken(DateTime v)
			{
				eventAlgo = v;
			}

			/// <summary>
			/// CustomId is stored as given, with no uniqueness or format check.
			/// </summary>
			public string CustomId
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return clientAlgo;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					clientAlgo = value;
				}
			}

			/// <summary>
			/// RateToken and MapToken are the last pair, a plain read and write of _CreatorAlgo.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public string RateToken()
			{
				return _CreatorAlgo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void MapToken(string reference)
			{
				_CreatorAlgo = reference;
			}
		}
    }
}
