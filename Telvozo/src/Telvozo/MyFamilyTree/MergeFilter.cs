/*
 * Decides which merge matches a list shows. FilterCallback unwraps a MatchViewModel and tests the
 * key's Id and record identifier. It then tests fields chosen by the key's runtime type. People
 * get the most checks, and MatchesName covers each form of a name. Flags inherited from
 * FlagFilter, when set, narrow a person test to one field.
 */
using System;
using System.ComponentModel;

namespace Telvozo.MyFamilyTree
{
  /// <summary>
  /// Represents a method finding objects to overwrite while merging two repositories.
  /// </summary>
  public class MergeFilter : FlagFilter
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="MergeFilter"/> class.
    /// </summary>
    public MergeFilter()
    {
    }

#pragma warning disable 1591
    public override bool FilterCallback(object item)
    {
      var match = item as MatchViewModel;
      if (match == null)
        return false;
      if (IsEmpty)
        return true;
      // The Id and RecordIdentifier are tried for every key type before any type-specific check.
      if (match.Match.Key != null && (MatchesId(match.Match.Key.Id) || Matches(match.Match.Key.RecordIdentifier)))
        return true;
      // item now holds the key, so the type patterns below test the key rather than the wrapper.
      item = match.Match.Key;
      if (item == null)
        return false;

      if (item is Repository repo)
      {
        if (Matches(repo.Title))
          return true;
      }
      else if (item is Author author)
      {
        if (Matches(author.Name))
          return true;
      }
      else if (item is Source source)
      {
        if (Matches(source.Title))
          return true;
        if (Matches(SourceHelper.DisplayTitle(source)))
          return true;
      }
      else if (item is Task task)
      {
        if (Matches(task.TaskSummary))
          return true;
        if (Matches(EnumExtensions.LocalizedValue(task.TaskStatus)))
          return true;
        if (Matches(EnumExtensions.LocalizedValue(task.TaskPriority)))
          return true;
      }
      else if (item is PackagedFile file)
      {
        if (Matches(file.FileName))
          return true;
      }
      else if (item is Person person)
      {
        // Each flag check returns its own result, so the first set flag decides the outcome and
        // all later tests are skipped: with both gender and age flags set, only gender is
        // compared.
        if (HasGenderFlag)
          return MatchesGender(person.Biology.Gender);
        if (HasAgeFlag)
          return MatchesAge(person.Age);
        if (HasBirthdayFlag)
          return MatchesBirthday(person.BirthDate?.DisplayDate);
        if (HasSurnameFlag)
          return MatchesSurname(person.PrimaryName.Surname);
        if (HasStatusFlag)
          return MatchesStatus(person.IsLiving);
        if (Matches(person.AncestralFileNumber) || Matches(person.RecordFileNumber))
          return true;
        // Custom ids need an exact, case-sensitive match with the filter text, and blank ids or
        // blank filter text are skipped.
        if (!string.IsNullOrWhiteSpace(FilterText))
          foreach (var id in person.CustomIds)
            if (!string.IsNullOrWhiteSpace(id.Id) && id.Id == FilterText)
              return true;
        foreach (var name in person.Names.Names)
          if (MatchesName(name))
            return true;
        if (Matches(person.Birth.PlaceDetails.Description) || Matches(person.Death.PlaceDetails.Description))
          return true;
        // The first date is compared only with the date flag set, while the text summary is tried
        // either way.
        if (HasDateFlag && MatchesDate(person.BirthDate?.DisplayDate.FirstDate))
          return true;
        if (Matches(person.BirthDate?.DisplayDate.TextSummary))
          return true;
        if (HasDateFlag && MatchesDate(person.DeathDate?.DisplayDate.FirstDate))
          return true;
        if (Matches(person.DeathDate?.DisplayDate.TextSummary))
          return true;
        // Whole values are compared, ignoring case in the current culture, so a filter of "4"
        // matches age 4 but not 42.
        if (person.Age.HasValue && string.Equals(FilterText, person.Age.ToString(), StringComparison.CurrentCultureIgnoreCase))
          return true;
        if (string.Equals(FilterText, person.Biology.Gender.LocalizedValue(), StringComparison.CurrentCultureIgnoreCase))
          return true;
        if (string.Equals(FilterText, person.Biology.BloodGroup.LocalizedValue(), StringComparison.CurrentCultureIgnoreCase))
          return true;
        if (string.Equals(FilterText, person.Biology.LeftEyeColor.LocalizedValue(), StringComparison.CurrentCultureIgnoreCase))
          return true;
        if (string.Equals(FilterText, person.Biology.RightEyeColor.LocalizedValue(), StringComparison.CurrentCultureIgnoreCase))
          return true;
        if (string.Equals(FilterText, person.Biology.HairColor.LocalizedValue(), StringComparison.CurrentCultureIgnoreCase))
          return true;
        return false;
      }
      return false;
    }

    /// <summary>
    /// Tries each combined form and single part in turn. If none matches and a nickname exists, it
    /// copies the name with the nickname as given names and tries again, so a nickname with the
    /// surname can match. The copy has no nickname, so the recursion stops after one level.
    /// </summary>
    bool MatchesName(Name name)
    {
      if (Matches(name.FullNamesFullSurname) || Matches(name.FirstNameSurname))
        return true;
      if (Matches(name.NamesSurname))
        return true;
      if (Matches(name.Names) || Matches(name.Surname) || Matches(name.Suffix))
        return true;
      if (Matches(name.Prefix))
        return true;
      if (string.IsNullOrWhiteSpace(name.Nickname))
        return false;
      var name2 = new Name()
      {
        Prefix = name.Prefix,
        Names = name.Nickname,
        Surname = name.Surname,
        SurnamePrefix = name.SurnamePrefix,
        Suffix = name.Suffix
      };
      return MatchesName(name2);
    }
  }
}
