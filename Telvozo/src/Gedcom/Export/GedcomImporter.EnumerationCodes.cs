/*
 * Converts GEDCOM value and type-code nodes into the importer's enumerations: LDS ordinance date
 * status, task status and priority, name type, role, multimedia type, parent-child modifier and
 * family-child status. Each method casts its untyped node to a record, compares one text field
 * against strings fetched from the string table in a fixed order, and returns at the first match.
 * The type-code parsers return a pair of enum value and text. When none of the fixed codes
 * matches, they pass the node to TryParseEnumValue with a default value and a custom value. The
 * LDS status parser instead reports an invalid enumeration and falls back to Blank.
 */
namespace Gedcom.Export
{
    using Telvozo.MyFamilyTree;
    using Genealogy3;
    using Localization3;
    using StringExtensions;

    internal partial class GedcomImporter : Core.GedcomImporter<global::Core.Contexts.SpacedTextParser>
    {
        /// <summary>
        /// The node's Text is tested against each known status string, mostly through
        /// AreStringsEqual, and the first comparison that succeeds decides the result. Two
        /// different table entries both yield DnsCan, so either text maps to the same status.
        /// </summary>
        private static LDSDateStatus ClassifyLdsDateStatus(object node)
        {
            // The cast requires a ValueRecord; a node of any other type throws
            // InvalidCastException before any comparison runs.
            string v = ((GedcomFile.ValueRecord)node).Text;
            if (AreStringsEqual(v, StringTable.Get(44762))) { return LDSDateStatus.DnsCan; }
            if (AreStringsEqual(v, LookupByIndex(40236))) { return LDSDateStatus.Child; }
            if (AreStringsEqual(v, StringTable.Get(44814))) { return LDSDateStatus.Completed; }
            if (AreStringsEqual(v, LookupByIndex(44836))) { return LDSDateStatus.Excluded; }
            if (AreStringsEqual(v, LookupByIndex(44856))) { return LDSDateStatus.Dns; }
            if (AreStringsEqual(v, StringTable.Get(54526))) { return LDSDateStatus.DnsCan; }
            if (AreStringsEqual(v, LookupByIndex(40250))) { return LDSDateStatus.Infant; }
            if (AreStringsEqual(v, StringTable.Get(54544))) { return LDSDateStatus.Pre1970; }
            if (AreStringsEqual(v, LookupByIndex(40214))) { return LDSDateStatus.Stillborn; }
            if (v == (string)LookupByIndex(44934)) { return LDSDateStatus.Submitted; }
            if (AreStringsEqual(v, LookupByIndex(44956))) { return LDSDateStatus.Uncleared; }
            if (AreStringsEqual(v, LookupByIndex(44742))) { return LDSDateStatus.Bic; }
            // Unmatched text is reported with the node's ticks and its raw text. The method then
            // returns Blank instead of throwing, so the import carries on with an empty status.
            ReportInvalidEnumeration(GetNodeTicks(node), ((GedcomFile.ValueRecord)node).Text);
            return LDSDateStatus.Blank;
        }

        /// <summary>
        /// Formal is compared with the string == operator, which is ordinal and case-sensitive. A
        /// recognised code returns null text because the enum value alone describes it. Any other
        /// code becomes Custom and carries the node's Original text, so the source wording is kept.
        /// </summary>
        private static (TaskStatus, string) ParseTaskStatus(object node)
        {
            GedcomFile.TypeCode code = (GedcomFile.TypeCode)node;
            string v = code.Formal;
            if (v == StringTable.Get(55940)) { return (TaskStatus.NotStarted, null); }
            if (v == StringTable.Get(55968)) { return (TaskStatus.InProgress, null); }
            if (v == StringTable.Get(55996)) { return (TaskStatus.Completed, null); }
            if (v == StringTable.Get(56062)) { return (TaskStatus.Postponed, null); }
            if (v == StringTable.Get(56020)) { return (TaskStatus.Canceled, null); }
            if (v == StringTable.Get(56042)) { return (TaskStatus.Problem, null); }
            return (TaskStatus.Custom, code.Original);
        }

