/*
 * Turns intermediate family-tree records into Person, CustomDate, Place and Address objects, and
 * links couples and parent-child pairs in the shared dataCollection. Every step goes through
 * static state that the methods share: events, eventTypes, children, names, the PersonIds map from
 * numeric keys to object ids, and formatVersion. ReadPerson reads PersonIds with its indexer, so
 * the map must be filled before any person is read. BuildFamilyFacts finds partners and parents
 * through PeopleCollection.Find and skips a pair when a lookup gives null, so people should be
 * added to the collection before it runs.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telvozo.MyFamilyTree;

namespace Accessors
{
    internal partial class Accessors2
    {
        /// <summary>
        /// Links the partners of couple events and the parents with their children.
        /// </summary>
        private static void BuildFamilyFacts()
        {
            // One filter is shared by all couple events; its ValidTypes list is filled once below,
            // not once per event.
            var mEventFilter = new EventFilter();

            // The filter's valid types are the codes of the eventTypes event types whose group is
            // included; a couple event of any other type is skipped.
            mEventFilter.ValidTypes = eventTypes.Where(CachedDelegates.Instance.IsIncludedEventGroup).Select(CachedDelegates.Instance.GetEventTypeCode).ToList();

            // Each matching event is treated as a couple, and its partners and related facts are
            // resolved one event at a time.
            foreach (var mCoupleEvent in events.Values.Where(mEventFilter.Matches))
            {
                var mChildFilter = new ChildFilter();

                mChildFilter.Reference = mCoupleEvent;

                // The facts are the events that the child filter matches against this couple
                // event, turned into Fact objects; this list feeds both the status and the couple
                // record.
                var mFacts = events.Values.Where(mChildFilter.Matches).Select(CachedDelegates.Instance.ToEventFact).ToList();

                Person mFirstPartner = null;

                // A zero key means there is no first partner, so the PersonIds lookup is skipped.
                if (GetEventYearStart(mCoupleEvent) != 0 && PersonIds.TryGetValue(GetEventYearStart(mCoupleEvent), out string mFirstId))
                {
                    // Find can return null even when PersonIds has the key, and that case is
                    // dropped by the check below.
                    mFirstPartner = ((DataCollection)dataCollection).PeopleCollection.Find(mFirstId, null);
                }

                Person mSecondPartner = null;

                if (mCoupleEvent.SecondPersonId != 0 && PersonIds.TryGetValue(GetEventYearEnd(mCoupleEvent), out string mSecondId))
                {
                    mSecondPartner = ((DataCollection)dataCollection).PeopleCollection.Find(mSecondId, null);
                }

                // A couple is only built when both partners resolve; an event with one missing
                // partner adds nothing.
                if (mSecondPartner == null || mFirstPartner == null)
                {
                    continue;
                }

                // The relationship type is fixed to Marriage for every couple; it is only used to
                // label the tagged fact below.
                var mSpouseRelationshipType = SpouseRelationshipType.Marriage;

                // The status comes out of the collected facts, so it depends on which events the
                // child filter let through.
                FileIo2.FamilyTreeWriter.DeriveSpouseStatus(mFacts, false, false, null, out SpouseRelationshipStatus mSpouseRelationshipStatus);

                // Only the first fact that has a tag is relabelled; any other tagged facts keep
                // their text.
                var mFactForCustomRelType = mFacts.FirstOrDefault(CachedDelegates.Instance.HasFactTag);

                if (mFactForCustomRelType != null)
                {
                    SetFactTag(mFactForCustomRelType, FormatSpouseRelationship(mSpouseRelationshipType));
                }

                // The couple gets the derived status and all collected facts; every other optional
                // argument is left null.
                FileIo2.FamilyTreeWriter.BuildAndAddCouple(dataCollection, mFirstPartner, mSecondPartner, mSpouseRelationshipStatus, mFacts, null, null, null, null, null, null, null, null, null, null, null, null, null);
            }

            foreach (var mChildLink in children.Values)
            {
                // A zero order key marks a link without a first person, and such a link is skipped
                // before any lookup.
                if (GetChildOrder(mChildLink) == 0)
                {
                    continue;
                }
                if (PersonIds.TryGetValue(GetChildOrder(mChildLink), out string mFirstPersonId) == false)
                {
                    continue;
                }
                // A link is only made when both keys map to ids and both people are found; a
                // missing one drops the link without an error.
                if (PersonIds.TryGetValue(GetChildRank(mChildLink), out string mSecondPersonId) == false)
                {
                    continue;
                }

                var mFirstPerson = ((DataCollection)dataCollection).PeopleCollection.Find(mFirstPersonId, null);
                var mSecondPerson = ((DataCollection)dataCollection).PeopleCollection.Find(mSecondPersonId, null);

                if (mFirstPerson == null || mSecondPerson == null)
                {
                    continue;
                }

                // Natural is kept when the link type is not in eventTypes or its kind matches none of
                // the cases below.
                var mModifier = ParentChildModifier.Natural;
                var mDescription = string.Empty;

                // The link type is looked up in eventTypes, and the kind of that type picks the
                // modifier.
                if (eventTypes.TryGetValue(GetChildType(mChildLink), out var mEventType))
                {
                    switch (GetEventKind(mEventType))
                    {
                        // Each modifier is chosen by a group of three kind codes; a kind outside
                        // all groups leaves Natural with an empty description.
                        case 1079:
                        case 1085:
                        case 1091:
                            mModifier = ParentChildModifier.Natural;
                            break;
                        case 1080:
                        case 1086:
                        case 1092:
                            mModifier = ParentChildModifier.Adopted;
                            break;
                        case 1081:
                        case 1088:
                        case 1094:
                            mModifier = ParentChildModifier.Step;
                            break;
                        case 1082:
                        case 1089:
                        case 1095:
                            // Custom modifiers carry a description text, taken from the string
                            // table or LookupText depending on the group.
                            mModifier = ParentChildModifier.Custom;
                            mDescription = Localization3.StringTable.cwao(153424);
                            break;
                        case 1083:
                        case 1090:
                        case 1099:
                            mModifier = ParentChildModifier.Foster;
                            break;
                        case 1084:
                        case 1087:
                        case 1093:
                            mModifier = ParentChildModifier.Custom;
                            mDescription = (string)LookupText(103202);
                            break;
                        case 1112:
                        case 1116:
                        case 1117:
                            mModifier = ParentChildModifier.Custom;
                            mDescription = Localization3.StringTable.cwao(153404);
                            break;
                    }
                }

                // The rank-keyed person is passed before the order-keyed person, the reverse of
                // the lookup order above.
                FileIo2.FamilyTreeWriter.LinkChildToParent(dataCollection, mSecondPerson, mFirstPerson, mModifier, mDescription, null, null);
            }
        }

        /// <summary>
        /// Imports a person from its intermediate representation.
        /// </summary>
        /// <param name="source">An intermediate representation of a person.</param>
        /// <returns>New instance of person.</returns>
        private static Person ReadPerson(object source)
        {
            var mNameMatcher = new NameMatcher();

            // The matcher holds the source person, so the name filter below picks only the names
            // of this person.
            mNameMatcher.PersonRef = (Data2.FamilyTreeRoot.Person)source;

            var mPerson = (Person)CreateEmptyPerson();

            // The indexer throws when the person id is not in PersonIds, so every person must be mapped
            // before ReadPerson runs.
            SetObjectId(mPerson, PersonIds[GetPersonId(mNameMatcher.PersonRef)]);

            var mSex = mNameMatcher.PersonRef.Sex;

            // The sex string is compared with two looked-up texts; any value matching neither,
            // null included, gives Unknown.
            if (StringEquals(mSex, LookupText(37218)))
            {
                SetBiologySex(GetPersonBiology(mPerson), Sex.Male);
            }
            else if (StringEquals(mSex, LookupText(37224)))
            {
                ((Biology)GetPersonBiology(mPerson)).Sex = Sex.Female;
            }
            else
            {
                SetBiologySex(GetPersonBiology(mPerson), Sex.Unknown);
            }

            mPerson.IsLiving = IsPersonLiving(mNameMatcher.PersonRef);

            // A positive ordinal becomes an automated record id, written with the invariant
            // culture so the digits do not depend on the locale.
            if (GetPersonOrdinal(mNameMatcher.PersonRef) > 0)
            {
                var mCustomId = new CustomUniqueId();

                SetCustomUniqueIdValue(mCustomId, GetPersonOrdinal(mNameMatcher.PersonRef).ToString(CultureInfo.InvariantCulture));
                SetCustomUniqueIdType(mCustomId, Localization3.StringTable.cwao(43326));
                SetCustomUniqueIdKind(mCustomId, IdKind.AutomatedRecordId);

                mPerson.CustomIds.Add(mCustomId);
            }
            // The birth order is only set when the text parses as an integer above zero; "0", "-2"
            // or non-numeric text leave the default.
            if (int.TryParse((string)GetBirthOrder(mNameMatcher.PersonRef), out int mBirthIndex) && mBirthIndex > 0)
            {
                mPerson.BirthOrder = mBirthIndex;
            }

            var mFacts = new List<Fact>();

            // The person's event facts are gathered into a fresh list, which replaces the person's
            // facts once primaries are chosen.
            CollectEventFacts(GetPersonId(mNameMatcher.PersonRef), mFacts);

            // A primary fact is chosen for each of three fact types before the list is stored; the
            // third call leaves out the last argument.
            DistanceCalculators.FactValidator.ChoosePrimaryFact(mFacts, LookupText(37236), true);
            DistanceCalculators.FactValidator.ChoosePrimaryFact(mFacts, LookupText(37248), true);
            DistanceCalculators.FactValidator.ChoosePrimaryFact(mFacts, LookupText(13512));

            CollectionUtilities.CollectionExtensions.ReplaceAll((ICollection<Fact>)GetPersonFacts(mPerson), mFacts);

            RefreshPerson(mPerson);

            // The names are filtered once into a list so that the loop can tell the first primary
            // name from later ones.
            var mNames = names.Where(mNameMatcher.Matches).ToList();

            var mPrimaryFound = false;

            foreach (var mEntry in mNames)
            {
                // Only the first primary entry fills the person's existing primary name; a later
                // entry marked primary is added as a non-primary name.
                if (IsNamePrimary(mEntry.Value) == true && mPrimaryFound == false)
                {
                    ImportNameFacts(mEntry.Value, GetPrimaryName(mPerson), mPerson);

                    mPrimaryFound = true;

                    continue;
                }

                // Each non-primary entry gets a new Name, marked non-primary before its facts are
                // imported.
                var mNamePiece = new Name();

                SetNamePrimary(mNamePiece, false);

                ImportNameFacts(mEntry.Value, mNamePiece, mPerson);

                AddName(GetPersonNames(mPerson), mNamePiece);
            }

            // The person is stored under its source id before the save time is copied over.
            StoreEntry(GetPersonId(mNameMatcher.PersonRef), mPerson, mPerson);

            SetLastSaved(mPerson, GetPersonUpdated(mNameMatcher.PersonRef));

            return mPerson;
        }

        /// <summary>
        /// Reads a date from an encoded string whose first character picks the layout; a null
        /// source or an unknown first character gives an empty CustomDate.
        /// </summary>
        private static CustomDate ReadCustomDate(object source)
        {
            var mDate = new CustomDate();

            if (source == null)
            {
                return mDate;
            }

            var mKind = GetCharAt(source, 0);

            // Kind '0' is a text-only date: everything after the first character is the text, so
            // "0about spring" gives "about spring".
            if (mKind == '0')
            {
                SetDateDescriptor(mDate, DateDescriptor.TextOnly);
                SetDateText(mDate, ((string)source).Substring(1, GetLength(source) - 1));
            }
            else if (mKind == '1')
            {
                // Kind '1' is fixed-width: year at 1–4, month at 5–6, day at 7–8, a dual-year flag
                // at 9 and a descriptor at 10; a missing month becomes 0 through
                // GetValueOrDefault.
                mDate.StartYear = ParseOptionalInt(source, 1, 4);
                SetStartMonth(mDate, ParseOptionalInt(source, 5, 2).GetValueOrDefault());
                mDate.StartDay = ParseOptionalInt(source, 7, 2);
                SetStartYearDual(mDate, GetCharAt(source, 9) == '1');
                // The descriptor parser depends on formatVersion: ParseEndDate from 3.5 on,
                // ParseStartDate before it.
                mDate.DateDescriptor = formatVersion >= 3.5 ? ParseEndDate(source, 10) : ParseStartDate(source, 10);

                // An end date is only read when the string is longer than 11 characters; an
                // 11-character string holds the start date alone.
                if (GetLength(source) > 11)
                {
                    mDate.EndYear = ParseOptionalInt(source, 11, 4);
                    SetEndMonth(mDate, ParseOptionalInt(source, 15, 2).GetValueOrDefault());
                    mDate.EndDay = ParseOptionalInt(source, 17, 2);

                    if (formatVersion >= 3.5)
                    {
                        ParseEndDate(source, 19);
                    }
                    else
                    {
                        ParseStartDate(source, 19);
                    }

                    // The end dual-year flag is read from index 20, after the end year, month and
                    // day at 11–18.
                    mDate.IsEndYearDual = GetCharAt(source, 20) == '1';
                }
            }

            return mDate;
        }

        private static Place ReadPlace(object source)
        {
            // The place code is split into seven values, and only the second one becomes the
            // description.
            string[] mTitles = SplitValues(GetPlaceCode(source), 7, null);

            var mPlace = new Place();

            // The place description is the second split value, while the note is given to
            // StorePlace with the new place.
            SetPlaceDescription(mPlace, mTitles[1]);

            StorePlace(GetPlaceNote(source), mPlace);

            return mPlace;
        }

        private static Address ReadAddress(object source)
        {
            string[] mTitles = SplitValues(GetPlaceCode(source), 7, null);

            var mAddress = new Address();

            // The address details join all split values that are not blank, using a separator text
            // from the string table, so empty parts leave no gap.
            SetAddressDetails(mAddress, StringExtensions.StringHelpers.JoinNonBlankValues(Localization3.StringTable.cwao(20150), mTitles));

            return mAddress;
        }
    }
}
