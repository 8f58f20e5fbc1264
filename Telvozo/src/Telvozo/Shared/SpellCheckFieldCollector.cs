/*
 * Gathers every non-blank text field of the open family tree into a flat list of SpellCheckField
 * entries, and writes an edited value back into the object that owns it. SetDefinition walks
 * people, media, sources, repositories, tasks, authors and the family properties, and hands each
 * object kind to its own Collect method. Each entry records the text, its owning object and a type
 * label that CustomerCustomer.DeleteGenericInitializer returns for a numeric id. SetupDefinition
 * later takes an index into that same list, copies the selected entry's values to related entries,
 * and sets the matching property by owner class and type label. Stories are read from and written
 * to LiteDB file storage through one static RichTextBox that both directions share and clear after
 * each use.
 */
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using LiteDB;
using MyFamilyTree.Workers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Threading;

namespace Telvozo.Shared
{
    #region [Worker]

    //
    // [Worker]
    //
    // Collects the text fields of the open family file and writes edited values back.
    //

    internal sealed partial class SpellCheckFieldCollector
    {
        #region Model

        //
        // One text field of a family object.
        //

        internal partial class SpellCheckField
        {
            /// <summary>
            /// Backing fields for the properties below. _text is the value read from the owner and
            /// _replacement is the value SetupDefinition writes back. _rtf holds a story's rich
            /// text, and the two flags change only through SetCandidate and RunCandidate.
            /// </summary>
            private string _text;
            private string _replacement;
            private string _id;
            private ObjectBase _owner;
            private Person _person;
            private string _type;
            private string _rtf;
            private bool _primaryFlag;
            private bool _secondaryFlag;

            /// <summary>
            /// Runs CalcFailureClass before OrderFailureClass, once for every entry that AddEntry
            /// or CollectStory creates.
            /// </summary>
            public SpellCheckField()
            {
                CalcFailureClass();
                OrderFailureClass(this);
            }

            internal static void OrderFailureClass(object instance)
            {
            }

            internal static void CalcFailureClass()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            /// <summary>
            /// Field text as read by a Collect method. SetupDefinition overwrites it on every
            /// related entry with the selected entry's VisitRequest.
            /// </summary>
            public string VisitRequest
            {
                get { return _text; }
                set { _text = value; }
            }

            /// <summary>
            /// Replacement value, null until assigned because no Collect method sets it.
            /// SetupDefinition copies it from the selected entry to each related entry and writes
            /// it into the owner's property.
            /// </summary>
            public string StartRequest
            {
                get { return _replacement; }
                set { _replacement = value; }
            }

            /// <summary>
            /// AddEntry sets this to an empty string and CollectStory leaves it null. Only the
            /// spouse branch of SetupDefinition reads it.
            /// </summary>
            public string Id
            {
                get { return _id; }
                set { _id = value; }
            }

            /// <summary>
            /// Object that owns the field. SetupDefinition picks the property to write by testing
            /// this object's runtime class, and it matches citations, facts and notes by this
            /// object's Id.
            /// </summary>
            public ObjectBase EnableRequest
            {
                get { return _owner; }
                set { _owner = value; }
            }

            public Person Person
            {
                get { return _person; }
                set { _person = value; }
            }

            /// <summary>
            /// Label from CustomerCustomer.DeleteGenericInitializer for the numeric id the Collect
            /// method used. IsType compares it with string equality, so the same id must be used
            /// for collection and write-back.
            /// </summary>
            public string Type
            {
                get { return _type; }
                set { _type = value; }
            }

            /// <summary>
            /// Set only for stories, to the RichTextBox Rtf. SetupDefinition saves this value, not
            /// StartRequest, into the story file.
            /// </summary>
            public string ComputeRequest
            {
                get { return _rtf; }
                set { _rtf = value; }
            }

            /// <summary>
            /// Set true by the Collect methods for short fields such as names, titles, places,
            /// address lines, languages and agencies. Descriptions, notes, details and task text
            /// keep it false.
            /// </summary>
            public bool SetupCandidate
            {
                get { return _primaryFlag; }
            }

            internal void SetCandidate(bool isinfo) { _primaryFlag = isinfo; }
            

            /// <summary>
            /// Set true only for Source.Text and Citation.Text entries.
            /// </summary>
            public bool AwakeCandidate
            {
                get { return _secondaryFlag; }
            }

            internal void RunCandidate(bool isitem) { _secondaryFlag = isitem; }
            
        }

