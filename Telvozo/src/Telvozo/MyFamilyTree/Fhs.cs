/*
 * Reads a family tree kept in three fixed-length binary record files and adds its people and
 * relationships to a DataCollection. Import finds the three files beside the given path and parses
 * the record file, then the address file, then the name file, into static dictionaries keyed by
 * 16-bit record ids. Conversion then builds one Person per name record, following id links and
 * linked chains into the other dictionaries for facts, comments, places and addresses. It then
 * maps file ids to the new person ids to create spouse and parent-child relationships. Every parse
 * table is static and is emptied by Import when it finishes.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using static Telvozo.Core;
using static Telvozo.MyFamilyTree.Data;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Provides a class to retrieve family information from a set of FHS binary data files.
    /// </summary>
    internal class Fhs
    {
        #region Private static variables:

        /// <summary>
        /// All parse caches are static, so one import must finish, and its finally block must clear
        /// them, before another import starts.
        /// </summary>
        private static Dictionary<int?, NameRecord> _names = new Dictionary<int?, NameRecord>();
        /// <summary>
        /// Comment chunks from record types 5 and 70, keyed by their id at offset 1. GetComment
        /// walks them through NextId, and both people and chained records point into this table by
        /// comment id.
        /// </summary>
        private static Dictionary<int?, CommentRecord> _comments = new Dictionary<int?, CommentRecord>();
        /// <summary>
        /// Marriage records from types 3 and 51. CreateRelationships turns each one into a pair of
        /// spouse relationships, finding the husband and wife through _idLookup.
        /// </summary>
        private static Dictionary<int?, MarriageRecord> _marriages = new Dictionary<int?, MarriageRecord>();
        /// <summary>
        /// Short addresses, filled from the address file when its type byte is 0. ParseRecordFile
        /// also resets this table, so the address file has to be read after the record file.
        /// </summary>
        private static Dictionary<int?, AddressRecord> _addresses = new Dictionary<int?, AddressRecord>();
        /// <summary>
        /// Long addresses, filled from the address file when its type byte is 1. GetAddress checks
        /// this table before the short one.
        /// </summary>
        private static Dictionary<int?, LongAddressRecord> _longAddresses = new Dictionary<int?, LongAddressRecord>();
        /// <summary>
        /// Place records from types 4 and 52, each holding two place texts in one record. GetPlace
        /// returns the first for index 0 and the second for any other index.
        /// </summary>
        private static Dictionary<int?, ShortPlaceRecord> _shortPlaces = new Dictionary<int?, ShortPlaceRecord>();
        /// <summary>
        /// Place records of type 12. Each holds one place text and the id of a second long place
        /// record, which GetPlace follows for index 1.
        /// </summary>
        private static Dictionary<int?, LongPlaceRecord> _longPlaces = new Dictionary<int?, LongPlaceRecord>();
        /// <summary>
        /// Event records of type 6, chained through NextRecordId and collected per person starting
        /// at the name record's Event id.
        /// </summary>
        private static Dictionary<int?, EventRecord> _events = new Dictionary<int?, EventRecord>();
        /// <summary>
        /// Education records of types 7 and 55, collected per person starting at the name record's
        /// EducationId.
        /// </summary>
        private static Dictionary<int?, EducationRecord> _educations = new Dictionary<int?, EducationRecord>();
        /// <summary>
        /// Work records of types 8 and 56, collected per person starting at the name record's
        /// WorkId.
        /// </summary>
        private static Dictionary<int?, WorkRecord> _works = new Dictionary<int?, WorkRecord>();
        /// <summary>
        /// Military records of types 9 and 57, collected per person starting at the name record's
        /// Military id.
        /// </summary>
        private static Dictionary<int?, MilitaryRecord> _militaries = new Dictionary<int?, MilitaryRecord>();
        /// <summary>
        /// Medical records of types 10 and 65, collected per person starting at the name record's
        /// Medical id.
        /// </summary>
        private static Dictionary<int?, MedicalRecord> _medicals = new Dictionary<int?, MedicalRecord>();
        /// <summary>
        /// Maps a name record id to the Id of the Person built for it. CreatePeople fills it, and
        /// CreateRelationships reads it to find people for spouse, father and mother ids; an id
        /// absent here is treated as no person.
        /// </summary>
        private static Dictionary<int, string> _idLookup = new Dictionary<int, string>();
        /// <summary>
        /// The caller's target collection for the current import. It is set just before parsing
        /// starts and reset to null when Import ends.
        /// </summary>
        private static DataCollection _collection;
        /// <summary>
        /// Decodes every fixed-width text field read by the three parsers. Import replaces it on
        /// each call with the caller's encoding, or with code page 437 when none is given.
        /// </summary>
        private static Encoding _encoding = Encoding.GetEncoding(437);

        #endregion
        #region Public methods:

        /// <summary>
        /// Attempts to parse the FHS data files that belong to the given file and add the information
        /// to the given data collection.
        /// </summary>
        /// <returns><c>true</c> if successful, <c>false</c> if unsuccessful.</returns>
        public static bool Import(object filePath, object collection, Encoding encoding = null)
        {
            // Any exception from opening, parsing or converting is logged and turns into a false
            // result. The caches are still cleared.
            try
            {
                // A filePath that is not a string throws InvalidCastException here, which the
                // catch turns into a false result.
                string directoryName = Path.GetDirectoryName((string)filePath);
                // GetDirectoryName returns null for a root path. Without a directory the sibling
                // data files cannot be located.
                if (directoryName == null)
                {
                    // Returning here skips the rest of the try body, but the finally block still
                    // runs and clears the static tables.
                    return false;
                }
                // Only the base name is kept. Each data file name is this base plus a suffix taken
                // from the string table, so the extension of the chosen file itself does not
                // matter.
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension((string)filePath);
                // The three data files share the chosen file's base name. Index 0 is read as the
                // name file, 1 as the address file and 2 as the record file.
                string[] files = new string[]
                {
                    Path.Combine(directoryName, fileNameWithoutExtension + GetString(46080)),
                    Path.Combine(directoryName, fileNameWithoutExtension + GetString(46092)),
                    Path.Combine(directoryName, fileNameWithoutExtension + GetString(46104))
                };
                // Every file must be available locally before parsing begins. One that cannot be
                // brought down stops the import with false.
                foreach (string path in files)
                {
                    // These checks run before _collection is assigned or any file is opened, so a
                    // false result here leaves the target collection untouched.
                    if (!OneDriveFilesOnDemandHelper.TryRemoveOneDriveFilesOnDemandAttribute(path))
                    {
                        return false;
                    }
                }
                // A collection argument that is not a DataCollection throws InvalidCastException
                // here, and the import returns false.
                _collection = (DataCollection)collection;
                // Use the DOS code page by default in case we find foreign
                // characters within the single byte records.
                _encoding = encoding ?? Encoding.GetEncoding(437);
                // The order here matters. ParseRecordFile replaces the address dictionaries with
                // new empty ones, so if ParseAddressFile ran first, the addresses it read would be
                // lost.
                ParseRecordFile(files[2]);  // Events, marriages, places and comments.
                ParseAddressFile(files[1]); // Addresses (short and long formats).
                // Names are parsed last, and conversion needs every other dictionary filled,
                // because people reference events, places, comments and addresses by id.
                ParseNameFile(files[0]);    // People.
                // Once CreatePeople has added the new people, an exception in CreateRelationships
                // still gives a false result, and the people already added stay in the collection.
                ConvertRecords();
            }
            catch (Exception caught)
            {
                // The exception is logged and not rethrown, so callers learn of the failure only
                // through the false result.
                Logger.Log(caught, true);
                return false;
            }
            finally
            {
                // Remove any cached information from memory.
                _names.Clear();
                _comments.Clear();
                _marriages.Clear();
                _addresses.Clear();
                _longAddresses.Clear();
                _marriages.Clear();
                _shortPlaces.Clear();
                _longPlaces.Clear();
                _events.Clear();
                _educations.Clear();
                _works.Clear();
                _militaries.Clear();
                _medicals.Clear();
                // The next CreatePeople call replaces _idLookup with a new dictionary sized to the
                // name count, so clearing here only frees the entries between imports.
                _idLookup.Clear();
                // Resetting the field keeps the static class from holding on to the caller's
                // collection after the import ends.
                _collection = null;
            }
            // This line is reached only when no exception was thrown.
            return true;
        }

        #endregion
        #region Private static methods:

        /// <summary>
        /// Converts the parsed records into people and relationships within the data collection.
        /// </summary>
        private static void ConvertRecords()
        {
            // People must exist first, because relationships look up the new person ids through
            // _idLookup.
            CreatePeople();
            // People are added to the collection at the end of CreatePeople, before this runs, so
            // the Find calls in CreateRelationships can resolve the ids stored in _idLookup.
            CreateRelationships();
        }

        /// <summary>
        /// Builds one Person for each name record and records the mapping from file id to new
        /// person id in _idLookup. It also attaches dated facts, comments and addresses.
        /// </summary>
        private static void CreatePeople()
        {
            // A new dictionary replaces the old one on each call. Its capacity is the name count,
            // because each name record adds exactly one entry.
            _idLookup = new Dictionary<int, string>(_names.Count);
            // Built people are held here rather than added one at a time, so the collection
            // receives the whole set in one call.
            List<Person> people = new List<Person>(_names.Count);
            foreach (NameRecord nameRecord in _names.Values)
            {
                // Create type instances for each person to eventually add into our collection.
                Person person = new Person(string.Empty, string.Empty);
                // The name ids are already unique, since they come from dictionary keys.
                // CreateRelationships depends on every name id being present here.
                _idLookup.Add(nameRecord.Id, person.Id);
                // Fresh Story and Biology objects are assigned before their members are written
                // below.
                person.Story = new Story();
                person.Biology = new Biology();
                // Surname and given names are copied as already trimmed text, so a blank field
                // gives an empty string rather than null.
                person.PrimaryName.Surname = nameRecord.Surname;
                person.PrimaryName.Names = nameRecord.Name;
                // The gender is the trimmed single character read at offset 37. It is compared
                // exactly with two table strings, so case matters, and a blank or NUL byte gives
                // an empty string that falls through to NotYetKnown.
                string gender = nameRecord.Gender;
                if (gender == GetString(18682))
                {
                    person.Biology.Gender = Gender.Male;
                }
                else if (gender == GetString(35984))
                {
                    person.Biology.Gender = Gender.Female;
                }
                else
                {
                    person.Biology.Gender = Gender.NotYetKnown;
                }
                // Each ToCustomDate call builds a new CustomDate, so the birth time and descriptor
                // below are set on that fresh object.
                person.Birth.FactDate = ToCustomDate(nameRecord.BirthDate);
                // StartTime is always set, even when the birth date has no parts. A stored time of
                // 1430, for example, becomes 14:30 on 1 January of year 1.
                person.Birth.FactDate.StartTime = new DateTime?(ToTime(nameRecord.BirthTime));
                // An empty descriptor from the flag byte falls back to Exact in ToDateDescriptor.
                person.Birth.FactDate.DateDescriptor = ToDateDescriptor(nameRecord.BirthDateDescriptor);
                // The name record holds one place id for both birth and death. Index 0 of that
                // place record is the birth place.
                person.Birth.PlaceDetails = GetPlace(new int?(nameRecord.Place), 0);
                // Index 1 takes the second place held by the same place record, which serves as
                // the death place.
                Place deathPlace = GetPlace(new int?(nameRecord.Place), 1);
                // A death is recorded only when a death date part or a death place exists.
                // Otherwise IsLiving keeps whatever value Person gives it by default.
                if (HasDateOrDetails(nameRecord.DeathDate, new string[] { deathPlace.Description }))
                {
                    // The death date, time and descriptor follow the same conversion rules as the
                    // birth fields above.
                    person.Death.FactDate = ToCustomDate(nameRecord.DeathDate);
                    person.Death.FactDate.StartTime = new DateTime?(ToTime(nameRecord.DeathTime));
                    person.Death.FactDate.DateDescriptor = ToDateDescriptor(nameRecord.DeathDateDescriptor);
                    person.Death.PlaceDetails = deathPlace;
                    person.IsLiving = false;
                }
                // The chains are gathered in a fixed order: education, work, military, medical,
                // then events. Facts are added to the person in that order.
                List<BaseEventRecord> eventList = new List<BaseEventRecord>();
                // Each chain starts at the head id stored on the name record. A head id of 0 adds
                // nothing, and when two people point at the same chain, the same record objects
                // are added for both.
                CollectRecords<EducationRecord>(new int?(nameRecord.EducationId), _educations, eventList);
                CollectRecords<WorkRecord>(new int?(nameRecord.WorkId), _works, eventList);
                CollectRecords<MilitaryRecord>(new int?(nameRecord.Military), _militaries, eventList);
                CollectRecords<MedicalRecord>(new int?(nameRecord.Medical), _medicals, eventList);
                CollectRecords<EventRecord>(new int?(nameRecord.Event), _events, eventList);
                // A generic attribute fact is built first. The military and medical branches keep
                // it and only set CustomFactTag. The other branches replace it with a fact of
                // their own.
                foreach (BaseEventRecord baseEventRecord in eventList)
                {
                    // Most records are expressed as generic attributes.
                    Fact fact = new Fact()
                    {
                        FactType = FactType.Attribute,
                        Tag = GetString(46116),
                        IsPrimary = true
                    };
                    // Every fact carries exactly one note at index 0. The type-specific text and
                    // the comment chain are both appended to that note.
                    fact.Notes.Notes.Add(new Note());
                    // The record is tried against each subtype in turn. Every entry in eventList
                    // comes from one of the five CollectRecords calls above, so exactly one of
                    // these casts yields a non-null value.
                    EducationRecord education = baseEventRecord as EducationRecord;
                    WorkRecord work = baseEventRecord as WorkRecord;
                    MilitaryRecord military = baseEventRecord as MilitaryRecord;
                    MedicalRecord medical = baseEventRecord as MedicalRecord;
                    EventRecord eventRecord = baseEventRecord as EventRecord;
                    // Branches are tested in the same order the chains were collected, and only
                    // the first match applies.
                    if (education != null)
                    {
                        // Education replaces the generic fact with one that has its own tag, so
                        // the generic fact and its note built above are dropped.
                        fact = new Fact()
                        {
                            FactType = FactType.Attribute,
                            Tag = GetString(46128),
                            IsPrimary = true
                        };
                        // The replacement fact needs its own note at index 0, because the
                        // education fields below and the comment chain later both append to
                        // Notes[0].
                        fact.Notes.Notes.Add(new Note());
                        // Education, work, military and medical records all carry a start and an
                        // end date, which become one date range on the fact.
                        fact.FactDate = ToDateRange(education.StartDate, education.EndDate);
                        Note note = fact.Notes.Notes[0];
                        // Each non-blank field adds one formatted label and value. Blank fields
                        // add nothing, so an empty record leaves the note text unchanged.
                        note.Text = note.Text + (!string.IsNullOrWhiteSpace(education.Level) ? string.Format(GetString(46140), GetString(46162), education.Level) : string.Empty);
                        note = fact.Notes.Notes[0];
                        // School and school details are written with the same label, so a record
                        // with both shows that label twice.
                        note.Text = note.Text + (!string.IsNullOrWhiteSpace(education.School) ? string.Format(GetString(46140), GetString(46196), education.School) : string.Empty);
                        note = fact.Notes.Notes[0];
                        note.Text = note.Text + (!string.IsNullOrWhiteSpace(education.SchoolDetails) ? string.Format(GetString(46140), GetString(46196), education.SchoolDetails) : string.Empty);
                        note = fact.Notes.Notes[0];
                        // Degree is read from only four characters at offset 46, so it holds at
                        // most four characters here.
                        note.Text = note.Text + (!string.IsNullOrWhiteSpace(education.Degree) ? string.Format(GetString(46140), GetString(46214), education.Degree) : string.Empty);
                    }
                    else if (work != null)
                    {
                        // Work facts also get their own tag and note. The title goes into Details,
                        // not the note, so only the comment chain adds note text.
                        fact = new Fact()
                        {
                            FactType = FactType.Attribute,
                            Tag = GetString(46274),
                            IsPrimary = true
                        };
                        fact.Notes.Notes.Add(new Note());
                        fact.FactDate = ToDateRange(work.StartDate, work.EndDate);
                        // Details holds the whole trimmed title, up to 30 characters.
                        fact.Details = work.Title;
                    }
                    else if (military != null)
                    {
                        // Military keeps the generic attribute tag built above and sets only the
                        // custom tag, so its fact also keeps the generic note at index 0.
                        fact.CustomFactTag = GetString(46286);
                        fact.FactDate = ToDateRange(military.StartDate, military.EndDate);
                        Note note = fact.Notes.Notes[0];
                        // Rank and then status each add one labelled entry when they are not
                        // blank.
                        note.Text = note.Text + (!string.IsNullOrWhiteSpace(military.Rank) ? string.Format(GetString(46140), GetString(46306), military.Rank) : string.Empty);
                        note = fact.Notes.Notes[0];
                        note.Text = note.Text + (!string.IsNullOrWhiteSpace(military.Status) ? string.Format(GetString(46140), GetString(46318), military.Status) : string.Empty);
                    }
                    else if (medical != null)
                    {
                        // Medical follows the military pattern: the generic attribute fact stays
                        // and only the custom tag is set.
                        fact.CustomFactTag = GetString(46334);
                        fact.FactDate = ToDateRange(medical.StartDate, medical.EndDate);
                        Note note = fact.Notes.Notes[0];
                        // Diagnosis comes first, then status, which uses the same label as the
                        // military status.
                        note.Text = note.Text + (!string.IsNullOrWhiteSpace(medical.Diagnosis) ? string.Format(GetString(46140), GetString(46352), medical.Diagnosis) : string.Empty);
                        note = fact.Notes.Notes[0];
                        note.Text = note.Text + (!string.IsNullOrWhiteSpace(medical.Status) ? string.Format(GetString(46140), GetString(46318), medical.Status) : string.Empty);
                    }
                    else if (eventRecord != null)
                    {
                        // Events become individual facts rather than attributes. The general tag
                        // set here remains only when the event type matches none of the values
                        // below.
                        fact = new Fact()
                        {
                            FactType = FactType.Individual,
                            Tag = GetString(22416),
                            IsPrimary = true
                        };
                        // As in the education and work branches, the replacement fact gets its own
                        // note so the comment chain appended below has somewhere to go.
                        fact.Notes.Notes.Add(new Note());
                        // The stored event type is compared in upper case. An unmatched type keeps
                        // the general individual tag and stores the raw text as the details.
                        string eventType = eventRecord.EventType.ToUpperInvariant();
                        // Each comparison is against a string from the table. The first match sets
                        // the tag and the remaining comparisons are skipped.
                        if (eventType == GetString(46374))
                        {
                            fact.Tag = GetString(38822);
                        }
                        else if (eventType == GetString(46388))
                        {
                            fact.Tag = GetString(46644);
                        }
                        else if (eventType == GetString(46408))
                        {
                            fact.Tag = GetString(46654);
                        }
                        else if (eventType == GetString(46426))
                        {
                            fact.Tag = GetString(46666);
                        }
                        else if (eventType == GetString(46444))
                        {
                            fact.Tag = GetString(46678);
                        }
                        else if (eventType == GetString(46462))
                        {
                            fact.Tag = GetString(46690);
                        }
                        else if (eventType == GetString(46480))
                        {
                            fact.Tag = GetString(46702);
                        }
                        else if (eventType == GetString(46500))
                        {
                            fact.Tag = GetString(38834);
                        }
                        else if (eventType == GetString(46514))
                        {
                            fact.Tag = GetString(46714);
                        }
                        else if (eventType == GetString(46530))
                        {
                            fact.Tag = GetString(46726);
                        }
                        else
                        {
                            // The original text, not the upper-cased copy, is kept, so the details
                            // show the event type as stored in the file.
                            fact.Details = eventRecord.EventType;
                        }
                        // Events carry a single date, not a range, and get no start time.
                        fact.FactDate = ToCustomDate(eventRecord.Date);
                        // A blank descriptor, or any character that matches none of the known
                        // values, gives Exact.
                        fact.FactDate.DateDescriptor = ToDateDescriptor(eventRecord.DateDescriptor);
                        // A place id of 0 means no linked place record. In that case the inline
                        // place text stored in the event record is used.
                        fact.PlaceDetails.Description = eventRecord.PlaceId != 0 ? GetPlace(new int?(eventRecord.PlaceId), 0).Description
                            : eventRecord.Place;
                    }
                    // An address or comment id that matches no record gives an empty Address or an
                    // empty string. It never gives null.
                    fact.FullAddress = GetAddress(new int?(baseEventRecord.Address));
                    // The comment chain of the chained record itself, not the person's own chain,
                    // is appended to this fact's note.
                    string comment = GetComment(new int?(baseEventRecord.CommentId));
                    Note commentNote = fact.Notes.Notes[0];
                    // The comment is appended after any type-specific note text.
                    commentNote.Text = commentNote.Text + (!string.IsNullOrWhiteSpace(comment) ? comment : string.Empty);
                    // Facts are added in eventList order, so within one person the education facts
                    // come first and the events last.
                    person.Facts.Add(fact);
                }
                // The person's own comment chain becomes the import text.
                person.Story.ImportText = GetComment(new int?(nameRecord.CommentId));
                // The long address format wins when both formats hold this id.
                person.ContactAddress = GetAddress(new int?(nameRecord.Address));
                people.Add(person);
            }
            // All people are added at once, after every Person is fully built.
            _collection.PeopleCollection.AddRangeWithoutUpdate(people);
            // The home person is the first entry that the lookup enumerates. With no name records
            // this is the default value, which is null.
            _collection.FamilyProperties.HomePersonId = _idLookup.FirstOrDefault().Value;
            // After import, the current person and the home person are the same.
            _collection.FamilyProperties.CurrentPersonId = _collection.FamilyProperties.HomePersonId;
        }

        /// <summary>
        /// Creates spouse relationships from marriage records. It then creates parent and child
        /// links from the father and mother ids stored on each name record.
        /// </summary>
        private static void CreateRelationships()
        {
            // Each marriage record is handled on its own, so two records for the same couple both
            // run the status logic below.
            foreach (MarriageRecord marriageRecord in _marriages.Values)
            {
                // An id of 0 means no spouse. An id with no name record is also treated as
                // missing, which avoids a KeyNotFoundException.
                Person husband = _idLookup.ContainsKey(marriageRecord.Husband) && marriageRecord.Husband != 0
                    ? _collection.PeopleCollection.Find(_idLookup[marriageRecord.Husband], null)
                    : null;
                // The wife is resolved by the same rule as the husband: 0, or an id with no
                // person, gives null.
                Person wife = _idLookup.ContainsKey(marriageRecord.Wife) && marriageRecord.Wife != 0
                    ? _collection.PeopleCollection.Find(_idLookup[marriageRecord.Wife], null)
                    : null;
                // This one list of facts is shared by both spouses' relationships, so both
                // reference the same Fact objects.
                List<Fact> facts = new List<Fact>();
                // Current stays when neither status below changes it.
                SpouseModifier spouseType = SpouseModifier.Current;
                // The marriage fact is always built, but it reaches the relationship only if a
                // branch below adds it to facts.
                Fact marriageFact = new Fact()
                {
                    FactType = FactType.Family,
                    Tag = GetString(46004),
                    IsPrimary = true
                };
                // The wedding date and place both come from this record. The place is index 0 of
                // the marriage's place record.
                marriageFact.FactDate = ToCustomDate(marriageRecord.WeddingDate);
                marriageFact.PlaceDetails = GetPlace(new int?(marriageRecord.Place), 0);
                // The marriage is examined only when it has a wedding date part, a place or a
                // status text.
                if (HasDateOrDetails(marriageRecord.WeddingDate, new string[] { marriageFact.PlaceDetails.Description, marriageRecord.MarriageStatus }))
                {
                    // The parser always sets the status from decoded text, so it is never null
                    // here. Trimming and upper-casing make the comparison below ignore case and
                    // padding.
                    string status = marriageRecord.MarriageStatus.Trim().ToUpperInvariant();
                    if (status == GetString(46756))
                    {
                        // This status changes only the spouse type. No marriage fact is added.
                        spouseType = SpouseModifier.Unmarried;
                    }
                    else if (status == GetString(46546))
                    {
                        spouseType = SpouseModifier.Engaged;
                        // An engagement adds the fact under a different tag, so the relationship
                        // holds an engagement fact rather than a marriage fact.
                        marriageFact.Tag = GetString(22428);
                        facts.Add(marriageFact);
                    }
                    else
                    {
                        // Any status that matches neither value keeps Current and adds the
                        // marriage fact under the marriage tag.
                        facts.Add(marriageFact);
                    }
                }
                // The divorce fact is built the same way as the marriage fact and reaches the
                // relationship only through the branches below.
                Fact divorceFact = new Fact()
                {
                    FactType = FactType.Family,
                    Tag = GetString(22440),
                    IsPrimary = true
                };
                // The divorce date is a separate date field of the same marriage record.
                divorceFact.FactDate = ToCustomDate(marriageRecord.DivorceDate);
                divorceFact.PlaceDetails = GetPlace(new int?(marriageRecord.Place), 1);
                // Index 1 of the same place record gives the divorce place.
                if (HasDateOrDetails(marriageRecord.DivorceDate, new string[] { divorceFact.PlaceDetails.Description, marriageRecord.DivorceStatus }))
                {
                    // A spouse type set here replaces the one chosen for the marriage. For
                    // example, an engaged couple with a divorce date and an unrecognized divorce
                    // status ends up Divorced, with both the engagement and the divorce facts.
                    string status = marriageRecord.DivorceStatus.Trim().ToUpperInvariant();
                    // These statuses mark the spouse as deceased and add no divorce fact. A
                    // divorce status that matches no known value falls through to Divorced.
                    if (status == GetString(46798) || status == GetString(46820) || status == GetString(46500))
                    {
                        // In this branch only the spouse type changes, and facts keeps only what
                        // the marriage branch added.
                        spouseType = SpouseModifier.Deceased;
                    }
                    else if (status == GetString(46848))
                    {
                        // An annulment uses its own tag in place of the divorce tag.
                        spouseType = SpouseModifier.Annulled;
                        divorceFact.Tag = GetString(22450);
                        facts.Add(divorceFact);
                    }
                    else
                    {
                        spouseType = SpouseModifier.Divorced;
                        facts.Add(divorceFact);
                    }
                }
                // The call is made in both directions so that each spouse gets a relationship to
                // the other. Each call passes its own placeholder id for the AgeAtEvent entries.
                AddSpouse(husband, wife, facts, spouseType, GetString(46868));
                // If either spouse is null, both calls return at once, so a marriage with only one
                // known spouse makes no relationship and no age entries.
                AddSpouse(wife, husband, facts, spouseType, GetString(46880));
            }
            // Grouping by the father and mother pair means each parent is looked up once per pair,
            // not once per child.
            foreach (var nameGroup in _names.Values.GroupBy(n => new { Father = n.FatherId, Mother = n.MotherId }))
            {
                // Father and mother are resolved once per group under the same rules as the
                // spouses: 0, or an id with no person, gives null.
                Person father = !_idLookup.ContainsKey(nameGroup.Key.Father) || nameGroup.Key.Father == 0
                    ? null
                    : _collection.PeopleCollection.Find(_idLookup[nameGroup.Key.Father], null);
                Person mother = !_idLookup.ContainsKey(nameGroup.Key.Mother) || nameGroup.Key.Mother == 0
                    ? null
                    : _collection.PeopleCollection.Find(_idLookup[nameGroup.Key.Mother], null);
                // Each name record in the group is a child of that pair. Records with no father
                // and no mother form one group whose members get no parent links.
                foreach (NameRecord nameRecord in nameGroup)
                {
                    // Every name id was added to _idLookup in CreatePeople, so this lookup cannot
                    // miss.
                    Person child = _collection.PeopleCollection.Find(_idLookup[nameRecord.Id], null);
                    if (father != null)
                    {
                        // The adoption flag is read per child, so siblings who share a father can
                        // still have different modifiers.
                        AddParent(father, child, nameRecord.FatherAdopted ? ParentChildModifier.Adoptive : ParentChildModifier.Birth);
                    }
                    if (mother != null)
                    {
                        // Mother links are added after father links, so when both exist the
                        // child's relationships list the father first.
                        AddParent(mother, child, nameRecord.MotherAdopted ? ParentChildModifier.Adoptive : ParentChildModifier.Birth);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing unless both people exist. For each fact, an AgeAtEvent entry that carries
        /// the placeholder id is re-pointed to this person; if there is none, a new entry is added.
        /// A spouse relationship is created only when none exists yet, so repeated marriages
        /// between the same pair keep the first relationship's facts.
        /// </summary>
        private static void AddSpouse(Person person, Person spouse, IEnumerable<Fact> facts, SpouseModifier spouseType, string placeholderId)
        {
            if (person == null || spouse == null)
            {
                return;
            }
            // The facts are materialized once, so the loop below and AddRange see the same
            // instances.
            Fact[] factArray = facts as Fact[] ?? facts.ToArray<Fact>();
            foreach (Fact fact in factArray)
            {
                // On the first call each fact gains an age entry for that person, unless an entry
                // already carries the given placeholder. The second call then does the same for
                // the other spouse, so each fact ends with one entry per spouse.
                AgeAtEvent age = fact.Ages.FirstOrDefault<AgeAtEvent>(a => a.PersonId == placeholderId);
                if (age != null && age.PersonId == placeholderId)
                {
                    // Re-pointing reuses the placeholder entry, so the fact does not gain a second
                    // entry for the same spouse.
                    age.PersonId = person.Id;
                }
                else
                {
                    fact.Ages.Add(new AgeAtEvent
                    {
                        PersonId = person.Id
                    });
                }
            }
            // The age entries above are written even when a relationship already exists, but the
            // facts are attached only to a newly created one.
            if (person.GetSpouseRelationship(spouse) == null)
            {
                // The relationship records the other person and the spouse type that
                // CreateRelationships chose for this marriage record.
                SpouseRelationship spouseRelationship = new SpouseRelationship(spouse, spouseType);
                person.Relationships.Add(spouseRelationship);
                // The array built above is added, so the relationship holds the same Fact
                // instances whose age entries were just set.
                CollectionExtensions.Add<Fact>(spouseRelationship.Facts, factArray);
            }
        }

        /// <summary>
        /// Links parent and child in both directions. A person is never made their own parent.
        /// Duplicate links are not checked here.
        /// </summary>
        private static void AddParent(Person parent, Person child, ParentChildModifier modifier)
        {
            if (parent == null || child == null || parent == child)
            {
                // Returning early leaves both people unchanged.
                return;
            }
            // The child relationship on the parent and the parent relationship on the child carry
            // the same modifier.
            parent.Relationships.Add(new ChildRelationship(child, modifier));
            child.Relationships.Add(new ParentRelationship(parent, modifier));
        }

        /// <summary>
        /// Returns whether any of the given details holds text or the date holds any part.
        /// </summary>
        private static bool HasDateOrDetails(DateRecord date, params string[] details)
        {
            // Any non-blank detail is enough on its own. A date counts when any of its parts is
            // greater than 0.
            foreach (string detail in details)
            {
                // Null and whitespace details are skipped, so a place with a null description
                // counts as empty.
                if (!string.IsNullOrWhiteSpace(detail))
                {
                    return true;
                }
            }
            // For example, year 0, month 0 and day 5 counts as a date, while all three at 0 with
            // blank details gives false.
            return date.Month > 0 || date.Year > 0 || date.Day > 0;
        }

        /// <summary>
        /// Follows a chain of linked records starting at id and adds each record found to results.
        /// The chain stops at id 0, at an id with no record, or at an id already visited, so a
        /// cyclic chain cannot loop forever.
        /// </summary>
        private static void CollectRecords<T>(int? id, IDictionary<int?, T> records, ICollection<BaseEventRecord> results) where T : BaseEventRecord
        {
            // The visited set is local, so each call starts fresh, and the same record can be
            // collected again by another person's chain.
            HashSet<int> visited = new HashSet<int>();
            // The loop ends when id is null, 0 or already seen. For example, a chain 5 to 9 to 5
            // adds the records for 5 and 9 and then stops.
            while (id.HasValue && id.Value != 0 && visited.Add(id.Value))
            {
                T record;
                // A missing key leaves record null, which sets id to null below and ends the loop
                // on the next test.
                records.TryGetValue(id, out record);
                // The next id is taken before the record is added, so the following pass looks up
                // the next link in the chain.
                id = record != null ? new int?(record.NextRecordId) : null;
                if (record != null)
                {
                    results.Add(record);
                }
            }
        }

        /// <summary>
        /// Joins a chain of comment records, each holding up to 38 characters, into one string. The
        /// visited set stops cyclic chains. A missing record ends the chain, because its next id
        /// becomes null.
        /// </summary>
        private static string GetComment(int? id)
        {
            // The result starts empty, so a null or 0 id returns an empty string and never null.
            string result = string.Empty;
            HashSet<int> visited = new HashSet<int>();
            // The visited set belongs to this call, so the same chunk can also appear in another
            // chain's text.
            while (id.HasValue && id.Value != 0 && visited.Add(id.Value))
            {
                CommentRecord commentRecord;
                _comments.TryGetValue(id, out commentRecord);
                // A missing record gives a null next id and ends the loop after this pass.
                id = commentRecord?.NextId;
                bool addSeparator;
                // A separator is added when the text so far already ends with it, or when the next
                // chunk begins with it. The separator must be appended again because TrimEnd below
                // strips it when it is whitespace.
                if (!result.EndsWith(GetString(28424)))
                {
                    // With no record, addSeparator is false here.
                    addSeparator = commentRecord != null && commentRecord.Text?.StartsWith(GetString(28424)) == true;
                }
                else
                {
                    addSeparator = true;
                }
                // An empty char array trims white space, so chunk boundaries do not keep the
                // padding.
                result = result.TrimEnd(new char[0]);
                if (addSeparator)
                {
                    result += GetString(28424);
                }
                // Appending a null string adds nothing, so a missing record leaves the text as it
                // stood after the trim above.
                result += commentRecord?.Text?.TrimStart(new char[0]);
            }
            // One marker sequence is replaced throughout the joined text.
            return result.Replace(GetString(46892), GetString(22476));
        }

        /// <summary>
        /// A long-format address wins over a short one that has the same id. A null id maps to -1,
        /// which never matches, because ids are read as 0 to 65535.
        /// </summary>
        private static Address GetAddress(int? id)
        {
            LongAddressRecord longAddressRecord;
            // The int? key matches by value, so an id held as a plain int in the record is found.
            _longAddresses.TryGetValue(id ?? -1, out longAddressRecord);
            AddressRecord addressRecord;
            _addresses.TryGetValue(id ?? -1, out addressRecord);
            // Checking the long record first means a short record with the same id is ignored.
            if (longAddressRecord != null)
            {
                // The long format carries a country and a phone stored as text, and both are
                // copied.
                return new Address
                {
                    Line1 = longAddressRecord.AddressLine1,
                    Line2 = longAddressRecord.AddressLine2,
                    City = longAddressRecord.City,
                    State = longAddressRecord.State,
                    Country = longAddressRecord.Country,
                    PostalCode = longAddressRecord.PostalCode,
                    Phone = longAddressRecord.Phone
                };
            }
            if (addressRecord != null)
            {
                // The short format has no country, so Country keeps its default.
                return new Address
                {
                    Line1 = addressRecord.AddressLine1,
                    Line2 = addressRecord.AddressLine2,
                    City = addressRecord.City,
                    State = addressRecord.State,
                    PostalCode = addressRecord.PostalCode,
                    Phone = string.Format(GetString(46898), addressRecord.PhonePart1, addressRecord.PhonePart2, addressRecord.PhonePart3)
                };
            }
            // When neither format has the id, an empty Address is returned and not null.
            return new Address();
        }

        /// <summary>
        /// Returns the first (index 0) or second (any other index) place held by the place record.
        /// </summary>
        private static Place GetPlace(int? id, int index = 0)
        {
            ShortPlaceRecord shortPlaceRecord;
            // Both tables are looked up, and a long place wins over a short place with the same
            // id.
            _shortPlaces.TryGetValue(id ?? -1, out shortPlaceRecord);
            LongPlaceRecord longPlaceRecord;
            _longPlaces.TryGetValue(id ?? -1, out longPlaceRecord);
            LongPlaceRecord secondPlaceRecord;
            // A long place stores only one place itself. Its second place is the long place record
            // that SecondPlaceId points to.
            _longPlaces.TryGetValue(longPlaceRecord?.SecondPlaceId ?? -1, out secondPlaceRecord);
            if (longPlaceRecord != null)
            {
                return new Place
                {
                    Description = index != 0 ? secondPlaceRecord?.Place : longPlaceRecord.Place
                };
            }
            if (shortPlaceRecord != null)
            {
                return new Place
                {
                    Description = index == 0 ? shortPlaceRecord.FirstPlace : shortPlaceRecord.SecondPlace
                };
            }
            // An id with no place record gives an empty Place and not null.
            return new Place();
        }

        /// <summary>
        /// Builds one date range from two raw dates for education, work, military and medical
        /// facts, applying the year and day rules to each side and copying each month unchecked.
        /// For example, a start of year 1940, month 6, day 0 and an end of year 0 give StartYear
        /// 1940, StartMonth 6, no StartDay and no EndYear.
        /// </summary>
        private static CustomDate ToDateRange(DateRecord start, DateRecord end)
        {
            CustomDate result = new CustomDate();
            // Years of 0 or below, or 9999 and above, are treated as unknown and stored as null.
            // Day 0 is likewise unknown. The month is copied as it is, including 0.
            result.StartYear = start.Year <= 0 || start.Year >= 9999 ? null : new int?(start.Year);
            result.StartDay = start.Day <= 0 ? null : new int?(start.Day);
            result.StartMonth = start.Month;
            result.EndYear = end.Year <= 0 || end.Year >= 9999 ? null : new int?(end.Year);
            result.EndDay = end.Day <= 0 ? null : new int?(end.Day);
            result.EndMonth = end.Month;
            return result;
        }

        /// <summary>
        /// Builds a single-point CustomDate from one raw date for birth, death, event, wedding and
        /// divorce dates; only the start fields are set.
        /// </summary>
        private static CustomDate ToCustomDate(DateRecord date)
        {
            CustomDate result = new CustomDate();
            // The same year and day rules as ToDateRange apply. For example, year 0, month 3 and
            // day 0 become a date with only month 3.
            result.StartYear = date.Year <= 0 || date.Year >= 9999 ? null : new int?(date.Year);
            result.StartDay = date.Day <= 0 ? null : new int?(date.Day);
            result.StartMonth = date.Month;
            return result;
        }

        /// <summary>
        /// An unrecognized or empty descriptor is treated as Exact.
        /// </summary>
        private static DateDescriptor ToDateDescriptor(string descriptor)
        {
            // The comparisons are exact and case-sensitive. For name records the input is one of
            // the two strings ReadFlagDescriptor returns, or empty; for events it is one decoded
            // and trimmed character.
            if (descriptor == GetString(44314))
            {
                return DateDescriptor.Estimated;
            }
            if (descriptor == GetString(28616))
            {
                return DateDescriptor.Exact;
            }
            if (descriptor == GetString(46954))
            {
                return DateDescriptor.About;
            }
            if (descriptor == GetString(46960))
            {
                return DateDescriptor.Before;
            }
            if (descriptor == GetString(46966))
            {
                return DateDescriptor.After;
            }
            return DateDescriptor.Exact;
        }

        /// <summary>
        /// Turns the stored hour and minute into a DateTime whose date part is fixed. Hour 0 and
        /// minute 0 give midnight, never an absent time, which is why birth and death start times
        /// are always set.
        /// </summary>
        private static DateTime ToTime(TimeRecord time)
        {
            // Only the time of day matters, so the date part is fixed. An hour above 23 or a
            // minute above 59 makes DateTime throw, and Import then returns false.
            return new DateTime(1, 1, 1, time.Hour, time.Minute, 0);
        }

        /// <summary>
        /// Reads either short (108-byte) or long (152-byte) address records. The type is chosen by
        /// the second header byte. Any other type value reads no records.
        /// </summary>
        private static void ParseAddressFile(string path)
        {
            // Opening with FileShare.ReadWrite lets the file be read while another process has it
            // open for reading or writing.
            var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            try
            {
                // The reader is not disposed on its own; disposing the stream in the finally block
                // releases the file.
                var reader = new BinaryReader(stream, _encoding);
                // The header takes one whole record length: 2 bytes read here, plus the 106 or 150
                // bytes skipped below.
                byte[] header = reader.ReadBytes(2);
                // The length is read once, and the loop below stops when the stream position
                // reaches it.
                long fileLength = stream.Length;
                // A file shorter than two bytes gives a short header array, so indexing it throws
                // and the import fails.
                byte fileType = header[1];
                // Type 0 selects the short layout and type 1 the long one. The first header byte
                // is not examined.
                if (fileType == 0)
                {
                    // Short address records.
                    reader.ReadBytes(106);
                    // The capacity is four times the number of records. For example, a 10,800-byte
                    // file gives 400.
                    _addresses = new Dictionary<int?, AddressRecord>((int)(fileLength * 4L / 108L));
                    while (stream.Position < fileLength)
                    {
                        // The last read returns fewer than 108 bytes when the file length is not a
                        // whole number of records; a field offset past its end then throws and the
                        // import fails.
                        byte[] recordBuffer = reader.ReadBytes(108);
                        AddressRecord record = new AddressRecord();
                        // The id is read from offset 1, so byte 0 of each record is not used.
                        record.Id = ReadUInt16(recordBuffer, 1);
                        record.Link = ReadUInt16(recordBuffer, 4);
                        record.NextRecordId = ReadUInt16(recordBuffer, 6);
                        record.Reference = ReadUInt16(recordBuffer, 8);
                        record.StartDate = ReadDate(recordBuffer, 10);
                        record.EndDate = ReadDate(recordBuffer, 14);
                        // The phone is kept as three separate 16-bit numbers, which GetAddress
                        // later joins into one string.
                        record.PhonePart1 = ReadUInt16(recordBuffer, 18);
                        record.PhonePart2 = ReadUInt16(recordBuffer, 20);
                        record.PhonePart3 = ReadUInt16(recordBuffer, 22);
                        // Text fields are fixed-width. Trimming white space and then NUL
                        // characters removes both kinds of padding.
                        record.AddressLine1 = _encoding.GetString(recordBuffer, 24, 30).Trim().Trim(new char[1]);
                        record.AddressLine2 = _encoding.GetString(recordBuffer, 54, 30).Trim().Trim(new char[1]);
                        record.City = _encoding.GetString(recordBuffer, 84, 15).Trim().Trim(new char[1]);
                        record.State = _encoding.GetString(recordBuffer, 99, 4).Trim().Trim(new char[1]);
                        record.PostalCode = _encoding.GetString(recordBuffer, 103, 5).Trim().Trim(new char[1]);
                        // A duplicate id makes Add throw, which fails the whole import.
                        _addresses.Add(record.Id, record);
                    }
                }
                else if (fileType == 1)
                {
                    // Long address records.
                    reader.ReadBytes(150);
                    // The same capacity rule as the short format, applied to 152-byte records.
                    _longAddresses = new Dictionary<int?, LongAddressRecord>((int)(fileLength * 4L / 152L));
                    while (stream.Position < fileLength)
                    {
                        byte[] recordBuffer = reader.ReadBytes(152);
                        LongAddressRecord record = new LongAddressRecord();
                        record.Id = ReadUInt16(recordBuffer, 1);
                        record.Link = ReadUInt16(recordBuffer, 4);
                        record.NextRecordId = ReadUInt16(recordBuffer, 6);
                        record.Reference = ReadUInt16(recordBuffer, 8);
                        record.StartDate = ReadDate(recordBuffer, 10);
                        record.EndDate = ReadDate(recordBuffer, 14);
                        // The long format stores the phone as 14 characters of text rather than
                        // numbers.
                        record.Phone = _encoding.GetString(recordBuffer, 18, 14).Trim().Trim(new char[1]);
                        record.AddressLine1 = _encoding.GetString(recordBuffer, 32, 30).Trim().Trim(new char[1]);
                        record.AddressLine2 = _encoding.GetString(recordBuffer, 62, 30).Trim().Trim(new char[1]);
                        record.City = _encoding.GetString(recordBuffer, 92, 15).Trim().Trim(new char[1]);
                        // Bytes 107 to 111, between the city and the state, are not read.
                        record.State = _encoding.GetString(recordBuffer, 112, 12).Trim().Trim(new char[1]);
                        record.PostalCode = _encoding.GetString(recordBuffer, 124, 12).Trim().Trim(new char[1]);
                        record.Country = _encoding.GetString(recordBuffer, 136, 16).Trim().Trim(new char[1]);
                        // As with short records, a repeated id throws on Add and fails the import.
                        _longAddresses.Add(record.Id, record);
                    }
                }
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads 50-byte records whose first byte gives the type. Each type has two codes that are
        /// read the same way, except event (6) and long place (12). Unknown types are skipped.
        /// </summary>
        private static void ParseRecordFile(string path)
        {
            // Opened with the same sharing mode as the address file.
            var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            try
            {
                var reader = new BinaryReader(stream, _encoding);
                // The first 50 bytes, one record length, are skipped as a header.
                stream.Seek(50L, SeekOrigin.Begin);
                long fileLength = stream.Length;
                // For example, a 5,000-byte file gives a capacity of 400 for every dictionary.
                int capacity = (int)(fileLength * 4L / 50L);
                _comments = new Dictionary<int?, CommentRecord>(capacity);
                _marriages = new Dictionary<int?, MarriageRecord>(capacity);
                // This replaces the address dictionaries as well. That is why the address file is
                // parsed after this method.
                _addresses = new Dictionary<int?, AddressRecord>(capacity);
                _longAddresses = new Dictionary<int?, LongAddressRecord>(capacity);
                _shortPlaces = new Dictionary<int?, ShortPlaceRecord>(capacity);
                _longPlaces = new Dictionary<int?, LongPlaceRecord>(capacity);
                _events = new Dictionary<int?, EventRecord>(capacity);
                _educations = new Dictionary<int?, EducationRecord>(capacity);
                _works = new Dictionary<int?, WorkRecord>(capacity);
                _militaries = new Dictionary<int?, MilitaryRecord>(capacity);
                _medicals = new Dictionary<int?, MedicalRecord>(capacity);
                // Each pass consumes 50 bytes whatever the type, so an unknown type is skipped
                // without losing record alignment.
                while (stream.Position < fileLength)
                {
                    // A short final buffer throws only when its type reads a field beyond its end.
                    byte[] recordBuffer = reader.ReadBytes(50);
                    // The type byte is the only part of the record read before the switch.
                    byte recordType = recordBuffer[0];
                    // A type with no case falls out of the switch, and nothing is stored for it.
                    switch (recordType)
                    {
                        case 3:
                        case 51:
                            {
                                MarriageRecord record = new MarriageRecord();
                                // Marriage layout: wife at 4, address at 8, wedding date at 12,
                                // divorce date at 16, place at 20, husband at 22, and two
                                // 12-character status texts at 26 and 38.
                                record.Id = ReadUInt16(recordBuffer, 1);
                                record.Wife = ReadUInt16(recordBuffer, 4);
                                record.WifeReference = ReadUInt16(recordBuffer, 6);
                                record.Address = ReadUInt16(recordBuffer, 8);
                                record.Reference = ReadUInt16(recordBuffer, 10);
                                record.WeddingDate = ReadDate(recordBuffer, 12);
                                record.DivorceDate = ReadDate(recordBuffer, 16);
                                record.Place = ReadUInt16(recordBuffer, 20);
                                record.Husband = ReadUInt16(recordBuffer, 22);
                                record.HusbandReference = ReadUInt16(recordBuffer, 24);
                                // Statuses are kept as text; CreateRelationships compares them
                                // after trimming and upper-casing.
                                record.MarriageStatus = _encoding.GetString(recordBuffer, 26, 12).Trim().Trim(new char[1]);
                                record.DivorceStatus = _encoding.GetString(recordBuffer, 38, 12).Trim().Trim(new char[1]);
                                // Records are stored by the id at offset 1. A repeated id within
                                // one type throws on Add.
                                _marriages.Add(record.Id, record);
                                break;
                            }
                        case 4:
                        case 52:
                            {
                                ShortPlaceRecord record = new ShortPlaceRecord();
                                // The two place texts fill the rest of the record, 22 characters
                                // each at offsets 6 and 28.
                                record.Id = ReadUInt16(recordBuffer, 1);
                                record.Link = ReadUInt16(recordBuffer, 4);
                                record.FirstPlace = _encoding.GetString(recordBuffer, 6, 22).Trim().Trim(new char[1]);
                                record.SecondPlace = _encoding.GetString(recordBuffer, 28, 22).Trim().Trim(new char[1]);
                                _shortPlaces.Add(record.Id, record);
                                break;
                            }
                        case 5:
                        case 70:
                            {
                                CommentRecord record = new CommentRecord();
                                // Comment chunks keep the next id at offset 6, and the text starts
                                // at offset 12, so bytes 10 and 11 are not read.
                                record.Id = ReadUInt16(recordBuffer, 1);
                                record.Link = ReadUInt16(recordBuffer, 4);
                                record.NextId = ReadUInt16(recordBuffer, 6);
                                record.Reference = ReadUInt16(recordBuffer, 8);
                                // Trimming each chunk here drops its padding before GetComment
                                // joins the chunks.
                                record.Text = _encoding.GetString(recordBuffer, 12, 38).Trim().Trim(new char[1]);
                                _comments.Add(record.Id, record);
                                break;
                            }
                        // Events have only one type code, unlike most other record kinds.
                        case 6:
                            {
                                EventRecord record = new EventRecord();
                                record.Id = ReadUInt16(recordBuffer, 1);
                                record.Link = ReadUInt16(recordBuffer, 4);
                                record.NextRecordId = ReadUInt16(recordBuffer, 6);
                                record.Address = ReadUInt16(recordBuffer, 8);
                                record.CommentId = ReadUInt16(recordBuffer, 10);
                                // PlaceId links to a place record. A value of 0 makes CreatePeople
                                // use the inline place text at offset 28 instead.
                                record.PlaceId = ReadUInt16(recordBuffer, 12);
                                record.Flags = recordBuffer[14];
                                // The event date occupies offsets 15 to 18, right after the flag
                                // byte.
                                record.Date = ReadDate(recordBuffer, 15);
                                // The descriptor is one character, compared later by
                                // ToDateDescriptor.
                                record.DateDescriptor = _encoding.GetString(recordBuffer, 19, 1).Trim().Trim(new char[1]);
                                // Eight characters of event type text, matched in upper case in
                                // CreatePeople.
                                record.EventType = _encoding.GetString(recordBuffer, 20, 8).Trim().Trim(new char[1]);
                                record.Place = _encoding.GetString(recordBuffer, 28, 22).Trim().Trim(new char[1]);
                                _events.Add(record.Id, record);
                                break;
                            }
                        case 7:
                        case 55:
                            {
                                EducationRecord record = new EducationRecord();
                                // Education, work, military and medical records share one layout
                                // through offset 19: id at 1, link at 4, next id at 6, address at
                                // 8, comment id at 10, then start and end dates at 12 and 16.
                                record.Id = ReadUInt16(recordBuffer, 1);
                                record.Link = ReadUInt16(recordBuffer, 4);
                                record.NextRecordId = ReadUInt16(recordBuffer, 6);
                                record.Address = ReadUInt16(recordBuffer, 8);
                                record.CommentId = ReadUInt16(recordBuffer, 10);
                                record.StartDate = ReadDate(recordBuffer, 12);
                                record.EndDate = ReadDate(recordBuffer, 16);
                                // The four education texts are 8, 9, 9 and 4 characters wide and
                                // together fill bytes 20 to 49.
                                record.Level = _encoding.GetString(recordBuffer, 20, 8).Trim().Trim(new char[1]);
                                record.School = _encoding.GetString(recordBuffer, 28, 9).Trim().Trim(new char[1]);
                                record.SchoolDetails = _encoding.GetString(recordBuffer, 37, 9).Trim().Trim(new char[1]);
                                record.Degree = _encoding.GetString(recordBuffer, 46, 4).Trim().Trim(new char[1]);
                                _educations.Add(record.Id, record);
                                break;
                            }
                        case 8:
                        case 56:
                            {
                                WorkRecord record = new WorkRecord();
                                record.Id = ReadUInt16(recordBuffer, 1);
                                record.Link = ReadUInt16(recordBuffer, 4);
                                record.NextRecordId = ReadUInt16(recordBuffer, 6);
                                record.Address = ReadUInt16(recordBuffer, 8);
                                record.CommentId = ReadUInt16(recordBuffer, 10);
                                record.StartDate = ReadDate(recordBuffer, 12);
                                record.EndDate = ReadDate(recordBuffer, 16);
                                // The work title fills the 30 bytes after the two dates.
                                record.Title = _encoding.GetString(recordBuffer, 20, 30).Trim().Trim(new char[1]);
                                _works.Add(record.Id, record);
                                break;
                            }
                        case 9:
                        case 57:
                            {
                                MilitaryRecord record = new MilitaryRecord();
                                record.Id = ReadUInt16(recordBuffer, 1);
                                record.Link = ReadUInt16(recordBuffer, 4);
                                record.NextRecordId = ReadUInt16(recordBuffer, 6);
                                record.Address = ReadUInt16(recordBuffer, 8);
                                record.CommentId = ReadUInt16(recordBuffer, 10);
                                record.StartDate = ReadDate(recordBuffer, 12);
                                record.EndDate = ReadDate(recordBuffer, 16);
                                // Rank takes 22 characters and status the final 8.
                                record.Rank = _encoding.GetString(recordBuffer, 20, 22).Trim().Trim(new char[1]);
                                record.Status = _encoding.GetString(recordBuffer, 42, 8).Trim().Trim(new char[1]);
                                _militaries.Add(record.Id, record);
                                break;
                            }
                        case 10:
                        case 65:
                            {
                                MedicalRecord record = new MedicalRecord();
                                record.Id = ReadUInt16(recordBuffer, 1);
                                record.Link = ReadUInt16(recordBuffer, 4);
                                record.NextRecordId = ReadUInt16(recordBuffer, 6);
                                record.Address = ReadUInt16(recordBuffer, 8);
                                record.CommentId = ReadUInt16(recordBuffer, 10);
                                record.StartDate = ReadDate(recordBuffer, 12);
                                record.EndDate = ReadDate(recordBuffer, 16);
                                // Medical records use the military field widths: a 22-character
                                // diagnosis, then an 8-character status.
                                record.Diagnosis = _encoding.GetString(recordBuffer, 20, 22).Trim().Trim(new char[1]);
                                record.Status = _encoding.GetString(recordBuffer, 42, 8).Trim().Trim(new char[1]);
                                _medicals.Add(record.Id, record);
                                break;
                            }
                        // Long places have only one type code.
                        case 12:
                            {
                                LongPlaceRecord record = new LongPlaceRecord();
                                record.Id = ReadUInt16(recordBuffer, 1);
                                record.Link = ReadUInt16(recordBuffer, 4);
                                // Offset 6 holds the id of another long place record that gives
                                // the second place; byte 8 is not read.
                                record.SecondPlaceId = ReadUInt16(recordBuffer, 6);
                                // The place text takes the 41 bytes from offset 9 to the end of
                                // the record.
                                record.Place = _encoding.GetString(recordBuffer, 9, 41).Trim().Trim(new char[1]);
                                _longPlaces.Add(record.Id, record);
                                break;
                            }
                    }
                }
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads 100-byte person records that follow a 100-byte header.
        /// </summary>
        private static void ParseNameFile(string path)
        {
            // Opened with the same sharing mode as the other two files.
            var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            try
            {
                var reader = new BinaryReader(stream, _encoding);
                // The 100-byte header is skipped unread.
                stream.Seek(100L, SeekOrigin.Begin);
                long fileLength = stream.Length;
                // For example, a 10,000-byte file gives a capacity of 400, four times its number
                // of 100-byte blocks.
                _names = new Dictionary<int?, NameRecord>((int)(fileLength * 4L / 100L));
                // Each pass reads one person record; a shorter final buffer throws when a field
                // lies past its end.
                while (stream.Position < fileLength)
                {
                    byte[] recordBuffer = reader.ReadBytes(100);
                    NameRecord record = new NameRecord();
                    // The id is read from offset 1, so byte 0 is not used.
                    record.Id = ReadUInt16(recordBuffer, 1);
                    // Father and mother ids at offsets 3 and 5 are name ids, and 0 means no
                    // parent.
                    record.FatherId = ReadUInt16(recordBuffer, 3);
                    record.MotherId = ReadUInt16(recordBuffer, 5);
                    record.Child = ReadUInt16(recordBuffer, 7);
                    record.Reference1 = ReadUInt16(recordBuffer, 9);
                    record.Reference2 = ReadUInt16(recordBuffer, 11);
                    // One place id serves both birth and death.
                    record.Place = ReadUInt16(recordBuffer, 13);
                    record.Reference3 = ReadUInt16(recordBuffer, 15);
                    // The address id is at offset 19, so bytes 17 and 18 are not read.
                    record.Address = ReadUInt16(recordBuffer, 19);
                    record.CommentId = ReadUInt16(recordBuffer, 21);
                    // Offsets 23 to 31 hold the head ids of the five chains that CreatePeople
                    // walks.
                    record.EducationId = ReadUInt16(recordBuffer, 23);
                    record.WorkId = ReadUInt16(recordBuffer, 25);
                    record.Military = ReadUInt16(recordBuffer, 27);
                    record.Medical = ReadUInt16(recordBuffer, 29);
                    record.Event = ReadUInt16(recordBuffer, 31);
                    // Gender is a single character. CreatePeople compares it with two values, and
                    // anything else becomes NotYetKnown.
                    record.Gender = _encoding.GetString(recordBuffer, 37, 1).Trim().Trim(new char[1]);
                    // The birth date takes four bytes from offset 38 and the birth time two bytes
                    // from offset 42.
                    record.BirthDate = ReadDate(recordBuffer, 38);
                    record.BirthTime = ReadTime(recordBuffer, 42);
                    // Byte 33 packs four two-bit fields: bits 0 and 1 for the birth descriptor, 2
                    // and 3 for death, 4 and 5 for the father's adoption, and 6 and 7 for the
                    // mother's.
                    record.BirthDateDescriptor = ReadFlagDescriptor(recordBuffer, 33, 0);
                    // The death date and time use the same layout, at offsets 44 and 48.
                    record.DeathDate = ReadDate(recordBuffer, 44);
                    record.DeathTime = ReadTime(recordBuffer, 48);
                    record.DeathDateDescriptor = ReadFlagDescriptor(recordBuffer, 33, 2);
                    // ReadFlagDescriptor returns the compared table string only when the first bit
                    // of the pair is clear and the second is set, so that is the only bit pattern
                    // that marks an adoption.
                    record.FatherAdopted = ReadFlagDescriptor(recordBuffer, 33, 4) == GetString(46972);
                    record.MotherAdopted = ReadFlagDescriptor(recordBuffer, 33, 6) == GetString(46972);
                    // The surname comes first in the record, 20 bytes at offset 50, and the given
                    // names follow as 30 bytes at offset 70.
                    record.Name = _encoding.GetString(recordBuffer, 70, 30).Trim().Trim(new char[1]);
                    record.Surname = _encoding.GetString(recordBuffer, 50, 20).Trim().Trim(new char[1]);
                    // Names keep the same key rule: a repeated id throws on Add and fails the
                    // import.
                    _names.Add(record.Id, record);
                }
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }

        /// <summary>
        /// The year is a plain 16-bit value. The next 16-bit value, written in decimal, holds month
        /// and day as digit pairs; for example, 1225 gives month 12 and day 25. The formatted text
        /// must have at least four characters, or Substring throws.
        /// </summary>
        private static DateRecord ReadDate(byte[] buffer, int offset)
        {
            // For example, bytes 0x9E and 0x07 give year 1950. Years are not checked here;
            // ToCustomDate later drops 0 and values of 9999 or more.
            int year = ReadUInt16(buffer, offset);
            int monthAndDay = ReadUInt16(buffer, offset + 2);
            // The format string comes from the string table, and the parse below relies on its
            // output having digit pairs at fixed positions.
            string text = monthAndDay.ToString(GetString(46978), CultureInfo.InvariantCulture);
            return new DateRecord()
            {
                Year = year,
                Month = int.Parse(text.Substring(0, 2)),
                Day = int.Parse(text.Substring(2, 2))
            };
        }

        /// <summary>
        /// Reads a two-byte packed time at offset and splits it into hour and minute. The values
        /// are not checked here, so any range problem shows up only when ToTime builds the
        /// DateTime.
        /// </summary>
        private static TimeRecord ReadTime(byte[] buffer, int offset)
        {
            // Hour and minute are packed as decimal digit pairs. For example, 930 formatted to
            // four digits as 0930 gives 9:30.
            string text = ReadUInt16(buffer, offset).ToString(GetString(46978), CultureInfo.InvariantCulture);
            TimeRecord result = new TimeRecord();
            result.Hour = int.Parse(text.Substring(0, 2));
            result.Minute = int.Parse(text.Substring(2, 2));
            return result;
        }

        /// <summary>
        /// Turns two adjacent bits into a descriptor string. In the date fields (bit below 4), the
        /// first bit takes precedence and the second gives another value. The adoption fields (bit
        /// 4 and above) map their bits to a different pair of values. When neither bit is set, the
        /// result is an empty string.
        /// </summary>
        private static string ReadFlagDescriptor(byte[] buffer, int offset, int bit)
        {
            // Both bits come from the same byte, so the four two-bit fields of a name record are
            // decoded from one byte.
            bool firstFlag = ByteExtensions.IsBitSet(buffer[offset], bit);
            bool secondFlag = ByteExtensions.IsBitSet(buffer[offset], bit + 1);
            // Bits 0 to 3 hold the date descriptors and bits 4 to 7 the adoption fields, which is
            // why the split is at 4.
            if (bit < 4)
            {
                if (firstFlag)
                {
                    // This string has the id that ToDateDescriptor maps to Exact, and the one
                    // returned for the second bit has the id it maps to Estimated.
                    return GetString(28616);
                }
                if (secondFlag)
                {
                    return GetString(44314);
                }
                // Neither bit set gives an empty string, which ToDateDescriptor treats as Exact.
                return string.Empty;
            }
            if (firstFlag)
            {
                // In the adoption fields the first bit returns the string with the same id as an
                // estimated date, which the adoption check in ParseNameFile does not accept.
                return GetString(44314);
            }
            if (secondFlag)
            {
                return GetString(46972);
            }
            // Neither bit set gives an empty string, which does not match the adoption string, so
            // the parent link is Birth.
            return string.Empty;
        }

        /// <summary>
        /// Reads a little-endian unsigned 16-bit value. For example, bytes 0x34 and 0x12 give
        /// 0x1234, which is 4660. The result is never negative.
        /// </summary>
        private static int ReadUInt16(byte[] buffer, int offset)
        {
            // A buffer shorter than offset plus 2 throws IndexOutOfRangeException, which reaches
            // the catch in Import.
            return (buffer[offset + 1] << 8) + buffer[offset];
        }

        /// <summary>
        /// All fixed strings used here, including file suffixes, tags, note labels and status
        /// values, come from the shared table by numeric id.
        /// </summary>
        private static string GetString(int id)
        {
            return StringTable.Instance.GetString(id);
        }

        #endregion
        #region NameRecord Class:

        /// <summary>
        /// One parsed person record. Ids of 0 mean no link.
        /// </summary>
        private class NameRecord
        {
            #region Private instance variables:

            /// <summary>
            /// Key of _names and of _idLookup, read from offset 1.
            /// </summary>
            private int _id;
            /// <summary>
            /// Name id of the father. 0, or an id with no person, gives no father link.
            /// </summary>
            private int _fatherId;
            private int _motherId;
            private int _child;
            private int _reference1;
            private int _reference2;
            /// <summary>
            /// Place record id. Index 0 of that record is the birth place and index 1 the death
            /// place.
            /// </summary>
            private int _place;
            private int _reference3;
            /// <summary>
            /// Address record id, resolved by GetAddress into the person's contact address.
            /// </summary>
            private int _address;
            /// <summary>
            /// Head of the person's own comment chain, joined into the story import text.
            /// </summary>
            private int _commentId;
            /// <summary>
            /// Head ids of the education, work, military, medical and event chains follow here.
            /// </summary>
            private int _educationId;
            private int _workId;
            private int _military;
            private int _medical;
            private int _event;
            /// <summary>
            /// One trimmed character, or empty when the byte is blank or NUL.
            /// </summary>
            private string _gender;
            private DateRecord _birthDate;
            private TimeRecord _birthTime;
            /// <summary>
            /// One of the two strings ReadFlagDescriptor returns for date fields, or empty.
            /// </summary>
            private string _birthDateDescriptor;
            private DateRecord _deathDate;
            private TimeRecord _deathTime;
            private string _deathDateDescriptor;
            private string _name;
            private string _surname;
            /// <summary>
            /// Set from the adoption bit pairs of byte 33; they choose Adoptive over Birth for the
            /// parent links.
            /// </summary>
            private bool _fatherAdopted;
            private bool _motherAdopted;

            #endregion

            public int Id
            {
                get
                {
                    return this._id;
                }
                set
                {
                    this._id = value;
                }
            }

            public int FatherId
            {
                get
                {
                    return this._fatherId;
                }
                set
                {
                    this._fatherId = value;
                }
            }

            public int MotherId
            {
                get
                {
                    return this._motherId;
                }
                set
                {
                    this._motherId = value;
                }
            }

            public int Child
            {
                get
                {
                    return this._child;
                }
                set
                {
                    this._child = value;
                }
            }

            public int Reference1
            {
                get
                {
                    return this._reference1;
                }
                set
                {
                    this._reference1 = value;
                }
            }

            public int Reference2
            {
                get
                {
                    return this._reference2;
                }
                set
                {
                    this._reference2 = value;
                }
            }

            public int Place
            {
                get
                {
                    return this._place;
                }
                set
                {
                    this._place = value;
                }
            }

            public int Reference3
            {
                get
                {
                    return this._reference3;
                }
                set
                {
                    this._reference3 = value;
                }
            }

            public int Address
            {
                get
                {
                    return this._address;
                }
                set
                {
                    this._address = value;
                }
            }

            public int CommentId
            {
                get
                {
                    return this._commentId;
                }
                set
                {
                    this._commentId = value;
                }
            }

            public int EducationId
            {
                get
                {
                    return this._educationId;
                }
                set
                {
                    this._educationId = value;
                }
            }

            public int WorkId
            {
                get
                {
                    return this._workId;
                }
                set
                {
                    this._workId = value;
                }
            }

            public int Military
            {
                get
                {
                    return this._military;
                }
                set
                {
                    this._military = value;
                }
            }

            public int Medical
            {
                get
                {
                    return this._medical;
                }
                set
                {
                    this._medical = value;
                }
            }

            public int Event
            {
                get
                {
                    return this._event;
                }
                set
                {
                    this._event = value;
                }
            }

            public string Gender
            {
                get
                {
                    return this._gender;
                }
                set
                {
                    this._gender = value;
                }
            }

            public DateRecord BirthDate
            {
                get
                {
                    return this._birthDate;
                }
                set
                {
                    this._birthDate = value;
                }
            }

            public TimeRecord BirthTime
            {
                get
                {
                    return this._birthTime;
                }
                set
                {
                    this._birthTime = value;
                }
            }

            public string BirthDateDescriptor
            {
                get
                {
                    return this._birthDateDescriptor;
                }
                set
                {
                    this._birthDateDescriptor = value;
                }
            }

            public DateRecord DeathDate
            {
                get
                {
                    return this._deathDate;
                }
                set
                {
                    this._deathDate = value;
                }
            }

            public TimeRecord DeathTime
            {
                get
                {
                    return this._deathTime;
                }
                set
                {
                    this._deathTime = value;
                }
            }

            public string DeathDateDescriptor
            {
                get
                {
                    return this._deathDateDescriptor;
                }
                set
                {
                    this._deathDateDescriptor = value;
                }
            }

            public string Name
            {
                get
                {
                    return this._name;
                }
                set
                {
                    this._name = value;
                }
            }

            public string Surname
            {
                get
                {
                    return this._surname;
                }
                set
                {
                    this._surname = value;
                }
            }

            public bool FatherAdopted
            {
                get
                {
                    return this._fatherAdopted;
                }
                set
                {
                    this._fatherAdopted = value;
                }
            }

            public bool MotherAdopted
            {
                get
                {
                    return this._motherAdopted;
                }
                set
                {
                    this._motherAdopted = value;
                }
            }
        }

        #endregion
        #region DateRecord Class:

        /// <summary>
        /// Raw date parts as stored. A part of 0 means the part is unknown.
        /// </summary>
        private class DateRecord
        {
            #region Private instance variables:

            /// <summary>
            /// Raw 16-bit year from 0 to 65535; it is checked only at conversion.
            /// </summary>
            private int _year;
            private int _month;
            private int _day;

            #endregion

            public int Year
            {
                get
                {
                    return this._year;
                }
                set
                {
                    this._year = value;
                }
            }

            public int Month
            {
                get
                {
                    return this._month;
                }
                set
                {
                    this._month = value;
                }
            }

            public int Day
            {
                get
                {
                    return this._day;
                }
                set
                {
                    this._day = value;
                }
            }
        }

        #endregion
        #region TimeRecord Class:

        /// <summary>
        /// Hour and minute parsed from one packed 16-bit value by ReadTime. Both are stored
        /// unchecked and are validated only when ToTime builds a DateTime.
        /// </summary>
        private class TimeRecord
        {
            #region Private instance variables:

            private int _hour;
            private int _minute;

            #endregion

            public int Hour
            {
                get
                {
                    return this._hour;
                }
                set
                {
                    this._hour = value;
                }
            }

            public int Minute
            {
                get
                {
                    return this._minute;
                }
                set
                {
                    this._minute = value;
                }
            }
        }

        #endregion
        #region MarriageRecord Class:

        /// <summary>
        /// One parsed marriage record. Husband and Wife are name ids, and 0 means none.
        /// </summary>
        private class MarriageRecord
        {
            #region Private instance variables:

            /// <summary>
            /// Key of _marriages, read from offset 1.
            /// </summary>
            private int _id;
            /// <summary>
            /// Wife and husband are name ids, read from offsets 4 and 22.
            /// </summary>
            private int _wife;
            private int _wifeReference;
            private int _husband;
            private int _husbandReference;
            private int _address;
            private int _reference;
            /// <summary>
            /// Wedding and divorce dates are raw dates from offsets 12 and 16.
            /// </summary>
            private DateRecord _weddingDate;
            /// <summary>
            /// Status texts are compared trimmed and upper-cased to choose the spouse type.
            /// </summary>
            private string _marriageStatus;
            private DateRecord _divorceDate;
            private string _divorceStatus;
            /// <summary>
            /// Place record id. Index 0 gives the wedding place and index 1 the divorce place.
            /// </summary>
            private int _place;

            #endregion

            public int Id
            {
                get
                {
                    return this._id;
                }
                set
                {
                    this._id = value;
                }
            }

            public int Wife
            {
                get
                {
                    return this._wife;
                }
                set
                {
                    this._wife = value;
                }
            }

            public int WifeReference
            {
                get
                {
                    return this._wifeReference;
                }
                set
                {
                    this._wifeReference = value;
                }
            }

            public int Husband
            {
                get
                {
                    return this._husband;
                }
                set
                {
                    this._husband = value;
                }
            }

            public int HusbandReference
            {
                get
                {
                    return this._husbandReference;
                }
                set
                {
                    this._husbandReference = value;
                }
            }

            public int Address
            {
                get
                {
                    return this._address;
                }
                set
                {
                    this._address = value;
                }
            }

            public int Reference
            {
                get
                {
                    return this._reference;
                }
                set
                {
                    this._reference = value;
                }
            }

            public DateRecord WeddingDate
            {
                get
                {
                    return this._weddingDate;
                }
                set
                {
                    this._weddingDate = value;
                }
            }

            public string MarriageStatus
            {
                get
                {
                    return this._marriageStatus;
                }
                set
                {
                    this._marriageStatus = value;
                }
            }

            public DateRecord DivorceDate
            {
                get
                {
                    return this._divorceDate;
                }
                set
                {
                    this._divorceDate = value;
                }
            }

            public string DivorceStatus
            {
                get
                {
                    return this._divorceStatus;
                }
                set
                {
                    this._divorceStatus = value;
                }
            }

            public int Place
            {
                get
                {
                    return this._place;
                }
                set
                {
                    this._place = value;
                }
            }
        }

        #endregion
        #region CommentRecord Class:

        /// <summary>
        /// One chunk of a comment chain. NextId continues the chain, and 0 ends it.
        /// </summary>
        private class CommentRecord
        {
            #region Private instance variables:

            /// <summary>
            /// Key of _comments, read from offset 1.
            /// </summary>
            private int _id;
            private int _link;
            /// <summary>
            /// Id of the next chunk. GetComment follows it until 0, a missing record or a repeat.
            /// </summary>
            private int _nextId;
            private int _reference;
            /// <summary>
            /// Up to 38 characters, already trimmed at parse time.
            /// </summary>
            private string _text;

            #endregion

            public int Id
            {
                get
                {
                    return this._id;
                }
                set
                {
                    this._id = value;
                }
            }

            public int Link
            {
                get
                {
                    return this._link;
                }
                set
                {
                    this._link = value;
                }
            }

            public int NextId
            {
                get
                {
                    return this._nextId;
                }
                set
                {
                    this._nextId = value;
                }
            }

            public int Reference
            {
                get
                {
                    return this._reference;
                }
                set
                {
                    this._reference = value;
                }
            }

            public string Text
            {
                get
                {
                    return this._text;
                }
                set
                {
                    this._text = value;
                }
            }
        }

        #endregion
        #region AddressRecord Class:

        /// <summary>
        /// Short-format address record of 108 bytes. Its phone is three numbers that GetAddress
        /// formats into one string, and it has no country.
        /// </summary>
        private class AddressRecord
        {
            #region Private instance variables:

            private int _id;
            private int _link;
            private int _nextRecordId;
            private int _reference;
            private DateRecord _startDate;
            private DateRecord _endDate;
            /// <summary>
            /// The three phone numbers read from offsets 18, 20 and 22.
            /// </summary>
            private int _phonePart1;
            private int _phonePart2;
            private int _phonePart3;
            private string _addressLine1;
            private string _addressLine2;
            private string _city;
            private string _state;
            private string _postalCode;

            #endregion

            public int Id
            {
                get
                {
                    return this._id;
                }
                set
                {
                    this._id = value;
                }
            }

            public int Link
            {
                get
                {
                    return this._link;
                }
                set
                {
                    this._link = value;
                }
            }

            public int NextRecordId
            {
                get
                {
                    return this._nextRecordId;
                }
                set
                {
                    this._nextRecordId = value;
                }
            }

            public int Reference
            {
                get
                {
                    return this._reference;
                }
                set
                {
                    this._reference = value;
                }
            }

            public DateRecord StartDate
            {
                get
                {
                    return this._startDate;
                }
                set
                {
                    this._startDate = value;
                }
            }

            public DateRecord EndDate
            {
                get
                {
                    return this._endDate;
                }
                set
                {
                    this._endDate = value;
                }
            }

            public int PhonePart1
            {
                get
                {
                    return this._phonePart1;
                }
                set
                {
                    this._phonePart1 = value;
                }
            }

            public int PhonePart2
            {
                get
                {
                    return this._phonePart2;
                }
                set
                {
                    this._phonePart2 = value;
                }
            }

            public int PhonePart3
            {
                get
                {
                    return this._phonePart3;
                }
                set
                {
                    this._phonePart3 = value;
                }
            }

            public string AddressLine1
            {
                get
                {
                    return this._addressLine1;
                }
                set
                {
                    this._addressLine1 = value;
                }
            }

            public string AddressLine2
            {
                get
                {
                    return this._addressLine2;
                }
                set
                {
                    this._addressLine2 = value;
                }
            }

            public string City
            {
                get
                {
                    return this._city;
                }
                set
                {
                    this._city = value;
                }
            }

            public string State
            {
                get
                {
                    return this._state;
                }
                set
                {
                    this._state = value;
                }
            }

            public string PostalCode
            {
                get
                {
                    return this._postalCode;
                }
                set
                {
                    this._postalCode = value;
                }
            }
        }

        #endregion
        #region LongAddressRecord Class:

        /// <summary>
        /// Long-format address record of 152 bytes, with the phone as text and a country field.
        /// GetAddress prefers it over a short record with the same id.
        /// </summary>
        private class LongAddressRecord
        {
            #region Private instance variables:

            private int _id;
            private int _link;
            private int _nextRecordId;
            private int _reference;
            private DateRecord _startDate;
            private DateRecord _endDate;
            /// <summary>
            /// Phone text of up to 14 characters from offset 18.
            /// </summary>
            private string _phone;
            private string _addressLine1;
            private string _addressLine2;
            private string _city;
            private string _state;
            /// <summary>
            /// Country text; only the long format has one.
            /// </summary>
            private string _country;
            private string _postalCode;

            #endregion

            public int Id
            {
                get
                {
                    return this._id;
                }
                set
                {
                    this._id = value;
                }
            }

            public int Link
            {
                get
                {
                    return this._link;
                }
                set
                {
                    this._link = value;
                }
            }

            public int NextRecordId
            {
                get
                {
                    return this._nextRecordId;
                }
                set
                {
                    this._nextRecordId = value;
                }
            }

            public int Reference
            {
                get
                {
                    return this._reference;
                }
                set
                {
                    this._reference = value;
                }
            }

            public DateRecord StartDate
            {
                get
                {
                    return this._startDate;
                }
                set
                {
                    this._startDate = value;
                }
            }

            public DateRecord EndDate
            {
                get
                {
                    return this._endDate;
                }
                set
                {
                    this._endDate = value;
                }
            }

            public string Phone
            {
                get
                {
                    return this._phone;
                }
                set
                {
                    this._phone = value;
                }
            }

            public string AddressLine1
            {
                get
                {
                    return this._addressLine1;
                }
                set
                {
                    this._addressLine1 = value;
                }
            }

            public string AddressLine2
            {
                get
                {
                    return this._addressLine2;
                }
                set
                {
                    this._addressLine2 = value;
                }
            }

            public string City
            {
                get
                {
                    return this._city;
                }
                set
                {
                    this._city = value;
                }
            }

            public string State
            {
                get
                {
                    return this._state;
                }
                set
                {
                    this._state = value;
                }
            }

            public string Country
            {
                get
                {
                    return this._country;
                }
                set
                {
                    this._country = value;
                }
            }

            public string PostalCode
            {
                get
                {
                    return this._postalCode;
                }
                set
                {
                    this._postalCode = value;
                }
            }
        }

        #endregion
        #region ShortPlaceRecord Class:

        /// <summary>
        /// Place record of types 4 and 52 that holds two place texts side by side.
        /// </summary>
        private class ShortPlaceRecord
        {
            #region Private instance variables:

            private int _id;
            private int _link;
            /// <summary>
            /// First place text, returned for index 0; SecondPlace is returned for any other index.
            /// </summary>
            private string _firstPlace;
            private string _secondPlace;

            #endregion

            public int Id
            {
                get
                {
                    return this._id;
                }
                set
                {
                    this._id = value;
                }
            }

            public int Link
            {
                get
                {
                    return this._link;
                }
                set
                {
                    this._link = value;
                }
            }

            public string FirstPlace
            {
                get
                {
                    return this._firstPlace;
                }
                set
                {
                    this._firstPlace = value;
                }
            }

            public string SecondPlace
            {
                get
                {
                    return this._secondPlace;
                }
                set
                {
                    this._secondPlace = value;
                }
            }
        }

        #endregion
        #region LongPlaceRecord Class:

        /// <summary>
        /// One parsed long place record. SecondPlaceId links to another long place record, which
        /// supplies the second place.
        /// </summary>
        private class LongPlaceRecord
        {
            #region Private instance variables:

            private int _id;
            private int _link;
            private int _secondPlaceId;
            /// <summary>
            /// Place text of up to 41 characters.
            /// </summary>
            private string _place;

            #endregion

            public int Id
            {
                get
                {
                    return this._id;
                }
                set
                {
                    this._id = value;
                }
            }

            public int Link
            {
                get
                {
                    return this._link;
                }
                set
                {
                    this._link = value;
                }
            }

            public int SecondPlaceId
            {
                get
                {
                    return this._secondPlaceId;
                }
                set
                {
                    this._secondPlaceId = value;
                }
            }

            public string Place
            {
                get
                {
                    return this._place;
                }
                set
                {
                    this._place = value;
                }
            }
        }

        #endregion
        #region BaseEventRecord Class:

        /// <summary>
        /// Fields shared by every chained record type. NextRecordId continues the chain, and 0 ends
        /// it.
        /// </summary>
        private class BaseEventRecord
        {
            #region Private instance variables:

            /// <summary>
            /// Key into the subtype's own dictionary. Each subtype has its own table, so ids of
            /// different subtypes may repeat.
            /// </summary>
            private int _id;
            private int _link;
            private int _nextRecordId;
            /// <summary>
            /// Address id of the record, resolved by GetAddress into the fact's full address.
            /// </summary>
            private int _address;
            /// <summary>
            /// Head of the record's own comment chain, appended to the fact's note.
            /// </summary>
            private int _commentId;

            #endregion

            public int Id
            {
                get
                {
                    return this._id;
                }
                set
                {
                    this._id = value;
                }
            }

            public int Link
            {
                get
                {
                    return this._link;
                }
                set
                {
                    this._link = value;
                }
            }

            public int NextRecordId
            {
                get
                {
                    return this._nextRecordId;
                }
                set
                {
                    this._nextRecordId = value;
                }
            }

            public int Address
            {
                get
                {
                    return this._address;
                }
                set
                {
                    this._address = value;
                }
            }

            public int CommentId
            {
                get
                {
                    return this._commentId;
                }
                set
                {
                    this._commentId = value;
                }
            }
        }

        #endregion
        #region EventRecord Class:

        /// <summary>
        /// Type 6 chained record with a single date, a type text and either a linked or an inline
        /// place. CreatePeople turns it into an individual fact.
        /// </summary>
        private class EventRecord : BaseEventRecord
        {
            #region Private instance variables:

            /// <summary>
            /// Raw flag byte from offset 14.
            /// </summary>
            private int _flags;
            private DateRecord _date;
            private string _dateDescriptor;
            /// <summary>
            /// Up to eight characters, matched in upper case to choose the fact tag, or kept as
            /// details when nothing matches.
            /// </summary>
            private string _eventType;
            /// <summary>
            /// Inline place text, used when PlaceId is 0.
            /// </summary>
            private string _place;
            /// <summary>
            /// Place record id; 0 means the inline text applies.
            /// </summary>
            private int _placeId;

            #endregion

            public int Flags
            {
                get
                {
                    return this._flags;
                }
                set
                {
                    this._flags = value;
                }
            }

            public DateRecord Date
            {
                get
                {
                    return this._date;
                }
                set
                {
                    this._date = value;
                }
            }

            public string DateDescriptor
            {
                get
                {
                    return this._dateDescriptor;
                }
                set
                {
                    this._dateDescriptor = value;
                }
            }

            public string EventType
            {
                get
                {
                    return this._eventType;
                }
                set
                {
                    this._eventType = value;
                }
            }

            public string Place
            {
                get
                {
                    return this._place;
                }
                set
                {
                    this._place = value;
                }
            }

            public int PlaceId
            {
                get
                {
                    return this._placeId;
                }
                set
                {
                    this._placeId = value;
                }
            }
        }

        #endregion
        #region EducationRecord Class:

        /// <summary>
        /// Chained record of types 7 and 55. Each of its four text fields adds a labelled entry to
        /// the fact note when not blank.
        /// </summary>
        private class EducationRecord : BaseEventRecord
        {
            #region Private instance variables:

            private DateRecord _startDate;
            private DateRecord _endDate;
            private string _level;
            private string _school;
            private string _schoolDetails;
            private string _degree;

            #endregion

            public DateRecord StartDate
            {
                get
                {
                    return this._startDate;
                }
                set
                {
                    this._startDate = value;
                }
            }

            public DateRecord EndDate
            {
                get
                {
                    return this._endDate;
                }
                set
                {
                    this._endDate = value;
                }
            }

            public string Level
            {
                get
                {
                    return this._level;
                }
                set
                {
                    this._level = value;
                }
            }

            public string School
            {
                get
                {
                    return this._school;
                }
                set
                {
                    this._school = value;
                }
            }

            public string SchoolDetails
            {
                get
                {
                    return this._schoolDetails;
                }
                set
                {
                    this._schoolDetails = value;
                }
            }

            public string Degree
            {
                get
                {
                    return this._degree;
                }
                set
                {
                    this._degree = value;
                }
            }
        }

        #endregion
        #region WorkRecord Class:

        /// <summary>
        /// Chained record of types 8 and 56, whose title becomes the fact details.
        /// </summary>
        private class WorkRecord : BaseEventRecord
        {
            #region Private instance variables:

            private DateRecord _startDate;
            private DateRecord _endDate;
            private string _title;

            #endregion

            public DateRecord StartDate
            {
                get
                {
                    return this._startDate;
                }
                set
                {
                    this._startDate = value;
                }
            }

            public DateRecord EndDate
            {
                get
                {
                    return this._endDate;
                }
                set
                {
                    this._endDate = value;
                }
            }

            public string Title
            {
                get
                {
                    return this._title;
                }
                set
                {
                    this._title = value;
                }
            }
        }

        #endregion
        #region MilitaryRecord Class:

        /// <summary>
        /// Chained record of types 9 and 57. Its rank and status become labelled note entries under
        /// a custom fact tag.
        /// </summary>
        private class MilitaryRecord : BaseEventRecord
        {
            #region Private instance variables:

            private DateRecord _startDate;
            private DateRecord _endDate;
            private string _rank;
            private string _status;

            #endregion

            public DateRecord StartDate
            {
                get
                {
                    return this._startDate;
                }
                set
                {
                    this._startDate = value;
                }
            }

            public DateRecord EndDate
            {
                get
                {
                    return this._endDate;
                }
                set
                {
                    this._endDate = value;
                }
            }

            public string Rank
            {
                get
                {
                    return this._rank;
                }
                set
                {
                    this._rank = value;
                }
            }

            public string Status
            {
                get
                {
                    return this._status;
                }
                set
                {
                    this._status = value;
                }
            }
        }

        #endregion
        #region MedicalRecord Class:

        /// <summary>
        /// Chained record of types 10 and 65. Its diagnosis and status become labelled note entries
        /// under a custom fact tag.
        /// </summary>
        private class MedicalRecord : BaseEventRecord
        {
            #region Private instance variables:

            private DateRecord _startDate;
            private DateRecord _endDate;
            private string _diagnosis;
            private string _status;

            #endregion

            public DateRecord StartDate
            {
                get
                {
                    return this._startDate;
                }
                set
                {
                    this._startDate = value;
                }
            }

            public DateRecord EndDate
            {
                get
                {
                    return this._endDate;
                }
                set
                {
                    this._endDate = value;
                }
            }

            public string Diagnosis
            {
                get
                {
                    return this._diagnosis;
                }
                set
                {
                    this._diagnosis = value;
                }
            }

            public string Status
            {
                get
                {
                    return this._status;
                }
                set
                {
                    this._status = value;
                }
            }
        }

        #endregion
    }
}
