/*
 * Carries one category string as event data, exposed through a getter and setter pair rather than
 * a property. The constructor runs the shared static check and then an empty hook with the new
 * instance. The category stays null until SetCategory is called.
 */
using System;

namespace Telvozo.Listeners
{
    partial class ReportSettingsChangeEventArgs : EventArgs
    {
        /// <summary>
        /// This holds the category; it defaults to null, and any string, including null, is stored
        /// as given.
        /// </summary>
        private string m_IssuerPublisher;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetCategory() { return m_IssuerPublisher; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetCategory(string i) { m_IssuerPublisher = i; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ReportSettingsChangeEventArgs()
        {
            // The same check run by the PdfPageReader and DisposableLease constructors happens
            // before the hook sees this instance.
            SelectSupportedPolicy();
            LogoutSupportedPolicy(this);
        }

        /// <summary>
        /// This hook receives each new instance and does nothing with it.
        /// </summary>
        internal static void LogoutSupportedPolicy(object instance)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal bool FillSupportedPolicy() { return true; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal bool PrintSupportedPolicy() { return false; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal void SelectSupportedPolicy() { Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils(); }
    }
}