        #endregion

        #region Recordset

        //
        // A word of a text field with its suggestions.
        //

        internal partial class SpellingMistake
        {
            /// <summary>
            /// Plain storage without checks. Suggestions stays null until a list is assigned.
            /// </summary>
            private int _firstNumber;
            private int _secondNumber;
            private string _word;
            private List<string> _suggestions;

            public SpellingMistake()
            {
                EnableFailureClass();
                RestartFailureClass(this);
            }

            internal static void RestartFailureClass(object instance)
            {
            }

            internal static void EnableFailureClass()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            public int PostCandidate
            {
                get { return _firstNumber; }
                set { _firstNumber = value; }
            }

            public int ResolveCandidate
            {
                get { return _secondNumber; }
                set { _secondNumber = value; }
            }
            
            public string Word
            {
                get { return _word; }
                set { _word = value; }
            }
            
            public List<string> Suggestions
            {
                get { return _suggestions; }
                set { _suggestions = value; }
            }
        }

        #endregion

        #region Handler

        public SpellCheckFieldCollector()
        {
            MapDistributedRepository();
            ManageDistributedRepository(this);
        }

        internal static void ManageDistributedRepository(object instance)
        {
        }

        #endregion

        /// <summary>
        /// One control shared by CollectStory and SetupDefinition to parse and produce story RTF.
        /// Each use ends with Clear, so text from one story does not carry into the next.
        /// </summary>
        private static readonly RichTextBox _richTextBox;

        static SpellCheckFieldCollector()
        {
            // Runs once, when the class is first used; MapDistributedRepository runs before the
            // control is built.
            MapDistributedRepository();
            _richTextBox = new RichTextBox();
        }

        internal static void MapDistributedRepository()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        #region Method

        //
        // Adds an entry for one text field.
        //

        private static SpellCheckField AddEntry(List<SpellCheckField> entries, int typeId, string text, ObjectBase owner)
        {
            // Builds and appends the entry, then returns it so callers can chain SetCandidate or
            // RunCandidate. StartRequest and ComputeRequest stay null here.
            SpellCheckField entry = new SpellCheckField();
            entry.Id = string.Empty;
            entry.Type = (string)CustomerCustomer.DeleteGenericInitializer(typeId);
            entry.VisitRequest = text;
            entry.EnableRequest = owner;
            entries.Add(entry);
            return entry;
        }

        private static bool IsType(string type, int typeId)
        {
            // Looks up the label for typeId again and compares it with ordinal ==. For example, an
            // entry collected with 37172 passes IsType(type, 37172).
            return type == (string)CustomerCustomer.DeleteGenericInitializer(typeId);
        }

        private static void CollectAuthor(object value, ref List<SpellCheckField> entries)
        {
            // The cast throws InvalidCastException if value is not an Author; every Collect method
            // casts its argument the same way.
            Author author = (Author)value;

            if (!string.IsNullOrWhiteSpace(author.Name))
            {
                AddEntry(entries, 51030, author.Name, author).SetCandidate(true);
            }

            if (!string.IsNullOrWhiteSpace(author.LanguagePreference))
            {
                AddEntry(entries, 134668, author.LanguagePreference, author).SetCandidate(true);
            }

            // The author's address fields become separate entries owned by the Address object.
            // Their write-back therefore runs through the Address branch, not the Author branch.
            CollectAddress(author.FullAddress, ref entries);

            foreach (Note note in author.Notes.Notes)
            {
                CollectNote(note, ref entries);
            }
        }

        private static void CollectAssociation(object value, ref List<SpellCheckField> entries)
        {
            Association association = (Association)value;

            foreach (Note note in association.Notes.Notes)
            {
                CollectNote(note, ref entries);
            }

            foreach (Citation citation in association.Citations.Citations)
            {
                CollectCitation(citation, ref entries);
            }

            if (!string.IsNullOrWhiteSpace(association.Type))
            {
                // Written back only through the Association branch of SetupDefinition, with the
                // same id 51314.
                AddEntry(entries, 51314, association.Type, association);
            }
        }

