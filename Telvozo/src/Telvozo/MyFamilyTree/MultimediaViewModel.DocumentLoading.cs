/*
 * Loads the current item's content into the view. A late-bound automation object of type itemType
 * is driven through a chain of member calls whose names come from StringTable. An XPS file is
 * shown in DocumentViewer, and a 256-pixel-wide preview is made for attachments that lack one. RTF
 * content goes into Rtb. The dynamic helpers build C# runtime-binder call sites by hand, and paths
 * opened as XPS are kept in loadedPageUris so ReleaseDocumentPages, called from Dispose, can close
 * their packages.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.Windows.Xps.Packaging;
using Imaging;
using Localization3;
using Microsoft.CSharp.RuntimeBinder;

namespace Telvozo.MyFamilyTree
{
    public sealed partial class MultimediaViewModel : IdBase, IDisposable
    {
        /// <summary>
        /// Func and Action cannot declare ref parameters, so this delegate gives a call site a
        /// signature that passes the path by reference ahead of two bools, with the CallSite
        /// parameter first as call sites require.
        /// </summary>
        private delegate object RefArgumentFunc(CallSite site, object target, ref string path, bool first, bool second);

        /// <summary>
        /// Same purpose as RefArgumentFunc for a void call whose by-ref path sits between an int
        /// and three further values.
        /// </summary>
        private delegate void RefArgumentAction(CallSite site, object target, int first, ref string path, int second, bool third, bool fourth);

        /// <summary>
        /// Returns true only when every step in the try block completes. Each object is obtained
        /// from the previous one, and any failure is swallowed and reported as false.
        /// </summary>
        private bool TryLoadDocument(string documentPath, string targetPath)
        {
            object automation = null;
            object parent = null;
            object children = null;
            object document = null;
            bool loaded = false;
            try
            {
                automation = Activator.CreateInstance(itemType);
                SetDynamicMember(automation, StringTable.cwao(209328), false);
                SetDynamicMember(automation, StringTable.cwao(209358), false);
                parent = InvokeDynamicMember(automation, StringTable.cwao(209376));
                children = GetDynamicMember(parent, StringTable.cwao(209524));
                // The binder is given RefArgument for the path, so the callee receives it by
                // reference and may change documentPath.
                document = InvokeDynamicMember(children, StringTable.cwao(209424), ref documentPath, false, true);
                CallDynamicMember(document, StringTable.cwao(209436));
                CallDynamicMember(document, StringTable.cwao(209456), 1, ref targetPath, 1, false, false);
                Thread.Sleep(150);
                loaded = true;
            }
            catch
            {
                loaded = false;
            }
            finally
            {
                // Only objects actually obtained are released, so a failure midway through the
                // chain releases just those before it. The document and its collection share one
                // release member name; parent and automation share another.
                if (document != null)
                {
                    CallDynamicMember(document, StringTable.cwao(209498));
                }
                document = null;
                if (children != null)
                {
                    CallDynamicMember(children, StringTable.cwao(209498));
                }
                children = null;
                if (parent != null)
                {
                    CallDynamicMember(parent, StringTable.cwao(209512));
                }
                parent = null;
                if (automation != null)
                {
                    CallDynamicMember(automation, StringTable.cwao(209512));
                }
                automation = null;
            }
            return loaded;
        }

        /// <summary>
        /// The argument is bound on the runtime type of its value, as used for each target object.
        /// </summary>
        private static CSharpArgumentInfo DynamicArgument()
        {
            return CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null);
        }

        /// <summary>
        /// The argument is bound on its static type, bool or int here, and is marked as a constant.
        /// </summary>
        private static CSharpArgumentInfo ConstantArgument()
        {
            return CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null);
        }

        /// <summary>
        /// The argument is bound on its static type and passed by reference, so the callee can
        /// write back to the caller's variable.
        /// </summary>
        private static CSharpArgumentInfo RefArgument()
        {
            return CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsRef, null);
        }

        private static void SetDynamicMember(object target, string name, bool value)
        {
            // A new call site is built on every call, so binding is redone each time.
            // typeof(MultimediaViewModel) is the context the binder uses for member accessibility.
            CallSite<Func<CallSite, object, bool, object>> site = CallSite<Func<CallSite, object, bool, object>>.Create(
                Binder.SetMember(CSharpBinderFlags.None, name, typeof(MultimediaViewModel),
                    new[] { DynamicArgument(), ConstantArgument() }));
            site.Target(site, target, value);
        }

        private static object GetDynamicMember(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.GetMember(CSharpBinderFlags.None, name, typeof(MultimediaViewModel),
                    new[] { DynamicArgument() }));
            return site.Target(site, target);
        }

        private static object InvokeDynamicMember(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(MultimediaViewModel),
                    new[] { DynamicArgument() }));
            return site.Target(site, target);
        }

        private static object InvokeDynamicMember(object target, string name, ref string path, bool first, bool second)
        {
            CallSite<RefArgumentFunc> site = CallSite<RefArgumentFunc>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(MultimediaViewModel),
                    new[] { DynamicArgument(), RefArgument(), ConstantArgument(), ConstantArgument() }));
            return site.Target(site, target, ref path, first, second);
        }

        private static void CallDynamicMember(object target, string name)
        {
            // ResultDiscarded binds the call as a statement, so the Action signature fits whether
            // the member returns a value or not.
            CallSite<Action<CallSite, object>> site = CallSite<Action<CallSite, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, name, null, typeof(MultimediaViewModel),
                    new[] { DynamicArgument() }));
            site.Target(site, target);
        }

        private static void CallDynamicMember(object target, string name, int first, ref string path, int second, bool third, bool fourth)
        {
            CallSite<RefArgumentAction> site = CallSite<RefArgumentAction>.Create(
                Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, name, null, typeof(MultimediaViewModel),
                    new[] { DynamicArgument(), ConstantArgument(), RefArgument(), ConstantArgument(), ConstantArgument(), ConstantArgument() }));
            site.Target(site, target, first, ref path, second, third, fourth);
        }

        private void LoadDocumentPages(string tmpFile)
        {
            // A missing file leaves the viewer untouched and records nothing in loadedPageUris.
            if (!File.Exists(tmpFile))
            {
                return;
            }

            XpsDocument xpsDocument = null;
            try
            {
                // A document already shown is kept. A file is opened only into an existing viewer
                // that is empty.
                if (DocumentViewer != null && DocumentViewer.Document == null)
                {
                    // The path is recorded before opening, so ReleaseDocumentPages still covers it
                    // if a later step throws.
                    loadedPageUris.Add(tmpFile);
                    xpsDocument = new XpsDocument(tmpFile, FileAccess.Read);
                    DocumentViewer.Document = xpsDocument.GetFixedDocumentSequence();

                    // This inner catch lets preview creation fail without affecting the document
                    // already placed in the viewer.
                    try
                    {
                        Attachment attachment = this.currentItem?.PackagedFile as Attachment;
                        if (attachment != null && !attachment.HasPreview && this.DocumentViewer.Document != null)
                        {
                            DocumentPage documentPage = this.DocumentViewer.Document.DocumentPaginator.GetPage(0);

                            // The scale fits the first page to 256 pixels wide. For example, an
                            // 816 by 1056 page gives a scale of about 0.314, producing a 256 by
                            // 331 bitmap.
                            double scale = 256d / documentPage.Size.Width;

                            int minSize = (Int32)((documentPage.Size.Width * scale));

                            // The DPI is scaled by the same factor, 96 × 0.314 ≈ 30 in the
                            // example, so the full page visual shrinks into the smaller bitmap
                            // instead of being cropped.
                            RenderTargetBitmap largeBitmap = new RenderTargetBitmap(minSize, (Int32)(documentPage.Size.Height * scale), 96d * scale, 96d * scale, System.Windows.Media.PixelFormats.Pbgra32);

                            largeBitmap.Render(documentPage.Visual);
                            // Freezing makes the rendered bitmap read-only before it is handed to
                            // the saver.
                            largeBitmap.Freeze();

                            Guid pngGuid = Guid.NewGuid();

                            string pngName = pngGuid.ToString() + ".png";

                            // The image is written under the instance directory's temp folder with
                            // a GUID name, while PreviewImage stores only the path relative to
                            // that directory.
                            bool pngSaved = ImageHelper.TrySaveImage(largeBitmap, Path.Combine(FoldersManager.InstanceDirectory, "temp", pngName));
                            if (pngSaved)
                            {
                                attachment.PreviewImage = Path.Combine("temp", pngName);
                                attachment.OnPropertyChanged(StringTable.cwao(209546));
                                attachment.OnPropertyChanged(StringTable.cwao(158422));
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        private void LoadRtfContent()
        {
            try
            {
                // The file is opened read-only and other readers are allowed, so it can be loaded
                // while open elsewhere for reading.
                using (FileStream fs = File.Open(this.currentItem.PackagedFile.FullyQualifiedPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // The range spans the whole document, so the parsed RTF replaces all existing
                    // content. Errors such as a missing file are swallowed.
                    new TextRange(this.Rtb.Document.ContentStart, this.Rtb.Document.ContentEnd).Load(fs, System.Windows.DataFormats.Rtf);
                }
            }
            catch
            { }
        }

        private void ReleaseDocumentPages()
        {
            if (this.DocumentViewer != null)
            {
                // The viewer lets go of the document before the packages behind it are closed.
                DocumentViewer.Document = null;
            }
            foreach (string file in this.loadedPageUris)
            {
                // The path must be absolute for this Uri constructor. The same URI is used to look
                // up the package and then remove it from PackageStore, and removal happens whether
                // or not a package was found.
                Uri uri = new Uri(file);
                Package package = PackageStore.GetPackage(uri);
                if (package != null)
                {
                    package.Close();
                }
                PackageStore.RemovePackage(uri);
            }
            // Clearing the list means a later call finds nothing left to close.
            this.loadedPageUris.Clear();
        }

        /// <summary>
        /// Closes the document pages still open and detaches from the current item, so the item
        /// no longer keeps this view model alive.
        /// </summary>
        public void Dispose()
        {
            ReleaseDocumentPages();
            UnsubscribeItemEvents();
        }
    }
}
