using System;
using Genealogy5;

namespace App.Genealogy2
{
    /// <summary>
    /// The fields of the 420-byte person record and of its dates. Each setter is named after the
    /// offset it is read from; each takes its record as object and casts it to the one record type
    /// it serves.
    /// </summary>
    internal partial class FamilyTreeImporter
    {
        internal static void SetIndividualAt0(object record, object value)
        {
            ((Registry2.Individual)record).Sex = (string)value;
        }

        internal static void SetIndividualAt2(object record, byte value)
        {
            ((Registry2.Individual)record).SetSurnameRank(value);
        }

        internal static void SetIndividualAt12(object record, int value)
        {
            ((Registry2.Individual)record).SetModifiedFormat(value);
        }

        internal static void SetIndividualAt16(object record, int value)
        {
            ((Registry2.Individual)record).SetModifiedIsText(value);
        }

        internal static void SetIndividualAt20(object record, int value)
        {
            ((Registry2.Individual)record).Suffix = value;
        }

        internal static void SetIndividualAt24(object record, object value)
        {
            ((Registry2.Individual)record).BirthDate = (Registry2.FuzzyDate)value;
        }

        internal static void SetIndividualAt30(object record, int value)
        {
            ((Registry2.Individual)record).SetBirthOrdinal(value);
        }

        internal static void SetIndividualAt34(object record, int value)
        {
            ((Registry2.Individual)record).SetBirthFormat(value);
        }

        internal static void SetIndividualAt38(object record, int value)
        {
            ((Registry2.Individual)record).SetBirthIsText(value);
        }

        internal static void SetIndividualAt42(object record, int value)
        {
            ((Registry2.Individual)record).SetBirthIsRange(value);
        }

        internal static void SetIndividualAt50(object record, int value)
        {
            ((Registry2.Individual)record).SetSurnameFormat(value);
        }

        internal static void SetIndividualAt68(object record, object value)
        {
            ((Registry2.Individual)record).SetBirthPlaceDate((Registry2.FuzzyDate)value);
        }

        internal static void SetIndividualAt74(object record, int value)
        {
            ((Registry2.Individual)record).SetBirthCount(value);
        }

        internal static void SetIndividualAt86(object record, int value)
        {
            ((Registry2.Individual)record).SetDeathIsText(value);
        }

        internal static void SetIndividualAt94(object record, int value)
        {
            ((Registry2.Individual)record).SetSurnameIsRange(value);
        }

        internal static void SetIndividualAt126(object record, int value)
        {
            ((Registry2.Individual)record).SetDeathNote(value);
        }

        internal static void SetIndividualAt130(object record, int value)
        {
            ((Registry2.Individual)record).SetDeathCitation(value);
        }

        internal static void SetIndividualAt138(object record, int value)
        {
            ((Registry2.Individual)record).SetSurnameQuality(value);
        }

        internal static void SetIndividualAt156(object record, object value)
        {
            ((Registry2.Individual)record).SetDeathPlace((Registry2.FuzzyDate)value);
        }

        internal static void SetIndividualAt162(object record, int value)
        {
            ((Registry2.Individual)record).SetDeathQuality(value);
        }

        internal static void SetIndividualAt166(object record, int value)
        {
            ((Registry2.Individual)record).SetDeathSourceOrdinal(value);
        }

        internal static void SetIndividualAt174(object record, int value)
        {
            ((Registry2.Individual)record).SetDeathIsTextAlt(value);
        }

        internal static void SetIndividualAt182(object record, int value)
        {
            ((Registry2.Individual)record).SetSurnameCitation(value);
        }

        internal static void SetIndividualAt200(object record, object value)
        {
            ((Registry2.Individual)record).SetSurnameDate((Registry2.FuzzyDate)value);
        }

        internal static void SetIndividualAt210(object record, int value)
        {
            ((Registry2.Individual)record).SetSurnameSource(value);
        }

        internal static void SetIndividualAt228(object record, object value)
        {
            ((Registry2.Individual)record).SetSurnameAltDate((Registry2.FuzzyDate)value);
        }