        /// <summary>
        /// Works the same way as ParseTaskStatus: four fixed priorities return null text, and
        /// anything else becomes Custom with the Original text.
        /// </summary>
        private static (TaskPriority, string) ParseTaskPriority(object node)
        {
            GedcomFile.TypeCode code = (GedcomFile.TypeCode)node;
            string v = code.Formal;
            if (v == StringTable.Get(56134)) { return (TaskPriority.Low, null); }
            if (v == StringTable.Get(56164)) { return (TaskPriority.Normal, null); }
            if (v == StringTable.Get(56146)) { return (TaskPriority.Medium, null); }
            if (v == StringTable.Get(56182)) { return (TaskPriority.High, null); }
            return (TaskPriority.Custom, code.Original);
        }

        /// <summary>
        /// Unlike the task parsers, a standard name type keeps code.Original beside the enum value.
        /// </summary>
        private static (NameType, string) ParseNameType(object node)
        {
            GedcomFile.TypeCode code = (GedcomFile.TypeCode)node;
            string v = code.Formal;
            if (v == StringTable.Get(44694)) { return (NameType.Aka, code.Original); }
            if (v == StringTable.Get(38934)) { return (NameType.Birth, code.Original); }
            if (v == StringTable.Get(44704)) { return (NameType.Immigrant, code.Original); }
            if (v == StringTable.Get(44726)) { return (NameType.Maiden, code.Original); }
            if (v == StringTable.Get(39162)) { return (NameType.Married, code.Original); }
            if (v == StringTable.Get(57766)) { return (NameType.Professional, code.Original); }
            // This Formal code acts as a generic marker. Its free text, trimmed and upper-cased,
            // is then matched against three further entries, which give FormerSurname, Nick or
            // Religious with null text.
            if (v == StringTable.Get(39032))
            {
                string rawText = code.Original;
                // A null Original stays null instead of being passed to TrimUpper.
                string normalized = rawText == null ? null : StringHelpers.TrimUpper(rawText);
                if (normalized == StringTable.Get(45040)) { return (NameType.FormerSurname, null); }
                if (normalized == StringTable.Get(47008)) { return (NameType.Nick, null); }
                if (normalized == StringTable.Get(45018)) { return (NameType.Religious, null); }
            }
            // Reached for an unknown Formal code, and also for the generic marker whose text
            // matched none of the three extra names. Birth is passed as the default and Custom as
            // the fallback.
            TryParseEnumValue(node, NameType.Birth, NameType.Custom, out NameType parsedType, out string parsedText);
            return (parsedType, parsedText);
        }

        /// <summary>
        /// Fourteen fixed roles each keep the Original text. Anything else is handed to
        /// TryParseEnumValue with Blank as the default.
        /// </summary>
        private static (Role, string) ParseRole(object node)
        {
            GedcomFile.TypeCode code = (GedcomFile.TypeCode)node;
            string v = code.Formal;
            if (v == StringTable.Get(44630)) { return (Role.Child, code.Original); }
            if (v == StringTable.Get(54690)) { return (Role.Clergy, code.Original); }
            if (v == StringTable.Get(44642)) { return (Role.Father, code.Original); }
            if (v == StringTable.Get(54616)) { return (Role.Friend, code.Original); }
            if (v == StringTable.Get(54592)) { return (Role.GodParent, code.Original); }
            if (v == StringTable.Get(43658)) { return (Role.Husband, code.Original); }
            if (v == StringTable.Get(44654)) { return (Role.Mother, code.Original); }
            if (v == StringTable.Get(54576)) { return (Role.Parent, code.Original); }
            if (v == StringTable.Get(54632)) { return (Role.Neighbor, code.Original); }
            if (v == StringTable.Get(54666)) { return (Role.Officiator, code.Original); }
            if (v == StringTable.Get(54646)) { return (Role.MultipleBirth, code.Original); }
            if (v == StringTable.Get(44666)) { return (Role.SpousePartner, code.Original); }
            if (v == StringTable.Get(43646)) { return (Role.Wife, code.Original); }
            if (v == StringTable.Get(54604)) { return (Role.Witness, code.Original); }
            TryParseEnumValue(node, Role.Blank, Role.Custom, out Role parsedRole, out string parsedText);
            return (parsedRole, parsedText);
        }

