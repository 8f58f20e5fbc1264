/*
 * Walks genealogy records (sources, names, facts, dates, citations, associations and media files)
 * and passes each searchable text field to Match. Each call carries a catalog entry, a display
 * label, the object that owns the field and up to two ancestor objects. Hits collect in the one
 * items collection that every overload passes by reference. Record-level overloads first check the
 * static Options flag for their kind and skip the whole record when its Privacy is read-only. They
 * then delegate to overloads for notes, citations, dates, places and associations, which pass the
 * owner along as the parent argument.
 */
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;

namespace FindReplace
{
    internal abstract partial class FindReplaceScanner
    {
        private static void Process(Source s, ref CustomObservableCollection<FindReplaceItem> items)
        {
            // When sources are excluded, nothing below runs, including the nested repository, note
            // and data-event scans.
            if (!((FindReplaceOptions)Options).IncludeSources)
                return;

            Match(s.Abbreviation, ref items, GetCatalogEntry(257218), Resources.Sources_ShortTitle, s, null, null);
            Match(s.Author, ref items, GetCatalogEntry(153448), Resources.Sources_Author, s, null, null);
            Match(s.Publisher, ref items, GetCatalogEntry(153642), Resources.Sources_Publisher, s, null, null);
            Match(s.Title, ref items, GetCatalogEntry(168640), Resources.Sources_Title, s, null, null);
            Match(s.ResponsibleAgency, ref items, GetCatalogEntry(213066), Resources.Sources_ResponsibleAgency, s, null, null);

            // The same ActualText object is passed twice: once cast to IFormattedText for its
            // text, and once as the object a hit will point back to.
            Process((IFormattedText)s.ActualText, s.ActualText, ref items, s, Resources.Sources_Text);
            Process(s as INote, ref items, s, null);
            Process(s as ILastSaved, ref items, s);

            foreach (SourceRepositoryCitation r in s.Repositories)
            {
                // Each repository citation is reported as the owner of its own matches, not the
                // source, so a hit leads to that specific repository entry.
                Match(r.CallNumber, ref items, GetCatalogEntry(154004), Resources.Sources_CallNumber, r, null, null);

                // The custom media type text is searched only when the type is Custom; for any
                // other type the field is skipped even if it holds text.
                if (r.MultimediaType == MultimediaType.Custom)
                    Match(r.CustomMultimediaType, ref items, GetCatalogEntry(182740), Resources.Sources_MediaType, r, null, null);
            }

            foreach (Note note in ((NoteCollection)s.DataNotes).Notes)
                Process((IFormattedText)note, note, ref items, s, null);

            // Data events contribute only their place and date period; the event object itself is
            // the parent for those hits.
            foreach (SourceDataEvent f in s.DataEvents)
            {
                Process(f.PlaceDetails, ref items, f);
                Process(f.DatePeriod, ref items, f);
            }
        }

        private static void Process(Name n, ref CustomObservableCollection<FindReplaceItem> items)
        {
            // A read-only privacy setting hides the entire name, including its notes and
            // citations.
            if (((FindReplaceOptions)Options).IncludeNames == false || n.Privacy.IsReadOnly)
                return;

            Match(n.Names, ref items, GetCatalogEntry(257298), Resources.PersonDetails_Names, n, null, null);
            Match(n.Nickname, ref items, GetCatalogEntry(257312), Resources.PersonDetails_Nickname, n, null, null);
            Match(n.Prefix, ref items, GetCatalogEntry(181204), Resources.PersonDetails_Prefix, n, null, null);
            Match(n.Suffix, ref items, GetCatalogEntry(257332), Resources.PersonDetails_Suffix, n, null, null);
            Match(n.Surname, ref items, GetCatalogEntry(49412), Resources.PersonDetails_Surname, n, null, null);
            Match(n.SurnamePrefix, ref items, GetCatalogEntry(257348), Resources.PersonDetails_SurnamePrefix, n, null, null);
            Match(n.CallName, ref items, GetCatalogEntry(257426), Resources.PersonDetails_CallName, n, null, null);
            Match(n.Patronymic, ref items, GetCatalogEntry(257402), Resources.PersonDetails_Patronymic, n, null, null);
            Match(n.Matronymic, ref items, GetCatalogEntry(257378), Resources.PersonDetails_Matronymic, n, null, null);

            // CustomNameType is searched only when NameType is Custom, the same rule used for
            // custom media types and roles.
            if (n.NameType == NameType.Custom)
                Match(n.CustomNameType, ref items, GetCatalogEntry(257446), Resources.PersonDetails_Type, n, null, null);

            Process(n as INote, ref items, n, null);
            Process(n as ICitation, ref items, n);
        }

