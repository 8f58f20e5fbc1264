/*
 * Turns the chart shown in a ChartViewer into a printout, a PDF or an image file. Each output path
 * works out the chart's unzoomed size and builds a detached deep copy through Clone. It then
 * refreshes that copy, copies its display date and hands it to a print preview, a PDF view model
 * or an image saver. ViewNavigator.Instance.CurrentAction is set to the matching action for the
 * duration and reset to None in a finally block, so code that reads it can tell which kind of
 * output is being built. Failures are dropped silently when printing, reported once for PDF, and
 * answered with a retry and a new file name for images.
 */
using App.Printing;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using FamilyTree.Charts;
using FamilyTree.Persistence;
using FileDialogs;
using FileIo;
using Imaging;
using Navigation;
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;

namespace ChartExport
{
    internal static class ChartExporter
    {
        #region Print

        /// <summary>
        /// Prints the current family tree chart.
        /// </summary>
        /// <param name="chartViewer"><see cref="ChartViewer"/></param>
        internal static void PrintChart(object chartViewer)
        {
            // A null viewer ends here before the privacy prompt is shown, so nothing is printed
            // and CurrentAction is left unchanged.
            if (chartViewer == null)
                return;

            // Printing goes on only when the privacy confirmation returns exactly true; a false or
            // null answer cancels before any state is changed.
            if (PersonVisibility.PrivacyFilter.ConfirmPrintPrivacy() != true)
                return;

            ViewNavigator.Instance.CurrentAction = ViewNavigator.ActionKind.Print;

            // Every exception from here on is caught and dropped without a message; the finally
            // block still restores the action and redraws the open chart.
            try
            {
                // The open chart is drawn again under the Print action, so the privacy rules for
                // printing apply to the copy printed.
                Genealogy.Shell.ApplicationHub.Instance.RaiseSorted();

                // DesiredSize includes the viewer's zoom, so dividing by Zoom gives the chart's
                // size at 100 percent; for example 1500 by 900 at zoom 1.5 becomes 1000 by 600,
                // rounded to whole units.
                Size printableChartSize = ((ChartViewer)chartViewer).Chart.DesiredSize;
                Size newChartSize = new Size(
                    Math.Round(printableChartSize.Width * 1.0 / ((ChartViewer)chartViewer).Chart.Zoom, 0),
                    Math.Round(printableChartSize.Height * 1.0 / ((ChartViewer)chartViewer).Chart.Zoom, 0));

                // The copy gets scale 1.0, so the printed chart has that unzoomed size whatever
                // zoom the user has on screen.
                FrameworkElement printableChart = ChartExporter.Clone((chartViewer as ChartViewer).Chart, newChartSize, 1.0);
        
                Chart chart = printableChart as Chart;

                // UpdateChart and the display date apply only when the copy is a Chart; the date
                // is set from the on-screen chart.
                if (chart != null)
                {
                    chart.UpdateChart(false);
                    chart.DisplayDate = (chartViewer as ChartViewer).Chart.DisplayDate;
                }

                PrintableElement printableElement = new PrintableElement { ElementToPrint = printableChart, Height = newChartSize.Height };
                printableElement.Width = newChartSize.Width;

                var printService = new PrintPreview(PrintMode.Element);
                try
                {
                    // The print title is the current person's surname; if any link in this chain
                    // is null, the exception reaches the outer catch and printing stops silently.
                    PrintSettings printSettings = new PrintSettings
                    {
                        Title = FamilyTreeContext.Instance.People.Current.PrimaryName.NamesSurname
                    };
                    printSettings.Font = ChartViewModel.GetChartFontFamily();

                    printService.Prepare(printableElement, printSettings);
                    printService.ShowDialog();
                }
                finally
                {
                    if (printService != null)
                    {
                        printService.Dispose();
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Runs after success or any failure: CurrentAction goes back to None and the open
                // chart is redrawn again, now outside the Print action.
                ViewNavigator.Instance.CurrentAction = ViewNavigator.ActionKind.None;
                Genealogy.Shell.ApplicationHub.Instance.RaiseSorted();
            }
        }

        #endregion
        #region PrintToPDF

        /// <summary>
        /// Prints to the PDF device of the current family tree chart.
        /// </summary>
        /// <param name="chartViewer"><see cref="ChartViewer"/></param>
        internal static void ExportChartToPdf(object chartViewer)
        {
            // Unlike PrintChart, this method has no null check on chartViewer; a null viewer
            // throws inside the try and is reported to the user.
            string fileName;

            // The dialog is disposed as soon as the name is read; an empty or whitespace name ends
            // the method before CurrentAction is touched.
            using (ExportPdfDialog pdfExportFile = new ExportPdfDialog() { Owner = Application.Current.MainWindow })
            {
                fileName = pdfExportFile.PromptForOptions();
            }

            if (string.IsNullOrWhiteSpace(fileName))
                return;

            // Unlike PrintChart, no RaiseSorted call is made, so the open chart is not redrawn
            // under the ExportPdf action.
            ViewNavigator.Instance.CurrentAction = ViewNavigator.ActionKind.ExportPdf;

            try
            {
                // Same unzoomed size and scale 1.0 copy as PrintChart, so the PDF gets the chart
                // at 100 percent.
                Size printableChartSize = ((ChartViewer)chartViewer).Chart.DesiredSize;
                Size newChartSize = new Size(
                    Math.Round(printableChartSize.Width * 1.0 / ((ChartViewer)chartViewer).Chart.Zoom, 0),
                    Math.Round(printableChartSize.Height * 1.0 / ((ChartViewer)chartViewer).Chart.Zoom, 0));

                FrameworkElement printableChart = ChartExporter.Clone((chartViewer as ChartViewer).Chart, newChartSize, 1.0);

                Chart chart = printableChart as Chart;

                if (chart != null)
                {
                    chart.UpdateChart(false);
                    chart.DisplayDate = ((ChartViewer)chartViewer).Chart.DisplayDate;
                }

                var viewModel = new PdfExportViewModel();

                viewModel.FileName = fileName;
                viewModel.PrintableElement = new PrintableElement
                {
                    ElementToPrint = printableChart
                };
                viewModel.PrintableElement.Height = newChartSize.Height;
                viewModel.PrintableElement.Width = newChartSize.Width;
                viewModel.ExportToPdf();
            }
            catch
            {
                // Any failure, including a bad cast or a null viewer, ends in one warning that
                // names the file; unlike image export there is no retry.
                MessageBox.WPFMessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.Dialogs_CannotCreateFile,
                    fileName), Resources.Dialogs_Error, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            finally
            {
                ViewNavigator.Instance.CurrentAction = ViewNavigator.ActionKind.None;
            }
        }

        #endregion
        #region ExportImage

        /// <summary>
        /// Exports the current chart as an image to the specified file.
        /// </summary>
        /// <param name="chartViewer"><see cref="ChartViewer"/></param>
        internal static void ExportChartToImage(object chartViewer)
        {
            bool saved = false;
            string fileName;

            using (ExportImageDialog saveDlg = new ExportImageDialog() { Owner = Application.Current.MainWindow })
            {
                fileName = saveDlg.PromptForOptions();
            }

            if (string.IsNullOrWhiteSpace(fileName))
                return;

            // Each pass tries to save; on failure the user may cancel or pick another file, and
            // the loop repeats until a save succeeds, Cancel is pressed or the file dialog yields
            // no name.
            do
            {
                // With a null viewer TrySaveChart returns false on every pass, so only Cancel or
                // an empty file choice ends the loop.
                saved = ChartExporter.TrySaveChart(chartViewer, fileName);

                if (saved)
                    return;

                if (MessageBox.WPFMessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.Dialogs_CannotCreateFile,
                    fileName), Resources.Dialogs_Error, MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.Cancel)
                {
                    return;
                }

                // The retry uses the generic save dialog for export image types and takes the
                // first selected path; a null result ends the loop through the empty-name check.
                string[] fileNames = FileDialogHelper.ShowFileDialog(FileDialogHelper.DialogMode.Save, FileDialogHelper.FileType.ExportImages, Resources.Dialogs_Export, string.Empty, null, true);

                if (fileNames != null)
                    fileName = fileNames[0];
                else
                    fileName = null;

            } while (!string.IsNullOrEmpty(fileName));
        }

        /// <summary>
        /// Returns true only when SaveRenderedElement reports success; any exception becomes false
        /// after the file name is passed to DeleteFileIfNotBlank.
        /// </summary>
        private static bool TrySaveChart(object chartViewer, string fileName)
        {
            bool saved = false;

            // Checked before CurrentAction is set, so a null viewer leaves the action untouched.
            if (chartViewer == null)
                return false;

            ViewNavigator.Instance.CurrentAction = ViewNavigator.ActionKind.ExportImage;

            try
            {
                // The factor 2.0 doubles the unzoomed size: 1500 by 900 at zoom 1.5 becomes 2000
                // by 1200, and Clone's 2.0 scale transform enlarges the content to fill it, giving
                // the image twice the resolution of a 100 percent chart.
                Size printableChartSize = ((ChartViewer)chartViewer).Chart.DesiredSize;
                Size newChartSize = new Size(
                    Math.Round(printableChartSize.Width * 2.0 / ((ChartViewer)chartViewer).Chart.Zoom, 0),
                    Math.Round(printableChartSize.Height * 2.0 / ((ChartViewer)chartViewer).Chart.Zoom, 0));

                object printableChart = ChartExporter.Clone((chartViewer as ChartViewer).Chart, newChartSize, 2.0);

                Chart chart = printableChart as Chart;

                if (chart != null)
                {
                    chart.UpdateChart(false);
                    chart.DisplayDate = (chartViewer as ChartViewer).Chart.DisplayDate;
                }

                saved = ImageHelper.SaveRenderedElement(printableChart, fileName);
            }
            catch
            {
                FileHelpers.DeleteFileIfNotBlank(fileName);
                saved = false;
            }
            finally
            {
                // The reset runs whether the save succeeded, returned false or threw.
                ViewNavigator.Instance.CurrentAction = ViewNavigator.ActionKind.None;
            }
            return saved;
        }

        #endregion
        #region Clone

        /// <summary>
        /// Clones the specified FrameworkElement to the specified proportions.
        /// </summary>
        /// <param name="obj">FrameworkElement object</param>
        /// <param name="size">Size</param>
        /// <param name="scale">Scale</param>
        /// <returns>FrameworkElement object</returns>
        /// <remarks>Deep-clone method.</remarks>
        private static FrameworkElement Clone(object obj, Size size, double scale)
        {
            // A null source returns null instead of an element.
            if (obj == null)
                return null;

            XmlReader writerReader = null;
            try
            {
                StringBuilder stringBuilder = new StringBuilder();
                // The StringBuilder receives the XAML text; the XML declaration is left out and
                // repeated namespace declarations are dropped.
                XmlWriter writer = XmlWriter.Create(stringBuilder, new XmlWriterSettings()
                {
                    OmitXmlDeclaration = true,
                    NamespaceHandling = NamespaceHandling.OmitDuplicates
                });

                // Expression mode writes bindings and other expressions as markup rather than
                // their current values, so the loaded copy keeps them.
                System.Windows.Markup.XamlDesignerSerializationManager xamlDesignerSerializationManager = new System.Windows.Markup.XamlDesignerSerializationManager(writer)
                {
                    XamlWriterMode = System.Windows.Markup.XamlWriterMode.Expression
                };

                System.Windows.Markup.XamlWriter.Save(obj, xamlDesignerSerializationManager);

                if (writer != null)
                {
                    // Closing flushes the writer so the StringBuilder holds the complete markup
                    // before it is read back.
                    writer.Close();
                }

                var readerSettings = new XmlReaderSettings();

                // DTDs are refused when the serialized text is parsed back.
                readerSettings.DtdProcessing = DtdProcessing.Prohibit;

                writerReader = XmlReader.Create(new StringReader(stringBuilder.ToString()), readerSettings);

                // Loading the text builds a new, separate object tree; the cast throws if the root
                // is not a FrameworkElement, and every caller runs Clone inside a try block.
                FrameworkElement element = (FrameworkElement)System.Windows.Markup.XamlReader.Load(writerReader);

                // The scale transform enlarges the content by the same factor the callers applied
                // to the size: 1.0 for print and PDF, 2.0 for images.
                element.LayoutTransform = new System.Windows.Media.ScaleTransform(scale, scale);

                // The copy is in no visual tree, so Measure and Arrange run its layout here at the
                // requested size; Height and Width are then fixed to that size, and layout
                // rounding snaps edges to whole pixels.
                element.Measure(size);
                element.Arrange(new Rect(size));
                element.Height = size.Height;

                element.Width = size.Width;
                element.UseLayoutRounding = true;

                return element;
            }
            finally
            {
                // The reader is disposed whether loading succeeded or threw.
                if (writerReader != null)
                {
                    ((IDisposable)writerReader).Dispose();
                }
            }
        }

        #endregion
    }
}
