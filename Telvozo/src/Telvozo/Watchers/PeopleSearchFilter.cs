/*
 * Decides whether one Person passes a text search, with bool flags choosing which of the person's
 * fields are tested against the base filter's FilterText. FilterCallback rejects anything that is
 * not a Person and accepts everything when the base reports IsEmpty. Five base-class checks can
 * each cut the search short to one dedicated comparison. Otherwise each enabled field is tried in
 * turn and the first hit returns true, so the flags combine as an OR. Name fields are tested per
 * name entry through MatchesNameParts, which can call itself again on a copy where the nickname
 * stands in for the given names.
 */
using System;
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;
using MyFamilyTree.Workers;

namespace Telvozo.Watchers
{
    class PeopleSearchFilter : FlagFilter
    {
        /// <summary>
        /// These flags start false, so a new filter with no flag set matches nothing in the
        /// field-by-field part of FilterCallback; only the IsEmpty and base-check branches can
        /// still return true.
        /// </summary>
        bool idFilter, nameFilter, nicknameFilter, surnameFilter, suffixFilter;

        bool prefixFilter, namesSurnameFilter, fullNamesFullSurnameFilter, birthDateFilter, deathDateFilter, birthPlaceFilter;

        bool deathPlaceFilter, ageFilter, genderFilter, bloodGroupFilter, eyeColorFilter, hairColorFilter;

