/*
 * Defines nested record types inside RoleBridge, plus two helper classes with fixed behaviour.
 * ErrorIssuer, ProcessIssuer and CollectionIssuer each hold a start and end ThreadStubMap and one
 * or two text fields. Each of their constructors runs VerifyFailureUtils on ContextPublisherStub
 * before returning. PrinterOrderDispatcher keeps one shared instance and a delegate slot, and
 * builds a Writer<int, int> from two values taken from a GetterAuthentication.
 * ContainerInvocationClass holds a person id and checks whether an AgeAtEvent belongs to that
 * person, so it can act as a filter predicate.
 */
namespace Telvozo.Watchers
{
    using Telvozo.MyFamilyTree;
    using Telvozo.Listeners;
    using System;
    
    internal partial class RoleBridge {
        
        private partial class ErrorIssuer : DicPublisherStub {
            
            /// <summary>
            /// The setters store whatever is passed, including null, and nothing here makes EndDate
            /// follow StartDate.
            /// </summary>
            public ThreadStubMap StartDate {
                get {
                    return this._PrototypeIssuer;
                }
                set {
                    this._PrototypeIssuer = value;
                }
            }
            
            public ThreadStubMap EndDate {
                get {
                    return this._PredicateIssuer;
                }
                set {
                    this._PredicateIssuer = value;
                }
            }
            
            /// <summary>
            /// Title is read from and written to invocationIssuer without any change.
            /// </summary>
            public string Title {
                get {
                    return this.invocationIssuer;
                }
                set {
                    this.invocationIssuer = value;
                }
            }
            
            /// <summary>
            /// Calling CloneFailureProxy makes every new ErrorIssuer run VerifyFailureUtils before
            /// the caller gets it.
            /// </summary>
            public ErrorIssuer() {
                CloneFailureProxy();
            }
            
            /// <summary>
            /// This returns a constant and reads no state, so calling it has no side effects.
            /// </summary>
            internal static bool OrderFailureProxy() {
                return true;
            }
            
            internal static bool CancelFailureProxy() {
                return false;
            }
            
            internal static void CloneFailureProxy() {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
        }
        
        /// <summary>
        /// This is a dated record with a Rank and a Status, shaped like ErrorIssuer but keeping its
        /// own four backing fields.
        /// </summary>
        private class ProcessIssuer : DicPublisherStub {
            
            private ThreadStubMap _AccountIssuer;
            
            private ThreadStubMap writerIssuer;
            
            private string structIssuer;
            
            private string m_TokenizerIssuer;
            
            public ThreadStubMap StartDate {
                get {
                    return this._AccountIssuer;
                }
                set {
                    this._AccountIssuer = value;
                }
            }
            
            public ThreadStubMap EndDate {
                get {
                    return this.writerIssuer;
                }
                set {
                    this.writerIssuer = value;
                }
            }
            
            public string Rank {
                get {
                    return this.structIssuer;
                }
                set {
                    this.structIssuer = value;
                }
            }
            
            public string Status {
                get {
                    return this.m_TokenizerIssuer;
                }
                set {
                    this.m_TokenizerIssuer = value;
                }
            }
            
            /// <summary>
            /// Like the other record constructors, this one runs VerifyFailureUtils through
            /// AwakeFailureProxy before returning.
            /// </summary>
            public ProcessIssuer() {
                AwakeFailureProxy();
            }
            
            internal static bool EnableFailureProxy() {
                return true;
            }
            
            internal static bool RestartFailureProxy() {
                return false;
            }
            
            internal static void AwakeFailureProxy() {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
        }
        
        /// <summary>
        /// This is a dated record with a Diagnosis and a Status. Its layout is the same as
        /// ProcessIssuer, with Diagnosis in place of Rank.
        /// </summary>
        private class CollectionIssuer : DicPublisherStub {
            
            private ThreadStubMap _BroadcasterIssuer;
            
            private ThreadStubMap threadIssuer;
            
            private string connectionIssuer;
            
            private string proxyIssuer;
            
            public ThreadStubMap StartDate {
                get {
                    return this._BroadcasterIssuer;
                }
                set {
                    this._BroadcasterIssuer = value;
                }
            }
            
            public ThreadStubMap EndDate {
                get {
                    return this.threadIssuer;
                }
                set {
                    this.threadIssuer = value;
                }
            }
            
            public string Diagnosis {
                get {
                    return this.connectionIssuer;
                }
                set {
                    this.connectionIssuer = value;
                }
            }
            
            public string Status {
                get {
                    return this.proxyIssuer;
                }
                set {
                    this.proxyIssuer = value;
                }
            }
            
            public CollectionIssuer() {
                DestroyFailureProxy();
            }
            
