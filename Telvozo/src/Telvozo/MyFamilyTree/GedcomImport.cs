/*
 * Reads one individual record from a GEDCOM-style line stream into a new Person and stores it in
 * the PeopleCollection of the DataCollection passed as data. ImportPerson starts on the record's
 * own line and moves forward with MoveToNextLine. It sends each level-1 line to a handler by
 * comparing the line's tag, through aevn and aevm, against single ids or groups of ids. Handlers
 * such as ReadEventFact, ParseFact, ReadNames and the family-link importers all work on the same
 * current line held in aesc. The maps aero and aerv are shared across records and link xref
 * strings to ids.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
    internal partial class GedcomImport
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ImportPerson(object data)
        {
            // aevm turns each id in these arrays into a tag, and tagIsAnyOf tests the current tag
            // against a whole set. The sets are tried in the order of the if chain below, so a tag
            // that appears in two sets is handled by the earlier branch.
            int[] eventTagIds = { 46702, 46714, 46678, 46690, 51938, 49346, 46644, 83012, 52022, 22416, 51986, 46666, 52046, 51950, 51962, 51998, 152470, 46654, 52010, 52034, 152458 };
            int[] attributeTagIds = { 46116, 152496, 152484, 52202, 152564, 52262, 52180, 52226, 52238, 52190, 152576, 52250, 152510, 52274, 152536, 66420, 152550, 46274, 52284, 46128, 152524, 52058, 152594 };
            int[] addressTagIds = { 152694, 152680, 48496, 152706, 152730, 152718, 152746, 48510, 64218, 48520, 50548 };
            int[] contactTagIds = { 48460, 152758 };
            int[] ldsTagIds = { 83024, 52486, 52442, 52498, 52474 };

            // The person starts with gender NotYetKnown and the default facts. Slots 0 and 1 of
            // Facts are later overwritten by the first facts read under aevm(38822) and
            // aevm(38834).
            Person person = new Person();
            person.Biology.Gender = Gender.NotYetKnown;
            person.Facts.AddDefaultFacts();
            // recordLevel is the level of the line the record starts on, and any later line at
            // that level or lower ends the record. If Level is null, the lifted comparison in the
            // loop is always false, so only HasMoreLines or aesl can end the loop.
            int? recordLevel = ((GedcomLine)aesc).Level;
            bool hasBirth = false;
            bool hasDeath = false;
            string xRefId = string.Empty;
            string tag = null;
            // The lambda captures the variable tag itself rather than its value. Each call
            // therefore sees the tag assigned for the current line, not the null it held when the
            // lambda was created.
            Func<int[], bool> tagIsAnyOf = ids => ids.Any(id => aevn(tag, aevm(id)));

            while (HasMoreLines() && !aesl)
            {
                // When recordLevel is zero or more, every later level-0 line breaks the loop
                // before reaching this test. In that case only the starting line can register an
                // xref here, and xRefId stays empty otherwise.
                if (aevn(((GedcomLine)aesc).Tag, aevm(63914)) && ((GedcomLine)aesc).Level == 0)
                {
                    xRefId = ((GedcomLine)aesc).XRefId;
                    // If aero already holds an id for this xref, the person adopts it; otherwise
                    // the person's own Id is recorded. Either way, every use of the xref resolves
                    // to one id.
                    if (aero.ContainsKey(xRefId))
                        person.Id = aero[xRefId];
                    else
                        aero.Add(xRefId, person.Id);
                }

                // The reader moves forward before the level test runs. When the loop breaks, aesc
                // is therefore left on the first line after this record.
                MoveToNextLine();

                if (((GedcomLine)aesc).Level <= recordLevel)
                    break;

                // Only level-1 lines are dispatched; deeper lines under an unhandled level-1 tag
                // are logged through WriteLog and skipped.
                if (((GedcomLine)aesc).Level != 1)
                {
                    WriteLog("", default(long?));
                    continue;
                }

                // tag is assigned only for level-1 lines, and this is the value that tagIsAnyOf
                // and the branches below compare against.
                tag = ((GedcomLine)aesc).Tag;

                if (tagIsAnyOf(eventTagIds))
                {
                    person.Facts.Add(ReadEventFact(data, person));
                }
                else if (tagIsAnyOf(attributeTagIds))
                {
                    person.Facts.Add(ParseFact(data, person));
                }
                else if (tagIsAnyOf(addressTagIds))
                {
                    // Lines in the address set go to ProcessAddressContinuation, while the two
                    // contact ids go to ProcessAddress. Both write into the same
                    // person.ContactAddress.
                    ProcessAddressContinuation(person.ContactAddress);
                }
                else if (tagIsAnyOf(contactTagIds))
                {
                    ProcessAddress(person.ContactAddress);
                }
                else if (tagIsAnyOf(ldsTagIds))
                {
                    // LDS-set lines are built by Produce, cast to Fact, and kept in LDSFacts apart
                    // from the ordinary Facts list.
                    person.LDSFacts.Add((Fact)Produce(data, person));
                }
                else if (aevn(tag, aevm(150320)) || aevn(tag, aevm(152434)))
                {
                    person.Privacy = GedcomTypeHelper.ParseGedcomRestrictionNotice(((GedcomLine)aesc).Data);
                }
                else if (aevn(tag, aevm(152446)) || aevn(tag, aevm(48974)))
                {
                    person.Biology.Gender = GedcomTypeHelper.ParseGedcomGender(((GedcomLine)aesc).Data);
                }
                else if (aevn(tag, aevm(152662)) || aevn(tag, aevm(64112)))
                {
                    AddUserReferenceNumber(person, ((GedcomLine)aesc).Data);
                }
                else if (aevn(tag, aevm(48728)) || aevn(tag, aevm(152608)))
                {
                    ReadNote(data, person);
                }
                else if (aevn(tag, aevm(152636)) || aevn(tag, aevm(149052)))
                {
                    ParseMultimediaObjects(data, person);
                }
                else if (aevn(tag, aevm(51926)) || aevn(tag, aevm(46726)))
                {
                    // These two tags mark the person as not living and append an ordinary event
                    // fact. They get no primary-slot handling.
                    person.IsLiving = false;
                    person.Facts.Add(ReadEventFact(data, person));
                }
                else if (aevn(tag, aevm(38822)))
                {
                    // The first fact with this tag replaces Facts[0] and is marked primary, and
                    // any later ones are appended. For example, two such lines give a primary fact
                    // at index 0 plus one extra at the end. This step needs Facts to already hold
                    // an entry at index 0.
                    Fact birth = ReadEventFact(data, person);
                    if (hasBirth)
                    {
                        person.Facts.Add(birth);
                    }
                    else
                    {
                        birth.IsPrimary = true;
                        hasBirth = true;
                        person.Facts[0] = birth;
                    }
                }
                else if (aevn(tag, aevm(38834)))
                {
                    // IsLiving is cleared for every line with this tag, duplicates included. The
                    // first fact goes to Facts[1] as primary, which needs that index to exist, and
                    // later ones are appended.
                    person.IsLiving = false;
                    Fact death = ReadEventFact(data, person);
                    if (hasDeath)
                    {
                        person.Facts.Add(death);
                    }
                    else
                    {
                        death.IsPrimary = true;
                        hasDeath = true;
                        person.Facts[1] = death;
                    }
                }
                else if (aevn(tag, aevm(64102)))
                {
                    person.RecordFileNumber = ((GedcomLine)aesc).Data;
                }
                else if (aevn(tag, aevm(149246)))
                {
                    person.RecordIdentifier = ((GedcomLine)aesc).Data;
                }
                else if (aevn(tag, aevm(50418)))
                {
                    person.AncestralFileNumber = ((GedcomLine)aesc).Data;
                }
                else if (aevn(tag, aevm(152620)))
                {
                    // Unlike the fields around it, this value comes from the line's XRefPointer
                    // rather than its Data.
                    person.PrimaryImageId = ((GedcomLine)aesc).XRefPointer;
                }
                else if (aevn(tag, aevm(149402)))
                {
                    person.Biology.LeftEyeColor = ParseEnum<EyeColor>(((GedcomLine)aesc).Data, EyeColor.Unknown);
                }
                else if (aevn(tag, aevm(149416)))
                {
                    person.Biology.RightEyeColor = ParseEnum<EyeColor>(((GedcomLine)aesc).Data, EyeColor.Unknown);
                }
                else if (aevn(tag, aevm(149388)))
                {
                    person.Biology.HairColor = ParseEnum<HairColor>(((GedcomLine)aesc).Data, HairColor.Unknown);
                }
                else if (aevn(tag, aevm(149430)))
                {
                    person.Biology.BloodGroup = ParseEnum<BloodGroup>(((GedcomLine)aesc).Data, BloodGroup.Unknown);
                }
                else if (aevn(tag, aevm(149716)))
                {
                    // The chromosome and mitochondrial handlers receive data cast to
                    // DataCollection, while ReadYDna receives it as object.
                    HandleChromosome(person.Biology, (DataCollection)data);
                }
                else if (aevn(tag, aevm(149444)))
                {
                    HandleMitochondrialDNA(person.Biology, (DataCollection)data);
                }
                else if (aevn(tag, aevm(149558)))
                {
                    ReadYDna(person.Biology, data);
                }
                else if (aevn(tag, aevm(149078)))
                {
                    // IsEndOfTree becomes true only when Data equals aevm(44380), ignoring case
                    // under the invariant culture. Any other value sets it to false, including a
                    // later line with this tag.
                    person.IsEndOfTree = StringEquals(((GedcomLine)aesc).Data, aevm(44380), StringComparison.InvariantCultureIgnoreCase);
                }
                else if (aevn(tag, aevm(47906)))
                {
                    person.Citations.Citations.Add(importCitation((DataCollection)data));
                }
                else if (aevn(tag, aevm(47166)))
                {
                    // Every name returned by ReadNames is added and keeps whatever NameType
                    // ReadNames gave it.
                    CollectionExtensions.Add<Name>(person.Names.Names, ReadNames(data));
                }
                else if (aevn(tag, aevm(152650)))
                {
                    // A pointer form is logged through WriteLog with the alias resource text and aesd;
                    // only inline alias names are added, each marked as Aka.
                    if (((GedcomLine)aesc).IsPointer)
                    {
                        WriteLog(Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_Alias, new long?(aesd));
                    }
                    else
                    {
                        foreach (Name alias in ReadNames(data))
                        {
                            // aevq on the full name and surname of an alias makes WriteLog log the
                            // line, and the loop stops, so the remaining names from this line are
                            // not added.
                            if (IsNullOrEmpty(alias.FullNamesFullSurname))
                            {
                                WriteLog("", default(long?));
                                break;
                            }
                            // An alias that passes the empty check is retyped as Aka before it
                            // joins the person's names.
                            alias.NameType = NameType.Aka;
                            person.Names.Names.Add(alias);
                        }
                    }
                }
                else if (aevn(tag, aevm(149116)))
                {
                    if (((GedcomLine)aesc).IsPointer)
                    {
                        // aerv gives out one encoded GUID per pointer and reuses it afterwards, so
                        // a repeated pointer always maps to the same id. The descendant-interest
                        // and author branches below follow the same pattern.
                        if (!aerv.ContainsKey(((GedcomLine)aesc).XRefPointer))
                            aerv.Add(((GedcomLine)aesc).XRefPointer, GuidEncoder.Encode(Guid.NewGuid()));
                        person.AncestralInterests.Add(aerv[((GedcomLine)aesc).XRefPointer]);
                    }
                    else
                    {
                        WriteLog("", default(long?));
                    }
                }
                else if (aevn(tag, aevm(149128)))
                {
                    if (((GedcomLine)aesc).IsPointer)
                    {
                        if (!aerv.ContainsKey(((GedcomLine)aesc).XRefPointer))
                            aerv.Add(((GedcomLine)aesc).XRefPointer, GuidEncoder.Encode(Guid.NewGuid()));
                        person.DescendantInterests.Add(aerv[((GedcomLine)aesc).XRefPointer]);
                    }
                    else
                    {
                        WriteLog("", default(long?));
                    }
                }
                else if (aevn(tag, aevm(63994)))
                {
                    if (((GedcomLine)aesc).IsPointer)
                    {
                        if (!aerv.ContainsKey(((GedcomLine)aesc).XRefPointer))
                            aerv.Add(((GedcomLine)aesc).XRefPointer, GuidEncoder.Encode(Guid.NewGuid()));
                        person.Authors.Add(aerv[((GedcomLine)aesc).XRefPointer]);
                    }
                    else
                    {
                        WriteLog("", default(long?));
                    }
                }
                else if (aevn(tag, aevm(149092)))
                {
                    // Associations are imported only in pointer form, and an inline value is
                    // logged instead.
                    if (((GedcomLine)aesc).IsPointer)
                        ImportAssociation(data, person);
                    else
                        WriteLog("", default(long?));
                }
                else if (aevn(tag, aevm(149376)))
                {
                    TakeUniqueId(person, ((GedcomLine)aesc).Data);
                    // The xref map is written again after TakeUniqueId because that call may change
                    // person.Id; without this, later links to this record would point at the old
                    // Id.
                    aero[xRefId] = person.Id;
                }
                else if (aevn(tag, aevm(150442)))
                {
                    ImportChangeDate(person);
                }
                else if (aevn(tag, aevm(64006)))
                {
                    // Spouse-side and child-side family links are handled separately, and each
                    // receives both the collection and this person.
                    ImportSpouseToFamilyLink(data, person);
                }
                else if (aevn(tag, aevm(64042)))
                {
                    ImportChildToFamilyLink(data, person);
                }
                else
                {
                    // A level-1 tag that matches none of the cases above is logged through WriteLog
                    // and otherwise ignored.
                    WriteLog("", default(long?));
                }
            }

            // A person with no name lines still gets one Name built from two empty strings and
            // true, so Names is never empty once the import finishes.
            if (!person.Names.Names.Any())
                person.Names.Names.Add(new Name(string.Empty, string.Empty, true));

            ((DataCollection)data).PeopleCollection.Add(person);
        }
    }
}
