using System;
using Genealogy5;

namespace App.Genealogy2
{
    /// <summary>
    /// The fields of the other records of the 420-byte file. A setter named after an offset stores
    /// the value read there; each helper takes its record as object and casts it to the one record
    /// type it serves.
    /// </summary>
    internal partial class FamilyTreeImporter
    {
        internal static void SetFamilyAt0(object record, object value)
        {
            ((Registry2.FamilyRecord)record).Status = (string)value;
        }

        internal static void SetFamilyAt4(object record, int value)
        {
            ((Registry2.FamilyRecord)record).Husband = value;
        }

        internal static void SetFamilyAt8(object record, int value)
        {
            ((Registry2.FamilyRecord)record).Wife = value;
        }

        internal static void SetFamilyAt16(object record, object value)
        {
            ((Registry2.FamilyRecord)record).MarriageDate = (Registry2.FuzzyDate)value;
        }

        internal static void SetFamilyAt22(object record, int value)
        {
            ((Registry2.FamilyRecord)record).SetMarriageOrdinal(value);
        }

        internal static void SetFamilyAt26(object record, int value)
        {
            ((Registry2.FamilyRecord)record).SetMarriageFormat(value);
        }

        internal static void SetFamilyAt30(object record, int value)
        {
            ((Registry2.FamilyRecord)record).SetMarriageIsText(value);
        }

        internal static void SetFamilyAt34(object record, int value)
        {
            ((Registry2.FamilyRecord)record).SetMarriageIsRange(value);
        }

        internal static void SetFamilyAt42(object record, int value)
        {
            ((Registry2.FamilyRecord)record).SetMarriageCount(value);
        }

        internal static void SetFamilyAt86(object record, object value)
        {
            ((Registry2.FamilyRecord)record).SetMarriageAltDate((Registry2.FuzzyDate)value);
        }

        internal static void SetFamilyAt92(object record, int value)
        {
            ((Registry2.FamilyRecord)record).SetMarriageNote(value);
        }

        internal static void SetFamilyAt96(object record, int value)
        {
            ((Registry2.FamilyRecord)record).Note = value;
        }

        internal static void SetFamilyAt100(object record, int value)
        {
            ((Registry2.FamilyRecord)record).Event = value;
        }

        internal static void SetLinkAt0(object record, object value)
        {
            ((Registry2.RecordLink)record).Tag = (string)value;
        }

        internal static void SetLinkAt4(object record, int value)
        {
            ((Registry2.RecordLink)record).SetLinkOrdinal(value);
        }

        internal static void SetLinkAt8(object record, int value)
        {
            ((Registry2.RecordLink)record).SetLinkFormat(value);
        }

        internal static void SetLinkAt12(object record, int value)
        {
            ((Registry2.RecordLink)record).Link = value;
        }

        internal static void SetLinkAt16(object record, object value)
        {
            ((Registry2.RecordLink)record).LinkType = (string)value;
        }

        internal static void SetLinkAt17(object record, object value)
        {
            ((Registry2.RecordLink)record).SetLinkTarget((string)value);
        }

        internal static void SetFragmentText(object record, object value)
        {
            ((Registry2.TextFragment)record).Text = (string)value;
        }

        internal static void SetSpouseLinkAt0(object record, object value)
        {
            ((Registry2.SpouseLink2)record).SetLinkNote((string)value);
        }

        internal static void SetSpouseLinkAt1(object record, object value)
        {
            ((Registry2.SpouseLink2)record).SetLinkCitation((string)value);
        }

        internal static void SetSpouseLinkAt8(object record, int value)
        {
            ((Registry2.SpouseLink2)record).Flag1 = value;
        }

        internal static void SetSpouseLinkAt12(object record, int value)
        {
            ((Registry2.SpouseLink2)record).SetFlagCount(value);
        }

        internal static void SetSpouseLinkAt20(object record, object value)
        {
            ((Registry2.SpouseLink2)record).SetLinkDate((Registry2.FuzzyDate)value);
        }

        internal static void SetSpouseLinkAt26(object record, int value)
        {
            ((Registry2.SpouseLink2)record).SetLinkOrdinal(value);
        }

        internal static void SetSpouseLinkAt30(object record, int value)
        {
            ((Registry2.SpouseLink2)record).SetLinkFormat(value);
        }

        internal static void SetSpouseLinkFlag(object record, bool value)
        {
            ((Registry2.SpouseLink2)record).SetFlagIsText(value);
        }