            internal static bool MoveFailureProxy() {
                return true;
            }
            
            internal static bool ListFailureProxy() {
                return false;
            }
            
            internal static void DestroyFailureProxy() {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
        }
        
        [Serializable()]
        private sealed partial class PrinterOrderDispatcher {
            
            /// <summary>
            /// This is set once, in the static constructor, and all users of the type share the
            /// same instance.
            /// </summary>
            public static readonly RoleBridge.PrinterOrderDispatcher m_AdapterIssuer;
            
            /// <summary>
            /// As a static field it starts out null until it is assigned. Its signature matches
            /// CalculateMock, so a delegate bound to m_AdapterIssuer.CalculateMock fits it.
            /// </summary>
            public static System.Func<Telvozo.Watchers.RoleBridge.GetterAuthentication, Telvozo.Listeners.Writer<int, int>> m_FilterIssuer;
            
            /// <summary>
            /// CustomizeFailureProxy runs before the shared instance is built. The instance
            /// constructor calls it again, so VerifyFailureUtils runs twice the first time the type
            /// is used.
            /// </summary>
            static PrinterOrderDispatcher() {
                Telvozo.Watchers.RoleBridge.PrinterOrderDispatcher.CustomizeFailureProxy();
                Telvozo.Watchers.RoleBridge.PrinterOrderDispatcher.m_AdapterIssuer = new Telvozo.Watchers.RoleBridge.PrinterOrderDispatcher();
            }
            
            public PrinterOrderDispatcher() {
                Telvozo.Watchers.RoleBridge.PrinterOrderDispatcher.CustomizeFailureProxy();
                RoleBridge.PrinterOrderDispatcher.ViewFailureProxy(this);
            }

            /// <summary>
            /// This takes the new instance and does nothing with it.
            /// </summary>
            internal static void ViewFailureProxy(object instance)
            {
            }
            
            /// <summary>
            /// The Writer's first constructor argument comes from InvokeIdentifier() and the second
            /// from RateIdentifier(), in that order. A null info throws NullReferenceException.
            /// </summary>
            internal Telvozo.Listeners.Writer<int, int> CalculateMock(Telvozo.Watchers.RoleBridge.GetterAuthentication info) {
                Telvozo.Listeners.Writer<int, int> result = new Telvozo.Listeners.Writer<int, int>(info.InvokeIdentifier(), info.RateIdentifier());
                return result;
            }
            
            internal static void CustomizeFailureProxy() {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
            
            internal static bool PopFailureProxy() {
                return true;
            }
            
            internal static bool ExcludeFailureProxy() {
                return false;
            }
        }
        
        private sealed partial class ContainerInvocationClass {
            
            /// <summary>
            /// This is the person id that CollectMock compares against. It is public, so it is set
            /// directly after construction.
            /// </summary>
            public string _ItemIssuer;
            
            /// <summary>
            /// This slot matches CollectMock's signature, so it can hold that method as a predicate
            /// over AgeAtEvent records.
            /// </summary>
            public System.Func<AgeAtEvent, bool> m_ParameterIssuer;
            
            public ContainerInvocationClass() {
                RoleBridge.ContainerInvocationClass.UpdateFailureProxy();
                RoleBridge.ContainerInvocationClass.ValidateFailureProxy(this);
            }

            internal static void ValidateFailureProxy(object instance)
            {
            }
            
            /// <summary>
            /// PersonId is cast to string and compared by value using ordinal string equality. For
            /// example, a PersonId of "A7" against an _ItemIssuer of "A7" gives true, while "a7"
            /// gives false. A null PersonId matches only when _ItemIssuer is also null.
            /// </summary>
            internal bool CollectMock(AgeAtEvent info) {
                bool result = ((string)(info.PersonId)) == this._ItemIssuer;
                return result;
            }
            
            internal static void UpdateFailureProxy() {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
            
            internal static bool InitFailureProxy() {
                return true;
            }
            
            internal static bool FindFailureProxy() {
                return false;
            }
            
            /// <summary>
            /// The argument must be an AgeAtEvent, or the cast throws InvalidCastException. The
            /// PersonId is returned typed as object.
            /// </summary>
            internal static object ReflectFailureProxy(object a) {
                return ((AgeAtEvent)(a)).PersonId;
            }
            
            /// <summary>
            /// Both arguments are cast to string, so any non-string value throws, while nulls are
            /// allowed. Two nulls compare equal, so two ids taken with ReflectFailureProxy from
            /// different records can be compared this way.
            /// </summary>
            internal static bool ResetFailureProxy(object a, object b) {
                return ((string)(a)) == ((string)(b));
            }
        }
    }
}
