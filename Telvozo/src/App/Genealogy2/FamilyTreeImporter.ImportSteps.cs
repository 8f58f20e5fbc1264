using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Genealogy5;
using Telvozo.MyFamilyTree;

namespace App.Genealogy2
{
    /// <summary>
    /// The conversions from the records of the 420-byte file to the tree, as the 542-byte reader
    /// (FamilyTree.Import) makes them: texts, notes, dates, citations, events, media, addresses,
    /// names and families. Records link to one another by 1-based positions in their lists.
    /// </summary>
    internal partial class FamilyTreeImporter
    {
        private static readonly StringBuilder textBuilder = new StringBuilder();

        internal static void RunStepOne()
        {
            ReadAuthor();
        }

        internal static void RunStepTwo()
        {
            ImportMediaObjects();
        }

        internal static void RunStepThree()
        {
            ImportPersons();
        }

        internal static void RunStepFour()
        {
            ReadTasks();
        }

        internal static void RunStepFive()
        {
            ImportFamilies();
        }

        internal static object CreateNamelessPerson()
        {
            return Person.NewPersonWithNoName();
        }

        internal static void AddNameToCollection(object names, object name)
        {
            ((NameCollection)names).Add((Name)name);
        }

        internal static void AddNoteToCollection(object notes, object note)
        {
            ((NoteCollection)notes).Add((Note)note);
        }

        internal static object GetAuthorCollection(object treeData)
        {
            return ((DataCollection)treeData).AuthorCollection;
        }

        internal static object GetSourceNotes(object source)
        {
            return ((Source)source).Notes;
        }

        internal static bool IsAddressEmpty(object address)
        {
            return ((Address)address).IsEmpty;
        }

        internal static bool CompareText(object first, object second)
        {
            return (string)first != (string)second;
        }

        /// <summary>
        /// Hands the photo's frame values on unchanged and in the same order.
        /// </summary>
        internal static void StoreRecord(object photo, int left, int top, int right, int bottom, bool flipHorizontal, bool flipVertical, int rotationStep)
        {
            App.Photos.PhotoRotator.ApplyRotationState((Photo)photo, left, top, right, bottom, flipHorizontal, flipVertical, rotationStep);
        }

        /// <summary>
        /// The text of a chain of text records: each record names the next one, and the texts are
        /// joined in chain order. An id outside the list gives an empty text.
        /// </summary>
        private static string BuildText(int textId)
        {
            textBuilder.Clear();
            while (textId >= 1 && textId <= recordLinks.Count)
            {
                Registry2.RecordLink link = recordLinks[textId - 1];
                textId = link.GetLinkOrdinal();
                textBuilder.Append(link.GetLinkTarget());
            }
            return textBuilder.ToString();
        }

        internal static string ConvertNote(int textId)
        {
            return BuildText(textId);
        }

        internal static string BuildNoteText(int textId)
        {
            return BuildText(textId);
        }

        internal static Note BuildNote(int textId)
        {
            Note note = new Note();
            note.Text = BuildText(textId);
            return note;
        }

        internal static Note CreateNote(int textId)
        {
            return BuildNote(textId);
        }

        internal static FlatNote BuildFlatNote(int textId)
        {
            FlatNote note = new FlatNote();
            note.Text = BuildText(textId);
            return note;
        }

        internal static string BuildKey(int part1, int part2, int part3, int part4)
        {
            return FormatKey(part1, part2, part3, part4);
        }

        /// <summary>
        /// The temple of a temple code: its text passed through the translator.
        /// </summary>
        internal static string TranslateTemple(int code)
        {
            return (string)Localization2.TextMap.Translate(LookupText(code));
        }

        /// <summary>
        /// True when the date has a positive year, a text record is named, or any given text is
        /// not blank.
        /// </summary>
        internal static bool HasEventData(object date, int textId, params string[] text)
        {
            if (((Registry2.FuzzyDate)date).Year > 0)
            {
                return true;
            }
            if (textId > 0)
            {
                return true;
            }
            return text.Any(t => !string.IsNullOrWhiteSpace(t));
        }

        internal static object ConvertDateToObject(object date)
        {
            return ConvertDate(date);
        }

