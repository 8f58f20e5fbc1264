using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DistanceCalculators;
using PackagedFileHelpers;
using Records;
using Telvozo.MyFamilyTree;

namespace FamilyTreeImport3
{
    /// <summary>
    /// The record converters the Load* steps call: every linked row (event, citation, media,
    /// address) is found by the owner type and owner id of the record it belongs to.
    /// </summary>
    internal partial class FamilyTreeImporter
    {
        internal static void InitializeLogger()
        {
            Startup.Bootstrapper.Initialize();
        }

        /// <summary>
        /// Modification stamps are OLE Automation dates: days since 30 December 1899.
        /// </summary>
        internal static DateTime ConvertOleDate(double value)
        {
            return DateTime.FromOADate(value);
        }

        /// <summary>
        /// Decodes a stored date. "T" starts a text date; "D" starts a coded date of 24 characters:
        /// the kind at 1, then for each of the two parts a sign, year (4), month (2), day (2), a
        /// '/' for a dual year and a qualifier, the second part from 13 on. Any other value (an
        /// empty date) gives an empty CustomDate.
        /// </summary>
        internal static CustomDate ParseCustomDate(object value)
        {
            string text = (string)value;
            CustomDate date = new CustomDate();
            if (string.IsNullOrEmpty(text))
            {
                return date;
            }
            if (GetCharAt(text, 0) == 'T')
            {
                SetCustomDateText(date, text.Substring(1));
                SetCustomDateDescriptor(date, DateDescriptor.TextOnly);
                return date;
            }
            if (GetCharAt(text, 0) != 'D' || text.Length < 24)
            {
                return date;
            }
            DateDescriptor descriptor = GetDateDescriptorAt(text, 1);
            SetStartEra(date, GetIntAt(text, 2));
            date.StartYear = ParseOptionalInt(text, 3, 4);
            date.StartMonth = ParseOptionalInt(text, 7, 2) ?? 0;
            date.StartDay = ParseOptionalInt(text, 9, 2);
            SetStartYearDual(date, IsSlashAt(text, 11));
            DateDescriptor qualifier = GetEndDateDescriptor(text, 12);
            // Only ranges, spans and either-or dates carry a second part.
            if (descriptor == DateDescriptor.Range || descriptor == DateDescriptor.Span || descriptor == DateDescriptor.EitherOr)
            {
                SetEndEra(date, GetIntAt(text, 13));
                date.EndYear = ParseOptionalInt(text, 14, 4);
                SetEndMonth(date, ParseOptionalInt(text, 18, 2) ?? 0);
                date.EndDay = ParseOptionalInt(text, 20, 2);
                SetEndYearDual(date, IsSlashAt(text, 22));
            }
            // A plain date takes its qualifier (about, estimated, calculated) as its descriptor.
            SetCustomDateDescriptor(date, descriptor == DateDescriptor.Exact ? qualifier : descriptor);
            return date;
        }

        /// <summary>
        /// Builds the flat note of a stored text, with the abbreviations expanded.
        /// </summary>
        internal static object CreateNote(object text)
        {
            FlatNote note = new FlatNote();
            SetFlatNoteText(note, LookupAbbreviation(text ?? string.Empty));
            SetFlatNoteFormat(note, LookupString(14098));
            return note;
        }

        internal static object ConvertAddress(object record)
        {
            DataContext.Address source = (DataContext.Address)record;
            Address address = new Address();
            address.Line1 = (string)GetAddressPart(source);
            address.Line2 = source.Street2;
            address.City = (string)GetAddressDetail(source);
            address.State = (string)GetAddressExtra(source);
            address.PostalCode = (string)GetAddressField(source);
            address.Country = (string)GetAddressInfo(source);
            SetAddressPhone(address, StringExtensions.StringHelpers.JoinNonBlankValues((string)LookupString(20150), new string[] { (string)GetAddressData(source), (string)GetAddressMeta(source) }));
            SetAddressEmail(address, GetAddressEmail(source));
            SetAddressFax(address, source.Fax);
            SetAddressWebsite(address, GetAddressUrl(source));
            return address;
        }

        internal static object ConvertRepository(object record)
        {
            Repository repository = new Repository();
            SetRepositoryTitle(repository, GetAddressName(record));
            SetRepositoryAddress(repository, GetRepositoryValue(record));
            if (!IsNullOrWhiteSpace(GetAddressNote(record).Value))
            {
                AddNote(GetRepositoryNotes(repository), GetRoleValue(GetAddressNote(record).Value));
            }
            SetLastSaved(repository, ToDateTime(GetAddressCoordinate(record)));
            return repository;
        }