        internal static void SetCitationAt1(object record, int value)
        {
            ((Registry2.SourceCitation)record).Quality = value;
        }

        internal static void SetCitationAt12(object record, int value)
        {
            ((Registry2.SourceCitation)record).SetSourceOrdinal(value);
        }

        internal static void SetCitationAt20(object record, int value)
        {
            ((Registry2.SourceCitation)record).SetCitationOrdinal(value);
        }

        internal static void SetCitationAt28(object record, int value)
        {
            ((Registry2.SourceCitation)record).ActualText = value;
        }

        internal static void SetCitationAt36(object record, int value)
        {
            ((Registry2.SourceCitation)record).Multimedia = value;
        }

        internal static void SetSourceAt0(object record, int value)
        {
            ((Registry2.SourceRecord)record).ShortTitle = value;
        }

        internal static void SetSourceAt8(object record, int value)
        {
            ((Registry2.SourceRecord)record).Repository = value;
        }

        internal static void SetSourceAt12(object record, int value)
        {
            ((Registry2.SourceRecord)record).CallNumber = value;
        }

        internal static void SetSourceAt20(object record, int value)
        {
            ((Registry2.SourceRecord)record).Title = value;
        }

        internal static void SetSourceAt24(object record, int value)
        {
            ((Registry2.SourceRecord)record).Publisher = value;
        }

        internal static void SetSourceAt28(object record, int value)
        {
            ((Registry2.SourceRecord)record).ActualText = value;
        }

        internal static void SetSourceAt36(object record, int value)
        {
            ((Registry2.SourceRecord)record).Multimedia = value;
        }

        internal static void SetSourceAt56(object record, int value)
        {
            ((Registry2.SourceRecord)record).SetOrdinal(value);
        }

        internal static void SetRepositoryAt0(object record, int value)
        {
            ((Registry2.RepositoryRecord)record).Name = value;
        }

        internal static void SetRepositoryAt4(object record, int value)
        {
            ((Registry2.RepositoryRecord)record).Address1 = value;
        }

        internal static void SetRepositoryAt8(object record, int value)
        {
            ((Registry2.RepositoryRecord)record).Address2 = value;
        }

        internal static void SetRepositoryAt12(object record, int value)
        {
            ((Registry2.RepositoryRecord)record).SetOrdinal(value);
        }

        internal static void SetRepositoryAt16(object record, int value)
        {
            ((Registry2.RepositoryRecord)record).SetCount(value);
        }

        internal static void SetRepositoryAt20(object record, int value)
        {
            ((Registry2.RepositoryRecord)record).Phone = value;
        }

        internal static void SetRepositoryAt24(object record, int value)
        {
            ((Registry2.RepositoryRecord)record).Note = value;
        }

        internal static void SetRepositoryAt46(object record, bool value)
        {
            ((Registry2.RepositoryRecord)record).SetIsPrimary(value);
        }

        internal static void SetEventAt0(object record, int value)
        {
            ((Registry2.EventRecord)record).SetOrdinal(value);
        }

        internal static void SetEventAt12(object record, int value)
        {
            ((Registry2.EventRecord)record).EventType = value;
        }

        internal static void SetEventAt16(object record, int value)
        {
            ((Registry2.EventRecord)record).Description = value;
        }

        internal static void SetEventAt20(object record, object value)
        {
            ((Registry2.EventRecord)record).Date = (Registry2.FuzzyDate)value;
        }

        internal static void SetEventAt26(object record, int value)
        {
            ((Registry2.EventRecord)record).SetDateOrdinal(value);
        }

        internal static void SetEventAt30(object record, int value)
        {
            ((Registry2.EventRecord)record).SetDateFormat(value);
        }

        internal static void SetEventAt34(object record, int value)
        {
            ((Registry2.EventRecord)record).SetDateCount(value);
        }

        internal static void SetEventAt38(object record, int value)
        {
            ((Registry2.EventRecord)record).SetDateIsText(value);
        }

        internal static void SetEventAt46(object record, int value)
        {
            ((Registry2.EventRecord)record).Citation = value;
        }

        internal static void SetEventAt64(object record, object value)
        {
            ((Registry2.EventRecord)record).SetDescriptionDate((Registry2.FuzzyDate)value);
        }

        internal static void SetEventAt71(object record, object value)
        {
            ((Registry2.EventRecord)record).Private = (string)value;
        }