        /// <summary>
        /// A stored date as a CustomDate: a coded text wins, a text date gives an empty text date,
        /// an all-zero date gives an empty date, and type codes 1 to 7 set the descriptor (7 a
        /// span whose end year is the start year plus the span length).
        /// </summary>
        internal static CustomDate ConvertDate(object value)
        {
            Registry2.FuzzyDate date = (Registry2.FuzzyDate)value;
            string text = ResolveCodeName(date.GetCount());
            if (!string.IsNullOrEmpty(text))
            {
                CustomDate textDate = new CustomDate() { Text = text };
                textDate.DateDescriptor = DateDescriptor.TextOnly;
                return textDate;
            }
            if (date.GetCount() > 0)
            {
                return new CustomDate();
            }
            if (date.Year == 0 && date.Month == 0 && date.Day == 0)
            {
                return new CustomDate();
            }
            if (date.IsText)
            {
                CustomDate emptyDate = new CustomDate();
                emptyDate.Text = string.Empty;
                emptyDate.DateDescriptor = DateDescriptor.TextOnly;
                return emptyDate;
            }
            CustomDate result = (CustomDate)DateConversion.DateHelper.ToCustomDate(CalendarDescriptor.GregorianCalendar,
                new CalendarDate(date.Year, date.Month, date.Day, default(int?), default(bool?), default(bool?)));
            switch (date.Type)
            {
                case 1:
                    result.DateDescriptor = DateDescriptor.After;
                    break;
                case 2:
                    result.DateDescriptor = DateDescriptor.Before;
                    break;
                case 3:
                    result.DateDescriptor = DateDescriptor.About;
                    break;
                case 4:
                    result.DateDescriptor = DateDescriptor.Calculated;
                    break;
                case 5:
                    result.DateDescriptor = DateDescriptor.Exact;
                    break;
                case 6:
                    result.DateDescriptor = DateDescriptor.Estimated;
                    break;
                case 7:
                    result.DateDescriptor = DateDescriptor.Span;
                    int? startYear = result.StartYear;
                    result.EndYear = startYear.HasValue ? new int?(startYear.GetValueOrDefault() + date.GetOrdinal()) : default(int?);
                    break;
            }
            return result;
        }

