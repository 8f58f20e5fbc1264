/*
 * Turns importer typed values into the family tree's Quality and FamilyChildStatus values.
 * ComputeQuality chooses its lookup text from the media source reached through the shared
 * currentContext. One path reads the value's own trimmed, upper-cased text; the other reads the
 * label of its name type value. GetChildStatus returns a status paired with an optional text, and
 * that text can only come from TryParseEnumValue.
 */
namespace FamilyTreeExport {
    internal partial class RecordReader : Core.GedcomImporter<Core.Contexts.SpacedTextParser> {
        private static Telvozo.MyFamilyTree.Quality ComputeQuality(object a) {
            // The branch depends on currentContext, so the same value can map differently per
            // context: the entry at 43604 gives Weak here but Satisfactory in the path below.
            if (AreStringsEqual(GetMediaSource(GetSourceReference(currentContext)), CreateFromIndex(43438))) {
                string v = ((Gedcom2.Gedcom5.TypedValue)a).GetText() is string t ? StringExtensions.StringHelpers.TrimUpper(t) : null;
                if (AreStringsEqual(v, Localization3.StringTable.cwao(19392))) return Telvozo.MyFamilyTree.Quality.Blank;
                if (v == (string)CreateFromIndex(43604)) return Telvozo.MyFamilyTree.Quality.Weak;
                if (AreStringsEqual(v, CreateFromIndex(44226))) return Telvozo.MyFamilyTree.Quality.Satisfactory;
                if (AreStringsEqual(v, CreateFromIndex(44232))) return Telvozo.MyFamilyTree.Quality.Good;
                if (AreStringsEqual(v, CreateFromIndex(44238))) return Telvozo.MyFamilyTree.Quality.Excellent;
                // Unmatched text, including null from a value with no text, is reported with the
                // name type code and then treated as Blank instead of throwing.
                ReportInvalidEnumeration(GetNameTypeCode(a), ((Gedcom2.Gedcom5.TypedValue)a).GetText());
                return Telvozo.MyFamilyTree.Quality.Blank;
            }
            // A missing name type value leaves w null, which is then compared against each label
            // in turn.
            object nameType = GetNameTypeValue(a);
            string w = nameType != null ? (string)GetEventLabel(nameType) : null;
            if (AreStringsEqual(w, CreateFromIndex(43604))) return Telvozo.MyFamilyTree.Quality.Satisfactory;
            if (AreStringsEqual(w, Localization3.StringTable.cwao(19392))) return Telvozo.MyFamilyTree.Quality.Weak;
            if (w == Localization3.StringTable.cwao(44232)) return Telvozo.MyFamilyTree.Quality.Excellent;
            if (AreStringsEqual(w, CreateFromIndex(44226))) return Telvozo.MyFamilyTree.Quality.Good;
            if (w == Localization3.StringTable.cwao(44256)) return Telvozo.MyFamilyTree.Quality.Satisfactory;
            if (AreStringsEqual(w, CreateFromIndex(44296))) return Telvozo.MyFamilyTree.Quality.Excellent;
            if (AreStringsEqual(w, CreateFromIndex(44244))) return Telvozo.MyFamilyTree.Quality.Weak;
            if (AreStringsEqual(w, CreateFromIndex(44284))) return Telvozo.MyFamilyTree.Quality.Good;
            // Unlike the first branch, the report here passes the value's number rather than its
            // name type code.
            ReportInvalidEnumeration(((Gedcom2.Gedcom5.TypedValue)a).GetNumber(), ((Gedcom2.Gedcom5.TypedValue)a).GetText());
            return Telvozo.MyFamilyTree.Quality.Blank;
        }
        private static System.ValueTuple<Telvozo.MyFamilyTree.FamilyChildStatus, string> GetChildStatus(object a) {
            // Checks for null before any cast, so a missing or whitespace-only value returns Blank
            // with no text.
            if (a == null || string.IsNullOrWhiteSpace(((Gedcom2.Gedcom5.TypedValue)a).GetText()))
                return (Telvozo.MyFamilyTree.FamilyChildStatus.Blank, null);
            string v = ((Gedcom2.Gedcom5.TypedValue)a).GetText() is string t ? StringExtensions.StringHelpers.TrimUpper(t) : null;
            if (v == Localization3.StringTable.cwao(44318)) return (Telvozo.MyFamilyTree.FamilyChildStatus.Proven, null);
            if (v == Localization3.StringTable.cwao(44334)) return (Telvozo.MyFamilyTree.FamilyChildStatus.Challenged, null);
            if (v == Localization3.StringTable.cwao(44358)) return (Telvozo.MyFamilyTree.FamilyChildStatus.Disproven, null);
            // Text other than the three fixed matches goes to TryParseEnumValue with Blank and
            // Custom, and its status and string are returned unchanged.
            TryParseEnumValue<Telvozo.MyFamilyTree.FamilyChildStatus>(a, Telvozo.MyFamilyTree.FamilyChildStatus.Blank, Telvozo.MyFamilyTree.FamilyChildStatus.Custom, out var s, out var c);
            return (s, c);
        }
    }
}