        internal static void SetTitleSlotA(object record, int value)
        {
            ((Registry2.TitleRecord)record).Title = value;
        }

        internal static void SetTitleSlotB(object record, int value)
        {
            ((Registry2.TitleRecord)record).SetOrdinal(value);
        }

        internal static void SetTitleSlotC(object record, int value)
        {
            ((Registry2.TitleRecord)record).SetCount(value);
        }

        internal static void SetTitleSlotD(object record, int value)
        {
            ((Registry2.TitleRecord)record).Flag2 = value;
        }

        internal static void SetTitleSlotE(object record, int value)
        {
            ((Registry2.TitleRecord)record).Flag3 = value;
        }

        internal static void SetTitleText(object record, object value)
        {
            ((Registry2.TitleRecord)record).Abbreviation = (string)value;
        }

        internal static void SetTitleShortText(object record, object value)
        {
            ((Registry2.TitleRecord)record).ShortTitle = (string)value;
        }

        internal static void SetTitleKind(object record, byte value)
        {
            ((Registry2.TitleRecord)record).Date = value;
        }

        internal static void SetTitleFlagA(object record, bool value)
        {
            ((Registry2.TitleRecord)record).SetIsPrimary(value);
        }

        internal static void SetTitleCode(object record, object value)
        {
            ((Registry2.TitleRecord)record).Type = (string)value;
        }

        internal static void SetTitleFlagB(object record, bool value)
        {
            ((Registry2.TitleRecord)record).SetIsVerified(value);
        }

        internal static void SetTitleFlagC(object record, bool value)
        {
            ((Registry2.TitleRecord)record).SetIsArchived(value);
        }

        internal static void SetContactSlotF(object record, int value)
        {
            ((Registry2.SubmitterRecord)record).SetCount(value);
        }

        internal static void SetContactSlotA(object record, int value)
        {
            ((Registry2.SubmitterRecord)record).SetFormat(value);
        }

        internal static void SetContactSlotB(object record, int value)
        {
            ((Registry2.SubmitterRecord)record).SetIsText(value);
        }

        internal static void SetContactSlotC(object record, int value)
        {
            ((Registry2.SubmitterRecord)record).SetIsRange(value);
        }

        internal static void SetContactSlotD(object record, int value)
        {
            ((Registry2.SubmitterRecord)record).SetIsPrimary(value);
        }

        internal static void SetContactPhone(object record, int value)
        {
            ((Registry2.SubmitterRecord)record).Phone = value;
        }

        internal static void SetContactSlotE(object record, int value)
        {
            ((Registry2.SubmitterRecord)record).SetEmailOrdinal(value);
        }

        internal static void SetMediaSlotA(object record, int value)
        {
            ((Registry2.MediaFile)record).SetOrdinal(value);
        }

        internal static void SetMediaSlotB(object record, int value)
        {
            ((Registry2.MediaFile)record).SetFormat(value);
        }

        internal static void SetMediaSlotC(object record, int value)
        {
            ((Registry2.MediaFile)record).SetCount(value);
        }

        internal static void SetMediaCaption(object record, int value)
        {
            ((Registry2.MediaFile)record).Caption = value;
        }

        internal static void SetMediaDescription(object record, int value)
        {
            ((Registry2.MediaFile)record).Description = value;
        }

        internal static void SetMediaMultimediaType(object record, object value)
        {
            ((Registry2.MediaFile)record).MultimediaType = (string)value;
        }

        internal static void SetMediaFlagA(object record, bool value)
        {
            ((Registry2.MediaFile)record).SetIsEmbedded(value);
        }

        internal static void SetMediaFlagB(object record, bool value)
        {
            ((Registry2.MediaFile)record).SetIsLinked(value);
        }

        internal static void SetMediaIsPrimary(object record, bool value)
        {
            ((Registry2.MediaFile)record).IsPrimary = value;
        }

        internal static void SetMediaWidth(object record, int value)
        {
            ((Registry2.MediaFile)record).Width = value;
        }

        internal static void SetMediaSlotD(object record, int value)
        {
            ((Registry2.MediaFile)record).SetQuality(value);
        }

        internal static void SetMediaSlotE(object record, int value)
        {
            ((Registry2.MediaFile)record).SetCitation(value);
        }

        internal static void SetMediaSlotF(object record, int value)
        {
            ((Registry2.MediaFile)record).SetCitationCount(value);
        }

