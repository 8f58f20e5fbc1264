/*
 * Writes the report as an HTML file for the partial ReportBuilder class. ExportHtml first stores
 * the view model in reportContext, which the style, header and size builders then read. When
 * IsReportEnabled is false, it also writes image assets. It then builds a root element with a
 * language attribute around the head and body elements, and saves it with a doctype through an
 * XmlWriter. The color helpers look up brushes in the application resources and turn them into
 * strings that are formatted into style text with the invariant culture. Any exception is logged
 * and makes the export return false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;
using Telvozo.MyFamilyTree;
using App.Theming;
using ErrorReporting;
using FamilyTree.Persistence;
using FileCaching;
using FileIo;
using Imaging;
using Localization3;
using Model;

namespace Reports;

internal partial class ReportBuilder {

    void AppendPeople(XElement root) {
        // The query is lazy: exclusion, pairing with birth and death days, and the
        // born-after-death filter all run only when AddPersonList enumerates it. The query finally
        // maps each result back to its Person.
        IEnumerable<Person> people = ((FamilyTreeContext)GetDataInstance()).People
            .Where(DelegateCache.SortKeySelectors.IsNotExcluded)
            .Select(DelegateCache.SortKeySelectors.WrapWithBirthDayForPerson)
            .Select(DelegateCache.SortKeySelectors.WrapWithDeathDayForPair)
            .Where(DelegateCache.SortKeySelectors.IsBornAfterDeath)
            .Select(DelegateCache.SortKeySelectors.GetPersonOfDeath);
        AddPersonList(GetBornAfterDeathEnabled(GetSettings()), root, people, (string)GetBornAfterDeathTitle(), true);
    }

    string BuildStyleSheet() {
        // Style text is produced only when IsReportEmpty is true; otherwise the caller gets an
        // empty string.
        if (!IsReportEmpty(reportContext)) {
            return string.Empty;
        }
        string accentColor = FindResourceColor(GetReportText(140924), true);
        string backgroundColor = FindResourceColor(GetReportText(140988), true);
        string textColor = (string)FindResourceColor(StringTable.GetString(141052), true);
        string highlightColor = (string)FindResourceColor(GetReportText(141098), true);
        // Placeholder {0} takes the text color, {1} the accent and {2} the background. A color
        // that FindResourceColor returned as null formats as an empty string.
        string returnValue = string.Format(CultureInfo.InvariantCulture, StringTable.GetString(141144), textColor, accentColor, backgroundColor);
        // In high-contrast mode a second formatted block carrying the highlight color is appended
        // to the base styles.
        if (((App.Theming.ThemeManager)GetCrestInstance()).UseHighContrast) {
            returnValue = (string)ConcatStrings(returnValue, string.Format((IFormatProvider)GetInvariantCulture(), (string)GetReportText(141910), highlightColor));
        }
        return returnValue;
    }

    string BuildHeaderMarkup() {
        WebReportViewModel viewModel = (WebReportViewModel)reportContext;
        // The text and notes colors are looked up by their full key only when IncludeNotes is set.
        // The other colors use a full key only when IsReportEmpty is true. Otherwise
        // FindResourceColor adds its prefix to the key.
        string textColor = FindResourceColor(StringTable.GetString(141052), viewModel.IncludeNotes);
        string borderColor = FindResourceColor(GetReportText(142048), IsReportEmpty(reportContext));
        string highlightColor = FindResourceColor(GetReportText(141098), IsReportEmpty(reportContext));
        string headerBackground = (string)FindResourceColor(GetReportText(142108), IsReportEmpty(reportContext));
        string notesColor = (string)FindResourceColor(GetReportText(142168), viewModel.IncludeNotes);
        string lineColor = FindResourceColor(GetReportText(142202), IsReportEmpty(reportContext));
        // Several placeholders share a value: positions 2 and 5 both get the highlight color, and
        // positions 3, 8 and 9 all get the header background.
        return string.Format((IFormatProvider)GetInvariantCulture(), StringTable.GetString(142254), new object[] { GetReportText(146512), textColor, highlightColor, headerBackground, borderColor, highlightColor, notesColor, lineColor, headerBackground, headerBackground });
    }

    string BuildSizeStyles() {
        WebReportViewModel viewModel = (WebReportViewModel)reportContext;
        // The DPI scale applies only when IsReportEmpty is true. For example, DpiScaleX 1.25 gives
        // cellWidth 187.5, layoutValue1 75, layoutValue2 50 and layoutValue3 20. With IncludeNotes
        // set, it also gives cellHeight 50 and layoutValue4 72.5.
        double scale = IsReportEmpty(reportContext) ? viewModel.DpiScaleX : 1d;
        double zoom = IsReportEmpty(reportContext) ? GetReportValue(reportContext) : 1d;
        // These fields are set to 0 when their condition is false. The returned style strings
        // below still always use the scaled sizes.
        cellWidth = IsReportEmpty(reportContext) ? 150d * scale : 0d;
        cellHeight = viewModel.IncludeNotes ? 40d * scale : 0d;
        layoutValue1 = IsReportEmpty(reportContext) ? 60d * scale : 0d;
        layoutValue2 = IsReportEmpty(reportContext) ? 40d * scale : 0d;
        layoutValue3 = IsReportEmpty(reportContext) ? 16d * scale : 0d;
        layoutValue4 = viewModel.IncludeNotes ? 58d * scale : 0d;
        return (string)ConcatAll(new string[] {
            string.Format((IFormatProvider)GetInvariantCulture(), (string)GetReportText(146614), zoom, 100d / zoom),
            string.Format((IFormatProvider)GetInvariantCulture(), (string)GetReportText(146690), 150d * scale),
            (string)FormatMessage3(GetInvariantCulture(), GetReportText(146796), 40d * scale),
            (string)FormatMessage3(CultureInfo.InvariantCulture, StringTable.GetString(146904), 60d * scale),
            (string)FormatMessage3(GetInvariantCulture(), StringTable.GetString(147074), 40d * scale),
            (string)FormatMessage3(GetInvariantCulture(), GetReportText(147196), 16d * scale),
            (string)FormatMessage3(CultureInfo.InvariantCulture, StringTable.GetString(147374), 58d * scale)
        });
    }

    static string FindResourceColor(object name, bool isFullKey) {
        // When isFullKey is false, a fixed report-text prefix is placed before the name to form
        // the resource key.
        string resourceKey = isFullKey ? (string)name : (string)ConcatStrings(GetReportText(147576), name);
        // TryFindResource returns null for a missing key, so that case falls through to the null
        // return. A resource that exists but is not a Brush makes the cast throw
        // InvalidCastException.
        Brush brush = (Brush)Application.Current.TryFindResource(resourceKey);
        if (brush == null) {
            return null;
        }
        string color = brush.ToString((IFormatProvider)GetInvariantCulture());
        if (color == null) {
            return null;
        }
        // The brush's invariant string form is rewritten with an ordinal text replacement before
        // it is used in CSS.
        return (string)FileHelpers.ReplaceTextCompare(color, StringTable.GetString(147590), GetReportText(19700), StringComparison.Ordinal);
    }

    internal bool ExportHtml(WebReportViewModel viewModel, string path) {
        bool exported;
        try {
            // reportContext must be assigned first because every helper below casts or reads it.
            reportContext = viewModel;
            // Without a report subject the method returns false without creating or touching the
            // output file.
            if (!((WebReportViewModel)reportContext).HasReportSubject()) {
                return false;
            }
            SetCalendarDescriptor(reportContext, GetCalendarDescriptor(GetSettings()));
            if (!IsReportEnabled(reportContext)) {
                ((WebReportViewModel)reportContext).ReportSubtitle = FileHelpers.GetUniqueFullPath(AppStorage.SecondaryStoragePath, NewGuid().ToString(), false);
                // Each asset call passes a source text, a pixel size (220 or 32) and the
                // destination path.
                InsertAt(GetReportText(51296), 220, Path.Combine((string)GetReportId(reportContext), (string)GetReportText(147600)));
                ImageHelper.ExportImage(StringTable.GetString(51330), 220, CombinePath(GetReportId(reportContext), StringTable.GetString(147634)));
                ImageHelper.ExportImage(GetReportText(51368), 220, CombinePath(GetReportId(reportContext), GetReportText(147672)));
                InsertAt(StringTable.GetString(147708), 32, CombinePath(GetReportId(reportContext), GetReportText(147744)));
                InsertAt(StringTable.GetString(147708), 32, CombinePath(GetReportId(reportContext), GetReportText(147744)));
                InsertAt(GetReportText(147764), 32, CombinePath(((WebReportViewModel)reportContext).ReportSubtitle, GetReportText(147804)));
                InsertAt(GetReportText(147828), 32, Path.Combine(((WebReportViewModel)reportContext).ReportSubtitle, (string)GetReportText(147870)));
                InsertAt(GetReportText(147896), 32, Path.Combine((string)GetReportId(reportContext), (string)GetReportText(147934)));
                InsertAt(GetReportText(147956), 32, CombinePath(((WebReportViewModel)reportContext).ReportSubtitle, GetReportText(148010)));
                InsertAt(StringTable.GetString(148048), 32, CombinePath(GetReportId(reportContext), GetReportText(148106)));
                InsertAt(StringTable.GetString(148148), 32, CombinePath(GetReportId(reportContext), GetReportText(148208)));
                ImageHelper.ExportImage(StringTable.GetString(148252), 32, CombinePath(GetReportId(reportContext), GetReportText(148308)));
                ImageHelper.ExportImage(GetReportText(148348), 32, CombinePath(GetReportId(reportContext), GetReportText(148398)));
                InsertAt(GetReportText(148432), 32, CombinePath(GetReportId(reportContext), StringTable.GetString(148468)));
                InsertAt(GetReportText(148488), 32, Path.Combine((string)GetReportId(reportContext), (string)GetReportText(148528)));
            }
            // The root element carries the current culture's name as its language attribute.
            ReportAttribute languageAttribute = new ReportAttribute((string)GetReportText(31108), (string)GetCultureName(GetCurrentCulture()));
            XElement root = CreateElement(StringTable.GetString(27702), null, false, new ReportAttribute[] { languageAttribute });
            XElement head = BuildReportDocument();
            XElement body = BuildReport();
            AddChildren(root, new object[] { head, body });
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = Encoding.UTF8;
            SetOmitXmlDeclaration(settings, true);
            SetIndent(settings, false);
            SetCloseOutput(settings, true);
            // With CheckCharacters off, characters that are invalid in XML are written as they are
            // instead of raising an exception.
            settings.CheckCharacters = false;
            ShowReport(path);
            // UTF8Encoding(false) writes no byte-order mark, and the false append flag replaces
            // any existing file.
            using (TextWriter textWriter = new StreamWriter(path, false, new UTF8Encoding(false))) {
                using (XmlWriter writer = (XmlWriter)CreateXmlWriter(textWriter, settings)) {
                    XDocument document = new XDocument(new object[] {
                        new XDocumentType((string)GetReportText(148552), null, null, null),
                        root
                    });
                    // A null writer skips saving, but the method still reports success.
                    if (writer != null) {
                        SaveDocument(document, writer);
                        FlushWriter(writer);
                    }
                }
            }
            exported = true;
        }
        catch (Exception ex) {
            // Any failure in the steps above is logged. The report id and path are then passed to
            // OpenReportFile and CloseReportFile before the method returns false.
            ReportingService.SubmitLog(ex, true, null, null, null, null);
            OpenReportFile(GetReportId(reportContext));
            CloseReportFile(path);
            exported = false;
        }
        return exported;
    }
}