        private static void CollectFamilyProperties(object value, ref List<SpellCheckField> entries)
        {
            FamilyProperties properties = (FamilyProperties)value;

            if (!string.IsNullOrWhiteSpace(properties.Title))
            {
                AddEntry(entries, 37172, properties.Title, properties).SetCandidate(true);
            }

            if (!string.IsNullOrWhiteSpace(properties.Description))
            {
                AddEntry(entries, 37186, properties.Description, properties);
            }

            if (!string.IsNullOrWhiteSpace(properties.Copyright))
            {
                AddEntry(entries, 134708, properties.Copyright, properties);
            }

            if (!string.IsNullOrWhiteSpace(properties.LanguageOfText))
            {
                AddEntry(entries, 134730, properties.LanguageOfText, properties).SetCandidate(true);
            }

            foreach (Note note in properties.Notes.Notes)
            {
                CollectNote(note, ref entries);
            }
        }

        private static void CollectNote(object value, ref List<SpellCheckField> entries)
        {
            Note note = (Note)value;

            // Blank notes produce no entry. Id 22538 is also accepted for Source and Citation
            // text, so the owner's class decides which property gets written.
            if (!string.IsNullOrWhiteSpace(note.Text))
            {
                AddEntry(entries, 22538, note.Text, note);
            }
        }

        private static void CollectAddress(object value, ref List<SpellCheckField> entries)
        {
            Address address = (Address)value;

            // Each non-blank line becomes its own entry. An Address with all seven fields filled
            // yields seven entries that share one owner.
            if (!string.IsNullOrWhiteSpace(address.ContactName))
            {
                AddEntry(entries, 134762, address.ContactName, address).SetCandidate(true);
            }

            if (!string.IsNullOrWhiteSpace(address.Line1))
            {
                AddEntry(entries, 134788, address.Line1, address).SetCandidate(true);
            }

            if (!string.IsNullOrWhiteSpace(address.Line2))
            {
                AddEntry(entries, 134802, address.Line2, address).SetCandidate(true);
            }

            if (!string.IsNullOrWhiteSpace(address.Line3))
            {
                AddEntry(entries, 134816, address.Line3, address).SetCandidate(true);
            }

            if (!string.IsNullOrWhiteSpace(address.City))
            {
                AddEntry(entries, 134830, address.City, address).SetCandidate(true);
            }

            if (!string.IsNullOrWhiteSpace(address.State))
            {
                AddEntry(entries, 134842, address.State, address).SetCandidate(true);
            }

            if (!string.IsNullOrWhiteSpace(address.Country))
            {
                AddEntry(entries, 134856, address.Country, address).SetCandidate(true);
            }
        }

        private static void CollectTask(object value, ref List<SpellCheckField> entries)
        {
            Task task = (Task)value;

            // Description reuses 37186, the id that family and media descriptions also use;
            // write-back tests for the Task class before the type.
            if (!string.IsNullOrWhiteSpace(task.TaskDescription))
            {
                AddEntry(entries, 37186, task.TaskDescription, task);
            }

            if (!string.IsNullOrWhiteSpace(task.TaskSummary))
            {
                AddEntry(entries, 35198, task.TaskSummary, task);
            }
        }

        private static void CollectRepository(object value, ref List<SpellCheckField> entries)
        {
            Repository repository = (Repository)value;

            if (!string.IsNullOrWhiteSpace(repository.Title))
            {
                // Title uses the same 37172 id as source, media and family titles; the address
                // follows as entries owned by the Address.
                AddEntry(entries, 37172, repository.Title, repository).SetCandidate(true);
            }

            foreach (Note note in repository.Notes.Notes)
            {
                CollectNote(note, ref entries);
            }

            CollectAddress(repository.FullAddress, ref entries);
        }

        private static void CollectSource(object value, ref List<SpellCheckField> entries)
        {
            Source source = (Source)value;

            // Entries are appended in this order: abbreviation, author, data notes, notes,
            // publisher, repository-citation notes, text, title, then data-event places.
            if (!string.IsNullOrWhiteSpace(source.Abbreviation))
            {
                AddEntry(entries, 134874, source.Abbreviation, source).SetCandidate(true);
            }

            if (!string.IsNullOrWhiteSpace(source.Author))
            {
                AddEntry(entries, 82084, source.Author, source).SetCandidate(true);
            }

            foreach (Note note in source.DataNotes.Notes)
            {
                CollectNote(note, ref entries);
            }

            foreach (Note note in source.Notes.Notes)
            {
                CollectNote(note, ref entries);
            }

            if (!string.IsNullOrWhiteSpace(source.Publisher))
            {
                AddEntry(entries, 134902, source.Publisher, source);
            }

            foreach (SourceRepositoryCitation repositoryCitation in source.Repositories)
            {
                foreach (Note note in repositoryCitation.Notes.Notes)
                {
                    CollectNote(note, ref entries);
                }
            }

            if (!string.IsNullOrWhiteSpace(source.Text))
            {
                // Source text is flagged through RunCandidate rather than SetCandidate, unlike the
                // other source fields.
                AddEntry(entries, 22538, source.Text, source).RunCandidate(true);
            }

            if (!string.IsNullOrWhiteSpace(source.Title))
            {
                AddEntry(entries, 37172, source.Title, source).SetCandidate(true);
            }

            foreach (SourceDataEvent dataEvent in source.DataEvents)
            {
                if (!string.IsNullOrWhiteSpace(dataEvent.Place))
                {
                    // The owner is the data event, not the source, so write-back runs through the
                    // SourceDataEvent branch.
                    AddEntry(entries, 134924, dataEvent.Place, dataEvent).SetCandidate(true);
                }
            }
        }

