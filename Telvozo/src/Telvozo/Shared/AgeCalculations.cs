/*
 * Computes ages, day counts and estimated birth, death and event dates for people in a family
 * tree, and formats ages as localized text. Birth and death dates come from primary facts tagged
 * with one of two one-tag lists, or are estimated by shifting a dated fact by a recorded custom
 * age. Spans between fixed day numbers use the date's own calendar when native calendars are on,
 * else the current one; lunisolar calendars start from a year offset of 1. Nested classes hold
 * state for LINQ lambdas, and IteratorImporter caches its delegates in static fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Telvozo.Dispatcher;
using Telvozo.MyFamilyTree;
using Telvozo.States;
using Telvozo.Watchers;
using MyFamilyTree.Configurations;
using MyFamilyTree.Messages;

namespace Telvozo.Shared
{
    internal static partial class AgeCalculations
    {
        /// <summary>
        /// Tag list holding one string looked up by resource id in the static constructor;
        /// ValidateCollection casts it back to IEnumerable&lt;string&gt;. GetPersonBirthDate takes
        /// its dated facts from this list, while GetPersonDeathDate uses its dated facts as the
        /// bases for age-shifted estimates.
        /// </summary>
        private static readonly object tokenParam;
        /// <summary>
        /// Second one-tag list built the same way. Its facts with a Custom age and Blank prefix
        /// supply the ages used in estimates, CalculateAge reads recorded Custom ages from it, and
        /// GetPersonDeathDate takes its dated facts from it.
        /// </summary>
        private static readonly object m_StatusParam;

        /// <summary>
        /// Returns a lazy filter over the person's facts. ExporterImporter.WriteInfo keeps primary
        /// facts whose Tag is in tags and that either have an exact or valid-range display date or,
        /// when allowCustomAge is true, a Custom age with Blank prefix. Every caller in this class
        /// passes true. person must be a Person, since it is cast directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IEnumerable<Fact> ValidateCollection(object person,
            IEnumerable<string> tags, bool allowCustomAge)
        {
            // The tag list and flag go into an instance so the method-group delegate WriteInfo can
            // read them for each fact.
            var filter = new ExporterImporter
            {
                tags = tags,
                m_PageImporter = allowCustomAge
            };
            // AllIndividualFacts is read when this method is called, but the Where predicate runs
            // only when the result is enumerated.
            return ((Person)person).AllIndividualFacts.Where(filter.WriteInfo);
        }

        /// <summary>
        /// Returns null unless both fixed dates are present. Lunisolar calendars go through
        /// QueryCollection (year offset 1) and all others through ConcatCollection (offset 0): a
        /// span whose calendar years differ by 10, with the anniversary reached, gives 10 for
        /// offset 0 and 11 for offset 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Age CalculateAgeBetweenDates(CalendarDescriptor calendar, double? startDate, double? endDate)
        {
            if (!startDate.HasValue || !endDate.HasValue) return null;
            // With native calendars on, the caller's calendar is used; otherwise
            // CalendarDateFormatter's current descriptor, so the age is counted in that calendar
            // regardless of how the date was entered.
            var calr = Authentication.CalendarDateFormatter.UseNativeCalendar
                                ? calendar : Authentication.CalendarDateFormatter.CurrentCalendarDescriptor;
            switch (calr)
            {
                // These seven descriptors share the offset-1 path. StartCollection repeats this
                // list, so a change here must be made there too or ages from the two entry points
                // will differ.
                case CalendarDescriptor.HinduLunisolarCalendar:
                case CalendarDescriptor.TibetanLunisolarCalendar:
                case CalendarDescriptor.JapaneseLunisolarCalendar:
                case CalendarDescriptor.KoreanLunisolarCalendar:
                case CalendarDescriptor.TaiwanLunisolarCalendar:
                case CalendarDescriptor.ChineseLunisolarCalendar:
                case CalendarDescriptor.VietnameseLunisolarCalendar:
                    return QueryCollection(calr, startDate, endDate);
            }
            // Any descriptor not listed above takes offset 0.
            return ConcatCollection(calr, startDate, endDate);
        }

        /// <summary>
        /// Same calendar choice and offset rule as CalculateAgeBetweenDates. The start is the birth date's
        /// display date, and the calendar comes from the birth date when native calendars are on.
        /// Returns null for a missing birth date, a missing end, or a birth date that yields no
        /// fixed date.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Age StartCollection(object birthDate, double? endDate)
        {
            if (birthDate == null || !endDate.HasValue) return null;
            // The birth date is read through its DisplayDate, and the first fixed day number of
            // that becomes the start of the span.
            double? startDate = CalendarDateHelpers.GetFirstFixedDate(((CustomDate)birthDate).DisplayDate);
            if (!startDate.HasValue) return null;
            var calr = Authentication.CalendarDateFormatter.UseNativeCalendar
                                ? ((CustomDate)birthDate).CalendarType : Authentication.CalendarDateFormatter.CurrentCalendarDescriptor;
            // Same seven lunisolar descriptors as in CalculateAgeBetweenDates; the two lists must
            // stay identical.
            switch (calr)
            {
                case CalendarDescriptor.HinduLunisolarCalendar:
                case CalendarDescriptor.TibetanLunisolarCalendar:
                case CalendarDescriptor.JapaneseLunisolarCalendar:
                case CalendarDescriptor.KoreanLunisolarCalendar:
                case CalendarDescriptor.TaiwanLunisolarCalendar:
                case CalendarDescriptor.ChineseLunisolarCalendar:
                case CalendarDescriptor.VietnameseLunisolarCalendar:
                    return QueryCollection(calr, startDate, endDate);
            }
            return ConcatCollection(calr, startDate, endDate);
        }

        /// <summary>
        /// Lunisolar entry: offset 1 is added to the plain year difference, and is also the age
        /// returned when the end precedes the start.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Age QueryCollection(CalendarDescriptor calendar, double? startDate, double? endDate)
        {
            return InvokeCollection(calendar, startDate, endDate, 1);
        }

        /// <summary>
        /// Offset 0: the plain year difference, and 0 when the end precedes the start.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Age ConcatCollection(CalendarDescriptor calendar, double? startDate, double? endDate)
        {
            return InvokeCollection(calendar, startDate, endDate, 0);
        }

        /// <summary>
        /// Counts whole years: the calendar-year difference plus yearOffset, less one when the end
        /// falls before the value HinduDate gives for the start in the end's year. Both dates must
        /// have values; CalculateAgeBetweenDates and StartCollection check HasValue first. Example
        /// with offset 0: start year 1990, end year 2000, end before that value, gives 10 - 1 = 9.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Age InvokeCollection(CalendarDescriptor calendar, double? startDate, double? endDate, int yearOffset)
        {
            // A reversed span yields an Age of just yearOffset years instead of a negative count
            // or null, so callers such as GetFirstChild still get a number.
            if (endDate < startDate)
            {
                return new Age { Years = yearOffset, Calendar = calendar };
            }

            // Both fixed dates are turned into calendar dates in the chosen calendar only to read
            // their Year values.
            Date dateEnd = CalendarDateHelpers.GetDate(calendar, endDate.Value), dateStart = CalendarDateHelpers.GetDate(calendar, startDate.Value);

            // HinduDate returns a nullable value; if it is null, the lifted < in the next check is
            // false and no year is removed.
            double? anniversary = CalendarDateHelpers.HinduDate(calendar, startDate.Value, dateEnd.Year);
            // Offset 1 example: end year 2000 and start year 1990 give 11 here, then 10 if the end
            // is earlier than the anniversary value.
            double resultYears = dateEnd.Year - dateStart.Year + yearOffset;
            if (endDate < anniversary)
                --resultYears;

            // Only Years and Calendar are set; Months and Days keep the Age defaults.
            return new Age { Years = resultYears, Calendar = calendar };
        }

        /// <summary>
        /// Shifts the fact's FactDate by ageFact's AgeAtEvent through EnableCollection, forward
        /// when addAge is true and backward when false. CollectInfo passes false to estimate an
        /// earlier date from a recorded age; InsertInfo passes true to estimate a later one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static CustomDate WriteCollection(object fact, object ageFact, bool addAge)
        {
            return (CustomDate)RateSupportedHelper(
                DefineSupportedSchema(fact),
                WriteSupportedHelper(ageFact),
                addAge);
        }

        /// <summary>
        /// Returns null when date is null or its display date has no first fixed day. Otherwise the
        /// years, months and days of the AgeAtEvent are negated when add is false and handed to
        /// CalendarDateHelpers.Add in the date's own CalendarType, and the result is wrapped back
        /// as a CustomDate in that calendar. age must be a non-null AgeAtEvent, since its fields
        /// are read without a check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static CustomDate EnableCollection(object date, object age, bool add)
        {
            if (date == null) return null;
            double? dbl = CalendarDateHelpers.GetFirstFixedDate(StopSupportedSchema(date));
            if (!dbl.HasValue) return null;
            var ageAtEvent = (AgeAtEvent)age;
            // factor is +1 or -1. Example: an age of 30 years, 2 months, 5 days with add false
            // becomes Add(calendar, start, -30, -2, -5).
            int factor;
            if (add)
            {
                factor = 1;
            }
            else
            {
                factor = -1;
            }

            int add_Y = factor * ageAtEvent.Years,
                add_M = factor * ageAtEvent.Months,
                add_D = factor * ageAtEvent.Days;
            // The calendar comes from the CustomDate itself, not from the user setting, so the
            // shifted date stays in the source date's calendar; all three parts go to Add in one
            // call.
            Date fin = ConcatSupportedSchema(PatchSupportedSchema(date), dbl.Value, add_Y, add_M, add_D);
            return (CustomDate)PostSupportedSchema(PatchSupportedSchema(date), fin);
        }

        /// <summary>
        /// Orders the two dates by their first fixed date so the span is never negative, then
        /// splits it with CalculateDateDifference. Returns null if either date has no first date.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Age CalculateDifference(object startDate, object endDate, CalendarDescriptor calendar)
        {
            // Both arguments are cast to CustomDate, so they must be non-null; a missing FirstDate
            // on either side ends the call with null before any ordering.
            double? first = ((CustomDate)startDate).FirstDate;
            if (!first.HasValue) return null;
            double? second = ((CustomDate)endDate).FirstDate;
            if (!second.HasValue) return null;

            // Min and Max swap the days when needed: first 740000 and second 730000 become earlier
            // 730000 and later 740000.
            double earlier = ListSupportedSchema(first.Value, second.Value);
            double later = DestroySupportedSchema(first.Value, second.Value);

            // Both days are converted in the requested calendar, not the dates' own, before the
            // year/month/day split.
            return (Age)ExcludeSupportedSchema(PopSupportedSchema(calendar, earlier), PopSupportedSchema(calendar, later), calendar);
        }

        /// <summary>
        /// Splits the span into years, months and days in the given calendar. Values from
        /// InstantiateThread and ReadThread serve as the position in the year and in the month and
        /// are compared like month then day; CheckThread and InterruptThread give the month and day
        /// numbers that are subtracted. An unreached anniversary borrows a year's months, and a day
        /// shortfall borrows one month's length.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Age CalculateDateDifference(Date start, Date end, CalendarDescriptor calendar)
        {
            // Compared as fixed day numbers, so equal dates pass and give zero years, months and
            // days.
            if (CalendarDateHelpers.GetFixedDate(calendar, end) < CalendarDateHelpers.GetFixedDate(calendar, start)) return null;

            double endYearPosition = CustomizeSupportedSchema(calendar, end);
            double startYearPosition = CustomizeSupportedSchema(calendar, start);
            double endMonthPosition = ViewSupportedSchema(calendar, end);
            double startMonthPosition = ViewSupportedSchema(calendar, start);
            double endMonth = InitSupportedSchema(calendar, end);
            double startMonth = InitSupportedSchema(calendar, start);
            double endDay = FindSupportedSchema(calendar, end);
            double startDay = FindSupportedSchema(calendar, start);

            // Plain difference of calendar years, corrected below when the anniversary is still
            // ahead.
            double years = end.Year - start.Year;
            int months = 0;
            int days = 0;

            /* the anniversary has not been reached in the end year */
            if (endYearPosition < startYearPosition ||
                (endYearPosition == startYearPosition && endMonthPosition < startMonthPosition))
            {
                // Example with positions equal to month and day: start 2000-03-20, end 2003-02-10
                // gives years 3 - 1 = 2, months 12 - 3 + 2 = 11 when MonthsInYear reports 12, then
                // 10 because day 10 is before day 20.
                years--;
                // The month count of the start's year is used, so a year with more months yields
                // more months here.
                months = UpdateSupportedSchema(calendar, (int)start.Year) - (int)startMonth + (int)endMonth;
                if (endMonthPosition < startMonthPosition)
                    months--;
            }

            // Anniversary already passed: only the month difference is taken, minus one when the
            // end's month position is before the start's. Equal year positions with an equal or
            // later month position fall through both branches and leave months at 0.
            if (endYearPosition > startYearPosition)
            {
                months = (int)endMonth - (int)startMonth;
                if (endMonthPosition < startMonthPosition)
                    months--;
            }

            // End day on or after the start day needs no borrow: for example 25 - 20 = 5.
            if (startMonthPosition <= endMonthPosition)
            {
                days = (int)endDay - (int)startDay;
            }

            if (startMonthPosition > endMonthPosition)
            {
                /* borrow the days of the month before the end date */
                Date previousMonth = ValidateSupportedSchema(calendar, end);
                // Days of the month given by FirstDayOfMonth of the end date, minus the start day,
                // clamped at 0, plus the end day. Example: a 31-day month, start day 20 and end
                // day 10 give 11 + 10 = 21, completing 2 years, 10 months, 21 days above; start
                // day 31 against a 30-day month clamps to 0 and gives just the end day.
                days = ResetSupportedSchema(ReflectSupportedSchema(calendar, (int)previousMonth.Year, (int)previousMonth.Month, previousMonth.IsLeapMonth) - (int)startDay, 0) + (int)endDay;
            }

            // Parts are written through the setter wrappers below; the calendar is stored so
            // DifferenceToString can append its suffix.
            Age age = new Age();
            RegisterSupportedHelper(age, days);
            InvokeSupportedHelper(age, months);
            ForgotSupportedHelper(age, years);
            AssetSupportedSchema(age, calendar);
            return age;
        }

        /// <summary>
        /// Age as of asOfDate, a fixed day number. A person who is not living and has a recorded
        /// Custom age is answered from that age when asOfDate equals today; otherwise the span runs
        /// from the birth date to asOfDate for the living, or to the earlier of death and asOfDate
        /// for others. Returns null for a null person, a missing death date, or any case
        /// StartCollection rejects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Age CalculateAge(object person, double asOfDate)
        {
            if (person == null) return null;

            // Exact equality with CalendarDateHelpers.Today, so the recorded-age branch applies
            // only to queries for today.
            bool isToday = ManageSupportedHelper() == asOfDate;
            // Facts from the second tag list that pass ValidateCollection and whose AgeAtEvent
            // type is Custom, per FlushInfo; the predicate delegate is created once and kept in a
            // static field.
            List<Fact> customAgeFacts = ValidateCollection(person, (IEnumerable<string>)m_StatusParam, true)
                .Where(IteratorImporter._ProccesorImporter ?? (IteratorImporter._ProccesorImporter = IteratorImporter.expressionImporter.FlushInfo))
                .ToList();
            // Both dates may be estimates from GetPersonBirthDate and GetPersonDeathDate; only
            // their display dates are kept.
            CustomDate birthDate = ((CustomDate)RemoveSupportedHelper(person))?.DisplayDate;
            CustomDate deathDate = ((CustomDate)VerifySupportedHelper(person))?.DisplayDate;
            bool isLiving = LoginSupportedHelper(person);

            if (!isLiving && customAgeFacts.Any() && isToday)
            {
                // Only the first such fact's age is used, in AllIndividualFacts order.
                AgeAtEvent ageAtEvent = (AgeAtEvent)WriteSupportedHelper(customAgeFacts.First());
                // With a usable birth date, the recorded age is added to it and the age is
                // recounted by StartCollection, so the result follows the calendar and offset
                // rules rather than the raw numbers.
                if (CheckSupportedHelper(birthDate))
                {
                    CustomDate date = (CustomDate)RateSupportedHelper(birthDate, ageAtEvent, true);
                    return StartCollection(birthDate, CalendarDateHelpers.GetFirstFixedDate(date));
                }

                // No usable birth date: the recorded years, months and days are copied as they
                // stand, tagged with the current calendar.
                Age age = new Age();
                ForgotSupportedHelper(age, InstantiateSupportedHelper(ageAtEvent));
                InvokeSupportedHelper(age, CalculateSupportedHelper(ageAtEvent));
                RegisterSupportedHelper(age, CountSupportedHelper(ageAtEvent));
                AssetSupportedSchema(age, RevertSupportedHelper());
                return age;
            }

            double? endDate;
            if (isLiving)
            {
                // Living people are measured to asOfDate even if a death date exists.
                endDate = asOfDate;
            }
            else
            {
                // Not living and no death date at all: no age can be given.
                if (deathDate == null) return null;
                endDate = CalendarDateHelpers.GetFirstFixedDate(deathDate);
                // Clamps the end to asOfDate, so asking about an earlier day gives the age on that
                // day. If the death date has no first fixed day, the lifted comparison is false,
                // endDate stays null and StartCollection returns null.
                if (asOfDate < endDate)
                    endDate = asOfDate;
            }
            return StartCollection(birthDate, endDate);
        }

        /// <summary>
        /// Days lived: the first fixed day of the death date, else today, minus the first fixed day
        /// of the birth date. Example: birth 730000 and no death with today 740000 gives 10000.
        /// Returns null for a null person, no birth day, or a birth after the end; a birth on the
        /// end day gives 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double? CalculateDaysAge(object person)
        {
            if (person == null) return null;

            double today = CalendarDateHelpers.Today();
            double? birthDate = CalendarDateHelpers.GetFirstFixedDate(GetPersonBirthDate(person)?.DisplayDate);
            double? deathDate = CalendarDateHelpers.GetFirstFixedDate(GetPersonDeathDate(person)?.DisplayDate);
            double endDate = deathDate ?? today;

            if (!birthDate.HasValue || birthDate.Value > endDate) return null;
            return endDate - birthDate.Value;
        }

        /// <summary>
        /// Age when fact happened. The fact's first fixed day is the end, moved back to the death
        /// day when the fact is not a living fact and death is on or before it; the lifted &lt;= is
        /// false when either day is missing. If dates give no age, a Custom AgeAtEvent on the fact
        /// is returned as recorded in the current calendar; otherwise null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Age CalculateAgeAtEvent(object person, object fact)
        {
            if (person == null) return null;

            // Kept as the CustomDate from GetPersonBirthDate; StartCollection reads its
            // DisplayDate itself.
            object birthDate = RemoveSupportedHelper(person);
            double? factDate = CalendarDateHelpers.GetFirstFixedDate(((Fact)fact)?.FactDate?.DisplayDate);
            double? deathDate = CalendarDateHelpers.GetFirstFixedDate(VerifySupportedHelper(person));
            if (fact != null && !PrepareSupportedSchema(fact) && deathDate <= factDate)
                factDate = deathDate;

            // An age computed from dates wins over any age recorded on the fact.
            Age age = StartCollection(birthDate, factDate);
            if (age != null) return age;

            // The fallback needs a fact whose age type is Custom; other age types give null.
            if (fact == null || ChangeSupportedSchema(((Fact)fact).AgeAtEvent) != AgeAtEventType.Custom) return null;

            AgeAtEvent ageAtEvent = ((Fact)fact).AgeAtEvent;
            Age customAge = new Age();
            ForgotSupportedHelper(customAge, InstantiateSupportedHelper(ageAtEvent));
            InvokeSupportedHelper(customAge, CalculateSupportedHelper(ageAtEvent));
            RegisterSupportedHelper(customAge, CountSupportedHelper(ageAtEvent));
            AssetSupportedSchema(customAge, RevertSupportedHelper());
            return customAge;
        }

        /// <summary>
        /// Birth date lookup. A dated fact from the first tag list wins, the earliest by first
        /// fixed day; with none, for a person not living, an estimate is made from dated facts and
        /// Custom ages of the second tag list; last comes Person.Birth's FactDate. The value
        /// returned is a FactDate or an estimated CustomDate, not a DisplayDate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CustomDate GetPersonBirthDate(object person)
        {
            // Holds the Custom-age facts that ChangeInfo hands to SelectMany.
            var estimator = new ErrorPredicateProperty();
            List<Fact> tokenFacts = ValidateCollection(person, (IEnumerable<string>)tokenParam, true).ToList();
            List<Fact> statusFacts = ValidateCollection(person, (IEnumerable<string>)m_StatusParam, true).ToList();
            // Facts from the first list whose display date is exact or a valid range.
            List<Fact> datedFacts = tokenFacts
                .Where(IteratorImporter._RecordImporter ?? (IteratorImporter._RecordImporter = IteratorImporter.expressionImporter.FillInfo))
                .ToList();
            // Custom age with Blank prefix only: the facts whose ages are subtracted in estimates.
            estimator._MapperImporter = statusFacts
                .Where(IteratorImporter._TemplateImporter ?? (IteratorImporter._TemplateImporter = IteratorImporter.expressionImporter.RemoveInfo))
                .ToList();
            // Facts from the second list with an exact or valid-range display date: the bases of
            // the estimates.
            List<Fact> datedStatusFacts = statusFacts
                .Where(IteratorImporter.m_ObserverImporter ?? (IteratorImporter.m_ObserverImporter = IteratorImporter.expressionImporter.CancelInfo))
                .ToList();

            /* estimate the date from recorded ages */
            if (!LoginSupportedHelper(person) && !datedFacts.Any() && datedStatusFacts.Any() && estimator._MapperImporter.Any())
            {
                // SelectMany pairs every dated fact with every Custom-age fact, since ChangeInfo
                // ignores its argument; a fact with both a usable date and an age is paired with
                // itself. Each pair's date minus the age comes from WriteCollection, null results
                // drop out, and the earliest estimate by first fixed day is returned.
                List<CustomDate> estimates = datedStatusFacts
                    .SelectMany(new Func<Fact, IEnumerable<Fact>>(estimator.ChangeInfo),
                        IteratorImporter.m_DefinitionImporter ?? (IteratorImporter.m_DefinitionImporter = IteratorImporter.expressionImporter.CalculateInfo))
                    .Select(IteratorImporter._DecoratorImporter ?? (IteratorImporter._DecoratorImporter = IteratorImporter.expressionImporter.CollectInfo))
                    .Where(IteratorImporter._ProducerImporter ?? (IteratorImporter._ProducerImporter = IteratorImporter.expressionImporter.ReadInfo))
                    .Select(IteratorImporter.m_PolicyImporter ?? (IteratorImporter.m_PolicyImporter = IteratorImporter.expressionImporter.InstantiateInfo))
                    .ToList();
                // If every estimate came back null, control falls through to Person.Birth, because
                // datedFacts is empty on this path.
                if (estimates.Any())
                {
                    return estimates
                        .OrderBy(IteratorImporter.m_InterceptorImporter ?? (IteratorImporter.m_InterceptorImporter = IteratorImporter.expressionImporter.DeleteInfo))
                        .First();
                }
            }

            // Ties on the first fixed day keep list order, since OrderBy is stable.
            if (datedFacts.Any())
            {
                return (CustomDate)DefineSupportedSchema(datedFacts
                    .OrderBy(IteratorImporter.m_EventImporter ?? (IteratorImporter.m_EventImporter = IteratorImporter.expressionImporter.CheckInfo))
                    .First());
            }

            if (person == null) return null;
            // Last resort: the Birth fact's FactDate, or null when there is no Birth fact.
            Fact birth = ((Person)person).Birth;
            return birth?.FactDate;
        }

        /// <summary>
        /// Death date lookup, mirroring GetPersonBirthDate with the tag lists in swapped roles.
        /// Living people get null at once. An estimate runs only when dated first-list facts exist,
        /// no dated second-list fact exists and some Custom ages exist; otherwise the earliest
        /// dated second-list fact's FactDate is used, then Person.Death's FactDate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CustomDate GetPersonDeathDate(object person)
        {
            var estimator = new TagImporter();
            if (LoginSupportedHelper(person)) return null;

            List<Fact> tokenFacts = ValidateCollection(person, (IEnumerable<string>)tokenParam, true).ToList();
            List<Fact> statusFacts = ValidateCollection(person, (IEnumerable<string>)m_StatusParam, true).ToList();
            // Dated facts from the first list; here they are the bases to which ages are added.
            List<Fact> datedFacts = tokenFacts
                .Where(IteratorImporter.m_ClientImporter ?? (IteratorImporter.m_ClientImporter = IteratorImporter.expressionImporter.IncludeInfo))
                .ToList();
            // Custom age with Blank prefix from the second list.
            estimator.m_ContextImporter = statusFacts
                .Where(IteratorImporter.creatorImporter ?? (IteratorImporter.creatorImporter = IteratorImporter.expressionImporter.UpdateInfo))
                .ToList();
            // Dated facts from the second list, returned directly when any exist.
            List<Fact> datedStatusFacts = statusFacts
                .Where(IteratorImporter._PoolImporter ?? (IteratorImporter._PoolImporter = IteratorImporter.expressionImporter.CallInfo))
                .ToList();

            /* estimate the date from recorded ages */
            if (datedFacts.Any() && !datedStatusFacts.Any() && estimator.m_ContextImporter.Any())
            {
                // Each dated first-list fact is paired with each Custom-age fact through
                // StartInfo, the age is added by WriteCollection with addAge true, null results
                // drop out and the earliest result wins.
                List<CustomDate> estimates = datedFacts
                    .SelectMany(new Func<Fact, IEnumerable<Fact>>(estimator.StartInfo),
                        IteratorImporter.valueImporter ?? (IteratorImporter.valueImporter = IteratorImporter.expressionImporter.PushInfo))
                    .Select(IteratorImporter.dicImporter ?? (IteratorImporter.dicImporter = IteratorImporter.expressionImporter.InsertInfo))
                    .Where(IteratorImporter.m_ListenerImporter ?? (IteratorImporter.m_ListenerImporter = IteratorImporter.expressionImporter.TestInfo))
                    .Select(IteratorImporter._CustomerImporter ?? (IteratorImporter._CustomerImporter = IteratorImporter.expressionImporter.ListInfo))
                    .ToList();
                if (estimates.Any())
                {
                    return estimates
                        .OrderBy(IteratorImporter.m_InterceptorImporter ?? (IteratorImporter.m_InterceptorImporter = IteratorImporter.expressionImporter.DeleteInfo))
                        .First();
                }
            }

            // Earliest dated second-list fact by first fixed day; its FactDate is returned, not
            // its display date.
            if (datedStatusFacts.Any())
            {
                return (CustomDate)DefineSupportedSchema(datedStatusFacts
                    .OrderBy(IteratorImporter._RulesImporter ?? (IteratorImporter._RulesImporter = IteratorImporter.expressionImporter.FindInfo))
                    .First());
            }

            if (person == null) return null;
            // Last resort: the Death fact's FactDate, or null when there is no Death fact.
            Fact death = ((Person)person).Death;
            return death?.FactDate;
        }

        /// <summary>
        /// Date of fact: returned as recorded when its display date is exact or a valid range, else
        /// estimated as Person.BirthDate plus a Custom age, taken first from the fact's own
        /// AgeAtEvent and then from the entry in fact.Ages whose PersonId matches the person's Id.
        /// The birth date here is Person.BirthDate directly, not the estimate from
        /// GetPersonBirthDate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CustomDate CalculateEventDate(object person, object fact)
        {
            var filter = new AlgoPrototypeFilter();
            filter.person = (Person)person;

            CustomDate birthDate = (CustomDate)DeleteSupportedSchema(filter.person);
            // Checked before the fact's date, so even a dated fact gives null for a person without
            // a usable birth date, and GetFirstMarriage then has no date for that marriage.
            if (!CheckSupportedHelper(birthDate?.DisplayDate)) return null;

            // fact must be a non-null Fact; it is cast and its FactDate read.
            CustomDate factDate = (CustomDate)DefineSupportedSchema(fact);
            if (CheckSupportedHelper(factDate?.DisplayDate)) return factDate;

            /* estimate the date from the age recorded at the event */
            if (ChangeSupportedSchema(WriteSupportedHelper(fact)) == AgeAtEventType.Custom)
            {
                // Birth's first fixed day plus the recorded years, months and days, in the birth
                // date's own calendar.
                Date estimated = ConcatSupportedSchema(PatchSupportedSchema(birthDate),
                    ((CustomDate)StopSupportedSchema(birthDate)).FirstDate.Value,
                    InstantiateSupportedHelper(WriteSupportedHelper(fact)),
                    CalculateSupportedHelper(WriteSupportedHelper(fact)),
                    CountSupportedHelper(WriteSupportedHelper(fact)));
                return (CustomDate)PostSupportedSchema(PatchSupportedSchema(birthDate), estimated);
            }

            // Looks for the age recorded for this person among the fact's Ages, matching ids as
            // strings through QueryInfo; only a Custom entry is used.
            AgeAtEvent personAge = ((Fact)fact).Ages.FirstOrDefault(filter.QueryInfo);
            if (personAge == null || personAge.Type != AgeAtEventType.Custom) return null;

            Date date = ConcatSupportedSchema(PatchSupportedSchema(birthDate),
                ((CustomDate)StopSupportedSchema(birthDate)).FirstDate.Value,
                InstantiateSupportedHelper(personAge),
                CalculateSupportedHelper(personAge),
                CountSupportedHelper(personAge));
            // Same addition as above, with the per-person age.
            return (CustomDate)PostSupportedSchema(PatchSupportedSchema(birthDate), date);
        }

        /// <summary>
        /// Earliest-born natural child with a usable birth date, plus days and whole years from the
        /// person's birth to that child's. Children's birth dates go through GetPersonBirthDate, so
        /// they may be estimated. Returns null for a null person, no natural children, no dated
        /// child, or no first fixed day for the person's own birth.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Tuple<Person, double, double> GetFirstChild(object person)
        {
            if (person == null || !((Person)person).NaturalChildren.Any()) return null;
            CustomDate birthDate = GetPersonBirthDate(person);
            double? birthDay = CalendarDateHelpers.GetFirstFixedDate(birthDate?.DisplayDate);

            // Pairs each child with its birth date, keeps exact or valid ranges, attaches the
            // first fixed day, sorts ascending and takes the first as a child/day pair.
            Schema<Person, double> firstChild = ((Person)person).NaturalChildren
                .Select(IteratorImporter._SetterImporter ?? (IteratorImporter._SetterImporter = IteratorImporter.expressionImporter.CompareInfo))
                .Where(IteratorImporter.comparatorImporter ?? (IteratorImporter.comparatorImporter = IteratorImporter.expressionImporter.LogoutInfo))
                .Select(IteratorImporter.printerImporter ?? (IteratorImporter.printerImporter = IteratorImporter.expressionImporter.CreateInfo))
                .OrderBy(IteratorImporter.attributeImporter ?? (IteratorImporter.attributeImporter = IteratorImporter.expressionImporter.DestroyInfo))
                .Select(IteratorImporter.helperImporter ?? (IteratorImporter.helperImporter = IteratorImporter.expressionImporter.ViewInfo))
                .FirstOrDefault();

            if (firstChild == null || !birthDay.HasValue) return null;

            // Example: parent birth day 730000 and child day 740957 give 10957 days. A child dated
            // before the parent gives negative days, while Years is the offset InvokeCollection
            // returns for a reversed span.
            double days = firstChild.Day - birthDay.Value;
            // birthDay was checked above from the same display date that StartCollection reads, so
            // both start from the same day.
            double years = StartCollection(birthDate, firstChild.Day).Years;
            return new Tuple<Person, double, double>(firstChild.Child, days, years);
        }

        /// <summary>
        /// First spouse by earliest usable marriage date, with days and years from this person's
        /// birth to that marriage. Marriage dates may be estimated from recorded ages through
        /// CalculateEventDate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Tuple<Person, double, double> GetFirstMarriage(object person)
        {
            // The person is stored on the instance so ConcatInfo can date each marriage for this
            // person.
            var container = new ContainerImporter();
            container.person = (Person)person;
            // Spouses is tested for emptiness, while the pipeline below walks SpouseRelationships.
            if (container.person == null || !container.person.Spouses.Any()) return null;

            CustomDate birthDate = GetPersonBirthDate(container.person);
            double? birthDay = CalendarDateHelpers.GetFirstFixedDate(birthDate?.DisplayDate);

            // Each relationship's PrimaryMarriage date comes from CalculateEventDate, is kept when
            // exact or a valid range, and is sorted by first fixed day; the first entry yields the
            // spouse, taken from RelationTo, and the day.
            SpouseDayPair<Person, double> firstMarriage = container.person.SpouseRelationships
                .Select(new Func<SpouseRelationship, Adapter<SpouseRelationship, CustomDate>>(container.ConcatInfo))
                .Where(IteratorImporter.regImporter ?? (IteratorImporter.regImporter = IteratorImporter.expressionImporter.AssetInfo))
                .Select(IteratorImporter._ReaderImporter ?? (IteratorImporter._ReaderImporter = IteratorImporter.expressionImporter.SelectInfo))
                .OrderBy(IteratorImporter.merchantImporter ?? (IteratorImporter.merchantImporter = IteratorImporter.expressionImporter.StopInfo))
                .Select(IteratorImporter.singletonImporter ?? (IteratorImporter.singletonImporter = IteratorImporter.expressionImporter.ResetInfo))
                .FirstOrDefault();

            if (firstMarriage == null || !birthDay.HasValue) return null;

            // Days and years from birth to the first marriage, computed as in GetFirstChild; a
            // marriage dated before the birth gives negative days.
            double days = firstMarriage.Day - birthDay.Value;
            double years = StartCollection(birthDate, firstMarriage.Day).Years;
            return new Tuple<Person, double, double>(firstMarriage.Spouse, days, years);
        }

        /// <summary>
        /// Same as GetFirstMarriage, but takes the latest marriage by ordering the dates descending.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Tuple<Person, double, double> GetLastMarriage(object person)
        {
            // Holds the person for InvokeInfo, as ContainerImporter does for the first marriage.
            var worker = new ValParamWorker();
            worker.person = (Person)person;
            if (worker.person == null || !worker.person.Spouses.Any()) return null;

            CustomDate birthDate = GetPersonBirthDate(worker.person);
            double? birthDay = CalendarDateHelpers.GetFirstFixedDate(birthDate?.DisplayDate);

            // OrderByDescending puts the latest usable marriage first; ties keep list order.
            SpouseDayPair<Person, double> lastMarriage = worker.person.SpouseRelationships
                .Select(new Func<SpouseRelationship, Adapter<SpouseRelationship, CustomDate>>(worker.InvokeInfo))
                .Where(IteratorImporter._RuleImporter ?? (IteratorImporter._RuleImporter = IteratorImporter.expressionImporter.LoginInfo))
                .Select(IteratorImporter._IndexerImporter ?? (IteratorImporter._IndexerImporter = IteratorImporter.expressionImporter.PatchInfo))
                .OrderByDescending(IteratorImporter.reponseImporter ?? (IteratorImporter.reponseImporter = IteratorImporter.expressionImporter.VisitInfo))
                .Select(IteratorImporter.parserImporter ?? (IteratorImporter.parserImporter = IteratorImporter.expressionImporter.ValidateInfo))
                .FirstOrDefault();

            if (lastMarriage == null || !birthDay.HasValue) return null;

            // Days and years from birth to the last marriage, computed as in GetFirstMarriage.
            double days = lastMarriage.Day - birthDay.Value;
            double years = StartCollection(birthDate, lastMarriage.Day).Years;
            return new Tuple<Person, double, double>(lastMarriage.Spouse, days, years);
        }

        /// <summary>
        /// Item3 of GetFirstChild is whole years held in a double; it is cast to int, and a null
        /// result passes through as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int? AgeAtFirstChild(object person)
        {
            double? dbl = GetFirstChild(person)?.Item3;
            return dbl.HasValue ? (int?)dbl.Value : null;
        }

        /// <summary>
        /// Same conversion for the first marriage's years.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int? AgeAtFirstMarriage(object person)
        {
            double? dbl = GetFirstMarriage(person)?.Item3;
            return dbl.HasValue ? (int?)dbl.Value : null;
        }

        /// <summary>
        /// Same conversion for the last marriage's years.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int? AgeAtLastMarriage(object person)
        {
            double? dbl = GetLastMarriage(person)?.Item3;
            return dbl.HasValue ? (int?)dbl.Value : null;
        }

        /// <summary>
        /// Formats a recorded AgeAtEvent: prefix text for GreaterThan or LessThan, then years,
        /// months and days, each only when greater than zero with its lowercased localized label,
        /// all placed into format 45594 and trimmed. An all-zero age still gets a days part through
        /// format 29816. A null age gives the question-mark resource or an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string AgeToString(object ageAtEvent, bool showUnknown = true)
        {
            if (ageAtEvent == null)
            {
                return showUnknown ? (string)CompareSupportedSchema() : string.Empty;
            }

            string str1, str2, str3, str4;
            str4 = str3 = str2 = str1 = string.Empty;

            // Any prefix other than GreaterThan or LessThan leaves str1 empty.
            AgeAtEventPrefix prefix = CallSupportedSchema(ageAtEvent);
            if (prefix == AgeAtEventPrefix.GreaterThan)
            {
                str1 = (string)CreateSupportedSchema(45558);
            }
            else if (prefix == AgeAtEventPrefix.LessThan)
            {
                str1 = (string)CreateSupportedSchema(45566);
            }

            // All three parts zero: str2 still gets a days part, so the result is not empty.
            if (CountSupportedHelper(ageAtEvent) == 0 && CalculateSupportedHelper(ageAtEvent) == 0 && InstantiateSupportedHelper(ageAtEvent) == 0)
            {
                str2 = (string)InsertSupportedSchema(InterruptSupportedSchema(), CreateSupportedSchema(29816), new object[]{
                    CountSupportedHelper(ageAtEvent), AddSupportedSchema(PublishSupportedSchema())});
            }

            // A positive day count replaces the zero text; negative parts produce no text.
            if (CountSupportedHelper(ageAtEvent) > 0)
            {
                str2 = (string)InsertSupportedSchema(InterruptSupportedSchema(), CreateSupportedSchema(45574), new object[]{
                    CountSupportedHelper(ageAtEvent), AddSupportedSchema(PublishSupportedSchema())});
            }

            if (CalculateSupportedHelper(ageAtEvent) > 0)
            {
                str3 = (string)InsertSupportedSchema(InterruptSupportedSchema(), CreateSupportedSchema(45574), new object[]{
                    CalculateSupportedHelper(ageAtEvent), AddSupportedSchema(CalcSupportedSchema())});
            }

            if (InstantiateSupportedHelper(ageAtEvent) > 0)
            {
                str4 = (string)InsertSupportedSchema(InterruptSupportedSchema(), CreateSupportedSchema(45574), new object[]{
                    InstantiateSupportedHelper(ageAtEvent), AddSupportedSchema(OrderSupportedSchema())});
            }

            // Argument order is prefix, years, months, days; Trim strips white space at either end
            // of the formatted text.
            return (string)CancelSupportedSchema(InsertSupportedSchema(InterruptSupportedSchema(), CreateSupportedSchema(45594), new object[]{
                str1, str4, str3, str2}));
        }

        /// <summary>
        /// Formats a computed Age like AgeToString but without a prefix and with the calendar
        /// suffix last; the argument order is years, months, days, suffix. A null age gives the
        /// question-mark resource or an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string DifferenceToString(object age, bool showUnknown = true)
        {
            if (age == null)
            {
                return showUnknown ? (string)CompareSupportedSchema() : string.Empty;
            }

            string str1, str2, str3, str4;
            str4 = str3 = str2 = str1 = string.Empty;

            // All parts zero: text from format 45622 with the years label fills the days slot.
            if (CloneSupportedSchema(age) == 0d && EnableSupportedSchema(age) == 0d && RestartSupportedSchema(age) == 0d)
            {
                str1 = (string)InsertSupportedSchema(InterruptSupportedSchema(), CreateSupportedSchema(45622), new object[]{
                    AddSupportedSchema(OrderSupportedSchema())});
            }

            if (CloneSupportedSchema(age) > 0d)
            {
                str1 = (string)InsertSupportedSchema(InterruptSupportedSchema(), CreateSupportedSchema(45574), new object[]{
                    CloneSupportedSchema(age), AddSupportedSchema(PublishSupportedSchema())});
            }

            if (EnableSupportedSchema(age) > 0d)
            {
                str2 = (string)InsertSupportedSchema(InterruptSupportedSchema(), CreateSupportedSchema(45574), new object[]{
                    EnableSupportedSchema(age), AddSupportedSchema(CalcSupportedSchema())});
            }

            if (RestartSupportedSchema(age) > 0d)
            {
                str3 = (string)InsertSupportedSchema(InterruptSupportedSchema(), CreateSupportedSchema(45574), new object[]{
                    RestartSupportedSchema(age), AddSupportedSchema(OrderSupportedSchema())});
            }

            // GetCalendarSuffix is called with false here and with true in AgeToBrief.
            str4 = Authentication.CalendarDateFormatter.GetCalendarSuffix(AwakeSupportedSchema(age), false);
            return (string)CancelSupportedSchema(InsertSupportedSchema(InterruptSupportedSchema(), CreateSupportedSchema(45594), new object[]{
                str3, str2, str1, str4}));
        }

        /// <summary>
        /// Age as one floored number of years, followed by the calendar name. Example: 10 years, 6
        /// months, 15 days gives 10 + 6/12 + 15/365.2425 = 10.54, which shows as 10.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string AgeToBrief(object age, bool showUnknown = true)
        {
            double value; string str;

            if (age == null)
            {
                return showUnknown ? (string)CompareSupportedSchema() : string.Empty;
            }

            // Example: 2 years, 11 months, 20 days gives 2 + 0.9167 + 0.0548 = 2.97, floored to 2.
            value = MoveSupportedSchema(RestartSupportedSchema(age) + EnableSupportedSchema(age) / 12d +
                CloneSupportedSchema(age) / 365.2425);
            str = Authentication.CalendarDateFormatter.GetCalendarSuffix(AwakeSupportedSchema(age), true);
            return (string)InsertSupportedSchema(InterruptSupportedSchema(), CreateSupportedSchema(27000), new object[]{
                value, str});
        }

        /// <summary>
        /// Current day as a fixed day number; CalculateAge compares it for equality with asOfDate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ManageSupportedHelper()
        {
            return CalendarDateHelpers.Today();
        }

        /// <summary>
        /// Birth date through GetPersonBirthDate, possibly estimated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RemoveSupportedHelper(object a)
        {
            return GetPersonBirthDate(a);
        }

        /// <summary>
        /// Death date through GetPersonDeathDate; null for living people.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object VerifySupportedHelper(object a)
        {
            return GetPersonDeathDate(a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool LoginSupportedHelper(object a)
        {
            return ((Person)a).IsLiving;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object WriteSupportedHelper(object a)
        {
            return ((Fact)a).AgeAtEvent;
        }

        /// <summary>
        /// Gate used throughout: a date counts as usable when IsExactOrValidRange accepts it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckSupportedHelper(object a)
        {
            return CalendarDateHelpers.IsExactOrValidRange(a);
        }

        /// <summary>
        /// Shifts a date by an AgeAtEvent through EnableCollection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RateSupportedHelper(object a, object b, bool add)
        {
            return EnableCollection(a, b, add);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int InstantiateSupportedHelper(object a)
        {
            return ((AgeAtEvent)a).Years;
        }

        /// <summary>
        /// Age parts are doubles, while the AgeAtEvent getters nearby return ints, so recorded
        /// values copy over unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ForgotSupportedHelper(object a, double value)
        {
            ((Age)a).Years = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CalculateSupportedHelper(object a)
        {
            return ((AgeAtEvent)a).Months;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeSupportedHelper(object a, double value)
        {
            ((Age)a).Months = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CountSupportedHelper(object a)
        {
            return ((AgeAtEvent)a).Days;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterSupportedHelper(object a, double value)
        {
            ((Age)a).Days = value;
        }

        /// <summary>
        /// Current calendar descriptor, used for ages copied from recorded values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CalendarDescriptor RevertSupportedHelper()
        {
            return Authentication.CalendarDateFormatter.CurrentCalendarDescriptor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AssetSupportedSchema(object a, CalendarDescriptor calendar)
        {
            ((Age)a).Calendar = calendar;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReadSupportedHelper()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MapSupportedHelper()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PrepareSupportedSchema(object a)
        {
            return ((Fact)a).IsLivingFact;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AgeAtEventType ChangeSupportedSchema(object a)
        {
            return ((AgeAtEvent)a).Type;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DefineSupportedSchema(object a)
        {
            return ((Fact)a).FactDate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DeleteSupportedSchema(object a)
        {
            return ((Person)a).BirthDate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CalendarDescriptor PatchSupportedSchema(object a)
        {
            return ((CustomDate)a).CalendarType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StopSupportedSchema(object a)
        {
            return ((CustomDate)a).DisplayDate;
        }

        /// <summary>
        /// Adds years, months and days to a fixed day in the given calendar and returns the
        /// resulting calendar date.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Date ConcatSupportedSchema(CalendarDescriptor descriptor, double fixedDate, int y, int m, int d)
        {
            return CalendarDateHelpers.Add(descriptor, fixedDate, y, m, d);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PostSupportedSchema(CalendarDescriptor calendar, Date date)
        {
            return CalendarDateHelpers.GetCustomDate(calendar, date);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CompareSupportedSchema()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.QuestionMark;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AgeAtEventPrefix CallSupportedSchema(object a)
        {
            return ((AgeAtEvent)a).Prefix;
        }

        /// <summary>
        /// Returns the localized value for the numeric id through DeleteGenericInitializer; callers
        /// cast it to string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateSupportedSchema(int id)
        {
            return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InterruptSupportedSchema()
        {
            return Telvozo.MyFamilyTreeLocalization.LocalizationManager.CurrentUICulture;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PublishSupportedSchema()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.DateCalculator_Days;
        }

        /// <summary>
        /// Lowercases labels with invariant rules before they go into a format.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddSupportedSchema(object a)
        {
            return ((string)a).ToLowerInvariant();
        }

        /// <summary>
        /// string.Format with the UI culture as provider; c must be the object array of format
        /// arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InsertSupportedSchema(object a, object b, object c)
        {
            return string.Format((IFormatProvider)a, (string)b, (object[])c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalcSupportedSchema()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.DateCalculator_Months;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OrderSupportedSchema()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.DateCalculator_Years;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CancelSupportedSchema(object a)
        {
            return ((string)a).Trim();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double CloneSupportedSchema(object a)
        {
            return ((Age)a).Days;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double EnableSupportedSchema(object a)
        {
            return ((Age)a).Months;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double RestartSupportedSchema(object a)
        {
            return ((Age)a).Years;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CalendarDescriptor AwakeSupportedSchema(object a)
        {
            return ((Age)a).Calendar;
        }

        /// <summary>
        /// Floors toward negative infinity, so a negative total such as -0.5 becomes -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double MoveSupportedSchema(double a)
        {
            return Math.Floor(a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ListSupportedSchema(double a, double b)
        {
            return Math.Min(a, b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double DestroySupportedSchema(double a, double b)
        {
            return Math.Max(a, b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Date PopSupportedSchema(CalendarDescriptor calendar, double fixedDate)
        {
            return CalendarDateHelpers.GetDate(calendar, fixedDate);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ExcludeSupportedSchema(Date start, Date end, CalendarDescriptor calendar)
        {
            return CalculateDateDifference(start, end, calendar);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double CustomizeSupportedSchema(CalendarDescriptor calendar, Date date)
        {
            return CalendarDateHelpers.InstantiateThread(calendar, date);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ViewSupportedSchema(CalendarDescriptor calendar, Date date)
        {
            return CalendarDateHelpers.ReadThread(calendar, date);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double InitSupportedSchema(CalendarDescriptor calendar, Date date)
        {
            return CalendarDateHelpers.CheckThread(calendar, date);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double FindSupportedSchema(CalendarDescriptor calendar, Date date)
        {
            return CalendarDateHelpers.InterruptThread(calendar, date);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int UpdateSupportedSchema(CalendarDescriptor calendar, int year)
        {
            return CalendarDateHelpers.MonthsInYear(calendar, year);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Date ValidateSupportedSchema(CalendarDescriptor calendar, Date date)
        {
            return CalendarDateHelpers.FirstDayOfMonth(calendar, date);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ReflectSupportedSchema(CalendarDescriptor calendar, int year, int month, bool isLeapMonth)
        {
            return CalendarDateHelpers.DaysInMonth(calendar, year, month, isLeapMonth);
        }

        /// <summary>
        /// Clamps the borrowed day count at 0 in CalculateDateDifference.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ResetSupportedSchema(int a, int b)
        {
            return Math.Max(a, b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void IncludeSupportedSchema()
        {
            global::Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        /// <summary>
        /// Type initializer: runs the stub check first, then fills both one-tag lists from
        /// localized ids; the fields are readonly and set only here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static AgeCalculations()
        {
            IncludeSupportedSchema();

            tokenParam = new string[]{
        (string)CreateSupportedSchema(45636)
      };

            m_StatusParam = new string[]{
        (string)CreateSupportedSchema(45648)
      };
        }

        private sealed partial class ErrorPredicateProperty
        {
            /// <summary>
            /// Custom-age facts set by GetPersonBirthDate before the SelectMany is enumerated;
            /// ChangeInfo returns this same list for every dated fact.
            /// </summary>
            public List<Fact> _MapperImporter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ErrorPredicateProperty()
            {
                RateFailureIndexer();
                InstantiateFailureIndexer(this);
            }

            internal static void InstantiateFailureIndexer(object instance)
            {
            }

            /// <summary>
            /// Ignores its argument, which makes SelectMany a cross product of dated facts and age
            /// facts.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Fact> ChangeInfo(Fact fact)
            {
                return _MapperImporter;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void RateFailureIndexer()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool WriteFailureIndexer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CheckFailureIndexer()
            {
                return false;
            }
        }

        [global::System.Serializable]
        private sealed partial class IteratorImporter
        {
            /// <summary>
            /// Single instance that the cached delegates below are bound to.
            /// </summary>
            public static readonly IteratorImporter expressionImporter;
            /// <summary>
            /// The Func fields used by the queries above are filled on first use with a method
            /// group of expressionImporter through ?? and then reused on later calls.
            /// </summary>
            public static Func<Fact, bool> _ProccesorImporter;
            public static Func<Fact, bool> _RecordImporter;
            public static Func<Fact, bool> _TemplateImporter;
            public static Func<Fact, bool> m_ObserverImporter;
            public static Func<Fact, Fact, global::Telvozo.States.SystemCodeState<Fact, Fact>> m_DefinitionImporter;
            public static Func<global::Telvozo.States.SystemCodeState<Fact, Fact>, global::MyFamilyTree.Messages.ValueErrorMessage<global::Telvozo.States.SystemCodeState<Fact, Fact>, CustomDate>> _DecoratorImporter;
            public static Func<global::MyFamilyTree.Messages.ValueErrorMessage<global::Telvozo.States.SystemCodeState<Fact, Fact>, CustomDate>, bool> _ProducerImporter;
            public static Func<global::MyFamilyTree.Messages.ValueErrorMessage<global::Telvozo.States.SystemCodeState<Fact, Fact>, CustomDate>, CustomDate> m_PolicyImporter;
            public static Func<CustomDate, bool> registryImporter;
            public static Func<Fact, double?> m_EventImporter;
            public static Func<Fact, bool> m_ClientImporter;
            public static Func<Fact, bool> creatorImporter;
            public static Func<Fact, bool> _PoolImporter;
            public static Func<Fact, Fact, global::Telvozo.States.SystemCodeState<Fact, Fact>> valueImporter;
            public static Func<global::Telvozo.States.SystemCodeState<Fact, Fact>, global::MyFamilyTree.Messages.ValueErrorMessage<global::Telvozo.States.SystemCodeState<Fact, Fact>, CustomDate>> dicImporter;
            public static Func<global::MyFamilyTree.Messages.ValueErrorMessage<global::Telvozo.States.SystemCodeState<Fact, Fact>, CustomDate>, bool> m_ListenerImporter;
            public static Func<global::MyFamilyTree.Messages.ValueErrorMessage<global::Telvozo.States.SystemCodeState<Fact, Fact>, CustomDate>, CustomDate> _CustomerImporter;
            public static Func<CustomDate, double?> m_InterceptorImporter;
            public static Func<Fact, double?> _RulesImporter;
            public static Func<Person, Proxy<Person, CustomDate>> _SetterImporter;
            public static Func<Proxy<Person, CustomDate>, bool> comparatorImporter;
            public static Func<Proxy<Person, CustomDate>, global::Telvozo.Dispatcher.ExpressionOrderDispatcher<Proxy<Person, CustomDate>, double?>> printerImporter;
            public static Func<global::Telvozo.Dispatcher.ExpressionOrderDispatcher<Proxy<Person, CustomDate>, double?>, double?> attributeImporter;
            public static Func<global::Telvozo.Dispatcher.ExpressionOrderDispatcher<Proxy<Person, CustomDate>, double?>, global::MyFamilyTree.Configurations.Schema<Person, double>> helperImporter;
            public static Func<Adapter<SpouseRelationship, CustomDate>, bool> regImporter;
            public static Func<Adapter<SpouseRelationship, CustomDate>, global::Telvozo.Dispatcher.ExpressionOrderDispatcher<Adapter<SpouseRelationship, CustomDate>, double?>> _ReaderImporter;
            public static Func<global::Telvozo.Dispatcher.ExpressionOrderDispatcher<Adapter<SpouseRelationship, CustomDate>, double?>, double?> merchantImporter;
            public static Func<global::Telvozo.Dispatcher.ExpressionOrderDispatcher<Adapter<SpouseRelationship, CustomDate>, double?>, global::Telvozo.Watchers.SpouseDayPair<Person, double>> singletonImporter;
            public static Func<Adapter<SpouseRelationship, CustomDate>, bool> _RuleImporter;
            public static Func<Adapter<SpouseRelationship, CustomDate>, global::Telvozo.Dispatcher.ExpressionOrderDispatcher<Adapter<SpouseRelationship, CustomDate>, double?>> _IndexerImporter;
            public static Func<global::Telvozo.Dispatcher.ExpressionOrderDispatcher<Adapter<SpouseRelationship, CustomDate>, double?>, double?> reponseImporter;
            public static Func<global::Telvozo.Dispatcher.ExpressionOrderDispatcher<Adapter<SpouseRelationship, CustomDate>, double?>, global::Telvozo.Watchers.SpouseDayPair<Person, double>> parserImporter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            static IteratorImporter()
            {
                ResolveFailureIndexer();
                expressionImporter = new IteratorImporter();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public IteratorImporter()
            {
                ResolveFailureIndexer();
                NewFailureIndexer(this);
            }

            internal static void NewFailureIndexer(object instance)
            {
            }

            /// <summary>
            /// Custom age type only, without the Blank-prefix check that RemoveInfo adds.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool FlushInfo(Fact fact)
            {
                return MapFailureIndexer(ReadFailureIndexer(fact)) ==
                    AgeAtEventType.Custom;
            }

            /// <summary>
            /// Usable display date on the fact; FactDate is read without a null check, as
            /// ExporterImporter.WriteInfo already did for the same facts.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool FillInfo(Fact fact)
            {
                return VerifyFailureIndexer(RemoveFailureIndexer(ManageFailureIndexer(fact)));
            }

            /// <summary>
            /// Custom age with Blank prefix, matching the custom-age branch of
            /// ExporterImporter.WriteInfo.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool RemoveInfo(Fact fact)
            {
                return MapFailureIndexer(ReadFailureIndexer(fact)) ==
                AgeAtEventType.Custom && LoginFailureIndexer(ReadFailureIndexer(fact)) ==
                AgeAtEventPrefix.Blank;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CancelInfo(Fact fact)
            {
                return VerifyFailureIndexer(RemoveFailureIndexer(ManageFailureIndexer(fact)));
            }

            /// <summary>
            /// Result selector for SelectMany, pairing the dated fact with the age fact.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal SystemCodeState<Fact, Fact> CalculateInfo(Fact datedFact, Fact ageFact)
            {
                return new SystemCodeState<Fact, Fact>(datedFact, ageFact);
            }

            /// <summary>
            /// Estimate by subtracting the age (addAge false); a null date from EnableCollection is
            /// kept in the pair and removed by ReadInfo.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ValueErrorMessage<SystemCodeState<Fact, Fact>, CustomDate> CollectInfo(SystemCodeState<Fact, Fact> pair)
            {
                return new ValueErrorMessage<SystemCodeState<Fact, Fact>, CustomDate>(pair, AgeCalculations.WriteCollection(pair.OrderField(), pair.SetField(), false));
            }

            /// <summary>
            /// Drops pairs whose estimate is null.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ReadInfo(ValueErrorMessage<SystemCodeState<Fact, Fact>, CustomDate> estimate)
            {
                return estimate.ReflectField() != null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal CustomDate InstantiateInfo(ValueErrorMessage<SystemCodeState<Fact, Fact>, CustomDate> estimate)
            {
                return estimate.ReflectField();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool InterruptInfo(CustomDate date)
            {
                return VerifyFailureIndexer(RemoveFailureIndexer(date));
            }

            /// <summary>
            /// Sort key for dated facts: first fixed day of the display date.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double? CheckInfo(Fact fact)
            {
                return CalendarDateHelpers.GetFirstFixedDate(fact.FactDate.DisplayDate);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IncludeInfo(Fact fact)
            {
                return VerifyFailureIndexer(RemoveFailureIndexer(ManageFailureIndexer(fact)));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool UpdateInfo(Fact fact)
            {
                return MapFailureIndexer(ReadFailureIndexer(fact)) ==
                AgeAtEventType.Custom && LoginFailureIndexer(ReadFailureIndexer(fact)) ==
                AgeAtEventPrefix.Blank;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CallInfo(Fact fact)
            {
                return VerifyFailureIndexer(RemoveFailureIndexer(ManageFailureIndexer(fact)));
            }

            /// <summary>
            /// Same pairing as CalculateInfo, for the death-date cross product.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal SystemCodeState<Fact, Fact> PushInfo(Fact datedFact, Fact ageFact)
            {
                return new SystemCodeState<Fact, Fact>(datedFact, ageFact);
            }

            /// <summary>
            /// Estimate by adding the age (addAge true), used for death dates.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ValueErrorMessage<SystemCodeState<Fact, Fact>, CustomDate> InsertInfo(SystemCodeState<Fact, Fact> pair)
            {
                return new ValueErrorMessage<SystemCodeState<Fact, Fact>, CustomDate>(pair, AgeCalculations.WriteCollection(pair.OrderField(), pair.SetField(), true));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool TestInfo(ValueErrorMessage<SystemCodeState<Fact, Fact>, CustomDate> estimate)
            {
                return estimate.ReflectField() != null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal CustomDate ListInfo(ValueErrorMessage<SystemCodeState<Fact, Fact>, CustomDate> estimate)
            {
                return estimate.ReflectField();
            }

            /// <summary>
            /// Sort key for estimates; birth and death lookups share it through the same cached
            /// field.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double? DeleteInfo(CustomDate date)
            {
                return CalendarDateHelpers.GetFirstFixedDate(date.DisplayDate);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double? FindInfo(Fact fact)
            {
                return CalendarDateHelpers.GetFirstFixedDate(fact.FactDate.DisplayDate);
            }

            /// <summary>
            /// Pairs a child with its own birth date, which may itself be estimated.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal Proxy<Person, CustomDate> CompareInfo(Person child)
            {
                return new Proxy<Person, CustomDate>(child, AgeCalculations.GetPersonBirthDate(child));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool LogoutInfo(Proxy<Person, CustomDate> entry)
            {
                return CalendarDateHelpers.IsExactOrValidRange(entry.date?.DisplayDate);
            }

            /// <summary>
            /// Runs only on entries kept by LogoutInfo, so entry.date is dereferenced directly.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal global::Telvozo.Dispatcher.ExpressionOrderDispatcher<Proxy<Person, CustomDate>, double?> CreateInfo(Proxy<Person, CustomDate> entry)
            {
                return new global::Telvozo.Dispatcher.ExpressionOrderDispatcher<Proxy<Person, CustomDate>, double?>(entry, CalendarDateHelpers.GetFirstFixedDate(entry.date.DisplayDate));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double? DestroyInfo(global::Telvozo.Dispatcher.ExpressionOrderDispatcher<Proxy<Person, CustomDate>, double?> entry)
            {
                return entry.AddField();
            }

            /// <summary>
            /// Turns the sorted entry into the child/day pair; Value assumes the day key is set.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal global::MyFamilyTree.Configurations.Schema<Person, double> ViewInfo(global::Telvozo.Dispatcher.ExpressionOrderDispatcher<Proxy<Person, CustomDate>, double?> entry)
            {
                return new global::MyFamilyTree.Configurations.Schema<Person, double>(entry.ConnectField().PopField(), entry.AddField().Value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool AssetInfo(Adapter<SpouseRelationship, CustomDate> entry)
            {
                return CalendarDateHelpers.IsExactOrValidRange(entry.date?.DisplayDate);
            }

            /// <summary>
            /// Same as CreateInfo, for a spouse relationship and its marriage date.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal global::Telvozo.Dispatcher.ExpressionOrderDispatcher<Adapter<SpouseRelationship, CustomDate>, double?> SelectInfo(Adapter<SpouseRelationship, CustomDate> entry)
            {
                return new global::Telvozo.Dispatcher.ExpressionOrderDispatcher<Adapter<SpouseRelationship, CustomDate>, double?>(entry, CalendarDateHelpers.GetFirstFixedDate(entry.date.DisplayDate));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double? StopInfo(global::Telvozo.Dispatcher.ExpressionOrderDispatcher<Adapter<SpouseRelationship, CustomDate>, double?> entry)
            {
                return entry.AddField();
            }

            /// <summary>
            /// RelationTo of the relationship is returned as the spouse, together with the marriage
            /// day.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal global::Telvozo.Watchers.SpouseDayPair<Person, double> ResetInfo(global::Telvozo.Dispatcher.ExpressionOrderDispatcher<Adapter<SpouseRelationship, CustomDate>, double?> entry)
            {
                return new global::Telvozo.Watchers.SpouseDayPair<Person, double>(entry.ConnectField().PrepareField().RelationTo, entry.AddField().Value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool LoginInfo(Adapter<SpouseRelationship, CustomDate> entry)
            {
                return CalendarDateHelpers.IsExactOrValidRange(entry.date?.DisplayDate);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal global::Telvozo.Dispatcher.ExpressionOrderDispatcher<Adapter<SpouseRelationship, CustomDate>, double?> PatchInfo(Adapter<SpouseRelationship, CustomDate> entry)
            {
                return new global::Telvozo.Dispatcher.ExpressionOrderDispatcher<Adapter<SpouseRelationship, CustomDate>, double?>(entry, CalendarDateHelpers.GetFirstFixedDate(entry.date.DisplayDate));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double? VisitInfo(global::Telvozo.Dispatcher.ExpressionOrderDispatcher<Adapter<SpouseRelationship, CustomDate>, double?> entry)
            {
                return entry.AddField();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal global::Telvozo.Watchers.SpouseDayPair<Person, double> ValidateInfo(global::Telvozo.Dispatcher.ExpressionOrderDispatcher<Adapter<SpouseRelationship, CustomDate>, double?> entry)
            {
                return new global::Telvozo.Watchers.SpouseDayPair<Person, double>(entry.ConnectField().PrepareField().RelationTo, entry.AddField().Value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ResolveFailureIndexer()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool SetFailureIndexer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool StartFailureIndexer()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ReadFailureIndexer(object a)
            {
                return ((Fact)a).AgeAtEvent;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static AgeAtEventType MapFailureIndexer(object a)
            {
                return ((AgeAtEvent)a).Type;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ManageFailureIndexer(object a)
            {
                return ((Fact)a).FactDate;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object RemoveFailureIndexer(object a)
            {
                return ((CustomDate)a).DisplayDate;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool VerifyFailureIndexer(object a)
            {
                // IsExactOrValidRange check shared by the dated-fact predicates.
                return CalendarDateHelpers.IsExactOrValidRange(a);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static AgeAtEventPrefix LoginFailureIndexer(object a)
            {
                return ((AgeAtEvent)a).Prefix;
            }
        }

        private sealed partial class TagImporter
        {
            /// <summary>
            /// Custom-age facts for GetPersonDeathDate; StartInfo returns this list unchanged for
            /// every dated fact.
            /// </summary>
            public List<Fact> m_ContextImporter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public TagImporter()
            {
                InvokeFailureIndexer();
                CountFailureIndexer(this);
            }

            internal static void CountFailureIndexer(object instance)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Fact> StartInfo(Fact fact)
            {
                return m_ContextImporter;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InvokeFailureIndexer()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ForgotFailureIndexer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CalculateFailureIndexer()
            {
                return false;
            }
        }

        private sealed partial class AlgoPrototypeFilter
        {
            /// <summary>
            /// Person whose Id is matched against each AgeAtEvent.PersonId.
            /// </summary>
            public Person person;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public AlgoPrototypeFilter()
            {
                AssetFailureBridge();
                PrepareFailureBridge(this);
            }

            internal static void PrepareFailureBridge(object instance)
            {
            }

            /// <summary>
            /// True when the age entry belongs to person; with both ids cast to string, == compares
            /// values, and two null ids count as equal.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool QueryInfo(AgeAtEvent ageAtEvent)
            {
                return DeleteFailureBridge(ChangeFailureBridge(ageAtEvent), DefineFailureBridge(person));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void AssetFailureBridge()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool RegisterFailureIndexer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool RevertFailureIndexer()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ChangeFailureBridge(object a)
            {
                return ((AgeAtEvent)a).PersonId;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object DefineFailureBridge(object a)
            {
                return ((ObjectBase)a).Id;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool DeleteFailureBridge(object a, object b)
            {
                return (string)a == (string)b;
            }
        }

        private sealed partial class ContainerImporter
        {
            public Person person;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ContainerImporter()
            {
                ConcatFailureBridge();
                PostFailureBridge(this);
            }

            internal static void PostFailureBridge(object instance)
            {
            }

            /// <summary>
            /// Marriage date of one relationship, estimated from ages when not recorded; null is
            /// passed on when CalculateEventDate gives none.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal Adapter<SpouseRelationship, CustomDate> ConcatInfo(SpouseRelationship relationship)
            {
                return new Adapter<SpouseRelationship, CustomDate>(relationship, AgeCalculations.CalculateEventDate(person, relationship.PrimaryMarriage));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ConcatFailureBridge()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PatchFailureBridge()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool StopFailureBridge()
            {
                return false;
            }
        }

        private sealed partial class ValParamWorker
        {
            public Person person;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ValParamWorker()
            {
                CreateFailureBridge();
                InterruptFailureBridge(this);
            }

            internal static void InterruptFailureBridge(object instance)
            {
            }

            /// <summary>
            /// Same as ContainerImporter.ConcatInfo, for the last-marriage query.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal Adapter<SpouseRelationship, CustomDate> InvokeInfo(SpouseRelationship relationship)
            {
                return new Adapter<SpouseRelationship, CustomDate>(relationship, AgeCalculations.CalculateEventDate(person, relationship.PrimaryMarriage));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void CreateFailureBridge()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CompareFailureBridge()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CallFailureBridge()
            {
                return false;
            }
        }

        private sealed partial class ExporterImporter
        {
            /// <summary>
            /// Tags a fact must carry to pass WriteInfo.
            /// </summary>
            public IEnumerable<string> tags;

            /// <summary>
            /// When true, facts without a usable date may still pass on a Custom, Blank-prefix age.
            /// </summary>
            public bool m_PageImporter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ExporterImporter()
            {
                InsertFailureBridge();
                CalcFailureBridge(this);
            }

            internal static void CalcFailureBridge(object instance)
            {
            }

            /// <summary>
            /// Only primary facts pass. Checks run in order: tag membership, then a usable display
            /// date, then the custom-age rule when m_PageImporter allows it. Example: a primary
            /// fact with a listed tag, no usable date and a Custom age with GreaterThan prefix is
            /// rejected.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool WriteInfo(Fact fact)
            {
                if (!tags.Contains((string)OrderFailureBridge(fact))) return false;

                // FactDate is read without a null check, so each fact with a listed tag must have
                // one.
                if (EnableFailureBridge(CloneFailureBridge(CancelFailureBridge(fact))))
                    return ListFailureBridge(fact);

                if (!m_PageImporter ||
                    AwakeFailureBridge(RestartFailureBridge(fact)) != AgeAtEventType.Custom)
                    return false;

                // Only a Blank prefix passes; GreaterThan or LessThan ages are rejected.
                if (MoveFailureBridge(RestartFailureBridge(fact)) != AgeAtEventPrefix.Blank)
                    return false;

                return ListFailureBridge(fact);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InsertFailureBridge()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PublishFailureBridge()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AddFailureBridge()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object OrderFailureBridge(object a)
            {
                return ((Fact)a).Tag;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CancelFailureBridge(object a)
            {
                return ((Fact)a).FactDate;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CloneFailureBridge(object a)
            {
                return ((CustomDate)a).DisplayDate;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool EnableFailureBridge(object a)
            {
                return CalendarDateHelpers.IsExactOrValidRange(a);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object RestartFailureBridge(object a)
            {
                return ((Fact)a).AgeAtEvent;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static AgeAtEventType AwakeFailureBridge(object a)
            {
                return ((AgeAtEvent)a).Type;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static AgeAtEventPrefix MoveFailureBridge(object a)
            {
                return ((AgeAtEvent)a).Prefix;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ListFailureBridge(object a)
            {
                return ((Fact)a).IsPrimary;
            }
        }
    }
}
