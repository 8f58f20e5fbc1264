/*
 * Turns the text of a typed value into a member of the MyFamilyTree EventType, Role or
 * MultimediaType enum. Each mapper casts its argument to a TypedValue and reads its text. It
 * normalises that text and compares it, in a fixed order, against strings fetched by number from
 * CreateFromIndex or Localization3.StringTable.cwao, returning on the first match. Unmatched event
 * labels are reported and fall back to EVEN. Unmatched roles and media types are passed to
 * TryParseEnumValue, and its outputs come back as an enum-and-text pair. The three methods are
 * static and share no state.
 */
namespace FamilyTreeExport
{
    internal partial class RecordReader : Core.GedcomImporter<Core.Contexts.SpacedTextParser>
    {
        /// <summary>
        /// Converts to event type.
        /// </summary>
        private static global::Telvozo.MyFamilyTree.EventType MapEventType(object value)
        {
            // The argument must be a Gedcom2.Gedcom5.TypedValue, because a value of any other type
            // makes this cast throw InvalidCastException before the fallback report is reached.
            string text = ((Gedcom2.Gedcom5.TypedValue)value).GetText();
            // Null text becomes a null label without calling GetEventLabel. GetEventLabel's result
            // is cast to string, so it must return a string or null or this cast throws.
            string label = text == null ? null : (string)GetEventLabel(text);

            // The checks run from top to bottom and the first match wins. If two looked-up strings
            // were ever equal, the earlier event type would hide the later one, so moving a line
            // can change the result.
            if (AreStringsEqual(label, CreateFromIndex(37236)))
                return global::Telvozo.MyFamilyTree.EventType.BIRT;
            // Some checks go through AreStringsEqual and others use the string == operator, which
            // compares contents ordinally and case-sensitively. Switching a line from one form to
            // the other is only a no-op if AreStringsEqual matches the same way.
            if (AreStringsEqual(label, Localization3.StringTable.cwao(39526)))
                return global::Telvozo.MyFamilyTree.EventType.CHR;
            if (label == Localization3.StringTable.cwao(39536))
                return global::Telvozo.MyFamilyTree.EventType.BAPM;
            if (label == (string)CreateFromIndex(37248))
                return global::Telvozo.MyFamilyTree.EventType.DEAT;
            if (AreStringsEqual(label, CreateFromIndex(39608)))
                return global::Telvozo.MyFamilyTree.EventType.BURI;
            if (AreStringsEqual(label, Localization3.StringTable.cwao(43916)))
                return global::Telvozo.MyFamilyTree.EventType.CREM;
            if (AreStringsEqual(label, CreateFromIndex(44380)))
                return global::Telvozo.MyFamilyTree.EventType.PROB;
            if (AreStringsEqual(label, Localization3.StringTable.cwao(37314)))
                return global::Telvozo.MyFamilyTree.EventType.RESI;
            if (AreStringsEqual(label, CreateFromIndex(39596)))
                return global::Telvozo.MyFamilyTree.EventType.CENS;
            // EVEN is both a direct match here and the fallback at the end. A caller therefore
            // cannot tell a recognised label of this kind from an unrecognised one by the return
            // value alone.
            if (AreStringsEqual(label, CreateFromIndex(38572)))
                return global::Telvozo.MyFamilyTree.EventType.EVEN;
            if (label == (string)CreateFromIndex(39584))
                return global::Telvozo.MyFamilyTree.EventType.ADOP;
            if (AreStringsEqual(label, CreateFromIndex(44392)))
                return global::Telvozo.MyFamilyTree.EventType.RETI;
            if (AreStringsEqual(label, CreateFromIndex(43570)))
                return global::Telvozo.MyFamilyTree.EventType.EMIG;
            if (label == (string)CreateFromIndex(43558))
                return global::Telvozo.MyFamilyTree.EventType.IMMI;
            if (AreStringsEqual(label, Localization3.StringTable.cwao(44404)))
                return global::Telvozo.MyFamilyTree.EventType.GRAD;
            if (AreStringsEqual(label, CreateFromIndex(44416)))
                return global::Telvozo.MyFamilyTree.EventType.WILL;
            if (AreStringsEqual(label, CreateFromIndex(44428)))
                return global::Telvozo.MyFamilyTree.EventType.NATU;
            if (AreStringsEqual(label, CreateFromIndex(39572)))
                return global::Telvozo.MyFamilyTree.EventType.BARM;
            if (AreStringsEqual(label, CreateFromIndex(39560)))
                return global::Telvozo.MyFamilyTree.EventType.BASM;
            if (label == (string)CreateFromIndex(44440))
                return global::Telvozo.MyFamilyTree.EventType.BLES;
            if (AreStringsEqual(label, Localization3.StringTable.cwao(44452)))
                return global::Telvozo.MyFamilyTree.EventType.CHRA;
            if (AreStringsEqual(label, CreateFromIndex(39548)))
                return global::Telvozo.MyFamilyTree.EventType.CONF;
            if (AreStringsEqual(label, CreateFromIndex(44464)))
                return global::Telvozo.MyFamilyTree.EventType.FCOM;
            if (AreStringsEqual(label, CreateFromIndex(44476)))
                return global::Telvozo.MyFamilyTree.EventType.ORDN;
            if (AreStringsEqual(label, CreateFromIndex(44488)))
                return global::Telvozo.MyFamilyTree.EventType.CAST;
            if (label == (string)CreateFromIndex(37302))
                return global::Telvozo.MyFamilyTree.EventType.DSCR;
            if (AreStringsEqual(label, CreateFromIndex(44500)))
                return global::Telvozo.MyFamilyTree.EventType.EDUC;
            if (AreStringsEqual(label, CreateFromIndex(44512)))
                return global::Telvozo.MyFamilyTree.EventType.SSN;
            if (label == Localization3.StringTable.cwao(44522))
                return global::Telvozo.MyFamilyTree.EventType.IDNO;
            if (AreStringsEqual(label, CreateFromIndex(44534)))
                return global::Telvozo.MyFamilyTree.EventType.NATI;
            if (label == (string)CreateFromIndex(43462))
                return global::Telvozo.MyFamilyTree.EventType.NMR;
            if (AreStringsEqual(label, Localization3.StringTable.cwao(43472)))
                return global::Telvozo.MyFamilyTree.EventType.NCHI;
            if (AreStringsEqual(label, Localization3.StringTable.cwao(13512)))
                return global::Telvozo.MyFamilyTree.EventType.OCCU;
            if (AreStringsEqual(label, Localization3.StringTable.cwao(44546)))
                return global::Telvozo.MyFamilyTree.EventType.PROP;
            if (label == (string)CreateFromIndex(44558))
                return global::Telvozo.MyFamilyTree.EventType.RELI;
            if (AreStringsEqual(label, CreateFromIndex(39646)))
                return global::Telvozo.MyFamilyTree.EventType.TITL;
            if (AreStringsEqual(label, CreateFromIndex(38584)))
                return global::Telvozo.MyFamilyTree.EventType.FACT;
            if (AreStringsEqual(label, CreateFromIndex(39278)))
                return global::Telvozo.MyFamilyTree.EventType.ENGA;
            if (AreStringsEqual(label, CreateFromIndex(39118)))
                return global::Telvozo.MyFamilyTree.EventType.MARR;
            if (label == (string)CreateFromIndex(39130))
                return global::Telvozo.MyFamilyTree.EventType.DIV;
            if (AreStringsEqual(label, CreateFromIndex(44570)))
                return global::Telvozo.MyFamilyTree.EventType.DIVF;
            if (AreStringsEqual(label, Localization3.StringTable.cwao(39290)))
                return global::Telvozo.MyFamilyTree.EventType.ANUL;
            if (AreStringsEqual(label, Localization3.StringTable.cwao(44582)))
                return global::Telvozo.MyFamilyTree.EventType.MARB;
            if (AreStringsEqual(label, Localization3.StringTable.cwao(44594)))
                return global::Telvozo.MyFamilyTree.EventType.MARC;
            if (label == (string)CreateFromIndex(44606))
                return global::Telvozo.MyFamilyTree.EventType.MARL;
            if (label == (string)CreateFromIndex(44618))
                return global::Telvozo.MyFamilyTree.EventType.MARS;

            // This line is reached only when none of the comparisons above matched. The report
            // receives the result of GetNameTypeCode wrapped as a nullable long, along with
            // GetNameTypeValue for the same value.
            ReportInvalidEnumeration(new long?(GetNameTypeCode(value)), GetNameTypeValue(value));
            // After the report, an unrecognised label still yields EVEN rather than an error
            // result. Callers that need to know about bad input must rely on the report.
            return global::Telvozo.MyFamilyTree.EventType.EVEN;
        }

