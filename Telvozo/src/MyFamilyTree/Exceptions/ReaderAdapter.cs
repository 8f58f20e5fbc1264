/*
 * Makes a detached, rescaled copy of the chart shown in a ChartViewer by writing it to XAML and
 * reading it back. It then either sends that copy to a print preview or hands it to
 * ChartImageTiler to write an image file. The print path (InsertParser) copies at scale 1 after a
 * privacy dialog. The export path (TestParser, through ListParser) copies at scale 3 and keeps
 * asking for another file name while writing fails. Both paths set the shared
 * ApplicationNavigation.CurrentAction while they run and put it back to None in a finally block.
 * Most of the remaining internal methods each wrap one property access, cast or library call on
 * object-typed arguments.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml;
using System.IO;
using Telvozo.MyFamilyTree;
using System.Windows.Media;
using Microsoft.Win32;

namespace MyFamilyTree.Exceptions
{
    /// <summary>
    /// Holds no fields; the state it touches lives in the ApplicationNavigation and FamilyTreeData
    /// singletons and in Application.Current.
    /// </summary>
    internal static class ReaderAdapter
    {
        //This code will print what is currently visible on chart or export it as an image
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InsertParser(object def)
        {
            // Expects a ChartViewer; a null argument returns before any dialog appears or any
            // state changes, and any other type fails the cast inside the try.
            if (def == null)
                return;
            // Any dialog result other than true abandons printing before CurrentAction is touched,
            // so there is nothing to reset.
            if (MyFamilyTree.Licensing.PrivacyVisibility.TestPrintPrivacyDialog() != true)
                return;
            // Set before the try, so from here on the finally block returns CurrentAction to None
            // whatever happens.
            Telvozo.Listeners.ApplicationNavigation.Instance.CurrentAction = Telvozo.Listeners.ApplicationNavigation.AppAction.Printing;

            try
            {
                // The live chart is not printed itself; it only supplies the size and the source
                // for the copy made below.
                Chart chart = (Chart)((ChartViewer)def).Chart;
                // Dividing by Zoom gives the unzoomed size, so the printout ignores on-screen
                // zoom: a DesiredSize of 1200 x 900 at Zoom 1.5 becomes 800 x 600, rounded to
                // whole units.
                Size size = new Size(Math.Round(chart.DesiredSize.Width * 1.0d / chart.Zoom, 0), Math.Round(chart.DesiredSize.Height * 1.0d / chart.Zoom, 0));

                // Scale 1.0 lays the copy out at the computed size with no enlargement, unlike the
                // 3.0 used for image export.
                FrameworkElement element = (FrameworkElement)DeleteParser(chart, size, 1.0d);
                // The XAML round trip yields a fresh Chart, so it is redrawn with
                // UpdateChart(false) and given the live chart's DisplayDate explicitly.
                if (element is Chart)
                {
                    (element as Chart).UpdateChart(false);
                    (element as Chart).DisplayDate = chart.DisplayDate;
                }
                // PrintableElement gets the same unzoomed size as the copy, so the preview works
                // with matching dimensions.
                PrintableElement printableElement = new PrintableElement();
                printableElement.ElementToPrint = element;
                printableElement.Height = size.Height;
                printableElement.Width = size.Width;
                // The using block disposes the preview once its dialog closes, before finally
                // resets CurrentAction.
                using (PrintPreview preview = new PrintPreview(PrintMode.Element))
                {
                    // The current person's surname is passed to Prepare with the element; the
                    // chain from People.Current to NamesSurname must be non-null or the call
                    // throws into the catch.
                    preview.Prepare(printableElement, (string)Telvozo.Listeners.FamilyTreeData.Instance.People.Current.PrimaryName.NamesSurname);
                    // ShowDialog blocks until the preview closes, so CurrentAction stays Printing
                    // for as long as it is open.
                    preview.ShowDialog();
                }
            }
            catch
            {
            }
            finally
            {
                Telvozo.Listeners.ApplicationNavigation.Instance.CurrentAction = Telvozo.Listeners.ApplicationNavigation.AppAction.None;
            }
        }
        /// <summary>
        /// Exports the chart held by the ChartViewer in config to an image file. The first path
        /// comes from ExportImageDialog. After each failed write the user gets OK/Cancel and, on
        /// OK, a save file chooser. The loop runs until ListParser succeeds or the user backs out
        /// at either step; no result is returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void TestParser(object config)
        {
            bool ret = false;
            String fileName;
            Telvozo.MyFamilyTree.ExportImageDialog dialog = new Telvozo.MyFamilyTree.ExportImageDialog();
            // Making the main window the owner keeps the dialog in front of it.
            dialog.Owner = Application.Current.MainWindow;
            // PromptForOptions returns the chosen path as an object; a null, empty or
            // whitespace-only result counts as cancel.
            fileName = (string)dialog.PromptForOptions();
            if (string.IsNullOrWhiteSpace(fileName))
                return;

            // ListParser returns false both for a null viewer and when copying or tiling throws,
            // so either case enters the retry loop.
            ret = ListParser(config, fileName);
            while (!ret)
            {
                // The localized message is formatted with the failed file name; choosing Cancel
                // ends the export.
                if (MessageBox.WPFMessageBox.Show(string.Format(Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_CannotCreateFile, fileName), Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_Error, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.Cancel)
                    return;
                // Only the first returned path is used, and a null array counts as cancel.
                String[] splitFiles = MyFamilyTree.Identifiers.FileChooser.ShowDialog(MyFamilyTree.Identifiers.FileChooser.FileChooserMode.Save, MyFamilyTree.Identifiers.FileChooser.FileType.ExportImages, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_Export, string.Empty, null);
                fileName = splitFiles != null ? splitFiles[0] : null;
                // This check is IsNullOrEmpty, while the first prompt used IsNullOrWhiteSpace, so
                // a whitespace-only path from the chooser is still tried.
                if (string.IsNullOrEmpty(fileName))
                    return;
                ret = ListParser(config, fileName);
            }
        }
        /// <summary>
        /// Renders the viewer's chart at three times its unzoomed size and writes it through
        /// ChartImageTiler to the path in connection, returning the tiler's result. Any exception
        /// deletes that target and yields false, which TestParser treats as a cue to ask for
        /// another path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool ListParser(object v, object connection)
        {
            // Null returns false before CurrentAction is changed, so there is no state to restore.
            if (v == null)
                return false;
            // The finally block resets this to None on every exit, including after Tile's result
            // has been computed for the return.
            Telvozo.Listeners.ApplicationNavigation.Instance.CurrentAction = Telvozo.Listeners.ApplicationNavigation.AppAction.GeneratingImage;

            try
            {
                Chart chart = (Chart)((ChartViewer)v).Chart;
                // Unzoomed and tripled: 1200 x 900 at Zoom 1.5 becomes 2400 x 1800 after rounding.
                Size size = new Size(Math.Round(chart.DesiredSize.Width * 3.0d / chart.Zoom, 0), Math.Round(chart.DesiredSize.Height * 3.0d / chart.Zoom, 0));
                // The same factor 3.0 is applied as a layout scale inside DeleteParser.
                object element = DeleteParser(chart, size, 3.0d);

                // As in InsertParser, the fresh copy is redrawn and given the live DisplayDate.
                if (element is Chart)
                {
                    (element as Chart).UpdateChart(false);
                    (element as Chart).DisplayDate = chart.DisplayDate;
                }
                // Tile receives the copy as object together with the path, and its bool becomes
                // this method's result.
                return Telvozo.Stubs.ChartImageTiler.Tile(element, connection);
            }
            catch
            {
                // DeleteFile gets the target on failure before false is returned.
                Telvozo.Services.FileSystemHelper.DeleteFile(connection);
                return false;
            }
            finally
            {
                Telvozo.Listeners.ApplicationNavigation.Instance.CurrentAction = Telvozo.Listeners.ApplicationNavigation.AppAction.None;
            }
        }
        /// <summary>
        /// Deep-copies an element by saving it as XAML text and loading that text back, then scales
        /// and lays out the copy at size map. Returns null for a null source. The copy is a new
        /// object with no parent, so changing it leaves the on-screen chart untouched.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static FrameworkElement DeleteParser(object param, Size map, double c)
        {
            if (param == null)
                return null;

            StringBuilder sb = new StringBuilder();
            XmlWriterSettings md = new XmlWriterSettings();
            // Leaves the XML declaration and repeated namespace declarations out of the written
            // XAML.
            md.OmitXmlDeclaration = true;
            md.NamespaceHandling = NamespaceHandling.OmitDuplicates;
            XmlWriter xw = XmlWriter.Create(sb, md);
            XamlDesignerSerializationManager manager = new XamlDesignerSerializationManager(xw);
            // Expression mode writes expressions such as bindings as markup instead of their
            // current values, so the copy keeps them.
            manager.XamlWriterMode = XamlWriterMode.Expression;
            XamlWriter.Save(param, manager);
            // Close flushes buffered output into sb; reading sb before this could give incomplete
            // XAML.
            xw.Close();

            XmlReaderSettings rs = new XmlReaderSettings();
            // Prohibit makes the reader throw if the text contains a DTD.
            rs.DtdProcessing = DtdProcessing.Prohibit;
            // The cast throws if the loaded root is not a FrameworkElement; both callers catch it.
            FrameworkElement element = (FrameworkElement)XamlReader.Load(XmlReader.Create(new System.IO.StringReader(sb.ToString()), rs));
            // As a LayoutTransform, the scale takes part in measure and arrange rather than only
            // in rendering.
            element.LayoutTransform = new ScaleTransform(c, c);
            // Measure then Arrange runs a layout pass by hand, since the parentless copy is not in
            // any window that would lay it out.
            element.Measure(map);
            element.Arrange(new Rect(map));
            // Height and Width are fixed after arrange so later layout passes keep this size.
            element.Height = map.Height;
            element.Width = map.Width;
            // Layout rounding snaps positions and sizes to whole pixels.
            element.UseLayoutRounding = true;
            return element;
        }
        /// <summary>
        /// Returns the ApplicationNavigation singleton as object; MapDistributedSingleton sets
        /// CurrentAction on it, the step InsertParser and ListParser take directly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReadDistributedSingleton()
        {
            return Telvozo.Listeners.ApplicationNavigation.Instance;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void MapDistributedSingleton(object a, Telvozo.Listeners.ApplicationNavigation.AppAction v)
        {
            ((Telvozo.Listeners.ApplicationNavigation)a).CurrentAction = v;
        }
        /// <summary>
        /// Returns a ChartViewer's Chart; like the other wrappers, an argument of the wrong type
        /// throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ManageDistributedSingleton(object a)
        {
            return ((Telvozo.MyFamilyTree.ChartViewer)a).Chart;
        }
        /// <summary>
        /// DesiredSize is the size from the element's last Measure.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Windows.Size RemoveDistributedSingleton(object a)
        {
            return ((System.Windows.UIElement)a).DesiredSize;
        }
        /// <summary>
        /// Zoom is the divisor both callers use to get the unzoomed size.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double VerifyDistributedSingleton(object a)
        {
            return ((Telvozo.MyFamilyTree.Chart)a).Zoom;
        }
        /// <summary>
        /// Rounds a to b digits, the operation InsertParser and ListParser use with 0 digits.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double LoginDistributedSingleton(double a, int b)
        {
            return System.Math.Round(a, b);
        }
        /// <summary>
        /// Delegates to DeleteParser, including its null result for a null source.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object WriteDistributedSingleton(object a, System.Windows.Size map, double c)
        {
            return DeleteParser(a, map, c);
        }
        /// <summary>
        /// This and the next two wrappers set the properties InsertParser assigns on
        /// PrintableElement: the element, then height and width.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CheckDistributedSingleton(object a, object b) {
            ((Telvozo.MyFamilyTree.PrintableElement)a).ElementToPrint = (System.Windows.FrameworkElement)b;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RateDistributedSingleton(object a, double instance) {
            ((Telvozo.MyFamilyTree.PrintableElement)a).Height = instance;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InstantiateDistributedSingleton(object a, double config) {
            ((Telvozo.MyFamilyTree.PrintableElement)a).Width = config;
        }
        /// <summary>
        /// Returns the FamilyTreeData singleton; the next two wrappers walk a Person to PrimaryName
        /// and a Name to NamesSurname, as in the chain InsertParser passes to Prepare.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ForgotDistributedSingleton()
        {
            return Telvozo.Listeners.FamilyTreeData.Instance;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CalculateDistributedSingleton(object a)
        {
            return ((Telvozo.MyFamilyTree.Person)a).PrimaryName;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InvokeDistributedSingleton(object a)
        {
            return ((Telvozo.MyFamilyTree.Name)a).NamesSurname;
        }
        /// <summary>
        /// Disposes any IDisposable, as the using block does for the preview.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CountDistributedSingleton(object a)
        {
            ((System.IDisposable)a).Dispose();
        }
        /// <summary>
        /// Constant true; no input or state affects it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ResolveDistributedSingleton()
        {
            return true;
        }
        /// <summary>
        /// Constant false; no input or state affects it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool NewDistributedSingleton()
        {
            return false;
        }
        /// <summary>
        /// Application.Current, its MainWindow and the Owner setter below match the dialog setup in
        /// TestParser.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RegisterDistributedSingleton()
        {
            return System.Windows.Application.Current;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RevertDistributedSingleton(object a)
        {
            return ((System.Windows.Application)a).MainWindow;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AssetDistributedInitializer(object a, object b)
        {
            ((System.Windows.Window)a).Owner = (System.Windows.Window)b;
        }
        /// <summary>
        /// Shows the export dialog and returns PromptForOptions' result unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PrepareDistributedInitializer(object a)
        {
            return ((Telvozo.MyFamilyTree.ExportImageDialog)a).PromptForOptions();
        }
        /// <summary>
        /// The whitespace test used on the first prompt; CompareDistributedInitializer is the
        /// IsNullOrEmpty test used after the file chooser.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ChangeDistributedInitializer(object a)
        {
            return string.IsNullOrWhiteSpace((string)a);
        }
        /// <summary>
        /// Goes through ListParser, so it changes CurrentAction and deletes the file on failure
        /// just like a direct call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool DefineDistributedInitializer(object a, object b)
        {
            return ListParser(a, b);
        }
        /// <summary>
        /// Returns the localized message; PatchDistributedInitializer formats it with one argument,
        /// as TestParser does with the file name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object DeleteDistributedInitializer()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_CannotCreateFile;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PatchDistributedInitializer(object a, object b)
        {
            return string.Format((string)a, b);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object StopDistributedInitializer()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_Error;
        }
        /// <summary>
        /// Shows the message box and returns the pressed button; TestParser stops on Cancel.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Windows.MessageBoxResult ConcatDistributedInitializer(object a, object b, System.Windows.MessageBoxButton c, System.Windows.MessageBoxImage d)
        {
            return MessageBox.WPFMessageBox.Show((string)a, (string)b, c, d);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PostDistributedInitializer()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_Export;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CompareDistributedInitializer(object a)
        {
            return string.IsNullOrEmpty((string)a);
        }
        /// <summary>
        /// Calls the tiler directly, without the copy, CurrentAction and cleanup steps that
        /// ListParser adds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CallDistributedInitializer(object a, object b)
        {
            return Telvozo.Stubs.ChartImageTiler.Tile(a, b);
        }
        /// <summary>
        /// Deletes the file at a, the cleanup ListParser runs after a failure.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CreateDistributedInitializer(object a)
        {
            Telvozo.Services.FileSystemHelper.DeleteFile(a);
        }
        /// <summary>
        /// From here each wrapper mirrors one step of DeleteParser in its order: writer settings,
        /// writer, manager mode, save, close, reader settings, reader, load, then scale, measure,
        /// arrange, height, width and rounding.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InterruptDistributedInitializer(object a, bool b)
        {
            ((System.Xml.XmlWriterSettings)a).OmitXmlDeclaration = b;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PublishDistributedInitializer(object a, System.Xml.NamespaceHandling b)
        {
            ((System.Xml.XmlWriterSettings)a).NamespaceHandling = b;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AddDistributedInitializer(object a, object b)
        {
            return System.Xml.XmlWriter.Create((System.Text.StringBuilder)a, (System.Xml.XmlWriterSettings)b);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InsertDistributedInitializer(object a, System.Windows.Markup.XamlWriterMode b)
        {
            ((System.Windows.Markup.XamlDesignerSerializationManager)a).XamlWriterMode = b;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CalcDistributedInitializer(object a, object b)
        {
            System.Windows.Markup.XamlWriter.Save(a, (System.Windows.Markup.XamlDesignerSerializationManager)b);
        }
        /// <summary>
        /// Must run after the save and before the builder's text is read, as in DeleteParser.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void OrderDistributedInitializer(object a) {
            ((System.Xml.XmlWriter)a).Close();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CancelDistributedInitializer(object a, System.Xml.DtdProcessing b)
        {
            ((System.Xml.XmlReaderSettings)a).DtdProcessing = b;
        }
        /// <summary>
        /// Takes a TextReader, such as the StringReader DeleteParser wraps around the saved text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CloneDistributedInitializer(object a, object b)
        {
            return System.Xml.XmlReader.Create((System.IO.TextReader)a, (System.Xml.XmlReaderSettings)b);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object EnableDistributedInitializer(object a)
        {
            return System.Windows.Markup.XamlReader.Load((System.Xml.XmlReader)a);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RestartDistributedInitializer(object a, object b)
        {
            ((System.Windows.FrameworkElement)a).LayoutTransform = (System.Windows.Media.Transform)b;
        }
        /// <summary>
        /// DeleteParser calls Measure before Arrange, passing the same size to both.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AwakeDistributedInitializer(object a, System.Windows.Size b)
        {
            ((System.Windows.UIElement)a).Measure(b);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void MoveDistributedInitializer(object a, System.Windows.Rect b) {
            ((System.Windows.UIElement)a).Arrange(b);
        }
        /// <summary>
        /// Height and width are set after arrange in DeleteParser.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ListDistributedInitializer(object a, double b)
        {
            ((System.Windows.FrameworkElement)a).Height = b;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DestroyDistributedInitializer(object a, double b)
        {
            ((System.Windows.FrameworkElement)a).Width = b;
        }
        /// <summary>
        /// The final step of DeleteParser before the copy is returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PopDistributedInitializer(object a, bool b)
        {
            ((System.Windows.FrameworkElement)a).UseLayoutRounding = b;
        }
    }
}
