/*
 * Turns people, image files, lists and report metadata into XElement trees for a report, with
 * CreateElement as the shared factory that every other builder calls. BuildPersonAvatar picks
 * either the person's own primary image or a placeholder file beside the report, and passes that
 * path to BuildFileElement. BuildFileElement checks privacy and resolution, works out the image
 * source and a style-dependent size, and assembles the attributes. The list builders wrap each
 * item in a cell element and use an optional visibility array indexed by item position.
 * BuildReportDocument joins the header, style sheet and size styles into one head element.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Telvozo.MyFamilyTree;
using FamilyTree.Persistence;
using Imaging;
using Model;

namespace Reports {
    internal partial class ReportBuilder {
        /// <summary>
        /// Returns null for a null person; otherwise prefers the person's own image and falls back
        /// to a placeholder chosen by sex.
        /// </summary>
        private XElement BuildPersonAvatar(Person person, string style = "avatar") {
            var context = new PersonContext();
            context.person = person;
            if (context.person == null) {
                return null;
            }

            // The real image is used only when the person and the matched multimedia file both
            // pass the privacy filter and the file exists on disk at its full path; failing any of
            // these drops through to the placeholder.
            if (PersonHasPrimaryImage(context.person) && PersonVisibility.PrivacyFilter.IsPersonVisible(context.person)) {
                var file = ((IEnumerable<PackagedFile>)((FamilyTreeContext)GetDataInstance()).Multimedia)
                    .FirstOrDefault(context.HasSamePrimaryImage);
                if (file != null && PersonVisibility.PrivacyFilter.IsPackagedFileVisible(file, false)) {
                    if (FileExists(GetFullPath(file))) {
                        return BuildFileElement((string)GetFullPath(file), style, "", "");
                    }
                }
            }

            // The placeholder lives in a folder named after the report file, beside the report, so
            // both the directory and the report name must be non-blank or no element is built.
            var directory = Path.GetDirectoryName((string)GetReportId(reportContext));
            var reportName = (string)GetFileNameWithoutExtension(GetReportId(reportContext));
            if (string.IsNullOrEmpty(directory)) {
                return null;
            }

            if (IsBlank(reportName)) {
                return null;
            }

            var fileName = string.Empty;
            // Each sex maps to one placeholder file name taken from the report text table,
            // combined as directory/reportName/file.
            switch (((Biology)GetPersonBiology(context.person)).Sex) {
                case Sex.Male:
                    fileName = Path.Combine(directory, reportName, (string)GetFileName(GetReportText(147600)));
                    break;
                case Sex.Female:
                    fileName = (string)CombinePaths(directory, reportName, GetFileName(GetReportText(147634)));
                    break;
                case Sex.Other:
                case Sex.Unknown:
                case Sex.NotYetKnown:
                    fileName = (string)CombinePaths(directory, reportName,
                                                    GetFileName(Localization3.StringTable.cwao(147672)));
                    break;
            }

            return BuildFileElement(fileName, style, "", "");
        }

        /// <summary>
        /// Returns null when the matched packaged file is hidden by privacy or unresolved; a path
        /// with no matching packaged file is still accepted.
        /// </summary>
        private XElement BuildFileElement(string path, string style = "", string title = "", string caption = "") {
            var filter = new FileNameFilter();
            var source = string.Empty;
            filter.ExpectedFileName = (string)GetFileName(path);
            // The packaged file is matched by bare file name only, so two files with the same name
            // in different folders match the first one in the multimedia collection.
            var file = ((IEnumerable<PackagedFile>)FamilyTreeContext.Instance.Multimedia)
                .FirstOrDefault(filter.MatchesFileName);
            if (file != null) {
                if (!PersonVisibility.PrivacyFilter.IsPackagedFileVisible(file, false)) {
                    return null;
                }

                if (!file.IsResolved) {
                    return null;
                }
            }

            if (!CanExportNotes(reportContext)) {
                // When notes cannot be exported, the file is saved alongside the report and the
                // source becomes a path relative to the report folder.
                SaveReportFile(path);
                if (IsBlank(filter.ExpectedFileName)) {
                    return null;
                }

                var directory = new DirectoryInfo((string)GetReportId(reportContext));
                // The folder part is the directory's full path when the report is empty and only
                // its name otherwise; for example, a report id under C:\out\Tree gives
                // "Tree/photo.jpg" in the second case.
                object folder = IsReportEmpty(reportContext) ? GetFullName(directory) : directory.Name;
                // Backslashes become forward slashes so the source works as a URL-style path.
                source = (string)ReplaceChar(CombinePath(folder, filter.ExpectedFileName), '\\', '/');
            }

            // When notes can be exported, the file is embedded as base64 PNG data instead of being
            // referenced by path, and this assignment replaces any relative path set above.
            if (((WebReportViewModel)reportContext).CanExportNotes()) {
                source = ImageHelper.ConvertToPngBase64(path);
            }

            // The size attribute is added only for an empty report and only when the style matches
            // one of the six known style keys; otherwise it stays null and CreateElement skips it.
            ReportAttribute size = null;
            if (IsReportEmpty(reportContext)) {
                // Each style reads a different layout field but writes it under the same attribute
                // name, formatted with the invariant culture so the number never picks up a locale
                // decimal comma.
                if (StringEquals(style, GetReportText(148690))) {
                    size = new ReportAttribute((string)GetReportText(21154),
                                               cellWidth.ToString((IFormatProvider)GetInvariantCulture()));
                }
                else if (StringEquals(style, Localization3.StringTable.cwao(148704))) {
                    size = new ReportAttribute((string)GetReportText(21154),
                                               cellHeight.ToString((IFormatProvider)GetInvariantCulture()));
                }
                else if (StringEquals(style, GetReportText(148720))) {
                    size = new ReportAttribute((string)GetReportText(21154),
                                               layoutValue1.ToString((IFormatProvider)GetInvariantCulture()));
                }
                else if (StringEquals(style, GetReportText(30934))) {
                    size = new ReportAttribute((string)GetReportText(21154),
                                               layoutValue2.ToString((IFormatProvider)GetInvariantCulture()));
                }
                else if (StringEquals(style, Localization3.StringTable.cwao(148680))) {
                    size = new ReportAttribute((string)GetReportText(21154),
                                               layoutValue3.ToString(CultureInfo.InvariantCulture));
                }
                else if (StringEquals(style, GetReportText(148564))) {
                    size = new ReportAttribute(Localization3.StringTable.cwao(21154),
                                               layoutValue4.ToString((IFormatProvider)GetInvariantCulture()));
                }
            }

            var sourceAttribute = new ReportAttribute((string)GetReportText(148746), source);
            // A blank title falls back to the file name without extension.
            var titleAttribute = new ReportAttribute((string)GetReportText(148756),
                                                     IsBlank(title) ? (string)GetFileNameWithoutExtension(path) : title);
            // A blank style falls back to the same key tested before the size attribute is
            // created, but that fallback is applied after the size was chosen, so a blank style
            // never gets a size.
            var styleAttribute = new ReportAttribute((string)GetReportText(20688),
                                                     IsBlank(style) ? Localization3.StringTable.cwao(30934) : style);
            // The caption is stored under a different attribute name depending on whether the
            // report is empty; an empty caption is dropped by CreateElement.
            var captionKey = IsReportEmpty(reportContext)
                ? Localization3.StringTable.cwao(20680)
                : (string)GetReportText(148618);
            var captionAttribute = new ReportAttribute(captionKey, caption);

            return CreateElement(Localization3.StringTable.cwao(29202), null, true, titleAttribute, styleAttribute,
                                 sourceAttribute, size, captionAttribute);
        }

        /// <summary>
        /// Builds an element whose text is either suppressed (noText), kept as one text node for
        /// one special element name, or split into lines separated by empty elements; null
        /// attributes and attributes with a blank name or value are skipped.
        /// </summary>
        private static XElement CreateElement(object name, string text = "", bool noText = false,
                                              params ReportAttribute[] attributes) {
            if (noText) {
                // noText wins over any supplied text, so no child content is added at all.
                text = null;
            }
            else if (IsNullOrEmptyString(text)) {
                // Null text becomes empty so the element is still created with one empty line of
                // content.
                text = string.Empty;
            }

            var element = new XElement((XName)ToXName(name));
            if (text != null) {
                if (StringEquals(name, GetReportText(29632))) {
                    AddChildElement(element, new ContentItem(new XText(text), true, false));
                }
                else {
                    // For example, "a" + separator + "b" splits into two lines, producing text "a"
                    // (flagged as first), an empty separator element, then text "b".
                    var lines = (string[])SplitString(text, SlotKey20, StringSplitOptions.None);
                    var lineNumber = 1;
                    foreach (var line in lines) {
                        element.Add(new ContentItem(new XText(line), lineNumber == 1, true));
                        // The separator element goes only between lines, never after the last one.
                        if (lineNumber < lines.Length) {
                            AddChildElement(element, BuildEmptyElement());
                        }

                        lineNumber++;
                    }
                }
            }

            foreach (var attribute in attributes) {
                // A null attribute is treated like an unnamed one and skipped.
                var attributeName = attribute == null ? null : attribute.Name;
                if (string.IsNullOrWhiteSpace(attributeName)) {
                    continue;
                }

                if (IsBlank(attribute.Value)) {
                    continue;
                }

                element.SetAttributeValue((XName)ToXName(GetPairName(attribute)), attribute.Value);
            }

            return element;
        }

        /// <summary>
        /// Parses the looked-up value for the given key as XML and returns its root element.
        /// </summary>
        private static XElement ConvertToElement(object value) {
            return (XElement)ParseXElement(GetLookupValue(value));
        }

        /// <summary>
        /// Builds a root element with info, title and head children, added in that order; the title
        /// text comes from the view model.
        /// </summary>
        private XElement BuildReportDocument() {
            var document = CreateElement(GetReportText(33052), "", false, Array.Empty<ReportAttribute>());
            var title = CreateElement(GetReportText(33064), ((WebReportViewModel)reportContext).ReportTitle, false,
                                      Array.Empty<ReportAttribute>());
            var info = CreateElement(GetReportText(33040), null, true, (ReportAttribute)SlotKey01);
            // The header markup, style sheet and size styles are joined into one string and stored
            // as the head text, so CreateElement splits it on the line separator like any other
            // text.
            var markup = string.Join(string.Empty, BuildHeaderMarkup(), BuildStyleSheet(), BuildSizeStyles());
            var head = CreateElement(Localization3.StringTable.cwao(148766), markup, false,
                                     Array.Empty<ReportAttribute>());

            document.Add(info, title, head);
            return document;
        }

        /// <summary>
        /// Returns an empty row for null items. The visible and titles arrays are read by item
        /// position, including hidden items, so they must be at least as long as the item sequence.
        /// </summary>
        private static XElement BuildListElement(IEnumerable<object> items, bool[] visible = null, string[] titles = null,
                                                 bool highlightFirst = false) {
            var row = CreateElement(Localization3.StringTable.cwao(19916), "");
            var index = 0;
            // With highlightFirst, the first visible item uses a different cell element name;
            // plain is set after it, so every later item uses the normal cell name.
            var plain = !highlightFirst;
            if (items == null) {
                return row;
            }

            foreach (var item in items) {
                if (visible == null || visible[index]) {
                    if (plain) {
                        var text = item as string;
                        if (text != null) {
                            ReportAttribute title = titles == null
                                ? null
                                : new ReportAttribute(Localization3.StringTable.cwao(20688), titles[index]);
                            row.Add(CreateElement(Localization3.StringTable.cwao(19924), text, false, title));
                        }
                        else if (item is XElement element) {
                            // An element that already is a cell of the right name is added as is;
                            // any other element is wrapped in a new cell that carries the title.
                            if (element.Name == (XName)Localization3.StringTable.cwao(19924)) {
                                row.Add(item);
                            }
                            else {
                                ReportAttribute title = titles == null
                                    ? null
                                    : new ReportAttribute(Localization3.StringTable.cwao(20688), titles[index]);
                                XElement wrapper = CreateElement(Localization3.StringTable.cwao(19924), null, false, title);
                                wrapper.Add(item);
                                row.Add(wrapper);
                            }
                        }
                        else {
                            // Items that are neither strings nor elements become empty cells, so
                            // the cell count still matches the visible item count.
                            XElement content = CreateElement(Localization3.StringTable.cwao(19924), "");
                            row.Add(content);
                        }
                    }
                    else {
                        var text = item as string;
                        if (text != null) {
                            ReportAttribute title = titles == null
                                ? null
                                : new ReportAttribute(Localization3.StringTable.cwao(20688), titles[index]);
                            row.Add(CreateElement(Localization3.StringTable.cwao(29050), text, false, title));
                        }
                        else if (item is XElement element) {
                            if (element.Name == (XName)Localization3.StringTable.cwao(29050)) {
                                row.Add(item);
                            }
                            else {
                                ReportAttribute title = titles == null
                                    ? null
                                    : new ReportAttribute(Localization3.StringTable.cwao(20688), titles[index]);
                                XElement wrapper = CreateElement(Localization3.StringTable.cwao(29050), null, false, title);
                                wrapper.Add(item);
                                row.Add(wrapper);
                            }
                        }
                        else {
                            XElement content = CreateElement(Localization3.StringTable.cwao(29050), "");
                            row.Add(content);
                        }

                        plain = true;
                    }
                }

                index++;
            }

            return row;
        }

        /// <summary>
        /// Wraps a single row of cells in a container; each visible string becomes one cell, and
        /// the index advances for hidden items too so visibility stays aligned by position.
        /// </summary>
        private static XElement BuildStringListElement(IEnumerable<string> items, bool[] visible = null) {
            var container = CreateElement(Localization3.StringTable.cwao(29036), "");
            var row = CreateElement(Localization3.StringTable.cwao(19916), "");
            var index = 0;
            foreach (var item in items) {
                if (visible == null || visible[index]) {
                    row.Add(CreateElement(Localization3.StringTable.cwao(29050), item));
                }

                index++;
            }

            container.Add(row);
            return container;
        }

        private static XElement BuildHeaderElement() {
            // Creates an element with empty text and one fixed attribute.
            return CreateElement(GetReportText(18218), "", false, (ReportAttribute)SlotKey10);
        }

        private static XElement BuildEmptyElement() {
            // Creates a content-free element; CreateElement uses it as the separator between text
            // lines.
            return CreateElement(GetReportText(29108), null, true);
        }
    }
}