        internal static object ConvertSource(object record)
        {
            DataContext.Source row = (DataContext.Source)record;
            Source source = new Source();
            source.Title = (string)GetSourceName(row);
            source.ActualText = (FlatNote)GetSourceValue(GetSourceText(row).Value);
            if (!IsNullOrWhiteSpace(GetSourceComments(row).Value))
            {
                AddNote(source.Notes, GetRoleValue(GetSourceComments(row).Value));
            }
            if (!IsNullOrWhiteSpace(GetSourceExtra(row)))
            {
                CustomUniqueId id = new CustomUniqueId();
                SetCustomUniqueIdValue(id, GetSourceExtra(row));
                SetCustomUniqueIdKind(id, IdKind.UserReferenceNumber);
                source.CustomIds.Add(id);
            }
            // A source's repositories are the repository addresses linked to it (owner type 3).
            foreach (DataContext.AddressLink link in addressLinks.Values.Where(l => l.OwnerType == 3L && l.OwnerId == GetSourceId(row)))
            {
                string repositoryId;
                if (RepositoryKeys.TryGetValue(GetAddressLinkAddressId(link), out repositoryId))
                {
                    SourceRepositoryCitation citation = new SourceRepositoryCitation();
                    citation.Repository = repositoryId;
                    SetCallNumber(citation, link.Details);
                    source.Repositories.Add(citation);
                }
            }
            AddLink(GetSourceId(row), 3L, source);
            SetLastSaved(source, ToDateTime(row.UtcModDate));
            return source;
        }

        /// <summary>
        /// Creates the packaged file of a media row from its folder and file name; a file that
        /// cannot be found gives null.
        /// </summary>
        internal static object CreateMediaFile(object record)
        {
            DataContext.Media2 row = (DataContext.Media2)record;
            PackagedFile file = PackagedFileUtil.CreatePackagedFile(CombinePath(row.MediaPath ?? string.Empty, row.MediaFile ?? string.Empty), pendingState, null, null, null);
            if (file == null)
            {
                return null;
            }
            SetPackagedFileTitle(GetPackagedFileProperties(file), row.Caption);
            ((PackagedFileProperties)GetPackagedFileProperties(file)).Description = GetMediaDescription(row).Value;
            SetPackagedFileDate(GetPackagedFileProperties(file), ParseCustomDate(row.Date));
            SetLastSaved(file, ToDateTime(GetMediaUtcModDate(row)));
            return file;
        }

        /// <summary>
        /// Adds to the target the citations of one owner. Where citation links were loaded they
        /// name the owners; otherwise each citation names its own owner.
        /// </summary>
        internal static void AddCitations(long ownerId, long ownerType, object target)
        {
            IEnumerable<Tuple<DataContext.Citation, string>> found = citationLinks != null && citationLinks.Count > 0
                ? citationLinks.Values.Where(l => l.OwnerType == ownerType && l.OwnerId == ownerId && citations.ContainsKey(l.CitationId))
                    .Select(l => Tuple.Create(citations[l.CitationId], l.Quality))
                : citations.Values.Where(c => c.OwnerType == ownerType && c.OwnerId == ownerId)
                    .Select(c => Tuple.Create(c, (string)GetCitationQualityValue(c)));
            foreach (Tuple<DataContext.Citation, string> item in found.ToList())
            {
                DataContext.Citation row = item.Item1;
                Citation citation = new Citation();
                string sourceId;
                if (SourceKeys.TryGetValue(GetCitationSourceId(row), out sourceId))
                {
                    SetCitationSource(citation, sourceId);
                }
                // The quality is three letters; a shorter one leaves the quality blank.
                citation.Quality = item.Item2 != null && item.Item2.Length >= 3 ? GetCitationQuality(item.Item2) : Quality.Blank;
                if (!IsNullOrWhiteSpace(GetCitationText(row).Value))
                {
                    citation.ActualTexts.Add((FlatNote)CreateNote(GetCitationText(row).Value));
                }
                if (!IsNullOrWhiteSpace(GetCitationComments(row).Value))
                {
                    citation.Notes.Add((Note)GetRoleValue(GetCitationComments(row).Value));
                }
                citation.CustomReference = (string)GetCitationExtra(row);
                AddLink(GetCitationFlag(row), 4L, citation);
                SetLastSaved(citation, ToDateTime(GetCitationCoordinate(row)));
                AddCitation(target, citation);
            }
        }

