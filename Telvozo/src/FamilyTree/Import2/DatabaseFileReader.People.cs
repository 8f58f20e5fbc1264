/*
 * Turns every record in PersonRecords into a Person with a name, a sex, a birth fact and, when
 * there is data for it, a death fact. Each person also gets one fact per linked record, a story
 * note and an optional address fact. While it runs, it fills the shared TextById map from each
 * record's id to the new person's Id. The people are gathered in a local list and added to the
 * data collection in one call after the loop. The PersonRecords dictionary and the five
 * linked-record dictionaries must already be loaded before ImportPeople runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Telvozo.MyFamilyTree;

namespace FamilyTree.Import2
{
	internal partial class DatabaseFileReader
	{
		/// <summary>
		/// Builds one Person per record in PersonRecords.Values, in that order. If any step throws,
		/// no people reach the data collection, because the range add happens only after the loop.
		/// </summary>
		private static void ImportPeople()
		{
            // TextById is replaced, not extended, so ids from earlier runs are dropped.
            // Dictionary.Add throws if two records give the same person id.
            TextById = new Dictionary<int, string>(CountPersons(PersonRecords));
            List<Person> people = new List<Person>(CountPersons(PersonRecords));
            foreach (PersonRecord record in PersonRecords.Values)
            {
                Person p = (Person)CreatePerson();
                TextById.Add(GetPersonId(record), p.Id);
                // The new story and biology are attached here because GetBiology and
                // GetPersonStory read them back further down.
                SetPersonStory(p, new Story());
                SetPersonBiology(p, new Biology());

                ((Name)GetPrimaryName(p)).Surname = (string)GetSurname(record);
                SetNameValue(GetPrimaryName(p), record.Name);

                Biology b = (Biology)GetBiology(p);
                string gender = (string)GetSex(record);
                Sex sex;
                // Any gender text that matches neither looked-up string falls through to
                // NotYetKnown.
                if (AreEqualStrings(gender, LookupText(37218)))
                    sex = Sex.Male;
                else if (AreEqualStrings(gender, LookupText(37224)))
                    sex = Sex.Female;
                else
                    sex = Sex.NotYetKnown;
                SetBiologySex(b, sex);

                // The birth fact is set up in this order: date value, start time from the full
                // details, descriptor from the birth note, then the place looked up with index 0.
                SetFactDate(p.Birth, GetDateValue(GetBirthDate(record)));
                ((CustomDate)GetFactDate(GetBirth(p))).StartTime = GetDateTime(GetFullDetails(record));
                SetDateDescriptor(GetFactDate(GetBirth(p)), GetDateDescriptor(record.GetBirthNote()));
                SetPlaceDetails(GetBirth(p), GetPlace(record.Place, 0));

                // The death place (index 1) is fetched before the test because its description is
                // one of the inputs that decide whether death details are copied.
                Place deathPlace = GetPlace(GetPlaceId(record), 1);
                // Death details are copied only when the death date has a part or the death place
                // has a description; otherwise the person keeps the default death fact and living
                // status.
                if (HasDateOrText(record.DeathDate, new string[] { (string)GetPlaceDescription(deathPlace) }))
                {
                    ((Fact)GetDeath(p)).FactDate = (CustomDate)GetDateValue(record.DeathDate);
                    ((CustomDate)GetFactDate(GetDeath(p))).StartTime = GetDateTime(record.GetDeathLocation());
                    SetDateDescriptor(GetFactDate(p.Death), GetDateDescriptor(GetPersonDetails(record)));
                    ((Fact)GetDeath(p)).PlaceDetails = deathPlace;
                    SetIsLiving(p, false);
                }

                // The same list is passed to all five calls, so facts are added in this order of
                // sources: the ResidencesById entries, titles, military, medical, then dated
                // events.
                List<LinkedRecord> linkedRecords = new List<LinkedRecord>();
                CollectLinkedRecords<ErrorBuffer>(record.GetSourceId(), ResidencesById, linkedRecords);
                CollectLinkedRecords<TitleRecord>(GetFamilyCode(record), TitlesById, linkedRecords);
                CollectLinkedRecords<MilitaryRecord>(GetMilitary(record), MilitaryById, linkedRecords);
                CollectLinkedRecords<DiagnosisPeriod>(GetMedical(record), MedicalById, linkedRecords);
                CollectLinkedRecords<DatedEventRecord>(GetEvent(record), DatedEventsById, linkedRecords);

                foreach (LinkedRecord linked in linkedRecords)
                {
                    Note note;
                    // This default fact gets a looked-up tag, is marked primary and holds one
                    // empty note. The military and medical branches keep it and only set its tag
                    // type. The ErrorBuffer, title and dated-event branches replace it with a
                    // fresh fact that has its own tag and one empty note.
                    Fact fact = new Fact();
                    SetTag(fact, LookupText(38584));
                    SetIsPrimary(fact, true);
                    AddNote(GetNotes(fact), new Note());

                    if (linked is ErrorBuffer buffer)
                    {
                        fact = new Fact();
                        SetTag(fact, LookupText(44500));
                        SetIsPrimary(fact, true);
                        AddNote(GetNotes(fact), new Note());
                        // The date comes from the buffer's start date and span end. The note is
                        // then extended with up to four parts; each part is skipped when its
                        // source value is blank. Every part uses the same looked-up format string
                        // with a looked-up label and a value.
                        SetFactDate(fact, FormatDates(buffer.StartDate, GetSpanEnd(buffer)));

                        // Notes[0] is the empty note added just above, so each part is appended to
                        // it in turn.
                        note = fact.Notes.Notes[0];
                        note.Text = (string)ConcatStrings(note.Text, IsNullOrBlank(GetLevel(buffer))
                            ? string.Empty
                            : FormatWith(GetInvariantCulture(), LookupText(182820), LookupText(182842), buffer.Level));

                        note = fact.Notes.Notes[0];
                        SetNoteText(note, ConcatStrings(GetNoteText(note), IsNullOrBlank(buffer.GetTag())
                            ? string.Empty
                            : string.Format((IFormatProvider)GetInvariantCulture(), (string)LookupText(182820), LookupText(97610), GetNoteDetail(buffer))));

                        note = fact.Notes.Notes[0];
                        SetNoteText(note, ConcatStrings(GetNoteText(note), !IsNullOrBlank(GetNoteExtra(buffer))
                            ? FormatWith(GetInvariantCulture(), LookupText(182820), LookupText(97610), buffer.GetLabel())
                            : string.Empty));

                        note = fact.Notes.Notes[0];
                        SetNoteText(note, string.Concat((string)GetNoteText(note), (string)(IsNullOrBlank(buffer.GetSummary())
                            ? string.Empty
                            : FormatWith(GetInvariantCulture(), LookupText(182820), LookupText(182876), GetNoteTail(buffer)))));
                    }
                    else if (linked is TitleRecord page)
                    {
                        fact = new Fact();
                        SetTag(fact, LookupText(13512));
                        SetIsPrimary(fact, true);
                        AddNote(GetNotes(fact), new Note());
                        // A title fact carries its date span and stores the title text as the
                        // fact's details, not in the note.
                        SetFactDate(fact, FormatDates(page.StartDate, GetTitleEnd(page)));
                        fact.Details = (string)GetTitle(page);
                    }
                    else if (linked is MilitaryRecord military)
                    {
                        // The note gains a rank part and a status part, each only when its value
                        // is not blank.
                        SetTagType(fact, LookupText(97126));
                        SetFactDate(fact, FormatDates(military.StartDate, GetMilitaryEnd(military)));

                        note = fact.Notes.Notes[0];
                        SetNoteText(note, ConcatStrings(GetNoteText(note), !IsNullOrBlank(GetRank(military))
                            ? FormatWith(GetInvariantCulture(), LookupText(182820), LookupText(97492), military.Rank)
                            : string.Empty));

                        note = fact.Notes.Notes[0];
                        SetNoteText(note, ConcatStrings(note.Text, !IsNullOrBlank(GetStatus(military))
                            ? FormatWith(GetInvariantCulture(), LookupText(182820), LookupText(14496), GetStatus(military))
                            : string.Empty));
                    }
                    else if (linked is DiagnosisPeriod medical)
                    {
                        // Like the military branch, this keeps the default fact and appends a
                        // diagnosis part and a status part, each only when not blank.
                        SetTagType(fact, LookupText(97154));
                        SetFactDate(fact, FormatDates(GetMedicalStart(medical), GetMedicalEnd(medical)));

                        note = fact.Notes.Notes[0];
                        SetNoteText(note, string.Concat((string)GetNoteText(note), (string)(!IsNullOrBlank(GetDiagnosis(medical))
                            ? FormatWith(GetInvariantCulture(), LookupText(182820), LookupText(97512), GetDiagnosis(medical))
                            : string.Empty)));

                        note = fact.Notes.Notes[0];
                        note.Text = string.Concat((string)GetNoteText(note), (string)(!IsNullOrBlank(medical.Status)
                            ? FormatWith(GetInvariantCulture(), LookupText(182820), LookupText(14496), medical.Status)
                            : string.Empty));
                    }
                    else if (linked is DatedEventRecord datedEvent)
                    {
                        fact = new Fact();
                        SetTag(fact, LookupText(38572));
                        SetIsPrimary(fact, true);
                        AddNote(GetNotes(fact), new Note());

                        // The key is upper-cased with the invariant culture and compared with ten
                        // looked-up keys. On a match, the fact's tag changes. A key matching none
                        // keeps the tag set above and takes the event's remark as its details.
                        string key = (string)ToUpperInvariantText(GetDatedEventKey(datedEvent));
                        if (AreEqualStrings(key, LookupText(39340)))
                            SetTag(fact, LookupText(39548));
                        else if (AreEqualStrings(key, LookupText(39322)))
                            SetTag(fact, LookupText(39536));
                        else if (AreEqualStrings(key, LookupText(38934)))
                            fact.Tag = (string)LookupText(37236);
                        else if (AreEqualStrings(key, LookupText(39430)))
                            SetTag(fact, LookupText(39608));
                        else if (AreEqualStrings(key, LookupText(39358)))
                            SetTag(fact, LookupText(39560));
                        else if (AreEqualStrings(key, LookupText(39414)))
                            SetTag(fact, LookupText(39596));
                        else if (AreEqualStrings(key, LookupText(39394)))
                            SetTag(fact, LookupText(39584));
                        else if (AreEqualStrings(key, LookupText(39302)))
                            SetTag(fact, LookupText(39526));
                        else if (AreEqualStrings(key, LookupText(39376)))
                            SetTag(fact, LookupText(39572));
                        else if (AreEqualStrings(key, LookupText(39230)))
                            fact.Tag = (string)LookupText(37248);
                        else
                            SetDetails(fact, datedEvent.GetRemark());

                        // When the event's sequence is non-zero, the place description comes from
                        // a place looked up by the event's flag with index 0. When the sequence is
                        // zero, the event's own place text is used.
                        SetFactDate(fact, GetDateValue(GetDate(datedEvent)));
                        SetDateDescriptor(GetFactDate(fact), GetDateDescriptor(GetDateStatus(datedEvent)));
                        ((Place)GetFactPlace(fact)).Description = (string)(datedEvent.GetSequence() != 0
                            ? GetPlaceDescription(GetPlace(GetDatedEventFlag(datedEvent), 0))
                            : datedEvent.Place);
                    }

                    // Every linked record, whatever its type, passes through this step. It sets
                    // the fact's address from the record's address id and appends the built
                    // address comment to the fact's first note.
                    fact.Address = GetPrimaryAddress(GetAddressId(linked));
                    string comment = BuildNoteText(GetAddressComment(linked));
                    note = fact.Notes.Notes[0];
                    SetNoteText(note, ConcatStrings(GetNoteText(note), IsNullOrBlank(comment) ? string.Empty : comment));
                    // If the note is still blank after all appends, that note is passed to
                    // RemoveNote on the collection returned by GetPersonNotes(p). The fact itself
                    // is still added to the person.
                    if (IsNullOrBlank(GetNoteText(fact.Notes.Notes[0])))
                        RemoveNote(GetPersonNotes(p), fact.Notes.Notes[0]);
                    p.Facts.Add(fact);
                }

                // The story's import note takes the text built from the record's comment and a
                // looked-up note format, even when that text is empty.
                SetNoteText(GetStoryImport(GetPersonStory(p)), BuildNoteText(GetPersonComment(record)));
                SetNoteFormat(GetStoryImport(GetPersonStory(p)), LookupText(14472));

                // An extra primary fact with a looked-up tag is added only when the primary
                // address built from the record is not empty.
                Address address = GetPrimaryAddress(GetPersonAddress(record));
                if (!address.IsEmpty)
                {
                    Fact addressFact = new Fact();
                    SetTag(addressFact, LookupText(37260));
                    SetFactAddress(addressFact, address);
                    SetIsPrimary(addressFact, true);
                    ((Collection<Fact>)GetFacts(p)).Add(addressFact);
                }
                // Each finished person is kept in the local list, which was sized up front to the
                // person count.
                people.Add(p);
            }
            ((DataCollection)dataCollection).PeopleCollection.AddRangeWithoutUpdate(people);
		}
	}
}
