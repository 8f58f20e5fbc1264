/*
 * Reaches PDF page counting and page rendering through an assembly loaded at runtime from the
 * application directory, on Windows 10 only. InitStatic builds the assembly path and requires a
 * certificate match and an existing file. It then loads the assembly, resolves a type and caches
 * two of its methods in static fields. GetBitmaps and GetPageCount first call MethodsLoaded, which
 * reruns InitStatic while either method is missing and reports failure if one is still missing.
 * They then invoke the cached method reflectively with no target object. The one-line helpers
 * below each wrap a single library call or a constant.
 */
using System;
using Telvozo.Listeners;
using System.Collections.Generic;
using System.Windows.Controls;
using System.IO;
using System.Reflection;
using Telvozo.Dispatcher;
using Telvozo.Maps;
using MyFamilyTree.Identifiers;

namespace MyFamilyTree.Serialization
{
    partial class PdfPageReader
    {
        /// <summary>
        /// This caches the rendering method, which takes a string and two ints and is read back as
        /// a list of images; it stays null until InitStatic succeeds.
        /// </summary>
        static private object _ProccesorPublisher;
        /// <summary>
        /// This caches the page-count method, which takes one string; it stays null until
        /// InitStatic succeeds.
        /// </summary>
        static private object _RecordPublisher;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private void InitStatic()
        {
            String dll_DecoderPublisher;
            String dll_LoaderPublisher;
            Type tpmsQueryHelper;

            if (!VerifySupportedPolicy())
                return;

            dll_DecoderPublisher = (string)LoginSupportedPolicy();
            if (dll_DecoderPublisher == null)
                return;

            // The file name comes from a string resource looked up by numeric key and is joined to
            // the application directory.
            dll_LoaderPublisher = (string)CheckSupportedPolicy(dll_DecoderPublisher, WriteSupportedPolicy(0x5942));

            // The certificate check runs before the existence check, and the assembly is loaded
            // only after both pass.
            if (!RateSupportedPolicy(dll_LoaderPublisher))
                return;
            if (!InstantiateSupportedPolicy(dll_LoaderPublisher))
                return;

            var outerDLL = ForgotSupportedPolicy(dll_LoaderPublisher);
            tpmsQueryHelper = CalculateSupportedPolicy(outerDLL, WriteSupportedPolicy(0x5960));
            // GetMethod with an explicit parameter list picks only the (string, int, int) overload
            // and yields null if there is none, which MethodsLoaded then treats as not loaded.
            _ProccesorPublisher = tpmsQueryHelper.GetMethod((string)WriteSupportedPolicy(0x598A), new Type[] { typeof(string), typeof(int), typeof(int) });
            _RecordPublisher = tpmsQueryHelper.GetMethod((string)WriteSupportedPolicy(0x599A), new Type[] { typeof(string) });
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal List<Image> GetBitmaps(object value, int cont_count, int flags_dic)
        {
            if (!ListenerBridgeID.RunningOnWin10)
                return null;
            if (!MethodsLoaded())
                return null;

            var pars = new object[] { value, cont_count, flags_dic};
            // The null target fits a static method; an exception thrown inside the loaded code
            // reaches the caller wrapped in a TargetInvocationException.
            var v = (List<Image>)((MethodBase)_ProccesorPublisher).Invoke(null, pars);
            return v;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal int GetPageCount(object ident)
        {
            if (VerifySupportedPolicy())
            {
                if (RegisterSupportedPolicy())
                {
                    var args = new object[] { ident };
                    // The unboxing cast succeeds only if the invoked method returns exactly an
                    // int.
                    return (int)RevertSupportedPolicy(_RecordPublisher, null, args);
                }
            }

            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private bool MethodsLoaded()
        {
            // Comparing against null this way is true exactly when the cached field is null.
            if (AssetSupportedGetter(_ProccesorPublisher, null) || AssetSupportedGetter(_RecordPublisher, null))
                PrepareSupportedGetter();

            if (AssetSupportedGetter(_ProccesorPublisher, null))
                return false;

            if (AssetSupportedGetter(_RecordPublisher, null))
                return false;

            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PdfPageReader()
        {
            ChangeSupportedGetter();
            DefineSupportedGetter(this);
        }

        /// <summary>
        /// This hook receives each new instance and does nothing with it.
        /// </summary>
        internal static void DefineSupportedGetter(object instance)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal bool VerifySupportedPolicy() { return ListenerBridgeID.RunningOnWin10; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal object LoginSupportedPolicy() { return Telvozo.MyFamilyTree.FoldersManager.ApplicationDirectory; }

        /// <summary>
        /// This returns a string resource for an integer key; InitStatic uses it for the file, type
        /// and method names.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal object WriteSupportedPolicy(int info_Y) { return Workers.CustomerCustomer.DeleteGenericInitializer(info_Y); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal object CheckSupportedPolicy(object a, object b) { return Path.Combine((string)a, (string)b); }

        /// <summary>
        /// The certificate match is decided by the called validator; a false result stops loading
        /// before the file is even checked for existence.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal bool RateSupportedPolicy(object a) { return Telvozo.MyFamilyTree.CertificateValidator.CertificateMatches((string)a); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal bool InstantiateSupportedPolicy(object a) { return File.Exists((string)a); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal object ForgotSupportedPolicy(object a) { return Assembly.LoadFrom((string)a); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal Type CalculateSupportedPolicy(object a, object b) { return ((Assembly)a).GetType((string)b); }

        /// <summary>
        /// This helper and CountSupportedPolicy turn an int token into a Type through a runtime
        /// type handle; neither is used by the other methods in this file.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal RuntimeTypeHandle InvokeSupportedPolicy(int token) { return DispatcherStubMap.LoginFailureUtils(token); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal Type CountSupportedPolicy(RuntimeTypeHandle a) { return Type.GetTypeFromHandle(a); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal bool ManageSupportedPolicy() { return true; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal bool RemoveSupportedPolicy() { return false; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal bool RegisterSupportedPolicy() { return MethodsLoaded(); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal object RevertSupportedPolicy(object a, object b, object c) { return ((MethodBase)a).Invoke(b, (object[])c); }

        /// <summary>
        /// Both arguments are cast to MethodInfo before comparing, so passing any other non-null
        /// type throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal bool AssetSupportedGetter(object a, object b) { return (MethodInfo)a == (MethodInfo)b; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal void PrepareSupportedGetter() { InitStatic(); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal void ChangeSupportedGetter() { Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils(); }
    }
}
