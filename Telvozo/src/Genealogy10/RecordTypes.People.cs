/*
 * Converts the imported person records into Person objects and adds them to the data collection's
 * people. ImportPeople makes two passes over PersonRecords. The first pass stores an identifier
 * for each record in NameById, so the second pass can set each person's Id by direct lookup. The
 * second pass sets sex and living status, custom identifiers, names, facts, addresses, citations,
 * multimedia, notes, DNA data and flags, reading lookup tables such as NameRecords, SurnamesById,
 * GivenNamesById, EventsById and FamilySearchLinks. Each finished person is added with
 * AddWithoutUpdate as the last step of its iteration.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using App.Values;
using AppEnvironment;
using Telvozo.MyFamilyTree;
using Localization2;
using Localization3;
using GuidEncoder = AppEnvironment.GuidEncoder;

namespace Genealogy10
{
	internal partial class RecordTypes
	{
		private static void ImportPeople()
		{
			// First pass: every identifier is resolved before any Person is built, so the indexer
			// lookup in the second pass has an entry to read.
			foreach (PersonRecord record in PersonRecords.Values)
			{
				// Records with rank zero get no entry here. The second pass skips the same records
				// at the same test, so it never looks them up.
				if (GetPersonRank(record) == 0)
				{
					continue;
				}
				Guid guid;
				// When the record's stored text parses as a GUID, the value comes from
				// LoadPersonByGuid under the rank key. Otherwise a fresh GUID string is stored
				// under IndividualRef.
				if (AppEnvironment.GuidEncoder.TryParseGuid(GetPersonRecord(record), out guid))
				{
					NameById.Add(GetPersonRank(record), LoadPersonByGuid(guid));
				}
				else
				{
					NameById.Add(record.IndividualRef, AppEnvironment.GuidEncoder.NewGuidString());
				}
			}

			foreach (PersonRecord current in PersonRecords.Values)
			{
				// The RecordEntry wraps the current record so that its MatchesEntry method can
				// filter NameRecords down to this person's alternate names further below.
				RecordEntry entry = new RecordEntry();
				entry.Source = current;
				PersonRecord record = entry.Source;
				if (GetPersonRank(record) == 0)
				{
					continue;
				}

				Person person = CreateEmptyPerson();
				// Codes 0, 1 and 2 map to Male, Female and Unknown. Any other code reaches
				// continue, so no Person is created or added for that record, even though the
				// first pass already gave it an identifier.
				switch (GetPersonSex(record))
				{
					case 0:
						SetBiologySex(GetPersonBiology(person), Sex.Male);
						break;
					case 1:
						GetPersonBiology(person).Sex = Sex.Female;
						break;
					case 2:
						SetBiologySex(GetPersonBiology(person), Sex.Unknown);
						break;
					default:
						continue;
				}

				// Living starts as the inverse of flag Z. It can still be cleared further down
				// when death or burial data is present.
				SetPersonIsLiving(person, !GetPersonFlagZ(record));
				// This uses the indexer, not TryGetValue, so it depends on the first pass having
				// stored a value under this rank.
				person.Id = NameById[GetPersonRank(record)];

				// The reference number and the file number are each added only when their text is
				// not blank. Each value goes through LoadTaskById before it is stored.
				TextValue text = GetPersonTextC(record);
				if (!IsBlankString(text.Value))
				{
					CustomUniqueId referenceId = new CustomUniqueId();
					SetUniqueIdValue(referenceId, (string)LoadTaskById(text.Value));
					referenceId.Type = (string)GetResourceString(38608);
					referenceId.Kind = IdKind.UserReferenceNumber;
					person.CustomIds.Add(referenceId);
				}

				text = GetPersonTextD(record);
				if (!IsBlankString(text.Value))
				{
					CustomUniqueId fileNumber = new CustomUniqueId();
					SetUniqueIdValue(fileNumber, (string)LoadTaskById(text.Value));
					SetUniqueIdType(fileNumber, GetResourceString(39072));
					SetUniqueIdKind(fileNumber, IdKind.AncestralFileNumber);
					person.CustomIds.Add(fileNumber);
				}

				// The automated record id is always added. It holds the rank formatted with the
				// invariant culture, so rank 42 becomes "42" under any locale.
				CustomUniqueId recordId = new CustomUniqueId();
				recordId.Id = GetPersonRank(record).ToString(CultureInfo.InvariantCulture);
				SetUniqueIdType(recordId, GetResourceString(43326));
				SetUniqueIdKind(recordId, IdKind.AutomatedRecordId);
				person.CustomIds.Add(recordId);

				FamilySearchLink link;
				// The external id is added only when a link exists for this rank and its tag value
				// is not blank.
				if (FamilySearchLinks.TryGetValue(GetPersonRank(record), out link) && !IsBlankString((string)GetTagValue(link)))
				{
					person.CustomIds.Add(new CustomUniqueId
					{
						Id = link.FSID,
						Type = (string)GetResourceString(78892),
						Kind = IdKind.ExternalReferenceId
					});
				}

				// Any positive value marks the person private. Zero or a negative value leaves
				// Privacy as CreateEmptyPerson set it.
				if (GetPersonPrivate(record) > 0)
				{
					SetPrivacyIsPrivate(person.Privacy, true);
				}

				// IsReady chooses between delegating name import to RunImportNames and building
				// the names inline from the record tables.
				if (IsReady)
				{
					RunImportNames(person.Names, GetPersonRank(record));
					AddNotes(person.PrimaryName, GetPersonTextI(record));
					AddCitations(person.PrimaryName.Citations, GetPersonRank(record), 1);
				}
				else
				{
					// The primary name is built from fields on the person record itself, and its
					// citations use code 1.
					Name primaryName = new Name();
					SetNameFlag(primaryName, false);
					SetNameIsPrimary(primaryName, true);
					SetNamePrefix(primaryName, ApplyTextReplacements(record.Prefix.Value));
					primaryName.Names = (string)LoadTaskById(GetPersonPrefixText(record).Value);
					primaryName.Surname = (string)LoadTaskById(GetPersonSurnameText(record).Value);
					SetNameSuffix(primaryName, (string)LoadTaskById(record.Suffix.Value));
					primaryName.IsImported = true;
					AddCitations(primaryName.Citations, GetPersonRank(record), 1);
					AddNameToCollection(person.Names, primaryName);

					// Alternate names are the NameRecords accepted by entry.MatchesEntry, sorted
					// by the ShortNameRecord key so they are added in a stable order.
					List<NameRecord> nameRecords = NameRecords.Values
						.Where(entry.MatchesEntry)
						.OrderBy<NameRecord, short>(DelegateCache.FuncParsers.ShortNameRecord)
						.ToList();
					foreach (NameRecord nameRecord in nameRecords)
					{
						SurnameRecord surnameRecord;
						GivenNameRecord givenRecord;
						// When an id is missing, TryGetValue leaves the record null, and the
						// conditional expressions below then pass null to LoadTaskById.
						SurnamesById.TryGetValue(GetNamePartCount(nameRecord), out surnameRecord);
						GivenNamesById.TryGetValue(GetNamePartIndex(nameRecord), out givenRecord);

						Name name = new Name();
						SetNameFlag(name, false);
						// A name record whose short part is 0 is also marked primary, so a person
						// can end up with more than one primary name.
						SetNameIsPrimary(name, GetNamePartShort(nameRecord) == 0);
						SetNamePrefix(name, (string)LoadTaskById(nameRecord.Prefix.Value));
						SetNameNames(name, (string)LoadTaskById(givenRecord != null ? givenRecord.GivenName.Value : null));
						SetNameSurname(name, (string)LoadTaskById(surnameRecord != null ? surnameRecord.Surname.Value : null));
						SetNameSuffix(name, ApplyTextReplacements(GetNameSuffixText(nameRecord).Value));
						AddCitations(GetNameCitations(name), GetNamePartRank(nameRecord), 10);
						// The flag is set false at creation and switched to true only after all
						// fields and citations are filled in.
						SetNameFlag(name, true);
						AddNameToCollection((Telvozo.MyFamilyTree.NameCollection)GetPersonNames(person), name);
					}
				}

				DateTime lastSaved;
				// A format resource combines the revision and the collection value into a string,
				// which is then parsed with an exact format. If parsing fails, LastSaved stays
				// unset.
				if (DateTime.TryParseExact(FormatWithFourArguments(GetInvariantCulture(), GetResourceString(13630), record.Revision, GetPersonCollection(record)), StringTable.GetString(105642), GetInvariantDateInfo(), DateTimeStyles.None, out lastSaved))
				{
					SetLastSaved(person, lastSaved);
				}

				EventRecord eventRecord;
				// A details fact is added only when this person has an event record whose fact
				// kind is 1.
				if (EventsById.TryGetValue(GetPersonId(record), out eventRecord) && GetFactKind(eventRecord) == 1)
				{
					Fact detailsFact = new Fact { Tag = (string)GetResourceString(99558) };
					SetFactIsPrimary(detailsFact, true);
					SetFactDetails(detailsFact, (string)LoadTaskById(GetFactValueText(eventRecord).Value));
					((Collection<Fact>)GetPersonFacts(person)).Add(detailsFact);
				}

				if (!IsBlankString(GetPersonMedicalText(record).Value))
				{
					Fact medicalFact = new Fact();
					SetFactTag(medicalFact, StringTable.GetString(37440));
					SetFactIsPrimary(medicalFact, true);
					SetFactDetails(medicalFact, (string)LoadTaskById(record.Medical.Value));
					((Collection<Fact>)GetPersonFacts(person)).Add(medicalFact);
				}

				// All four places are built up front because some are used twice: once in the
				// living check and once when the fact is created.
				Place eventPlace = (Place)RunBuildPlace(GetPersonCountA(record));
				Place burialPlace = BuildPlace(GetPersonCountB(record));
				Place baptismPlace = BuildPlace(GetPersonCountC(record));
				Place confirmationPlace = BuildPlace(record.ConfirmationTranscriptId);
				string baptismTemple = (string)LoadPersonById(record.BaptismTranscriptId);
				string endowTemple = (string)LoadPersonById(record.EndowTempleId);
				string confirmationTemple = (string)LoadPersonById(GetPersonCountD(record));
				string description = GetDescription(GetPersonCountE(record));
				string deathCause = (string)GetPersonFlagObject(record);

				// Birth and death are always filled in. The facts after them are added only when
				// HasMatchingNote accepts their place and strings.
				person.Birth.FactDate = ParseCustomDate(record.BirthDate, 0);
				SetFactPlace((Telvozo.MyFamilyTree.Fact)GetPersonBirth(person), (Telvozo.MyFamilyTree.Place)RunBuildPlace(record.BirthPlaceId));
				SetFactAddress(person.Birth, (Telvozo.MyFamilyTree.Address)LoadFactById(GetPersonCountF(record)));
				AddMultimedia(person.Birth, record.IndividualRef, 1);
				AddCitations(GetFactCitations((Telvozo.MyFamilyTree.Fact)GetPersonBirth(person)), record.IndividualRef, 2);
				SaveText(GetPersonBirth(person), GetPersonTextJ(record));
				// Each SaveThreeInts call passes a different leading code: 1 for birth, 3 for
				// death, 2 for the event fact and 4 for burial.
				SaveThreeInts(GetPersonBirth(person), 1, record.ID, record.IndividualRef);

				((Fact)GetPersonDeath(person)).FactDate = ParseCustomDate(GetPersonDeathDate(record), 0);
				SetFactPlace((Telvozo.MyFamilyTree.Fact)GetPersonDeath(person), (Telvozo.MyFamilyTree.Place)RunBuildPlace(record.DeathPlaceId));
				((Fact)GetPersonDeath(person)).Address = (Address)LoadFactById(GetPersonCountG(record));
				SetFactCause((Telvozo.MyFamilyTree.Fact)GetPersonDeath(person), deathCause);
				AddMultimedia(GetPersonDeath(person), GetPersonRank(record), 3);
				AddCitations(GetFactCitations((Telvozo.MyFamilyTree.Fact)GetPersonDeath(person)), GetPersonRank(record), 4);
				SaveText(GetPersonDeath(person), record.DeathNote);
				SaveThreeInts(person.Death, 3, GetPersonId(record), record.IndividualRef);

				// Any death place, date or cause, or any burial place or date accepted here,
				// overrides the living value set from flag Z.
				if (HasMatchingNote(GetFactPlace((Telvozo.MyFamilyTree.Fact)GetPersonDeath(person)), new string[] { (string)GetPersonDeathDate(record), deathCause })
					|| HasMatchingNote(burialPlace, new string[] { record.BurialDate }))
				{
					SetPersonIsLiving(person, false);
				}

				// The event fact's date and its HasMatchingNote check both come from the same
				// GetPersonPlaces value.
				if (HasMatchingNote(eventPlace, new string[] { (string)GetPersonPlaces(record) }))
				{
					Fact eventFact = new Fact();
					SetFactTag(eventFact, StringTable.GetString(39526));
					eventFact.IsPrimary = true;
					eventFact.FactDate = ParseCustomDate(GetPersonPlaces(record), 0);
					SetFactPlace(eventFact, eventPlace);
					SetFactAddress(eventFact, LoadAddress(GetPersonCountH(record)));
					AddMultimedia(eventFact, GetPersonRank(record), 2);
					AddCitations(GetFactCitations(eventFact), GetPersonRank(record), 3);
					SaveText(eventFact, GetPersonTextK(record));
					SaveThreeInts(eventFact, 2, GetPersonId(record), record.IndividualRef);
					((Collection<Fact>)GetPersonFacts(person)).Add(eventFact);
				}

				if (HasMatchingNote(burialPlace, new string[] { (string)GetPersonCwpo(record) }))
				{
					Fact burialFact = new Fact();
					// The Cremated flag selects which of two resource strings becomes the burial
					// fact's tag.
					burialFact.Tag = (string)(record.Cremated ? GetResourceString(43916) : GetResourceString(39608));
					SetFactIsPrimary(burialFact, true);
					SetFactDate(burialFact, ParseCustomDate(GetPersonCwpo(record), 0));
					SetFactPlace(burialFact, burialPlace);
					SetFactAddress(burialFact, LoadAddress(record.BurialAddressId));
					AddCitations(GetFactCitations(burialFact), GetPersonRank(record), 5);
					AddNotes(burialFact, GetPersonTextL(record));
					SaveThreeInts(burialFact, 4, record.ID, record.IndividualRef);
					person.Facts.Add(burialFact);
				}

				// The place argument is null, so only the date and the temple strings decide
				// whether the endowment fact is added.
				if (HasMatchingNote(null, new string[] { record.EndowDate, endowTemple }))
				{
					Fact endowFact = new Fact
					{
						Tag = (string)GetResourceString(57840),
						ReligiousAffiliation = (string)GetResourceString(38654),
						IsPrimary = true
					};
					SetFactDate(endowFact, ParseCustomDate(GetPersonCwqo(record), GetPersonByteB(record)));
					SetFactTemple(endowFact, (string)SerializeObject(endowTemple));
					AddCitations(GetFactCitations(endowFact), record.IndividualRef, 16);
					SaveText(endowFact, record.EndowNotes);
					((Collection<Fact>)GetPersonFacts(person)).Add(endowFact);
				}

				if (HasMatchingNote(baptismPlace, new string[] { (string)GetPersonCwqa(record), baptismTemple }))
				{
					Fact baptismFact = new Fact();
					SetFactTag(baptismFact, GetResourceString(57816));
					SetFactAffiliation(baptismFact, StringTable.GetString(38654));
					SetFactIsPrimary(baptismFact, true);
					SetFactDate(baptismFact, ParseCustomDate(record.BaptismDate, GetPersonByteC(record)));
					// Kind 0 sets the place and kind 1 sets the temple. Any other kind sets
					// neither, but the fact is still added with its date and citations.
					byte baptismKind = GetPersonByteD(record);
					if (baptismKind == 0)
					{
						SetFactPlace(baptismFact, baptismPlace);
					}
					else if (baptismKind == 1)
					{
						SetFactTemple(baptismFact, (string)SerializeObject(baptismTemple));
					}
					AddCitations(GetFactCitations(baptismFact), GetPersonRank(record), 15);
					SaveText(baptismFact, GetPersonTextM(record));
					((Collection<Fact>)GetPersonFacts(person)).Add(baptismFact);
				}

				if (HasMatchingNote(null, new string[] { (string)GetPersonCwqk(record), description }))
				{
					Fact ordinanceFact = new Fact();
					SetFactTag(ordinanceFact, GetResourceString(98260));
					SetFactAffiliation(ordinanceFact, GetResourceString(38654));
					SetFactIsPrimary(ordinanceFact, true);
					ordinanceFact.FactDate = ParseCustomDate(GetPersonCwqk(record), record.ConfirmationStatus);
					// Unlike the other temple values, which go through SerializeObject, the
					// description is passed through TextMap.Translate.
					SetFactTemple(ordinanceFact, TextMap.Translate(description));
					AddCitations(GetFactCitations(ordinanceFact), GetPersonRank(record), 27);
					SaveText(ordinanceFact, GetPersonTextN(record));
					((Collection<Fact>)GetPersonFacts(person)).Add(ordinanceFact);
				}

				// Confirmation mirrors baptism: a date status byte, and a kind byte that chooses
				// between place and temple.
				if (HasMatchingNote(confirmationPlace, new string[] { record.ConfirmationDate, confirmationTemple }))
				{
					Fact confirmationFact = new Fact();
					SetFactTag(confirmationFact, StringTable.GetString(57828));
					SetFactAffiliation(confirmationFact, StringTable.GetString(38654));
					SetFactIsPrimary(confirmationFact, true);
					SetFactDate(confirmationFact, ParseCustomDate(GetPersonCwqf(record), GetPersonByteE(record)));
					byte confirmationKind = record.ConfirmationKind;
					if (confirmationKind == 0)
					{
						SetFactPlace(confirmationFact, confirmationPlace);
					}
					else if (confirmationKind == 1)
					{
						SetFactTemple(confirmationFact, (string)SerializeObject(confirmationTemple));
					}
					AddCitations(GetFactCitations(confirmationFact), record.IndividualRef, 26);
					AddNotes(confirmationFact, GetPersonTextO(record));
					((Collection<Fact>)GetPersonFacts(person)).Add(confirmationFact);
				}

				// Stored facts for this record are appended only when they pass IsNotFamilyFact.
				IEnumerable<Fact> facts = LoadFacts(record.ID, GetPersonRank(record), 0);
				CollectionUtilities.CollectionExtensions.AddRange<Fact>((ICollection<Fact>)GetPersonFacts(person), facts.Where(DelegateCache.FuncParsers.IsNotFamilyFact));
				SetPersonStory(person, (Telvozo.MyFamilyTree.Story)RunBuildStory(GetPersonRank(record)));
				AddMultimedia(person, record.IndividualRef, 0);
				// Two SaveText calls attach two separate note fields to the person.
				SaveText(person, record.Notes);
				SaveText(person, GetPersonTextP(record));

				Address address = (Address)LoadFactById(GetPersonCountI(record));
				// The address fact is added only when the loaded address is not empty.
				if (!IsAddressEmpty(address))
				{
					Fact addressFact = new Fact();
					SetFactTag(addressFact, StringTable.GetString(37260));
					SetFactAddress(addressFact, address);
					SetFactIsPrimary(addressFact, true);
					((Collection<Fact>)GetPersonFacts(person)).Add(addressFact);
				}

				// Code 0 attaches the person-level citations, as opposed to the numbered codes
				// used for names and facts above.
				AddCitations(GetPersonCitations(person), GetPersonRank(record), 0);
				RunImportDnaData(person, record.DNA);
				// The nine flags are copied one for one from the record to the person, some
				// through setters and some through properties.
				person.Flag1 = GetPersonFlag1(record);
				SetPersonFlag2(person, GetPersonFlag2(record));
				SetPersonFlag3(person, GetPersonFlag3(record));
				SetPersonFlag4(person, GetPersonFlag4(record));
				person.Flag5 = GetPersonFlag5(record);
				SetPersonFlag6(person, record.CustomFlag6);
				SetPersonFlag7(person, GetPersonFlag7(record));
				SetPersonFlag8(person, GetPersonFlag8(record));
				person.Flag9 = record.CustomFlag9;
				((DataCollection)LockObject).PeopleCollection.AddWithoutUpdate(person);
			}
		}
	}
}