        /// <summary>
        /// Thirteen fixed media kinds each keep the Original text. Unknown codes go to
        /// TryParseEnumValue with Blank and Custom.
        /// </summary>
        private static (MultimediaType, string) ParseMultimediaType(object node)
        {
            GedcomFile.TypeCode code = (GedcomFile.TypeCode)node;
            string v = code.Formal;
            if (v == StringTable.Get(38678)) { return (MultimediaType.Audio, code.Original); }
            if (v == StringTable.Get(38692)) { return (MultimediaType.Book, code.Original); }
            if (v == StringTable.Get(38704)) { return (MultimediaType.Card, code.Original); }
            if (v == StringTable.Get(38716)) { return (MultimediaType.Electronic, code.Original); }
            if (v == StringTable.Get(38740)) { return (MultimediaType.Fiche, code.Original); }
            if (v == StringTable.Get(38754)) { return (MultimediaType.Film, code.Original); }
            if (v == StringTable.Get(38766)) { return (MultimediaType.Magazine, code.Original); }
            if (v == StringTable.Get(38786)) { return (MultimediaType.Manuscript, code.Original); }
            if (v == StringTable.Get(38810)) { return (MultimediaType.Map, code.Original); }
            if (v == StringTable.Get(38820)) { return (MultimediaType.Newspaper, code.Original); }
            if (v == StringTable.Get(38842)) { return (MultimediaType.Photo, code.Original); }
            if (v == StringTable.Get(38856)) { return (MultimediaType.Tombstone, code.Original); }
            if (v == StringTable.Get(38878)) { return (MultimediaType.Video, code.Original); }
            TryParseEnumValue(node, MultimediaType.Blank, MultimediaType.Custom, out MultimediaType parsedType, out string parsedText);
            return (parsedType, parsedText);
        }

        private static (ParentChildModifier, string) ParseParentChildModifier(object node)
        {
            // This is the only parser here that accepts a null node. A missing modifier returns
            // Natural with no text and skips the cast below.
            if (node == null) { return (ParentChildModifier.Natural, null); }
            GedcomFile.TypeCode code = (GedcomFile.TypeCode)node;
            string v = code.Formal;
            if (v == StringTable.Get(38934)) { return (ParentChildModifier.Natural, code.Original); }
            if (v == StringTable.Get(38948)) { return (ParentChildModifier.Adopted, code.Original); }
            if (v == StringTable.Get(44678)) { return (ParentChildModifier.Foster, code.Original); }
            if (v == StringTable.Get(38966)) { return (ParentChildModifier.Sealing, code.Original); }
            // This uses the same generic table entry as ParseNameType. The normalized free text
            // selects Step or Guardian, and null text is returned for those two.
            if (v == StringTable.Get(39032))
            {
                string rawText = code.Original;
                string normalized = rawText == null ? null : StringHelpers.TrimUpper(rawText);
                if (normalized == StringTable.Get(38984)) { return (ParentChildModifier.Step, null); }
                if (normalized == StringTable.Get(39012)) { return (ParentChildModifier.Guardian, null); }
            }
            // Natural is the default here, matching the null-node case above. Custom is the
            // fallback for unrecognised text.
            TryParseEnumValue(node, ParentChildModifier.Natural, ParentChildModifier.Custom, out ParentChildModifier parsedModifier, out string parsedText);
            return (parsedModifier, parsedText);
        }

        /// <summary>
        /// Three fixed statuses keep the Original text. Other codes are passed to TryParseEnumValue
        /// with Blank as the default and Custom as the fallback.
        /// </summary>
        private static (FamilyChildStatus, string) ParseFamilyChildStatus(object node)
        {
            GedcomFile.TypeCode code = (GedcomFile.TypeCode)node;
            string v = code.Formal;
            if (v == StringTable.Get(44318)) { return (FamilyChildStatus.Proven, code.Original); }
            if (v == StringTable.Get(44334)) { return (FamilyChildStatus.Challenged, code.Original); }
            if (v == StringTable.Get(44358)) { return (FamilyChildStatus.Disproven, code.Original); }
            TryParseEnumValue(node, FamilyChildStatus.Blank, FamilyChildStatus.Custom, out FamilyChildStatus parsedStatus, out string parsedText);
            return (parsedStatus, code.Original);
        }
    }
}
