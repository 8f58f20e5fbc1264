/*
 * Decides whether an export row's person passes a text filter. If one of the person query shapes
 * applies (gender, age, birthday, surname or living status), that check alone gives the answer.
 * Otherwise each field group whose boolean flag is on is compared with the filter text, and the
 * first hit accepts the person. Every flag starts false, so a caller must turn on the groups to
 * search; with none on, only those query shapes can accept a row.
 */
using System;

namespace Telvozo.MyFamilyTree
{
  public sealed class SaveACopyFilter
   : FlagFilter
  {
    /// <summary>
    /// Each flag opts one group of person fields into the search; any number can be on, and a hit
    /// in any of them accepts the row.
    /// </summary>
    internal bool Id { get; set; } = false;
    internal bool Name { get; set; } = false;
    internal bool Nickname { get; set; } = false;
    internal bool Surname { get; set; } = false;
    internal bool Suffix { get; set; } = false;
    internal bool Prefix { get; set; } = false;
    internal bool NamesSurname { get; set; } = false;
    internal bool FullNamesFullSurname { get; set; } = false;
    internal bool BirthDate { get; set; } = false;
    internal bool DeathDate { get; set; } = false;
    internal bool BirthPlace { get; set; } = false;
    internal bool DeathPlace { get; set; } = false;
    internal bool Age { get; set; } = false;
    internal bool Gender { get; set; } = false;
    internal bool BloodGroup { get; set; } = false;
    internal bool EyeColor { get; set; } = false;
    internal bool HairColor { get; set; } = false;

    public override bool FilterCallback(object item)
    {
      // Items that are not ExportPersonViewModel, or have no Person, are rejected instead of
      // causing an exception further down.
      var ep = item as ExportPersonViewModel;
      var p = ep == null ? null : ep.Person;

      if (p == null)
        return false;

      // These query checks run before any flag is read and return either way, so a matching query
      // shape decides the result even when the related flag is off.
      if (IsGenderQuery())
        return MatchesGender(p.Biology.Gender);
      if (IsAgeQuery())
        return MatchesAge(p.Age);
      if (IsBirthdayQuery())
        return MatchesBirthday(p.BirthDate?.DisplayDate);
      if (IsSurnameQuery())
        return MatchesSurname(p.PrimaryName.Surname);
      if (IsStatusQuery())
        return MatchesStatus(p.IsLiving);

      if (Id && MatchesId(p.Id))
        return true;
      if (Id && Matches(p.RecordIdentifier))
        return true;
      if (Id && Matches(p.RecordFileNumber))
        return true;
      if (Id && Matches(p.AncestralFileNumber))
        return true;

      // Custom ids need an exact, case-sensitive equality with FilterText rather than Matches;
      // blank ids are skipped, and a blank filter skips the loop entirely.
      if (Id && !string.IsNullOrWhiteSpace(FilterText))
      {
        foreach (var w in p.CustomIds)
        {
          if (string.IsNullOrWhiteSpace(w.Id))
            continue;
          if (w.Id == FilterText)
            return true;
        }
      }

      // Every name in the person's name list is tried, so a hit on any alternate name accepts the
      // row.
      foreach (var a in p.Names.Names)
      {
        if (FullNamesFullSurname && Matches(a.FullNamesFullSurname))
          return true;
        if (NamesSurname && Matches(a.NamesSurname))
          return true;
        if (Name && Matches(a.Names))
          return true;
        if (Surname && Matches(a.Surname))
          return true;
        if (Nickname && Matches(a.Nickname))
          return true;
        if (Suffix && Matches(a.Suffix))
          return true;
        if (Prefix && Matches(a.Prefix))
          return true;
      }

      if (BirthPlace)
        if (Matches(p.Birth.PlaceDetails.Description))
          return true;
      if (DeathPlace)
        if (Matches(p.Death.PlaceDetails.Description))
          return true;
      // With DeathDate on, the death date is tried twice: once as its text summary and later as
      // its first date.
      if (DeathDate)
        if (Matches(p.DeathDate?.DisplayDate.TextSummary))
          return true;
      if (BirthDate)
        if (MatchesDate(p.BirthDate?.DisplayDate.FirstDate))
          return true;
      if (DeathDate)
        if (MatchesDate(p.DeathDate?.DisplayDate.FirstDate))
          return true;

      if (Age)
      {
        var age = p.Age;
        // The age text must equal the whole filter text, so a partial number does not match.
        if (age.HasValue && string.Equals(FilterText, age.ToString(), StringComparison.CurrentCultureIgnoreCase))
          return true;
      }

      if (Gender)
        if (string.Equals(FilterText, EnumExtensions.LocalizedValue(p.Biology.Gender), StringComparison.CurrentCultureIgnoreCase))
          return true;
      if (BloodGroup)
        if (string.Equals(FilterText, EnumExtensions.LocalizedValue(p.Biology.BloodGroup), StringComparison.CurrentCultureIgnoreCase))
          return true;
      // EyeColor accepts a match on either the left eye or the right eye.
      if (EyeColor)
        if (string.Equals(FilterText, EnumExtensions.LocalizedValue(p.Biology.LeftEyeColor), StringComparison.CurrentCultureIgnoreCase))
          return true;
      if (EyeColor)
        if (string.Equals(FilterText, EnumExtensions.LocalizedValue(p.Biology.RightEyeColor), StringComparison.CurrentCultureIgnoreCase))
          return true;
      if (HairColor)
        if (string.Equals(FilterText, EnumExtensions.LocalizedValue(p.Biology.HairColor), StringComparison.CurrentCultureIgnoreCase))
          return true;

      return false;
    }
  }
}