        private static void CollectName(object value, ref List<SpellCheckField> entries)
        {
            Name name = (Name)value;

            foreach (Note note in name.Notes.Notes)
            {
                CollectNote(note, ref entries);
            }

            foreach (Citation citation in name.Citations.Citations)
            {
                CollectCitation(citation, ref entries);
            }

            if (!string.IsNullOrWhiteSpace(name.Names))
            {
                // Six name parts, each a separate entry owned by the Name. Each one is written
                // back by its own id in the Name branch.
                AddEntry(entries, 134938, name.Names, name).SetCandidate(true);
            }

            if (!string.IsNullOrWhiteSpace(name.Nickname))
            {
                AddEntry(entries, 134952, name.Nickname, name).SetCandidate(true);
            }

            if (!string.IsNullOrWhiteSpace(name.Prefix))
            {
                AddEntry(entries, 51368, name.Prefix, name).SetCandidate(true);
            }

            if (!string.IsNullOrWhiteSpace(name.Suffix))
            {
                AddEntry(entries, 8660, name.Suffix, name).SetCandidate(true);
            }

            if (!string.IsNullOrWhiteSpace(name.Surname))
            {
                AddEntry(entries, 134972, name.Surname, name).SetCandidate(true);
            }

            if (!string.IsNullOrWhiteSpace(name.SurnamePrefix))
            {
                AddEntry(entries, 134990, name.SurnamePrefix, name).SetCandidate(true);
            }
        }

        private static void CollectFact(object value, ref List<SpellCheckField> entries)
        {
            Fact fact = (Fact)value;

            // Fact order: notes, details, cause, custom tag, agency, religion, place description,
            // place notes, address entries owned by the Address, then citations.
            foreach (Note note in fact.Notes.Notes)
            {
                CollectNote(note, ref entries);
            }

            if (!string.IsNullOrWhiteSpace(fact.Details))
            {
                AddEntry(entries, 90454, fact.Details, fact);
            }

            if (!string.IsNullOrWhiteSpace(fact.Cause))
            {
                AddEntry(entries, 90584, fact.Cause, fact);
            }

            if (!string.IsNullOrWhiteSpace(fact.CustomFactTag))
            {
                AddEntry(entries, 90396, fact.CustomFactTag, fact);
            }

            if (!string.IsNullOrWhiteSpace(fact.ResponsibleAgency))
            {
                AddEntry(entries, 90502, fact.ResponsibleAgency, fact).SetCandidate(true);
            }

            if (!string.IsNullOrWhiteSpace(fact.ReligiousAffiliation))
            {
                AddEntry(entries, 90540, fact.ReligiousAffiliation, fact).SetCandidate(true);
            }

            if (!string.IsNullOrWhiteSpace(fact.PlaceDetails.Description))
            {
                // The place description is owned by the Fact, not by PlaceDetails, so
                // SetupDefinition writes it through fact.PlaceDetails.Description.
                AddEntry(entries, 135020, fact.PlaceDetails.Description, fact).SetCandidate(true);
            }

            foreach (Note note in fact.PlaceDetails.Notes.Notes)
            {
                CollectNote(note, ref entries);
            }

            CollectAddress(fact.FullAddress, ref entries);

            foreach (Citation citation in fact.Citations.Citations)
            {
                CollectCitation(citation, ref entries);
            }
        }