        internal static void SetIndividualAt238(object record, int value)
        {
            ((Registry2.Individual)record).SetSurnameReference(value);
        }

        internal static void SetIndividualAt272(object record, int value)
        {
            ((Registry2.Individual)record).Multimedia = value;
        }

        internal static void SetIndividualAt276(object record, int value)
        {
            ((Registry2.Individual)record).SetEventNote(value);
        }

        internal static void SetIndividualAt288(object record, int value)
        {
            ((Registry2.Individual)record).SetEventOrdinal(value);
        }

        internal static void SetIndividualAt308(object record, DateTime value)
        {
            ((Registry2.Individual)record).SetModifiedDate(value);
        }

        internal static void SetIndividualAt324(object record, int value)
        {
            ((Registry2.Individual)record).SetNicknameOrdinal(value);
        }

        internal static void SetIndividualAt328(object record, int value)
        {
            ((Registry2.Individual)record).SetCreatedOrdinal(value);
        }

        internal static void SetIndividualAt336(object record, int value)
        {
            ((Registry2.Individual)record).Prefix = value;
        }

        internal static void SetIndividualAt340(object record, int value)
        {
            ((Registry2.Individual)record).EventType = value;
        }

        internal static void SetIndividualAt348(object record, int value)
        {
            ((Registry2.Individual)record).SetDeathCountAlt(value);
        }

        internal static void SetIndividualAt352(object record, int value)
        {
            ((Registry2.Individual)record).SetDeathIsRangeAlt(value);
        }

        internal static void SetIndividualAt360(object record, int value)
        {
            ((Registry2.Individual)record).Marriage = value;
        }

        internal static void SetIndividualAt393(object record, bool value)
        {
            ((Registry2.Individual)record).SetEventIsText(value);
        }

        internal static object GetPersonSex(object record)
        {
            return ((Registry2.Individual)record).Sex;
        }

        internal static object GetPersonAfn(object record)
        {
            return ((Registry2.Individual)record).AFN;
        }

        internal static object GetPersonBirthDate(object record)
        {
            return ((Registry2.Individual)record).BirthDate;
        }

        internal static object GetPersonDeathDate(object record)
        {
            return ((Registry2.Individual)record).DeathDate;
        }

        internal static int GetPersonNote(object record)
        {
            return ((Registry2.Individual)record).Note;
        }

        internal static int GetPersonEvent(object record)
        {
            return ((Registry2.Individual)record).Event;
        }

        internal static int GetPersonEventType(object record)
        {
            return ((Registry2.Individual)record).EventType;
        }

        internal static int GetPersonMultimedia(object record)
        {
            return ((Registry2.Individual)record).Multimedia;
        }

        internal static int GetPersonSurnameCode(object record)
        {
            return ((Registry2.Individual)record).Surname;
        }

        internal static int GetPersonPrefixCode(object record)
        {
            return ((Registry2.Individual)record).Suffix;
        }

        internal static int GetPersonSuffixCode(object record)
        {
            return ((Registry2.Individual)record).Nickname;
        }

        internal static int GetPersonNicknameCode(object record)
        {
            return ((Registry2.Individual)record).GetNicknameOrdinal();
        }

        internal static int GetPersonSlotB(object record)
        {
            return ((Registry2.Individual)record).GetDeathIsRangeAlt();
        }

        internal static int GetPersonSlotD(object record)
        {
            return ((Registry2.Individual)record).GetDeathCountAlt();
        }

        internal static int GetPersonSlotL(object record)
        {
            return ((Registry2.Individual)record).GetEventCount();
        }

        internal static int GetPersonSlotN(object record)
        {
            return ((Registry2.Individual)record).Prefix;
        }

        internal static int GetPersonSlotP(object record)
        {
            return ((Registry2.Individual)record).GetSurnameOrdinal();
        }

        internal static int GetPersonSlotR(object record)
        {
            return ((Registry2.Individual)record).GetCreatedOrdinal();
        }

        internal static int GetPersonSlotX(object record)
        {
            return ((Registry2.Individual)record).GetModifiedOrdinal();
        }

        internal static int GetPersonSlotZ(object record)
        {
            return ((Registry2.Individual)record).GetModifiedFormat();
        }

