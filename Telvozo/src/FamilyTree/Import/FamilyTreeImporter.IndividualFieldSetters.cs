using System;
using System.Collections.Generic;
using System.Globalization;
using Genealogy7;

namespace FamilyTree.Import
{
    internal partial class FamilyTreeImporter
    {
        /// <summary>
        /// Each setter below stores one field read by the block parsers into its record; the name
        /// carries the field's offset in the record. Like the helpers of the other part, each takes
        /// its record as object and casts it to the one record type it serves.
        /// </summary>
        internal static void SetIndividualText0(object record, object value)
        {
            ((Genealogy7.GedcomFile.Individual)record).Sex = (string)value;
        }

        internal static void SetIndividualFlag1(object record, bool value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetIsLiving(value);
        }

        internal static void SetIndividualValue4(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).Surname = value;
        }

        internal static void SetIndividualValue8(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetSequence(value);
        }

        internal static void SetIndividualValue16(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetRating(value);
        }

        internal static void SetIndividualValue20(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).Prefix = value;
        }

        internal static void SetIndividualDate24(object record, object value)
        {
            ((Genealogy7.GedcomFile.Individual)record).BirthDate = (Genealogy7.GedcomFile.GedcomDate)value;
        }

        internal static void SetIndividualValue30(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetRank(value);
        }

        internal static void SetIndividualValue34(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetSerial(value);
        }

        internal static void SetIndividualValue38(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetRevision(value);
        }

        internal static void SetIndividualValue42(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetAge(value);
        }

        internal static void SetIndividualValue50(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetSpan(value);
        }

        internal static void SetIndividualDate94(object record, object value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetEventDate((Genealogy7.GedcomFile.GedcomDate)value);
        }

        internal static void SetIndividualValue108(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetVersion(value);
        }

        internal static void SetIndividualValue112(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetCounter(value);
        }

        internal static void SetIndividualValue120(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetGap(value);
        }

        internal static void SetIndividualDate164(object record, object value)
        {
            ((Genealogy7.GedcomFile.Individual)record).DeathDate = (Genealogy7.GedcomFile.GedcomDate)value;
        }

        internal static void SetIndividualValue170(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetIndex(value);
        }

        internal static void SetIndividualValue174(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetCount(value);
        }

        internal static void SetIndividualValue178(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetMark(value);
        }

        internal static void SetIndividualValue182(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetLabel(value);
        }

        internal static void SetIndividualValue190(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetMass(value);
        }

        internal static void SetIndividualValue240(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetFlags(value);
        }

        internal static void SetIndividualValue244(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetScore(value);
        }

        internal static void SetIndividualValue248(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetDepth(value);
        }

        internal static void SetIndividualValue252(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetWeight(value);
        }

        internal static void SetIndividualDate304(object record, object value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetFirstSeen((Genealogy7.GedcomFile.GedcomDate)value);
        }

        internal static void SetIndividualValue310(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetSlot(value);
        }

        internal static void SetIndividualValue314(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetMargin(value);
        }

        internal static void SetIndividualValue342(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetBucket(value);
        }

        internal static void SetIndividualValue346(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetRatio(value);
        }

        internal static void SetIndividualValue384(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).Multimedia = value;
        }

        internal static void SetIndividualValue388(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetTally(value);
        }

        internal static void SetIndividualValue392(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).Note = value;
        }

        internal static void SetIndividualValue396(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).Event = value;
        }

        internal static void SetIndividualValue400(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetExtent(value);
        }

        internal static void SetIndividualTimestamp420(object record, System.DateTime value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetModifiedDate(value);
        }

        internal static void SetIndividualValue432(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).ID = value;
        }

        internal static void SetIndividualValue436(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).Nickname = value;
        }

        internal static void SetIndividualValue440(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetCode(value);
        }

        internal static void SetIndividualValue444(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).Suffix = value;
        }

        internal static void SetIndividualValue452(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).EventType = value;
        }

        internal static void SetIndividualValue456(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetTotal(value);
        }

        internal static void SetIndividualValue472(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).Marriage = value;
        }

        internal static void SetIndividualText488(object record, object value)
        {
            ((Genealogy7.GedcomFile.Individual)record).AFN = (string)value;
        }

        internal static void SetIndividualBit0(object record, bool value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetIsLocked(value);
        }

        internal static void SetIndividualBit1(object record, bool value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetIsConfirmed(value);
        }

        internal static void SetIndividualValue523(object record, int value)
        {
            ((Genealogy7.GedcomFile.Individual)record).SetCursor(value);
        }

        internal static void SetChangeLogValue0(object record, int value)
        {
            ((Genealogy7.GedcomFile.ChangeLog)record).SetVersion(value);
        }

        internal static void SetChangeLogValue16(object record, int value)
        {
            ((Genealogy7.GedcomFile.ChangeLog)record).SetCursor(value);
        }

        internal static void SetChangeLogValue20(object record, int value)
        {
            ((Genealogy7.GedcomFile.ChangeLog)record).SetFloor(value);
        }

        internal static void SetChangeLogTimestamp24(object record, System.DateTime value)
        {
            ((Genealogy7.GedcomFile.ChangeLog)record).SetTimestamp(value);
        }

        internal static void SetChangeLogValue416(object record, int value)
        {
            ((Genealogy7.GedcomFile.ChangeLog)record).SetCount(value);
        }

        internal static void SetChangeLogValue446(object record, int value)
        {
            ((Genealogy7.GedcomFile.ChangeLog)record).SetBias(value);
        }

        internal static void SetChangeLogValue450(object record, int value)
        {
            ((Genealogy7.GedcomFile.ChangeLog)record).SetSpread(value);
        }

        internal static void SetChangeLogValue458(object record, int value)
        {
            ((Genealogy7.GedcomFile.ChangeLog)record).SetTail(value);
        }

        internal static void SetChangeLogValue846(object record, int value)
        {
            ((Genealogy7.GedcomFile.ChangeLog)record).SetAnchor(value);
        }

        internal static void SetFamilyText0(object record, object value)
        {
            ((Genealogy7.GedcomFile.Family2)record).Status = (string)value;
        }

        internal static void SetFamilyFlag(object record, bool value)
        {
            ((Genealogy7.GedcomFile.Family2)record).Private = value;
        }

        internal static void SetFamilyValue4(object record, int value)
        {
            ((Genealogy7.GedcomFile.Family2)record).Husband = value;
        }

        internal static void SetFamilyValue12(object record, int value)
        {
            ((Genealogy7.GedcomFile.Family2)record).SetVote(value);
        }

        internal static void SetFamilyDate16(object record, object value)
        {
            ((Genealogy7.GedcomFile.Family2)record).MarriageDate = (Genealogy7.GedcomFile.GedcomDate)value;
        }

        internal static void SetFamilyValue22(object record, int value)
        {
            ((Genealogy7.GedcomFile.Family2)record).SetQuorum(value);
        }

        internal static void SetFamilyValue26(object record, int value)
        {
            ((Genealogy7.GedcomFile.Family2)record).SetSeal(value);
        }

        internal static void SetFamilyValue30(object record, int value)
        {
            ((Genealogy7.GedcomFile.Family2)record).SetWeight(value);
        }

        internal static void SetFamilyValue34(object record, int value)
        {
            ((Genealogy7.GedcomFile.Family2)record).SetGap(value);
        }

        internal static void SetFamilyValue42(object record, int value)
        {
            ((Genealogy7.GedcomFile.Family2)record).SetRank(value);
        }

        internal static void SetFamilyDate86(object record, object value)
        {
            ((Genealogy7.GedcomFile.Family2)record).SetLastChange((Genealogy7.GedcomFile.GedcomDate)value);
        }

        internal static void SetFamilyValue96(object record, int value)
        {
            ((Genealogy7.GedcomFile.Family2)record).SetShift(value);
        }

        internal static void SetFamilyValue126(object record, int value)
        {
            ((Genealogy7.GedcomFile.Family2)record).Note = value;
        }

        internal static void SetFamilyValue130(object record, int value)
        {
            ((Genealogy7.GedcomFile.Family2)record).Event = value;
        }

        internal static void SetFamilyTimestamp142(object record, System.DateTime value)
        {
            ((Genealogy7.GedcomFile.Family2)record).SetRecordedDate(value);
        }

        internal static void SetLinkValue8(object record, int value)
        {
            ((Genealogy7.GedcomFile.LinkRecord)record).SetTarget(value);
        }

        internal static void SetLinkText17(object record, object value)
        {
            ((Genealogy7.GedcomFile.LinkRecord)record).SetLinkText((string)value);
        }

        internal static void SetLineText(object record, object value)
        {
            ((Genealogy7.GedcomFile.TextLine)record).Text = (string)value;
        }

        internal static void SetEventText1(object record, object value)
        {
            ((Genealogy7.GedcomFile.FamilyEvent)record).SetCause((string)value);
        }

        internal static void SetEventText2(object record, object value)
        {
            ((Genealogy7.GedcomFile.FamilyEvent)record).Status = (string)value;
        }

        internal static void SetEventBit0(object record, bool value)
        {
            ((Genealogy7.GedcomFile.FamilyEvent)record).SetIsValid(value);
        }

        internal static void SetEventBit1(object record, bool value)
        {
            ((Genealogy7.GedcomFile.FamilyEvent)record).SetIsComplete(value);
        }

        internal static void SetEventValue4(object record, int value)
        {
            ((Genealogy7.GedcomFile.FamilyEvent)record).Marriage = value;
        }

        internal static void SetEventValue8(object record, int value)
        {
            ((Genealogy7.GedcomFile.FamilyEvent)record).Flag1 = value;
        }

        internal static void SetEventValue12(object record, int value)
        {
            ((Genealogy7.GedcomFile.FamilyEvent)record).SetRating(value);
        }

        internal static void SetEventValue16(object record, int value)
        {
            ((Genealogy7.GedcomFile.FamilyEvent)record).Child = value;
        }

        internal static void SetEventValue26(object record, int value)
        {
            ((Genealogy7.GedcomFile.FamilyEvent)record).SetSerial(value);
        }

        internal static void SetEventValue30(object record, int value)
        {
            ((Genealogy7.GedcomFile.FamilyEvent)record).SetOrder(value);
        }

        internal static void SetEventFlag(object record, bool value)
        {
            ((Genealogy7.GedcomFile.FamilyEvent)record).SetIsHidden(value);
        }

        internal static void SetCitationFlag(object record, bool value)
        {
            ((Genealogy7.GedcomFile.CitationRecord)record).SetIsDubious(value);
        }

        internal static void SetCitationByte1(object record, int value)
        {
            ((Genealogy7.GedcomFile.CitationRecord)record).Quality = value;
        }

        internal static void SetCitationValue4(object record, int value)
        {
            ((Genealogy7.GedcomFile.CitationRecord)record).Source = value;
        }

        internal static void SetCitationValue12(object record, int value)
        {
            ((Genealogy7.GedcomFile.CitationRecord)record).SetRank(value);
        }

        internal static void SetCitationValue24(object record, int value)
        {
            ((Genealogy7.GedcomFile.CitationRecord)record).Reference = value;
        }

        internal static void SetCitationValue28(object record, int value)
        {
            ((Genealogy7.GedcomFile.CitationRecord)record).ActualText = value;
        }

        internal static void SetCitationValue36(object record, int value)
        {
            ((Genealogy7.GedcomFile.CitationRecord)record).Multimedia = value;
        }

        internal static void SetCitationDate40(object record, object value)
        {
            ((Genealogy7.GedcomFile.CitationRecord)record).Date = (Genealogy7.GedcomFile.GedcomDate)value;
        }

        internal static void SetContactName(object record, int value)
        {
            ((Genealogy7.GedcomFile.PersonContact)record).SetGiven(value);
        }

        internal static void SetContactCompany(object record, int value)
        {
            ((Genealogy7.GedcomFile.PersonContact)record).Surname = value;
        }

        internal static void SetContactAddress2(object record, int value)
        {
            ((Genealogy7.GedcomFile.PersonContact)record).Address2 = value;
        }

        internal static void SetContactPostalCode(object record, int value)
        {
            ((Genealogy7.GedcomFile.PersonContact)record).SetRegion(value);
        }

        internal static void SetContactCountry(object record, int value)
        {
            ((Genealogy7.GedcomFile.PersonContact)record).AFN = value;
        }

        internal static void SetTaskCode(object record, object value)
        {
            ((Genealogy7.GedcomFile.TaskRecord)record).Type = (string)value;
        }

        internal static void SetTaskType(object record, int value)
        {
            ((Genealogy7.GedcomFile.TaskRecord)record).Id = value;
        }

        internal static void SetTaskId(object record, int value)
        {
            ((Genealogy7.GedcomFile.TaskRecord)record).Item = value;
        }

        internal static void SetTaskDueDate(object record, object value)
        {
            ((Genealogy7.GedcomFile.TaskRecord)record).Date = (Genealogy7.GedcomFile.GedcomDate)value;
        }

        internal static void SetTaskEndDate(object record, object value)
        {
            ((Genealogy7.GedcomFile.TaskRecord)record).SetDueDate((Genealogy7.GedcomFile.GedcomDate)value);
        }

        internal static void SetTaskText(object record, int value)
        {
            ((Genealogy7.GedcomFile.TaskRecord)record).Category = value;
        }

        internal static void SetTaskNote(object record, int value)
        {
            ((Genealogy7.GedcomFile.TaskRecord)record).SetRank(value);
        }

        internal static void SetTaskDateText(object record, int value)
        {
            ((Genealogy7.GedcomFile.TaskRecord)record).Note = value;
        }

        internal static void SetTaskDateFormat(object record, int value)
        {
            ((Genealogy7.GedcomFile.TaskRecord)record).Comment = value;
        }

        internal static void SetTaskPlace(object record, int value)
        {
            ((Genealogy7.GedcomFile.TaskRecord)record).Location = value;
        }

        internal static void SetCategoryIndex(object record, int value)
        {
            ((Genealogy7.GedcomFile.CategoryRecord)record).Category = value;
        }

        internal static void SetAssociationKind(object record, object value)
        {
            ((Genealogy7.GedcomFile.AssociationRecord)record).Type = (string)value;
        }

        internal static void SetAssociationFileId(object record, int value)
        {
            ((Genealogy7.GedcomFile.AssociationRecord)record).PersonId = value;
        }

        internal static void SetAssociationPersonId(object record, int value)
        {
            ((Genealogy7.GedcomFile.AssociationRecord)record).Flag2 = value;
        }

        internal static void SetAssociationTimestamp(object record, int value)
        {
            ((Genealogy7.GedcomFile.AssociationRecord)record).SetMarker(value);
        }

        internal static void SetAssociationHash(object record, int value)
        {
            ((Genealogy7.GedcomFile.AssociationRecord)record).Flag3 = value;
        }

        internal static int GetEventNumber(object record)
        {
            return ((GedcomFile.FamilyEvent)record).Child;
        }

        internal static object GetEventText(object record)
        {
            return ((GedcomFile.FamilyEvent)record).Status;
        }

        internal static object GetChildStatusText(object record)
        {
            return ((GedcomFile.FamilyEvent)record).Status;
        }

        internal static object GetNames(object person)
        {
            return ((Telvozo.MyFamilyTree.Person)person).Names;
        }

        internal static void SetCustomName(object name, object value)
        {
            ((Telvozo.MyFamilyTree.Name)name).CustomNameType = (string)value;
        }

        internal static void ClearSources(object sources)
        {
            ((List<GedcomFile.SourceRecord>)sources).Clear();
        }

        internal static void ClearEventTypes(object eventTypes)
        {
            ((List<GedcomFile.HeaderRecord>)eventTypes).Clear();
        }

        internal static void ClearAddressRecords(object records)
        {
            ((List<GedcomFile.ContactRecord>)records).Clear();
        }

        internal static void ClearPackagedFiles(object files)
        {
            ((List<GedcomFile.MediaFile>)files).Clear();
        }

        internal static void ClearAssociations(object associations)
        {
            ((List<GedcomFile.AssociationRecord>)associations).Clear();
        }

        internal static void ClearTaskRows(object tasks)
        {
            ((List<GedcomFile.TaskRecord>)tasks).Clear();
        }

        /// <summary>
        /// The number of the person being imported; it finds that person's DNA record.
        /// </summary>
        internal sealed class ImportCursor
        {
            public int PersonNumber;

            internal bool Matches(GedcomFile.ChangeLog record)
            {
                return record.GetVersion() == PersonNumber;
            }
        }

        /// <summary>
        /// The number of the family being imported; it finds the child links of that family.
        /// </summary>
        internal sealed class ImportState
        {
            public int TargetMarriage;
            public Func<GedcomFile.FamilyEvent, bool> CachedMatchPredicate;

            internal bool Matches(GedcomFile.FamilyEvent childLink)
            {
                return childLink.Marriage == TargetMarriage;
            }
        }

        /// <summary>
        /// The marker of a task's association; it finds every association sharing it.
        /// </summary>
        internal sealed class PersonFilter
        {
            public int TargetCode;

            internal bool Matches(GedcomFile.AssociationRecord association)
            {
                return association.GetMarker() == TargetCode;
            }
        }

        internal static class CachedDelegates
        {
            internal static class SelectorFactory
            {
                /// <summary>
                /// A Y-DNA STR pair: the marker's text number and its repeat count.
                /// </summary>
                internal static readonly Func<Tuple<int, short>, bool> IsPositiveFirst = pair => pair.Item1 > 0;

                internal static readonly Func<Tuple<int, short>, Telvozo.MyFamilyTree.YDNASTR> ToYDnaRecord = pair => new Telvozo.MyFamilyTree.YDNASTR
                {
                    Marker = GetNoteText(pair.Item1),
                    Repeats = pair.Item2.ToString(CultureInfo.InvariantCulture)
                };

                internal static readonly Func<int, bool> IsPositive = value => value > 0;

                internal static readonly Func<int, Telvozo.MyFamilyTree.MtDNASNP> ToMtDnaRecord = value => new Telvozo.MyFamilyTree.MtDNASNP
                {
                    Difference = GetNoteText(value)
                };
            }
        }
    }
}