        private static void CollectSpouseRelationship(object value, ref List<SpellCheckField> entries)
        {
            SpouseRelationship relationship = (SpouseRelationship)value;

            // Only notes, link notes and citations are collected, so every entry produced here is
            // owned by a Note or a Citation.
            foreach (Note note in relationship.Notes.Notes)
            {
                CollectNote(note, ref entries);
            }

            foreach (Note note in relationship.LinkNotes.Notes)
            {
                CollectNote(note, ref entries);
            }

            foreach (Citation citation in relationship.Citations.Citations)
            {
                CollectCitation(citation, ref entries);
            }
        }

        private static void CollectParentRelationship(object value, ref List<SpellCheckField> entries)
        {
            ParentRelationship relationship = (ParentRelationship)value;

            // Only the link notes of a parent relationship are collected.
            foreach (Note note in relationship.LinkNotes.Notes)
            {
                CollectNote(note, ref entries);
            }
        }

        private static void CollectCitation(object value, ref List<SpellCheckField> entries)
        {
            Citation citation = (Citation)value;

            // Custom role of the citation.
            if (citation.RoleInEvent == CitationRole.Custom && !string.IsNullOrWhiteSpace(citation.CustomRole))
            {
                // The custom role is collected only when the role is Custom and the text is
                // non-blank; other roles add nothing here.
                AddEntry(entries, 135072, citation.CustomRole, citation);
            }

            foreach (Note note in citation.Notes.Notes)
            {
                CollectNote(note, ref entries);
            }

            if (!string.IsNullOrWhiteSpace(citation.Text))
            {
                // Citation text is collected last and flagged through RunCandidate, like source
                // text.
                AddEntry(entries, 22538, citation.Text, citation).RunCandidate(true);
            }
        }

        private static void CollectPackagedFile(object value, ref List<SpellCheckField> entries)
        {
            PackagedFile file = (PackagedFile)value;

            foreach (Note note in file.Notes.Notes)
            {
                CollectNote(note, ref entries);
            }

            foreach (Citation citation in file.Citations.Citations)
            {
                CollectCitation(citation, ref entries);
            }

            if (!string.IsNullOrWhiteSpace(file.Properties.Title))
            {
                // Media properties are owned by the PackagedFile itself, which the PackagedFile
                // branch writes through its Properties.
                AddEntry(entries, 37172, file.Properties.Title, file).SetCandidate(true);
            }

            if (!string.IsNullOrWhiteSpace(file.Properties.Description))
            {
                AddEntry(entries, 37186, file.Properties.Description, file);
            }

            if (!string.IsNullOrWhiteSpace(file.Properties.Place))
            {
                AddEntry(entries, 134924, file.Properties.Place, file).SetCandidate(true);
            }
        }

        #region [Handlers]

        //
        // Loads a person's story from the file store and adds its plain text and rich text.
        //

        private static void CollectStory(object value, ref List<SpellCheckField> entries)
        {
            // The cast throws before the try block if value is not a Story.
            Story story = (Story)value;

            try
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // If the database, storage or file record is missing, the stream stays empty
                    // and is still handed to LoadFile. Anything thrown in this block lands in the
                    // catch.
                    LiteDatabase database = (LiteDatabase)FamilyTreeData.Instance.GetStoriesDb();
                    if (database != null)
                    {
                        LiteStorage storage = database.FileStorage;
                        if (storage != null)
                        {
                            LiteFileInfo fileInfo = storage.FindById(story.FileId);
                            if (fileInfo != null)
                            {
                                fileInfo.CopyTo(memoryStream);
                                // Rewinds so LoadFile reads the copied bytes from the start.
                                memoryStream.Seek(0, SeekOrigin.Begin);
                            }
                        }
                    }

                    _richTextBox.LoadFile(memoryStream, RichTextBoxStreamType.RichText);
                }
            }
            catch
            {
                // Any failure clears the shared control and adds no entry for this story.
                _richTextBox.Clear();
                return;
            }

            if (!string.IsNullOrWhiteSpace(_richTextBox.Text))
            {
                // Built directly rather than through AddEntry, so Id stays null. The entry keeps
                // both the plain Text in VisitRequest and the Rtf in ComputeRequest.
                SpellCheckField entry = new SpellCheckField();
                entry.Type = (string)CustomerCustomer.DeleteGenericInitializer(8824);
                entry.VisitRequest = _richTextBox.Text;
                entry.EnableRequest = story;
                entry.ComputeRequest = _richTextBox.Rtf;
                entries.Add(entry);
            }