        /// <summary>
        /// Adds to the target the packaged files linked to one owner, in their sort order. A
        /// primary photo of a person becomes the person's image.
        /// </summary>
        internal static void AddPersonMedia(long ownerId, long ownerType, object target)
        {
            IMultimedia multimedia = target as IMultimedia;
            if (multimedia == null)
            {
                return;
            }
            foreach (DataContext.MediaLink link in FindMediaLinks(ownerId, ownerType))
            {
                string fileId;
                if (!CitationKeys.TryGetValue(GetNameLinkId(link), out fileId))
                {
                    continue;
                }
                multimedia.Multimedia.Add(fileId);
                Person person = target as Person;
                if (link.IsPrimary && person != null && ((DataCollection)pendingState).PackagedFileCollection.FirstOrDefault(f => f.Id == fileId) is Photo)
                {
                    person.PrimaryImageId = fileId;
                }
            }
        }

        internal static void CollectMediaFileNames(long ownerId, long ownerType, HashSet<string> files)
        {
            foreach (DataContext.MediaLink link in FindMediaLinks(ownerId, ownerType))
            {
                string fileId;
                if (CitationKeys.TryGetValue(GetNameLinkId(link), out fileId))
                {
                    files.Add(fileId);
                }
            }
        }

        private static IEnumerable<DataContext.MediaLink> FindMediaLinks(long ownerId, long ownerType)
        {
            return mediaLinks.Values.Where(l => GetNameLinkCount(l) == ownerType && l.OwnerId == ownerId).OrderBy(l => l.SortOrder).ToList();
        }

        internal static IEnumerable<Address> FindAddressesInRange(long ownerId, long ownerType)
        {
            List<Address> found = new List<Address>();
            foreach (DataContext.AddressLink link in addressLinks.Values.Where(l => l.OwnerType == ownerType && l.OwnerId == ownerId).OrderBy(l => l.AddressNum))
            {
                DataContext.Address address;
                if (addresses.TryGetValue(GetAddressLinkAddressId(link), out address))
                {
                    found.Add((Address)ConvertAddress(address));
                }
            }
            return found;
        }

        /// <summary>
        /// The tag of a fact type: the built-in types (numbers below 1000) go by their GEDCOM tag,
        /// the types the user added by their name.
        /// </summary>
        internal static object ResolveLabel(object factType, decimal eventType)
        {
            DataContext.FactType type = (DataContext.FactType)factType;
            if (IsDecimalLessOrEqual(eventType, 999m) && !IsNullOrWhiteSpace(GetFactTypeGedcomTag(type)))
            {
                return GetFactTypeGedcomTag(type);
            }
            return type.Name;
        }

        /// <summary>
        /// Adds to the list the facts of one owner (owner type 0 a person, 1 a family), each with
        /// its date, place, details, note, citations and media.
        /// </summary>
        internal static void AddEventFacts(long ownerId, long ownerType, List<Fact> facts)
        {
            foreach (DataContext.Event row in events.Values.Where(e => e.OwnerType == ownerType && e.OwnerId == ownerId).ToList())
            {
                DataContext.FactType factType;
                if (!factTypes.TryGetValue(GetEventType(row), out factType))
                {
                    continue;
                }
                Fact fact = new Fact();
                SetFactIsFamily(fact, ownerType == 1L);
                SetFactTag(fact, ResolveLabelFor(factType, ToDecimal(GetEventType(row))));
                fact.TagType = factType.Name;
                FactValidator.UpdateForeignCustomEventTagType(fact, true);
                SetFactDate(fact, GetEventValue(GetEventDate(row)));
                if (GetFactTypeUseValue(factType) != 0L)
                {
                    fact.Details = (string)GetEventDetails(row);
                }
                DataContext.Place place;
                if (places.TryGetValue(GetEventFlag(row), out place))
                {
                    // Place type 1 is a temple; any other place is the fact's place.
                    if (GetPlaceId(place) == 1L)
                    {
                        SetFactTemple(fact, place.Abbrev);
                    }
                    else
                    {
                        SetPlaceDescription(GetFactPlaceDetails(fact), place.Name);
                        if (GetPlaceLatitude(place) != 0L || GetPlaceLongitude(place) != 0L)
                        {
                            SetPlaceLatitude(GetFactPlaceDetails(fact), (GetPlaceLatitude(place) / 10000000m).ToString(CultureInfo.InvariantCulture));
                            SetPlaceLongitude(GetFactPlaceDetails(fact), (GetPlaceLongitude(place) / 10000000m).ToString(CultureInfo.InvariantCulture));
                        }
                        if (!IsNullOrWhiteSpace(GetPlaceNote(place).Value))
                        {
                            AddNote(GetPlaceNotes(GetFactPlaceDetails(fact)), GetRoleValue(GetPlaceNote(place).Value));
                        }
                    }
                }
                if (CanSetFactAsPrimary(fact))
                {
                    SetFactIsPrimary(fact, GetEventIsPrimary(row));
                }
                SetPrivacyIsPrivate(GetFactPrivacy(fact), GetEventIsPrivate(row));
                if (!IsNullOrWhiteSpace(GetEventNote(row).Value))
                {
                    AddNote(fact.Notes, GetRoleValue(GetEventNote(row).Value));
                }
                SetRoleLink(GetEventCount(row), 2L, GetFactCitations(fact));
                AddLink(GetEventCount(row), 2L, fact);
                SetLastSaved(fact, ToDateTime(GetEventCoordinate(row)));
                facts.Add(fact);
            }
        }

