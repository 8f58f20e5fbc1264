/*
 * Produces printed and exported images of the family-tree chart by cloning the on-screen Chart
 * through a XAML round trip and laying the clone out at a fixed scale. Printing and image export
 * follow the same steps: size the copy from the live chart's desired size divided by its zoom,
 * build the copy, refresh it, then pass it on to a print preview or to ImageTiler.
 * ApplicationViewManager.Instance.CurrentAction is set for the length of each operation and reset
 * to None in a finally block. The remaining static methods are one-line wrappers that cast their
 * object arguments and call a single WPF, XML or string API.
 */
using System;
using System.IO;
using System.Printing;
using System.Text;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Contains methods which can be used to print parts of the main chart.
    /// </summary>
    internal static class ChartPrintManager
    {
        /// <summary>
        /// Prints the content of the Chart control.
        /// </summary>
        /// <param name="a">The ChartViewer instance.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrintChart(object a)
        {
            if ((a == null))
            {
                return;
            }

            // Only an explicit true from the privacy dialog continues; false and null both end the
            // call before any state changes.
            bool? confirmed = PrivacyHelper.TestPrintPrivacyDialog();
            if (confirmed != true)
            {
                return;
            }

            // Reset to None in the finally block, so an exception inside the try still clears the
            // Printing state.
            ApplicationViewManager.Instance.CurrentAction = ApplicationViewManager.ApplicationAction.Printing;

            try
            {
                // Initialize print parameters and create a copy of the chart
                Size printingSize = new Size(Round(GetDesiredSize(((ChartViewer)a).Chart).Width * 1.0 / ((ChartViewer)a).Chart.Zoom, 0), Round(GetDesiredSize(((ChartViewer)a).Chart).Height * 1.0 / ((ChartViewer)a).Chart.Zoom, 0));
                FrameworkElement printElement = CreateChartCopy(((ChartViewer)a).Chart, printingSize, 1.0);

                // The copy is refreshed and given the live chart's DisplayDate before preview; if
                // the clone is not a Chart these steps are skipped.
                Chart chart = printElement as Chart;
                if ((chart != null))
                {
                    chart.UpdateChart(false);
                    chart.DisplayDate = ((ChartViewer)a).Chart.DisplayDate;
                }

                // Preview and print
                PrintableElement element = new PrintableElement()
                {
                    ElementToPrint = printElement,
                    Height = printingSize.Height,
                    Width = printingSize.Width
                };
                using (PrintPreview window = new PrintPreview(PrintMode.Element))
                {
                    // The current person's NamesSurname is passed to Prepare along with the
                    // element; the dispose at the end of the using block runs after ShowDialog
                    // returns.
                    window.Prepare(element, Data.Instance.People.Current.PrimaryName.NamesSurname);
                    window.ShowDialog();
                }
            }
            catch
            {
            }
            finally
            {
                ApplicationViewManager.Instance.CurrentAction = ApplicationViewManager.ApplicationAction.None;
            }
        }

        /// <summary>
        /// Prints the content of the Chart control with a higher resolution.
        /// </summary>
        /// <param name="a">The ChartViewer instance.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExportChartImages(object a)
        {
            ExportImageDialog dialog = new ExportImageDialog();
            dialog.Owner = Application.Current.MainWindow;
            // A null, empty or whitespace-only path means the dialog was dismissed, so nothing is
            // exported.
            string path = dialog.PromptForOptions();

            if ((string.IsNullOrWhiteSpace(path) == true))
            {
                return;
            }

            // Each failed save shows an error naming the path and, after OK, asks for a new file;
            // the loop ends on success, on Cancel, or when no file is chosen.
            while (SaveTiledImages(a, path) == false)
            {
                if (MessageBox.WPFMessageBox.Show((string)FormatString(Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_CannotCreateFile, path), Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_Error, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.Cancel)
                {
                    return;
                }

                // A null result from the save dialog is turned into a null path, which the check
                // below treats as cancellation; otherwise only the first selected file is used.
                string[] files = FileDialog.ShowDialog(FileDialog.FileDialogMode.Save, FileDialog.FileType.ExportImages, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_Export, string.Empty, null);
                if ((files != null))
                {
                    path = files[0];
                }
                else
                {
                    path = null;
                }

                if (string.IsNullOrEmpty(path) == true)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Prints the content of the Chart control with high resolution tiled across several pages.
        /// </summary>
        /// <param name="a">The ChartViewer instance.</param>
        /// <param name="b">The path to save the image files.</param>
        /// <returns>
        /// Returns true if successful, otherwise returns false.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool SaveTiledImages(object a, object b)
        {
            if ((a == null))
            {
                return false;
            }

            // CurrentAction holds SavingImages for the whole render and tiling, and the finally
            // block restores None whether Tile succeeds, returns false or throws.
            ApplicationViewManager.Instance.CurrentAction = ApplicationViewManager.ApplicationAction.SavingImages;

            try
            {
                // Initialize print parameters and create a copy of the chart
                Size printingSize = new Size(Round(GetDesiredSize(((ChartViewer)a).Chart).Width * 3.0 / ((ChartViewer)a).Chart.Zoom, 0), Round(GetDesiredSize(((ChartViewer)a).Chart).Height * 3.0 / ((ChartViewer)a).Chart.Zoom, 0));
                FrameworkElement printElement = CreateChartCopy(((ChartViewer)a).Chart, printingSize, 3.0);

                Chart chart = printElement as Chart;
                if ((chart != null))
                {
                    chart.UpdateChart(false);
                    chart.DisplayDate = ((ChartViewer)a).Chart.DisplayDate;
                }

                // ImageTiler's result is returned unchanged, so its false also sends
                // ExportChartImages back to prompting for a new path.
                return ImageTiler.Tile(printElement, (string)b);
            }
            catch
            {
                // Any exception removes the file at the target path and reports failure instead of
                // rethrowing.
                IOHelper.DeleteFile((string)b);
                return false;
            }
            finally
            {
                ApplicationViewManager.Instance.CurrentAction = ApplicationViewManager.ApplicationAction.None;
            }
        }

        /// <summary>
        /// Create a size independent copy of the chart.
        /// </summary>
        /// <param name="a">The Chart control on which to base the copy.</param>
        /// <param name="b">The desired size of the new chart.</param>
        /// <param name="c">The scale to use.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static FrameworkElement CreateChartCopy(object a, Size b, double c)
        {
            if ((a == null))
            {
                return null;
            }
            // The chart is written to XAML text and parsed back, giving a new element tree that is
            // not attached to the on-screen chart. Expression mode makes XamlWriter write bindings
            // as expressions instead of their current values.
            StringBuilder builder = new StringBuilder();
            XmlWriterSettings writerSettings = new XmlWriterSettings();
            SetOmitXmlDeclaration(writerSettings, true);
            SetNamespaceHandling(writerSettings, NamespaceHandling.OmitDuplicates);
            object xmlWriter = CreateXmlWriter(builder, writerSettings);
            XamlDesignerSerializationManager manager = new XamlDesignerSerializationManager((XmlWriter)xmlWriter);
            SetXamlWriterMode(manager, XamlWriterMode.Expression);
            SaveXaml(a, manager);
            // The writer must be closed before builder.ToString() so all buffered output reaches
            // the StringBuilder.
            CloseWriter(xmlWriter);
            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
            // Prohibit makes the reader reject any DTD in the XAML text instead of processing it.
            SetDtdProcessing(xmlReaderSettings, DtdProcessing.Prohibit);
            FrameworkElement element = (FrameworkElement)(LoadXaml(CreateXmlReader(new StringReader(builder.ToString()), xmlReaderSettings)));
            // Scale c enlarges the content through layout, so at 3.0 an 800-unit-wide chart fills
            // a 2400-unit size.
            SetLayoutTransform(element, new ScaleTransform(c, c));
            // The copy is not in a visual tree, so it is measured and arranged by hand at size b
            // so it has a finished layout before it is returned.
            MeasureElement(element, b);
            ArrangeElement(element, new Rect(b));
            SetHeight(element, b.Height);
            SetWidth(element, b.Width);
            SetUseLayoutRounding(element, true);
            return element;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Size GetDesiredSize(object a)
        {
            // DesiredSize comes from the element's most recent measure pass.
            return ((UIElement)a).DesiredSize;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Round(double a, int b)
        {
            // Math.Round with b digits uses round-half-to-even by default, so 2400.5 with b = 0
            // gives 2400 and 2401.5 gives 2402.
            return Math.Round(a, b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object a)
        {
            ((IDisposable)a).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentApplication()
        {
            return Application.Current;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMainWindow(object a)
        {
            // Returns null when the application has no main window set.
            return ((Application)a).MainWindow;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOwner(object a, object b)
        {
            ((Window)a).Owner = (Window)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullOrWhiteSpace(object a)
        {
            return string.IsNullOrWhiteSpace((string)a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatString(object a, object b)
        {
            // The single argument b fills the {0} placeholder of format string a.
            return string.Format((string)a, b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullOrEmpty(object a)
        {
            return string.IsNullOrEmpty((string)a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOmitXmlDeclaration(object a, bool b)
        {
            ((XmlWriterSettings)a).OmitXmlDeclaration = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNamespaceHandling(object a, NamespaceHandling b)
        {
            ((XmlWriterSettings)a).NamespaceHandling = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateXmlWriter(object a, object b)
        {
            // The writer writes into the StringBuilder a with settings b; output only becomes
            // complete once CloseWriter is called.
            return XmlWriter.Create((StringBuilder)a, (XmlWriterSettings)b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetXamlWriterMode(object a, XamlWriterMode b)
        {
            ((XamlDesignerSerializationManager)a).XamlWriterMode = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SaveXaml(object a, object b)
        {
            // Uses the serialization manager b so its writer mode and underlying XmlWriter apply
            // to the saved XAML.
            XamlWriter.Save(a, (XamlDesignerSerializationManager)b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseWriter(object a)
        {
            ((XmlWriter)a).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDtdProcessing(object a, DtdProcessing b)
        {
            ((XmlReaderSettings)a).DtdProcessing = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateXmlReader(object a, object b)
        {
            return XmlReader.Create((TextReader)a, (XmlReaderSettings)b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoadXaml(object a)
        {
            // The returned object is a new tree, separate from the element that was serialized.
            return XamlReader.Load((XmlReader)a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLayoutTransform(object a, object b)
        {
            ((FrameworkElement)a).LayoutTransform = (Transform)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MeasureElement(object a, Size b)
        {
            ((UIElement)a).Measure(b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ArrangeElement(object a, Rect b)
        {
            ((UIElement)a).Arrange(b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHeight(object a, double b)
        {
            ((FrameworkElement)a).Height = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWidth(object a, double b)
        {
            ((FrameworkElement)a).Width = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUseLayoutRounding(object a, bool b)
        {
            ((FrameworkElement)a).UseLayoutRounding = b;
        }
    }
}