        /// <summary>
        /// Each property below only reads or writes its backing flag, with no side effects, so the
        /// flags can be set in any order before filtering.
        /// </summary>
        internal bool Id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.idFilter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.idFilter = value; }
        }

        internal bool Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.nameFilter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.nameFilter = value; }
        }

        internal bool Nickname
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.nicknameFilter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.nicknameFilter = value; }
        }

        internal bool Surname
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.surnameFilter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.surnameFilter = value; }
        }

        internal bool Suffix
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.suffixFilter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.suffixFilter = value; }
        }

        internal bool Prefix
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.prefixFilter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.prefixFilter = value; }
        }

        internal bool NamesSurname
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.namesSurnameFilter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.namesSurnameFilter = value; }
        }

        internal bool FullNamesFullSurname
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.fullNamesFullSurnameFilter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.fullNamesFullSurnameFilter = value; }
        }

        internal bool BirthDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.birthDateFilter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.birthDateFilter = value; }
        }

        internal bool DeathDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.deathDateFilter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.deathDateFilter = value; }
        }

        internal bool BirthPlace
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.birthPlaceFilter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.birthPlaceFilter = value; }
        }

        internal bool DeathPlace
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.deathPlaceFilter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.deathPlaceFilter = value; }
        }

        internal bool Age
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.ageFilter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.ageFilter = value; }
        }

        internal bool Gender
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.genderFilter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.genderFilter = value; }
        }

        internal bool BloodGroup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.bloodGroupFilter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.bloodGroupFilter = value; }
        }

        internal bool EyeColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.eyeColorFilter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.eyeColorFilter = value; }
        }

        internal bool HairColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.hairColorFilter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.hairColorFilter = value; }
        }

        /// <summary>
        /// The caller passes each candidate item as an object; this returns true when the item
        /// should stay in the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool FilterCallback(object init)
        {
            Person person = init as Person;
            // Any non-Person item, including null, is filtered out before any flag is looked at.
            if (person == null)
            {
                return false;
            }

            if (IsEmpty)
            {
                return true;
            }

            // The five checks here run before the flags and in this order; the first one that
            // returns true decides the whole result, so no later field is tried even if it would
            // match.
            if (CustomizeProcess())
            {
                return MatchesGender(person.Biology.Gender);
            }

            if (SortProcess())
            {
                return MatchesAge(person.Age);
            }

            if (PrintProcess())
            {
                // The null-conditional passes null on to MatchesBirthday when the person has no
                // BirthDate, instead of throwing.
                return MatchesBirthday(person.BirthDate?.DisplayDate);
            }

            if (PublishProcess())
            {
                return MatchesSurname(person.PrimaryName.Surname);
            }

            if (FillProcess())
            {
                return MatchesStatus(person.IsLiving);
            }

            // The four standard identifiers are each tried only while the Id flag is set; each hit
            // returns at once.
            if (Id && MatchesId(person.Id))
            {
                return true;
            }

            if (Id && Matches(person.RecordIdentifier))
            {
                return true;
            }

            if (Id && Matches(person.RecordFileNumber))
            {
                return true;
            }

            if (Id && Matches(person.AncestralFileNumber))
            {
                return true;
            }

            // Custom IDs are compared with ==, which is exact and case-sensitive, unlike the
            // culture-aware, case-insensitive comparisons further down. Blank filter text skips
            // the loop entirely.
            if (Id && !string.IsNullOrWhiteSpace(FilterText))
            {
                foreach (CustomUniqueId customId in person.CustomIds)
                {
                    // Blank custom IDs are skipped so they are never compared with the filter
                    // text.
                    if (string.IsNullOrWhiteSpace(customId.Id))
                    {
                        continue;
                    }
                    if (customId.Id == FilterText)
                    {
                        return true;
                    }
                }
            }

            // Every name entry is checked, not just the primary one, so a match on an alternate
            // name also keeps the person.
            foreach (Name name in person.Names.Names)
            {
                if (MatchesNameParts(name))
                {
                    return true;
                }
            }

            if (BirthPlace && Matches(person.Birth.PlaceDetails.Description))
            {
                return true;
            }

            if (DeathPlace && Matches(person.Death.PlaceDetails.Description))
            {
                return true;
            }

            // Each date is tried two ways: through MatchesDate on FirstDate when PrepareProcess()
            // also allows it, then as text through TextSummary. A missing date reaches both calls
            // as null.
            if (BirthDate && PrepareProcess() && MatchesDate(person.BirthDate?.DisplayDate.FirstDate))
            {
                return true;
            }

            if (BirthDate && Matches(person.BirthDate?.DisplayDate.TextSummary))
            {
                return true;
            }

            if (DeathDate && PrepareProcess() && MatchesDate(person.DeathDate?.DisplayDate.FirstDate))
            {
                return true;
            }

            if (DeathDate && Matches(person.DeathDate?.DisplayDate.TextSummary))
            {
                return true;
            }

            // Age is matched only as a whole string. With Age 42, the text "42" or "42" in another
            // case matches, but "4" or "42 " does not. A person without an Age never matches here.
            if (Age && person.Age.HasValue && string.Equals(FilterText, person.Age.ToString(), StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }

            // Enum fields are compared through their localized display text, so the filter text
            // must equal the name shown in the current culture, ignoring case.
            if (Gender && string.Equals(FilterText, EnumLocalizationExtensions.LocalizedValue(person.Biology.Gender), StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }

            if (BloodGroup && string.Equals(FilterText, EnumLocalizationExtensions.LocalizedValue(person.Biology.BloodGroup), StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }

            // Eye color matches if either the left or the right eye's localized color equals the
            // filter text.
            if (EyeColor && string.Equals(FilterText, EnumLocalizationExtensions.LocalizedValue(person.Biology.LeftEyeColor), StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }

            if (EyeColor && string.Equals(FilterText, EnumLocalizationExtensions.LocalizedValue(person.Biology.RightEyeColor), StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }

            // Hair color is the last check, so its result is also the result when no earlier
            // branch matched.
            return HairColor && string.Equals(FilterText, EnumLocalizationExtensions.LocalizedValue(person.Biology.HairColor), StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Tries each enabled name form of one Name entry against the filter text, in a fixed
        /// order, and returns true at the first match.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool MatchesNameParts(Name last)
        {
            if (FullNamesFullSurname && Matches(last.FullNamesFullSurname))
            {
                return true;
            }

            // The NamesSurname flag covers two forms, first name with surname and all given names
            // with surname; either one can match.
            if (NamesSurname && Matches(last.FirstNameSurname))
            {
                return true;
            }

            if (NamesSurname && Matches(last.NamesSurname))
            {
                return true;
            }

            if (Name && Matches(last.Names))
            {
                return true;
            }

            if (Surname && Matches(last.Surname))
            {
                return true;
            }

            if (Suffix && Matches(last.Suffix))
            {
                return true;
            }

            if (Prefix && Matches(last.Prefix))
            {
                return true;
            }

            // A nickname is searched by building a Name with the nickname in place of the given
            // names and running every enabled check on it again. For example, nickname "Bob" with
            // surname "Smith" can then match through the combined name forms as well as through
            // Names. Nickname is not copied into the new Name.
            if (Nickname && !string.IsNullOrWhiteSpace(last.Nickname))
            {
                Name nicknameName = new Name
                {
                    Prefix = last.Prefix,
                    Names = last.Nickname,
                    Surname = last.Surname,
                    SurnamePrefix = last.SurnamePrefix,
                    Suffix = last.Suffix,
                };
                // This branch returns the recursive result directly, so it is the last check for
                // this entry whenever the Nickname flag is set and a nickname exists.
                return MatchesNameParts(nicknameName);
            }

            return false;
        }
    }
}
