/*
 * Turns family records into couples and parent-child links in the data collection. For each family
 * record, ImportFamilies resolves both spouses through TextById and the people collection. It
 * builds a marriage fact and a divorce-type fact, keeping each only when HasDateOrText finds a
 * date part or non-blank text. It then adds address and residence facts from BuildFacts and a note
 * joined by BuildNoteText, and passes everything to FamilyTreeWriter.BuildAndAddCouple. Person
 * records are then grouped by their father/mother pair and each child is linked to both parents.
 * Persons are only looked up here, never created, so they must already be in the collection.
 */
using Telvozo.MyFamilyTree;
using FamilyTreeDates;
using FileIo2;
using Localization3;
using StringExtensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DateFormatter = FamilyTreeDates.DateFormatter;

namespace FamilyTree.Import2
{
    internal partial class DatabaseFileReader
    {
        /// <summary>
        /// Runs two passes in order: first one couple per family record, then parent links for
        /// every person record grouped by parent pair.
        /// </summary>
        private static void ImportFamilies()
        {
            string husId;
            Person husband_personData;
            string wifId;
            Person wife_personData;
            List<Fact> tagData;
            SpouseRelationshipStatus status;
            Fact marrageFact;
            Fact divorceFact;
            string key;
            Note familyNote;

            foreach (FamilyRecord matchRowData in FamiliesById.Values)
            {
                // A zero spouse id or an id with no entry in TextById leaves that spouse null, and
                // the null is still passed on to BuildAndAddCouple.
                if (GetHusband(matchRowData) != 0 && TextById.TryGetValue(matchRowData.Husband, out husId))
                    husband_personData = ((DataCollection)dataCollection).PeopleCollection.Find(husId, null);
                else
                    husband_personData = null;

                if (matchRowData.Wife != 0 && TextById.TryGetValue(GetWife(matchRowData), out wifId))
                    wife_personData = ((DataCollection)dataCollection).PeopleCollection.Find(wifId, null);
                else
                    wife_personData = null;

                // Both are reset for each family. The status stays Current unless a branch below
                // changes it, and because the divorce block runs after the marriage block, its
                // status replaces Engaged when both apply.
                tagData = new List<Fact>();
                status = SpouseRelationshipStatus.Current;

                // The fact is fully built before the check below because that check reads the
                // place description back from it.
                marrageFact = new Fact();
                SetIsFamily(marrageFact, true);
                marrageFact.Tag = (string)LookupText(39118);
                SetIsPrimary(marrageFact, true);
                SetFactDate(marrageFact, GetDateValue(GetMarriageDate(matchRowData)));
                // The same family place id is passed here with 0 and for the divorce fact with 1.
                SetPlaceDetails(marrageFact, GetPlace(new int?(GetFamilyPlace(matchRowData)), 0));

                // Keeps the marriage fact only if the date has any part or the place description
                // or marriage note is non-blank. For example, no date and an empty place but a
                // note "x" still keeps it.
                if (HasDateOrText(GetMarriageDate(matchRowData), ((Place)GetFactPlace(marrageFact)).Description, matchRowData.GetMarriageNote()))
                {
                    // The key is trimmed and upper-cased once so that each comparison below works
                    // on the same normalized value.
                    key = (string)ToUpperInvariantText(TrimText(GetFamilyKey(matchRowData)));

                    // Branches are tried in order and the first match wins. An unmatched key falls
                    // through to the same tag the fact was created with.
                    if (AreEqualStrings(key, LookupText(37118)))
                    {
                        status = SpouseRelationshipStatus.Engaged;
                        SetTag(marrageFact, LookupText(39278));
                    }
                    else if (key == StringTable.cwao(39140))
                    {
                        // Unlike the comparison key, the details get the raw family key as read,
                        // without trimming or upper-casing.
                        marrageFact.Tag = StringTable.cwao(39244);
                        SetDetails(marrageFact, GetFamilyKey(matchRowData));
                    }
                    else
                        SetTag(marrageFact, LookupText(39118));

                    // Only facts that passed the check reach tagData, so a family with no marriage
                    // data gets no marriage fact.
                    tagData.Add(marrageFact);
                }

                // Built the same way as the marriage fact, but its tag and the status may be
                // replaced below depending on the family's details key.
                divorceFact = new Fact();
                SetIsFamily(divorceFact, true);
                SetTag(divorceFact, LookupText(39130));
                SetIsPrimary(divorceFact, true);
                // The date value is cast directly here, while the marriage fact goes through
                // SetFactDate.
                divorceFact.FactDate = (CustomDate)GetDateValue(GetDivorceDate(matchRowData));
                SetPlaceDetails(divorceFact, GetPlace(new int?(GetFamilyPlace(matchRowData)), 1));

                // Unlike the marriage check, the third text tested is the place text rather than
                // the marriage note.
                if (HasDateOrText(GetDivorceDate(matchRowData), (string)GetPlaceDescription(GetFactPlace(divorceFact)), matchRowData.GetPlaceText()))
                {
                    // The key comes from the family details, not the family key used for the
                    // marriage, and is normalized the same way.
                    key = (string)ToUpperInvariantText(TrimText(GetFamilyDetails(matchRowData)));

                    // Matches the first of the possible divorce keys; the result is identical to
                    // the fallback branch at the end.
                    if (key == StringTable.cwao(37136))
                    {
                        status = SpouseRelationshipStatus.Divorced;
                        SetTag(divorceFact, LookupText(39130));
                    }
                    else if (key == (string)LookupText(39180)
                        || AreEqualStrings(key, StringTable.cwao(39202))
                        || key == (string)LookupText(39230))
                    {
                        // Any of three keys marks the spouse as deceased. The fact's tag type then
                        // carries the place text, which may be blank.
                        status = SpouseRelationshipStatus.Deceased;
                        SetTag(divorceFact, LookupText(38572));
                        SetTagType(divorceFact, matchRowData.GetPlaceText());
                    }
                    else if (AreEqualStrings(key, LookupText(37178)))
                    {
                        // Annulled is chosen only when no earlier key matched.
                        status = SpouseRelationshipStatus.Annulled;
                        SetTag(divorceFact, LookupText(39290));
                    }
                    else
                    {
                        // Any other key, including an empty one when the fact passed on its date
                        // alone, is treated as a divorce.
                        status = SpouseRelationshipStatus.Divorced;
                        SetTag(divorceFact, LookupText(39130));
                    }

                    tagData.Add(divorceFact);
                }

                // Address and residence facts are appended after the marriage and divorce facts,
                // so tagData always lists those two first when present.
                tagData.AddRange(BuildFacts(new int?(GetFamilyAddress(matchRowData))));

                // A note is created for every family even when BuildNoteText returns an empty
                // string.
                familyNote = new Note();
                SetNoteText(familyNote, BuildNoteText(new int?(GetFamilyComment(matchRowData))));

                // Only the spouses, status, facts and the single note are supplied; all other
                // optional arguments are passed as null.
                FamilyTreeWriter.BuildAndAddCouple(dataCollection,
                    husband_personData, wife_personData,
                    status, tagData, null,
                    new Note[] { familyNote },
                    null, null, null, null,
                    null, null, null,
                    null, null, null, null);
            }

            // Grouping by the parent pair resolves each distinct father/mother combination once,
            // however many children share it.
            foreach (IGrouping<ParentKey<int, int>, PersonRecord> rowData in PersonRecords.Values.GroupBy<PersonRecord, ParentKey<int, int>>(KeySelectorCache.Default.CreatePair))
            {
                string fatId, momId;
                Person father, mother;

                // A zero or unknown parent id gives null, and that parent's link is still passed
                // to LinkChildToParent as null.
                if (rowData.Key.Father != 0 && TextById.TryGetValue(rowData.Key.Father, out fatId))
                    father = ((DataCollection)dataCollection).PeopleCollection.Find(fatId, null);
                else
                    father = null;

                if (rowData.Key.Mother != 0 && TextById.TryGetValue(rowData.Key.Mother, out momId))
                    mother = ((DataCollection)dataCollection).PeopleCollection.Find(momId, null);
                else
                    mother = null;

                foreach (PersonRecord child in rowData)
                {
                    // Unlike the parent lookups, the child's id is read with the indexer and
                    // without a zero or TryGetValue check.
                    Person childPerson = ((DataCollection)dataCollection).PeopleCollection.Find(TextById[child.Id], null);

                    // The adoption flag is read separately for each parent: IsPersonFlagged
                    // decides the father link and IsPersonFlaggedAlt the mother link, so a child
                    // can be adopted by one parent and natural to the other.
                    FamilyTreeWriter.LinkChildToParent(dataCollection, father, childPerson,
                        IsPersonFlagged(child) ? ParentChildModifier.Adopted : ParentChildModifier.Natural,
                        null, null, null);
                    FamilyTreeWriter.LinkChildToParent(dataCollection, mother, childPerson,
                        IsPersonFlaggedAlt(child) ? ParentChildModifier.Adopted : ParentChildModifier.Natural,
                        null, null, null);
                }
            }
        }

