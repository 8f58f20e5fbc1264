/*
 * Shows a WPF element in a print preview dialog, using a copy of the element rather than the live
 * one. PrintElement clones the element and sizes a printable wrapper from the original's
 * DesiredSize. It then left-aligns the copy and shows the preview under the given title, disposing
 * the preview afterwards. CloneElement makes the copy by saving the element to XAML text, deleting
 * and rewriting fragments of that text, and loading the result back. Most of the one-line members
 * below wrap a single cast and call on an object argument, so a wrong argument type throws
 * InvalidCastException there.
 */
using System;
using System.Text;

namespace Printing2
{
    internal abstract class XamlPrintHelper
    {
        /// <summary>
        /// a is cast to FrameworkElement and b to string. The original should already be measured,
        /// because WPF reports a zero DesiredSize before Measure, which would give the wrapper zero
        /// height and width.
        /// </summary>
        public static void PrintElement(object a, object b)
        {
            var printElement = (System.Windows.FrameworkElement)a;

            // The wrapper holds only the copy; the original is read just for its size.
            var printBorder = new Telvozo.MyFamilyTree.PrintableElement()
            {
                ElementToPrint = (System.Windows.FrameworkElement)DuplicateElement(printElement),
                Height = GetDesiredSize(printElement).Height,
                Width = GetDesiredSize(printElement).Width
            };
            // Alignment is set on the copy read back from the wrapper after the initializer has
            // stored it.
            SetHorizontalAlignment(GetElementToPrint(printBorder), System.Windows.HorizontalAlignment.Left);

            var printPreview = new Telvozo.MyFamilyTree.PrintPreview(Telvozo.MyFamilyTree.PrintMode.Element);
            // ShowDialog blocks until the dialog closes, and the finally block disposes the
            // preview even if Prepare or ShowDialog throws.
            try { printPreview.Prepare(printBorder, new App.Printing.PrintSettings() { Title = (string)b }); printPreview.ShowDialog(); }
            finally { DisposeResource(printPreview); }
        }

        /// <summary>
        /// Returns null for null input; otherwise serializes the element, rewrites the text, and
        /// parses it into a new element tree.
        /// </summary>
        static System.Windows.FrameworkElement CloneElement(object a)
        {
            if (a == null)
            {
                return null;
            }

            var output = new System.Text.StringBuilder();
            var writerSettings = new System.Xml.XmlWriterSettings() { OmitXmlDeclaration = true };
            // OmitDuplicates stops a namespace already declared on an ancestor from being written
            // again on child elements.
            SetNamespaceHandling(writerSettings, System.Xml.NamespaceHandling.OmitDuplicates);
            var writer = CreateXmlWriter(output, writerSettings);
            var settings = new System.Windows.Markup.XamlDesignerSerializationManager((System.Xml.XmlWriter)writer);
            // Expression mode writes bindings and other markup extensions as expressions rather
            // than as their current values.
            SetXamlWriterMode(settings, System.Windows.Markup.XamlWriterMode.Expression);
            SaveXaml(a, settings);
            // Closing flushes all written XAML into output, so every replacement below sees the
            // complete text.
            if (writer != null)
            {
                CloseWriter(writer);
            }

            // Every occurrence of each looked-up fragment is deleted; a fragment absent from the
            // text leaves it unchanged.
            output.Replace(Text(292444), string.Empty)
                .Replace(Text(292468), string.Empty)
                .Replace(Text(292510), string.Empty)
                .Replace(Text(292540), string.Empty)
                .Replace(Text(292568), string.Empty)
                .Replace(Text(292604), string.Empty)
                .Replace(Text(292642), string.Empty)
                .Replace(Text(292674), string.Empty)
                .Replace(Text(292716), string.Empty)
                .Replace(Text(292756), string.Empty)
                .Replace(Text(292796), string.Empty)
                .Replace(Text(292824), string.Empty)
                .Replace(Text(292858), string.Empty)
                .Replace(Text(292894), string.Empty)
                .Replace(Text(292928), string.Empty)
                .Replace(Text(292964), string.Empty)
                .Replace(Text(292992), string.Empty);

            // The resource's string form is swapped for the same replacement text as the fragment
            // after it. If the resource isn't found, ToString on the null result throws
            // NullReferenceException.
            var firstResource = System.Windows.Application.Current.TryFindResource(LookupString(170988));
            output.Replace(firstResource.ToString(), Text(34530))
                .Replace(Text(293018), Text(34530));

            // Replacements run in order on already-rewritten text, so moving one can change what a
            // later pattern matches.
            var secondResource = FindAppResource(System.Windows.Application.Current, LookupString(171030));
            output.Replace(secondResource.ToString(), Text(34530))
                .Replace(Text(293096), Text(34530))
                .Replace(Text(293180), Text(293286))
                .Replace(Text(293480), Text(293596))
                .Replace(Text(293752), Text(293854))
                .Replace(Text(293998), Text(294116))
                .Replace(Text(294274), Text(294538))
                .Replace(Text(294616), Text(294888))
                .Replace(Text(294966), Text(294888))
                .Replace(Text(295240), Text(295506))
                .Replace(Text(295576), Text(294538))
                .Replace(Text(295830), Text(294538))
                .Replace(Text(296114), Text(294888))
                .Replace(Text(296406), Text(295506))
                .Replace(Text(296692), Text(294538));

            var strOutput = new System.Xml.XmlReaderSettings();
            // With Prohibit, the reader throws if the rewritten text contains a DTD.
            SetDtdProcessing(strOutput, System.Xml.DtdProcessing.Prohibit);
            using (var xmlReader = (System.Xml.XmlReader)CreateXmlReader(new System.IO.StringReader(output.ToString()), strOutput))
            {
                // Load builds a separate element tree; if the root isn't a FrameworkElement, the
                // cast throws.
                var element = (System.Windows.FrameworkElement)System.Windows.Markup.XamlReader.Load(xmlReader);
                // Layout rounding makes the copy snap its layout bounds to whole pixels.
                SetUseLayoutRounding(element, true);
                return element;
            }
        }

