/*
 * Finds, by reflection, a static method in an assembly and type whose names come from keyed string
 * lookups, and calls it with two caller-supplied strings. CalculateTokenizer does the lookup and
 * caches the method and a parsed enum argument in static fields. ReadTokenizer and
 * CollectTokenizer start that lookup on first use through CountSupportedService. ReadTokenizer
 * reports whether a method was found, and CollectTokenizer invokes it with the enum value, false
 * and UTF-8 encoding. Exceptions during lookup are caught and reset the cache.
 */
using System;
using System.Text;
using System.Reflection;

namespace Telvozo.Maps
{
    partial class ResolverStub
    {
        #region members
        /// <summary>
        /// Enum value parsed for the third parameter of the found method. It is passed on every
        /// invocation.
        /// </summary>
        static object m_EnumArgument;
        /// <summary>
        /// Cached MethodInfo of the found method. It stays null until a lookup finds one.
        /// </summary>
        static object _TargetMethod;
        /// <summary>
        /// Becomes true once a lookup finishes without throwing, even if no method was found. After
        /// that, later calls do not repeat the lookup.
        /// </summary>
        static bool  m_Initialized = false;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ResolverStub()
        {
            PrepareSupportedInterpreter();
            ChangeSupportedInterpreter(this);
        }

        internal static void ChangeSupportedInterpreter(object instance)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void CalculateTokenizer()
        {
            // When this check is false, the method returns before touching any field.
            // m_Initialized stays false, so each later ReadTokenizer or CollectTokenizer call
            // tries again.
            if (!VerifySupportedService())
                return;
            try
            {
                // Each following step runs only when the previous one produced a value, so a null
                // result at any step skips the rest.
                object assembly = WriteSupportedService(LoginSupportedService(39178));

                Type utilityType = null;
                if (assembly != null)
                    utilityType = CheckSupportedService(assembly, LoginSupportedService(39392));
                MethodInfo method = null;
                if (utilityType != null)
                    method = utilityType.GetMethods()[5];
                ParameterInfo parameter = null;
                if (method != null)
                    parameter = (ParameterInfo)((object[])RateSupportedService(method))[2];

                if (parameter != null)
                {
                    // Parses the keyed string as a member name of that parameter's enum type.
                    // Enum.Parse throws when the name is not defined, and the catch then resets
                    // the state.
                    m_EnumArgument = ForgotSupportedService(InstantiateSupportedService(parameter), LoginSupportedService(39454));

                    // Looks the target method up by name with the exact signature (string, string,
                    // that enum type, bool, Encoding), which matches the argument array built in
                    // CollectTokenizer. GetMethod returns null when nothing matches.
                    _TargetMethod = utilityType.GetMethod((string)LoginSupportedService(39472), new Type[] { typeof(string), typeof(string), InstantiateSupportedService(parameter), typeof(bool), typeof(Encoding) });
                }

                // This line is also reached when parameter was null. In that case the cached
                // fields keep their earlier values.
                m_Initialized = true;
            }
            catch
            {
                // Any exception during lookup clears both cached values and leaves m_Initialized
                // false, so a later call repeats the lookup.
                m_EnumArgument = null;
                _TargetMethod = null;
                m_Initialized = false;
            }
            return;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ReadTokenizer()
        {
            if (!m_Initialized)
                CountSupportedService();
            
            // True only when a method is cached; RegisterSupportedService compares it against
            // null.
            return RegisterSupportedService(_TargetMethod,null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CollectTokenizer (object asset, object connection)
        {
            // ManageSupportedService always returns true, so with the code shown this return is
            // never taken.
            if (!ManageSupportedService())
                return;
            if (!m_Initialized)
                CountSupportedService();
            if (_TargetMethod != null)
                AssetSupportedInterpreter(_TargetMethod, null, new object[] { asset, connection, m_EnumArgument,false, RevertSupportedService() });
        }
        #endregion

        #region helpers
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool VerifySupportedService()
        {
            return global::MyFamilyTree.Identifiers.ListenerBridgeID.RunningOnVista;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LoginSupportedService(int key)
        {
            return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(key);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object WriteSupportedService(object assemblyName)
        {
            return Assembly.Load((string)assemblyName);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Type CheckSupportedService(object assembly, object typeName)
        {
            return ((Assembly)assembly).GetType((string)typeName);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RateSupportedService(object method)
        {
            return ((MethodBase)method).GetParameters();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Type InstantiateSupportedService(object parameter)
        {
            return ((ParameterInfo)parameter).ParameterType;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ForgotSupportedService(Type enumType, object value)
        {
            return Enum.Parse(enumType, (string)value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle CalculateSupportedService(int token)
        {
            // Turns an integer token into a RuntimeTypeHandle through DispatcherStubMap.
            // InvokeSupportedService turns such a handle into a Type.
            return DispatcherStubMap.LoginFailureUtils(token);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Type InvokeSupportedService(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ManageSupportedService()
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CountSupportedService()
        {
            CalculateTokenizer();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool RegisterSupportedService(object first, object second)
        {
            // Uses the MethodInfo inequality operator, so with null as second this is true exactly
            // when first holds a method.
            return (MethodInfo)first != (MethodInfo)second;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RevertSupportedService()
        {
            // The encoding passed as the last argument of every invocation from CollectTokenizer.
            return Encoding.UTF8;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AssetSupportedInterpreter(object method, object target, object arguments)
        {
            // Plain reflection call. An exception thrown inside the invoked method arrives wrapped
            // in TargetInvocationException.
            return ((MethodBase)method).Invoke(target, (object[])arguments);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PrepareSupportedInterpreter()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
        #endregion
    }
}