        /// <summary>
        /// Returns true at the first text that is not null or blank, without checking the date.
        /// Otherwise it tests the date parts, so a date holding only the year 1900 still counts.
        /// </summary>
        private static bool HasDateOrText(object date, params string[] places)
        {
            foreach (string place in places)
            {
                if (!IsNullOrBlank(place))
                    return true;
            }

            return GetMonth(date) > 0 || GetYear(date) > 0 || GetDay(date) > 0;
        }

        /// <summary>
        /// Follows the GetCode chain starting at recordId until it reaches null or zero, adding
        /// each record found to list1. An id with no entry yields a null record, which ends the
        /// chain without adding anything.
        /// </summary>
        private static void CollectLinkedRecords<T>(int? recordId, IDictionary<int?, T> list, ICollection<LinkedRecord> list1) where T : LinkedRecord
        {
            while (recordId.HasValue && recordId.GetValueOrDefault() != 0)
            {
                list.TryGetValue(recordId, out T record);
                recordId = record?.GetCode();
                if (record != null)
                    list1.Add(record);
            }
        }

        /// <summary>
        /// Walks the LinkRecords chain through GetSequenceNumber and joins the comments into one
        /// string. A null or zero id returns an empty string, and a missing link ends the walk
        /// after that pass.
        /// </summary>
        private static string BuildNoteText(int? linkId)
        {
            string returnValue;
            returnValue = string.Empty;

            while (linkId.HasValue && linkId.GetValueOrDefault() != 0)
            {
                LinkRecords.TryGetValue(linkId, out LinkRecord link);
                linkId = link?.GetSequenceNumber();

                // The separator depends on spacing: it is added when the text so far ends with a
                // space or the next comment starts with one. For example, "abc " followed by "
                // def" becomes "abc", the separator, then "def".
                bool addSeparator = StringHelpers.EndsWithChar(returnValue, ' ')
                    || (link?.Comment != null && StringHelpers.StartsWithChar(link.Comment, ' '));

                // Trailing whitespace is removed on every pass, even when no separator follows.
                returnValue = returnValue.TrimEnd();
                if (addSeparator)
                    returnValue += StringTable.cwao(19724);
                // A missing link or a null comment adds nothing, and leading whitespace on the
                // comment is dropped.
                returnValue += link?.Comment?.TrimStart();
            }
            // Backslashes are turned into line breaks only after the whole chain has been joined.
            return returnValue.Replace('\\', '\n');
        }

