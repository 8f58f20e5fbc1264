/*
 * Opens a print preview for a WPF element by printing a detached copy of it instead of the
 * on-screen original. The copy is made by writing the element out as XAML text, rewriting that
 * text through a fixed series of string replacements, and reading it back with XamlReader. The
 * copy is then sized from the original's measured DesiredSize and handed to PrintPreview. The
 * small helpers each wrap one framework call behind object-typed parameters and cast on entry, so
 * a wrong argument type raises an InvalidCastException inside that helper.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using System.Xml;
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Exceptions
{
    internal static class ElementPrintHelper
    {
        /// <summary>
        /// Builds the printable copy, then shows the preview modally, so this call blocks until the
        /// dialog closes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void PrintElement(object element, object counter)
        {
            // The element must be a FrameworkElement, or this cast throws.
            FrameworkElement elementToPrint = (FrameworkElement)element;
            PrintableElement printableElement = new PrintableElement();
            // The copy comes from a XAML round trip, so it is a new element with no parent, and
            // the original stays where it is.
            printableElement.ElementToPrint = (FrameworkElement)DuplicateElement(elementToPrint);
            // The size is read from the original because the fresh copy has not been through a
            // layout pass yet; an original that was never measured gives 0 by 0.
            printableElement.Height = GetDesiredSize(elementToPrint).Height;
            printableElement.Width = GetDesiredSize(elementToPrint).Width;
            // The using block disposes the preview once ShowDialog returns.
            using (PrintPreview printPreview = new PrintPreview(PrintMode.Element))
            {
                // The counter must be a string or null; any other type makes this cast throw.
                printPreview.Prepare(printableElement, (System.String)counter);
                printPreview.ShowDialog();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static FrameworkElement CloneElement(object reference)
        {
            // A null reference yields null with no serialization attempted.
            if (reference == null)
            {
                return null;
            }

            StringBuilder stringBuilder = new StringBuilder();
            // Omitting the XML declaration leaves only element markup in the builder, and
            // OmitDuplicates drops repeated namespace declarations.
            var xmlWriter = new XmlWriterSettings { OmitXmlDeclaration = true, NamespaceHandling = System.Xml.NamespaceHandling.OmitDuplicates };
            var designerSerialization = new System.Windows.Markup.XamlDesignerSerializationManager((XmlWriter)CreateXmlWriter(stringBuilder, xmlWriter));
            // Expression mode writes bindings and other expressions as markup instead of their
            // current evaluated values.
            designerSerialization.XamlWriterMode = System.Windows.Markup.XamlWriterMode.Expression;
            SaveXaml(reference, designerSerialization);

            // Every Replace edits the same StringBuilder in place, in the order written, so each
            // pattern is matched against the text left by the previous ones; this first pass
            // deletes each looked-up string outright.
            stringBuilder.Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(181286), string.Empty)
                         .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(181310), string.Empty)
                         .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(181352), string.Empty)
                         .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(181382), string.Empty)
                         .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(181410), string.Empty)
                         .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(181446), string.Empty)
                         .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(181484), string.Empty)
                         .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(181516), string.Empty)
                         .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(181558), string.Empty)
                         .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(181598), string.Empty)
                         .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(181638), string.Empty)
                         .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(181666), string.Empty)
                         .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(181700), string.Empty)
                         .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(181736), string.Empty)
                         .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(181770), string.Empty)
                         .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(181806), string.Empty)
                         .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(181834), string.Empty);

            // The resource must be found, because its ToString() text is used as a search pattern
            // in the next pass.
            object resource = Application.Current.TryFindResource(Workers.CustomerCustomer.DeleteGenericInitializer(39968));

            // This second pass substitutes instead of deleting, and several patterns share a
            // target; for example, four different patterns all become the text stored under
            // 183310.
            var xmlSerialize = stringBuilder.Replace(resource.ToString(), (string)Workers.CustomerCustomer.DeleteGenericInitializer(181860))
                                            .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(181874), (string)Workers.CustomerCustomer.DeleteGenericInitializer(181860))
                                            .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(181952), (string)Workers.CustomerCustomer.DeleteGenericInitializer(182058))
                                            .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(182252), (string)Workers.CustomerCustomer.DeleteGenericInitializer(182368))
                                            .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(182524), (string)Workers.CustomerCustomer.DeleteGenericInitializer(182626))
                                            .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(182770), (string)Workers.CustomerCustomer.DeleteGenericInitializer(182888))
                                            .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(183046), (string)Workers.CustomerCustomer.DeleteGenericInitializer(183310))
                                            .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(183388), (string)Workers.CustomerCustomer.DeleteGenericInitializer(183660))
                                            .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(183738), (string)Workers.CustomerCustomer.DeleteGenericInitializer(184004))
                                            .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(184074), (string)Workers.CustomerCustomer.DeleteGenericInitializer(183310))
                                            .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(184328), (string)Workers.CustomerCustomer.DeleteGenericInitializer(183310))
                                            .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(184612), (string)Workers.CustomerCustomer.DeleteGenericInitializer(183660))
                                            .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(184904), (string)Workers.CustomerCustomer.DeleteGenericInitializer(184004))
                                            .Replace((string)Workers.CustomerCustomer.DeleteGenericInitializer(185190), (string)Workers.CustomerCustomer.DeleteGenericInitializer(183310))
                                            .ToString();

            var readerSettings = new XmlReaderSettings();
            // With DTDs prohibited, the reader throws an XmlException if the rewritten markup
            // contains one.
            readerSettings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
            // The root of the rewritten markup must load as a FrameworkElement, or this cast
            // throws.
            FrameworkElement loadedElement = (FrameworkElement)LoadXaml(CreateXmlReader(new System.IO.StringReader(xmlSerialize), readerSettings));
            // Layout rounding snaps the copy's layout to whole device pixels.
            loadedElement.UseLayoutRounding = true;
            return loadedElement;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DuplicateElement(object element)
        {
            // Delegates to CloneElement, so null in gives null out.
            return CloneElement(element);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Size GetDesiredSize(object element)
        {
            // DesiredSize holds the result of the element's most recent Measure pass and does not
            // trigger a new one.
            return ((UIElement)element).DesiredSize;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateXmlWriter(object builder, object settings)
        {
            // The returned writer appends its output to the given StringBuilder.
            return System.Xml.XmlWriter.Create((StringBuilder)builder, (XmlWriterSettings)settings);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateXmlReader(object reader, object settings)
        {
            return System.Xml.XmlReader.Create((System.IO.TextReader)reader, (System.Xml.XmlReaderSettings)settings);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SaveXaml(object value, object manager)
        {
            // The manager's writer, mode and settings decide how the element is written.
            System.Windows.Markup.XamlWriter.Save(value, (System.Windows.Markup.XamlDesignerSerializationManager)manager);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoadXaml(object reader)
        {
            // Loading creates a new object tree from the markup, separate from any element that
            // was serialized.
            return System.Windows.Markup.XamlReader.Load((System.Xml.XmlReader)reader);
        }
    }
}
