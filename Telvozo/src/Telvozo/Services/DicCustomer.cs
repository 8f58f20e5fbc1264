/*
 * Binds static delegate fields at run time from metadata tokens in this assembly's manifest
 * module. The static constructor caches that module. ManageFailureUtils then resolves a type by
 * token and fills each of its public fields with a delegate to a method whose token is derived
 * from that field's own token. Both constructors first call
 * ContextPublisherStub.VerifyFailureUtils.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using Telvozo.Maps;
using Telvozo.Stubs;

namespace Telvozo.Services
{
    internal partial class DicCustomer
    {
        /// <summary>
        /// Manifest module of this assembly, set once by the static constructor; the runtime runs
        /// that constructor before ManageFailureUtils can read the field.
        /// </summary>
        internal static object m_ListenerCustomer;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ManageFailureUtils(int typemdt)
        {
            // typemdt is an offset added to 0x2000000 to form the type token, so 0x15 resolves
            // token 0x2000015.
            Type customers = RemoveFailureEvent(m_ListenerCustomer, 0x2000000 + typemdt);
            FieldInfo[] processes = customers.GetFields();
            for (int i = 0; i < processes.Length; i++)
            {
                FieldInfo candidates = processes[i];
                // Each field's own metadata token plus 0x6000000 is resolved as a method. The cast
                // throws if the token names a constructor, because that resolves to a
                // ConstructorInfo.
                MethodInfo templates = (MethodInfo)LoginFailureEvent(m_ListenerCustomer, VerifyFailureEvent(candidates) + 0x6000000);
                // The resolved type also serves as the delegate type. Each method must be bindable
                // to it, and each field must be static because the target is null; otherwise
                // CreateDelegate or SetValue throws.
                CheckFailureEvent(candidates, null, WriteFailureEvent(customers, templates));
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DicCustomer()
        {
            RateFailureEvent();
            InstantiateFailureEvent(this);
        }

        internal static void InstantiateFailureEvent(object instance)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static DicCustomer()
        {
            RateFailureEvent();
            m_ListenerCustomer = InvokeFailureEvent(typeof(DicCustomer).Assembly);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type RemoveFailureEvent(object a, int b) => ((Module)a).ResolveType(b);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int VerifyFailureEvent(object a) => ((MemberInfo)a).MetadataToken;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoginFailureEvent(object a, int b) => ((Module)a).ResolveMethod(b);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object WriteFailureEvent(Type a, object b) => Delegate.CreateDelegate(a, (MethodInfo)b);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CheckFailureEvent(object a, object b, object c) => ((FieldInfo)a).SetValue(b, c);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MapFailureEvent() => true;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ManageFailureEvent() => false;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RateFailureEvent() => ContextPublisherStub.VerifyFailureUtils();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle ForgotFailureEvent(int token) => DispatcherStubMap.LoginFailureUtils(token);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type CalculateFailureEvent(RuntimeTypeHandle a) => Type.GetTypeFromHandle(a);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvokeFailureEvent(object a) => ((Assembly)a).ManifestModule;

        internal delegate void ObjectHandler(object o);
    }
}
