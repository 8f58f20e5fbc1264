/*
 * Converts between dates in a twelve-month solar calendar and continuous day numbers, and supplies
 * the month, era and day names used to display them. Each year starts on a day found
 * astronomically: NewYearOnOrBefore tests the sun's true longitude at midday for a fixed location,
 * and both ToJulianDay and FromJulianDay are built on it. Month and year lengths are not read from
 * a table but measured by subtracting two ToJulianDay results. All state is static and shared by
 * every instance: the settings, two fixed name sets, and CurrentNames, which OnCultureChanged
 * replaces.
 */
namespace PersianCalendar;
using Telvozo.MyFamilyTree;
using CalendarConversion2;
using CalendarText;
using Ephemeris;
using fw;
using Localization3;
using Numerics;
using Startup;
using System;
using System.Globalization;
using System.Linq;

internal class PersianCalendarProvider : CalendarConverter
{
    private static readonly CalendarSettings Settings;
    private static readonly CalendarNames DefaultNames;
    private static readonly CalendarNames AlternateNames;
    /// <summary>
    /// The only mutable name set, and it is static, so a culture change made through any instance
    /// changes the month names returned by every instance.
    /// </summary>
    private static CalendarNames CurrentNames;
    /// <summary>
    /// Read only by MiddayUniversalTime, so these coordinates decide on which day each year begins.
    /// </summary>
    private static readonly Location TehranLocation;

    /// <summary>
    /// Returns the same static settings object, built once in the static constructor, for every
    /// instance.
    /// </summary>
    internal override CalendarSettings __n1fdec0a3db0b5b441e990566() { return Settings; }
    internal override CalendarNames GetMonthNames() { return CurrentNames; }
    /// <summary>
    /// The era names come from the fixed alternate set and do not follow OnCultureChanged.
    /// </summary>
    internal override CalendarNames GetEraNames() { return AlternateNames; }

    /// <summary>
    /// Takes local midday at the fixed location for the given day, then subtracts that location's
    /// offset to get universal time, so the sun is tested at the same local moment each day.
    /// </summary>
    private static double MiddayUniversalTime(double day)
    {
        return Astronomy.SubtractLocationOffset(Astronomy.LocalMiddayTime(day, TehranLocation), TehranLocation);
    }
    private static double NewYearOnOrBefore(double day)
    {
        // The search starts one day before the floored time that NearestSolarTermTime returns for
        // term 0, and MathHelper.Min is given a test that passes when the sun's true longitude at
        // that day's midday is at most 2.
        return MathHelper.Min(MathHelper.FloorValue(Astronomy.NearestSolarTermTime(0, MiddayUniversalTime(day))) - 1, new Func<double, bool>(d => Astronomy.SunTrueLongitude(MiddayUniversalTime(d)) <= 2));
    }

    internal override bool IsLeapYear(int year)
    {
        // A year is leap when its first day and the next year's first day are 366 days apart, so
        // leap years follow the astronomy rather than a cycle rule.
        return (int)GetDayDifference(new CalendarDate(year, 1, 1), new CalendarDate(year + 1, 1, 1)) == 366;
    }

    internal override int CountMonthsInYear(int year)
    {
        // Returns GetEraCount whatever the year.
        return GetEraCount();
    }

    /// <summary>
    /// Measures a month as the gap between its first day and the next month's first day; the isLeap
    /// flag plays no part.
    /// </summary>
    internal override int GetDaysInMonth2(int year, int month, bool isLeap)
    {
        int nextYear = year;
        int nextMonth = month + 1;
        // Rolls over past the last month: for month 12 the end point becomes month 1 of year + 1.
        if (month >= CountMonthsInYear(year))
        {
            nextMonth = 1;
            nextYear++;
        }

        return (int)GetDayDifference(new CalendarDate(year, month, 1), new CalendarDate(nextYear, nextMonth, 1));
    }