        internal static int GetPersonSlotAb(object record)
        {
            return ((Registry2.Individual)record).GetModifiedIsText();
        }

        internal static int GetPersonSlotEp(object record)
        {
            return ((Registry2.Individual)record).GetBirthOrdinal();
        }

        internal static int GetPersonSlotEr(object record)
        {
            return ((Registry2.Individual)record).GetBirthFormat();
        }

        internal static int GetPersonSlotEt(object record)
        {
            return ((Registry2.Individual)record).GetBirthIsText();
        }

        internal static int GetPersonSlotEv(object record)
        {
            return ((Registry2.Individual)record).GetBirthIsRange();
        }

        internal static object GetPersonSlotEx(object record)
        {
            return ((Registry2.Individual)record).GetBirthPlaceDate();
        }

        internal static int GetPersonSlotFd(object record)
        {
            return ((Registry2.Individual)record).GetDeathFormat();
        }

        internal static int GetPersonSlotFf(object record)
        {
            return ((Registry2.Individual)record).GetDeathIsText();
        }

        internal static int GetPersonSlotFj(object record)
        {
            return ((Registry2.Individual)record).GetDeathRange();
        }

        internal static int GetPersonSlotFl(object record)
        {
            return ((Registry2.Individual)record).GetDeathCount();
        }

        internal static object GetPersonSlotFr(object record)
        {
            return ((Registry2.Individual)record).GetDeathPlace();
        }

        internal static int GetPersonSlotFt(object record)
        {
            return ((Registry2.Individual)record).GetDeathQuality();
        }

        internal static int GetPersonSlotFv(object record)
        {
            return ((Registry2.Individual)record).GetDeathSourceOrdinal();
        }

        internal static int GetPersonSlotFx(object record)
        {
            return ((Registry2.Individual)record).GetDeathFormatAlt();
        }

        internal static int GetPersonSlotGf(object record)
        {
            return ((Registry2.Individual)record).GetSuffixNote();
        }

        internal static object GetPersonSlotHf(object record)
        {
            return ((Registry2.Individual)record).GetSurnameDate();
        }

        internal static int GetPersonSlotHh(object record)
        {
            return ((Registry2.Individual)record).GetSurnameCount();
        }

        internal static object GetPersonSlotHj(object record)
        {
            return ((Registry2.Individual)record).GetSurnameAltDate();
        }

        internal static int GetPersonSlotHt(object record)
        {
            return ((Registry2.Individual)record).GetSurnameIsRange();
        }

        internal static int GetPersonSlotHv(object record)
        {
            return ((Registry2.Individual)record).GetSurnameQuality();
        }

        internal static int GetPersonSlotHx(object record)
        {
            return ((Registry2.Individual)record).GetSurnameCitation();
        }

        internal static int GetPersonSlotHz(object record)
        {
            return ((Registry2.Individual)record).GetSurnameSource();
        }

        internal static int GetPersonSlotIb(object record)
        {
            return ((Registry2.Individual)record).GetSurnameReference();
        }

        internal static int GetPersonSlotIp(object record)
        {
            return ((Registry2.Individual)record).GetEventNote();
        }

        internal static void SetDateIsText(object date, bool value)
        {
            ((Registry2.FuzzyDate)date).IsText = value;
        }

        internal static void SetDateSlotA(object date, int value)
        {
            ((Registry2.FuzzyDate)date).SetFormat(value);
        }

        internal static void SetDateFlag(object date, bool value)
        {
            ((Registry2.FuzzyDate)date).SetIsRange(value);
        }

        internal static void SetDateMonth(object date, int value)
        {
            ((Registry2.FuzzyDate)date).Month = value;
        }

        internal static void SetDateType(object date, int value)
        {
            ((Registry2.FuzzyDate)date).Type = value;
        }

        internal static void SetDateSlotB(object date, int value)
        {
            ((Registry2.FuzzyDate)date).SetOrdinal(value);
        }

        internal static int GetDateSlotC(object date)
        {
            return ((Registry2.FuzzyDate)date).GetOrdinal();
        }
    }
}
