using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
  class TaiwanLunisolarCalendarCalculator : LunisolarCalendarCalculator
  {
    private static readonly CalendarData FormatData	= new CalendarData {Abbreviation = "Taiwan", FirstMonthOfYear = 1, FirstDayOfWeek = 1, DaysInCalendarWeek = 7, MonthsInCalendarYear = 12, MonthsInCalendarLeapYear = 13, NamedMonthsInYear = 12};
    private static readonly CalendarLocalizationData	LocalizationDataTc	= new CalendarLocalizationData {
      DayOfWeekNames		= new[] {"星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六"},
      ShortDayOfWeekNames		= new[] {"週日", "週一", "週二", "週三", "週四", "週五", "週六"},
      EraNames				= new[] {"中華民國", "前中華民國"},
      MMonthNames				= new[] {"", "一月", "二月", "三月", "四月", "五月", "六月", "七月", "八月", "九月", "十月", "十一月", "十二月"},
      MMMonthNames				= new[] {"", "一月", "二月", "三月", "四月", "五月", "六月", "七月", "八月", "九月", "十月", "十一月", "十二月"},
      MMMMonthNames			= new[] {"", "一月", "二月", "三月", "四月", "五月", "六月", "七月", "八月", "九月", "十月", "十一月", "十二月"},
      MMMMMonthNames				= new[] {"", "一月", "二月", "三月", "四月", "五月", "六月", "七月", "八月", "九月", "十月", "十一月", "十二月"},
    };
    private static readonly string[]	DayOfWeekNameList	= new[] {"", ResourceText(19084), ResourceText(19090), ResourceText(19096), ResourceText(19102), ResourceText(19108), ResourceText(19114), ResourceText(19120), ResourceText(19126), ResourceText(19132), ResourceText(19138)};
    private static readonly string[]	MonthNameList	= new[] {"", "正月", "二月", "三月", "四月", "五月", "六月", "七月", "八月", "九月", "十月", "冬月", "臘月"};
    private static readonly string[]	DayNameList	= new[] {"", ResourceText(19216), ResourceText(19224), ResourceText(19232), ResourceText(19240), ResourceText(19248), ResourceText(19256), ResourceText(19264), ResourceText(19272), ResourceText(19280), ResourceText(19288), ResourceText(19016), ResourceText(19024), ResourceText(19296), ResourceText(19304), ResourceText(19312), ResourceText(19320), ResourceText(19328), ResourceText(19336), ResourceText(19344), ResourceText(19352), ResourceText(19360), ResourceText(19368), ResourceText(19376), ResourceText(19384), ResourceText(19392), ResourceText(19400), ResourceText(19408), ResourceText(19416), ResourceText(19424), ResourceText(19432)};
    private static readonly Dictionary<double, int>	ToDayOverrideDataTc	= new Dictionary<double, int>
    {{double.MinValue, -1911},
     {698026, -1911},
    };
    private static readonly Dictionary<double, int>	ToYearOverrideDataTc	= new Dictionary<double, int>
    {{double.MinValue, 0},
     {698026, 1},
    };
    private readonly int	MinYear = 0;
    private readonly int	MaxYear = 9999;

#if NET40
    #pragma warning disable 649
#endif
    private static readonly short[] MonthInfo = LoadMonthInfo();
    #pragma warning restore 649
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static short[] LoadMonthInfo()
    {
      short[] o;

      var bytes	= Properties.Resources.apkv();
      o		= new short[bytes.Length/2];

      Buffer.BlockCopy(bytes, 0, o, 0, bytes.Length);

      return o;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string ResourceText(int id)
    {
      return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override int	GetYearInfo(int year, int field)
    {
      int	i;

      year = year - this.GetMinYear();

      if (year<0)
        year = 0;

      if (year > this.GetMaxYear()-this.GetMinYear()+1)
        year = 0;

      i = 4*year;
      return MonthInfo[i + field];
    }

    #region	Localized data

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override CalendarData	GetData() // CalendarData
    {
      return FormatData;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override CalendarLocalizationData	GetLocalizationData() // CalendarLocalizationData
    {
      return LocalizationDataTc;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override CalendarLocalizationData	GetAlternateLocalizationData() // CalendarLocalizationData
    {
      return LocalizationDataTc;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override Dictionary<double, int>	GetEraYearOffsets()
    {
      return ToDayOverrideDataTc;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override Dictionary<double, int>	GetEraNumbers()
    {
      return ToYearOverrideDataTc;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override string[]	GetCelestialStems() // DayOfWeekNames
    {
      return DayOfWeekNameList;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override string[]	GetEarthlyBranches() // MonthNames
    {
      return MonthNameList;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override string	GetLeapMonthPattern() // DateFormatString
    {
      return "yyyy'年'M'月'divMd'日''期'";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override int	GetMinYear() // MinYear
    {
      return MinYear;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override int	GetMaxYear() // MaxYear
    {
      return MaxYear;
    }

    #endregion

    #region Formatting

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override String	GetEraNameFromDate(Date date, DateFormatter.TextOption option) // GetEraName
    {
      UIDate	uiDate	= this.GetUIDateFromDate(date);
      return this.GetLocalizationData().EraNames[uiDate.Era];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override String	GetDayOfMonthString(Date date, string formatToken) // GetDayName
    {
      return DayNameList[(int)date.Day];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override String	GetMonthOfYearString(Date date, string formatToken, DateFormatter.TextOption option) // GetMonthName
    {
      UIDate	uiDate	= this.GetUIDateFromDate(date);

      if (formatToken == ResourceText(18682))
      {
        return this.GetLocalizationData().MMonthNames[(int)uiDate.Month];
      }
      else if (formatToken == ResourceText(18688))
      {
        return this.GetLocalizationData().MMMonthNames[(int)uiDate.Month];
      }
      else if (formatToken == ResourceText(18696))
      {
        return this.GetLocalizationData().MMMMonthNames[(int)uiDate.Month];
      }
      else if (formatToken == ResourceText(18706))
      {
        return this.GetLocalizationData().MMMMMonthNames[(int)uiDate.Month];
      }

      return string.Empty;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override String	GetYearString(Date date, int offset, string formatToken) // AddOnText
    {
      return string.Empty;
    }

    #endregion
  }

  class VietnameseLunisolarCalendarCalculator : LunisolarCalendarCalculator
  {
    #region	Localize Data

    private static readonly CalendarData FormatData	= new CalendarData {Abbreviation = "Vietnam", FirstMonthOfYear = 1, FirstDayOfWeek = 1, DaysInCalendarWeek = 7, MonthsInCalendarYear = 12, MonthsInCalendarLeapYear = 13, NamedMonthsInYear = 12};
    private static readonly CalendarLocalizationData	LocalizationDataVietnamese	= new CalendarLocalizationData {
      DayOfWeekNames		= new[] {"Chủ nhật", "Thứ Hai", "Thứ Ba", "Thứ Tư", "Thứ Năm", "Thứ Sáu", "Thứ bảy"},
      ShortDayOfWeekNames		= new[] {"CNhật", "Hai", "Ba", "Tư", "Năm", "Sáu", "Bảy"},
      EraNames				= new[] {"", ""},
      MMMMonthNames			= new[] {"", "Tháng Giêng", "Tháng Hai", "Tháng Ba", "Tháng Tư", "Tháng Năm", "Tháng Sáu", "Tháng Bảy", "Tháng Tám", "Tháng Chín", "Tháng Mười", "Tháng Một", "Tháng Chạp"},
      MMMMMonthNames				= new[] {"", "Tháng Giêng", "Tháng Hai", "Tháng Ba", "Tháng Tư", "Tháng Năm", "Tháng Sáu", "Tháng Bảy", "Tháng Tám", "Tháng Chín", "Tháng Mười", "Tháng Một", "Tháng Chạp"},
    };
    private static readonly string[]	DayOfWeekNameList	= new[] {"", ResourceText(19990), ResourceText(20002), ResourceText(20010), ResourceText(20022), ResourceText(20034), ResourceText(20044), ResourceText(20052), ResourceText(20064), ResourceText(20074), ResourceText(20086)};
    private static readonly string[]	MonthNameList	= new[] {"", "Giêng", "Hai", "Ba", "Tư", "Năm", "Sáu", "Bảy", "Tám", "Chín", "Mười", "Một", "Chạp"};
    private static readonly Dictionary<double, int>	ToDayOverrideDataVietnamese	= new Dictionary<double, int>
    {{double.MinValue,  2637},
     {-963099, 2637},
    };
    private static readonly Dictionary<double, int>	ToYearOverrideDataVietnamese	= new Dictionary<double, int>
    {{double.MinValue,  0},
     {-963099, 1},
    };

    #endregion Localize Data
    #region	Implementation

    private readonly int	MinYear = 0;
    private readonly int	MaxYear = 9999;

#if NET40
    #pragma warning disable 649
#endif
    #pragma warning restore 649
    private static readonly short[] MonthInfo = LoadMonthInfo();
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static short[] LoadMonthInfo()
    {
      var bytes	= Properties.Resources.apky();
      var o	= new short[
      (bytes.Length) / 2];
      Buffer.BlockCopy(bytes, 0, o, 0, bytes.Length);
      return o;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string ResourceText(int id)
    {
      return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override int	GetYearInfo(int year, int field)
    {
      int	i;

      year = year - this.GetMinYear();

      if (year<0)
        year = 0;

      if (year > this.GetMaxYear()-this.GetMinYear()+1)
        year = 0;

      i = 4*year;
      return MonthInfo[i + field];
    }

    #region	Localized data

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override CalendarData	GetData() // CalendarData
    {
      return FormatData;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override CalendarLocalizationData	GetLocalizationData() // CalendarLocalizationData
    {
      return LocalizationDataVietnamese;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override CalendarLocalizationData	GetAlternateLocalizationData() // CalendarLocalizationData
    {
      return LocalizationDataVietnamese;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override Dictionary<double, int>	GetEraYearOffsets()
    {
      return ToDayOverrideDataVietnamese;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override Dictionary<double, int>	GetEraNumbers()
    {
      return ToYearOverrideDataVietnamese;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override string[]	GetCelestialStems() // DayOfWeekNames
    {
      return DayOfWeekNameList;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override string[]	GetEarthlyBranches() // MonthNames
    {
      return MonthNameList;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override string	GetLeapMonthPattern() // DateFormatString
    {
      return "ngày d-dd-divMd-dd, 'tháng' M, 'năm' yyyy";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override int	GetMinYear() // MinYear
    {
      return MinYear;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override int	GetMaxYear() // MaxYear
    {
      return MaxYear;
    }

    #endregion

    #region Formatting

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override String	GetYearString(Date date, int offset, string formatToken) // AddOnText
    {
      return string.Empty;
    }

    #endregion

    #endregion	Implementation
  }
}
