/*
 * Decides whether one Person passes a text filter, with each bool property switching on one group
 * of fields to search. FilterCallback rejects anything that isn't a Person and accepts every
 * person when the filter is empty. A recognised special query form (gender, age, birthday,
 * surname, status) then decides the result alone. Otherwise it tries ID fields, every name,
 * places, dates, age and biology values in turn, and returns true on the first hit. MatchesName
 * does the checks for each name, while FilterText, IsEmpty and the Matches helpers are inherited
 * from FlagFilter.
 */
using System;
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
    public class PeopleFilter : FlagFilter
    {
        #region properties
        /// <summary>
        /// Each flag enables one field group in the general search; none of them is read when a
        /// special query has already decided the result.
        /// </summary>
        internal bool Id { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        internal bool Name { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        internal bool Nickname { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        internal bool Surname { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        internal bool Suffix { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        internal bool Prefix { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        internal bool NamesSurname { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        internal bool FullNamesFullSurname { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        internal bool BirthDate { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        internal bool DeathDate { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        internal bool BirthPlace { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        internal bool DeathPlace { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        internal bool Age { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        internal bool Gender { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        internal bool BloodGroup { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        internal bool EyeColor { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        internal bool HairColor { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool FilterCallback(object item)
        {
            Person person;
            // Items of any other type are filtered out, even when the filter is empty.
            if ((person = (item as Person)) == null) return false;

            // An empty filter accepts every person, before any flag or field is looked at.
            if (IsEmpty) return true;

            // Special queries
            if (IsGenderQuery()) return MatchesGender(person.Biology.Gender);
            // Each special query returns its own result directly, so no flag-based check runs
            // after one is recognised; the order also matters, since text fitting several forms is
            // decided by the first test that recognises it.
            if (IsAgeQuery()) return MatchesAge(person.Age);
            if (IsBirthdayQuery()) return MatchesBirthday(person.BirthDate?.DisplayDate);
            if (IsSurnameQuery()) return MatchesSurname(person.PrimaryName.Surname);
            if (IsStatusQuery()) return MatchesStatus(person.IsLiving);

            // ID
            if (Id) if (MatchesId(person.Id)) return true;
            // The primary Id goes through MatchesId, while the other identifiers use the general
            // Matches, so the two kinds may compare text differently.
            if (Id) if (Matches(person.RecordIdentifier)) return true;
            if (Id) if (Matches(person.RecordFileNumber)) return true;
            if (Id) if (Matches(person.AncestralFileNumber)) return true;
            // Blank filter text never matches a custom ID, and blank custom IDs are skipped.
            if (Id && !String.IsNullOrWhiteSpace(FilterText))
            {
                foreach (CustomUniqueId cid in person.CustomIds)
                {
                    if (String.IsNullOrWhiteSpace(cid.Id)) continue;
                    // Custom IDs need exact, case-sensitive equality with the whole filter text,
                    // unlike the Biology checks below.
                    if (FilterText == cid.Id) return true;
                }
            }

            // Name
            foreach (Name name in person.Names.Names)
            {
                // A person matches if any one of their names matches, so alternate names are
                // searched too.
                if (MatchesName(name)) return true;
            }

            // Birthplace
            if (BirthPlace) if (Matches(person.Birth.PlaceDetails.Description)) return true;
            if (DeathPlace) if (Matches(person.Death.PlaceDetails.Description)) return true;

            // Birthdate
            if (BirthDate && IsDateQuery()) if (MatchesDate(person.BirthDate?.DisplayDate.FirstDate)) return true;
            // The birth date is tried as a parsed date first, only when the text is a date query,
            // and then as its text summary; a missing BirthDate passes null to both checks.
            if (BirthDate) if (Matches(person.BirthDate?.DisplayDate.TextSummary)) return true;

            // Deathdate
            if (DeathDate && IsDateQuery()) if (MatchesDate(person.DeathDate?.DisplayDate.FirstDate)) return true;
            if (DeathDate) if (Matches(person.DeathDate?.DisplayDate.TextSummary)) return true;

            // Age
            if (Age) { if (person.Age.HasValue && String.Equals(this.FilterText, person.Age.ToString(), StringComparison.CurrentCultureIgnoreCase)) return true; }

            // Basic
            if (Gender) { if (String.Equals(FilterText, person.Biology.Gender.LocalizedValue(), StringComparison.CurrentCultureIgnoreCase)) return true; }
            // Biology values must equal the whole filter text in their localized form, ignoring
            // case in the current culture, so a partial value does not match.
            if (BloodGroup) { if (String.Equals(FilterText, person.Biology.BloodGroup.LocalizedValue(), StringComparison.CurrentCultureIgnoreCase)) return true; }
            // Eye colour matches if either the left or the right eye's colour equals the text.
            if (EyeColor) { if (String.Equals(FilterText, person.Biology.LeftEyeColor.LocalizedValue(), StringComparison.CurrentCultureIgnoreCase)) return true; }
            if (EyeColor) { if (String.Equals(FilterText, person.Biology.RightEyeColor.LocalizedValue(), StringComparison.CurrentCultureIgnoreCase)) return true; }
            if (HairColor) { if (String.Equals(FilterText, person.Biology.HairColor.LocalizedValue(), StringComparison.CurrentCultureIgnoreCase)) return true; }

            // Reached only when no enabled field matched.
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool MatchesName(Name name)
        {
            // Each enabled name form is tried in order, and the first one that matches returns
            // true.
            if (FullNamesFullSurname) if (Matches(name.FullNamesFullSurname)) return true;
            if (NamesSurname) if (Matches(name.FirstNameSurname)) return true;
            if (NamesSurname) if (Matches(name.NamesSurname)) return true;
            if (Name) if (Matches(name.Names)) return true;
            if (Surname) if (Matches(name.Surname)) return true;
            if (Suffix) if (Matches(name.Suffix)) return true;
            if (Prefix) if (Matches(name.Prefix)) return true;
            if (Nickname && !String.IsNullOrWhiteSpace(name.Nickname))
            {
                // The nickname is placed in the given-names slot of a copy so that the same name
                // checks run with it; Nickname itself is not copied onto the new Name.
                Name fakeName = new Name()
                {
                    Prefix = name.Prefix,
                    Names = name.Nickname, // Hack
                    Surname = name.Surname,
                    SurnamePrefix = name.SurnamePrefix,
                    Suffix = name.Suffix
                };
                // The copy's result is returned directly, and this is the last check made for this
                // name.
                return MatchesName(fakeName);
            }
            return false;
        }
    }
}