    /// <summary>
    /// Fixed nominal lengths: 31 days for months 1 to 6, 30 for months 7 to 12, and 0 for any other
    /// number.
    /// </summary>
    internal override int GetLeapMonthOffset(int month)
    {
        int days;
        switch (month)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
                { days = 31; break; }
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
                { days = 30; break; }
            default:
                { days = 0; break; }
        }
        return days;
    }

    internal override double ToJulianDay(CalendarDate date)
    {
        // There is no year zero: year 1 has 0 elapsed years, year 5 has 4, and a negative year is
        // used as it is.
        int years = date.Year > 0 ? date.Year - 1 : date.Year;
        // Days before the month: month 7 gives 31 × 6 = 186 and month 8 gives 30 × 7 + 6 = 216,
        // which is 186 + 30.
        int days = date.Month > 7 ? 30 * (date.Month - 1) + 6 : 31 * (date.Month - 1);

        // Estimates a day 180 days past GetMinimumYear plus the elapsed years at 365.242189 days
        // each, snaps it back to a new year, and then adds the month offset and the day. Year 1,
        // month 1, day 1 therefore gives the new-year day itself.
        return NewYearOnOrBefore(MathHelper.FloorValue(GetMinimumYear() + 180 + 365.242189 * years)) - 1 + days + date.Day;
    }

    internal override CalendarDate FromJulianDay(double julianDay)
    {
        // Rounds the mean years between the found new year and GetMinimumYear: a gap of 365 days
        // gives floor(0.9993 + 0.5) + 1 = 2.
        int count = (int)MathHelper.FloorValue((NewYearOnOrBefore(julianDay) - GetMinimumYear()) / 365.242189 + 0.5) + 1;
        // A count of 0 or below is moved down by one so that year 0 is skipped, which matches
        // ToJulianDay.
        int year = count > 0 ? count : count - 1;
        double dayOfYear = 1 + julianDay - ToJulianDay(new CalendarDate(year, 1, 1));
        // Multiplying by 1/31 and 1/30 is the inverse of the offsets in ToJulianDay: day 186 gives
        // month 6, day 187 gives ceil(181/30) = 7, and day 217 gives ceil(211/30) = 8.
        int month = dayOfYear <= 186
            ? (int)MathHelper.CeilingValue(0.03225806451612903 * dayOfYear)
            : (int)MathHelper.CeilingValue(0.03333333333333333 * (dayOfYear - 6));
        int day = (int)(julianDay - ToJulianDay(new CalendarDate(year, month, 1)) + 1);
        return new CalendarDate(year, month, day);
    }

    internal override void OnCultureChanged(CultureInfo culture)
    {
        // A null culture, or one with the same name as the current culture, leaves the names as
        // they are.
        if (culture == null)
            return;
        if (culture.Name == GetCulture()?.Name)
            return;

        SetCulture(culture);

        // A culture that offers no PersianCalendar gets a fresh copy of the default name set.
        if (culture.OptionalCalendars.FirstOrDefault(c => c is System.Globalization.PersianCalendar) == null)
        {
            CalendarNames defaults = new CalendarNames();
            defaults.SetLongMonthNamesList(DefaultNames.GetLongMonthNames());
            defaults.SetShortMonthNamesList(DefaultNames.GetShortMonthNames());
            defaults.SetMonthNamesGenitive(DefaultNames.GetMonthNamesGenitive());
            defaults.SetMonthNames(DefaultNames.GetMonthNames());
            defaults.SetDayNamesShort(DefaultNames.GetDayNamesShort());
            CurrentNames = defaults;
            return;
        }

        CalendarNames names = new CalendarNames();
        // Slot 0 is left empty, as in the default lists, so that the month numbers 1 to 12 index
        // the arrays directly.
        names.SetLongMonthNamesList(new string[GetLeapMonthIndex() + 1]);
        names.SetShortMonthNamesList(new string[GetLeapMonthIndex() + 1]);
        names.SetMonthNamesGenitive(new string[GetMonthLength()]);
        names.SetMonthNames(new string[GetMonthLength()]);
        names.SetDayNamesShort(DefaultNames.GetDayNamesShort());
        CurrentNames = names;

        CultureInfo persianCulture = new CultureInfo(culture.Name);
        persianCulture.DateTimeFormat.Calendar = new System.Globalization.PersianCalendar();

        // Blank entries are dropped before copying. If fewer than GetLeapMonthIndex() names
        // remain, List.CopyTo throws, because it copies exactly that many items into slots
        // starting at 1.
        persianCulture.DateTimeFormat.AbbreviatedMonthNames.Where(m => !string.IsNullOrWhiteSpace(m)).ToList()
            .CopyTo(0, CurrentNames.GetLongMonthNames(), 1, GetLeapMonthIndex());
        persianCulture.DateTimeFormat.MonthNames.Where(m => !string.IsNullOrWhiteSpace(m)).ToList()
            .CopyTo(0, CurrentNames.GetShortMonthNames(), 1, GetLeapMonthIndex());
        CurrentNames.SetMonthNamesGenitive(persianCulture.DateTimeFormat.AbbreviatedDayNames.Where(d => !string.IsNullOrWhiteSpace(d)).ToArray());
        CurrentNames.SetMonthNames(persianCulture.DateTimeFormat.DayNames.Where(d => !string.IsNullOrWhiteSpace(d)).ToArray());
    }

    /// <summary>
    /// All state is static, so the only work here is the Bootstrapper.cwdq call.
    /// </summary>
    public PersianCalendarProvider()
    {
        Bootstrapper.cwdq();
    }

    static PersianCalendarProvider()
    {
        Bootstrapper.cwdq();

        // The abbreviation comes from the string table, and the numeric settings are passed
        // exactly as shown.
        CalendarSettings settings = new CalendarSettings();
        settings.Abbreviation = StringTable.cwao(178702);
        settings.aflw(226896);
        settings.afly(1);
        settings.afma(6);
        settings.afmc(7);
        settings.afme(12);
        settings.afmg(12);
        settings.afmi(12);
        Settings = settings;

        CalendarNames names = new CalendarNames();
        // The seven-entry lists serve as both month names and genitive names, while the
        // thirteen-entry lists begin with an empty slot so that month numbers index them directly.
        names.SetMonthNames(new string[] { StringTable.cwao(178710), StringTable.cwao(178728), StringTable.cwao(178744), StringTable.cwao(178762), StringTable.cwao(178782), StringTable.cwao(178802), StringTable.cwao(178814) });
        names.SetMonthNamesGenitive(new string[] { StringTable.cwao(178710), StringTable.cwao(178728), StringTable.cwao(178744), StringTable.cwao(178762), StringTable.cwao(178782), StringTable.cwao(178802), StringTable.cwao(178814) });
        names.SetShortMonthNamesList(new string[] { string.Empty, StringTable.cwao(178826), StringTable.cwao(178844), StringTable.cwao(178864), StringTable.cwao(178878), StringTable.cwao(178888), StringTable.cwao(178902), StringTable.cwao(178918), StringTable.cwao(178928), StringTable.cwao(178940), StringTable.cwao(178950), StringTable.cwao(178958), StringTable.cwao(178970) });
        names.SetLongMonthNamesList(new string[] { string.Empty, StringTable.cwao(178826), StringTable.cwao(178844), StringTable.cwao(178864), StringTable.cwao(178878), StringTable.cwao(178888), StringTable.cwao(178902), StringTable.cwao(178918), StringTable.cwao(178928), StringTable.cwao(178940), StringTable.cwao(178950), StringTable.cwao(178958), StringTable.cwao(178970) });
        names.SetDayNamesShort(new string[] { StringTable.cwao(97070), StringTable.cwao(178984) });
        DefaultNames = names;

        // The alternate set keeps the same layout as the default set, using different string-table
        // entries.
        names = new CalendarNames();
        names.SetMonthNames(new string[] { StringTable.cwao(178992), StringTable.cwao(179018), StringTable.cwao(179042), StringTable.cwao(179066), StringTable.cwao(179094), StringTable.cwao(179122), StringTable.cwao(179138) });
        names.SetMonthNamesGenitive(new string[] { StringTable.cwao(178992), StringTable.cwao(179018), StringTable.cwao(179042), StringTable.cwao(179066), StringTable.cwao(179094), StringTable.cwao(179122), StringTable.cwao(179138) });
        names.SetShortMonthNamesList(new string[] { string.Empty, StringTable.cwao(179156), StringTable.cwao(179178), StringTable.cwao(179204), StringTable.cwao(179222), StringTable.cwao(179232), StringTable.cwao(179248), StringTable.cwao(179270), StringTable.cwao(179282), StringTable.cwao(179294), StringTable.cwao(179306), StringTable.cwao(179316), StringTable.cwao(179332) });
        names.SetLongMonthNamesList(new string[] { string.Empty, StringTable.cwao(179156), StringTable.cwao(179178), StringTable.cwao(179204), StringTable.cwao(179222), StringTable.cwao(179232), StringTable.cwao(179248), StringTable.cwao(179270), StringTable.cwao(179282), StringTable.cwao(179294), StringTable.cwao(179306), StringTable.cwao(179316), StringTable.cwao(179332) });
        names.SetDayNamesShort(new string[] { StringTable.cwao(97070), StringTable.cwao(178984) });
        AlternateNames = names;

        // Names start as the default set until OnCultureChanged replaces them.
        CurrentNames = DefaultNames;

        // The location is built last, but it must be set before any conversion runs, because
        // MiddayUniversalTime reads it on every call.
        Location tehran = new Location();
        tehran.Latitude = 35.68;
        tehran.Longitude = 51.42;
        tehran.SetElevation(1100);
        tehran.SetZone(0.14583333333333334);
        TehranLocation = tehran;
    }
}
