/*
 * Provides one-line static forwarders and the field storage for the nested GetterAuthentication
 * record. Each forwarder takes an untyped target, and usually a value, casts the target to a
 * concrete type, then either assigns one property or calls a single-argument method on CodeIssuer,
 * ErrorIssuer, ProcessIssuer, CollectionIssuer, ProcessSystemListener, GetterAuthentication,
 * ThreadStubMap or AttributeBridgeID. Most GetterAuthentication setters store into a private field
 * that a matching getter reads back, so a value written through a forwarder is what the next read
 * of that accessor returns. Every forwarder is marked NoInlining, so the JIT keeps each one as a
 * separate call. A target of the wrong type makes the cast throw InvalidCastException, and a null
 * target throws NullReferenceException at the member access.
 */
using System.Management;
using System.Runtime.CompilerServices;
using System.Windows;
using Telvozo.Stubs;
using MyFamilyTree.Licensing;

namespace Telvozo.Watchers
{
    internal partial class RoleBridge
    {
        /// <summary>
        /// Unlike the neighbouring forwarders, this one does not assign a property: it hands the
        /// string to CodeIssuer.ReflectMock. A null value passes the string cast unchanged, so what
        /// happens on null is up to that method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GetSupportedManager(object target, object value) { ((CodeIssuer)target).ReflectMock((string)value); } 
        /// <summary>
        /// The value must be a string or null; any other object makes the cast throw
        /// InvalidCastException before Degree is touched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SearchSupportedManager(object target, object value) { ((CodeIssuer)target).Degree = (string)value; }
        /// <summary>
        /// The three ErrorIssuer forwarders set StartDate, EndDate and Title independently, and
        /// each changes only its own member, so filling all three takes three calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetupSupportedManager(object target, object value) { ((ErrorIssuer)target).StartDate = (ThreadStubMap)value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ComputeSupportedManager(object target, object value) { ((ErrorIssuer)target).EndDate = (ThreadStubMap)value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PushSupportedManager(object target, object value) { ((ErrorIssuer)target).Title = (string)value; }
        /// <summary>
        /// The ProcessIssuer forwarders set StartDate, EndDate, Rank and Status one per call.
        /// Passing a CollectionIssuer here throws even though it has similarly named members,
        /// because the cast is to the exact type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunSupportedManager(object target, object value) { ((ProcessIssuer)target).StartDate = (ThreadStubMap)value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillSupportedManager(object target, object value) { ((ProcessIssuer)target).EndDate = (ThreadStubMap)value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrintSupportedManager(object target, object value) { ((ProcessIssuer)target).Rank = (string)value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SelectSupportedManager(object target, object value) { ((ProcessIssuer)target).Status = (string)value; }
        /// <summary>
        /// The CollectionIssuer forwarders mirror the ProcessIssuer group, with Diagnosis in place
        /// of Rank. The target must be a CollectionIssuer for the cast to succeed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogoutSupportedManager(object target, object value) { ((CollectionIssuer)target).StartDate = (ThreadStubMap)value; } 
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSupportedManager(object target, object value) { ((CollectionIssuer)target).EndDate = (ThreadStubMap)value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartSupportedManager(object target, object value) { ((CollectionIssuer)target).Diagnosis = (string)value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResolveSupportedManager(object target, object value) { ((CollectionIssuer)target).Status = (string)value; }
        /// <summary>
        /// The ProcessSystemListener forwarders take the int value directly instead of object, so
        /// only the target is cast and the value needs no unboxing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NewSupportedManager(object target, int idxi) { ((ProcessSystemListener)target).Id = idxi; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReadSupportedManager(object target, int end_info) { ((ProcessSystemListener)target).Link = end_info; }
        /// <summary>
        /// This routes through UpdateAdvisor rather than a property, so any checks or side effects
        /// are decided by that method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MapSupportedManager(object target, int instance_Y) { ((ProcessSystemListener)target).UpdateAdvisor(instance_Y); }
        /// <summary>
        /// ProcessSystemListener.Place receives a string, while GetterAuthentication.Place further
        /// down is an int, so these two same-named members do not take the same value type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ManageSupportedManager(object target, object value) { ((ProcessSystemListener)target).Place = (string)value; }
        /// <summary>
        /// This is the only forwarder in the listener group that returns a value: it reads Id from
        /// the target without changing it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int RemoveSupportedManager(object target) { return ((ProcessSystemListener)target).Id; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VerifySupportedManager(object target, int config) { ((GetterAuthentication)target).Id = config; }  
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoginSupportedManager(object target, int previous_config) { ((GetterAuthentication)target).WriteIdentifier(previous_config); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteSupportedManager(object target, int idx_asset) { ((GetterAuthentication)target).MapIdentifier(idx_asset); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CheckSupportedManager(object target, int i_low) { ((GetterAuthentication)target).Child = i_low; } 
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RateSupportedManager(object target, int spec_Position) { ((GetterAuthentication)target).ComputeIdentifier(spec_Position); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InstantiateSupportedManager(object target, int lasthigh) { ((GetterAuthentication)target).SetupServer(lasthigh); } 
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ForgotSupportedManager(object target, int minconfig) { ((GetterAuthentication)target).Place = minconfig; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalculateSupportedManager(object target, int value_ID) { ((GetterAuthentication)target).ReflectServer(value_ID); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeSupportedManager(object target, int size_spec) { ((GetterAuthentication)target).Address = size_spec; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CountSupportedManager(object target, int v_max) { ((GetterAuthentication)target).ConnectServer(v_max); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterSupportedManager(object target, int previous_ident) { ((GetterAuthentication)target).PrintServer(previous_ident); }  
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RevertSupportedManager(object target, int position_i) { ((GetterAuthentication)target).PrepareServer(position_i); } 
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AssetSupportedUtils(object target, int rowreference) { ((GetterAuthentication)target).Military = rowreference; }  
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrepareSupportedUtils(object target, int min_spec) { ((GetterAuthentication)target).Medical = min_spec; }  
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChangeSupportedUtils(object target, int asset) { ((GetterAuthentication)target).Event = asset; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefineSupportedUtils(object target, object value) { ((GetterAuthentication)target).Gender = (string)value; } 
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteSupportedUtils(object target, object value) { ((GetterAuthentication)target).BirthDate = (ThreadStubMap)value; } 
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PatchSupportedUtils(object target, int custlength) { return StopProxy(target, custlength); }  
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StopSupportedUtils(object target, object value) { ((GetterAuthentication)target).RemoveServer((AttributeBridgeID)value); } 
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatSupportedUtils(object target, int col_Low, int min_helper) { return ResetProxy(target, col_Low, min_helper); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PostSupportedUtils(object target, object value) { ((GetterAuthentication)target).CollectServer((string)value); } 
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CompareSupportedUtils(object target, object value) { ((GetterAuthentication)target).DeathDate = (ThreadStubMap)value; } 
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSupportedUtils(object target, object value) { ((GetterAuthentication)target).IncludeServer((AttributeBridgeID)value); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CreateSupportedUtils(object target, object value) { ((GetterAuthentication)target).PushServer((string)value); }  
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InterruptSupportedUtils(object target, bool islast) { ((GetterAuthentication)target).LogoutServer(islast); } 
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PublishSupportedUtils(object target, bool comparei) { ((GetterAuthentication)target).ViewServer(comparei); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddSupportedUtils(object target, object value) { ((GetterAuthentication)target).Name = (string)value; }  
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InsertSupportedUtils(object target, object value) { ((GetterAuthentication)target).Surname = (string)value; }  
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalcSupportedUtils(object target, int previousconfig) { ((ThreadStubMap)target).Year = previousconfig; } 
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OrderSupportedUtils(object target, int meanident) { ((ThreadStubMap)target).Month = meanident; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CancelSupportedUtils(object target, int max_instance) { ((ThreadStubMap)target).Day = max_instance; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloneSupportedUtils(object target, int amount) { ((AttributeBridgeID)target).ChangeServer(amount); } 
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnableSupportedUtils(object target, int identsize) { ((AttributeBridgeID)target).ConcatServer(identsize); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RestartSupportedUtils(byte config_Ptr, int max_caller) { return GlobalStub.CancelStruct(config_Ptr, max_caller); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AwakeSupportedUtils() { ContextPublisherStub.VerifyFailureUtils(); }
        private partial class GetterAuthentication
        {
            /// <summary>
            /// These are the backing fields, one per accessor below, and each accessor pair touches
            /// exactly one field. Until set, ints read as 0, strings as null and bools as false.
            /// </summary>
            int m_FactoryAuthentication;
            int _AlgoAuthentication;
            int dispatcherAuthentication; 
            int iteratorAuthentication;
            int m_ExpressionAuthentication;
            int _ProccesorAuthentication;
            int _RecordAuthentication;
            int _TemplateAuthentication;
            int observerAuthentication;
            int m_DefinitionAuthentication;
            int decoratorAuthentication;
            int _ProducerAuthentication;
            int _PolicyAuthentication;
            int m_RegistryAuthentication;
            int m_EventAuthentication;
            string _ClientAuthentication;
            ThreadStubMap creatorAuthentication;
            AttributeBridgeID poolAuthentication;
            string _ValueAuthentication;
            ThreadStubMap dicAuthentication;
            AttributeBridgeID m_ListenerAuthentication;
            string _CustomerAuthentication;
            string m_InterceptorAuthentication;
            string _RulesAuthentication;
            bool setterAuthentication;
            bool _ComparatorAuthentication;
            /// <summary>
            /// NoInlining sits on the get and set separately because the attribute applies to each
            /// accessor method individually, not to the property as a whole.
            /// </summary>
            public int Id
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return m_FactoryAuthentication; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { m_FactoryAuthentication = value; }
            }
            /// <summary>
            /// This getter/setter method pair behaves like a property split in two:
            /// InvokeIdentifier returns exactly what the last WriteIdentifier stored, with no
            /// validation.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)] public int InvokeIdentifier() { return _AlgoAuthentication; }
            [MethodImpl(MethodImplOptions.NoInlining)] public void WriteIdentifier(int previous_config) { _AlgoAuthentication = previous_config; }
            [MethodImpl(MethodImplOptions.NoInlining)] public int RateIdentifier() { return dispatcherAuthentication; } 
            [MethodImpl(MethodImplOptions.NoInlining)] public void MapIdentifier(int idx_asset) { dispatcherAuthentication = idx_asset; }
            public int Child
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return iteratorAuthentication; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { iteratorAuthentication = value; }
            }
            [MethodImpl(MethodImplOptions.NoInlining)] public int CountIdentifier() { return m_ExpressionAuthentication; }  
            [MethodImpl(MethodImplOptions.NoInlining)] public void ComputeIdentifier(int spec_Position) { m_ExpressionAuthentication = spec_Position; }
            [MethodImpl(MethodImplOptions.NoInlining)] public int OrderServer() { return _ProccesorAuthentication; } 
            [MethodImpl(MethodImplOptions.NoInlining)] public void SetupServer(int lasthigh) { _ProccesorAuthentication = lasthigh; }
            /// <summary>
            /// Place is an int here, backed by _RecordAuthentication and set through
            /// ForgotSupportedManager.
            /// </summary>
            public int Place
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return _RecordAuthentication; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { _RecordAuthentication = value; }
            }
            [MethodImpl(MethodImplOptions.NoInlining)] public int RunServer() { return _TemplateAuthentication; } 
            [MethodImpl(MethodImplOptions.NoInlining)] public void ReflectServer(int value_ID) { _TemplateAuthentication = value_ID; } 
            public int Address
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return observerAuthentication; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { observerAuthentication = value; }
            }
            [MethodImpl(MethodImplOptions.NoInlining)] public int ResolveServer() { return m_DefinitionAuthentication; } 
            [MethodImpl(MethodImplOptions.NoInlining)] public void ConnectServer(int v_max) { m_DefinitionAuthentication = v_max; }  
            [MethodImpl(MethodImplOptions.NoInlining)] public int AddServer() { return decoratorAuthentication; } 
            [MethodImpl(MethodImplOptions.NoInlining)] public void PrintServer(int previous_ident) { decoratorAuthentication = previous_ident; } 
            [MethodImpl(MethodImplOptions.NoInlining)] public int MoveServer() { return _ProducerAuthentication; } 
            [MethodImpl(MethodImplOptions.NoInlining)] public void PrepareServer(int position_i) { _ProducerAuthentication = position_i; } 
            /// <summary>
            /// Military, Medical and Event each wrap their own int field, with no shared state
            /// between them.
            /// </summary>
            public int Military
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return _PolicyAuthentication; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { _PolicyAuthentication = value; }
            }
            public int Medical
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return m_RegistryAuthentication; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { m_RegistryAuthentication = value; }
            }
            public int Event
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return m_EventAuthentication; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { m_EventAuthentication = value; }
            }
            public string Gender
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return _ClientAuthentication; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { _ClientAuthentication = value; }
            }
            /// <summary>
            /// BirthDate returns whatever was last assigned, or the field's default if it was never
            /// set.
            /// </summary>
            public ThreadStubMap BirthDate
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return creatorAuthentication; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { creatorAuthentication = value; }
            }
            /// <summary>
            /// FillServer and RemoveServer form a read/write pair over poolAuthentication, with no
            /// null check on the stored value.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)] public AttributeBridgeID FillServer() { return poolAuthentication; }
            [MethodImpl(MethodImplOptions.NoInlining)] public void RemoveServer(AttributeBridgeID first) { poolAuthentication = first; }
            [MethodImpl(MethodImplOptions.NoInlining)] public string CalculateServer() { return _ValueAuthentication; }  
            [MethodImpl(MethodImplOptions.NoInlining)] public void CollectServer(string last) { _ValueAuthentication = last; }
            public ThreadStubMap DeathDate
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return dicAuthentication; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { dicAuthentication = value; }
            }
            [MethodImpl(MethodImplOptions.NoInlining)] public AttributeBridgeID CheckServer() { return m_ListenerAuthentication; } 
            [MethodImpl(MethodImplOptions.NoInlining)] public void IncludeServer(AttributeBridgeID setup) { m_ListenerAuthentication = setup; }
            [MethodImpl(MethodImplOptions.NoInlining)] public string CallServer() { return _CustomerAuthentication; }
            [MethodImpl(MethodImplOptions.NoInlining)] public void PushServer(string init) { _CustomerAuthentication = init; }  
            /// <summary>
            /// Name and Surname are plain string properties that accept null and apply no trimming
            /// or validation.
            /// </summary>
            public string Name
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return m_InterceptorAuthentication; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { m_InterceptorAuthentication = value; }
            }
            public string Surname
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return _RulesAuthentication; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { _RulesAuthentication = value; }
            }
        }
    } 
}
