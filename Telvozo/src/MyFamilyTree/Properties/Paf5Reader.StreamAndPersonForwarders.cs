/*
 * Sets up Paf5Reader's shared static state and provides small static forwarders over it. The
 * static constructor runs once, before any static member is first used. It builds the class-wide
 * lists, maps, string builders, byte pool, ASCII encoding and two string tables. Most of the other
 * methods take their target as object, cast it to one concrete type and make a single call,
 * property set or Clear. A target of the wrong runtime type raises InvalidCastException, and a
 * null target of a cast-and-call forwarder raises NullReferenceException. Every method is marked
 * NoInlining, so the JIT keeps each one as its own call instead of folding it into the caller.
 */
namespace MyFamilyTree.Properties
{
	partial class Paf5Reader
	{
		/// <summary>
		/// Runs once per AppDomain, before the first access to any static member. If anything in it
		/// throws, every later use of Paf5Reader fails with TypeInitializationException, so the
		/// calls made here must not fail.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static Paf5Reader()
		{
			// Runs before any field below is assigned, so none of the collections, builders or
			// tables created in this constructor exist yet while it executes.
			CountSupportedTest();
			// This state object, the three lists and the Tuple-keyed map are created outside the
			// guarded block, so they are set whatever PrintSupportedAccount returns.
			m_IteratorService = new TokenizerCodeState();
			m_ExpressionService = new System.Collections.Generic.List<WorkerGetter>();
			proccesorService = new System.Collections.Generic.List<SpecificationParamWorker>();
			recordService = new System.Collections.Generic.List<PrototypeFactory>();
			// Tuple<int,int> compares keys by their items, so a key built later as Tuple.Create(3,
			// 7) finds an entry added under a separate Tuple.Create(3, 7) instance.
			m_TemplateService = new System.Collections.Generic.Dictionary<System.Tuple<int, int>, StructFactory>();
			FillSupportedAccount();
			
			// PrintSupportedAccount returns false, so the negation is true and this block runs on
			// every type initialization; after the constructor, all fields assigned inside it are
			// non-null.
			if(!PrintSupportedAccount())
			{
				// These eight lists start empty, and their element types match the eight Clear
				// forwarders ConcatSupportedIterator through AddSupportedIterator, one list type
				// each.
				_ObserverService = new System.Collections.Generic.List<PolicyProcessException>();
				m_DefinitionService = new System.Collections.Generic.List<RegistryProcessException>();
				decoratorService = new System.Collections.Generic.List<ExpressionFactory>();
				m_ProducerService = new System.Collections.Generic.List<GetterSchemaDeSerializer>();
				_PolicyService = new System.Collections.Generic.List<BaseAnnotationMock>();
				_RegistryService = new System.Collections.Generic.List<ExceptionStubService>();
				m_EventService = new System.Collections.Generic.List<FactorySchemaDeSerializer>();
				clientService = new System.Collections.Generic.List<InfoFactory>();
				// All six maps start empty. AssetSupportedIterator, PrepareSupportedIterator and
				// ChangeSupportedIterator can empty a map of each of these three shapes in place,
				// and one of them covers all four Dictionary<int,string> maps because they share a
				// type.
				m_CreatorService = new System.Collections.Generic.Dictionary<int, int>();
				poolService = new System.Collections.Generic.Dictionary<int, string>();
				m_ValueService = new System.Collections.Generic.Dictionary<int, string>();
				_DicService = new System.Collections.Generic.Dictionary<int, string>();
				_ListenerService = new System.Collections.Generic.Dictionary<int, string>();
				m_CustomerService = new System.Collections.Generic.Dictionary<string, string>();
				// Stores System.Text.Encoding.ASCII typed as object, so users must cast it back to
				// Encoding. When decoding, the default ASCII encoding turns bytes above 0x7F into
				// '?'.
				m_SetterService = LogoutSupportedAccount();
				// Two builders live as long as the class. OrderSupportedIterator empties a builder
				// and hands back the same instance, so it can be reused without allocating a new
				// one.
				_HelperService = new System.Text.StringBuilder();
				_RegService = new System.Text.StringBuilder();
				// A byte-array pool of the same type that NewSupportedAccount allocates from and
				// CountSupportedAccount frees to.
				_ReaderService = new Telvozo.Stubs.ArrayBufferPool<byte>();
				// Fourteen strings, each cast from the object InterruptSupportedComposer returns
				// for a fixed int. If a call returns a non-string, the cast throws, and that
				// surfaces as TypeInitializationException.
				m_MerchantService = new string[]{(string)InterruptSupportedComposer(58900), (string)InterruptSupportedComposer(73118), (string)InterruptSupportedComposer(52962), (string)InterruptSupportedComposer(58924), (string)InterruptSupportedComposer(52950), (string)InterruptSupportedComposer(58936), (string)InterruptSupportedComposer(58888), (string)InterruptSupportedComposer(58878), (string)InterruptSupportedComposer(53108), (string)InterruptSupportedComposer(58948), (string)InterruptSupportedComposer(58960), (string)InterruptSupportedComposer(58756), (string)InterruptSupportedComposer(58972), (string)InterruptSupportedComposer(58982)};
				// Carriage return followed by line feed, kept as a two-element char array.
				m_SingletonService = new char[]{'\r', '\n'};
			}
			
			// Thirteen entries: index 0 is string.Empty and indexes 1 to 12 come from
			// InterruptSupportedComposer, so index 0 yields an empty string without any lookup.
			// The array is assigned outside the guarded block, so it is set whatever
			// PrintSupportedAccount returns.
			_RuleService = new string[]{string.Empty, (string)InterruptSupportedComposer(46884), (string)InterruptSupportedComposer(46894), (string)InterruptSupportedComposer(46904), (string)InterruptSupportedComposer(46914), (string)InterruptSupportedComposer(46754), (string)InterruptSupportedComposer(46924), (string)InterruptSupportedComposer(46934), (string)InterruptSupportedComposer(46944), (string)InterruptSupportedComposer(46954), (string)InterruptSupportedComposer(46964), (string)InterruptSupportedComposer(46974), (string)InterruptSupportedComposer(46984)};
		}
		