        /// <summary>
        /// Converts to role.
        /// </summary>
        private static (global::Telvozo.MyFamilyTree.Role, string) MapRole(object value)
        {
            // This has the same cast requirement as MapEventType, so a non-TypedValue argument
            // throws here.
            string text = ((Gedcom2.Gedcom5.TypedValue)value).GetText();
            // Role text is normalised with TrimUpper rather than GetEventLabel. The strings
            // compared below therefore only match if they are in the form TrimUpper produces, and
            // a null text stays a null label.
            string label = text == null ? null : StringExtensions.StringHelpers.TrimUpper(text);

            // These checks use the string == operator, so each is an exact ordinal comparison on
            // the normalised label. Every match here returns null custom text, which means only
            // the fallback at the end of the method can supply custom text.
            if (label == Localization3.StringTable.cwao(44630))
                return (global::Telvozo.MyFamilyTree.Role.Child, null);
            if (label == Localization3.StringTable.cwao(44642))
                return (global::Telvozo.MyFamilyTree.Role.Father, null);
            if (label == Localization3.StringTable.cwao(43658))
                return (global::Telvozo.MyFamilyTree.Role.Husband, null);
            if (label == Localization3.StringTable.cwao(44654))
                return (global::Telvozo.MyFamilyTree.Role.Mother, null);
            if (label == Localization3.StringTable.cwao(44666))
                return (global::Telvozo.MyFamilyTree.Role.SpousePartner, null);
            if (label == Localization3.StringTable.cwao(43646))
                return (global::Telvozo.MyFamilyTree.Role.Wife, null);

            // The Blank and Custom members are passed in as arguments. The boolean result is
            // discarded, so whatever TryParseEnumValue writes to role and custom is returned as
            // is, whether or not it reports success.
            TryParseEnumValue<global::Telvozo.MyFamilyTree.Role>(value, global::Telvozo.MyFamilyTree.Role.Blank, global::Telvozo.MyFamilyTree.Role.Custom, out global::Telvozo.MyFamilyTree.Role role, out string custom);
            // The role comes back from the out parameter unchanged, with the custom text beside
            // it; a known role above never reaches this line.
            return (role, custom);
        }