            // Clears the shared control so the next story starts from an empty control.
            _richTextBox.Clear();
        }

        #endregion

        //
        // [Worker.SetupDefinition]
        // Writes the value of the selected entry back to its object and to every related entry.
        // 

        internal static void SetupDefinition(ref List<SpellCheckField> entries, int index)
        {
            // index must be inside the list's bounds, or the List indexer throws
            // ArgumentOutOfRangeException.
            SpellCheckField current = entries[index];
            List<SpellCheckField> related = new List<SpellCheckField>();

            // For example, a Fact with Details and Cause collected gives two entries with the same
            // owner Id. Choosing the Details entry updates only the entries whose Type also equals
            // the Details label, so Cause is left alone.
            if (current.EnableRequest is Citation || current.EnableRequest is Fact || current.EnableRequest is Note)
            {
                // Citations, facts and notes are matched to the current entry by owner Id with an
                // ordinal compare. Every entry whose owner shares that Id and whose type matches
                // takes the new value, including the current entry itself. Each entry in the list
                // needs a non-null owner here, or the lambda throws.
                related.AddRange(entries.Where(item => string.Equals(item.EnableRequest.Id, current.EnableRequest.Id, StringComparison.Ordinal) && string.Equals(item.Type, current.Type, StringComparison.Ordinal)).ToList());
            }
            else
            {
                // Other owners update the selected entry. For a SpouseRelationship owner, the loop
                // also adds entries whose owner is a SpouseRelationship, whose entry Id equals the
                // selected entry's Id, and whose own Id equals the spouse owner's Id.
                SpouseRelationship spouse = current.EnableRequest as SpouseRelationship;
                related.Add(current);

                if (spouse != null)
                {
                    related.AddRange(entries.Where(item => (item.EnableRequest as SpouseRelationship)?.Id == current.Id && spouse.Id == item.Id));
                }
            }

            // Both values are copied before the owner check. An entry with a null owner still gets
            // the new text in the list but changes no object.
            foreach (SpellCheckField item in related)
            {
                item.VisitRequest = current.VisitRequest;
                item.StartRequest = current.StartRequest;

                ObjectBase owner = item.EnableRequest;
                if (owner == null)
                {
                    continue;
                }

                // Dispatch is by owner class first, then by Type. A label with no matching branch
                // leaves the object unchanged. Ids such as 37172 and 22538 are shared across
                // classes, so the class test is what selects the property.
                string type = item.Type;
                string text = item.StartRequest;

                if (owner is Note)
                {
                    if (IsType(type, 22538)) ((Note)owner).Text = text;
                }
                else if (owner is Association)
                {
                    if (IsType(type, 51314)) ((Association)owner).Type = text;
                }
                else if (owner is Story)
                {
                    Story story = (Story)owner;

                    // The saved content is ComputeRequest, not StartRequest: it is written as
                    // ASCII into a memory stream and parsed by the RichTextBox as RTF.
                    if (IsType(type, 8824))
                    {
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            // Flushes before rewinding so the writer's buffered characters reach
                            // the stream before LoadFile reads it.
                            StreamWriter writer = new StreamWriter(memoryStream, Encoding.ASCII);
                            writer.Write(item.ComputeRequest);
                            writer.Flush();
                            memoryStream.Seek(0, SeekOrigin.Begin);
                            _richTextBox.LoadFile(memoryStream, RichTextBoxStreamType.RichText);
                        }

                        LiteDatabase database = (LiteDatabase)FamilyTreeData.Instance.GetStoriesDb();
                        LiteStorage storage = database == null ? null : database.FileStorage;
                        // A missing database, storage or file record gives a null stream and skips
                        // the save; a using statement accepts null.
                        LiteFileInfo fileInfo = storage == null ? null : storage.FindById(story.FileId);

                        using (LiteFileStream fileStream = fileInfo == null ? null : fileInfo.OpenWrite())
                        {
                            if (fileStream != null)
                            {
                                // Writes the RTF that the control produces from what LoadFile
                                // parsed, not the raw ComputeRequest string.
                                _richTextBox.SaveFile(fileStream, RichTextBoxStreamType.RichText);
                                fileStream.Flush();
                            }
                        }

                        _richTextBox.Clear();
                    }
                }
                else if (owner is PackagedFile)
                {
                    // Place, Title and Description are the three media labels collected by
                    // CollectPackagedFile.
                    PackagedFileProperties properties = ((PackagedFile)owner).Properties;

                    if (IsType(type, 134924)) properties.Place = text;
                    else if (IsType(type, 37172)) properties.Title = text;
                    else if (IsType(type, 37186)) properties.Description = text;
                }
                else if (owner is Name)
                {
                    Name name = (Name)owner;

                    if (IsType(type, 134938)) name.Names = text;
                    else if (IsType(type, 134952)) name.Nickname = text;
                    else if (IsType(type, 51368)) name.Prefix = text;
                    else if (IsType(type, 8660)) name.Suffix = text;
                    else if (IsType(type, 134972)) name.Surname = text;
                    else if (IsType(type, 134990)) name.SurnamePrefix = text;
                }
                else if (owner is SourceDataEvent)
                {
                    // Tested before Source; only Place is written for a data event.
                    if (IsType(type, 134924)) ((SourceDataEvent)owner).Place = text;
                }
                else if (owner is Source)
                {
                    Source source = (Source)owner;

                    if (IsType(type, 134874)) source.Abbreviation = text;
                    else if (IsType(type, 82084)) source.Author = text;
                    else if (IsType(type, 134902)) source.Publisher = text;
                    else if (IsType(type, 22538)) source.Text = text;
                    else if (IsType(type, 37172)) source.Title = text;
                }
                else if (owner is Repository)
                {
                    // Title is the only repository field collected; its address lines are written
                    // through the Address branch.
                    if (IsType(type, 37172)) ((Repository)owner).Title = text;
                }
                else if (owner is Task)
                {
                    Task task = (Task)owner;

                    // Task description and summary use ids 37186 and 35198, matching CollectTask.
                    if (IsType(type, 37186)) task.TaskDescription = text;
                    else if (IsType(type, 35198)) task.TaskSummary = text;
                }
                else if (owner is Citation)
                {
                    Citation citation = (Citation)owner;

                    // Besides custom role and text, a 135096 label writes Citation.Page.
                    if (IsType(type, 135096)) citation.Page = text;
                    else if (IsType(type, 135072)) citation.CustomRole = text;
                    else if (IsType(type, 22538)) citation.Text = text;
                }
                else if (owner is Fact)
                {
                    // Every fact field that CollectFact adds with the Fact as owner has a branch
                    // here. Address entries from a fact are owned by the Address and are written
                    // there.
                    Fact fact = (Fact)owner;

                    // Religious affiliation is written back like the other collected fact fields.
                    if (IsType(type, 90454)) fact.Details = text;
                    else if (IsType(type, 90540)) fact.ReligiousAffiliation = text;
                    else if (IsType(type, 90584)) fact.Cause = text;
                    else if (IsType(type, 90396)) fact.CustomFactTag = text;
                    else if (IsType(type, 135020)) fact.PlaceDetails.Description = text;
                    else if (IsType(type, 90502)) fact.ResponsibleAgency = text;
                }
                else if (owner is Address)
                {
                    Address address = (Address)owner;

                    // Seven address labels, one per line collected by CollectAddress.
                    if (IsType(type, 134762)) address.ContactName = text;
                    else if (IsType(type, 134788)) address.Line1 = text;
                    else if (IsType(type, 134802)) address.Line2 = text;
                    else if (IsType(type, 134816)) address.Line3 = text;
                    else if (IsType(type, 134830)) address.City = text;
                    else if (IsType(type, 134842)) address.State = text;
                    else if (IsType(type, 134856)) address.Country = text;
                }
                else if (owner is FamilyProperties)
                {
                    FamilyProperties properties = (FamilyProperties)owner;

                    // Four labels, matching CollectFamilyProperties.
                    if (IsType(type, 37172)) properties.Title = text;
                    else if (IsType(type, 37186)) properties.Description = text;
                    else if (IsType(type, 134708)) properties.Copyright = text;
                    else if (IsType(type, 134730)) properties.LanguageOfText = text;
                }
                else if (owner is Author)
                {
                    Author author = (Author)owner;

                    // Name and LanguagePreference are the two author fields collected.
                    if (IsType(type, 51030)) author.Name = text;
                    else if (IsType(type, 134668)) author.LanguagePreference = text;
                }
            }
        }

        //
        // [Worker.SetDefinition]
        // Collects the text fields of every editable object of the open family file.
        //

        internal static void SetDefinition(object context, ref List<SpellCheckField> entries)
        {
            // Only people whose privacy is not read-only are visited. Entries are appended to the
            // existing list without clearing it, so running this twice on one list repeats every
            // entry.
            foreach (Person person in FamilyTreeData.Instance.People.Where(item => !item.Privacy.IsReadOnly))
            {
                // Facts.
                foreach (Fact fact in person.AllIndividualFacts)
                {
                    CollectFact(fact, ref entries);
                }

                // Associations.
                foreach (Association association in person.Associations)
                {
                    CollectAssociation(association, ref entries);
                }

                // Names.
                foreach (Name name in person.Names.Names)
                {
                    CollectName(name, ref entries);
                }

                // Spouses.
                foreach (SpouseRelationship spouseRelationship in person.SpouseRelationships
                    .Where(item => !item.Privacy.IsReadOnly))
                {
                    // Only spouse relationships that are not read-only reach here; the parent loop
                    // below instead filters on the privacy of RelationTo.
                    CollectSpouseRelationship(spouseRelationship, ref entries);
                }

                // Parents.
                foreach (ParentRelationship parentRelationship in person.ParentRelationships
                    .Where(item => !item.RelationTo.Privacy.IsReadOnly))
                {
                    CollectParentRelationship(parentRelationship, ref entries);
                }

                // Story.
                if (person.Story.HasStory)
                {
                    // Only stories with HasStory are loaded from the story database.
                    CollectStory(person.Story, ref entries);
                }

                // Person notes.
                foreach (Note note in person.Notes.Notes)
                {
                    // Person notes, biology notes and DNA notes all go through InvokeCollectNote,
                    // which forwards to CollectNote.
                    InvokeCollectNote(note, ref entries);
                }

                // Person citations.
                foreach (Citation citation in person.Citations.Citations)
                {
                    CollectCitation(citation, ref entries);
                }

                // Biology notes.
                foreach (Note note in person.Biology.Notes.Notes)
                {
                    InvokeCollectNote(note, ref entries);
                }

                // Person DNA.
                foreach (YDNA dna in person.Biology.YDNA)
                {
                    foreach (Note note in dna.Notes.Notes)
                    {
                        InvokeCollectNote(note, ref entries);
                    }
                }

                // Person DNA.
                foreach (AtDNA dna in person.Biology.AtDNA)
                {
                    foreach (Note note in dna.Notes.Notes)
                    {
                        InvokeCollectNote(note, ref entries);
                    }
                }

                // Person DNA.
                foreach (MtDNA dna in person.Biology.MtDNA)
                {
                    foreach (Note note in dna.Notes.Notes)
                    {
                        InvokeCollectNote(note, ref entries);
                    }
                }

                // Runs once per person, after that person's entries are collected. Dispatcher
                // handlers queued meanwhile run inside this call while the list is still being
                // filled.
                InitDefinition();
            }

            // Media are filtered on privacy. Sources, repositories, tasks and authors below are
            // collected with no privacy test.
            foreach (PackagedFile file in FamilyTreeData.Instance.Multimedia
                .Where(item => !item.Privacy.IsReadOnly))
            {
                CollectPackagedFile(file, ref entries);
            }

            foreach (Source source in FamilyTreeData.Instance.Sources)
            {
                CollectSource(source, ref entries);
            }

            foreach (Repository repository in FamilyTreeData.Instance.Repositories)
            {
                CollectRepository(repository, ref entries);
            }

            foreach (Task task in FamilyTreeData.Instance.Tasks)
            {
                CollectTask(task, ref entries);
            }

            foreach (Author author in FamilyTreeData.Instance.Family.AuthorCollection)
            {
                CollectAuthor(author, ref entries);
            }

            // The family properties object is collected last, after every author.
            CollectFamilyProperties(FamilyTreeData.Instance.Family.FamilyProperties, ref entries);
        }

        private static void InvokeCollectNote(Note note, ref List<SpellCheckField> entries)
        {
            // Forwards to CollectNote without adding anything.
            CollectNote(note, ref entries);
        }

        //
        // [Worker.InitDefinition]
        // Lets the dispatcher process pending work up to render priority.
        //

        internal static void InitDefinition()
        {
            // The frame keeps pumping until the Render-priority callback sets Continue to false.
            // Operations queued ahead of it at Render priority or higher run first, while
            // lower-priority work stays queued.
            DispatcherFrame frame = new DispatcherFrame();

            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Render, new DispatcherOperationCallback(delegate (object argument)
            {
                frame.Continue = false;
                return null;
            }), null);

            // Runs a nested message loop on the current thread and returns once the frame ends.
            System.Windows.Threading.Dispatcher.PushFrame(frame);
        }

        #endregion
    }

    #endregion
}