        /// <summary>
        /// The text of a coded date; unknown codes give an empty string.
        /// </summary>
        private static string ResolveCodeName(int code)
        {
            switch (code)
            {
                case 104:
                    return GetString(44742);
                case 112:
                    return GetString(79038);
                case 120:
                    return GetString(9492);
                case 128:
                    return GetString(79060);
                case 136:
                    return GetString(79078);
                case 168:
                    return GetString(44856);
                case 176:
                    return GetString(44866);
                case 184:
                    return GetString(79100);
                case 200:
                    return GetString(79116);
                case 208:
                    return GetString(79134);
                case 216:
                    return GetString(79178);
                case 232:
                    return GetString(79156);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The citations of a chain: each citation names the next one.
        /// </summary>
        internal static IEnumerable<Citation> ConvertCitations(int citationId)
        {
            List<Citation> list = new List<Citation>();
            while (citationId >= 1 && citationId <= citations.Count)
            {
                Registry2.SourceCitation record = citations[citationId - 1];
                Citation citation = new Citation();
                citation.Page = LookupText(record.GetCitationOrdinal());
                citation.Quality = ToQuality(record.Quality);
                string actualText = BuildText(record.ActualText);
                if (!string.IsNullOrWhiteSpace(actualText))
                {
                    citation.ActualTexts.Add(new FlatNote { Text = actualText });
                }
                string sourceId;
                if (pageTitles.TryGetValue(record.Source, out sourceId))
                {
                    citation.Source = sourceId;
                }
                AttachMedia(record.Multimedia, citation);
                citation.CustomReference = LookupText(record.Reference);
                citation.Notes.Add(BuildNote(record.Comments));
                citation.Date = ConvertDate(record.Date);
                list.Add(citation);
                citationId = record.GetSourceOrdinal();
            }
            return list;
        }

        /// <summary>
        /// The facts of a chain of events: each event names the next one, and an event whose type
        /// is outside the type list ends the chain. Events of type text 57828 become a temple fact.
        /// </summary>
        internal static IEnumerable<Fact> ConvertEvents(int eventId, bool isFamily)
        {
            List<Fact> list = new List<Fact>();
            while (eventId >= 1 && eventId <= events.Count)
            {
                Registry2.EventRecord record = events[eventId - 1];
                if (record.EventType < 1 || record.EventType > titles.Count)
                {
                    break;
                }
                Registry2.TitleRecord title = titles[record.EventType - 1];
                Fact fact = new Fact { IsPrimary = true };
                fact.IsFamily = isFamily;
                fact.Tag = (string)GetCitationSlotWs(title);
                fact.TagType = LookupText(title.Title);
                DistanceCalculators.FactValidator.Validate(fact, true);
                string place = FormatKey(record.GetDateOrdinal(), record.GetDateFormat(), record.GetDateCount(), record.GetDateIsText());
                if (fact.Tag == GetString(57828))
                {
                    fact = new Fact { Tag = GetString(57828), ReligiousAffiliation = GetString(38654), IsPrimary = true };
                    fact.Temple = TranslateTemple(record.GetDateOrdinal());
                }
                fact.FactDate = ConvertDate(record.Date);
                fact.PlaceDetails.Description = place;
                fact.Privacy.IsPrivate = record.Private == GetString(38596);
                fact.Citations.AddRange(ConvertCitations(record.Citation));
                fact.Details = LookupText(record.Description);
                list.Add(fact);
                eventId = record.GetOrdinal();
            }
            return list;
        }

        /// <summary>
        /// Links the packaged files of a chain of media records to the target; each media record
        /// names the next one. A primary photo of a person becomes the person's image.
        /// </summary>
        internal static void AttachMedia(int mediaId, object target)
        {
            while (mediaId >= 1 && mediaId <= mediaFiles.Count)
            {
                Registry2.MediaFile media = mediaFiles[mediaId - 1];
                string fileId;
                if (MediaIds.TryGetValue(mediaId, out fileId))
                {
                    ((IMultimedia)target).Multimedia.Add(fileId);
                    PackagedFile file = ((DataCollection)TreeData).PackagedFileCollection.First(p => p.Id == fileId);
                    Person person = target as Person;
                    if (media.IsPrimary && person != null && file is Photo)
                    {
                        person.PrimaryImageId = fileId;
                    }
                }
                mediaId = media.GetFormat();
            }
        }

        internal static void AttachMediaTo(int mediaId, object target)
        {
            AttachMedia(mediaId, target);
        }

        /// <summary>
        /// The address of a 1-based address record; any other number gives an empty address.
        /// </summary>
        internal static Address BuildAddress(int index)
        {
            Address address = new Address();
            if (index > submitterRecords.Count || index < 1)
            {
                return address;
            }
            Registry2.SubmitterRecord record = submitterRecords[index - 1];
            address.Details = StringExtensions.StringHelpers.JoinNonBlankValues(GetString(20150), new string[]
            {
                LookupText(record.GetOrdinal()),
                LookupText(record.GetCount()),
                LookupText(record.GetFormat()),
                LookupText(record.GetIsText()),
                LookupText(record.GetIsRange()),
                LookupText(record.GetIsPrimary()),
                LookupText(record.GetCitation())
            });
            address.Email = LookupText(record.Email);
            address.Phone = LookupText(record.Phone);
            address.Website = LookupText(record.GetEmailOrdinal());
            return address;
        }

        /// <summary>
        /// Adds a name of the given type; a blank text adds nothing, and only a custom name keeps
        /// its custom type text.
        /// </summary>
        internal static void AddName(object person, object text, NameType nameType, object customName)
        {
            if (string.IsNullOrWhiteSpace((string)text))
            {
                return;
            }
            Name name = new Name();
            name.IsInitialized = false;
            name.Names = (string)text;
            name.NameType = nameType;
            name.CustomNameType = nameType == NameType.Custom ? (string)customName : string.Empty;
            name.IsImported = true;
            ((Person)person).Names.Add(name);
        }

        internal static void AddNameTo(object person, object text, NameType nameType, object customName)
        {
            AddName(person, text, nameType, customName);
        }

        /// <summary>
        /// The associations of one task share its association's number.
        /// </summary>
        private sealed class FilterState
        {
            public int Target;

            public bool MatchesItemCount(Registry2.Association2 association)
            {
                return GetItemCount(association) == Target;
            }
        }

        /// <summary>
        /// The family records with their marriage and sealing facts, events and children. A
        /// family's number is its 1-based position; the child links name it.
        /// </summary>
        private static void ImportFamilies()
        {
            int familyNumber = 0;
            foreach (Registry2.FamilyRecord family in families)
            {
                familyNumber++;
                if (family.Husband == 0 && family.Wife == 0)
                {
                    continue;
                }
                string familyId = AppEnvironment.GuidEncoder.NewGuidString();
                Person husband = null;
                string husbandId;
                if (family.Husband != 0 && PersonIds.TryGetValue(family.Husband, out husbandId))
                {
                    husband = ((DataCollection)TreeData).PeopleCollection.Find(husbandId, null);
                }
                Person wife = null;
                string wifeId;
                if (family.Wife != 0 && PersonIds.TryGetValue(family.Wife, out wifeId))
                {
                    wife = ((DataCollection)TreeData).PeopleCollection.Find(wifeId, null);
                }

                List<Fact> facts = new List<Fact>();
                string marriagePlace = FormatKey(family.GetMarriageOrdinal(), family.GetMarriageFormat(), family.GetMarriageIsText(), family.GetMarriageIsRange());
                string templeText = LookupText(family.GetMarriageNote());
                if (HasEventData(family.MarriageDate, family.GetMarriageCount(), marriagePlace))
                {
                    Fact marriage = new Fact();
                    marriage.IsFamily = true;
                    marriage.Tag = GetString(39118);
                    marriage.IsPrimary = true;
                    marriage.FactDate = ConvertDate(family.MarriageDate);
                    marriage.PlaceDetails.Description = marriagePlace;
                    marriage.Citations.AddCitations(ConvertCitations(family.GetMarriageCount()));
                    facts.Add(marriage);
                }
                if (HasEventData(family.GetMarriageAltDate(), family.GetMarriageCitation(), templeText))
                {
                    Fact sealing = new Fact() { IsFamily = true };
                    sealing.Tag = GetString(57978);
                    sealing.ReligiousAffiliation = GetString(38654);
                    sealing.FactDate = ConvertDate(family.GetMarriageAltDate());
                    sealing.Temple = TranslateTemple(family.GetMarriageNote());
                    sealing.Citations.AddCitations(ConvertCitations(family.GetMarriageCitation()));
                    facts.Add(sealing);
                }
                facts.AddRange(ConvertEvents(family.Event, true));

                if (husband == null)
                {
                    husband = Person.NewPersonWithEmptyName();
                    husband.Biology.Sex = Sex.Male;
                    ((DataCollection)TreeData).PeopleCollection.AddWithoutUpdate(husband);
                }
                if (wife == null)
                {
                    wife = Person.NewPersonWithEmptyName();
                    wife.Biology.Sex = Sex.Female;
                    ((DataCollection)TreeData).PeopleCollection.AddWithoutUpdate(wife);
                }

                SpouseRelationshipStatus status;
                FileIo2.FamilyTreeWriter.GetSpouseStatus(facts, family.Status == GetString(38602), family.Status == GetString(79008), null, out status);
                familyId = FileIo2.FamilyTreeWriter.AddFamily(TreeData, husband, wife, status, facts, null, null, null, null,
                    null, null, default(DateTime?), null, default(DateTime?), null, null, null, null).Id;

                foreach (Registry2.SpouseLink2 childLink in spouseLinks.Where(l => l.Marriage == familyNumber).ToList())
                {
                    if (childLink.GetFlagIsText())
                    {
                        continue;
                    }
                    string childId;
                    if (!PersonIds.TryGetValue(childLink.Child, out childId))
                    {
                        continue;
                    }
                    Person child = ((DataCollection)TreeData).PeopleCollection.Find(childId, null);
                    if (child == null)
                    {
                        continue;
                    }
                    FileIo2.FamilyTreeWriter.AddChild(TreeData, familyId, husband, wife, child,
                        ParseParentChildModifier(childLink.GetLinkNote()), ParseParentChildModifier(childLink.GetLinkCitation()),
                        null, null, default(DateTime?), default(DateTime?), ParseChildStatus(childLink.Status), null, null);

                    string childSealingText = LookupText(childLink.GetLinkOrdinal());
                    if (HasEventData(childLink.GetLinkDate(), childLink.GetLinkFormat(), childSealingText))
                    {
                        Fact childSealing = new Fact();
                        childSealing.Tag = GetString(43582);
                        childSealing.ReligiousAffiliation = GetString(38654);
                        childSealing.FactDate = ConvertDate(childLink.GetLinkDate());
                        childSealing.Temple = TranslateTemple(childLink.GetLinkOrdinal());
                        childSealing.Citations.AddCitations(ConvertCitations(childLink.GetLinkFormat()));
                        child.Facts.Add(childSealing);
                    }
                }
            }
        }

        /// <summary>
        /// Only the two listed texts change the result; any other value counts as proven.
        /// </summary>
        private static FamilyChildStatus ParseChildStatus(string value)
        {
            if (value == GetString(79014))
            {
                return FamilyChildStatus.Disproven;
            }
            if (value == GetString(79020))
            {
                return FamilyChildStatus.Challenged;
            }
            return FamilyChildStatus.Proven;
        }

        /// <summary>
        /// Unmatched values fall back to natural.
        /// </summary>
        private static ParentChildModifier ParseParentChildModifier(string value)
        {
            if (value == GetString(17728))
            {
                return ParentChildModifier.Natural;
            }
            if (value == GetString(18090))
            {
                return ParentChildModifier.Adopted;
            }
            if (value == GetString(79026))
            {
                return ParentChildModifier.Guardian;
            }
            if (value == GetString(79032))
            {
                return ParentChildModifier.Foster;
            }
            if (value == GetString(18108))
            {
                return ParentChildModifier.Step;
            }
            if (value == GetString(17764))
            {
                return ParentChildModifier.Sealing;
            }
            return ParentChildModifier.Natural;
        }
    }
}
