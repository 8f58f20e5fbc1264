namespace StoryText
{
    using System.Xml;

    using App.Markup;

    using Markup2;

    /// <summary>
    /// Turns HTML into XAML that a TextRange loads as DataFormats.Xaml. The HTML is parsed by
    /// XmlTreeBuilder; its tag lists in HtmlEntityTable decide what is a block (a new paragraph),
    /// what is empty (a line break) and what is inline (its text joins the current paragraph).
    /// </summary>
    internal static class XamlFromHtmlConverter
    {
        #region Fields

        private const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        #endregion

        #region Methods

        /// <summary>
        /// The result is a Section, or a FlowDocument when <paramref name="asFlowDocument"/> is
        /// true, holding one Paragraph per run of text between block elements.
        /// </summary>
        internal static string ConvertHtmlToXaml(string htmlString, bool asFlowDocument)
        {
            XmlElement htmlElement = XmlTreeBuilder.ParseDocument(htmlString);

            XmlDocument xamlDocument = new XmlDocument();
            XmlElement xamlRoot = xamlDocument.CreateElement(null, asFlowDocument ? "FlowDocument" : "Section", XamlNamespace);
            // Spaces that the parser kept between words must survive the XAML reader.
            xamlRoot.SetAttribute("xml:space", "preserve");
            xamlDocument.AppendChild(xamlRoot);

            AddBlockContent(xamlRoot, htmlElement);

            return xamlRoot.OuterXml;
        }

        /// <summary>
        /// A block element closes the paragraph before it, and its content starts new paragraphs.
        /// Text and inline elements go into the current paragraph, which is made when first needed.
        /// </summary>
        private static void AddBlockContent(XmlElement xamlParent, XmlNode htmlNode)
        {
            XmlElement paragraph = null;

            foreach (XmlNode htmlChild in htmlNode.ChildNodes)
            {
                XmlElement htmlChildElement = htmlChild as XmlElement;

                if (htmlChildElement != null && IsBlock(htmlChildElement.LocalName))
                {
                    paragraph = null;
                    AddBlockContent(xamlParent, htmlChildElement);
                    continue;
                }

                // Blank text between blocks makes no paragraph of its own; comments are dropped.
                if (htmlChildElement == null && (htmlChild.NodeType != XmlNodeType.Text || string.IsNullOrWhiteSpace(htmlChild.Value)))
                {
                    continue;
                }

                if (paragraph == null)
                {
                    paragraph = xamlParent.OwnerDocument.CreateElement(null, "Paragraph", XamlNamespace);
                    xamlParent.AppendChild(paragraph);
                }

                AddInlineContent(paragraph, htmlChild);
            }
        }

        /// <summary>
        /// Text becomes a Run, an empty element a LineBreak; the content of any other element is
        /// added in its place.
        /// </summary>
        private static void AddInlineContent(XmlElement xamlParent, XmlNode htmlNode)
        {
            if (htmlNode.NodeType == XmlNodeType.Text)
            {
                XmlElement run = xamlParent.OwnerDocument.CreateElement(null, "Run", XamlNamespace);
                run.AppendChild(xamlParent.OwnerDocument.CreateTextNode(htmlNode.Value));
                xamlParent.AppendChild(run);
                return;
            }

            XmlElement htmlElement = htmlNode as XmlElement;
            if (htmlElement == null)
            {
                return;
            }

            if (HtmlEntityTable.IsInLowercaseList(htmlElement.LocalName))
            {
                xamlParent.AppendChild(xamlParent.OwnerDocument.CreateElement(null, "LineBreak", XamlNamespace));
                return;
            }

            foreach (XmlNode htmlChild in htmlElement.ChildNodes)
            {
                AddInlineContent(xamlParent, htmlChild);
            }
        }

        private static bool IsBlock(string htmlElementName)
        {
            return HtmlEntityTable.IsInSecondaryNames(htmlElementName) || HtmlEntityTable.IsInTertiaryNames(htmlElementName);
        }

        #endregion
    }
}
