/*
 * Builds an XmlDocument tree from HTML-like markup by pulling tokens from HtmlTokenizer and
 * placing each element according to which HtmlEntityTable list its lowercased tag name falls in.
 * Two stacks are shared by all the helpers: openElements holds the current ancestor chain, and
 * pendingElements holds elements that are created but not yet placed. Text and comments flush the
 * pending stack before they are appended. ExtractField is a separate helper that cuts a substring
 * out of a string using two markers, each followed by a fixed-width number.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using App.Markup;
using bc;
using Markup;

namespace Markup2
{
    internal class XmlTreeBuilder
    {
        private readonly HtmlTokenizer tokenizer;
        private readonly XmlDocument document;
        private readonly Stack<XmlElement> openElements;
        private readonly Stack<XmlElement> pendingElements;

        private XmlTreeBuilder(string text)
        {
            Startup.Bootstrapper.cwdq();
            document = new XmlDocument();
            openElements = new Stack<XmlElement>();
            pendingElements = new Stack<XmlElement>();
            // Reading one token here primes tokenizer.Kind, so Parse's loop can test the current
            // token before it reads any further.
            tokenizer = new HtmlTokenizer(text);
            tokenizer.ReadNext();
        }

        internal static XmlElement ParseDocument(object text)
        {
            return new XmlTreeBuilder((string)text).Parse();
        }

        internal static string ExtractField(object value)
        {
            string text = (string)value;
            // The start variable first holds the marker's index and is then overwritten with the
            // parsed offset.
            string startMarker = LookupString(27532);
            string endMarker = LookupString(27644);
            // Only the length of this string is used: it is the number of characters read as
            // digits after each marker. For example, with width 4 and "0012" after the start
            // marker, start becomes 12.
            int width = LookupString(27620).Length;
            int start, end;

            start = text.IndexOf(startMarker, StringComparison.Ordinal);
            if (start < 0)
                return LookupString(27556);

            if (text.Length - (start + startMarker.Length) < width
                || !int.TryParse(text.Substring(start + startMarker.Length, width), out start))
                return LookupString(27556);

            // int.TryParse accepts a sign, so a parsed negative offset is rejected here. Every
            // failure path returns the same fallback string.
            if (start < 0 || start > text.Length)
                return LookupString(27556);

            end = text.IndexOf(endMarker, StringComparison.Ordinal);
            if (end < 0)
                return LookupString(27556);

            if (text.Length - (end + endMarker.Length) < width
                || !int.TryParse(text.Substring(end + endMarker.Length, width), out end))
                return LookupString(27556);

            // An end offset past the text is clamped to the text length instead of being rejected.
            if (end > text.Length)
                end = text.Length;

            return text.Substring(start, end - start);
        }

        /// <summary>
        /// Every structural check funnels through here and throws a plain Exception whose message
        /// is a fixed prefix followed by the given message.
        /// </summary>
        private void Require(bool condition, string message)
        {
            if (!condition)
                throw new Exception(LookupString(27664) + message);
        }

        private XmlElement Parse()
        {
            XmlElement root = document.CreateElement(LookupString(27702), LookupString(27714));
            // The synthetic root is pushed first and is never appended anywhere. CloseElement
            // keeps at least one entry on the stack, so the root is never popped there.
            OpenElement(root);

            while (tokenizer.Kind != TokenKind.EndOfFile)
            {
                switch (tokenizer.Kind)
                {
                    case TokenKind.TagOpen:
                        tokenizer.ReadTag();
                        if (tokenizer.Kind == TokenKind.Name)
                        {
                            string tagName = tokenizer.Text.ToLowerInvariant();
                            tokenizer.ReadTag();
                            XmlElement element = document.CreateElement(tagName, LookupString(27714));
                            ReadAttributes(element);

                            // Self-closed tags and lowercase-list names become leaf children.
                            // Primary names are deferred, secondary and tertiary names become the
                            // new parent, and any other name is dropped, though its attributes
                            // were still consumed.
                            if (tokenizer.Kind == TokenKind.EmptyTagClose || HtmlEntityTable.IsInLowercaseList(tagName))
                                AppendElement(element);
                            else if (HtmlEntityTable.IsInPrimaryNames(tagName))
                                DeferElement(element);
                            else if (HtmlEntityTable.IsInSecondaryNames(tagName) || HtmlEntityTable.IsInTertiaryNames(tagName))
                                OpenElement(element);
                        }
                        break;
                    case TokenKind.EndTagOpen:
                        tokenizer.ReadTag();
                        if (tokenizer.Kind == TokenKind.Name)
                        {
                            string closingName = tokenizer.Text.ToLowerInvariant();
                            tokenizer.ReadTag();
                            CloseElement(closingName);
                        }
                        break;
                    case TokenKind.Text:
                        AppendText(tokenizer.Text);
                        break;
                    case TokenKind.Comment:
                        AppendComment(tokenizer.Text);
                        break;
                }

                tokenizer.ReadNext();
            }

            // If the only child is an element with the root's own name, that child is returned in
            // place of the synthetic wrapper.
            XmlElement firstChild = root.FirstChild as XmlElement;
            if (firstChild != null && root.FirstChild == root.LastChild
                && root.FirstChild.LocalName.ToLowerInvariant() == LookupString(27702))
                root = firstChild;

            return root;
        }

        /// <summary>
        /// Copies only the name and attributes, never the children, so a reopened element starts
        /// empty.
        /// </summary>
        private XmlElement CopyElement(XmlElement source)
        {
            XmlElement copy = document.CreateElement(source.LocalName, LookupString(27714));

            for (int i = 0; i < source.Attributes.Count; i++)
            {
                XmlAttribute attribute = source.Attributes[i];
                copy.SetAttribute(attribute.Name, attribute.Value);
            }

            return copy;
        }

        private void AppendElement(XmlElement element)
        {
            Require(openElements.Count > 0, LookupString(27774));
            openElements.Peek().AppendChild(element);
        }

        /// <summary>
        /// A deferred element is placed only when FlushPending runs on the next text or comment, or
        /// when CloseElement meets its matching end tag.
        /// </summary>
        private void DeferElement(XmlElement element)
        {
            pendingElements.Push(element);
        }

        private void OpenElement(XmlElement element)
        {
            // Opening a secondary-name element first closes every primary-name element on top of
            // the stack and queues an empty copy of each, so those copies are reopened inside the
            // new element once content arrives.
            if (HtmlEntityTable.IsInSecondaryNames(element.LocalName))
            {
                while (openElements.Count > 0 && HtmlEntityTable.IsInPrimaryNames(openElements.Peek().LocalName))
                {
                    XmlElement closed = openElements.Pop();
                    Require(openElements.Count > 0, LookupString(27990));
                    pendingElements.Push(CopyElement(closed));
                }
            }

            if (openElements.Count > 0)
            {
                XmlElement parent = openElements.Peek();
                // When the rule matches, the current parent is closed implicitly, and the new
                // element is attached to the grandparent as a sibling of that parent.
                if (HtmlEntityTable.MatchesTagRule(parent.LocalName, element.LocalName))
                {
                    openElements.Pop();
                    parent = openElements.Count > 0 ? openElements.Peek() : null;
                }

                if (parent != null)
                    parent.AppendChild(element);
            }

            openElements.Push(element);
        }

        private bool IsOpen(string name)
        {
            foreach (XmlElement element in openElements)
                if (element.LocalName == name)
                    return true;

            return false;
        }

        private void CloseElement(string name)
        {
            Require(openElements.Count > 0, LookupString(28140));

            // A matching end tag for a deferred element that never received content attaches it as
            // an empty child and does not push it.
            if (pendingElements.Count > 0 && pendingElements.Peek().LocalName == name)
            {
                XmlElement pending = pendingElements.Pop();
                Require(openElements.Count > 0, LookupString(28140));
                openElements.Peek().AppendChild(pending);
                return;
            }

            // An end tag with no matching open element is ignored.
            if (!IsOpen(name))
                return;

            // Pops up to and including the nearest element with this name. Primary-name elements
            // popped along the way are queued as copies, to be reopened by the next FlushPending.
            while (openElements.Count > 1)
            {
                XmlElement closed = openElements.Pop();
                if (closed.LocalName == name)
                    return;

                if (HtmlEntityTable.IsInPrimaryNames(closed.LocalName))
                    pendingElements.Push(CopyElement(closed));
            }
        }

        private void AppendText(string text)
        {
            FlushPending();
            Require(openElements.Count > 0, LookupString(28350));
            openElements.Peek().AppendChild(document.CreateTextNode(text));
        }

        private void AppendComment(string text)
        {
            FlushPending();
            Require(openElements.Count > 0, LookupString(28564));
            openElements.Peek().AppendChild(document.CreateComment(text));
        }

        private void FlushPending()
        {
            XmlElement element;

            // The recursion empties the stack before anything is appended, so elements are
            // reopened bottom-first. For pending [A, B] with B on top, A is appended and pushed,
            // and then B is appended inside A and pushed.
            while (pendingElements.Count > 0)
            {
                element = pendingElements.Pop();
                FlushPending();
                Require(openElements.Count > 0, LookupString(28770));
                openElements.Peek().AppendChild(element);
                openElements.Push(element);
            }
        }

        private void ReadAttributes(XmlElement element)
        {
            string name, value;
            // Stops on the closing token and leaves it current, so Parse can check tokenizer.Kind
            // for EmptyTagClose.
            while (tokenizer.Kind != TokenKind.EndOfFile
                && tokenizer.Kind != TokenKind.TagClose
                && tokenizer.Kind != TokenKind.EmptyTagClose)
            {
                if (tokenizer.Kind == TokenKind.Name)
                {
                    name = tokenizer.Text;
                    tokenizer.ReadEquals();
                    tokenizer.ReadQuotedValue();
                    value = tokenizer.Text;
                    // SetAttribute overwrites an existing attribute, so for a repeated attribute
                    // name the last value wins.
                    element.SetAttribute(name, value);
                }

                // Any token that is not a Name is skipped.
                tokenizer.ReadTag();
            }
        }

        private static string LookupString(int id)
        {
            return (string)Localization3.StringTable.cwao(id);
        }
    }
}
