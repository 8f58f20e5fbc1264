using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using App.Binary;
using Telvozo.MyFamilyTree;

namespace FamilyTreeImport4
{
    internal partial class Accessors2
    {
        /// <summary>
        /// The header record and the text buffer exist before the first import: LoadHeader fills
        /// the header in place and BuildNameText reuses the buffer.
        /// </summary>
        static Accessors2()
        {
            currentRecord = new DatabaseRoot();
            outputBuilder = new StringBuilder();
        }

        /// <summary>
        /// A size hint: the number of pages of the given type times the records of the given size
        /// that fit in one 8192-byte page. For example, 10 pages of type 2 give 10 * 8192 / 298 =
        /// 274.
        /// </summary>
        internal static int CountEntriesPerSize(int type, int size)
        {
            return countsByKey.Count(kvp => kvp.Value == type) * 8192 / size;
        }

        internal static void ClearBuilder(object a)
        {
            ((StringBuilder)a).Clear();
        }

        internal static bool AreStringsDifferent(object a, object b)
        {
            return (string)a != (string)b;
        }

        /// <summary>
        /// Reads the 6-byte packed date of record index at offset within records of the given
        /// size.
        /// </summary>
        internal static object FormatDateParts(byte[] data, int offset, int index, int size)
        {
            return ReadDateRecord(data, offset, size, index);
        }

        /// <summary>
        /// The file stores times as seconds since 1 January 1970.
        /// </summary>
        internal static DateTime CreateDateTime(byte[] data, int offset, int index, int size)
        {
            return new DateTime(1970, 1, 1).AddSeconds(ByteOrderReader.ReadInt32(data, offset, index, size));
        }

        /// <summary>
        /// Maps one stored date to the app's date model. A text date takes its text from the index
        /// entries; otherwise year, month and day are copied and the qualifier (0 exact, 1 about,
        /// 2 after, 3 before, 4 estimated, 5 calculated) becomes the descriptor. A date with no
        /// year, month or day gives an empty CustomDate.
        /// </summary>
        internal static CustomDate ParseDate(object a)
        {
            CustomDate date = new CustomDate();
            if (a == null)
            {
                return date;
            }
            if (GetTextualDateIsText(a))
            {
                string text = GetText((int?)GetDateValueText(a));
                if (!string.IsNullOrWhiteSpace(text))
                {
                    SetCustomDateDescriptor(date, DateDescriptor.TextOnly);
                    SetCustomDateText(date, text);
                }
                return date;
            }
            if (GetDateValueYear(a) == 0 && GetDateValueMonth(a) == 0 && GetDateValueDay(a) == 0)
            {
                return date;
            }
            date.StartYear = GetDateValueYear(a) > 0 ? GetDateValueYear(a) : default(int?);
            SetCustomDateStartMonth(date, GetDateValueMonth(a));
            date.StartDay = GetDateValueDay(a) > 0 ? GetDateValueDay(a) : default(int?);
            switch (GetDateValueStartEra(a))
            {
                case 1:
                    SetCustomDateDescriptor(date, DateDescriptor.About);
                    break;
                case 2:
                    SetCustomDateDescriptor(date, DateDescriptor.After);
                    break;
                case 3:
                    SetCustomDateDescriptor(date, DateDescriptor.Before);
                    break;
                case 4:
                    SetCustomDateDescriptor(date, DateDescriptor.Estimated);
                    break;
                case 5:
                    SetCustomDateDescriptor(date, DateDescriptor.Calculated);
                    break;
                default:
                    SetCustomDateDescriptor(date, DateDescriptor.Exact);
                    break;
            }
            return date;
        }

        /// <summary>
        /// True when the date has a positive year, a citation is given, or any text is not blank.
        /// </summary>
        private static bool ShouldKeepFact(object date, int citationId, params string[] text)
        {
            if (date != null && GetDateValueYear(date) > 0)
            {
                return true;
            }
            if (citationId > 0)
            {
                return true;
            }
            return text.Any(t => !string.IsNullOrWhiteSpace(t));
        }

        /// <summary>
        /// Joins the text of the chain of name records starting at the 1-based id. Each record
        /// holds the id of the next one, so the chain ends on 0 or an id outside the list.
        /// </summary>
        private static string BuildNameText(int id)
        {
            ClearBuilder(outputBuilder);
            int count = GetNamePartListCount(nameParts);
            while (id >= 1 && id <= count)
            {
                NamePart part = nameParts[id - 1];
                id = GetNamePartOrder(part);
                AppendToBuilder(outputBuilder, GetNamePartFullName(part));
            }
            return outputBuilder.ToString();
        }