        internal static void SetMediaSlotG(object record, int value)
        {
            ((Registry2.MediaFile)record).SetSourceOrdinal(value);
        }

        internal static void SetTaskCompleted(object record, bool value)
        {
            ((Registry2.TaskRecord)record).Completed = value;
        }

        internal static void SetTaskPrivate(object record, bool value)
        {
            ((Registry2.TaskRecord)record).SetIsOverdue(value);
        }

        internal static void SetTaskId(object record, int value)
        {
            ((Registry2.TaskRecord)record).Id = value;
        }

        internal static void SetTaskPersonId(object record, int value)
        {
            ((Registry2.TaskRecord)record).Repository = value;
        }

        internal static void SetTaskFamilyId(object record, int value)
        {
            ((Registry2.TaskRecord)record).Source = value;
        }

        internal static void SetTaskDueDate(object record, object value)
        {
            ((Registry2.TaskRecord)record).SetDueDate((Registry2.FuzzyDate)value);
        }

        internal static void SetTaskDoneDate(object record, object value)
        {
            ((Registry2.TaskRecord)record).SetStartDate((Registry2.FuzzyDate)value);
        }

        internal static void SetTaskOwnerId(object record, int value)
        {
            ((Registry2.TaskRecord)record).SetCategoryOrdinal(value);
        }

        internal static void SetTaskCategoryId(object record, int value)
        {
            ((Registry2.TaskRecord)record).Note = value;
        }

        internal static void SetTaskNoteId(object record, int value)
        {
            ((Registry2.TaskRecord)record).Comment = value;
        }

        internal static void SetAssociationFirstId(object record, int value)
        {
            ((Registry2.Association2)record).PersonId = value;
        }

        internal static void SetAssociationSecondId(object record, int value)
        {
            ((Registry2.Association2)record).SetOrdinal(value);
        }

        internal static void SetAssociationKind(object record, int value)
        {
            ((Registry2.Association2)record).Flag3 = value;
        }

        internal static void SetLinkOwnerId(object record, int value)
        {
            ((Registry2.EventFlags)record).Flag1 = value;
        }

        internal static void SetLinkTargetId(object record, int value)
        {
            ((Registry2.EventFlags)record).Flag2 = value;
        }

        internal static void SetLinkEventId(object record, int value)
        {
            ((Registry2.EventFlags)record).Citation = value;
        }

        internal static void SetLinkSourceId(object record, int value)
        {
            ((Registry2.EventFlags)record).SetCitationOrdinal(value);
        }

        internal static void SetLinkPlaceId(object record, int value)
        {
            ((Registry2.EventFlags)record).Flag5 = value;
        }

        internal static void SetLinkDateId(object record, int value)
        {
            ((Registry2.EventFlags)record).Flag6 = value;
        }

        internal static void SetLinkRoleId(object record, int value)
        {
            ((Registry2.EventFlags)record).Flag7 = value;
        }

        internal static void SetLinkNoteId(object record, int value)
        {
            ((Registry2.EventFlags)record).Flag8 = value;
        }

        internal static void SetLinkOrder(object record, int value)
        {
            ((Registry2.EventFlags)record).Flag9 = value;
        }

        internal static void SetAuthorName(object record, object value)
        {
            ((Registry2.ContactInfo)record).SetGivenName((string)value);
        }

        internal static void SetAuthorCompany(object record, object value)
        {
            ((Registry2.ContactInfo)record).Surname = (string)value;
        }

        internal static void SetAuthorCity(object record, object value)
        {
            ((Registry2.ContactInfo)record).SetCity((string)value);
        }

        internal static void SetAuthorPhone(object record, object value)
        {
            ((Registry2.ContactInfo)record).Phone = (string)value;
        }

        internal static void SetAuthorEmail(object record, object value)
        {
            ((Registry2.ContactInfo)record).Email = (string)value;
        }

        internal static int GetSpouseLinkKind(object record)
        {
            return ((Registry2.SpouseLink2)record).Child;
        }

        internal static object GetSpouseLinkText(object record)
        {
            return ((Registry2.SpouseLink2)record).Status;
        }

        internal static int GetTaskId(object record)
        {
            return ((Registry2.TaskRecord)record).Id;
        }

        internal static int GetTaskItem(object record)
        {
            return ((Registry2.TaskRecord)record).Item;
        }

        internal static object GetTaskDetails(object record)
        {
            return ((Registry2.TaskRecord)record).GetStartDate();
        }

