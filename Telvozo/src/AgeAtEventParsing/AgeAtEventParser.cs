/*
 * Turns free-text age-at-event strings into an AgeAtEvent. The text is uppercased and run through
 * a fixed chain of ordinal substitutions that fold spelling variants onto a few shared tokens and
 * drop filler. It is then matched against one compiled regular expression. A match yields a Custom
 * age with a prefix and year, month, week and day counts; a non-match keeps the caller's text as
 * TextOnly.
 */
using Telvozo.MyFamilyTree;
using Localization3;
using StringExtensions;
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace AgeAtEventParsing
{
  internal static class AgeAtEventParser
  {
    /// <summary>
    /// Built once by the static constructor and shared by every call. ParseAge reads its groups by
    /// name, so the pattern and those group names must stay in step.
    /// </summary>
    private static readonly Regex AgeRegex;

    static AgeAtEventParser()
    {
      AgeAtEventParser.AgeRegex = new Regex(StringTable.cwao(40632), RegexOptions.Compiled);
    }

    internal static AgeAtEvent ParseAge(string text)
    {
      // Null becomes an empty string, so later steps always work on a non-null uppercase copy,
      // while text keeps the caller's original for the no-match result.
      string value = text?.ToUpperInvariant() ?? string.Empty;
      // These three exact values skip normalization and return TextOnly holding the uppercased
      // form, unlike the no-match path below, which returns the text as given.
      if (value == StringTable.cwao(40214) || value == StringTable.cwao(40236) || value == StringTable.cwao(40250))
        return new AgeAtEvent()
        {
          Kind = AgeAtEventKind.TextOnly,
          Text = value
        };
      // Replacements are ordinal and case-sensitive, which is why the text was uppercased first.
      // Several spellings map to one target token, so the regex needs only one form per unit.
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40266), StringTable.cwao(38596), StringComparison.Ordinal);
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40280), StringTable.cwao(38596), StringComparison.Ordinal);
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40294), StringTable.cwao(38596), StringComparison.Ordinal);
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40306), StringTable.cwao(38596), StringComparison.Ordinal);
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40318), StringTable.cwao(38596), StringComparison.Ordinal);
      // Affects every J in the string, not only unit words, so patterns applied after this line
      // can only match if written without J.
      value = value.Replace('J', 'Y');
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40326), StringTable.cwao(37218), StringComparison.Ordinal);
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40342), StringTable.cwao(37218), StringComparison.Ordinal);
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40358), StringTable.cwao(37218), StringComparison.Ordinal);
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40372), StringTable.cwao(37218), StringComparison.Ordinal);
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40386), StringTable.cwao(37218), StringComparison.Ordinal);
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40394), StringTable.cwao(40406), StringComparison.Ordinal);
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40412), StringTable.cwao(40406), StringComparison.Ordinal);
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40424), StringTable.cwao(40406), StringComparison.Ordinal);
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40434), StringTable.cwao(40406), StringComparison.Ordinal);
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40444), StringTable.cwao(40406), StringComparison.Ordinal);
      // Likewise no T survives past here, so later patterns must be written in their D form.
      value = value.Replace('T', 'D');
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40452), StringTable.cwao(40466), StringComparison.Ordinal);
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40472), StringTable.cwao(40406), StringComparison.Ordinal);
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40488), StringTable.cwao(40466), StringComparison.Ordinal);
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40500), StringTable.cwao(40406), StringComparison.Ordinal);
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40514), StringTable.cwao(38596), StringComparison.Ordinal);
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40522), StringTable.cwao(37218), StringComparison.Ordinal);
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40530), StringTable.cwao(40406), StringComparison.Ordinal);
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40538), StringTable.cwao(40466), StringComparison.Ordinal);
      // After all folding, these three patterns are deleted outright rather than mapped.
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(39632), string.Empty, StringComparison.Ordinal);
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40546), string.Empty, StringComparison.Ordinal);
      value = StringHelpers.ReplaceWith(value, StringTable.cwao(40560), string.Empty, StringComparison.Ordinal);
      Match match = AgeAtEventParser.AgeRegex.Match(value);
      if (!match.Success)
      {
        // Blank input gives a default AgeAtEvent. Any other non-match is kept verbatim, with its
        // original casing, as TextOnly.
        if (string.IsNullOrWhiteSpace(text))
          return new AgeAtEvent();
        return new AgeAtEvent()
        {
          Kind = AgeAtEventKind.TextOnly,
          Text = text
        };
      }
      AgeAtEvent ageAtEvent = new AgeAtEvent();
      ageAtEvent.Kind = AgeAtEventKind.Custom;
      string str1 = match.Groups[StringTable.cwao(40570)]?.Value;
      string str2 = match.Groups[StringTable.cwao(40584)]?.Value;
      string str3 = match.Groups[StringTable.cwao(40596)]?.Value;
      string str4 = match.Groups[StringTable.cwao(40610)]?.Value;
      string str5 = match.Groups[StringTable.cwao(40622)]?.Value;
      // Only the two exact prefix tokens set a comparison. An empty or other value leaves Blank.
      if (str1 == StringTable.cwao(17460))
        ageAtEvent.Prefix = AgeAtEventPrefix.LessThan;
      else if (str1 == StringTable.cwao(17478))
        ageAtEvent.Prefix = AgeAtEventPrefix.GreaterThan;
      else
        ageAtEvent.Prefix = AgeAtEventPrefix.Blank;
      int years;
      int months;
      int weeks;
      int days;
      // NumberStyles.None accepts digits only. A failed parse, an empty group or a value above
      // int.MaxValue leaves the count at 0, so "12" gives Years 12 and an absent group gives 0.
      int.TryParse(str2, NumberStyles.None, (IFormatProvider) CultureInfo.InvariantCulture, out years);
      int.TryParse(str3, NumberStyles.None, (IFormatProvider) CultureInfo.InvariantCulture, out months);
      int.TryParse(str4, NumberStyles.None, (IFormatProvider) CultureInfo.InvariantCulture, out weeks);
      int.TryParse(str5, NumberStyles.None, (IFormatProvider) CultureInfo.InvariantCulture, out days);
      ageAtEvent.Years = years;
      ageAtEvent.Months = months;
      ageAtEvent.Weeks = weeks;
      ageAtEvent.Days = days;
      return ageAtEvent;
    }
  }
}