        /// <summary>
        /// Builds addresses from the address chain and the residence chain that share the same id,
        /// then returns only the first. An address record therefore wins over a residence, and a
        /// new empty Address is returned when neither exists.
        /// </summary>
        private static Address GetPrimaryAddress(int? addressId)
        {
            // A null id becomes -1 for both lookups, so both records are simply not found.
            AddressRecords.TryGetValue(addressId ?? -1, out AddressRecord person_address);
            ResidenceRecords.TryGetValue(addressId ?? -1, out ResidenceRecord residence);

            List<Address> list1;
            list1 = new List<Address>();

            if (person_address != null)
                do
                {
                    // Unlike BuildFacts, the formatted dates and the comment are written into the
                    // details text rather than into a fact date and a note.
                    string startDateComment = DateFormatter.FormatDate(ToCustomDate(person_address.StartDate));
                    string endDateComment = DateFormatter.FormatDate(ToCustomDate(person_address.EndDate));
                    string commentText = BuildNoteText(new int?(person_address.Comment));

                    Address personAddress = new Address()
                    {
                        Details = StringHelpers.JoinNonBlankValues(StringTable.cwao(20150), new string[]
                        {
                            person_address.Address1,
                            person_address.Address2,
                            person_address.GetCityName(),
                            person_address.GetPostalCode(),
                            person_address.GetCountryName(),
                            person_address.GetStateName(),
                            !string.IsNullOrWhiteSpace(startDateComment) ? string.Format(CultureInfo.InvariantCulture, StringTable.cwao(182820), StringTable.cwao(182936), startDateComment) : string.Empty,
                            !string.IsNullOrWhiteSpace(endDateComment) ? string.Format(CultureInfo.InvariantCulture, StringTable.cwao(182820), StringTable.cwao(182960), endDateComment) : string.Empty,
                            !string.IsNullOrWhiteSpace(commentText) ? string.Format(CultureInfo.InvariantCulture, StringTable.cwao(182820), StringTable.cwao(182980), commentText) : string.Empty
                        }),
                        Phone = person_address.Phone
                    };
                    // The loop goes on to the record whose id is GetRank, and stops when that
                    // value is zero or less or has no entry.
                    list1.Add(personAddress);
                } while (person_address.GetRank() > 0 && AddressRecords.TryGetValue(person_address.GetRank(), out person_address));

            if (residence != null)
                do
                {
                    string startDateComment = DateFormatter.FormatDate(ToCustomDate(residence.StartDate));
                    string endDateComment = DateFormatter.FormatDate(ToCustomDate(residence.EndDate));
                    string commentText = BuildNoteText(new int?(residence.Comment));

                    // The residence phone is not a stored number but a formatted string built from
                    // the kind code, priority and weight.
                    Address residenceAddress = new Address()
                    {
                        Details = StringHelpers.JoinNonBlankValues(StringTable.cwao(20150), new string[]
                        {
                            residence.Address1,
                            residence.Address2,
                            residence.GetRegionText(),
                            residence.GetCityText(),
                            residence.GetCountryText(),
                            !string.IsNullOrWhiteSpace(startDateComment) ? string.Format(CultureInfo.InvariantCulture, StringTable.cwao(182820), StringTable.cwao(182936), startDateComment) : string.Empty,
                            !string.IsNullOrWhiteSpace(endDateComment) ? string.Format(CultureInfo.InvariantCulture, StringTable.cwao(182820), StringTable.cwao(182960), endDateComment) : string.Empty,
                            !string.IsNullOrWhiteSpace(commentText) ? string.Format(CultureInfo.InvariantCulture, StringTable.cwao(182820), StringTable.cwao(182980), commentText) : string.Empty
                        }),
                        Phone = string.Format(CultureInfo.InvariantCulture, StringTable.cwao(182998), residence.GetKindCode(), residence.GetPriority(), residence.GetWeight())
                    };
                    // Residences are chained through GetSortOrder, with the same stopping rule as
                    // the address chain.
                    list1.Add(residenceAddress);
                } while (residence.GetSortOrder() > 0 && ResidenceRecords.TryGetValue(residence.GetSortOrder(), out residence));
            return list1.FirstOrDefault() ?? new Address();
        }

