/*
 * Prepares the bridge's static state from an asset object. It builds three directory paths from
 * two addresses read off the asset, and each path must pass a check before setup goes on. It then
 * stores the caller's object and an encoding, and runs one setup step per directory. The finally
 * block passes each static dictionary to its own routine and clears the stored object, on every
 * exit path.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace Telvozo.Watchers
{
    internal partial class RoleBridge
    {
        /// <summary>
        /// Runs its two calls in this fixed order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InterruptProxy()
        {
            CompareSupportedProducer();
            CallSupportedProducer();
        }
        /// <summary>
        /// Returns false when the asset gives no string address, when any directory fails its
        /// check, or when an exception is thrown, and returns true otherwise.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool InstantiateProxy(object asset, object reg, Encoding util = null)
        {
            try
            {
                // The as-cast turns a non-string result into null, so that case is also treated as
                // failure.
                string expertAddress = MapSupportedInstance(asset) as string;
                if (expertAddress == null)
                {
                    return false;
                }

                string tempsAddress = ManageSupportedInstance(asset) as string;
                // The three entries differ only in the integer passed to RemoveSupportedInstance;
                // each joins the asset's second address with that value, then joins the first
                // address with the result.
                string[] directories = new string[]
                {
                    LoginSupportedInstance(expertAddress, VerifySupportedInstance(tempsAddress, RemoveSupportedInstance(52914))) as string,
                    LoginSupportedInstance(expertAddress, VerifySupportedInstance(tempsAddress, RemoveSupportedInstance(52926))) as string,
                    LoginSupportedInstance(expertAddress, VerifySupportedInstance(tempsAddress, RemoveSupportedInstance(52938))) as string,
                };
                // Checking stops at the first failing path, so later paths are not checked.
                foreach (string directory in directories)
                {
                    if (!WriteSupportedInstance(directory))
                    {
                        return false;
                    }
                }

                m_ParamSchema = reg;
                // A null util falls back to the encoding built by CheckSupportedInstance.
                _BridgeSchema = util ?? CheckSupportedInstance(437);
                // The paths are handed on in reverse index order: 2, then 1, then 0.
                RateSupportedInstance(directories[2]);
                InstantiateSupportedInstance(directories[1]);
                ForgotSupportedInstance(directories[0]);
                CalculateSupportedInstance();
            }
            catch (Exception err)
            {
                Telvozo.MyFamilyTree.Logger.Log(err, true);
                return false;
            }
            finally
            {
                // This runs after early false returns as well, so these calls happen even when
                // setup did not finish.
                InvokeSupportedInstance(testsBridge);
                CountSupportedInstance(_ExceptionBridge);
                RegisterSupportedInstance(_TaskBridge);
                RevertSupportedInstance(m_RepositoryBridge);
                AssetSupportedProducer(m_ObjectBridge);
                RegisterSupportedInstance(_TaskBridge);
                PrepareSupportedProducer(procBridge);
                ChangeSupportedProducer(fieldSchema);
                DefineSupportedProducer(m_SystemSchema);
                DeleteSupportedProducer(initializerSchema);
                PatchSupportedProducer(publisherSchema);
                StopSupportedProducer(_CodeSchema);
                ConcatSupportedProducer(annotationSchema);
                PostSupportedProducer(m_StubSchema);
                // Clears the reference so the caller's object is held only while the method runs.
                m_ParamSchema = null;
            }
			
            return true;
        }
        /// <summary>
        /// These dictionaries are keyed by nullable int.
        /// </summary>
        private static Dictionary<int?, GetterAuthentication> testsBridge;
        private static Dictionary<int?, TestsStubService> _ExceptionBridge;
        private static Dictionary<int?, MerchantAuthentication> _TaskBridge;
        private static Dictionary<int?, RequestPredicateLicense> m_RepositoryBridge;
        private static Dictionary<int?, MappingAuthentication> m_ObjectBridge;
        private static Dictionary<int?, InvocationPredicateProperty> procBridge;
        private static Dictionary<int?, ProcessSystemListener> fieldSchema;
        private static Dictionary<int?, RepositoryAuthentication> m_SystemSchema;
        private static Dictionary<int?, CodeIssuer> initializerSchema;
        private static Dictionary<int?, ErrorIssuer> publisherSchema;
        private static Dictionary<int?, ProcessIssuer> _CodeSchema;
        private static Dictionary<int?, CollectionIssuer> annotationSchema;
        private static Dictionary<int, string> m_StubSchema;
        private static object m_ParamSchema;
        private static object _BridgeSchema;
    }
}