        /// <summary>
        /// Builds the task of a task row, with its dates, texts, reference number, priority and
        /// status, and the person it belongs to.
        /// </summary>
        internal static Task CreateTask(object record)
        {
            DataContext.Task row = (DataContext.Task)record;
            Task task = new Task();
            task.Title = (string)GetTaskName(row);
            SetTaskDescription(task, GetTaskDetails(row).Value);
            task.Results = GetTaskResults(row).Value;
            SetTaskOpenDate(task, ParseCustomDate(GetTaskDate1(row)));
            SetTaskReviewDate(task, ParseCustomDate(GetTaskDate2(row)));
            SetTaskClosedDate(task, ParseCustomDate(GetTaskValue(row)));
            if (!IsNullOrWhiteSpace(GetTaskExtra(row)))
            {
                CustomUniqueId id = new CustomUniqueId();
                SetCustomUniqueIdValue(id, GetTaskExtra(row));
                SetCustomUniqueIdKind(id, IdKind.UserReferenceNumber);
                task.CustomIds.Add(id);
            }
            // The priority number is kept as a custom priority, as the other task imports do.
            SetTaskPriority(task, TaskPriority.Custom);
            SetTaskCustomPriority(task, GetTaskPriorityValue(row).ToString(CultureInfo.InvariantCulture));
            long status = GetTaskStatusValue(row);
            SetTaskStatus(task, Enum.IsDefined(typeof(TaskStatus), (int)status) ? (TaskStatus)status : TaskStatus.Custom);
            string personId;
            if (row.OwnerType == 0L && RecordKeys.TryGetValue(row.OwnerId, out personId))
            {
                task.People.Add(personId);
            }
            SetLastSaved(task, ToDateTime(GetTaskMeasure(row)));
            return task;
        }

        /// <summary>
        /// The family whose child rows are being linked.
        /// </summary>
        private sealed class ChildContext
        {
            public DataContext.Family Family;

            public bool IsChildInFamily(DataContext.Child child)
            {
                return child.FamilyId == Family.FamilyId;
            }
        }

        /// <summary>
        /// The person whose name rows are being read.
        /// </summary>
        private sealed class PersonContext
        {
            public DataContext.Person Person;

            public bool IsNameOfPerson(KeyValuePair<long, DataContext.Name> name)
            {
                return name.Value.OwnerId == Person.PersonId;
            }
        }

        private sealed class DelegateCache
        {
            public static readonly DelegateCache Instance = new DelegateCache();

            /// <summary>
            /// The data row that holds the stored settings.
            /// </summary>
            public bool HasFactFlagLoop(DataContext.DataRecord record)
            {
                return record.RecId == (long)DataContext.eyc.avcu;
            }

            public bool IsFactTagMatch(Fact fact)
            {
                return fact.Tag == (string)LookupString(39118);
            }

            public long GetChildOwnerKey(DataContext.Child child)
            {
                return child.ChildOrder;
            }

            public bool IsPrimaryName(KeyValuePair<long, DataContext.Name> name)
            {
                return name.Value.IsPrimary;
            }
        }
    }
}