		/// <summary>
		/// Passes the object uncast to MockServiceFactory.SearchValue and returns that bool
		/// unchanged.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool SelectSupportedAccount(object a)
		{
			return Factories.MockServiceFactory.SearchValue(a);
		}
		
		/// <summary>
		/// Returns the shared ASCII Encoding instance as object. The static constructor stores this
		/// result in m_SetterService.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object LogoutSupportedAccount()
		{
			return System.Text.Encoding.ASCII;
		}
		
		/// <summary>
		/// Returns the stream's length in bytes. The argument must be a Stream, and a stream that
		/// cannot seek throws NotSupportedException here.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static long SetSupportedAccount(object a)
		{
			return ((System.IO.Stream)a).Length;
		}
		
		/// <summary>
		/// StartSupportedAccount, ResolveSupportedAccount and RegisterSupportedAccount take no
		/// arguments and only call PublishItem, ReadItem and PushItem respectively.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void StartSupportedAccount()
		{
			PublishItem();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ResolveSupportedAccount()
		{
			ReadItem();
		}
		
		/// <summary>
		/// Returns the array from Allocate typed as object. CountSupportedAccount is the matching
		/// forwarder that passes a byte[] to Free on a pool of the same type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object NewSupportedAccount(object a, int b)
		{
			// The integer b is passed through unchanged to Allocate on the
			// ArrayBufferPool<byte>.
			return ((Telvozo.Stubs.ArrayBufferPool<byte>)a).Allocate(b);
		}
		
		/// <summary>
		/// Passes vhigh and the object in the same order to InstantiateItem, checking neither one.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ReadSupportedAccount(int vhigh, object a)
		{
			InstantiateItem(vhigh, a);
		}
		
		/// <summary>
		/// From here to InvokeSupportedAccount, each method passes its single object argument
		/// uncast to one Item method. Any type check or null handling therefore happens in that
		/// callee, not here.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void MapSupportedAccount(object a)
		{
			ExcludeItem(a);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ManageSupportedAccount(object a)
		{
			SearchItem(a);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void RemoveSupportedAccount(object a)
		{
			SortItem(a);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void VerifySupportedAccount(object a)
		{
			GetItem(a);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void LoginSupportedAccount(object a)
		{
			CustomizeItem(a);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void WriteSupportedAccount(object a)
		{
			VerifyItem(a);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CheckSupportedAccount(object a)
		{
			FlushItem(a);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void RateSupportedAccount(object a)
		{
			ManageItem(a);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InstantiateSupportedAccount(object a)
		{
			FillItem(a);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ForgotSupportedAccount(object a)
		{
			CancelItem(a);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CalculateSupportedAccount(object a)
		{
			CalculateItem(a);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InvokeSupportedAccount(object a)
		{
			CollectItem(a);
		}
		
		/// <summary>
		/// Both arguments are cast: a must be an ArrayBufferPool&lt;byte&gt; and b a byte[]. A null
		/// b passes the cast, and what Free then does with it is decided by the pool.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CountSupportedAccount(object a, object b)
		{
			((Telvozo.Stubs.ArrayBufferPool<byte>)a).Free((byte[])b);
		}
		
		/// <summary>
		/// Parameterless forwarder to PushItem, in the same form as StartSupportedAccount and
		/// ResolveSupportedAccount.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void RegisterSupportedAccount()
		{
			PushItem();
		}
		
		/// <summary>
		/// The cast names Telvozo.MyFamilyTree.DataCollection in full; an object of any other type
		/// throws InvalidCastException before Reset runs.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void RevertSupportedAccount(object a)
		{
			((Telvozo.MyFamilyTree.DataCollection)a).Reset();
		}
		
		/// <summary>
		/// AssetSupportedIterator through AddSupportedIterator each cast to one exact collection
		/// type and call Clear. Clear keeps the same object, so every holder of a reference sees
		/// Count drop to 0. Generic collection types are invariant, so passing a
		/// List&lt;InfoFactory&gt; to the List&lt;WorkerGetter&gt; clearer throws
		/// InvalidCastException instead of clearing the wrong list.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void AssetSupportedIterator(object a)
		{
			((System.Collections.Generic.Dictionary<int, int>)a).Clear();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void PrepareSupportedIterator(object a)
		{
			((System.Collections.Generic.Dictionary<int, string>)a).Clear();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ChangeSupportedIterator(object a)
		{
			((System.Collections.Generic.Dictionary<string, string>)a).Clear();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DefineSupportedIterator(object a)
		{
			((System.Collections.Generic.List<WorkerGetter>)a).Clear();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DeleteSupportedIterator(object a)
		{
			((System.Collections.Generic.List<SpecificationParamWorker>)a).Clear();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void PatchSupportedIterator(object a)
		{
			((System.Collections.Generic.List<PrototypeFactory>)a).Clear();
		}
		
		/// <summary>
		/// Emptying this map drops its references to both the Tuple keys and the StructFactory
		/// values.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void StopSupportedIterator(object a)
		{
			((System.Collections.Generic.Dictionary<System.Tuple<int, int>, StructFactory>)a).Clear();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ConcatSupportedIterator(object a)
		{
			((System.Collections.Generic.List<PolicyProcessException>)a).Clear();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void PostSupportedIterator(object a)
		{
			((System.Collections.Generic.List<RegistryProcessException>)a).Clear();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CompareSupportedIterator(object a)
		{
			((System.Collections.Generic.List<ExpressionFactory>)a).Clear();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CallSupportedIterator(object a)
		{
			((System.Collections.Generic.List<GetterSchemaDeSerializer>)a).Clear();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CreateSupportedIterator(object a)
		{
			((System.Collections.Generic.List<BaseAnnotationMock>)a).Clear();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InterruptSupportedIterator(object a)
		{
			((System.Collections.Generic.List<ExceptionStubService>)a).Clear();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void PublishSupportedIterator(object a)
		{
			((System.Collections.Generic.List<FactorySchemaDeSerializer>)a).Clear();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void AddSupportedIterator(object a)
		{
			((System.Collections.Generic.List<InfoFactory>)a).Clear();
		}
		
		/// <summary>
		/// Disposing a BinaryReader also closes its underlying stream unless the reader was built
		/// with leaveOpen set to true. CalcSupportedIterator on that same stream afterwards
		/// therefore disposes a stream that is already disposed, and Stream.Dispose allows being
		/// called again.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InsertSupportedIterator(object a)
		{
			((System.IO.BinaryReader)a).Dispose();
		}
		
		/// <summary>
		/// After this call the stream must not be passed to SetSupportedAccount,
		/// CancelSupportedIterator or CloneSupportedIterator, which read its length, seek it or
		/// read from it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CalcSupportedIterator(object a)
		{
			((System.IO.Stream)a).Dispose();
		}
		
		/// <summary>
		/// StringBuilder.Clear sets Length to 0 and returns the same builder, so the returned
		/// object is the argument itself, ready for chained Append calls.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object OrderSupportedIterator(object a)
		{
			return ((System.Text.StringBuilder)a).Clear();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool FillSupportedAccount()
		{
			return true;
		}
		
		/// <summary>
		/// The constant false returned here is what makes the static constructor's guarded block
		/// run.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool PrintSupportedAccount()
		{
			return false;
		}
		
		/// <summary>
		/// Moves the position and returns the new absolute position. For example, Seek(16,
		/// SeekOrigin.Begin) returns 16, and Seek(-4, SeekOrigin.End) on a 100-byte stream returns
		/// 96.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static long CancelSupportedIterator(object a, long b, System.IO.SeekOrigin c)
		{
			return ((System.IO.Stream)a).Seek(b, c);
		}
		
		/// <summary>
		/// Reads one byte and advances the stream by one. At end of stream, BinaryReader.ReadByte
		/// throws EndOfStreamException rather than returning -1.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static byte CloneSupportedIterator(object a)
		{
			return ((System.IO.BinaryReader)a).ReadByte();
		}
		
		/// <summary>
		/// Passes the object and three ints, keeping their order, to CheckItem and returns its int
		/// result.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int EnableSupportedIterator(object a, int connection_Low, int res_offset, int cont2)
		{
			return CheckItem(a, connection_Low, res_offset, cont2);
		}
		
		/// <summary>
		/// Most forwarders from here to SelectSupportedIterator cast the first argument to
		/// WorkerGetter, the type with BirthDate, BirthPlace, DeathDate, DeathPlace, Note, Citation
		/// and Multimedia properties. Each of these sets one property or calls one method with the
		/// second argument. The four that take three or four ints instead pass everything on to an
		/// Item method.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void RestartSupportedIterator(object a, int sumitem)
		{
			((WorkerGetter)a).FindFacade(sumitem);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void AwakeSupportedIterator(object a, int value_Low)
		{
			((WorkerGetter)a).CreateFacade(value_Low);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void MoveSupportedIterator(object a, int iPosition)
		{
			((WorkerGetter)a).Note = iPosition;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ListSupportedIterator(object a, int no__first)
		{
			((WorkerGetter)a).Citation = no__first;
		}
		
		/// <summary>
		/// Returns the DateTime produced by ConcatFacade. PopSupportedIterator is the forwarder
		/// that passes a DateTime into InvokeFacade on the same type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.DateTime DestroySupportedIterator(object a)
		{
			return ((WorkerGetter)a).ConcatFacade();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void PopSupportedIterator(object a, System.DateTime param)
		{
			((WorkerGetter)a).InvokeFacade(param);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ExcludeSupportedIterator(object a, int column_init)
		{
			((WorkerGetter)a).Multimedia = column_init;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CustomizeSupportedIterator(object a, int length_task)
		{
			((WorkerGetter)a).ValidateFacade(length_task);
		}
		
		/// <summary>
		/// Passes the target and three ints in order to IncludeItem and returns its result as
		/// object, so the caller must cast it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ViewSupportedIterator(object a, int min_cust, int no__serv, int insertVISITOR2At)
		{
			return IncludeItem(a, min_cust, no__serv, insertVISITOR2At);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InitSupportedIterator(object a, object b)
		{
			((WorkerGetter)a).AssetFacade((string)b);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object FindSupportedIterator(object a, int attr_Y, int insert_TEMPLATEAt, int result2_offset)
		{
			return CallItem(a, attr_Y, insert_TEMPLATEAt, result2_offset);
		}
		
		/// <summary>
		/// b is cast to ContextInitializerAuth before assignment, so BirthDate only ever receives
		/// that type. TestSupportedIterator uses the same cast for DeathDate.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void UpdateSupportedIterator(object a, object b)
		{
			((WorkerGetter)a).BirthDate = (ContextInitializerAuth)b;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ValidateSupportedIterator(object a, int polID, int sumthird, int key2_amount)
		{
			return InterruptItem(a, polID, sumthird, key2_amount);
		}
		
		/// <summary>
		/// BirthPlace and DeathPlace take b cast to string. A null b passes the cast and reaches
		/// the setter as null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ReflectSupportedIterator(object a, object b)
		{
			((WorkerGetter)a).BirthPlace = (string)b;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ResetSupportedIterator(object a, int row_config)
		{
			((WorkerGetter)a).CountRef(row_config);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void IncludeSupportedIterator(object a, object b)
		{
			((WorkerGetter)a).OrderFacade((ContextInitializerAuth)b);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void QuerySupportedIterator(object a, object b)
		{
			((WorkerGetter)a).InitFacade((string)b);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ConnectSupportedIterator(object a, int info_ID)
		{
			((WorkerGetter)a).ReflectFacade(info_ID);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void TestSupportedIterator(object a, object b)
		{
			((WorkerGetter)a).DeathDate = (ContextInitializerAuth)b;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DisableSupportedIterator(object a, object b)
		{
			((WorkerGetter)a).DeathPlace = (string)b;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CollectSupportedIterator(object a, int insert_VAR1At)
		{
			((WorkerGetter)a).AddFacade(insert_VAR1At);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void FlushSupportedIterator(object a, object b)
		{
			((WorkerGetter)a).MoveFacade((ContextInitializerAuth)b);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SortSupportedIterator(object a, object b)
		{
			((WorkerGetter)a).RegisterFacade((string)b);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void VisitSupportedIterator(object a, int v)
		{
			((WorkerGetter)a).SearchFacade(v);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void GetSupportedIterator(object a, object b)
		{
			((WorkerGetter)a).GetFacade((ContextInitializerAuth)b);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SearchSupportedIterator(object a, object b)
		{
			((WorkerGetter)a).FlushFacade((string)b);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetupSupportedIterator(object a, int var1size)
		{
			((WorkerGetter)a).CancelFacade(var1size);
		}
		
		/// <summary>
		/// The only forwarder in this file with a bool parameter; it passes isconfig to ReadFacade
		/// unchanged.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ComputeSupportedIterator(object a, bool isconfig)
		{
			((WorkerGetter)a).ReadFacade(isconfig);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void PushSupportedIterator(object a, object b)
		{
			((WorkerGetter)a).CheckFacade((ContextInitializerAuth)b);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void RunSupportedIterator(object a, object b)
		{
			((WorkerGetter)a).CallFacade((string)b);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void FillSupportedIterator(object a, int var1Y)
		{
			((WorkerGetter)a).TestFacade(var1Y);
		}
		
		/// <summary>
		/// Passes the target and four ints, in order, to UpdateItem, the longest argument list in
		/// this file, and returns UpdateItem's result as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object PrintSupportedIterator(object a, int indexOfselection, int positionproc, int no_instance2, int startcust3)
		{
			return UpdateItem(a, indexOfselection, positionproc, no_instance2, startcust3);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SelectSupportedIterator(object a, object b)
		{
			((WorkerGetter)a).WriteRef((string)b);
		}
		
		/// <summary>
		/// From here to the end, the target is cast to SpecificationParamWorker, the type with
		/// Husband, Wife, Note and Citation properties. This method and SetSupportedIterator move a
		/// DateTime out of EnableFacade and into RateFacade.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.DateTime LogoutSupportedIterator(object a)
		{
			return ((SpecificationParamWorker)a).EnableFacade();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetSupportedIterator(object a, System.DateTime setup)
		{
			((SpecificationParamWorker)a).RateFacade(setup);
		}
		
		/// <summary>
		/// Husband and Wife are set straight from ints, and this forwarder applies no range or
		/// existence check, so any value that arrives is handed to the setter.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void StartSupportedIterator(object a, int ident_Low)
		{
			((SpecificationParamWorker)a).Husband = ident_Low;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ResolveSupportedIterator(object a, int i_low)
		{
			((SpecificationParamWorker)a).Wife = i_low;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void NewSupportedIterator(object a, int sizeident)
		{
			((SpecificationParamWorker)a).RevertFacade(sizeident);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ReadSupportedIterator(object a, int res_low)
		{
			((SpecificationParamWorker)a).Note = res_low;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void MapSupportedIterator(object a, int value_end)
		{
			((SpecificationParamWorker)a).Citation = value_end;
		}
		
		/// <summary>
		/// ManageSupportedIterator, VerifySupportedIterator and WriteSupportedIterator cast b to
		/// string, while RemoveSupportedIterator and CheckSupportedIterator cast it to
		/// ContextInitializerAuth. Calling one in place of the other with a non-null argument
		/// therefore throws InvalidCastException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ManageSupportedIterator(object a, object b)
		{
			((SpecificationParamWorker)a).SetProduct((string)b);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void RemoveSupportedIterator(object a, object b)
		{
			((SpecificationParamWorker)a).RunProduct((ContextInitializerAuth)b);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void VerifySupportedIterator(object a, object b)
		{
			((SpecificationParamWorker)a).PopProduct((string)b);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void LoginSupportedIterator(object a, int speclength)
		{
			((SpecificationParamWorker)a).ConnectProduct(speclength);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void WriteSupportedIterator(object a, object b)
		{
			((SpecificationParamWorker)a).PrintProduct((string)b);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CheckSupportedIterator(object a, object b)
		{
			((SpecificationParamWorker)a).PrepareProduct((ContextInitializerAuth)b);
		}
		
		/// <summary>
		/// Passes its int unchanged to PublishProduct, in the same form as the other
		/// SpecificationParamWorker int forwarders.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void RateSupportedIterator(object a, int ID_var1)
		{
			((SpecificationParamWorker)a).PublishProduct(ID_var1);
		}
	}
}