        /// <summary>
        /// Builds the chain of citations starting at the 1-based id; each record holds the id of
        /// the next citation.
        /// </summary>
        private static IEnumerable<Citation> BuildCitations(int id)
        {
            List<Citation> citations = new List<Citation>();
            while (id >= 1 && id <= citationRecords.Count)
            {
                CitationRecord record = citationRecords[id - 1];
                Citation citation = new Citation();
                string actualText = BuildNameText(record.Text);
                if (!string.IsNullOrWhiteSpace(actualText))
                {
                    citation.ActualTexts.Add(new FlatNote { Text = actualText });
                }
                citation.Page = record.GetDetail();
                string source;
                if (sourceIds.TryGetValue(record.Source, out source))
                {
                    citation.Source = source;
                }
                AttachMedia(record.Multimedia, citation);
                citation.Notes.Add(new Note { Text = BuildNameText(record.Comments) });
                citation.Date = ParseDate(record.Date);
                citations.Add(citation);
                id = record.GetRenewalCount();
            }
            return citations;
        }

        /// <summary>
        /// Builds the chain of events starting at the 1-based id. An event whose type number is
        /// out of range ends the chain.
        /// </summary>
        private static IEnumerable<Fact> BuildFacts(int id, bool isFamily)
        {
            List<Fact> facts = new List<Fact>();
            while (id >= 1 && id <= documents.Count)
            {
                DocumentRecord record = documents[id - 1];
                if (record.Id < 1 || record.Id > abbreviations.Count)
                {
                    break;
                }
                Abbreviation2 eventType = abbreviations[record.Id - 1];
                Fact fact = new Fact { IsPrimary = true };
                fact.IsFamily = isFamily;
                fact.Tag = GetText((int?)eventType.Title);
                fact.TagType = GetText((int?)eventType.GetSequence());
                DistanceCalculators.FactValidator.UpdateForeignCustomEventTagType(fact, true);
                string details = GetText((int?)record.Description);
                string place = ComposeNames(record.GetDueDay(), record.GetLateFee(), record.GetPageCount(), record.GetWeight());
                fact.FactDate = LogDate(record.Date, GetDateValueYear(record.EndDate) > 0 ? record.EndDate : null);
                fact.PlaceDetails.Description = place;
                fact.Privacy.IsPrivate = record.Private == (string)GetText(38596);
                fact.Citations.AddRange(BuildCitations(record.Citation));
                fact.Details = details;
                if (ShouldKeepFact(record.Date, record.Citation, place, details))
                {
                    facts.Add(fact);
                }
                id = record.GetNumber();
            }
            return facts;
        }

        /// <summary>
        /// Links each media file of the chain starting at the 1-based id to the target. A primary
        /// photo linked to a person becomes the person's image.
        /// </summary>
        private static void AttachMedia(int id, object target)
        {
            int count = GetFileRecordListCount(files);
            while (id >= 1 && id <= count)
            {
                FileRecord file = files[id - 1];
                string fileId;
                if (labelsByCode.TryGetValue(id, out fileId))
                {
                    ((IMultimedia)target).Multimedia.Add(fileId);
                    PackagedFile packagedFile = ((DataCollection)dataCollection).PackagedFileCollection.First(p => p.Id == fileId);
                    if (GetFileRecordIsPrimary(file))
                    {
                        Person person = target as Person;
                        if (person != null && packagedFile is Photo)
                        {
                            SetPersonPrimaryImageId(person, fileId);
                        }
                    }
                }
                id = GetFileRecordAnchorY(file);
            }
        }

        /// <summary>
        /// Adds a name of the given type to the person; blank text adds nothing. The custom label
        /// is kept only for NameType.Custom.
        /// </summary>
        internal static void AddName(object person, object text, NameType nameType, object customName)
        {
            if (string.IsNullOrWhiteSpace((string)text))
            {
                return;
            }
            Name name = new Name();
            SetNameFlagCxlb(name, false);
            name.Names = (string)text;
            SetNameNameType(name, nameType);
            SetNameCustomNameType(name, nameType == NameType.Custom ? customName : string.Empty);
            SetNameFlagCxlb(name, true);
            ((Person)person).Names.Add(name);
        }

        internal static int GetLinkChild(object a)
        {
            return ((EventRecord)a).Child;
        }
    }
}
