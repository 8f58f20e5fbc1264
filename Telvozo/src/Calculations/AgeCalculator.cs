/*
 * Works out people's ages in a family tree from their birth, death and event facts, and turns ages
 * into localized text. Birth and death dates come from primary facts whose tag is in BirthTags or
 * DeathTags. When only one of the two is dated and a death fact holds a custom age with a blank
 * prefix, the missing date is estimated by moving the dated one by that age. Ages are then
 * measured in the start date's own calendar: the listed lunisolar calendars count from one, and
 * all others count completed years. Child and spouse helpers reuse the same dates to report days
 * and years at a first or last event.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using App.Calendars;
using CalendarConversion2;
using Telvozo.FamilyTreeQueries;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Conversion;
using DateConversion;
using DateDisplay;
using FamilyTree.Relations;
using Localization3;

namespace Calculations
{
    /// <summary>
    /// Declared abstract and holding only static members, so it acts as a container of helpers
    /// rather than a type that is created.
    /// </summary>
    internal abstract class AgeCalculator
    {
        /// <summary>
        /// Tag values that GetTaggedFacts uses to pick a person's birth facts.
        /// </summary>
        private static readonly IEnumerable<string> BirthTags;
        /// <summary>
        /// Tag values that pick death facts; these facts also supply the custom age at death used
        /// to estimate missing dates.
        /// </summary>
        private static readonly IEnumerable<string> DeathTags;

        /// <summary>
        /// day is a fixed-day number. Returns null for a null person, and for a deceased person
        /// when no death date can be found or estimated.
        /// </summary>
        internal static Age CalculateAgeOnDate(object person, double day)
        {
            if (person == null)
            {
                return null;
            }
            // An exact match with today's fixed day is the only case where a recorded age at death
            // is preferred over date arithmetic.
            bool isToday = DateHelper.GetTodayFixedDate() == day;
            List<Fact> customAgeFacts = GetTaggedFacts(person, DeathTags, true).Where(f => f.AgeAtEvent.Kind == AgeAtEventKind.Custom && f.AgeAtEvent.Prefix == AgeAtEventPrefix.Blank).ToList();
            CustomDate birthDate = GetBirthDate(person)?.DisplayDate;
            CustomDate deathDate = GetDeathDate(person)?.DisplayDate;
            bool isLiving = ((Person)person).IsLiving;
            if (!isLiving && customAgeFacts.Any() && isToday)
            {
                AgeAtEvent ageAtDeath = customAgeFacts.First().AgeAtEvent;
                // With a usable birth date, the death day is estimated as birth plus the recorded
                // age, and the age is then recomputed so that the birth calendar's counting rules
                // apply.
                if (DateHelper.IsValidDate(birthDate))
                {
                    CustomDate estimatedDeath = OffsetDateByAge(birthDate, ageAtDeath, true);
                    return CalculateAgeFromDate(birthDate, DateHelper.GetFirstFixedDate(estimatedDeath));
                }
                // With no usable birth date, the recorded years, months and days are returned
                // unchanged, labelled with the current calendar.
                return new Age
                {
                    Years = ageAtDeath.Years,
                    Months = ageAtDeath.Months,
                    Days = ageAtDeath.Days,
                    Calendar = DateFormatting2.GetCurrentCalendarDescriptor()
                };
            }
            if (!isLiving && deathDate == null)
            {
                return null;
            }
            // The end day is the death day unless the person is living or the asked day comes
            // first. For example, with death on 700000, asking for 690000 uses 690000 and asking
            // for 710000 uses 700000. If the death date has no fixed day, day < null is false,
            // endDay stays null, and the result is null.
            double? endDay = DateHelper.GetFirstFixedDate(deathDate);
            if (isLiving || day < endDay)
            {
                endDay = day;
            }
            return CalculateAgeFromDate(birthDate, endDay);
        }

        /// <summary>
        /// Counts days from the earliest resolved birth day to the death day, or to today if no
        /// death day resolves. With birth 700000 and death 725000 the result is 25000.
        /// </summary>
        internal static double? GetDaysLived(object person)
        {
            if (person == null)
            {
                return null;
            }
            double today = DateHelper.GetTodayFixedDate();
            double? birthDay = DateHelper.GetFirstFixedDate(GetBirthDate(person)?.DisplayDate);
            double endDay = DateHelper.GetFirstFixedDate(GetDeathDate(person)?.DisplayDate) ?? today;
            // If the birth day is null, this comparison is false and the lifted subtraction below
            // returns null. A birth after the end day also gives null.
            if (birthDay > endDay)
            {
                return null;
            }
            return endDay - birthDay;
        }

        /// <summary>
        /// Measures age from the resolved birth date to the event's first fixed day. If neither
        /// date allows that, it falls back to the fact's own custom age.
        /// </summary>
        internal static Age GetAgeAtEvent(object person, object fact)
        {
            if (person == null)
            {
                return null;
            }
            Fact eventFact = (Fact)fact;
            CustomDate birthDate = GetBirthDate(person);
            double? eventDay = DateHelper.GetFirstFixedDate(eventFact?.FactDate?.DisplayDate);
            double? deathDay = DateHelper.GetFirstFixedDate(GetDeathDate(person));
            // A non-living fact dated on or after the death day is measured at death instead. If
            // either day is null the comparison is false, and the event day is kept.
            if (eventFact != null && !eventFact.IsLivingFact && deathDay <= eventDay)
            {
                eventDay = deathDay;
            }
            Age age = CalculateAgeFromDate(birthDate, eventDay);
            if (age != null)
            {
                return age;
            }
            // The fallback accepts a custom age with any prefix, unlike the blank-prefix filter
            // used elsewhere.
            if (eventFact == null || eventFact.AgeAtEvent.Kind != AgeAtEventKind.Custom)
            {
                return null;
            }
            AgeAtEvent ageAtEvent = eventFact.AgeAtEvent;
            return new Age
            {
                Years = ageAtEvent.Years,
                Months = ageAtEvent.Months,
                Days = ageAtEvent.Days,
                Calendar = DateFormatting2.GetCurrentCalendarDescriptor()
            };
        }

        /// <summary>
        /// Rules in order: (1) a deceased person with no dated birth fact, but with dated death
        /// facts and blank-prefixed custom ages, gets the earliest estimate of death date minus
        /// age; (2) otherwise the earliest dated birth fact wins; (3) otherwise the Birth fact's
        /// date is returned, which callers must still check for validity.
        /// </summary>
        internal static CustomDate GetBirthDate(object person)
        {
            List<Fact> birthFacts = GetTaggedFacts(person, BirthTags, true).ToList();
            List<Fact> deathFacts = GetTaggedFacts(person, DeathTags, true).ToList();
            List<Fact> datedBirthFacts = birthFacts.Where(f => DateHelper.IsValidDate(f.FactDate.DisplayDate)).ToList();
            List<Fact> customAgeFacts = deathFacts.Where(f => f.AgeAtEvent.Kind == AgeAtEventKind.Custom && f.AgeAtEvent.Prefix == AgeAtEventPrefix.Blank).ToList();
            List<Fact> datedDeathFacts = deathFacts.Where(f => DateHelper.IsValidDate(f.FactDate.DisplayDate)).ToList();
            if (!((Person)person).IsLiving && !datedBirthFacts.Any() && datedDeathFacts.Any() && customAgeFacts.Any())
            {
                // Each dated death fact is paired with each custom-age fact, giving one estimate
                // per pair. Pairs whose offset cannot be computed drop out through the null
                // filter.
                List<CustomDate> estimatedDates = (from factWithDate in datedDeathFacts
                                                   from factWithAge in customAgeFacts
                                                   let date = GetReferenceDate(factWithDate, factWithAge, false)
                                                   where date != null
                                                   select date).ToList();
                if (estimatedDates.Any())
                {
                    return estimatedDates.OrderBy(cd => DateHelper.GetFirstFixedDate(cd.DisplayDate)).First();
                }
            }
            if (datedBirthFacts.Any())
            {
                // When several birth facts are dated, the one with the smallest first fixed day is
                // used.
                return datedBirthFacts.OrderBy(f => DateHelper.GetFirstFixedDate(f.FactDate.DisplayDate)).First().FactDate;
            }
            if (person == null)
            {
                return null;
            }
            return ((Person)person).Birth?.FactDate;
        }

        /// <summary>
        /// Returns null at once for a living person. Otherwise this mirrors GetBirthDate,
        /// estimating death as the earliest dated birth plus a custom age. That estimate is made
        /// only when no death fact is dated.
        /// </summary>
        internal static CustomDate GetDeathDate(object person)
        {
            if (((Person)person).IsLiving)
            {
                return null;
            }
            List<Fact> birthFacts = GetTaggedFacts(person, BirthTags, true).ToList();
            List<Fact> deathFacts = GetTaggedFacts(person, DeathTags, true).ToList();
            List<Fact> datedBirthFacts = birthFacts.Where(f => DateHelper.IsValidDate(f.FactDate.DisplayDate)).ToList();
            List<Fact> customAgeFacts = deathFacts.Where(f => f.AgeAtEvent.Kind == AgeAtEventKind.Custom && f.AgeAtEvent.Prefix == AgeAtEventPrefix.Blank).ToList();
            List<Fact> datedDeathFacts = deathFacts.Where(f => DateHelper.IsValidDate(f.FactDate.DisplayDate)).ToList();
            if (datedBirthFacts.Any() && !datedDeathFacts.Any() && customAgeFacts.Any())
            {
                List<CustomDate> estimatedDates = (from factWithDate in datedBirthFacts
                                                   from factWithAge in customAgeFacts
                                                   let date = GetReferenceDate(factWithDate, factWithAge, true)
                                                   where date != null
                                                   select date).ToList();
                if (estimatedDates.Any())
                {
                    return estimatedDates.OrderBy(cd => DateHelper.GetFirstFixedDate(cd.DisplayDate)).First();
                }
            }
            if (datedDeathFacts.Any())
            {
                return datedDeathFacts.OrderBy(f => DateHelper.GetFirstFixedDate(f.FactDate.DisplayDate)).First().FactDate;
            }
            if (person == null)
            {
                return null;
            }
            return ((Person)person).Death?.FactDate;
        }

        /// <summary>
        /// A fact with a valid date of its own is returned as is, with isEstimated false. Otherwise
        /// the date is the person's BirthDate property plus a custom age. The age comes from the
        /// fact, or else from the fact's Ages entry whose PersonId matches the person. Every other
        /// path, including failure, sets isEstimated to true and returns null.
        /// </summary>
        internal static CustomDate GetEventDate(object person, object fact, out bool isEstimated)
        {
            Person eventPerson = (Person)person;
            Fact eventFact = (Fact)fact;
            if (eventPerson == null || eventFact == null)
            {
                isEstimated = true;
                return null;
            }
            if (DateHelper.IsValidDate(eventFact.FactDate?.DisplayDate))
            {
                isEstimated = false;
                return eventFact.FactDate;
            }
            // This reads the BirthDate property directly, so estimated birth dates from
            // GetBirthDate are not used here.
            CustomDate birthDate = eventPerson.BirthDate;
            if (!DateHelper.IsValidDate(birthDate?.DisplayDate))
            {
                isEstimated = true;
                return null;
            }
            AgeAtEvent ageAtEvent = eventFact.AgeAtEvent;
            if (ageAtEvent.Kind != AgeAtEventKind.Custom)
            {
                ageAtEvent = eventFact.Ages.FirstOrDefault(a => a.PersonId == eventPerson.Id);
                if (ageAtEvent == null || ageAtEvent.Kind != AgeAtEventKind.Custom)
                {
                    isEstimated = true;
                    return null;
                }
            }
            // Weeks are folded into days, so 2 weeks and 3 days add 17 days. The offset starts
            // from the birth's first date in its start calendar.
            CalendarDate calendarDate = DateHelper.Add(birthDate.StartCalendar, birthDate.DisplayDate.FirstDate.Value, ageAtEvent.Years, ageAtEvent.Months, ageAtEvent.Days + ageAtEvent.Weeks * 7);
            isEstimated = true;
            return DateHelper.ToCustomDate(birthDate.StartCalendar, calendarDate);
        }

        /// <summary>
        /// Returns the earliest-born child, the days from the person's birth to that child's birth,
        /// and the person's age in years then. Children without a valid birth date are skipped.
        /// Returns null if no child is dated or the person's birth day cannot be resolved.
        /// </summary>
        internal static Tuple<Person, double, double> GetFirstChildDetails(object person)
        {
            if (person == null || !RelationExtensions.GetPeopleByRelationKind16(person).Any())
            {
                return null;
            }
            CustomDate birthDate = GetBirthDate(person);
            double? birthDay = DateHelper.GetFirstFixedDate(birthDate?.DisplayDate);
            var firstChild = (from child in RelationExtensions.GetPeopleByRelationKind16(person)
                              let date = GetBirthDate(child)
                              where DateHelper.IsValidDate(date?.DisplayDate)
                              let day = DateHelper.GetFirstFixedDate(date.DisplayDate)
                              orderby day
                              select new { Child = child, Day = day.Value }).FirstOrDefault();
            if (firstChild == null || !birthDay.HasValue)
            {
                return null;
            }
            // With the parent born on day 700000 and the child on 710000, this gives 10000 days.
            double? daysBetween = firstChild.Day - birthDay;
            // This result cannot be null here: birthDay has a value, so birthDate resolved to a
            // fixed day, and the child's day is set.
            double years = CalculateAgeFromDate(birthDate, firstChild.Day).Years;
            return new Tuple<Person, double, double>(firstChild.Child, daysBetween.Value, years);
        }

        internal static Tuple<Person, double, double> GetLastChildDetails(object person)
        {
            if (person == null || !RelationExtensions.GetPeopleByRelationKind16(person).Any())
            {
                return null;
            }
            CustomDate birthDate = GetBirthDate(person);
            double? birthDay = DateHelper.GetFirstFixedDate(birthDate?.DisplayDate);
            // The sort is ascending, so LastOrDefault gives the latest-born dated child. Among
            // equal days, the last one in source order wins.
            var lastChild = (from child in RelationExtensions.GetPeopleByRelationKind16(person)
                             let date = GetBirthDate(child)
                             where DateHelper.IsValidDate(date?.DisplayDate)
                             let day = DateHelper.GetFirstFixedDate(date.DisplayDate)
                             orderby day
                             select new { Child = child, Day = day.Value }).LastOrDefault();
            if (lastChild == null || !birthDay.HasValue)
            {
                return null;
            }
            double? daysBetween = lastChild.Day - birthDay;
            double years = CalculateAgeFromDate(birthDate, lastChild.Day).Years;
            return new Tuple<Person, double, double>(lastChild.Child, daysBetween.Value, years);
        }

        /// <summary>
        /// The GetPeopleByRelationKind1 check only gates entry. The spouse link itself comes from
        /// GetSpouseRelationships, and its primary marriage date is resolved through GetEventDate,
        /// so a date estimated from an age counts too. The isEstimated flag is discarded.
        /// </summary>
        internal static Tuple<Person, double, double> GetFirstSpouseDetails(object person)
        {
            if (person == null || !RelationExtensions.GetPeopleByRelationKind1(person).Any())
            {
                return null;
            }
            CustomDate birthDate = GetBirthDate(person);
            double? birthDay = DateHelper.GetFirstFixedDate(birthDate?.DisplayDate);
            SpouseLink spouseLink = RelationshipQueries.GetSpouseRelationships(person, true).FirstOrDefault();
            bool isEstimated;
            CustomDate marriageDate = GetEventDate(person, spouseLink?.PrimaryMarriage, out isEstimated);
            // A missing link or marriage reaches GetEventDate as null and comes back as a null
            // date, which ends here with null.
            if (!DateHelper.IsValidDate(marriageDate?.DisplayDate))
            {
                return null;
            }
            Person spouse = spouseLink?.GetOtherPerson((Person)person);
            double marriageDay = DateHelper.GetFirstFixedDate(marriageDate.DisplayDate).Value;
            if (!birthDay.HasValue)
            {
                return null;
            }
            double? daysBetween = marriageDay - birthDay;
            double years = CalculateAgeFromDate(birthDate, marriageDay).Years;
            return new Tuple<Person, double, double>(spouse, daysBetween.Value, years);
        }

        internal static Tuple<Person, double, double> GetLastSpouseDetails(object person)
        {
            if (person == null || !RelationExtensions.GetPeopleByRelationKind1(person).Any())
            {
                return null;
            }
            CustomDate birthDate = GetBirthDate(person);
            double? birthDay = DateHelper.GetFirstFixedDate(birthDate?.DisplayDate);
            // Same as GetFirstSpouseDetails, but takes the last spouse link in the returned order.
            SpouseLink spouseLink = RelationshipQueries.GetSpouseRelationships(person, true).LastOrDefault();
            bool isEstimated;
            CustomDate marriageDate = GetEventDate(person, spouseLink?.PrimaryMarriage, out isEstimated);
            if (!DateHelper.IsValidDate(marriageDate?.DisplayDate))
            {
                return null;
            }
            Person spouse = spouseLink?.GetOtherPerson((Person)person);
            double marriageDay = DateHelper.GetFirstFixedDate(marriageDate.DisplayDate).Value;
            if (!birthDay.HasValue)
            {
                return null;
            }
            double? daysBetween = marriageDay - birthDay;
            double years = CalculateAgeFromDate(birthDate, marriageDay).Years;
            return new Tuple<Person, double, double>(spouse, daysBetween.Value, years);
        }

        internal static int? GetFirstChildAgeYears(object person)
        {
            // Item3 already holds whole years from CalculateYears, so the cast loses nothing. Null
            // details give null.
            return (int?)GetFirstChildDetails(person)?.Item3;
        }

        internal static int? GetLastChildAgeYears(object person)
        {
            return (int?)GetLastChildDetails(person)?.Item3;
        }

        internal static int? GetFirstSpouseAgeYears(object person)
        {
            return (int?)GetFirstSpouseDetails(person)?.Item3;
        }

        internal static int? GetLastSpouseAgeYears(object person)
        {
            return (int?)GetLastSpouseDetails(person)?.Item3;
        }

        /// <summary>
        /// Computes the age on the given day and renders it as whole years, or the unknown text
        /// when no age results.
        /// </summary>
        internal static string FormatAgeOnDate(object person, double day, bool showUnknown = true)
        {
            return FormatAgeInYears(CalculateAgeOnDate(person, day), showUnknown);
        }

        /// <summary>
        /// Each non-zero part is formatted with one shared number-and-unit template. A GreaterThan
        /// or LessThan prefix adds its own text, and any other prefix adds none.
        /// </summary>
        internal static string FormatAgeAtEvent(object ageAtEvent, bool showUnknown = true)
        {
            if (ageAtEvent == null)
            {
                return showUnknown ? Resources.QuestionMark : string.Empty;
            }
            AgeAtEvent age = (AgeAtEvent)ageAtEvent;
            string prefix = string.Empty;
            AgeAtEventPrefix agePrefix = age.Prefix;
            if (agePrefix == AgeAtEventPrefix.GreaterThan)
            {
                prefix = StringTable.GetString(175634);
            }
            else if (agePrefix == AgeAtEventPrefix.LessThan)
            {
                prefix = StringTable.GetString(175642);
            }
            string days = string.Empty;
            string weeks = string.Empty;
            string months = string.Empty;
            string years = string.Empty;
            // An all-zero age still yields a days part, so the combined text is never left with
            // only the prefix.
            if (age.Days == 0 && age.Months == 0 && age.Years == 0 && age.Weeks == 0)
            {
                days = string.Format(CultureInfo.CurrentCulture, StringTable.GetString(13630), age.Days, RelationshipPhrases.GetLowercaseTerm(Resources.DateCalculator_Days));
            }
            if (age.Days > 0)
            {
                days = string.Format(CultureInfo.CurrentCulture, StringTable.GetString(175650), age.Days, RelationshipPhrases.GetLowercaseTerm(Resources.DateCalculator_Days));
            }
            if (age.Weeks > 0)
            {
                weeks = string.Format(CultureInfo.CurrentCulture, StringTable.GetString(175650), age.Weeks, RelationshipPhrases.GetLowercaseTerm(Resources.DateCalculator_Weeks));
            }
            if (age.Months > 0)
            {
                months = string.Format(CultureInfo.CurrentCulture, StringTable.GetString(175650), age.Months, RelationshipPhrases.GetLowercaseTerm(Resources.DateCalculator_Months));
            }
            if (age.Years > 0)
            {
                years = string.Format(CultureInfo.CurrentCulture, StringTable.GetString(175650), age.Years, RelationshipPhrases.GetLowercaseTerm(Resources.DateCalculator_Years));
            }
            // The parts are passed as prefix, years, months, weeks and days. Empty parts can leave
            // spacing inside the text, and Trim removes only the spaces at either end.
            return string.Format(CultureInfo.CurrentCulture, StringTable.GetString(56450), prefix, years, months, weeks, days).Trim();
        }

        /// <summary>
        /// Like FormatAgeAtEvent but for a computed Age: there is no prefix and no weeks, and the
        /// calendar name is appended.
        /// </summary>
        internal static string FormatAgeText(object age, bool showUnknown = true)
        {
            if (age == null)
            {
                return showUnknown ? Resources.QuestionMark : string.Empty;
            }
            Age value = (Age)age;
            string days = string.Empty;
            string months = string.Empty;
            string years = string.Empty;
            if (value.Days == 0d && value.Months == 0d && value.Years == 0d)
            {
                // The zero case uses its own template, passing only the lowercase years term and
                // no number.
                days = string.Format(CultureInfo.CurrentCulture, StringTable.GetString(175670), RelationshipPhrases.GetLowercaseTerm(Resources.DateCalculator_Years));
            }
            if (value.Days > 0d)
            {
                days = string.Format(CultureInfo.CurrentCulture, StringTable.GetString(175650), value.Days, RelationshipPhrases.GetLowercaseTerm(Resources.DateCalculator_Days));
            }
            if (value.Months > 0d)
            {
                months = string.Format(CultureInfo.CurrentCulture, StringTable.GetString(175650), value.Months, RelationshipPhrases.GetLowercaseTerm(Resources.DateCalculator_Months));
            }
            if (value.Years > 0d)
            {
                years = string.Format(CultureInfo.CurrentCulture, StringTable.GetString(175650), value.Years, RelationshipPhrases.GetLowercaseTerm(Resources.DateCalculator_Years));
            }
            // The false flag here differs from the true flag that FormatAgeInYears passes for the
            // calendar name.
            string calendarName = DateFormatting2.FormatCalendarName(value.Calendar, false);
            return string.Format(CultureInfo.CurrentCulture, StringTable.GetString(56484), years, months, days, calendarName).Trim();
        }

        internal static string FormatAgeInYears(object age, bool showUnknown = true)
        {
            if (age == null)
            {
                return showUnknown ? Resources.QuestionMark : string.Empty;
            }
            Age value = (Age)age;
            // Whole months beyond twelve become years, and leftover months count as 30 days over a
            // 365.2425-day year. For example, Years 40, Months 14 and Days 100 give 40 + 1 +
            // 160/365.2425 ≈ 41.44, which floors to 41.
            double years = Math.Floor(value.Years + Math.Floor(value.Months / 12d) + (value.Months % 12d * 30d + value.Days) / 365.2425);
            string calendarName = DateFormatting2.FormatCalendarName(value.Calendar, true);
            return string.Format(CultureInfo.CurrentCulture, StringTable.GetString(83472), years, calendarName);
        }

        /// <summary>
        /// Keeps primary facts whose Tag is in tags and which either have a valid date or, when
        /// includeAll is set, a custom age with the default prefix. The result is evaluated lazily,
        /// so callers materialize it with ToList.
        /// </summary>
        private static IEnumerable<Fact> GetTaggedFacts(object person, IEnumerable<string> tags, bool includeAll)
        {
            return ((Person)person).EventFacts.Where(f => tags.Contains(f.Tag)
                && (DateHelper.IsValidDate(f.FactDate.DisplayDate)
                    || includeAll && f.AgeAtEvent.Kind == AgeAtEventKind.Custom && f.AgeAtEvent.Prefix == default(AgeAtEventPrefix))
                && f.IsPrimary);
        }

        /// <summary>
        /// True for exactly the seven lunisolar calendars listed. In these, age starts at one and
        /// is advanced by the year start rather than by a birthday.
        /// </summary>
        private static bool CountsAgeFromOne(CalendarDescriptor calendar)
        {
            switch (calendar)
            {
                case CalendarDescriptor.HinduLunisolarCalendar:
                case CalendarDescriptor.TibetanLunisolarCalendar:
                case CalendarDescriptor.JapaneseLunisolarCalendar:
                case CalendarDescriptor.KoreanLunisolarCalendar:
                case CalendarDescriptor.TaiwanLunisolarCalendar:
                case CalendarDescriptor.ChineseLunisolarCalendar:
                case CalendarDescriptor.VietnameseLunisolarCalendar:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// For counting-from-one calendars, the anniversary is the start of the given year. For
        /// others, it is the converter's ToJulianDayInMonth result for fixedDate in that year.
        /// </summary>
        internal static double? GetAnniversaryDay(CalendarDescriptor calendar, double fixedDate, int year)
        {
            CalendarConverter converter = CalendarRegistry.GetCalendarSystem(calendar);
            if (CountsAgeFromOne(calendar))
            {
                return converter.GetYearStartDay(year);
            }
            return converter.ToJulianDayInMonth(fixedDate, year);
        }

        /// <summary>
        /// Returns null if either day is missing. Otherwise it picks reckoned or completed years
        /// for the given calendar.
        /// </summary>
        internal static Age CalculateAgeBetween(CalendarDescriptor calendar, double? startDay, double? endDay)
        {
            if (!startDay.HasValue || !endDay.HasValue)
            {
                return null;
            }
            if (CountsAgeFromOne(calendar))
            {
                return CalculateReckonedAge(calendar, startDay, endDay);
            }
            return CalculateCompletedAge(calendar, startDay, endDay);
        }

        /// <summary>
        /// Ages are measured in the calendar the start date was recorded in (its StartCalendar),
        /// not in the current display calendar.
        /// </summary>
        private static Age CalculateAgeFromDate(CustomDate startDate, double? endDay)
        {
            if (startDate == null || !endDay.HasValue)
            {
                return null;
            }
            double? startDay = DateHelper.GetFirstFixedDate(startDate.DisplayDate);
            if (!startDay.HasValue)
            {
                return null;
            }
            if (CountsAgeFromOne(startDate.StartCalendar))
            {
                return CalculateReckonedAge(startDate.StartCalendar, startDay, endDay);
            }
            return CalculateCompletedAge(startDate.StartCalendar, startDay, endDay);
        }

        private static Age CalculateReckonedAge(CalendarDescriptor calendar, double? startDay, double? endDay)
        {
            return CalculateYears(calendar, startDay, endDay, 1);
        }

        private static Age CalculateCompletedAge(CalendarDescriptor calendar, double? startDay, double? endDay)
        {
            return CalculateYears(calendar, startDay, endDay, 0);
        }

        /// <summary>
        /// Only Years is filled. If the end comes before the start, the result is just the offset:
        /// 0 for completed ages, 1 for reckoned ages.
        /// </summary>
        private static Age CalculateYears(CalendarDescriptor calendar, double? startDay, double? endDay, int yearOffset)
        {
            if (endDay < startDay)
            {
                return new Age { Years = yearOffset, Calendar = calendar };
            }
            CalendarDate endDate = DateHelper.ToCalendarDate(calendar, endDay.Value);
            CalendarDate startDate = DateHelper.ToCalendarDate(calendar, startDay.Value);
            double? anniversary = GetAnniversaryDay(calendar, startDay.Value, endDate.Year);
            // For completed years, a 1950 start and a 2000 end give 50, minus one if the end day
            // comes before the anniversary in 2000. For reckoned years, a start in year 4700 and
            // an end in year 4702 give 3.
            int years = endDate.Year - startDate.Year + yearOffset;
            // A null anniversary makes this comparison false, so no year is taken off.
            if (endDay < anniversary)
            {
                years--;
            }
            return new Age { Years = years, Calendar = calendar };
        }

        /// <summary>
        /// Moves the dated fact's date by the other fact's age: forward when addAge is true,
        /// backward otherwise.
        /// </summary>
        private static CustomDate GetReferenceDate(Fact factWithDate, Fact factWithAge, bool addAge)
        {
            return OffsetDateByAge(factWithDate.FactDate, factWithAge.AgeAtEvent, addAge);
        }

        /// <summary>
        /// Returns null when the date is missing or has no first fixed day.
        /// </summary>
        private static CustomDate OffsetDateByAge(CustomDate date, AgeAtEvent age, bool addAge)
        {
            if (date == null)
            {
                return null;
            }
            double? day = DateHelper.GetFirstFixedDate(date.DisplayDate);
            if (!day.HasValue)
            {
                return null;
            }
            // Every part carries the same sign. Subtracting 30 years, 6 months, 2 weeks and 1 day
            // passes -30, -6 and -15 to DateHelper.Add.
            int sign = addAge ? 1 : -1;
            int years = sign * age.Years;
            int months = sign * age.Months;
            int days = sign * (age.Days + age.Weeks * 7);
            CalendarDate calendarDate = DateHelper.Add(date.StartCalendar, day.Value, years, months, days);
            return DateHelper.ToCustomDate(date.StartCalendar, calendarDate);
        }

        /// <summary>
        /// Uses each date's FirstDate and orders the two, so argument order does not matter. Both
        /// days are converted into the requested calendar before the difference is taken.
        /// </summary>
        internal static Age CalculateAgeDifference(object first, object second, CalendarDescriptor calendar)
        {
            CustomDate firstDate = (CustomDate)first;
            CustomDate secondDate = (CustomDate)second;
            if (!firstDate.FirstDate.HasValue || !secondDate.FirstDate.HasValue)
            {
                return null;
            }
            // The smaller first date is always the start, so the result reads as an elapsed span.
            double startDay = Math.Min(firstDate.FirstDate.Value, secondDate.FirstDate.Value);
            double endDay = Math.Max(firstDate.FirstDate.Value, secondDate.FirstDate.Value);
            return CalculateAgeBetweenDates(DateHelper.ToCalendarDate(calendar, startDay), DateHelper.ToCalendarDate(calendar, endDay), calendar);
        }

        /// <summary>
        /// Returns years, months and days between two dates of one calendar, or null when the end's
        /// fixed day comes before the start's. If either fixed day is null, that comparison is
        /// false and the calculation goes on.
        /// </summary>
        internal static Age CalculateAgeBetweenDates(CalendarDate startDate, CalendarDate endDate, CalendarDescriptor calendar)
        {
            double? startFixed = DateHelper.ToFixedDate(calendar, startDate);
            double? endFixed = DateHelper.ToFixedDate(calendar, endDate);
            if (endFixed < startFixed)
            {
                return null;
            }
            double endMonthKey = DateHelper.GetFixedDateOf(calendar, endDate);
            double startMonthKey = DateHelper.GetFixedDateOf(calendar, startDate);
            double endDayKey = DateHelper.GetFixedDate(calendar, endDate);
            double startDayKey = DateHelper.GetFixedDate(calendar, startDate);
            double endMonth = DateHelper.GetWeekday(calendar, endDate);
            double startMonth = DateHelper.GetWeekday(calendar, startDate);
            double endDay = DateHelper.FixedDateOf(calendar, endDate);
            double startDay = DateHelper.FixedDateOf(calendar, startDate);
            int years = endDate.Year - startDate.Year;
            int months = 0;
            int days = 0;
            // An end month key before the start's, or the same month key with an earlier day key,
            // means the last year is incomplete. For example, with 12 months in the start year,
            // startMonth 10 and endMonth 3, months = 12 - 10 + 3 = 5. That drops to 4 if the end's
            // day key is earlier, and years from 2000 to 2005 become 4.
            if (endMonthKey < startMonthKey || endMonthKey == startMonthKey && endDayKey < startDayKey)
            {
                years--;
                months = DateHelper.GetMonthsInYear(calendar, startDate.Year) - (int)startMonth + (int)endMonth;
                if (endDayKey < startDayKey)
                {
                    months--;
                }
            }
            else if (endMonthKey > startMonthKey)
            {
                months = (int)endMonth - (int)startMonth;
                if (endDayKey < startDayKey)
                {
                    months--;
                }
            }
            // When the end's day key is not earlier, days is a plain difference. Otherwise the
            // count borrows: the day-of-year of the normalized end date minus the start day,
            // floored at zero, plus the end day.
            if (startDayKey <= endDayKey)
            {
                days = (int)endDay - (int)startDay;
            }
            else
            {
                CalendarDate normalized = DateHelper.NormalizeCalendarDate(calendar, endDate);
                days = Math.Max(DateHelper.GetDayOfYear(calendar, normalized.Year, normalized.Month, normalized.IsLeapMonth) - (int)startDay, 0) + (int)endDay;
            }
            return new Age
            {
                Days = days,
                Months = months,
                Years = years,
                Calendar = calendar
            };
        }
    }
}