        /// <summary>
        /// Walks the same two chains as GetPrimaryAddress but returns one fact per record,
        /// addresses first and residences after. It returns an empty list when the id matches
        /// neither dictionary.
        /// </summary>
        private static IEnumerable<Fact> BuildFacts(int? addressId)
        {
            AddressRecords.TryGetValue(addressId ?? -1, out AddressRecord person_address);
            ResidenceRecords.TryGetValue(addressId ?? -1, out ResidenceRecord residence);
            List<Fact> list1 = new List<Fact>();

            if (person_address != null)
                do
                {
                    string startDateComment = DateFormatter.FormatDate(ToCustomDate(person_address.StartDate));
                    string endDateComment = DateFormatter.FormatDate(ToCustomDate(person_address.EndDate));
                    string commentText = BuildNoteText(new int?(person_address.Comment));

                    // Address and residence facts get the same tag and are both marked primary.
                    Fact factAddress = new Fact { Tag = StringTable.cwao(37314), IsPrimary = true };
                    // The date range becomes the fact date, and the formatted dates are still
                    // repeated in the details.
                    factAddress.FactDate = FormatDateRange(person_address.StartDate, person_address.EndDate);
                    factAddress.Address = new Address
                    {
                        Details = StringHelpers.JoinNonBlankValues(StringTable.cwao(20150), new string[]
                        {
                            person_address.Address1,
                            person_address.Address2,
                            person_address.GetCityName(),
                            person_address.GetPostalCode(),
                            person_address.GetCountryName(),
                            person_address.GetStateName(),
                            !string.IsNullOrWhiteSpace(startDateComment) ? string.Format(CultureInfo.InvariantCulture, StringTable.cwao(182820), StringTable.cwao(182936), startDateComment) : string.Empty,
                            !string.IsNullOrWhiteSpace(endDateComment) ? string.Format(CultureInfo.InvariantCulture, StringTable.cwao(182820), StringTable.cwao(182960), endDateComment) : string.Empty
                        }),
                        Phone = person_address.Phone
                    };
                    // The comment goes into a separate note only when it has visible text, so its
                    // details never include the comment.
                    if (!string.IsNullOrWhiteSpace(commentText))
                        factAddress.Notes.Add(new Note { Text = commentText });
                    list1.Add(factAddress);
                } while (person_address.GetRank() > 0 && AddressRecords.TryGetValue(person_address.GetRank(), out person_address));

            if (residence != null)
                do
                {
                    string startDateComment = DateFormatter.FormatDate(ToCustomDate(residence.StartDate));
                    string endDateComment = DateFormatter.FormatDate(ToCustomDate(residence.EndDate));
                    string commentText = BuildNoteText(new int?(residence.Comment));

                    // Same tag as the address facts, so the two kinds cannot be told apart by tag.
                    Fact factResidence = new Fact { Tag = StringTable.cwao(37314), IsPrimary = true };
                    factResidence.FactDate = FormatDateRange(residence.StartDate, residence.EndDate);
                    factResidence.Address = new Address
                    {
                        Details = StringHelpers.JoinNonBlankValues(StringTable.cwao(20150), new string[]
                        {
                            residence.Address1,
                            residence.Address2,
                            residence.GetRegionText(),
                            residence.GetCityText(),
                            residence.GetCountryText(),
                            !string.IsNullOrWhiteSpace(startDateComment) ? string.Format(CultureInfo.InvariantCulture, StringTable.cwao(182820), StringTable.cwao(182936), startDateComment) : string.Empty,
                            !string.IsNullOrWhiteSpace(endDateComment) ? string.Format(CultureInfo.InvariantCulture, StringTable.cwao(182820), StringTable.cwao(182960), endDateComment) : string.Empty
                        }),
                        Phone = string.Format(CultureInfo.InvariantCulture, StringTable.cwao(182998), residence.GetKindCode(), residence.GetPriority(), residence.GetWeight())
                    };
                    // Uses the same blank-comment rule as for address records.
                    if (!string.IsNullOrWhiteSpace(commentText))
                        factResidence.Notes.Add(new Note { Text = commentText });
                    list1.Add(factResidence);
                } while (residence.GetSortOrder() > 0 && ResidenceRecords.TryGetValue(residence.GetSortOrder(), out residence));
            // A list of every fact built from both chains, in the order the chains were walked.
            return list1;
        }
    }
}