        internal static int GetTaskNote(object record)
        {
            return ((Registry2.TaskRecord)record).Note;
        }

        internal static int GetTaskComment(object record)
        {
            return ((Registry2.TaskRecord)record).Comment;
        }

        internal static int GetTaskSlotI(object record)
        {
            return ((Registry2.TaskRecord)record).GetCategoryOrdinal();
        }

        internal static bool GetTaskIsCompleted(object record)
        {
            return ((Registry2.TaskRecord)record).Completed;
        }

        internal static byte GetTaskPriorityCode(object record)
        {
            return ((Registry2.TaskRecord)record).Priority;
        }

        internal static int GetTaskCategoryCode(object record)
        {
            return ((Registry2.TaskRecord)record).Category;
        }

        internal static int GetTaskRepository(object record)
        {
            return ((Registry2.TaskRecord)record).Repository;
        }

        internal static int GetItemCount(object record)
        {
            return ((Registry2.Association2)record).GetOrdinal();
        }

        internal static object GetAuthorSlotG(object record)
        {
            return ((Registry2.ContactInfo)record).GetGivenName();
        }

        internal static object GetAuthorSurname(object record)
        {
            return ((Registry2.ContactInfo)record).Surname;
        }

        internal static object GetAuthorAddress1(object record)
        {
            return ((Registry2.ContactInfo)record).Address1;
        }

        internal static object GetAuthorAddress2(object record)
        {
            return ((Registry2.ContactInfo)record).Address2;
        }

        internal static object GetAuthorSlotQ(object record)
        {
            return ((Registry2.ContactInfo)record).GetPostalCode();
        }

        internal static object GetAuthorPhone(object record)
        {
            return ((Registry2.ContactInfo)record).Phone;
        }

        internal static object GetAuthorAfn(object record)
        {
            return ((Registry2.ContactInfo)record).AFN;
        }

        internal static int GetSourceTitleCode(object record)
        {
            return ((Registry2.SourceRecord)record).Title;
        }

        internal static int GetSourcePublisherCode(object record)
        {
            return ((Registry2.SourceRecord)record).Publisher;
        }

        internal static int GetSourceShortTitle(object record)
        {
            return ((Registry2.SourceRecord)record).ShortTitle;
        }

        internal static int GetSourceActualTextCode(object record)
        {
            return ((Registry2.SourceRecord)record).ActualText;
        }

        internal static int GetSourceComments(object record)
        {
            return ((Registry2.SourceRecord)record).Comments;
        }

        internal static int GetSourceRepository(object record)
        {
            return ((Registry2.SourceRecord)record).Repository;
        }

        internal static int GetSourceCallNumber(object record)
        {
            return ((Registry2.SourceRecord)record).CallNumber;
        }

        internal static int GetSourceMultimedia(object record)
        {
            return ((Registry2.SourceRecord)record).Multimedia;
        }

        internal static int GetRepositoryNameCode(object record)
        {
            return ((Registry2.RepositoryRecord)record).Name;
        }

        internal static int GetRepositorySlotK(object record)
        {
            return ((Registry2.RepositoryRecord)record).GetCount();
        }

        internal static int GetMediaFileName(object record)
        {
            return ((Registry2.MediaFile)record).FileName;
        }

        internal static int GetMediaCaption(object record)
        {
            return ((Registry2.MediaFile)record).Caption;
        }

        internal static int GetMediaDescription(object record)
        {
            return ((Registry2.MediaFile)record).Description;
        }

        internal static int GetMediaSlotI(object record)
        {
            return ((Registry2.MediaFile)record).GetRank();
        }

        internal static int GetMediaSlotK(object record)
        {
            return ((Registry2.MediaFile)record).GetQuality();
        }

        internal static int GetMediaSlotM(object record)
        {
            return ((Registry2.MediaFile)record).GetCitationCount();
        }

        internal static int GetMediaSlotQ(object record)
        {
            return ((Registry2.MediaFile)record).GetSourceOrdinal();
        }

        internal static bool GetMediaFlagE(object record)
        {
            return ((Registry2.MediaFile)record).GetIsLinked();
        }

        internal static bool GetMediaFlagG(object record)
        {
            return ((Registry2.MediaFile)record).GetIsEmbedded();
        }

        internal static object GetCitationSlotWs(object record)
        {
            return ((Registry2.TitleRecord)record).Abbreviation;
        }

    }
}
