namespace PersonFilters
{
    using Telvozo.MyFamilyTree;
    using System;

    /// <summary>
    /// A class for checking the properties of people against some filter values.
    /// </summary>
    internal sealed class PersonFilter : FlagFilter
    {
        private bool matchId;
        private bool matchName;
        private bool matchNickname;
        private bool matchSurname;
        private bool matchSuffix;
        private bool matchPrefix;
        private bool matchNamesSurname;
        private bool matchFullNamesFullSurname;
        private bool matchBirthDate;
        private bool matchDeathDate;
        private bool placeFilter;
        private bool dateFilter;
        private bool matchAge;
        private bool matchSex;
        private bool matchBloodGroup;
        private bool matchEyeColor;
        private bool matchHairColor;

        /// <summary>
        /// Gets or sets a value indicating whether to match the person ID.
        /// </summary>
        internal bool Id
        {
            get
            {
                return matchId;
            }

            set
            {
                matchId = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to match the names.
        /// </summary>
        internal bool Name
        {
            get
            {
                return matchName;
            }

            set
            {
                matchName = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to match nicknames.
        /// </summary>
        internal bool Nickname
        {
            get
            {
                return matchNickname;
            }

            set
            {
                matchNickname = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to match the surnames.
        /// </summary>
        internal bool Surname
        {
            get
            {
                return matchSurname;
            }

            set
            {
                matchSurname = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to match the suffixes.
        /// </summary>
        internal bool Suffix
        {
            get
            {
                return matchSuffix;
            }

            set
            {
                matchSuffix = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to match the prefixes.
        /// </summary>
        internal bool Prefix
        {
            get
            {
                return matchPrefix;
            }

            set
            {
                matchPrefix = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to match the "Names Surname" format.
        /// </summary>
        internal bool NamesSurname
        {
            get
            {
                return matchNamesSurname;
            }

            set
            {
                matchNamesSurname = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to match the "Full Names Full Surname" format.
        /// </summary>
        internal bool FullNamesFullSurname
        {
            get
            {
                return matchFullNamesFullSurname;
            }

            set
            {
                matchFullNamesFullSurname = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to match the birthdate.
        /// </summary>
        internal bool BirthDate
        {
            get
            {
                return matchBirthDate;
            }

            set
            {
                matchBirthDate = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to match the deathdate.
        /// </summary>
        internal bool DeathDate
        {
            get
            {
                return matchDeathDate;
            }

            set
            {
                matchDeathDate = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to match the birth place.
        /// </summary>
        internal bool PlaceFilter
        {
            get
            {
                return placeFilter;
            }

            set
            {
                placeFilter = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to apply the date filter.
        /// </summary>
        internal bool DateFilter
        {
            get
            {
                return dateFilter;
            }

            set
            {
                dateFilter = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to match the age.
        /// </summary>
        internal bool Age
        {
            get
            {
                return matchAge;
            }

            set
            {
                matchAge = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to match the sex.
        /// </summary>
        internal bool Sex
        {
            get
            {
                return matchSex;
            }

            set
            {
                matchSex = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to match the blood group.
        /// </summary>
        internal bool BloodGroup
        {
            get
            {
                return matchBloodGroup;
            }

            set
            {
                matchBloodGroup = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to match the eye color.
        /// </summary>
        internal bool EyeColor
        {
            get
            {
                return matchEyeColor;
            }

            set
            {
                matchEyeColor = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to match the hair color.
        /// </summary>
        internal bool HairColor
        {
            get
            {
                return matchHairColor;
            }

            set
            {
                matchHairColor = value;
            }
        }

        /// <summary>
        /// Decides whether one list entry stays visible. Anything that is not an
        /// ExportPersonViewModel, or has no Person, is always hidden.
        /// </summary>
        public override bool FilterCallback(object a)
        {
            ExportPersonViewModel viewModel = a as ExportPersonViewModel;
            Person person = viewModel != null ? viewModel.Person : null;
            if (person == null)
            {
                return false;
            }

            // Each of these checks short-circuits: once one applies, its single match decides the
            // result and none of the option-driven checks below run. Their order therefore sets
            // which check wins when more than one applies.
            if (IsGenderQuery())
            {
                return MatchesSex(person.Biology.Sex);
            }

            if (IsAgeQuery())
            {
                return MatchesAge(person.Age);
            }

            if (IsBirthdayQuery())
            {
                return MatchesBirthday(person.BirthDate?.DisplayDate);
            }

            if (IsSurnameQuery())
            {
                return MatchesSurname(person.PrimaryName?.Surname);
            }

            if (IsStatusQuery())
            {
                return MatchesStatus(person.IsLiving);
            }

            // Only the ID option looks at custom IDs, and only when the filter text has visible
            // characters. A GUID miss with blank text falls through to the name checks instead of
            // returning false.
            if (Id)
            {
                if (MatchesGuid(person.Id))
                {
                    return true;
                }

                if (!string.IsNullOrWhiteSpace(FilterText))
                {
                    foreach (CustomUniqueId customUniqueId in person.CustomIds)
                    {
                        if (MatchesId(customUniqueId.Id))
                        {
                            return true;
                        }
                    }
                }
            }

            // Every name the person holds is tried, not just the primary one, so a match on any
            // alias or earlier name keeps the person. Within one name the first enabled option
            // that matches ends the search.
            foreach (Name name in person.Names.Names)
            {
                // The two combined formats and suffix and prefix use the simple comparison, while
                // names, surname and nickname use the phonetic one. Moving an option between the
                // two groups changes how loosely it matches.
                if (FullNamesFullSurname && MatchesSimple(name.FullNamesFullSurname))
                {
                    return true;
                }

                if (NamesSurname && MatchesSimple(name.NamesSurname))
                {
                    return true;
                }

                if (Name && MatchesPhonetic(name.Names))
                {
                    return true;
                }

                if (Surname && MatchesPhonetic(name.Surname))
                {
                    return true;
                }

                if (Nickname && MatchesPhonetic(name.Nickname))
                {
                    return true;
                }

                if (Suffix && MatchesSimple(name.Suffix))
                {
                    return true;
                }

                if (Prefix && MatchesSimple(name.Prefix))
                {
                    return true;
                }
            }

            // This reads Birth.PlaceDetails without a null check, so each person here is expected
            // to carry Birth and PlaceDetails objects.
            if (PlaceFilter && MatchesPhonetic(person.Birth.PlaceDetails.Description))
            {
                return true;
            }

            // A death date is tested twice: first as summary text by spelling, then by its first
            // date below. Living people are skipped in both, so a recorded death date on a living
            // person never matches.
            if (DeathDate && !person.IsLiving && MatchesSpelling(person.DeathDate?.DisplayDate.TextSummary))
            {
                return true;
            }

            if (BirthDate && MatchesDate(person.BirthDate?.DisplayDate.FirstDate))
            {
                return true;
            }

            if (DeathDate && !person.IsLiving && MatchesDate(person.DeathDate?.DisplayDate.FirstDate))
            {
                return true;
            }

            // Age is tested only when it has a value, so people with an unknown age never match on
            // age. The culture-aware, case-insensitive comparison applies to the text form of the
            // number.
            if (Age && person.Age.HasValue && MatchesInt(person.Age, StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }

            // This is the last chance to match; when the Sex option is off, a person who matched
            // nothing above is hidden.
            return Sex && MatchesEnum(person.Biology.Sex, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <exclude/>
        public PersonFilter()
        {
            // A new filter matches on ID and nothing else until more options are switched on.
            matchId = true;
        }
    }
}