        /// <summary>
        /// Converts to multimedia type.
        /// </summary>
        private static (global::Telvozo.MyFamilyTree.MultimediaType, string) MapMultimediaType(object value)
        {
            // Multimedia types follow the MapRole scheme: cast to TypedValue, normalise with
            // TrimUpper, compare exactly in order, then fall back to TryParseEnumValue.
            string text = ((Gedcom2.Gedcom5.TypedValue)value).GetText();
            string label = text == null ? null : StringExtensions.StringHelpers.TrimUpper(text);

            // Every known media type returns null as the second element. The order matters only if
            // two looked-up strings were ever equal, in which case the earlier check wins.
            if (label == Localization3.StringTable.cwao(38678))
                return (global::Telvozo.MyFamilyTree.MultimediaType.Audio, null);
            if (label == Localization3.StringTable.cwao(38692))
                return (global::Telvozo.MyFamilyTree.MultimediaType.Book, null);
            if (label == Localization3.StringTable.cwao(38704))
                return (global::Telvozo.MyFamilyTree.MultimediaType.Card, null);
            if (label == Localization3.StringTable.cwao(38716))
                return (global::Telvozo.MyFamilyTree.MultimediaType.Electronic, null);
            if (label == Localization3.StringTable.cwao(38740))
                return (global::Telvozo.MyFamilyTree.MultimediaType.Fiche, null);
            if (label == Localization3.StringTable.cwao(38754))
                return (global::Telvozo.MyFamilyTree.MultimediaType.Film, null);
            if (label == Localization3.StringTable.cwao(38766))
                return (global::Telvozo.MyFamilyTree.MultimediaType.Magazine, null);
            if (label == Localization3.StringTable.cwao(38786))
                return (global::Telvozo.MyFamilyTree.MultimediaType.Manuscript, null);
            if (label == Localization3.StringTable.cwao(38810))
                return (global::Telvozo.MyFamilyTree.MultimediaType.Map, null);
            if (label == Localization3.StringTable.cwao(38820))
                return (global::Telvozo.MyFamilyTree.MultimediaType.Newspaper, null);
            if (label == Localization3.StringTable.cwao(38842))
                return (global::Telvozo.MyFamilyTree.MultimediaType.Photo, null);
            if (label == Localization3.StringTable.cwao(38856))
                return (global::Telvozo.MyFamilyTree.MultimediaType.Tombstone, null);
            if (label == Localization3.StringTable.cwao(38878))
                return (global::Telvozo.MyFamilyTree.MultimediaType.Video, null);

            // The MultimediaType Blank and Custom members go to TryParseEnumValue, and its out
            // values become the returned pair. Its success flag is ignored, so a failed parse
            // still returns whatever it put in mediaType and custom.
            TryParseEnumValue<global::Telvozo.MyFamilyTree.MultimediaType>(value, global::Telvozo.MyFamilyTree.MultimediaType.Blank, global::Telvozo.MyFamilyTree.MultimediaType.Custom, out global::Telvozo.MyFamilyTree.MultimediaType mediaType, out string custom);
            // Unlike MapEventType, this path does not call ReportInvalidEnumeration. Any handling
            // of unmatched text is left to TryParseEnumValue and to the caller.
            return (mediaType, custom);
        }
    }
}
