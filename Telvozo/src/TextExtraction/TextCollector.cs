/*
 * Gathers the non-blank text fields of the loaded family tree into a flat list of TextItem
 * records, and can later write one edited item back into the tree. CollectDatabaseItems walks
 * FamilyTreeContext.Instance and passes each entity to the Process overload picked by its static
 * type. Those overloads recurse into notes, citations, addresses and last-saved notes. Each one
 * ends in either the string overload or the formatted-text overload, which appends an item tagged
 * with its owner object and a type key from StringTable.cwao. ApplyTextItem reads one item by
 * index and uses the owner's runtime type plus that same key to choose the property to overwrite,
 * so the keys used on both sides must stay in step.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Telvozo.MyFamilyTree;
using FamilyTree.Persistence;
using Localization3;
using Storage;
namespace TextExtraction
{
    /// <summary>
    /// Has only static members; the state lives in the caller's list and in the live tree objects
    /// each item points to.
    /// </summary>
    sealed class TextCollector
    {
        #region TEXT EXTRACTION
        /// <summary>
        /// One author can give several items with different owners: its name with the author as
        /// owner, its address details with the Address as owner, and its notes with each Note as
        /// owner.
        /// </summary>
        private static void Process(Author a, ref List<TextItem> items)
        {
            // Casting to string selects the plain-string overload; a null or blank name adds
            // nothing.
            Process((string)a.Name, StringTable.cwao(50098), a, ref items, true, false);
            Process(a.Address, ref items);
            Process(a as INote, ref items);
            Process(a as ILastSaved, ref items);
        }
        /// <summary>
        /// Custom role text is collected only when Role is Custom, so text kept in CustomRole under
        /// any other role is not offered; the person name is flagged as a proper noun.
        /// </summary>
        private static void Process(Association a, ref List<TextItem> items)
        {
            Process(a as INote, ref items);
            Process(a as ICitation, ref items);
            Process(a.PersonName, StringTable.cwao(181220), a, ref items, true, false);
            if (a.Role == Role.Custom)
                Process((string)a.CustomRole, StringTable.cwao(181256), a, ref items, false, false);
        }

        /// <summary>
        /// As with Association, the custom status is gated on its Custom enum value, and here it is
        /// the only scalar field taken.
        /// </summary>
        private static void Process(FamilyChildLink f, ref List<TextItem> items)
        {
            Process(f as INote, ref items);
            if (f.Status == FamilyChildStatus.Custom)
                Process((string)f.CustomStatus, StringTable.cwao(140590), f, ref items, false, false);
        }
        private static void Process(FamilyProperties p, ref List<TextItem> items)
        {
            Process((FlatNote)p.Comment, ref items);
            Process((string)p.Title, StringTable.cwao(168640), p, ref items, true, false);
            Process((string)p.Copyright, StringTable.cwao(257126), p, ref items, false, false);
            Process((string)p.Language, StringTable.cwao(140422), p, ref items, true, false);
        }
        private static void Process(Note n, ref List<TextItem> items)
        {
            Process(n as IFormattedText, n, ref items);
        }
        /// <summary>
        /// Citation and Source pass true for their actual-text notes; every other caller keeps the
        /// default false.
        /// </summary>
        private static void Process(FlatNote n, ref List<TextItem> items, bool isOriginalTextField = false)
        {
            Process(n as IFormattedText, n, ref items, isOriginalTextField);
        }
        /// <summary>
        /// Example: a note whose Text is whitespace adds nothing; a note whose Format equals the
        /// key at 14472 adds one item with Text copied and no data; any other format is parsed into
        /// plain text plus a byte payload. The proper-noun flag is never set on note items, so it
        /// stays false.
        /// </summary>
        private static void Process(IFormattedText f, ObjectBase n, ref List<TextItem> items, bool isOriginalTextField = false)
        {
            if (string.IsNullOrWhiteSpace(f.Text))
                return;

            if (f.Format == StringTable.cwao(14472))
            {
                // The item has no data payload, so ApplyTextItem can write it back only through
                // Text.
                var plainItem = new TextItem() { Type = StringTable.cwao(49782), Text = f.Text };
                plainItem.SetOwner(n);
                plainItem.SetOriginalText(isOriginalTextField);
                items.Add(plainItem);
                return;
            }

            // Text gets the extracted plain text while rtf keeps the formatted payload;
            // ApplyTextItem writes such notes back from the payload, not from Text, so an edit
            // must update the data.
            var (text, rtf) = RichTextStorage.ReadFormattedText(f);
            var item = new TextItem() { Type = StringTable.cwao(49782), Text = text };
            item.SetOwner(n);
            item.SetData(rtf);
            item.SetOriginalText(isOriginalTextField);
            items.Add(item);
        }
        private static void Process(Address a, ref List<TextItem> items)
        {
            Process((string)a.Details, StringTable.cwao(49532), a, ref items, true, false);
        }
        /// <summary>
        /// None of the task fields is flagged as a proper noun; custom status and custom priority
        /// are each collected only under their Custom enum value, and last-saved notes are walked
        /// at the end.
        /// </summary>
        private static void Process(Task t, ref List<TextItem> items)
        {
            Process((string)t.Description, StringTable.cwao(49730), t, ref items, false, false);
            Process((string)t.Title, StringTable.cwao(168640), t, ref items, false, false);
            Process((string)t.Results, StringTable.cwao(257148), t, ref items, false, false);
            Process((string)t.Comments, StringTable.cwao(257166), t, ref items, false, false);
            if (t.Status == TaskStatus.Custom)
                Process((string)t.CustomStatus, StringTable.cwao(140590), t, ref items, false, false);
            if (t.Priority == TaskPriority.Custom)
                Process((string)t.CustomPriority, StringTable.cwao(257186), t, ref items, false, false);
            Process(t as ILastSaved, ref items);
        }
        /// <summary>
        /// Title is flagged as a proper noun; the address adds an item owned by the Address object,
        /// not by the repository.
        /// </summary>
        private static void Process(Repository r, ref List<TextItem> items)
        {
            Process(r.Title, StringTable.cwao(168640), r, ref items, true, false);
            Process(r as INote, ref items);
            Process(r.Address, ref items);
            Process(r as ILastSaved, ref items);
        }

        /// <summary>
        /// Items from this source carry different owners: the source for its own fields, the note
        /// for notes, each data event for its place description, and each repository entry for its
        /// notes and custom type.
        /// </summary>
        private static void Process(Source s, ref List<TextItem> items)
        {
            Process((string)s.Abbreviation, StringTable.cwao(257218), s, ref items, true, false);
            Process((string)s.Author, StringTable.cwao(153448), s, ref items, true, false);
            Process((string)s.Publisher, StringTable.cwao(153642), s, ref items, false, false);
            Process((string)s.Title, StringTable.cwao(168640), s, ref items, true, false);
            // ActualText is cast twice, once for its text and once for the owner, and is marked as
            // original text; on write-back it reaches the IFormattedText branch of ApplyTextItem.
            Process(s.ActualText as IFormattedText, s.ActualText as ObjectBase, ref items, true);
            Process(s as INote, ref items);
            Process(s as ILastSaved, ref items);
            foreach (var note in s.DataNotes.Notes)
                Process(note, ref items);

            // The owner is the data event, so ApplyTextItem matches it in the SourceDataEvent
            // branch, not in the Source branch.
            foreach (var data in s.DataEvents)
                Process(data.PlaceDetails.Description, StringTable.cwao(257246), data, ref items, false, false);
            foreach (var repo in s.Repositories)
            {
                Process(repo as INote, ref items);
                // Custom multimedia type is taken only when the repository entry's type is Custom;
                // the entry itself is the owner.
                if (repo.MultimediaType == MultimediaType.Custom)
                    Process((string)repo.CustomMultimediaType, StringTable.cwao(182740), repo, ref items, false, false);
            }
        }
        /// <summary>
        /// All nine name parts are flagged as proper nouns, and the custom name type is not; the
        /// same key can mean a different property on another owner type.
        /// </summary>
        private static void Process(Name n, ref List<TextItem> items)
        {
            Process((string)n.Names, StringTable.cwao(257298), n, ref items, true, false);
            Process(n.Nickname, StringTable.cwao(257312), n, ref items, true, false);
            Process(n.Prefix, StringTable.cwao(181204), n, ref items, true, false);
            Process(n.Suffix, StringTable.cwao(257332), n, ref items, true, false);
            Process((string)n.Surname, StringTable.cwao(49412), n, ref items, true, false);
            Process((string)n.SurnamePrefix, StringTable.cwao(257348), n, ref items, true, false);
            Process((string)n.Matronymic, StringTable.cwao(257378), n, ref items, true, false);
            Process((string)n.Patronymic, StringTable.cwao(257402), n, ref items, true, false);
            Process((string)n.CallName, StringTable.cwao(257426), n, ref items, true, false);
            Process(n as INote, ref items);
            Process(n as ICitation, ref items);
            if (n.NameType == NameType.Custom)
                Process((string)n.CustomNameType, StringTable.cwao(257446), n, ref items, false, false);
        }

        /// <summary>
        /// The three branches exclude each other and are tried in order. Example: a fact with
        /// IsLdsFact true gives at most its place description, place notes, own notes and
        /// citations, even if DidNotHappen is also true. Only the full branch adds details, cause,
        /// agency, religion, address and associations.
        /// </summary>
        private static void Process(Fact f, ref List<TextItem> items)
        {
            if (f.IsLdsFact)
            {
                Process((string)f.PlaceDetails.Description, StringTable.cwao(257246), f, ref items, true, false);
                Process(f.PlaceDetails as INote, ref items);
                Process(f as INote, ref items);
                Process(f as ICitation, ref items);
                return;
            }
            if (f.DidNotHappen)
            {
                // In this branch TagType is the only scalar field collected.
                Process((string)f.TagType, StringTable.cwao(212772), f, ref items, false, false);
                Process(f as INote, ref items);
                Process(f as ICitation, ref items);
                return;
            }
            Process((string)f.Details, StringTable.cwao(49532), f, ref items, false, false);
            Process((string)f.Cause, StringTable.cwao(213148), f, ref items, false, false);
            // Same key as in the DidNotHappen branch, so ApplyTextItem writes both back to
            // fact.TagType.
            Process(f.TagType, StringTable.cwao(212772), f, ref items, false, false);
            Process(f.ResponsibleAgency, StringTable.cwao(213066), f, ref items, true, false);
            Process((string)f.ReligiousAffiliation, StringTable.cwao(213104), f, ref items, true, false);
            Process((string)f.PlaceDetails.Description, StringTable.cwao(257246), f, ref items, true, false);
            Process(f.PlaceDetails as INote, ref items);
            Process(f.Address, ref items);
            Process(f as INote, ref items);
            Process(f as ICitation, ref items);
            foreach (var a in f.Associations)
                Process(a, ref items);
        }
        /// <summary>
        /// Spouse links from Relationships get notes, citations, last-saved notes and the notes and
        /// citations of each association.
        /// </summary>
        private static void Process(SpouseLink r, ref List<TextItem> items)
        {
            Process(r as INote, ref items);
            Process(r as ICitation, ref items);
            Process(r as ILastSaved, ref items);
            foreach (var a in r.Associations)
                Process(a, ref items);
        }
        /// <summary>
        /// Only the custom modifier is collected, and only when the modifier is Custom.
        /// </summary>
        private static void Process(ParentChildLink r, ref List<TextItem> items)
        {
            if (r.ParentChildModifier == ParentChildModifier.Custom)
                Process((string)r.CustomParentChildModifier, StringTable.cwao(140536), r, ref items, false, false);
        }
        /// <summary>
        /// CustomReference is the only scalar field in this class passed with the original-text
        /// flag set. CustomEvent is collected for both the Custom and FACT event types, and every
        /// actual-text flat note is flagged as original text.
        /// </summary>
        private static void Process(Citation c, ref List<TextItem> items)
        {
            Process(c as INote, ref items);
            Process((string)c.CustomReference, StringTable.cwao(257478), c, ref items, false, true);
            if (c.Role == Role.Custom)
                Process((string)c.CustomRole, StringTable.cwao(181256), c, ref items, false, false);
            if (c.Event == EventType.Custom || c.Event == EventType.FACT)
                Process((string)c.CustomEvent, StringTable.cwao(257512), c, ref items, false, false);
            foreach (var flatNote in c.ActualTexts.FlatNotes)
                Process(flatNote, ref items, true);
        }
        /// <summary>
        /// The file's own fields sit under Properties, yet the item owner is the PackagedFile,
        /// which is what ApplyTextItem matches on.
        /// </summary>
        private static void Process(PackagedFile m, ref List<TextItem> items)
        {
            Process(m as INote, ref items);
            Process(m as ICitation, ref items);
            Process(m as ILastSaved, ref items);
            Process((string)m.Properties.Title, StringTable.cwao(168640), m, ref items, true, false);
            Process((string)m.Properties.Description, StringTable.cwao(49730), m, ref items, false, false);
            Process((string)m.Properties.PlaceDetails.Description, StringTable.cwao(257246), m, ref items, true, false);
            if (m.Properties.MultimediaType == MultimediaType.Custom)
                Process((string)m.Properties.CustomMultimediaType, StringTable.cwao(182740), m, ref items, false, false);
        }

        /// <summary>
        /// A story uses its own type key and ReadStory. It sets neither the proper-noun nor the
        /// original-text flag, and ApplyTextItem writes it back from the data bytes alone.
        /// </summary>
        private static void Process(Story s, ref List<TextItem> items)
        {
            var (text, rtf) = RichTextStorage.ReadStory(s);
            if (!string.IsNullOrWhiteSpace(text))
            {
                var item = new TextItem() { Type = StringTable.cwao(58856), Text = text };
                item.SetOwner(s);
                item.SetData(rtf);
                items.Add(item);
            }
        }
        /// <summary>
        /// Every plain field ends here; null or whitespace values are dropped, so no item ever has
        /// blank Text. All callers pass both flags explicitly.
        /// </summary>
        private static void Process(string value, string type, ObjectBase i, ref List<TextItem> items, bool isProperNounField = false, bool isOriginalTextField = false)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                var item = new TextItem() { Type = type, Text = value };
                item.SetOwner(i);
                item.SetProperNoun(isProperNounField);
                item.SetOriginalText(isOriginalTextField);
                items.Add(item);
            }
        }

        /// <summary>
        /// Each last-saved note goes through Process(Note) and so through the formatted-text path.
        /// </summary>
        private static void Process(ILastSaved c, ref List<TextItem> items)
        {
            foreach (var note in c.LastSavedNotes.Notes)
                Process(note, ref items);
        }
        /// <summary>
        /// Notes is cast to NoteCollection to reach its inner list; each note is owned by itself,
        /// not by the object that holds it.
        /// </summary>
        private static void Process(INote n, ref List<TextItem> items)
        {
            foreach (var note in (n.Notes as NoteCollection).Notes)
                Process(note, ref items);
        }
        /// <summary>
        /// Each citation gets the full Citation overload, which in turn walks its own notes and
        /// actual texts.
        /// </summary>
        private static void Process(ICitation c, ref List<TextItem> items)
        {
            foreach (var citation in (c.Citations as CitationCollection).Citations)
                Process(citation, ref items);
        }
        #endregion
        #region TREE
        /// <summary>
        /// The owner's runtime type is tested in a fixed order, and the first match returns. Within
        /// a branch the type key picks the property, and a key with no match changes nothing.
        /// Example: an item keyed like Title sets task.Title when owned by a Task, or
        /// repository.Title when owned by a Repository. The index must lie inside the list, or the
        /// indexer throws.
        /// </summary>
        internal static void ApplyTextItem(ref List<TextItem> items, int index)
        {
            var item = items[index];
            var owner = item.GetOwner();
            var type = item.Type;

            // Any owner that implements IFormattedText is handled here before every other test.
            // Only two formats are written back: the key at 14472 copies Text, and the key at
            // 14098 decodes the item's data as UTF-8, so that item must carry a payload. Any other
            // format is left as it was.
            if (owner is IFormattedText formatted)
            {
                if (type == StringTable.cwao(49782))
                {
                    if (formatted.Format == StringTable.cwao(14472))
                        formatted.Text = item.Text;
                    else if (formatted.Format == StringTable.cwao(14098))
                        formatted.Text = Encoding.UTF8.GetString(item.GetData());
                }
                return;
            }
            if (owner is FamilyChildLink familyChild)
            {
                if (type == StringTable.cwao(140590))
                    familyChild.CustomStatus = item.Text;
                return;
            }
            if (owner is Association association)
            {
                if (type == StringTable.cwao(181256))
                    association.CustomRole = item.Text;
                else if (type == StringTable.cwao(181220))
                    association.PersonName = item.Text;
                return;
            }
            if (owner is Story story)
            {
                // The story file is rewritten from the data bytes; Text is not used.
                if (type == StringTable.cwao(58856))
                    RichTextStorage.WriteStoryFile(story, item.GetData());
                return;
            }
            if (owner is PackagedFile file)
            {
                // These keys are matched against Properties fields, the same ones
                // Process(PackagedFile) read them from.
                if (type == StringTable.cwao(257246))
                    file.Properties.PlaceDetails.Description = item.Text;
                else if (type == StringTable.cwao(168640))
                    file.Properties.Title = item.Text;
                else if (type == StringTable.cwao(49730))
                    file.Properties.Description = item.Text;
                else if (type == StringTable.cwao(182740))
                    file.Properties.CustomMultimediaType = item.Text;
                return;
            }
            if (owner is Name name)
            {
                if (type == StringTable.cwao(257312))
                    name.Nickname = item.Text;
                else if (type == StringTable.cwao(49412))
                    name.Surname = item.Text;
                else if (type == StringTable.cwao(257446))
                    name.CustomNameType = item.Text;
                else if (type == StringTable.cwao(257402))
                    name.Patronymic = item.Text;
                else if (type == StringTable.cwao(181204))
                    name.Prefix = item.Text;
                else if (type == StringTable.cwao(257348))
                    name.SurnamePrefix = item.Text;
                else if (type == StringTable.cwao(257298))
                    name.Names = item.Text;
                else if (type == StringTable.cwao(257426))
                    name.CallName = item.Text;
                else if (type == StringTable.cwao(257332))
                    name.Suffix = item.Text;
                else if (type == StringTable.cwao(257378))
                    name.Matronymic = item.Text;
                return;
            }
            // These two nested-object branches come before Source because Process(Source) made
            // these objects the owners of their items.
            if (owner is SourceDataEvent dataEvent)
            {
                if (type == StringTable.cwao(257246))
                    dataEvent.PlaceDetails.Description = item.Text;
                return;
            }
            if (owner is SourceRepositoryCitation repositoryCitation)
            {
                if (type == StringTable.cwao(182740))
                    repositoryCitation.CustomMultimediaType = item.Text;
                return;
            }
            if (owner is Source source)
            {
                if (type == StringTable.cwao(257218))
                    source.Abbreviation = item.Text;
                else if (type == StringTable.cwao(153448))
                    source.Author = item.Text;
                else if (type == StringTable.cwao(153642))
                    source.Publisher = item.Text;
                else if (type == StringTable.cwao(168640))
                    source.Title = item.Text;
                return;
            }
            if (owner is Repository repository)
            {
                if (type == StringTable.cwao(168640))
                    repository.Title = item.Text;
                return;
            }
            if (owner is Task task)
            {
                if (type == StringTable.cwao(49730))
                    task.Description = item.Text;
                else if (type == StringTable.cwao(168640))
                    task.Title = item.Text;
                else if (type == StringTable.cwao(257148))
                    task.Results = item.Text;
                else if (type == StringTable.cwao(257166))
                    task.Comments = item.Text;
                else if (type == StringTable.cwao(257186))
                    task.CustomPriority = item.Text;
                else if (type == StringTable.cwao(140590))
                    task.CustomStatus = item.Text;
                return;
            }
            // The Page key at 154028 is not emitted by any Process overload in this class; the
            // other three keys mirror Process(Citation).
            if (owner is Citation citation)
            {
                if (type == StringTable.cwao(154028))
                    citation.Page = item.Text;
                else if (type == StringTable.cwao(181256))
                    citation.CustomRole = item.Text;
                else if (type == StringTable.cwao(257512))
                    citation.CustomEvent = item.Text;
                else if (type == StringTable.cwao(257478))
                    citation.CustomReference = item.Text;
                return;
            }
            // Details here and in the Address branch share one key; the owner type decides which
            // property gets the text.
            if (owner is Fact fact)
            {
                if (type == StringTable.cwao(49532))
                    fact.Details = item.Text;
                else if (type == StringTable.cwao(213148))
                    fact.Cause = item.Text;
                else if (type == StringTable.cwao(212772))
                    fact.TagType = item.Text;
                else if (type == StringTable.cwao(257246))
                    fact.PlaceDetails.Description = item.Text;
                else if (type == StringTable.cwao(213066))
                    fact.ResponsibleAgency = item.Text;
                else if (type == StringTable.cwao(213104))
                    fact.ReligiousAffiliation = item.Text;
                return;
            }
            if (owner is Address address)
            {
                if (type == StringTable.cwao(49532))
                    address.Details = item.Text;
                return;
            }
            if (owner is FamilyProperties properties)
            {
                if (type == StringTable.cwao(168640))
                    properties.Title = item.Text;
                else if (type == StringTable.cwao(257126))
                    properties.Copyright = item.Text;
                else if (type == StringTable.cwao(140422))
                    properties.Language = item.Text;
                return;
            }
            if (owner is Author author)
            {
                if (type == StringTable.cwao(50098))
                    author.Name = item.Text;
                return;
            }
            // As the last test it needs no return; an owner matching none of the branches leaves
            // the tree untouched.
            if (owner is ParentChildLink parentChildLink)
            {
                if (type == StringTable.cwao(140536))
                    parentChildLink.CustomParentChildModifier = item.Text;
            }
        }

        /// <summary>
        /// Appends to the caller's list without clearing it, so the caller's indexes for
        /// ApplyTextItem depend on this traversal order. People, multimedia, parent-child links (by
        /// the parent's privacy) and spouse links are skipped when read-only. Sources,
        /// repositories, tasks, authors and family properties are collected without a privacy
        /// check.
        /// </summary>
        internal static void CollectDatabaseItems(ref List<TextItem> items)
        {
            foreach (var person in FamilyTreeContext.Instance.People.Where(i => !((Privacy)i.Privacy).IsReadOnly))
            {
                foreach (var fact in person.AllIndividualFacts)
                    Process(fact, ref items);
                foreach (var association in person.Associations)
                    Process(association, ref items);
                foreach (var familyChild in person.FamilyChildLinks)
                    Process(familyChild, ref items);
                // Only the notes of each person's spouse links are taken here; the full
                // spouse-link walk comes later from Relationships.
                foreach (var spouseList in person.FamilySpouseLinks)
                    Process(spouseList as INote, ref items);
                foreach (var lastName in person.Names.Names)
                    Process(lastName, ref items);
                // The story is read only when HasStory is true.
                if (person.Story.HasStory)
                    Process(person.Story, ref items);
                foreach (var note in person.Notes.Notes)
                    Process(note, ref items);
                foreach (var citation in ((CitationCollection)person.Citations).Citations)
                    Process(citation, ref items);
                // Biology notes and the notes of each Y-DNA, autosomal and mitochondrial DNA
                // record are flattened with SelectMany, each cast to NoteCollection.
                foreach (var note in ((NoteCollection)person.Biology.Notes).Notes)
                    Process(note, ref items);
                foreach (var note in person.Biology.YDNA.SelectMany(i => (i.Notes as NoteCollection).Notes))
                    Process(note, ref items);
                foreach (var note in person.Biology.AtDNA.SelectMany(i => (i.Notes as NoteCollection).Notes))
                    Process(note, ref items);
                foreach (var note in person.Biology.MtDNA.SelectMany(i => (i.Notes as NoteCollection).Notes))
                    Process(note, ref items);
            }
            foreach (var multimedia in FamilyTreeContext.Instance.Multimedia.Where(i => !((Privacy)i.Privacy).IsReadOnly))
                Process(multimedia, ref items);
            foreach (var source in FamilyTreeContext.Instance.Sources)
                Process(source, ref items);
            foreach (var repository in FamilyTreeContext.Instance.Repositories)
                Process(repository, ref items);
            foreach (var title in FamilyTreeContext.Instance.Tasks)
                Process(title, ref items);
            foreach (var author in FamilyTreeContext.Instance.Family.AuthorCollection)
                Process(author, ref items);
            // Parent-child links are filtered by their parent's privacy, while spouse links below
            // use their own.
            foreach (var parentChildLink in FamilyTreeContext.Instance.Relationships.OfType<ParentChildLink>().Where(i => !((Privacy)i.Parent.Privacy).IsReadOnly))
                Process(parentChildLink, ref items);
            foreach (var spouseLink in FamilyTreeContext.Instance.Relationships.OfType<SpouseLink>().Where(i => !((Privacy)i.Privacy).IsReadOnly))
                Process(spouseLink, ref items);
            // FamilyProperties is taken once per tree and is cast to reach the concrete overload.
            Process((FamilyProperties)FamilyTreeContext.Instance.Family.FamilyProperties, ref items);
        }
        #endregion

        /// <summary>
        /// Pairs a text value with the live tree object it came from, so ApplyTextItem writes to
        /// that same object.
        /// </summary>
        internal class TextItem
        {
            /// <summary>
            /// ApplyTextItem pattern-matches on this reference to choose a branch.
            /// </summary>
            private ObjectBase owner;
            /// <summary>
            /// Holds the formatted payload for rich notes and stories; plain-string items never set
            /// it.
            /// </summary>
            private byte[] data;
            /// <summary>
            /// Set from the isProperNounField argument; note and story items leave it false.
            /// </summary>
            private bool properNoun;
            /// <summary>
            /// Set for source actual text, citation custom references and citation actual-text
            /// notes.
            /// </summary>
            private bool originalText;

            public string Text { get; set; }
            public ObjectBase GetOwner()
            {
                return owner;
            }
            public void SetOwner(ObjectBase value)
            {
                owner = value;
            }
            /// <summary>
            /// The StringTable.cwao key chosen by the Process call; together with the owner type it
            /// picks the property written back.
            /// </summary>
            public string Type { get; set; }
            public byte[] GetData()
            {
                return data;
            }
            public void SetData(byte[] value)
            {
                data = value;
            }
            public bool GetProperNounFlag()
            {
                return properNoun;
            }
            internal void SetProperNoun(bool value)
            {
                properNoun = value;
            }
            public bool GetOriginalTextFlag()
            {
                return originalText;
            }
            internal void SetOriginalText(bool value)
            {
                originalText = value;
            }
        }

        /// <summary>
        /// Holds a word with an integer offset and length and a list of suggestions; it has no
        /// links to TextItem or to the tree.
        /// </summary>
        internal class SpellWord
        {
            private int offset;
            private int length;

            public int GetOffset()
            {
                return offset;
            }
            public void SetOffset(int value)
            {
                offset = value;
            }
            public int GetLength()
            {
                return length;
            }
            public void SetLength(int value)
            {
                length = value;
            }
            public string Word { get; set; }
            public List<string> Suggestions { get; set; }
        }
    }
}
