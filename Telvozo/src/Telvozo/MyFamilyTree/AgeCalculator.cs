/*
 * Computes ages, event dates and age texts for people in a family tree from their birth, death and
 * other facts. GetPersonBirthDate and GetPersonDeathDate resolve a person's dates: they prefer
 * dated primary facts and can derive one date from the other plus a recorded age at death. The
 * age, days-age and first-child or marriage methods start from those resolved dates. Ages between
 * two day numbers go through _CalculateAge or CalculateAgeBetweenDates, which choose the native or
 * current calendar and send lunisolar calendars to a count that starts at one. CalculateDifference
 * yields years, months and days, and the string methods format Age or AgeAtEvent values with
 * localized templates.
 */
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.MyFamilyTreeLocalization.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Contains the age calculation for events and people, in a variety of forms.
    /// </summary>
    internal static class AgeCalculator
    {
        /// <summary>
        /// Single-tag sets passed to GetFacts to select birth facts, and on the next line death
        /// facts; they are read-only after type initialization.
        /// </summary>
        private static readonly string[] birthFactTags = new string[] { Languages.ReferenceCatalog.BirthFactTag };
        private static readonly string[] deathFactTags = new string[] { Languages.ReferenceCatalog.DeathFactTag };

        /// <summary>
        /// Calculates the age of the specified person on the specified day.
        /// </summary>
        /// <param name="person">The person.</param>
        /// <param name="day">The day to calculate the age on.</param>
        /// <returns>The age of the person on that day.</returns>
        internal static Age CalculateAge(object person, double day)
        {
            // A null person has no age; the casts to Person further down would otherwise throw.
            if (person == null)
            {
                return null;
            }

            // Exact equality with the current day number, so a day even slightly off from now
            // takes the date-based path below rather than the recorded age at death.
            bool isToday = DateHelpers.NowAsDouble() == day;

            // Death facts that carry an exact recorded age (custom type, no less-than or
            // greater-than prefix); GetFacts already lets such facts through even when they have
            // no usable date.
            List<Fact> deathFactsWithAge = GetFacts(person, deathFactTags, true).Where(
                f => ((f.AgeAtEvent.Type == AgeAtEventType.Custom) && (f.AgeAtEvent.Prefix == AgeAtEventPrefix.Blank))
            ).ToList();

            CustomDate personBirth = GetPersonBirthDate(person)?.DisplayDate;
            CustomDate personDeath = GetPersonDeathDate(person)?.DisplayDate;

            // A living person never uses a recorded age at death, even if such a fact exists.
            bool hasAgeAtDeath = ((Person)person).IsLiving ? false : deathFactsWithAge.Any();
            if (hasAgeAtDeath && isToday)
            {
                // With several qualifying death facts, only the first one in fact order supplies
                // the age.
                AgeAtEvent ageAtDeath = deathFactsWithAge.First().AgeAtEvent;
                // With a usable birth date, the recorded age is turned into a death date and the
                // age is recomputed in the birth's calendar, so the result is whole years from
                // dates rather than the raw recorded figures.
                if (DateHelpers.IsInSurvivabilityRange(personBirth))
                {
                    CustomDate deathDate = CalculateDateFromAge(personBirth, ageAtDeath, true);
                    return _CalculateAge(personBirth, DateHelpers.ToFirstDate(deathDate));
                }

                // Without a usable birth date the recorded years, months and days are returned as
                // they stand, tagged with the current display calendar.
                return new Age
                {
                    Years = ageAtDeath.Years,
                    Months = ageAtDeath.Months,
                    Days = ageAtDeath.Days,
                    Calendar = DateFormatter.CurrentCalendarDescriptor
                };
            }

            double? toDate;
            if (((Person)person).IsLiving)
            {
                // A living person's age is measured up to the requested day.
                toDate = day;
            }
            else
            {
                // A deceased person with no resolvable death date has no computable age.
                if (personDeath == null)
                {
                    return null;
                }

                toDate = DateHelpers.ToFirstDate(personDeath);
                // The end point is the earlier of the death date and the requested day, so asking
                // about a day before death gives the age on that day, and any later day gives the
                // age at death.
                if (day < toDate)
                {
                    toDate = day;
                }
            }

            return _CalculateAge(personBirth, toDate);
        }

        /// <summary>
        /// Returns the age in days, at death or else now.
        /// </summary>
        /// <param name="person">The person.</param>
        /// <returns>The age.</returns>
        internal static double? CalculateDaysAge(object person)
        {
            if (person == null)
            {
                return null;
            }

            // The end point is the death day when one resolves, otherwise the current day; a
            // living person always has a null death date here.
            double now = DateHelpers.NowAsDouble();
            double? personBirth = DateHelpers.ToFirstDate(GetPersonBirthDate(person)?.DisplayDate);
            double? personDeath = DateHelpers.ToFirstDate(GetPersonDeathDate(person)?.DisplayDate);
            double toDate = personDeath ?? now;

            // A birth after the end point gives no age rather than a negative count; a null birth
            // makes this comparison false, and the next check handles that case.
            if (personBirth > toDate)
            {
                return null;
            }

            if (personBirth == null)
            {
                return null;
            }

            // The result is a plain day count, e.g. birth day 1000 and death day 30000 give 29000.
            return toDate - personBirth.Value;
        }

        /// <summary>
        /// Calculates the age of the specified person at the time of the specified fact.
        /// </summary>
        /// <param name="person">The person.</param>
        /// <param name="e">The fact.</param>
        /// <returns>The age of the person at the time of the event described by the fact.</returns>
        internal static Age CalculateAgeAtEvent(object person, object e)
        {
            if (person == null) { return null; }

            // The fact may be null; the null-conditional chain then yields a null day,
            // _CalculateAge returns null, and the null check below ends the method.
            Fact f = (Fact)e;
            CustomDate personBirth = GetPersonBirthDate(person);
            // A computed age from the resolved birth date and the fact's own date takes priority
            // over any age recorded on the fact.
            Age age = _CalculateAge(personBirth, DateHelpers.ToFirstDate(f?.FactDate?.DisplayDate));
            if (age != null)
            {
                return age;
            }

            if (f == null) { return null; }
            // Only an exact custom age on the fact can serve as the fallback; other age types give
            // null.
            if (f.AgeAtEvent.Type != AgeAtEventType.Custom) { return null; }

            AgeAtEvent a = f.AgeAtEvent;
            return new Age
            {
                Years = a.Years,
                Months = a.Months,
                Days = a.Days,
                Calendar = DateFormatter.CurrentCalendarDescriptor
            };
        }

        /// <summary>
        /// Gets the birth date of a person.
        /// </summary>
        /// <param name="person">The person.</param>
        /// <returns>The customdate of the person's birth.</returns>
        internal static CustomDate GetPersonBirthDate(object person)
        {
            // Both fact lists include undated primary facts that carry an exact age, because the
            // age-based derivation below needs them.
            List<Fact> birthFacts = GetFacts(person, birthFactTags, true).ToList();
            List<Fact> deathFacts = GetFacts(person, deathFactTags, true).ToList();

            // Birth facts whose display date falls in the survivability range count as dated.
            List<Fact> birthFactsWithDates = birthFacts.Where(
                f => DateHelpers.IsInSurvivabilityRange(f.FactDate.DisplayDate)
            ).ToList();

            List<Fact> deathFactsWithAge = deathFacts.Where(
                f => ((f.AgeAtEvent.Type == AgeAtEventType.Custom) && (f.AgeAtEvent.Prefix == AgeAtEventPrefix.Blank))
            ).ToList();

            List<Fact> deathFactsWithDates = deathFacts.Where(
                f => DateHelpers.IsInSurvivabilityRange(f.FactDate.DisplayDate)
            ).ToList();

            // Without a dated birth, derive it from a dated death and the age at death.
            if (!((Person)person).IsLiving && !birthFactsWithDates.Any() && deathFactsWithDates.Any() && deathFactsWithAge.Any())
            {
                // Each dated death fact is paired with each death fact that carries an exact age,
                // and the age is subtracted from the death date. For example, a death dated in
                // 1900 with an age of 70 years gives a birth in 1830.
                List<CustomDate> calculatedDates = deathFactsWithDates.SelectMany(
                    factWithDate => deathFactsWithAge,
                    (factWithDate, factWithAge) => new { factWithDate, factWithAge }
                ).Select(
                    x => new { x, date = CalculateDateFromFacts(x.factWithDate, x.factWithAge, false) }
                ).Where(
                    x => (x.date != null)
                ).Select(
                    x => x.date
                ).ToList();

                if (calculatedDates.Any())
                {
                    // With several derived candidates, the earliest first-date wins.
                    return calculatedDates.OrderBy(
                        cd => DateHelpers.ToFirstDate(cd.DisplayDate)
                    ).First();
                }
            }

            // A dated birth fact is used only when the derivation above did not apply or produced
            // no date; the derivation runs only when no dated birth fact exists, so the two paths
            // never compete.
            if (birthFactsWithDates.Any())
            {
                // If there are dated facts, pick the first one, and that's our best date.
                return birthFactsWithDates.OrderBy(
                    cd => DateHelpers.ToFirstDate(cd.FactDate.DisplayDate)
                ).First().FactDate;
            }

            // As a last resort the person's own Birth fact is returned even if its date is outside
            // the survivability range, so callers must still check the date.
            Fact birth = ((Person)person).Birth;
            if (birth != null)
            {
                return birth.FactDate;
            }

            return null;
        }

        /// <summary>
        /// Gets the death date of a person.
        /// </summary>
        /// <param name="person">The person.</param>
        /// <returns>The customdate of the person's death.</returns>
        internal static CustomDate GetPersonDeathDate(object person)
        {
            // A living person has no death date, whatever facts are recorded.
            if (((Person)person).IsLiving)
            {
                return null;
            }

            List<Fact> birthFacts = GetFacts(person, birthFactTags, true).ToList();
            List<Fact> deathFacts = GetFacts(person, deathFactTags, true).ToList();

            List<Fact> birthFactsWithDates = birthFacts.Where(
                f => DateHelpers.IsInSurvivabilityRange(f.FactDate.DisplayDate)
            ).ToList();

            List<Fact> deathFactsWithAge = deathFacts.Where(
                f => ((f.AgeAtEvent.Type == AgeAtEventType.Custom) && (f.AgeAtEvent.Prefix == AgeAtEventPrefix.Blank))
            ).ToList();

            // Death facts whose display date falls in the survivability range count as dated.
            List<Fact> deathFactsWithDate = deathFacts.Where(
                f => DateHelpers.IsInSurvivabilityRange(f.FactDate.DisplayDate)
            ).ToList();

            // Without a dated death, derive it from a dated birth and the age at death.
            if (birthFactsWithDates.Any() && !deathFactsWithDate.Any() && deathFactsWithAge.Any())
            {
                // Mirrors the birth derivation: each dated birth fact is paired with each exact
                // age at death, and the age is added. For example, a birth in 1830 plus 70 years
                // gives a death in 1900. The earliest candidate is kept.
                List<CustomDate> calculatedDates = birthFactsWithDates.SelectMany(
                    factWithDate => deathFactsWithAge,
                    (factWithDate, factWithAge) => new { factWithDate, factWithAge }
                ).Select(
                    x => new { x, date = CalculateDateFromFacts(x.factWithDate, x.factWithAge, true) }
                ).Where(
                    x => (x.date != null)
                ).Select(
                    x => x.date
                ).ToList();

                if (calculatedDates.Any())
                {
                    return calculatedDates.OrderBy(
                        cd => DateHelpers.ToFirstDate(cd.DisplayDate)
                    ).First();
                }
            }

            // Among dated death facts, the earliest by first-date is taken.
            if (deathFactsWithDate.Count > 0)
            {
                List<Fact> factsWithDates = deathFactsWithDate.OrderBy(
                    cd => DateHelpers.ToFirstDate(cd.FactDate.DisplayDate)
                ).ToList();
                return factsWithDates.First().FactDate;
            }

            // The fallback Death fact may carry a date outside the survivability range.
            Fact death = ((Person)person).Death;
            if (death != null)
            {
                return death.FactDate;
            }

            return null;
        }

        /// <summary>
        /// Calculates the date of the specified event for the specified person.
        /// </summary>
        /// <param name="person">The person.</param>
        /// <param name="f">The fact for the event.</param>
        /// <returns>The date of the event.</returns>
        internal static CustomDate CalculateEventDate(object person, object f)
        {
            Person asPerson = (Person)person;
            // Uses the person's BirthDate property directly, not the fact-based resolution in
            // GetPersonBirthDate, so a birth derived from death facts does not apply here.
            CustomDate personBirthDate = asPerson.BirthDate;
            // Without a usable birth date, no age-based event date can be built, and even a dated
            // fact is not returned.
            if (!DateHelpers.IsInSurvivabilityRange(personBirthDate?.DisplayDate))
            {
                return null;
            }

            Fact fact = (Fact)f;
            // A fact that has its own usable date needs no calculation.
            if (DateHelpers.IsInSurvivabilityRange(fact.FactDate?.DisplayDate))
            {
                return fact.FactDate;
            }

            // An exact age recorded on the fact itself is added to the birth's first date in the
            // birth's own calendar.
            if (fact.AgeAtEvent.Type == AgeAtEventType.Custom)
            {
                Date dateFromAge = DateHelpers.Add(personBirthDate.CalendarType, personBirthDate.DisplayDate.FirstDate.Value, fact.AgeAtEvent.Years, fact.AgeAtEvent.Months, fact.AgeAtEvent.Days);
                return DateHelpers.FromDate(personBirthDate.CalendarType, dateFromAge);
            }

            // Otherwise the fact's list of per-person ages is searched for this person's entry by
            // Id; only the first match is used.
            AgeAtEvent personAge = fact.Ages.FirstOrDefault(a => {

                return a.PersonId == asPerson.Id;

            });

            if (personAge == null)
            {
                return null;
            }

            // Only an exact custom age can be added to a date; other age types give no date.
            if (personAge.Type != AgeAtEventType.Custom)
            {
                return null;
            }

            Date dateFromPersonAge = DateHelpers.Add(personBirthDate.CalendarType, personBirthDate.DisplayDate.FirstDate.Value, personAge.Years, personAge.Months, personAge.Days);
            return DateHelpers.FromDate(personBirthDate.CalendarType, dateFromPersonAge);
        }

        /// <summary>
        /// Gets the first born natural child of a person.
        /// </summary>
        /// <param name="person">The person.</param>
        /// <returns>The child, the days from the person's birth to the child's, and the person's age in years.</returns>
        internal static Tuple<Person, double, double> GetFirstChild(object person)
        {
            // A null person or one with no natural children has no first child.
            if (person == null || !((Person)person).NaturalChildren.Any())
            {
                return null;
            }

            // The parent's birth uses the fact-based resolution, so a birth derived from death
            // facts counts.
            CustomDate personBirth = GetPersonBirthDate(person);
            double? birthDay = DateHelpers.ToFirstDate(personBirth?.DisplayDate);

            // Each child's resolved birth date is kept only if it is in the survivability range.
            // The children are then ordered by first-date, and the earliest becomes the first
            // child, so undated children are skipped.
            var firstChild = ((Person)person).NaturalChildren.Select(
                child => new { child, date = GetPersonBirthDate(child) }
            ).Where(
                x => DateHelpers.IsInSurvivabilityRange(x.date?.DisplayDate)
            ).Select(
                x => new { x, day = DateHelpers.ToFirstDate(x.date.DisplayDate) }
            ).OrderBy(
                x => x.day
            ).Select(
                x => new { Child = x.x.child, Day = x.day.Value }
            ).FirstOrDefault();

            // Both the child's date and the parent's birth are needed to measure the gap.
            if (firstChild == null || !birthDay.HasValue)
            {
                return null;
            }

            // Day count from the parent's birth to the child's; it is negative if the recorded
            // child birth precedes the parent's.
            double? daysBetween = firstChild.Day - birthDay;
            // _CalculateAge cannot return null here, because it converts the same birth date that
            // produced the non-null birthDay, and the day has a value.
            double years = _CalculateAge(personBirth, firstChild.Day).Years;
            return new Tuple<Person, double, double>(firstChild.Child, daysBetween.Value, years);
        }

        /// <summary>
        /// Gets the spouse of the first dated marriage of a person.
        /// </summary>
        /// <param name="person">The person.</param>
        /// <returns>The spouse, the days from the person's birth to the marriage, and the person's age in years.</returns>
        internal static Tuple<Person, double, double> GetFirstMarriage(object person)
        {
            Person asPerson = (Person)person;
            // Any check on Spouses gates the search, but the dates come from SpouseRelationships
            // below.
            if (asPerson == null || !asPerson.Spouses.Any())
            {
                return null;
            }

            CustomDate personBirth = GetPersonBirthDate(asPerson);
            double? birthDay = DateHelpers.ToFirstDate(personBirth?.DisplayDate);

            // Each relationship's primary marriage date comes from CalculateEventDate, so a
            // marriage known only by an age at the event still counts if the person's birth is
            // usable. The earliest dated marriage is kept.
            var firstMarriage = asPerson.SpouseRelationships.Select(
                srel => new { srel, date = CalculateEventDate(asPerson, srel.PrimaryMarriage) }
            ).Where(
                x => DateHelpers.IsInSurvivabilityRange(x.date?.DisplayDate)
            ).Select(
                x => new { x, day = DateHelpers.ToFirstDate(x.date.DisplayDate) }
            ).OrderBy(
                x => x.day
            ).Select(
                x => new { Spouse = x.x.srel.RelationTo, Day = x.day.Value }
            ).FirstOrDefault();

            if (firstMarriage == null || !birthDay.HasValue)
            {
                return null;
            }

            // Days from the person's birth to the marriage; the third tuple item holds whole years
            // in the birth's calendar.
            double? daysBetween = firstMarriage.Day - birthDay;
            double years = _CalculateAge(personBirth, firstMarriage.Day).Years;
            return new Tuple<Person, double, double>(firstMarriage.Spouse, daysBetween.Value, years);
        }

        /// <summary>
        /// Gets the spouse of the last dated marriage of a person.
        /// </summary>
        /// <param name="person">The person.</param>
        /// <returns>The spouse, the days from the person's birth to the marriage, and the person's age in years.</returns>
        internal static Tuple<Person, double, double> GetLastMarriage(object person)
        {
            Person asPerson = (Person)person;
            // A null or unmarried person has no last marriage.
            if (asPerson == null || !asPerson.Spouses.Any())
            {
                return null;
            }

            CustomDate personBirth = GetPersonBirthDate(asPerson);
            double? birthDay = DateHelpers.ToFirstDate(personBirth?.DisplayDate);

            // Same selection as GetFirstMarriage, but ordered descending, so the latest dated
            // marriage is kept.
            var lastMarriage = asPerson.SpouseRelationships.Select(
                srel => new { srel, date = CalculateEventDate(asPerson, srel.PrimaryMarriage) }
            ).Where(
                x => DateHelpers.IsInSurvivabilityRange(x.date?.DisplayDate)
            ).Select(
                x => new { x, day = DateHelpers.ToFirstDate(x.date.DisplayDate) }
            ).OrderByDescending(
                x => x.day
            ).Select(
                x => new { Spouse = x.x.srel.RelationTo, Day = x.day.Value }
            ).FirstOrDefault();

            if (lastMarriage == null || !birthDay.HasValue)
            {
                return null;
            }

            // Days from the person's birth to that latest marriage.
            double? daysBetween = lastMarriage.Day - birthDay;
            double years = _CalculateAge(personBirth, lastMarriage.Day).Years;
            return new Tuple<Person, double, double>(lastMarriage.Spouse, daysBetween.Value, years);
        }

        /// <summary>
        /// Gets the age in years of a person at the birth of the first child.
        /// </summary>
        internal static int? AgeAtFirstChild(object person)
        {
            // Whole years are taken from the first-child tuple; any null along the way gives null.
            double? years = GetFirstChild(person)?.Item3;
            if (!years.HasValue)
            {
                return null;
            }

            // The cast truncates; the value is already a whole count from _CalculateAge.
            return (int)years.Value;
        }

        /// <summary>
        /// Gets the age in years of a person at the first marriage.
        /// </summary>
        internal static int? AgeAtFirstMarriage(object person)
        {
            // Null when there is no dated first marriage or no usable birth.
            double? years = GetFirstMarriage(person)?.Item3;
            if (!years.HasValue)
            {
                return null;
            }

            return (int)years.Value;
        }

        /// <summary>
        /// Gets the age in years of a person at the last marriage.
        /// </summary>
        internal static int? AgeAtLastMarriage(object person)
        {
            // Null when there is no dated last marriage or no usable birth.
            double? years = GetLastMarriage(person)?.Item3;
            if (!years.HasValue)
            {
                return null;
            }

            return (int)years.Value;
        }

        /// <summary>
        /// Presents a string representation of an age.
        /// </summary>
        /// <param name="a">The age.</param>
        /// <param name="showUnknown">If unknown age, return question marks indicating unknown. Otherwise the age is empty text.</param>
        /// <returns></returns>
        internal static string AgeToString(object a, bool showUnknown = true)
        {
            // A missing age renders as a question mark, or as empty text when showUnknown is
            // false.
            if (a == null)
            {
                if (showUnknown)
                {
                    return Resources.QuestionMark;
                }

                return string.Empty;
            }

            // The argument must be an AgeAtEvent; any other type throws at this cast.
            AgeAtEvent ageEvent = (AgeAtEvent)a;

            string yearPart = "";
            string monthPart = "";
            string daysPart = "";
            string blanksPart = "";

            AgeAtEventPrefix prefix = ageEvent.Prefix;
            bool hasMonths = ageEvent.Months != 0;
            bool hasDays = ageEvent.Days != 0;

            // Only the less-than and greater-than prefixes add text; a blank prefix leaves the
            // prefix part empty.
            switch (prefix)
            {
                case AgeAtEventPrefix.LessThan:
                    {
                        blanksPart = (string)(Languages.ReferenceCatalog.LessThan);
                        break;
                    }
                case AgeAtEventPrefix.GreaterThan:
                    {
                        blanksPart = (string)(Languages.ReferenceCatalog.GreaterThan);
                        break;
                    }
            }

            // An all-zero age still shows a day segment through the zero-segment template, so the
            // text is never just the prefix.
            if (!hasDays && !hasMonths && (ageEvent.Years == 0))
            {
                daysPart = (string)String.Format(
                    LocalizationManager.CurrentUICulture,
                    (string)(Languages.ReferenceCatalog.Format_ZeroTimeSegment),
                    ageEvent.Days,
                    (string)(Resources.DateCalculator_Days.ToLowerInvariant())
                );
            }

            if (ageEvent.Years > 0)
            {
                yearPart = (string)String.Format(
                    LocalizationManager.CurrentUICulture,
                    (string)(Languages.ReferenceCatalog.Format_TimeSegment),
                    ageEvent.Years,
                    (string)(Resources.DateCalculator_Years.ToLowerInvariant())
                );
            }

            // hasMonths already excludes zero, so together these tests admit only positive months;
            // negative months render nothing.
            if (hasMonths && (ageEvent.Months > 0))
            {
                monthPart = (string)String.Format(
                    LocalizationManager.CurrentUICulture,
                    (string)(Languages.ReferenceCatalog.Format_TimeSegment),
                    ageEvent.Months,
                    (string)(Resources.DateCalculator_Months.ToLowerInvariant())
                );
            }

            // A positive day count replaces any zero-segment text set above; that text is set only
            // when all three parts are zero, so the two never both apply.
            if (hasDays && (ageEvent.Days > 0))
            {
                daysPart = (string)String.Format(
                    LocalizationManager.CurrentUICulture,
                    (string)(Languages.ReferenceCatalog.Format_TimeSegment),
                    ageEvent.Days,
                    (string)(Resources.DateCalculator_Days.ToLowerInvariant())
                );
            }

            // The full template takes four parts in order: prefix, years, months, days. For
            // example, prefix less-than, 3 years and 5 days gives the less-than text, a years
            // segment, an empty months part and a days segment.
            string finalString = (string)String.Format(
                LocalizationManager.CurrentUICulture,
                (string)(Languages.ReferenceCatalog.Format_FullAge),
                (string)(blanksPart),
                (string)(yearPart),
                (string)(monthPart),
                (string)(daysPart)
            );

            // Trimming removes spaces left at the ends by empty parts.
            return (string)(finalString.Trim());
        }

        /// <summary>
        /// Presents a string representation of a difference between dates.
        /// </summary>
        /// <param name="a">The age.</param>
        /// <param name="showUnknown">If unknown age, return question marks indicating unknown. Otherwise the age is empty text.</param>
        /// <returns></returns>
        internal static string DifferenceToString(object a, bool showUnknown = true)
        {
            if (a == null)
            {
                if (showUnknown)
                {
                    return Resources.QuestionMark;
                }

                return string.Empty;
            }

            // A non-Age argument becomes null through the as-cast, and the property reads below
            // would then throw.
            Age age = a as Age;

            string yearPart = "";
            string monthPart = "";
            string daysPart = "";
            string calendarDescriptor = "";

            // A zero difference is rendered by the no-time template with the years word.
            if ((age.Days == 0) && (age.Months == 0) && (age.Years == 0))
            {
                daysPart = (string)String.Format(
                    LocalizationManager.CurrentUICulture,
                    (string)(Languages.ReferenceCatalog.Format_NoTimeSegment),
                    (string)(Resources.DateCalculator_Years.ToLowerInvariant())
                );
            }

            // Only positive parts render, so a zero month count leaves its slot empty.
            if (age.Years > 0)
            {

                yearPart = (string)String.Format(
                    LocalizationManager.CurrentUICulture,
                    (string)(Languages.ReferenceCatalog.Format_TimeSegment),
                    age.Years,
                    (string)(Resources.DateCalculator_Years.ToLowerInvariant())
                );
            }

            if (age.Months > 0)
            {
                monthPart = (string)String.Format(
                    LocalizationManager.CurrentUICulture,
                    (string)(Languages.ReferenceCatalog.Format_TimeSegment),
                    age.Months,
                    (string)(Resources.DateCalculator_Months.ToLowerInvariant())
                );
            }

            if (age.Days > 0)
            {
                daysPart = (string)String.Format(
                    LocalizationManager.CurrentUICulture,
                    (string)(Languages.ReferenceCatalog.Format_TimeSegment),
                    age.Days,
                    (string)(Resources.DateCalculator_Days.ToLowerInvariant())
                );
            }

            // The calendar suffix fills the fourth slot of the full template here, where
            // AgeToString puts its prefix in the first slot.
            calendarDescriptor = DateFormatter.GetCalendarSuffix(age.Calendar, false);

            string finalString = (string)String.Format(
                LocalizationManager.CurrentUICulture,
                (string)(Languages.ReferenceCatalog.Format_FullAge),
                (string)(yearPart),
                (string)(monthPart),
                (string)(daysPart),
                (string)(calendarDescriptor)
            );

            return (string)(finalString.Trim());
        }

        /// <summary>
        /// Presents a brief string representation of an age, in whole years.
        /// </summary>
        /// <param name="a">The age.</param>
        /// <param name="showUnknown">If unknown age, return question marks indicating unknown. Otherwise the age is empty text.</param>
        /// <returns></returns>
        internal static string AgeToBrief(object a, bool showUnknown = true)
        {
            if (a == null)
            {
                if (showUnknown)
                {
                    return Resources.QuestionMark;
                }

                return string.Empty;
            }

            // Expects an Age; any other non-null type yields null here.
            Age age = a as Age;

            // Whole twelve-month blocks add a year each, and the other months are counted at thirty
            // days each over 365.2425. The result is then floored to whole years for the
            // Format_BriefAge text.
            double totalYears = age.Years + Math.Floor(age.Months / 12d) + ((age.Months % 12d) * 30d + age.Days) / 365.2425d;
            // For Years 2, Months 14 and Days 10 the sum above is 2 + 1 + (2 × 30 + 10) /
            // 365.2425, about 3.19, which floors to 3.
            totalYears = Math.Floor(totalYears);
            string calendarDescriptor = "";

            // The brief form asks for the short calendar suffix, while DifferenceToString asks for
            // the long one.
            calendarDescriptor = DateFormatter.GetCalendarSuffix(age.Calendar, true);

            string finalString = (string)String.Format(
                LocalizationManager.CurrentUICulture,
                (string)(Languages.ReferenceCatalog.Format_BriefAge),
                (double)(totalYears),
                (string)(calendarDescriptor)
            );

            return finalString;
        }

        /// <summary>
        /// Returns a lazy filter over the person's facts; callers materialize it with ToList before
        /// counting or reusing it.
        /// </summary>
        private static IEnumerable<Fact> GetFacts(object person, IEnumerable<string> tags, bool includeAgeAtEvents)
        {
            return ((Person)person).Facts.Where(f => {

                // Only facts whose tag is in the given set are kept.
                if (!tags.Contains(f.Tag)) {

                    return false;

                }

                // A fact without a usable date only counts when it has an exact age and ages are included.
                if (!DateHelpers.IsInSurvivabilityRange(f.FactDate.DisplayDate)) {

                    if (!includeAgeAtEvents) { return false; }
                    if (f.AgeAtEvent.Type != AgeAtEventType.Custom) { return false; }
                    if (f.AgeAtEvent.Prefix != AgeAtEventPrefix.Blank) { return false; }

                }

                // Every kept fact must also be primary, whether it is dated or admitted through
                // its age.
                return f.IsPrimary;
            });
        }

        /// <summary>
        /// Calculates the age in years between two Julian calendar dates since calendar inception.
        /// </summary>
        /// <param name="calendar">The calendar type of age date.</param>
        /// <param name="startDate">The julian date since calendar inception.</param>
        /// <param name="calculateThrough">The julian date since calendar inception.</param>
        internal static Age CalculateAgeBetweenDates(CalendarDescriptor calendar, double? startDate, double? calculateThrough)
        {
            // Both day numbers are required; either missing gives no age.
            if (!(startDate.HasValue && calculateThrough.HasValue))
            {
                return null;
            }

            // When native calendars are in use, the caller's calendar is used; otherwise every age
            // is measured in the current display calendar.
            CalendarDescriptor calendarDescriptor = DateFormatter.UseNativeCalendar ? calendar : DateFormatter.CurrentCalendarDescriptor;

            switch (calendarDescriptor)
            {
                // Lunisolar calendars count age from one at birth, while all other calendars count
                // from zero.
                case CalendarDescriptor.HinduLunisolarCalendar:
                case CalendarDescriptor.TibetanLunisolarCalendar:
                case CalendarDescriptor.JapaneseLunisolarCalendar:
                case CalendarDescriptor.KoreanLunisolarCalendar:
                case CalendarDescriptor.TaiwanLunisolarCalendar:
                case CalendarDescriptor.ChineseLunisolarCalendar:
                case CalendarDescriptor.VietnameseLunisolarCalendar:
                    {
                        return CalculateLunisolarAge(calendarDescriptor, startDate, calculateThrough);
                    }
                default:
                    {
                        return CalculateSolarAge(calendarDescriptor, startDate, calculateThrough);
                    }
            }
        }

        /// <summary>
        /// Shared by the person-age methods. It reads the first date of the birth's display date
        /// and measures up to the given day, picking the calendar and year base as
        /// CalculateAgeBetweenDates does.
        /// </summary>
        private static Age _CalculateAge(object birth, double? day)
        {
            // A missing birth or day, or a birth with no first date, gives no age.
            if ((birth == null) || !day.HasValue) { return null; }

            double? firstDate = DateHelpers.ToFirstDate(((CustomDate)birth).DisplayDate);
            if (firstDate == null) { return null; }
            CalendarDescriptor calType = DateFormatter.UseNativeCalendar ? ((CustomDate)birth).CalendarType : DateFormatter.CurrentCalendarDescriptor;

            switch (calType)
            {
                case CalendarDescriptor.HinduLunisolarCalendar:
                case CalendarDescriptor.TibetanLunisolarCalendar:
                case CalendarDescriptor.JapaneseLunisolarCalendar:
                case CalendarDescriptor.KoreanLunisolarCalendar:
                case CalendarDescriptor.TaiwanLunisolarCalendar:
                case CalendarDescriptor.ChineseLunisolarCalendar:
                case CalendarDescriptor.VietnameseLunisolarCalendar:
                    {
                        return CalculateLunisolarAge(calType, firstDate, day);
                    }
                default:
                    {
                        return CalculateSolarAge(calType, firstDate, day);
                    }
            }
        }

        private static Age CalculateLunisolarAge(CalendarDescriptor calendar, double? firstDate, double? secondDate)
        {
            // A year start of 1 gives, for example, age 1 when both days fall in the same year.
            return _CalculateAgeBetweenDates(calendar, firstDate, secondDate, 1);
        }

        private static Age CalculateSolarAge(CalendarDescriptor calendar, double? firstDate, double? secondDate)
        {
            // A year start of 0 gives whole completed years.
            return _CalculateAgeBetweenDates(calendar, firstDate, secondDate, 0);
        }

        private static Age _CalculateAgeBetweenDates(CalendarDescriptor calendar, double? firstDate, double? secondDate, int yearStart)
        {
            // An end before the start gives just the base count: 0 in solar calendars, 1 in
            // lunisolar ones. A null operand makes this comparison false.
            if (secondDate < firstDate)
            {
                return new Age { Years = yearStart, Calendar = calendar };
            }

            // Both day numbers are converted to dates in the chosen calendar to compare their year
            // fields.
            Date dateOfDeath = DateHelpers.FromFirstDate(calendar, secondDate.Value);
            Date dateOfBirth = DateHelpers.FromFirstDate(calendar, firstDate.Value);

            // The threshold is computed from the start day number and the end date's year; an end
            // before it means the final year is not complete.
            double? dateOfYearDeath = DateHelpers.ToFirstDateOfYear(calendar, firstDate.Value, dateOfDeath.Year);
            double years = (dateOfDeath.Year - dateOfBirth.Year) + yearStart;

            if (secondDate < dateOfYearDeath)
            {
                // For example, a start in 1900 and an end in 1950 before the threshold give 50 - 1
                // = 49 in a solar calendar.
                years--;
            }

            // Only Years is set; Months and Days keep their default values.
            return new Age { Years = years, Calendar = calendar };
        }

        private static CustomDate CalculateDateFromFacts(object factWithDate, object factWithAge, bool add)
        {
            // Uses the date of one fact and the recorded age of another, since GetPersonBirthDate
            // and GetPersonDeathDate pair them across different facts.
            return CalculateDateFromAge(((Fact)factWithDate).FactDate, ((Fact)factWithAge).AgeAtEvent, add);
        }

        private static CustomDate CalculateDateFromAge(object date, object ageAtEvent, bool add)
        {
            // A null date or one without a first date cannot be shifted, and the candidate is
            // dropped by the callers.
            if (date == null) { return null; }
            double? firstDate = DateHelpers.ToFirstDate(((CustomDate)date).DisplayDate);
            if (firstDate == null) { return null; }

            AgeAtEvent ageAt = (AgeAtEvent)ageAtEvent;

            int years, months, days;
            int addOrSubtract;

            // add true moves forward from a birth to a death, and false moves back from a death to
            // a birth.
            if (add)
            {
                addOrSubtract = 1;
            }
            else
            {
                addOrSubtract = -1;
            }

            // Each part is negated as a whole when subtracting. For example, 70 years and 3 months
            // become -70 and -3, which DateHelpers.Add applies in the date's own calendar.
            years = addOrSubtract * ageAt.Years;
            months = addOrSubtract * ageAt.Months;
            days = addOrSubtract * ageAt.Days;

            // Convert the first date back to a date so that we can add it to its own specific calendar.
            Date calculatedDate = DateHelpers.Add(((CustomDate)date).CalendarType, firstDate.Value, years, months, days);

            // The shifted date is wrapped back in the original calendar type.
            return DateHelpers.FromDate(((CustomDate)date).CalendarType, calculatedDate);
        }

        /// <summary>
        /// Calculates the difference in time between two dates, in the specified calendar.
        /// </summary>
        /// <param name="start">The beginning date.</param>
        /// <param name="finish">The ending date.</param>
        /// <param name="calendar">The calendar used to express the difference.</param>
        /// <returns></returns>
        internal static Age CalculateDifference(object start, object finish, CalendarDescriptor calendar)
        {
            // If either date is unknown, there is no difference.
            if (!((CustomDate)start).FirstDate.HasValue)
            {
                // A start date with no first date gives no difference.
                return null;
            }

            if (!((CustomDate)finish).FirstDate.HasValue)
            {
                return null;
            }

            // Ordering the two first dates makes the result independent of argument order, so it
            // is never negative here.
            double firstFrom = Math.Min(((CustomDate)start).FirstDate.Value, ((CustomDate)finish).FirstDate.Value);
            double firstTo = Math.Max(((CustomDate)start).FirstDate.Value, ((CustomDate)finish).FirstDate.Value);

            // Both ends are expressed in the requested calendar before the component-wise
            // subtraction.
            Date from = DateHelpers.FromFirstDate(calendar, firstFrom);
            Date to = DateHelpers.FromFirstDate(calendar, firstTo);

            return CalculateDifference(from, to, calendar);
        }

        /// <summary>
        /// Calculates the difference between two dates, in years, months and days.
        /// </summary>
        /// <param name="from">The beginning date.</param>
        /// <param name="to">The ending date.</param>
        /// <param name="calendar">The calendar used to express the difference.</param>
        internal static Age CalculateDifference(Date from, Date to, CalendarDescriptor calendar)
        {
            // Day numbers are compared only to reject a reversed range; the overload taking
            // CustomDate values already orders them.
            double? fromDate = DateHelpers.DateToDouble(calendar, from);
            double? toDate = DateHelpers.DateToDouble(calendar, to);

            if (toDate < fromDate)
            {
                return null;
            }

            // The month and day values decide whether a year or month must be borrowed, and the
            // index values give the counts to subtract.
            double toMonth = DateHelpers.DateToMonth(calendar, to);
            double fromMonth = DateHelpers.DateToMonth(calendar, from);
            double toDay = DateHelpers.DateToDay(calendar, to);
            double fromDay = DateHelpers.DateToDay(calendar, from);
            double toMonthIndex = DateHelpers.MonthIndex(calendar, to);
            double fromMonthIndex = DateHelpers.MonthIndex(calendar, from);
            double toDayIndex = DateHelpers.DayIndex(calendar, to);
            double fromDayIndex = DateHelpers.DayIndex(calendar, from);

            // The year difference starts as the raw year gap and is reduced below if the end falls
            // earlier in its year than the start.
            double years = to.Year - from.Year;
            int months = 0;
            int days = 0;

            // The end's month or day is before the start's, so a year is borrowed and months wrap
            // around the start year's month count. For example, with start month index 3 and day
            // 15, end month index 2 and day 10, and 12 months in the start year, months = 12 - 3 +
            // 2 - 1 = 10.
            if ((toMonth < fromMonth) || ((toMonth == fromMonth) && (toDay < fromDay)))
            {
                years -= 1;
                months = DateHelpers.MonthsInYear(calendar, (int)from.Year) - (int)fromMonthIndex + (int)toMonthIndex;

                // A day earlier in the month means the last month is incomplete.
                if (toDay < fromDay)
                {
                    months -= 1;
                }
            }

            // The end month is later in the year, so months is the plain index gap, less one if
            // the end day is earlier. When month and day are the same, months stays zero.
            if (toMonth > fromMonth)
            {
                months = (int)toMonthIndex - (int)fromMonthIndex;

                if (toDay < fromDay)
                {
                    months -= 1;
                }
            }

            // When the end day is not before the start day, days is the plain index difference.
            if (fromDay <= toDay)
            {
                days = (int)toDayIndex - (int)fromDayIndex;
            }
            else
            {
                Date previousMonth = DateHelpers.PreviousMonth(calendar, to);
                // Otherwise days are borrowed from the month before the end: the rest of that
                // month after the start day, floored at zero, plus the end day. For example, a
                // 31-day previous month with start day 15 and end day 10 gives 31 - 15 + 10 = 26.
                days = Math.Max(DateHelpers.DaysInMonth(calendar, (int)previousMonth.Year, (int)previousMonth.Month, previousMonth.IsLeapMonth) - (int)fromDayIndex, 0) + (int)toDayIndex;
            }

            // The result keeps the calendar it was measured in, which DifferenceToString later
            // uses for its suffix.
            return new Age { Years = years, Months = months, Days = days, Calendar = calendar };
        }
    }
}
