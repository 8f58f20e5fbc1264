/*
 * Turns each individual record in IndividualsByAddress into a person in
 * DataCollection.PeopleCollection, skipping records that are flagged or blank. For each record it
 * first reads the linked records and serialized values, keyed by tag fields of the individual
 * record, using ReadRecord and Deserialize. From those it builds the person's names, sex, birth,
 * death, residence, custom id, medical, height, weight and event facts. Each person is then added
 * without an update, and NotesByAddress maps the record's address to the new person's object id.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using App.Genealogy;

namespace FamilyTree.Storage
{
	/// <summary>
	/// Functions for reading the individual records of the database into the family tree.
	/// </summary>
	internal partial class FamilyTreeBuilder
	{
		/// <summary>
		/// Reads the individual records and adds a person to the family tree for each of them.
		/// </summary>
		private static void LoadPersons()
		{
			foreach (KeyValuePair<uint, FamilyTree2.Repository2> kp in IndividualsByAddress)
			{
				// The key kp.Key is the record's address; it is used again as the NotesByAddress
				// key when the person is stored.
				FamilyTree2.Repository2 pr = kp.Value;

				// Skip flagged and empty records...
				bool flagged = (GetIndividualKind(pr) & 16) != 0;
				// A record counts as empty only when every listed value holds its blank value: the
				// source and Field2 are both 2, and all other fields, the three stamp words and
				// the first name byte are zero. A single non-zero value keeps the record.
				bool empty = GetIndividualSource(pr) == 2u && pr.Field2() == 2u
					&& GetIndividualSourceCount(pr) == 0u && pr.Field4() == 0u
					&& GetIndividualAddressValue(pr) == 0u && GetIndividualAttachments(pr) == 0u
					&& GetIndividualSize(pr) == 0u && GetNodeTagA(pr) == 0u
					&& GetNodeTagB(pr) == 0u && GetNodeTagC(pr) == 0u
					&& GetNodeTagD(pr) == 0u && GetIndividualField(pr) == 0u
					&& GetNodeTagE(pr) == 0u && GetNodeTagF(pr) == 0u
					&& ((uint[])GetIndividualStamp(pr))[0] == 0u
					&& ((uint[])GetIndividualStamp(pr))[1] == 0u
					&& ((uint[])GetIndividualStamp(pr))[2] == 0u
					&& pr.Field16()[3] == 0u && pr.Field17() == 0u
					&& ((byte[])GetNodeName(pr))[0] == 0
					&& pr.Field14() == 0u;
				// Bit 16 of the kind marks a flagged record, and flagged records are dropped
				// whatever their contents.
				if (flagged | empty)
					continue;

				// Sex code: 1 is male, 2 is female...
				int ce = (GetIndividualKind(pr) & 96) >> 5;

				// Read the records that belong to the individual...
				FamilyTree2.Ordinance pp = (FamilyTree2.Ordinance)ReadRecord<FamilyTree2.Ordinance>(GetNodeTagA(pr));
				// A tag of zero or a missing record can leave these null; every later access uses
				// ?. or ?? so a missing part is passed on as null instead of failing.
				FamilyTree2.Pedigree ps = (FamilyTree2.Pedigree)ReadRecord<FamilyTree2.Pedigree>(GetNodeTagB(pr));
				FamilyTree2.Census pcs = (FamilyTree2.Census)ReadRecord<FamilyTree2.Census>(GetNodeTagC(pr));
				FamilyTree2.Geography pc = (FamilyTree2.Geography)ReadRecord<FamilyTree2.Geography>(pr.Field11());
				FamilyTree2.Alias pb = (FamilyTree2.Alias)ReadRecord<FamilyTree2.Alias>(GetIndividualField(pr));
				FamilyTree2.Rating pn = (FamilyTree2.Rating)ReadRecord<FamilyTree2.Rating>(GetNodeTagG(pr));
				// The schedule and association records are found through fields of the rating
				// record pn, so they can only be read after pn and are null when pn is.
				FamilyTree2.Schedule pnr = (FamilyTree2.Schedule)ReadRecord<FamilyTree2.Schedule>(pn?.Field1());
				FamilyTree2.Association2 pnk = (FamilyTree2.Association2)ReadRecord<FamilyTree2.Association2>(pn?.Field2());

				// Read the name citation and the residence...
				FamilyTree2.Citation pnc = (FamilyTree2.Citation)Deserialize<FamilyTree2.Citation>(ps?.Field14());
				// The residence is deserialized from the address value of the individual record
				// itself, not from a linked record.
				FamilyTree2.Address pa = (FamilyTree2.Address)Deserialize<FamilyTree2.Address>(GetIndividualAddressValue(pr));

				// Read cause of death and medical info...
				string psn = (string)Deserialize<string>(pc?.Field3());
				// Cause of death, medical text and their citations come from the geography record
				// pc; each text has its own citation field.
				FamilyTree2.Citation pmc = (FamilyTree2.Citation)Deserialize<FamilyTree2.Citation>(pc?.Field4());
				string psm = (string)Deserialize<string>(pc?.Medical);
				FamilyTree2.Citation psc = (FamilyTree2.Citation)Deserialize<FamilyTree2.Citation>(pc?.Field6());
				if (pc?.Field9() != null) ReadString(pc?.Field9(), 0, null);

				// Process some basic info from the table...
				float ai_height = (pc?.Height ?? 0) / 100.0f;
				// Stored integers are scaled, so a height of 17500 becomes 175.0 and a weight of
				// 72500 becomes 72.5; a missing pc gives 0, and no fact is written for it.
				float ai_weight = (pc?.Field8() ?? 0) / 1000.0f;

				// Facts read from the rating record come first in af, and the thirteen fixed
				// events are appended after them.
				List<FamilyTree2.Fact> af = ReadFacts(pn?.Facts);

				// Birth and death...
				Telvozo.MyFamilyTree.Fact pbf = CreateFact(GetIndividualSource(pr), pnr?.Field1(), pr.Field3(), pc?.Field1(), null, 8, true, LookupString(55496));
				// Birth uses kind 8 and death kind 9, and each draws on a parallel field of the
				// record, the schedule and pc.
				Telvozo.MyFamilyTree.Fact pdf = CreateFact(GetNodeTagH(pr), pnr?.Field2(), GetNodeTagI(pr), pc?.Field2(), null, 9, true, Localization3.StringTable.GetString(55496));

				// Other events...
				FamilyTree2.Fact f10 = CreateFact(pp?.Field1(), pnr?.Field3(), pp?.Field8(), pcs?.Field1(), 10, false);
				// Each fixed event pairs the same-position fields of pp or ps with the matching
				// schedule or association field and census field, and carries kind codes 10
				// through 22 in order.
				FamilyTree2.Fact f11 = CreateFact(pp?.Field2(), pnr?.Field4(), pp?.Field9(), pcs?.Field2(), 11, false);
				FamilyTree2.Fact f12 = CreateFact(pp?.Field3(), pnr?.Field5(), pp?.Field10(), pcs?.Field3(), 12, false);
				FamilyTree2.Fact f13 = CreateFact(pp?.Field4(), pnr?.Field6(), pp?.Field11(), pcs?.Field4(), 13, false);
				FamilyTree2.Fact f14 = CreateFact(pp?.Field5(), pnr?.Field7(), pp?.Field12(), pcs?.Field5(), 14, false);
				FamilyTree2.Fact f15 = CreateFact(pp?.Field6(), pnr?.Field8(), pp?.Field13(), pcs?.Field6(), 15, false);
				FamilyTree2.Fact f16 = CreateFact(pp?.Field7(), pnr?.Field9(), pp?.Field14(), pcs?.Field7(), 16, false);
				FamilyTree2.Fact f17 = CreateFact(ps?.Field1(), pnr?.Field10(), ps?.Field7(), pcs?.Field8(), 17, false);
				FamilyTree2.Fact f18 = CreateFact(ps?.Field2(), pnr?.Field11(), ps?.Field8(), pcs?.Field9(), 18, false);
				FamilyTree2.Fact f19 = CreateFact(ps?.Field3(), pnr?.Field12(), ps?.Field9(), pcs?.Field10(), 19, false);
				FamilyTree2.Fact f20 = CreateFact(ps?.Field4(), pnr?.Field13(), ps?.Field10(), pcs?.Field11(), 20, false);
				FamilyTree2.Fact f21 = CreateFact(ps?.Field5(), pnk?.Field1(), ps?.Field11(), pcs?.Field12(), 21, false);
				FamilyTree2.Fact f22 = CreateFact(ps?.Field6(), pnk?.Field2(), ps?.Field12(), pcs?.Field13(), 22, false);
				af.Add(f10);
				af.Add(f11);
				af.Add(f12);
				af.Add(f13);
				af.Add(f14);
				af.Add(f15);
				af.Add(f16);
				af.Add(f17);
				af.Add(f18);
				af.Add(f19);
				af.Add(f20);
				af.Add(f21);
				af.Add(f22);

				// Construct the person...
				List<FamilyTree2.Media2> pmd = ReadCitations(GetIndividualAttachments(pr));
				// The person starts empty and is filled step by step below; it is stored only at
				// the end of the loop body.
				Telvozo.MyFamilyTree.Person pms = (Telvozo.MyFamilyTree.Person)CreateEmptyPerson();

				// Story note and multimedia...
				if (pmd != null && GetSourceCount(pmd) > 0)
				{
					// Only the first attachment is read as the story note, while the loop below
					// scans every attachment, the first included, for media names.
					Telvozo.MyFamilyTree.Note pno = (Telvozo.MyFamilyTree.Note)RunReadNote(pmd[0]);
					SetFlatNoteText(GetStoryImport(pms.Story), GetFlatNoteText(pno));
					SetFlatNoteFormat(GetStoryImport(GetPersonStory(pms)), LookupString(14472));
				}
				foreach (FamilyTree2.Media2 media in pmd)
				{
					// Blank media names are not added, so an attachment with no usable name leaves
					// Multimedia unchanged.
					string mn = ExtractMedia(media);
					if (!IsBlankString(mn))
						pms.Multimedia.Add(mn);
				}

				// Residence...
				Telvozo.MyFamilyTree.Address pad = (Telvozo.MyFamilyTree.Address)RunBuildAddress(pa);
				// A residence fact is added only when the built address has content, and it is
				// marked primary.
				if (!pad.IsEmpty)
				{
					Telvozo.MyFamilyTree.Fact paf = new Telvozo.MyFamilyTree.Fact();
					SetFactTag(paf, LookupString(37260));
					paf.Address = pad;
					SetFactIsPrimary(paf, true);
					((Collection<Telvozo.MyFamilyTree.Fact>)GetPersonFacts(pms)).Add(paf);
				}

				// Primary name...
				string given, middle, surname, suffix;
				GetName(pr?.Name, pr?.Field7(), out given, out middle, out surname, out suffix);

				// Alias name...
				string akaGiven, akaMiddle, akaSurname, akaSuffix;
				// The alias is taken from the alias record pb; only its returned string decides
				// whether an alias name is added.
				string aka = GetName(pb?.AKA, pb?.Field3(), out akaGiven, out akaMiddle, out akaSurname, out akaSuffix);

				// Given and middle names go through the same localized format as the alias at 146,
				// and the result is trimmed, which matters when a part is empty.
				SetNameNames(GetPersonPrimaryName(pms), TrimString(FormatWithFourArgs(GetInvariantCulture(), LookupString(45112), given, middle, ' ')));
				pms.PrimaryName.Surname = surname;
				SetNameSuffix(GetPersonPrimaryName(pms), suffix);
				AddCitation(GetNameCitations(GetPersonPrimaryName(pms)), RunBuildCitation(pnc));
				if (!IsBlankString(aka))
				{
					Telvozo.MyFamilyTree.Name pan = new Telvozo.MyFamilyTree.Name();
					SetNameNames(pan, TrimString(string.Format((System.IFormatProvider)GetInvariantCulture(), Localization3.StringTable.GetString(45112), akaGiven, akaMiddle, ' ')));
					SetNameSurname(pan, akaSurname);
					SetNameSuffix(pan, akaSuffix);
					SetNameType(pan, Telvozo.MyFamilyTree.NameType.Aka);
					((Telvozo.MyFamilyTree.NameCollection)GetPersonNames(pms)).Add(pan);
					// The alias is typed Aka, and its flag is set after it has been added to the
					// person's names.
					SetNameFlag(pan, true);
				}

				// Sex...
				SetPersonBiology(pms, new Telvozo.MyFamilyTree.Biology());
				Telvozo.MyFamilyTree.Biology pbi = (Telvozo.MyFamilyTree.Biology)GetPersonBiology(pms);
				Telvozo.MyFamilyTree.Sex sex;
				// The sex code is bits 5 and 6 of the kind, so a kind of 64 gives (64 & 96) >> 5 =
				// 2, which is Female; codes 0 and 3 fall to NotYetKnown.
				if (ce == 1)
					sex = Telvozo.MyFamilyTree.Sex.Male;
				else if (ce == 2)
					sex = Telvozo.MyFamilyTree.Sex.Female;
				else
					sex = Telvozo.MyFamilyTree.Sex.NotYetKnown;
				SetBiologySex(pbi, sex);

				// Birth...
				if (pbf != null)
				{
					((Telvozo.MyFamilyTree.Fact)GetPersonBirth(pms)).FactDate = (Telvozo.MyFamilyTree.CustomDate)GetFactDate(pbf);
					// Date, place details and citations are copied into the person's existing
					// birth fact; when pbf is null the birth fact is left as created.
					SetFactPlaceDetails(GetPersonBirth(pms), GetFactPlaceDetails(pbf));
					((Telvozo.MyFamilyTree.CitationCollection)GetFactCitations(GetPersonBirth(pms))).AddRange((Telvozo.MyFamilyTree.CitationCollection)GetFactCitations(pbf));
				}

				// Death...
				if (pdf != null)
				{
					// A death fact marks the person as not living, and cause-of-death data at 197
					// does the same, so either one is enough.
					SetPersonIsLiving(pms, false);
					((Telvozo.MyFamilyTree.Fact)GetPersonDeath(pms)).FactDate = (Telvozo.MyFamilyTree.CustomDate)GetFactDate(pdf);
					SetFactPlaceDetails(GetPersonDeath(pms), GetFactPlaceDetails(pdf));
					MergeCitations(GetFactCitations(GetPersonDeath(pms)), GetFactCitations(pdf));
				}

				// User reference number...
				if (pc?.Field9() != null)
				{
					// The user reference string is read again here and stored as a custom id of
					// the UserReferenceNumber kind.
					string nn = ReadString(pc?.Field9(), 0, null);
					Telvozo.MyFamilyTree.CustomUniqueId pid = new Telvozo.MyFamilyTree.CustomUniqueId();
					SetUniqueId(pid, nn);
					SetUniqueIdType(pid, LookupString(38608));
					SetUniqueIdKind(pid, Telvozo.MyFamilyTree.IdKind.UserReferenceNumber);
					pms.CustomIds.Add(pid);
				}

				// Cause of death...
				if (pc != null && (pc.Field3() > 0u || pc.Field4() > 0u))
				{
					// The test passes when either the cause text field or its citation field is
					// non-zero, so psn may be null when only a citation exists.
					SetPersonIsLiving(pms, false);
					pms.Death.Cause = psn;
					((Telvozo.MyFamilyTree.Fact)GetPersonDeath(pms)).Citations.Add(BuildCitation(pmc));
				}

				// Medical info...
				if (pc != null && (pc.Medical > 0u || pc.Field6() > 0u))
				{
					// The medical fact follows the same rule, being written when either the text
					// field or its citation field is non-zero.
					Telvozo.MyFamilyTree.Fact ast = new Telvozo.MyFamilyTree.Fact
					{
						Tag = Localization3.StringTable.GetString(37440)
					};
					SetFactDetails(ast, psm);
					AddCitation(GetFactCitations(ast), RunBuildCitation(psc));
					((Collection<Telvozo.MyFamilyTree.Fact>)GetPersonFacts(pms)).Add(ast);
				}

				// Height and weight...
				if (ai_height > 0)
				{
					Telvozo.MyFamilyTree.Fact aa = new Telvozo.MyFamilyTree.Fact
					{
						Tag = (string)LookupString(37326)
					};
					SetFactDetails(aa, FormatWithThreeArgs(System.Globalization.CultureInfo.InvariantCulture, LookupString(86384), ai_height));
					((Collection<Telvozo.MyFamilyTree.Fact>)GetPersonFacts(pms)).Add(aa);
				}
				// The weight fact mirrors the height fact, with its own tag and format string, and
				// both format the value with the invariant culture.
				if (ai_weight > 0)
				{
					Telvozo.MyFamilyTree.Fact aw = new Telvozo.MyFamilyTree.Fact();
					SetFactTag(aw, LookupString(37352));
					SetFactDetails(aw, string.Format((System.IFormatProvider)GetInvariantCulture(), Localization3.StringTable.GetString(86398), ai_weight));
					((Collection<Telvozo.MyFamilyTree.Fact>)GetPersonFacts(pms)).Add(aw);
				}

				// Events...
				if (af != null)
				{
					foreach (FamilyTree2.Fact mp in af)
					{
						// Every collected fact, read or fixed, is mapped to the output fact type
						// here; results that come back null are not added.
						Telvozo.MyFamilyTree.Fact pf = CreateFact(GetFactFirstKey(mp), mp.Field2(), GetFactPlace(mp), GetFactSource(mp), GetFactKind(mp), mp.Field6(), IsPrimaryFact(mp), LookupString(55496));
						if (pf != null)
							((Collection<Telvozo.MyFamilyTree.Fact>)GetPersonFacts(pms)).Add(pf);
					}
				}

				// Import the record...
				((Telvozo.MyFamilyTree.DataCollection)DataCollection).PeopleCollection.AddWithoutUpdate(pms);
				// The person is added with AddWithoutUpdate, and its object id is stored under the
				// record's address so that address can later be turned into this person.
				NotesByAddress.Add(kp.Key, (string)GetObjectId(pms));
			}
		}
	}
}