        private static void Process(Fact f, ref CustomObservableCollection<FindReplaceItem> items, ObjectBase p)
        {
            // Facts are reported with the fact as owner and p, the record that holds the fact, as
            // the next level up.
            if (!((FindReplaceOptions)Options).IncludeFacts || f.Privacy.IsReadOnly)
                return;

            // LDS facts match only temple, date and place, then return, so their tag, cause, ages,
            // details, address and associations are never searched.
            if (f.IsLdsFact)
            {
                Match(f.Temple, ref items, GetCatalogEntry(95268), Resources.PersonDetails_Temple, f, p, null);
                Process(f.Date, ref items, f);
                Process(f.PlaceDetails, ref items, f);
                Process(f.PlaceDetails as INote, ref items, f, null);
                return;
            }

            // For a fact marked as not happened, the date period is searched instead of Date, and
            // notes and citations are attributed to p rather than to the fact.
            if (f.DidNotHappen)
            {
                Match(f.TagType, ref items, GetCatalogEntry(212772), Resources.PersonDetails_Details, f, p, null);
                Process(f.DatePeriod, ref items, f);
                Process(f as INote, ref items, p, null);
                Process(f as ICitation, ref items, p);
                return;
            }

            Match(f.TagType, ref items, GetCatalogEntry(212772), Resources.PersonDetails_Details, f, p, null);
            Process(f as INote, ref items, p, null);
            Process(f as ICitation, ref items, p);

            Match(f.Cause, ref items, GetCatalogEntry(213148), Resources.PersonDetails_Cause, f, p, null);
            Match(f.ReligiousAffiliation, ref items, GetCatalogEntry(213104), GetReligiousAffiliationLabel(), f, p, null);
            Match(GetFactResponsibleAgency(f), ref items, GetCatalogEntry(213066), GetResponsibleAgencyLabel(), f, p, null);

            // The fact's own AgeAtEvent is the owner of this hit and the fact is its parent, one
            // level deeper than the fields above.
            Match(GetAgeAtEventText(f.AgeAtEvent), ref items, GetCatalogEntry(49782), Resources.PersonDetails_AgeAtEvent, f.AgeAtEvent, f, null);
            foreach (AgeAtEvent age in f.Ages)
                Match(GetAgeAtEventText(age), ref items, GetCatalogEntry(49782), GetAgeAtEventLabel(), age, f, null);

            // The details text is searched only when IsObjectValid accepts the fact.
            if (IsObjectValid(f))
                Match(GetFactDetails(f), ref items, GetCatalogEntry(49532), Resources.PersonDetails_Details, f, p, null);

            Process(f.Date, ref items, f);
            Process(f.PlaceDetails, ref items, f);
            Process(f.PlaceDetails as INote, ref items, f, null);
            Process(f.Address, ref items, f);

            foreach (Association a in f.Associations)
                Process(a, ref items, f, p);
        }

        /// <summary>
        /// Only two descriptors yield text: Interpreted searches the original interpreted text,
        /// TextOnly searches the free text, and any other descriptor adds nothing.
        /// </summary>
        private static void Process(CustomDate d, ref CustomObservableCollection<FindReplaceItem> items, ObjectBase p)
        {
            var type = d.DateDescriptor;
            if (type == DateDescriptor.Interpreted)
            {
                Match(d.InterpretedText, ref items, GetCatalogEntry(166492), Resources.Dates_Original, d, p, null);
                return;
            }

            if (type == DateDescriptor.TextOnly)
                Match(d.Text, ref items, GetCatalogEntry(49782), Resources.Dates_TextOnly, d, p, null);
        }

