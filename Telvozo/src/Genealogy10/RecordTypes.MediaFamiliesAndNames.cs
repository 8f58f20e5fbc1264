/*
 * Imports media files, family units and name records from static lookup dictionaries into the
 * DataCollection reached through LockObject. ImportMediaFiles turns picture relation records into
 * packaged files and records each file's object id in NameByPair. ImportFamilies resolves spouses
 * and children through NameById and the people collection, adds a couple per family, then links
 * children and adds sealing facts. ImportNames fills a name collection for one owner id and
 * guarantees it ends non-empty. Spouses missing from the people collection are replaced by blank
 * persons, and missing children are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Genealogy10 {
	internal partial class RecordTypes {
		private static void ImportMediaFiles() {
			// Two filtered passes over PictureRelationsById feed this list. Item1 of each tuple is
			// a folder id looked up in ImagePathsById, Item2 is joined onto that folder's path,
			// Item3 is the record, and Item4 is the second half of the NameByPair key.
			List<Tuple<int, string, PictureRelationRecord, int>> files = new List<Tuple<int, string, PictureRelationRecord, int>>();
			files.AddRange(PictureRelationsById.Values.Where(DelegateCache.FuncParsers.IsNotLinkedPictureRelationRecord).Select(DelegateCache.FuncParsers.TuplePictureRelationRecord));
			files.AddRange(PictureRelationsById.Values.Where(DelegateCache.FuncParsers.IsNotUnlinkedPictureRelationRecord).Select(DelegateCache.FuncParsers.TuplePictureRelationRecordAlt));
			// Tuples are reduced by the Tuple<int, string> key from TupleToPairItems, so tuples
			// sharing a key, even from different passes, produce at most one packaged file.
			using (IEnumerator<Tuple<int, string, PictureRelationRecord, int>> enumerator = Core.Linq.SequenceExtensions.DistinctBy<Tuple<int, string, PictureRelationRecord, int>, Tuple<int, string>>(files, DelegateCache.FuncParsers.TupleToPairItems).GetEnumerator()) {
				while (MoveNextEnumerator(enumerator)) {
					Tuple<int, string, PictureRelationRecord, int> entry = enumerator.Current;
					PictureRelationRecord item = entry.Item3;
					ImagePathRecord folder;
					// An unknown folder id skips the entry, but a folder that is present and null
					// falls through to an empty path.
					if (!ImagePathsById.TryGetValue(entry.Item1, out folder)) {
						continue;
					}
					string path = folder == null ? null : folder.Path;
					if (path == null) {
						path = string.Empty;
					}
					// Placeholder tokens from the resource table are replaced ordinally: first
					// with the base folder's directory, then with the user's Personal folder path.
					path = ReplaceWith(path, GetResourceString(105674), GetDirectoryPath((string)BaseFolder), StringComparison.Ordinal);
					path = ReplaceWith(path, GetResourceString(105718), GetSpecialFolderPath(Environment.SpecialFolder.Personal), StringComparison.Ordinal);
					ClassRecord folderSetting;
					// The third replacement runs only when ClassRecordsByName holds the named
					// setting record, and it substitutes that record's Setting value.
					if (ClassRecordsByName.TryGetValue((string)GetResourceString(105750), out folderSetting)) {
						path = ReplaceWith(path, Localization3.StringTable.cwao(105768), folderSetting.Setting, StringComparison.Ordinal);
					}
					// A null result skips the record entirely, so nothing is added to NameByPair
					// or PackagedFileCollection for it.
					Telvozo.MyFamilyTree.PackagedFile packagedFile = PackagedFileHelpers.PackagedFileUtil.CreatePackagedFile(CombinePaths(path, entry.Item2), LockObject, SourcePaths, null, null);
					if (packagedFile == null) {
						continue;
					}
					App.Values.TextValue text = GetPackageCaption(item);
					SetPackageTitle(packagedFile.Properties, (string)LoadTaskById(text.Value));
					object properties = GetPackageProperties(packagedFile);
					text = GetPackageDescription(item);
					SetPackageDescription((Telvozo.MyFamilyTree.PackagedFileProperties)properties, (string)LoadTaskById(text.Value));
					// A custom id is added only when FilingRef is non-blank. Its Id value comes
					// from GetPackageTextU rather than from FilingRef.
					text = item.FilingRef;
					if (!string.IsNullOrWhiteSpace(text.Value)) {
						System.Collections.ObjectModel.ObservableCollection<Telvozo.MyFamilyTree.CustomUniqueId> customIds = GetPackageProperties(packagedFile).CustomIds;
						Telvozo.MyFamilyTree.CustomUniqueId customId = new Telvozo.MyFamilyTree.CustomUniqueId();
						text = GetPackageTextU(item);
						customId.Id = (string)LoadTaskById(text.Value);
						SetUniqueIdType(customId, GetResourceString(78834));
						customIds.Add(customId);
					}
					bool isValidDate;
					SetPackageDate(GetPackageProperties(packagedFile), DateParsing2.DateParser.ParseDateText((string)GetPackageDate(item), out isValidDate));
					// The pair (GetPackageCount(item), Item4) maps to the file's object id. It is
					// recorded before the file joins PackagedFileCollection.
					NameByPair.Add(Tuple.Create<int, int>(GetPackageCount(item), entry.Item4), (string)GetObjectId(packagedFile));
					((Telvozo.MyFamilyTree.DataCollection)LockObject).PackagedFileCollection.Add(packagedFile);
				}
			}
		}
		/// <summary>
		/// Converts every family unit into a couple with family facts, then links that family's
		/// children and adds their sealing facts.
		/// </summary>
		private static void ImportFamilies() {
			foreach (FamilyRecord family in FamilyUnits.Values) {
				ImportState state = new ImportState();
				state.Citation = family;
				// Families whose two spouse ids are both zero are skipped completely, children
				// included.
				if (GetMarriageCountA(family) == 0 && GetMarriageCountB(family) == 0) {
					continue;
				}
				Telvozo.MyFamilyTree.Person husband = null;
				string husbandKey;
				// A nonzero id with no NameById entry, or no match in PeopleCollection, leaves
				// husband null. A blank male is supplied further down.
				if (GetMarriageCountA(family) != 0 && NameById.TryGetValue(GetMarriageCountA(family), out husbandKey)) {
					husband = ((Telvozo.MyFamilyTree.DataCollection)LockObject).PeopleCollection.Find(husbandKey, null);
				}
				Telvozo.MyFamilyTree.Person wife = null;
				string wifeKey;
				if (GetMarriageCountB(family) != 0 && NameById.TryGetValue(family.WifeRecordId, out wifeKey)) {
					wife = ((Telvozo.MyFamilyTree.DataCollection)LockObject).PeopleCollection.Find(wifeKey, null);
				}
				// The type defaults to Marriage. Only the three recognised status texts change it,
				// so a missing status record or any other text keeps Marriage.
				Telvozo.MyFamilyTree.SpouseRelationshipType relationship = Telvozo.MyFamilyTree.SpouseRelationshipType.Marriage;
				MaritalStatusRecord relationshipFact;
				if (MaritalStatusesById.TryGetValue(GetMarriageCountC(family), out relationshipFact)) {
					string relationshipText = (string)GetMarriageItem(relationshipFact);
					if (AreStringsEqual(relationshipText, GetResourceString(105814))) {
						relationship = Telvozo.MyFamilyTree.SpouseRelationshipType.NotMarried;
					}
					else if (AreStringsEqual(relationshipText, GetResourceString(105836))) {
						relationship = Telvozo.MyFamilyTree.SpouseRelationshipType.MarriageCommonLaw;
					}
					else if (AreStringsEqual(relationshipText, GetResourceString(103202))) {
						relationship = Telvozo.MyFamilyTree.SpouseRelationshipType.OtherRelationship;
					}
				}
				List<Telvozo.MyFamilyTree.Fact> facts = new List<Telvozo.MyFamilyTree.Fact>();
				Telvozo.MyFamilyTree.Place marriagePlace = (Telvozo.MyFamilyTree.Place)RunBuildPlace(family.MarriagePlace);
				Telvozo.MyFamilyTree.Place sealingTemple = (Telvozo.MyFamilyTree.Place)RunBuildPlace(family.SealingTempleId);
				string sealingDescription = GetDescription(GetMarriageCountD(family));
				// The marriage fact is built only when HasMatchingNote accepts the marriage place
				// together with the marriage date text. Its tag is the formatted relationship
				// type, so, for example, a NotMarried family gets that type's tag.
				if (HasMatchingNote(marriagePlace, new string[] { (string)GetMarriageDate(family) })) {
					Telvozo.MyFamilyTree.Fact marriage = new Telvozo.MyFamilyTree.Fact();
					SetFactIsFamily(marriage, true);
					SetFactTag(marriage, (string)FormatSpouseRelationship(relationship));
					SetFactIsPrimary(marriage, true);
					SetFactDate(marriage, ParseCustomDate(GetMarriageDate(family), 0));
					SetFactPlace(marriage, marriagePlace);
					marriage.Address = LoadAddress(GetMarriageCountE(family));
					AddMultimedia(marriage, family.MarriageRecordId, 20);
					AddCitations(GetFactCitations(marriage), GetMarriageCountF(family), 20);
					AddNotes(marriage, GetMarriageNotes(family));
					AddAssociations(marriage, 21, family.ID, -1);
					facts.Add(marriage);
				}
				// The sealing fact follows the same gate, checking the temple place against the
				// sealing date text and description. Its date is parsed with GetMarriageByte
				// instead of 0.
				if (HasMatchingNote(sealingTemple, new string[] { (string)GetMarriageRecord(family), sealingDescription })) {
					Telvozo.MyFamilyTree.Fact sealing = new Telvozo.MyFamilyTree.Fact();
					SetFactIsFamily(sealing, true);
					SetFactTag(sealing, Localization3.StringTable.cwao(57978));
					SetFactAffiliation(sealing, GetResourceString(38654));
					SetFactIsPrimary(sealing, true);
					SetFactDate(sealing, ParseCustomDate(GetMarriageRecord(family), GetMarriageByte(family)));
					SetFactTemple(sealing, (string)SerializeObject(sealingDescription));
					AddNotes(sealing, GetMarriageTextQ(family));
					AddCitations(GetFactCitations(sealing), GetMarriageCountF(family), 18);
					facts.Add(sealing);
				}
				// Loaded facts that pass IsNotFamilyFactAlt are appended after the marriage and
				// sealing facts.
				IEnumerable<Telvozo.MyFamilyTree.Fact> loadedFacts = LoadFacts(GetMarriageId(family), family.MarriageRecordId, 20);
				facts.AddRange(loadedFacts.Where(DelegateCache.FuncParsers.IsNotFamilyFactAlt));
				// Creating placeholders here ensures that BuildAndAddCouple and the child links
				// below always receive two non-null persons.
				if (husband == null) {
					husband = CreatePersonWithBlankName();
					SetBiologySex(GetPersonBiology(husband), Telvozo.MyFamilyTree.Sex.Male);
					((Telvozo.MyFamilyTree.DataCollection)LockObject).PeopleCollection.AddWithoutUpdate(husband);
				}
				if (wife == null) {
					wife = Telvozo.MyFamilyTree.Person.NewPersonWithEmptyName();
					SetBiologySex(wife.Biology, Telvozo.MyFamilyTree.Sex.Female);
					((Telvozo.MyFamilyTree.DataCollection)LockObject).PeopleCollection.AddWithoutUpdate(wife);
				}
				Telvozo.MyFamilyTree.SpouseRelationshipStatus status;
				// DeriveSpouseStatus derives a status from the facts; a recognised status fact text below
				// overrides it, and any other text keeps the derived value.
				FileIo2.FamilyTreeWriter.DeriveSpouseStatus(facts, IsNotMarried(family), false, null, out status);
				MaritalStatusRecord statusFact;
				if (MaritalStatusesById.TryGetValue(GetMarriageCountC(family), out statusFact)) {
					string statusText = (string)GetMarriageItem(statusFact);
					if (AreStringsEqual(statusText, GetResourceString(105860))) {
						status = Telvozo.MyFamilyTree.SpouseRelationshipStatus.Annulled;
					}
					else if (AreStringsEqual(statusText, GetResourceString(105880))) {
						status = Telvozo.MyFamilyTree.SpouseRelationshipStatus.Divorced;
					}
					else if (statusText == (string)GetResourceString(105900)) {
						status = Telvozo.MyFamilyTree.SpouseRelationshipStatus.Separated;
					}
				}
				// Any positive Private value marks the couple private. For example, 0 stays public
				// and 2 becomes private.
				Telvozo.MyFamilyTree.Privacy privacy = new Telvozo.MyFamilyTree.Privacy();
				SetPrivacyIsPrivate(privacy, family.Private > 0);
				// The couple is added before any child is linked to either spouse.
				FileIo2.FamilyTreeWriter.BuildAndAddCouple(LockObject, husband, wife, status, facts, null, null, null, null, null, privacy, default(DateTime?), null, default(DateTime?), null, null, null, null);
				// state holds this family in Citation and supplies the predicate that selects
				// child entries. ToList fixes that selection before the loop runs.
				foreach (EventEntry child in EventRecords.Values.Where(state.MatchesTypeRecord).ToList()) {
					string childKey;
					// A child without a NameById entry or a matching person is skipped silently.
					if (!NameById.TryGetValue(GetFamilyCountA(child), out childKey)) {
						continue;
					}
					Telvozo.MyFamilyTree.Person childPerson = ((Telvozo.MyFamilyTree.DataCollection)LockObject).PeopleCollection.Find(childKey, null);
					if (childPerson == null) {
						continue;
					}
					LoadFamilyById(GetFamilyCountB(child));
					// Father and mother links each take their own modifier and text, read from
					// separate fields of the child entry.
					ValueTuple<Telvozo.MyFamilyTree.ParentChildModifier, string> fatherLink = GetParentChildModifier(GetFamilyCountC(child));
					ValueTuple<Telvozo.MyFamilyTree.ParentChildModifier, string> motherLink = GetParentChildModifier(GetFamilyCountD(child));
					FileIo2.FamilyTreeWriter.LinkChildToParent(LockObject, husband, childPerson, fatherLink.Item1, fatherLink.Item2, default(DateTime?), default(DateTime?));
					FileIo2.FamilyTreeWriter.LinkChildToParent(LockObject, wife, childPerson, motherLink.Item1, motherLink.Item2, default(DateTime?), default(DateTime?));
					object childTemple = RunBuildPlace(GetFamilyCountE(child));
					string childSealingDescription = GetDescription(GetFamilyCountE(child));
					// Parent links are already made at this point, so failing this check only
					// omits the child's sealing fact.
					if (!HasMatchingNote(childTemple, new string[] { (string)GetFamilyRecord(child), childSealingDescription })) {
						continue;
					}
					Telvozo.MyFamilyTree.Fact childSealing = new Telvozo.MyFamilyTree.Fact();
					SetFactTag(childSealing, GetResourceString(43582));
					childSealing.ReligiousAffiliation = (string)GetResourceString(38654);
					SetFactIsPrimary(childSealing, true);
					SetFactDate(childSealing, ParseCustomDate(GetFamilyRecord(child), GetFamilyByte(child)));
					SetFactTemple(childSealing, Localization2.TextMap.Translate(childSealingDescription));
					// Citations for the child's sealing come from the family's GetMarriageCountF
					// field, not from the child entry.
					AddCitations(GetFactCitations(childSealing), GetMarriageCountF(family), 17);
					SaveText(childSealing, GetFamilyTextF(child));
					childPerson.Facts.Add(childSealing);
				}
			}
		}
		/// <summary>
		/// Adds every NameRecord whose entry id matches ownerId to names, which is expected to be a
		/// NameCollection.
		/// </summary>
		private static void ImportNames(object names, int ownerId) {
			EntryIdMatcher matcher = new EntryIdMatcher();
			matcher.Id = ownerId;
			IEnumerable<NameRecord> records = NameRecords.Values.Where(matcher.MatchesEntryId);
			// Records are added in the order given by the short key from ShortNameRecordAlt.
			foreach (NameRecord record in records.OrderBy<NameRecord, short>(DelegateCache.FuncParsers.ShortNameRecordAlt).ToList()) {
				// A name is primary exactly when GetNamePartShort is 0, so several names, or none,
				// may end up primary.
				Telvozo.MyFamilyTree.Name name = new Telvozo.MyFamilyTree.Name() { IsInitialized = false, IsPrimary = (GetNamePartShort(record) == 0) };
				App.Values.TextValue text = GetNamePrefixText(record);
				// The prefix passes through ApplyTextReplacements, while the given names, surname
				// and suffix go through LoadTaskById.
				name.Prefix = ApplyTextReplacements(text.Value);
				text = record.GivenName;
				SetNameNames(name, (string)LoadTaskById(text.Value));
				text = GetNameSurnameText(record);
				SetNameSurname(name, (string)LoadTaskById(text.Value));
				text = GetNameSuffixText(record);
				SetNameSuffix(name, (string)LoadTaskById(text.Value));
				SaveText(name, GetNoteText(record));
				AddCitations(name.Citations, GetNamePartRank(record), 10);
				SetNameFlag(name, true);
				((Telvozo.MyFamilyTree.NameCollection)names).Add(name);
			}
			// The check covers every name in the collection, including names present before the
			// call. Only an empty collection gets the blank primary name added below, so the
			// collection is never empty afterwards.
			if (((Telvozo.MyFamilyTree.NameCollection)names).Names.Any()) {
				return;
			}
			Telvozo.MyFamilyTree.Name blankName = new Telvozo.MyFamilyTree.Name();
			SetNameFlag(blankName, true);
			SetNameIsPrimary(blankName, true);
			AddNameToCollection((Telvozo.MyFamilyTree.NameCollection)names, blankName);
		}
	}
}