        /// <summary>
        /// Casts a string-table entry so it can be passed to StringBuilder.Replace.
        /// </summary>
        static string Text(int id) { return (string)LookupString(id); }

        internal static object DuplicateElement(object a) { return CloneElement(a); }
        internal static void SetElementToPrint(object a, object b) { ((Telvozo.MyFamilyTree.PrintableElement)a).ElementToPrint = (System.Windows.FrameworkElement)b; }
        internal static System.Windows.Size GetDesiredSize(object a) { return ((System.Windows.UIElement)a).DesiredSize; }
        internal static void SetHeight(object a, double value) { ((Telvozo.MyFamilyTree.PrintableElement)a).Height = value; }
        internal static void SetWidth(object a, double value) { ((Telvozo.MyFamilyTree.PrintableElement)a).Width = value; }
        internal static object GetElementToPrint(object a) { return ((Telvozo.MyFamilyTree.PrintableElement)a).ElementToPrint; }
        internal static void SetHorizontalAlignment(object a, System.Windows.HorizontalAlignment b) { ((System.Windows.FrameworkElement)a).HorizontalAlignment = b; }
        internal static void DisposeResource(object a) { ((System.IDisposable)a).Dispose(); }
        internal static void SetNamespaceHandling(object a, System.Xml.NamespaceHandling b) { ((System.Xml.XmlWriterSettings)a).NamespaceHandling = b; }
        internal static object CreateXmlWriter(object a, object b) { return System.Xml.XmlWriter.Create((System.Text.StringBuilder)a, (System.Xml.XmlWriterSettings)b); }
        internal static void SetXamlWriterMode(object a, System.Windows.Markup.XamlWriterMode b) { ((System.Windows.Markup.XamlDesignerSerializationManager)a).XamlWriterMode = b; }
        internal static void SaveXaml(object a, object b) { System.Windows.Markup.XamlWriter.Save(a, (System.Windows.Markup.XamlDesignerSerializationManager)b); }
        internal static void CloseWriter(object a) { ((System.Xml.XmlWriter)a).Close(); }
        internal static object ReplaceText(object a, object b, object c) { return ((System.Text.StringBuilder)a).Replace((string)b, (string)c); }
        /// <summary>
        /// Every numeric text id in this file is resolved through this table call.
        /// </summary>
        internal static object LookupString(int a) { return Localization3.StringTable.cwao(a); }
        internal static object FindAppResource(object a, object b) { return ((System.Windows.Application)a).TryFindResource(b); }
        internal static void SetDtdProcessing(object a, System.Xml.DtdProcessing b) { ((System.Xml.XmlReaderSettings)a).DtdProcessing = b; }
        internal static object CreateXmlReader(object a, object b) { return System.Xml.XmlReader.Create((System.IO.TextReader)a, (System.Xml.XmlReaderSettings)b); }
        internal static void SetUseLayoutRounding(object a, bool b) { ((System.Windows.FrameworkElement)a).UseLayoutRounding = b; }
    }
}