        private static void Process(Citation c, ref CustomObservableCollection<FindReplaceItem> items, ObjectBase p)
        {
            // Unlike the record-level overloads, citations are not checked for a read-only privacy
            // setting here.
            if (!GetIncludeCitations(Options))
                return;

            Process(c as INote, ref items, c, null);

            // Every flat note of the citation's actual texts is searched under the citation-text
            // label, with the note as the object that owns the text.
            foreach (FlatNote flatNote in c.ActualTexts.FlatNotes)
                Process(flatNote, flatNote, ref items, c, (string)GetCitationsTextLabel());

            if (c.Role == Role.Custom)
                Match(c.CustomRole, ref items, GetCatalogEntry(181256), Resources.Citations_CustomRole, c, p, null);

            var eventType = c.Event;
            // CustomEvent is searched only for the generic EVEN and FACT event types.
            if (eventType == EventType.EVEN || eventType == EventType.FACT)
                Match(c.CustomEvent, ref items, GetCatalogEntry(257512), Resources.Citations_CustomEvent, c, p, null);

            // CustomReference has no type condition and is searched on every included citation.
            Match(c.CustomReference, ref items, GetCatalogEntry(257478), Resources.Citations_CustomReference, c, p, null);

            Process(c.Date, ref items, c);
        }

        /// <summary>
        /// This overload serves associations reached through a fact: f and p fill both ancestor
        /// slots, so a hit records association, fact and holding record.
        /// </summary>
        private static void Process(Association a, ref CustomObservableCollection<FindReplaceItem> items, ObjectBase f, ObjectBase p)
        {
            Process(a as INote, ref items, a, null);
            Process(a as ICitation, ref items, a);

            if (a.Role == Role.Custom)
                Match(a.CustomRole, ref items, GetCatalogEntry(181256), Resources.Citations_CustomRole, a, f, p);

            // The linked person's name is searched only when the association has a non-blank
            // person id.
            if (!IsBlankString(GetAssociationPersonId(a)))
                Match(a.PersonName, ref items, GetCatalogEntry(181220), Resources.PersonDetails_Name, a, f, p);
        }

        /// <summary>
        /// This overload takes one ancestor and labels the person name with GetPersonNameLabel
        /// instead of the fixed resource used in the fact overload.
        /// </summary>
        private static void Process(Association a, ref CustomObservableCollection<FindReplaceItem> items, ObjectBase p)
        {
            Process(a as INote, ref items, a, null);
            Process(a as ICitation, ref items, a);

            if (a.Role == Role.Custom)
                Match(a.CustomRole, ref items, GetCatalogEntry(181256), Resources.Citations_CustomRole, a, p, null);

            if (!IsBlankString(GetAssociationPersonId(a)))
                Match(a.PersonName, ref items, GetCatalogEntry(181220), GetPersonNameLabel(), a, p, null);
        }

        private static void Process(PackagedFile m, ref CustomObservableCollection<FindReplaceItem> items)
        {
            // Media files use GetIncludeMultimedia and the read-only privacy check; when either
            // stops them, notes, citations and save info are skipped too.
            if (!GetIncludeMultimedia(Options) || m.Privacy.IsReadOnly)
                return;

            Match(m.Properties.Title, ref items, GetCatalogEntry(168640), Resources.Properties_Title, m, null, null);
            Match(m.Properties.Description, ref items, GetCatalogEntry(49730), Resources.Properties_Description, m, null, null);
            Process(m.Properties.PlaceDetails, ref items, m);

            // The custom type text counts only when the media type is Custom.
            if (m.Properties.MultimediaType == MultimediaType.Custom)
                Match(m.Properties.CustomMultimediaType, ref items, GetCatalogEntry(182740), Resources.CustomMultimediaType_Title, m, null, null);

            Process(m.Properties.Date, ref items, m);
            Process(m as INote, ref items, m, null);
            Process(m as ICitation, ref items, m);
            Process(m as ILastSaved, ref items, m);
        }
    }
}
