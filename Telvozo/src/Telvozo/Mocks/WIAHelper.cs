/*
 * Uses Windows Image Acquisition COM objects to check for imaging support, scan an image into a
 * file, and send files to the photo printing wizard, with a shell print-verb fallback for
 * printing. Each WIA entry point first calls IsTwainOrWiaAvailable; scanning also needs
 * IsScannerAvailable to find a scanner that accepts a connection. Class ID strings, verbs and the
 * quote text are fetched by number through CustomerCustomer.DeleteGenericInitializer. The
 * WebClient subclass gives every request the default proxy with default credentials and a stored
 * timeout that starts at 3000 milliseconds.
 */
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Telvozo.Stubs;
using MessageBox;
using MyFamilyTree.Classes;
using MyFamilyTree.Workers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using WIA;

namespace Telvozo.Mocks
{
    internal static class WIAHelper
    {
        /// <summary>
        /// Returns true only when all six COM types can be created from their class ID strings and
        /// cast to the expected WIA interface. Each instance is released at once, so no object
        /// outlives the check. Any exception gives false: an unregistered class, an unparsable Guid
        /// string or a failed cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsTwainOrWiaAvailable()
        {
            try
            {
                Marshal.ReleaseComObject(
                    (CommonDialog)Activator.CreateInstance(
                        Type.GetTypeFromCLSID(
                            new Guid(
                                (string)CustomerCustomer.DeleteGenericInitializer(147056)))));
                Marshal.ReleaseComObject(
                    (DeviceManager)Activator.CreateInstance(
                        Type.GetTypeFromCLSID(new Guid((string)CustomerCustomer.DeleteGenericInitializer(147132)))));
                Marshal.ReleaseComObject(
                    (ImageFile)Activator.CreateInstance(
                        Type.GetTypeFromCLSID(new Guid((string)CustomerCustomer.DeleteGenericInitializer(147208)))));
                Marshal.ReleaseComObject(
                    (ImageProcess)Activator.CreateInstance(
                        Type.GetTypeFromCLSID(new Guid((string)CustomerCustomer.DeleteGenericInitializer(147284)))));
                Marshal.ReleaseComObject(
                    (WIA.Vector)Activator.CreateInstance(
                        Type.GetTypeFromCLSID(new Guid((string)CustomerCustomer.DeleteGenericInitializer(147360)))));
                Marshal.ReleaseComObject(
                    (Rational)Activator.CreateInstance(
                        Type.GetTypeFromCLSID(new Guid((string)CustomerCustomer.DeleteGenericInitializer(147436)))));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Walks the device list of a new DeviceManager and stops at the first device whose type is
        /// scanner. It returns true if Connect succeeds and false if Connect throws, without trying
        /// any later scanner. If no scanner is listed, the loop ends and false is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsScannerAvailable()
        {
            if (!IsTwainOrWiaAvailable())
            {
                return false;
            }

            foreach (object deviceInfos in
                ((DeviceManager)
                 Activator.CreateInstance(
                     Type.GetTypeFromCLSID(
                         new Guid((string)CustomerCustomer.DeleteGenericInitializer(147132))))).DeviceInfos)
            {
                if (((DeviceInfo)deviceInfos).Type
                    == WiaDeviceType.ScannerDeviceType)
                {
                    try
                    {
                        ((DeviceInfo)deviceInfos).Connect();
                    }
                    catch
                    {
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the path of the saved scan, or an empty string on every failure, so callers must
        /// test for empty rather than null. Only the no-scanner case tells the user, through an
        /// error message box; cancellation and exceptions return empty silently.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetScannerOutputFile()
        {
            if (!IsScannerAvailable())
            {
                WPFMessageBox.Show(
                    Resources.Dialogs_NoScannerConnected, Resources.Dialogs_Scanner, MessageBoxButton.OK,
                    MessageBoxImage.Error);

                return string.Empty;
            }

            try
            {
                // The WIA acquisition UI opens for scanner devices with quality bias. The trailing
                // flags are AlwaysSelectDevice false, UseCommonUI true and CancelError false, so
                // cancelling returns null instead of throwing.
                var imghandler = ((CommonDialog)
                                  Activator.CreateInstance(
                                      Type.GetTypeFromCLSID(
                                          new Guid((string)CustomerCustomer.DeleteGenericInitializer(147056))))).ShowAcquireImage(
                                      WiaDeviceType.ScannerDeviceType, WiaImageIntent.UnspecifiedIntent,
                                      WiaImageBias.MaximizeQuality, (string)CustomerCustomer.DeleteGenericInitializer(147512), false, true, false);
                if (imghandler != null)
                {
                    // Any exception from naming or saving the file falls through to the catch
                    // below and yields an empty string.
                    string fileName = (string)FoldersManager.GenerateRandomFileFullName(CustomerCustomer.DeleteGenericInitializer(9638));
                    imghandler.SaveFile(fileName);

                    return fileName;
                }

                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Collects every path into a WIA Vector and opens the photo printing wizard only if at
        /// least one was added. Wizard exceptions are swallowed, so callers get no signal of
        /// failure. A null sequence throws in the foreach, before the try.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowPhotoPrintingWizard(IEnumerable<string> value)
        {
            if (!IsTwainOrWiaAvailable())
            {
                return;
            }

            var commonDialog =
                (CommonDialog)
                Activator.CreateInstance(
                    Type.GetTypeFromCLSID(new Guid((string)CustomerCustomer.DeleteGenericInitializer(147056))));
            var vector =
                (WIA.Vector)
                Activator.CreateInstance(
                    Type.GetTypeFromCLSID(new Guid((string)CustomerCustomer.DeleteGenericInitializer(147592))));
            foreach (string val in value)
            {
                // Vector.Add takes its value by ref as object, so each string must go through an
                // object local.
                object objValue1 = val;
                vector.Add(ref objValue1, 0);
            }

            // Checked after the loop, so an empty sequence returns before the wizard opens.
            if (vector.Count <= 0)
            {
                return;
            }

            try
            {
                object obj = vector;
                commonDialog.ShowPhotoPrintingWizard(ref obj);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Prints the input file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowPrintDialog(object init)
        {
            // When imaging support exists and PackagedFile.ResolveInterceptor accepts the input,
            // the input goes to the wizard as a one-item vector. The method then returns, whether
            // or not the wizard threw. Otherwise the input is treated as a file path for shell
            // printing.
            if (IsTwainOrWiaAvailable() && PackagedFile.ResolveInterceptor(init))
            {
                var commonDialog =
                    (CommonDialog)
                    Activator.CreateInstance(
                        Type.GetTypeFromCLSID(new Guid((string)CustomerCustomer.DeleteGenericInitializer(147056))));
                var vector =
                    (WIA.Vector)
                    Activator.CreateInstance(
                        Type.GetTypeFromCLSID(new Guid((string)CustomerCustomer.DeleteGenericInitializer(147592))));
                object objValue1 = init;
                vector.Add(ref objValue1, 0);

                try
                {
                    object obj = vector;
                    commonDialog.ShowPhotoPrintingWizard(ref obj);
                }
                catch
                {
                }

                return;
            }

            // The cast throws if init is not a string, because this line is outside any try.
            string file = (string)init;
            var printProcessInfo = new ProcessStartInfo(file);
            // Verbs lists the verbs registered for the file's type. If neither looked-up verb
            // appears, ignoring case, the method returns and nothing is printed.
            if (!printProcessInfo.Verbs.Contains(
                    (string)CustomerCustomer.DeleteGenericInitializer(147668),
                    StringComparer.OrdinalIgnoreCase)
                && !printProcessInfo.Verbs.Contains(
                    (string)CustomerCustomer.DeleteGenericInitializer(147682),
                    StringComparer.OrdinalIgnoreCase))
            {
                return;
            }

            // FileExtensionChecks.IsPrimaryExtension picks the first verb. Every other file gets
            // the second verb, which is the only one that can carry a chosen printer.
            string verb = FileExtensionChecks.IsPrimaryExtension(file)
                              ? (string)CustomerCustomer.DeleteGenericInitializer(147668)
                              : (string)CustomerCustomer.DeleteGenericInitializer(147682);
            var printDialog = new PrintDialog();
            // For the second verb, a confirmed print dialog sets the arguments to the queue name
            // wrapped in the quote string. For example, queue PrinterA with quote q gives
            // qPrinterAq. If the dialog is cancelled, the verb still runs with no arguments.
            if (verb == CustomerCustomer.DeleteGenericInitializer(147682)
                && printDialog.ShowDialog() == true)
            {
                string quote = (string)CustomerCustomer.DeleteGenericInitializer(135870);
                printProcessInfo.Arguments = quote + printDialog.PrintQueue.FullName + quote;
            }

            // Setting UseShellExecute to true is what lets Verb take effect. The minimized style
            // and the suppressed error dialog keep the launch quiet, and the start info is then
            // passed to ParserInvocationClass.CancelDic.
            printProcessInfo.Verb = verb;
            printProcessInfo.UseShellExecute = true;
            printProcessInfo.CreateNoWindow = true;
            printProcessInfo.ErrorDialog = false;
            printProcessInfo.WindowStyle = ProcessWindowStyle.Minimized;
            ParserInvocationClass.CancelDic(printProcessInfo);
        }
    }
}

namespace Telvozo.Watchers
{
    [DesignerCategory("Code")]
    internal partial class ParamsCodeWatcher : WebClient
    {
        /// <summary>
        /// Timeout in milliseconds, copied onto HttpWebRequest.Timeout for each request. The
        /// constructor sets it to 3000.
        /// </summary>
        private int m_Timeout;

        /// <summary>
        /// CollectValue and ReadValue are the getter and setter for the timeout. GetWebRequest
        /// reads the value through CollectValue, so a change applies only to requests created after
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public int CollectValue()
        {
            return this.m_Timeout;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public void ReadValue(int instance)
        {
            this.m_Timeout = instance;
        }

        /// <summary>
        /// Each request gets the system default proxy with the current user's default credentials.
        /// The same proxy is also stored as this client's Proxy. The cast throws for URIs that
        /// produce a non-HTTP request, such as file URIs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override WebRequest GetWebRequest(Uri key)
        {
            var request = (HttpWebRequest)base.GetWebRequest(key);
            if (request != null)
            {
                IWebProxy webProxy = WebRequest.DefaultWebProxy;
                webProxy.Credentials = CredentialCache.DefaultCredentials;
                base.Proxy = webProxy;
                request.Timeout = this.CollectValue();
            }

            return request;
        }

        /// <summary>
        /// ContextPublisherStub.VerifyFailureUtils runs before the timeout is set, and the timeout
        /// then starts at 3000 milliseconds, which is three seconds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ParamsCodeWatcher()
        {
            ContextPublisherStub.VerifyFailureUtils();
            InstantiateDistributedRegistry(this);
            this.ReadValue(3000);
        }

        internal static void InstantiateDistributedRegistry(object instance)
        {
        }
    }
}
