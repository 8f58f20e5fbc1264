/*
 * Computes marriage statistics for the people in Data.Instance and holds them in static fields
 * that a single bindable instance exposes as properties. Invalidate first resets every field to an
 * empty placeholder, then runs the calculators in parallel; each calculator builds its result
 * locally and assigns one field at the end, except that the decade calculator may also fill the
 * century field. The person statistics pick one person by sorting on a key, while the chart
 * statistics group values with ToLookup and then walk a fixed set of bins so that empty bins still
 * show a zero. FlagDateChanged raises change notifications for the properties so bindings can read
 * the new values.
 */
using Telvozo.MyFamilyTreeLocalization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// All state is static, so every instance, including the one from Instance, reads the same
    /// figures.
    /// </summary>
    class MarriageStatistics : PropertyChangedBase
    {
        // backing fields
        static readonly int[] _AgeCeilings;
        /// <summary>
        /// Bin lower bounds for spouse counts; its largest entry is the last bar of the
        /// marriage-count chart.
        /// </summary>
        static readonly int[] _MarriageCountCeilings;
        static PersonCount _MostMarriedMale;
        static PersonCount _MostMarriedFemale;
        /// <summary>
        /// Marriage counts per century; only filled when the per-decade series has more than 25
        /// entries.
        /// </summary>
        static IEnumerable<NameCount> _MarriagesByDecade;
        /// <summary>
        /// Marriage counts per decade; a lazy query that is re-evaluated each time it is
        /// enumerated.
        /// </summary>
        static IEnumerable<NameCount> _MarriagesByDecade_Extended;
        static IEnumerable<NameCount> _MarriagesByMonth;
        /// <summary>
        /// Typed as Object but assigned a NameCountCollection; the properties read it back with an
        /// as cast.
        /// </summary>
        static Object _MarriageCount_Average = null;
        static Object _MarriageCount_Average_Extended = null;
        static Object _AgeAtFirstMarriageCount_Average = null;
        static Object _AgeAtFirstMarriageCount_Average_Extended = null;
        static PersonCount _YoungestMaleWhenMarried;
        static PersonCount _YoungestFemaleWhenMarried;
        static PersonCount _OldestMaleWhenMarried;
        static PersonCount _OldestFemaleWhenMarried;
        /// <summary>
        /// Lazily created shared instance returned by Instance.
        /// </summary>
        static MarriageStatistics _THIS;

        // props
        public PersonCount MostMarriedMale => _MostMarriedMale;
        public PersonCount MostMarriedFemale => _MostMarriedFemale;
        /// <summary>
        /// Prefers the finer per-decade series while it has at most 25 entries and otherwise falls
        /// back to centuries. Count() runs the lazy query again on each read. If there are no dated
        /// marriages, the per-decade field is the empty list set by Invalidate, so an empty series
        /// is returned.
        /// </summary>
        public IEnumerable<NameCount> MarriagesByDecade => (_MarriagesByDecade_Extended != null) && (_MarriagesByDecade_Extended.Count() <= 25) ? _MarriagesByDecade_Extended : _MarriagesByDecade;
        public IEnumerable<NameCount> MarriagesByMonth => _MarriagesByMonth;
        public PersonCount YoungestMaleWhenMarried => _YoungestMaleWhenMarried;
        public PersonCount YoungestFemaleWhenMarried => _YoungestFemaleWhenMarried;
        public PersonCount OldestMaleWhenMarried => _OldestMaleWhenMarried;
        public PersonCount OldestFemaleWhenMarried => _OldestFemaleWhenMarried;
        /// <summary>
        /// Builds a new two-item list on every read: first the male collection, then the female
        /// collection. The as cast yields null for a field that does not hold a
        /// NameCountCollection.
        /// </summary>
        public IEnumerable<IEnumerable<NameCount>> AgeAtFirstMarriageCount => new List<NameCountCollection> { _AgeAtFirstMarriageCount_Average as NameCountCollection, _AgeAtFirstMarriageCount_Average_Extended as NameCountCollection };
        /// <summary>
        /// Same two-item layout as AgeAtFirstMarriageCount, with the male spouse counts first and
        /// the female ones second.
        /// </summary>
        public IEnumerable<IEnumerable<NameCount>> MarriageCount => new List<NameCountCollection> { _MarriageCount_Average as NameCountCollection, _MarriageCount_Average_Extended as NameCountCollection };
        
        /// <summary>
        /// Created on first access; later reads return the same object.
        /// </summary>
        public static MarriageStatistics Instance => _THIS ?? ( _THIS = new MarriageStatistics());

        /// <summary>
        /// Notifies bindings for each exposed property so that they read the static fields again.
        /// The figures change only through Invalidate, so calling this after Invalidate is what
        /// makes new results appear.
        /// </summary>
        public void FlagDateChanged()
        {
            OnPropertyChanged(nameof(MostMarriedMale));
            OnPropertyChanged(nameof(MostMarriedFemale));
            OnPropertyChanged(nameof(MarriagesByDecade));
            OnPropertyChanged(nameof(MarriagesByMonth));
            OnPropertyChanged(nameof(AgeAtFirstMarriageCount));
            OnPropertyChanged(nameof(YoungestMaleWhenMarried));
            OnPropertyChanged(nameof(YoungestFemaleWhenMarried));
            OnPropertyChanged(nameof(OldestMaleWhenMarried));
            OnPropertyChanged(nameof(OldestFemaleWhenMarried));
            OnPropertyChanged(nameof(MarriageCount));
        }

        /// <summary>
        /// Recalculates every statistic and blocks until all calculators have finished.
        /// </summary>
        static public void Invalidate()
        {
            // initialize
            _MostMarriedMale = new PersonCount();
            _MostMarriedFemale = new PersonCount();
            _MarriagesByDecade = new List<NameCount>();
            _MarriagesByDecade_Extended = new List<NameCount>();
            _MarriagesByMonth = new List<NameCount>();
            _MarriageCount_Average = new NameCountCollection();
            _MarriageCount_Average_Extended = new NameCountCollection();
            _AgeAtFirstMarriageCount_Average = new NameCountCollection();
            _AgeAtFirstMarriageCount_Average_Extended = new NameCountCollection();
            _YoungestMaleWhenMarried = new PersonCount();
            _YoungestFemaleWhenMarried = new PersonCount();
            _OldestMaleWhenMarried = new PersonCount();
            _OldestFemaleWhenMarried = new PersonCount();

            // The calculators write to separate fields, so they can run together.
            // CalculateMarriagesByDecade is not listed because CalculateMarriagesByDecade_Extended
            // calls it when needed.
            Parallel.Invoke(
                CalculateYoungestMaleWhenMarried,
                CalculateYoungestFemaleWhenMarried,
                CalculateOldestMaleWhenMarried,
                CalculateOldestFemaleWhenMarried,
                CalculateMostMarriedMale,
                CalculateMostMarriedFemale,
                CalculateMarriagesByMonth,
                CalculateMarriagesByDecade_Extended,
                CalculateMarriageCount_Average,
                CalculateMarriageCount_Average_Extended,
                CalculateAgeCount_1,
                CalculateAgeCount_1_Extended
            );
        }

        /// <summary>
        /// Finds the visible male with the most non-private spouses and turns him into three
        /// display labels.
        /// </summary>
        static private void CalculateMostMarriedMale()
        {
            // People with no non-private spouses are filtered out. OrderByDescending is a stable
            // sort, so when counts tie, the person who comes first in People wins.
            var most_married_male = Data.Instance.People.Where(p => PrivacyHelper.IsPersonVisible(p)).Where(p => p.Biology.Gender == Gender.Male).Where(p => p.NonPrivateSpouses.Count > 0).OrderByDescending(p => p.NonPrivateSpouses.Count).FirstOrDefault();
            var pc = new PersonCount();
            // Label1 holds the localized "married N times" text, or the question-mark resource
            // when nobody qualifies. In that case Label2 and Label3 are null.
            pc.Label1 = most_married_male != null ? String.Format(LocalizationManager.CurrentUICulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Statistics_MarriedXTimes, most_married_male.NonPrivateSpouses.Count) : Telvozo.MyFamilyTreeLocalization.Properties.Resources.QuestionMark;
            pc.Label2 = most_married_male != null ? most_married_male.PrimaryName.NamesSurname : null;
            pc.Label3 = most_married_male != null ? most_married_male.SpousesRelationshipText : null;
            _MostMarriedMale = pc;
        }
        /// <summary>
        /// Same selection and labels as CalculateMostMarriedMale, for visible females.
        /// </summary>
        static private void CalculateMostMarriedFemale()
        {
            var most_married_female = Data.Instance.People.Where(p => PrivacyHelper.IsPersonVisible(p)).Where(p => p.Biology.Gender == Gender.Female).Where(p => p.NonPrivateSpouses.Count > 0).OrderByDescending(p => p.NonPrivateSpouses.Count).FirstOrDefault();
            var pc = new PersonCount();
            pc.Label1 = most_married_female != null ? String.Format(LocalizationManager.CurrentUICulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Statistics_MarriedXTimes, most_married_female.NonPrivateSpouses.Count) : Telvozo.MyFamilyTreeLocalization.Properties.Resources.QuestionMark;
            pc.Label2 = most_married_female != null ? most_married_female.PrimaryName.NamesSurname : null;
            pc.Label3 = most_married_female != null ? most_married_female.SpousesRelationshipText : null;
            _MostMarriedFemale = pc;
        }

        /// <summary>
        /// Counts marriages per century, using the primary marriage date of every spouse
        /// relationship of every person. Privacy is not checked here.
        /// </summary>
        static private void CalculateMarriagesByDecade()
        {
            var descriptor = DateFormatter.CurrentCalendarDescriptor;
            // Marriages whose date gives no century are dropped. Sorting by Item1 and then Item3
            // before ToLookup makes the lookup's first and last keys the earliest and latest
            // centuries, because ToLookup keeps keys in the order they first appear.
            var list = Data.Instance.People.SelectMany(p => p.SpouseRelationships, (p, srel) => new { p, srel })
                                           .Select(a => new { a, date = a.srel.PrimaryMarriage.FactDate.DisplayDate })
                                           .Select(a => new { a, century = DateHelpers.Century(descriptor, a.date) })
                                           .Where(c => c.century != null)
                                           .OrderBy(c => c.century.Item1)
                                           .ThenBy(c => c.century.Item3)
                                           .Select(c => new { c.a.a.srel, c.century })
                                           .ToLookup(i => i.century);
            // this generates the data
            if (list.Count == 0)
            {
                // Leaves the empty list set by Invalidate in place.
                return;
            }
            // Walks every century from the first key to the last, so a century with no marriages
            // gets Count 0, since indexing a lookup with a missing key yields an empty group. This
            // is a deferred query that re-reads the lookup whenever it is enumerated.
            _MarriagesByDecade = DateHelpers.GetCenturies(descriptor, list.First().Key, list.Last().Key).Select(c => new NameCount {
                Name = DateFormatter.FormatDateParts(0, 0, c.Item2, c.Item1, false, false, descriptor, true, 1) ?? "",
                Count = list[c].Count()
            });
        }
        /// <summary>
        /// Same pipeline as CalculateMarriagesByDecade but keyed by decade. It also decides whether
        /// the century series must be built.
        /// </summary>
        static private void CalculateMarriagesByDecade_Extended()
        {
            var descriptor = DateFormatter.CurrentCalendarDescriptor;
            // Sorted by Item1 and then Item3 for the same reason as in the century version: the
            // first and last lookup keys bound the decade range.
            var list = Data.Instance.People.SelectMany(p => p.SpouseRelationships, (p, srel) => new { p, srel })
                                           .Select(a => new { a, date = a.srel.PrimaryMarriage.FactDate.DisplayDate })
                                           .Select(a => new { a, decade = DateHelpers.Decade(descriptor, a.date) })
                                           .Where(d => d.decade != null)
                                           .OrderBy(d => d.decade.Item1)
                                           .ThenBy(d => d.decade.Item3)
                                           .Select(d => new { d.a.a.srel, d.decade })
                                           .ToLookup(i => i.decade);
            // this generates the data
            if (list.Count == 0)
            {
                // The per-decade field stays an empty list, which MarriagesByDecade then returns,
                // since a count of 0 is within its limit of 25.
                return;
            }
            // Gap decades get Count 0 from the empty lookup group.
            _MarriagesByDecade_Extended = DateHelpers.GetDecades(descriptor, list.First().Key, list.Last().Key).Select(d => new NameCount {
                Name = DateFormatter.FormatDateParts(0, 0, d.Item2, d.Item1, false, false, descriptor, true, 1) ?? "",
                Count = list[d].Count()
            });
            // The threshold matches the MarriagesByDecade getter. For example, a span of 30
            // decades exceeds 25, so the century series is computed and shown instead.
            if (_MarriagesByDecade_Extended.Count() > 25)
            {
                CalculateMarriagesByDecade();
            }
        }

        /// <summary>
        /// Counts marriages per month name. Only dates that resolve to a single month are included.
        /// </summary>
        static private void CalculateMarriagesByMonth()
        {
            var descriptor = DateFormatter.CurrentCalendarDescriptor;
            // The month names are the bins, and their order is the chart's order.
            var monthNames = DateFormatter.GetMonthNames(descriptor);
            // Each marriage is keyed by the string from GetChartMonthRelativeMonthFormat. It is
            // counted only if that string equals one of the month names, because the bins below
            // look up by name.
            var list = Data.Instance.People.SelectMany(p => p.SpouseRelationships, (p, srel) => new { p, srel })
                                           .Select(a => new { a, date = a.srel.PrimaryMarriage.FactDate.DisplayDate })
                                           .Where(d => !DateHelpers.HasNoSingleMonth(descriptor, d.date))
                                           .Select(d => new { d, month = DateFormatter.GetChartMonthRelativeMonthFormat(descriptor, d.date.FirstDate) })
                                           .Where(m => m.month != null)
                                           .Select(m => new { m.d.a.srel, m.month })
                                           .ToLookup(i => i.month);
            // this generates the data
            _MarriagesByMonth = monthNames.Where(m => !String.IsNullOrWhiteSpace(m)).Select(m =>
            {
                // Blank names in the list are skipped above, so only real months get a bar. A
                // month with no marriages gets Count 0.
                var nc = new NameCount();
                nc.Name = m;
                nc.Count = list[m].Count();
                return nc;
            });
        }

        /// <summary>
        /// Builds the age-at-first-marriage histogram and average for males. The result is the
        /// first entry of AgeAtFirstMarriageCount.
        /// </summary>
        static private void CalculateAgeCount_1()
        {
            // People without a computable age at first marriage are left out of both the bins and
            // the average.
            var ages = Data.Instance.People.Where(p => p.Biology.Gender == Gender.Male)
                                            .Select(p => new { p, age = AgeCalculator.AgeAtFirstMarriage(p) })
                                            .Where(p => p.age.HasValue)
                                            .Select(p => p.age)
                                            .ToList();
            // For example, with ceilings 0, 10, …, 80, an age of 37 is keyed 30 and an age of 85
            // is keyed 80.
            var list = ages.ToLookup(age => _AgeCeilings.Last(ceiling => age >= ceiling));
            // this generates the data
            int max = _AgeCeilings.Max();
            // Bins step by 10 from 0. The bin equal to the largest ceiling gets the open-ended
            // label, and every other bin gets an "m to m+9" label; a bin with no ages counts 0.
            var count = StepEnumerable.Range(0, max, 10).Select(m => new NameCount {
                Name = m == max ? String.Format(LocalizationManager.CurrentUICulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Statistics_AgeBracketOpen, m) : String.Format(LocalizationManager.CurrentUICulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Statistics_AgeBracket, m, m + 9),
                Count = list[m].Count()
            });
            // The average is taken over all collected ages, not over bin values, and is 0 when the
            // list is empty.
            _AgeAtFirstMarriageCount_Average = new NameCountCollection()
            {
                Average = ages.Any() ? ages.Average() : 0d
            };
            // The bins are added after the collection is built, so the collection holds both the
            // average and the bars.
            CollectionUtilities.CollectionExtensions.AddRange(_AgeAtFirstMarriageCount_Average as NameCountCollection, count);
        }
        /// <summary>
        /// Same computation as CalculateAgeCount_1 but for females. It fills the second entry of
        /// AgeAtFirstMarriageCount.
        /// </summary>
        static private void CalculateAgeCount_1_Extended()
        {
            var ages = Data.Instance.People.Where(p => p.Biology.Gender == Gender.Female)
                                            .Select(p => new { p, age = AgeCalculator.AgeAtFirstMarriage(p) })
                                            .Where(p => p.age.HasValue)
                                            .Select(p => p.age)
                                            .ToList();
            // Uses the same ceilings as the male version, so the two series have matching bins.
            var list = ages.ToLookup(age => _AgeCeilings.Last(ceiling => age >= ceiling));
            // this generates the data
            int max = _AgeCeilings.Max();
            var count = StepEnumerable.Range(0, max, 10).Select(m => new NameCount {
                Name = m == max ? String.Format(LocalizationManager.CurrentUICulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Statistics_AgeBracketOpen, m) : String.Format(LocalizationManager.CurrentUICulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Statistics_AgeBracket, m, m + 9),
                Count = list[m].Count()
            });
            _AgeAtFirstMarriageCount_Average_Extended = new NameCountCollection()
            {
                Average = ages.Any() ? ages.Average() : 0d
            };
            CollectionUtilities.CollectionExtensions.AddRange(_AgeAtFirstMarriageCount_Average_Extended as NameCountCollection, count);
        }

        /// <summary>
        /// Builds the spouse-count histogram and average for males. The result is the first entry
        /// of MarriageCount.
        /// </summary>
        static private void CalculateMarriageCount_Average()
        {
            // Uses Spouses rather than NonPrivateSpouses, and includes men with zero spouses, so
            // they lower the average.
            var marriages = Data.Instance.People.Where(p => p.Biology.Gender == Gender.Male)
                                                .Select(p => new { p, sc = p.Spouses.Count })
                                                .Select(p => p.sc)
                                                .ToList();
            // Each count is keyed by the last ceiling it reaches. For example, with ceilings 0 to
            // 4, someone with 6 spouses is keyed 4.
            var list = marriages.ToLookup(sc => _MarriageCountCeilings.Last(ceiling => sc >= ceiling));
            // this generates the data
            int max = _MarriageCountCeilings.Max();
            // Bars run from 1 to the largest ceiling. A key outside that range, such as 0, still
            // counts in the average but gets no bar.
            var count = Enumerable.Range(1, max).Select(m =>
            {
                var nc = new NameCount();
                // Only the top bar gets the Plus suffix, because it also holds every count above
                // it.
                nc.Name = m.ToString(LocalizationManager.CurrentUICulture) + (m == max ? Telvozo.MyFamilyTreeLocalization.Properties.Resources.Plus : String.Empty);
                nc.Count = list[m].Count();
                return nc;
            });
            // The average is 0 when no males exist.
            _MarriageCount_Average = new NameCountCollection()
            {
                Average = marriages.Any() ? marriages.Average() : 0d
            };
            CollectionUtilities.CollectionExtensions.AddRange(_MarriageCount_Average as NameCountCollection, count);
        }
        /// <summary>
        /// Female version of CalculateMarriageCount_Average. It fills the second entry of
        /// MarriageCount.
        /// </summary>
        static private void CalculateMarriageCount_Average_Extended()
        {
            var marriages = Data.Instance.People.Where(p => p.Biology.Gender == Gender.Female)
                                                .Select(p => new { p, sc = p.Spouses.Count })
                                                .Select(p => p.sc)
                                                .ToList();
            // Shares the ceilings with the male version, so both charts have the same bars.
            var list = marriages.ToLookup(sc => _MarriageCountCeilings.Last(ceiling => sc >= ceiling));
            // this generates the data
            int max = _MarriageCountCeilings.Max();
            var count = Enumerable.Range(1, max).Select(m =>
            {
                var nc = new NameCount();
                nc.Name = m.ToString(LocalizationManager.CurrentUICulture) + (m == max ? Telvozo.MyFamilyTreeLocalization.Properties.Resources.Plus : String.Empty);
                nc.Count = list[m].Count();
                return nc;
            });
            _MarriageCount_Average_Extended = new NameCountCollection()
            {
                Average = marriages.Any() ? marriages.Average() : 0d
            };
            CollectionUtilities.CollectionExtensions.AddRange(_MarriageCount_Average_Extended as NameCountCollection, count);
        }

        /// <summary>
        /// Picks the visible male whose first marriage, from AgeCalculator.GetFirstMarriage, has
        /// the smallest Item2. Item1 is taken as the spouse and Item3 as the age shown.
        /// </summary>
        static private void CalculateYoungestMaleWhenMarried()
        {
            // People without a first marriage are dropped before sorting. Ties keep People order.
            var youngest_male = Data.Instance.People.Where(p => PrivacyHelper.IsPersonVisible(p) && p.Biology.Gender == Gender.Male)
                                                    .Select(p => { return new { p, marriage = AgeCalculator.GetFirstMarriage(p) }; })
                                                    .Where(p => p.marriage != null)
                                                    .OrderBy(p => p.marriage.Item2)
                                                    .Select(p => { return new { Person = p.p, Spouse = p.marriage.Item1, Age = p.marriage.Item3 }; })
                                                    .FirstOrDefault();
            var pc = new PersonCount();
            // With no candidate, only Label1 is set, to a question mark; Label2 and Label3 stay
            // unset.
            if (youngest_male != null)
            {
                pc.Label1 = String.Format(LocalizationManager.CurrentUICulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Statistics_MarriedAtXYears, youngest_male.Age);
                pc.Label2 = youngest_male.Person?.PrimaryName.NamesSurname;
                // A visible spouse is named, with the "to" article matching the spouse's gender.
                // Otherwise the private-record text is used with the Unknown-gender article, so
                // neither the spouse's name nor gender is shown.
                pc.Label3 = PrivacyHelper.IsPersonVisible(youngest_male.Spouse) ? String.Format(LocalizationManager.CurrentUICulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Statistics_WithGender, DefiniteArticleHelper.To(youngest_male.Spouse?.Biology?.Gender ?? Gender.Unknown, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Definitive_To), youngest_male.Spouse?.PrimaryName.NamesSurname) : String.Format(LocalizationManager.CurrentUICulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Statistics_WithGender, DefiniteArticleHelper.To(Gender.Unknown, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Definitive_To), Telvozo.MyFamilyTreeLocalization.Properties.Resources.PrivateRecord);
            }
            else
            {
                // Marks the statistic as unknown.
                pc.Label1 = Telvozo.MyFamilyTreeLocalization.Properties.Resources.QuestionMark;
            }
            // Assigned only once the labels are complete, so readers see either the reset
            // placeholder or the finished result.
            _YoungestMaleWhenMarried = pc;
        }
        /// <summary>
        /// Female counterpart of CalculateYoungestMaleWhenMarried, with the same labels and privacy
        /// handling.
        /// </summary>
        static private void CalculateYoungestFemaleWhenMarried()
        {
            var youngest_female = Data.Instance.People.Where(p => PrivacyHelper.IsPersonVisible(p) && p.Biology.Gender == Gender.Female)
                                                        .Select(p => { return new { p, marriage = AgeCalculator.GetFirstMarriage(p) }; })
                                                        .Where(p => p.marriage != null)
                                                        .OrderBy(p => p.marriage.Item2)
                                                        .Select(p => { return new { Person = p.p, Spouse = p.marriage.Item1, Age = p.marriage.Item3 }; })
                                                        .FirstOrDefault();
            var pc = new PersonCount();
            if (youngest_female != null)
            {
                pc.Label1 = String.Format(LocalizationManager.CurrentUICulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Statistics_MarriedAtXYears, youngest_female.Age);
                pc.Label2 = youngest_female.Person?.PrimaryName.NamesSurname;
                pc.Label3 = PrivacyHelper.IsPersonVisible(youngest_female.Spouse) ? String.Format(LocalizationManager.CurrentUICulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Statistics_WithGender, DefiniteArticleHelper.To(youngest_female.Spouse?.Biology?.Gender ?? Gender.Unknown, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Definitive_To), youngest_female.Spouse?.PrimaryName.NamesSurname) : String.Format(LocalizationManager.CurrentUICulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Statistics_WithGender, DefiniteArticleHelper.To(Gender.Unknown, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Definitive_To), Telvozo.MyFamilyTreeLocalization.Properties.Resources.PrivateRecord);
            }
            else
            {
                pc.Label1 = Telvozo.MyFamilyTreeLocalization.Properties.Resources.QuestionMark;
            }
            _YoungestFemaleWhenMarried = pc;
        }

        /// <summary>
        /// Same as the youngest calculation but sorted descending on Item2, so it picks the largest
        /// value. It is still based on each man's first marriage.
        /// </summary>
        static private void CalculateOldestMaleWhenMarried()
        {
            // Only visible males with a first marriage are ranked. Ties go to the one that comes
            // first in People.
            var oldest_male = Data.Instance.People.Where(p => PrivacyHelper.IsPersonVisible(p) && p.Biology.Gender == Gender.Male)
                                                    .Select(p => { return new { p, marriage = AgeCalculator.GetFirstMarriage(p) }; })
                                                    .Where(p => p.marriage != null)
                                                    .OrderByDescending(p => p.marriage.Item2)
                                                    .Select(p => { return new { Person = p.p, Spouse = p.marriage.Item1, Age = p.marriage.Item3 }; })
                                                    .FirstOrDefault();
            var pc = new PersonCount();
            if (oldest_male != null)
            {
                pc.Label1 = String.Format(LocalizationManager.CurrentUICulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Statistics_MarriedAtXYears, oldest_male.Age);
                pc.Label2 = oldest_male.Person?.PrimaryName.NamesSurname;
                pc.Label3 = PrivacyHelper.IsPersonVisible(oldest_male.Spouse) ? String.Format(LocalizationManager.CurrentUICulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Statistics_WithGender, DefiniteArticleHelper.To(oldest_male.Spouse?.Biology?.Gender ?? Gender.Unknown, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Definitive_To), oldest_male.Spouse?.PrimaryName.NamesSurname) : String.Format(LocalizationManager.CurrentUICulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Statistics_WithGender, DefiniteArticleHelper.To(Gender.Unknown, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Definitive_To), Telvozo.MyFamilyTreeLocalization.Properties.Resources.PrivateRecord);
            }
            else
            {
                pc.Label1 = Telvozo.MyFamilyTreeLocalization.Properties.Resources.QuestionMark;
            }
            _OldestMaleWhenMarried = pc;
        }
        /// <summary>
        /// Female counterpart of CalculateOldestMaleWhenMarried, ranking first marriages in
        /// descending order of Item2.
        /// </summary>
        static private void CalculateOldestFemaleWhenMarried()
        {
            // The visibility and gender filters come before GetFirstMarriage, so hidden people are
            // never ranked.
            var oldest_female = Data.Instance.People.Where(p => PrivacyHelper.IsPersonVisible(p) && p.Biology.Gender == Gender.Female)
                                                        .Select(p => { return new { p, marriage = AgeCalculator.GetFirstMarriage(p) }; })
                                                        .Where(p => p.marriage != null)
                                                        .OrderByDescending(p => p.marriage.Item2)
                                                        .Select(p => { return new { Person = p.p, Spouse = p.marriage.Item1, Age = p.marriage.Item3 }; })
                                                        .FirstOrDefault();
            var pc = new PersonCount();
            if (oldest_female != null)
            {
                pc.Label1 = String.Format(LocalizationManager.CurrentUICulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Statistics_MarriedAtXYears, oldest_female.Age);
                pc.Label2 = oldest_female.Person?.PrimaryName.NamesSurname;
                pc.Label3 = PrivacyHelper.IsPersonVisible(oldest_female.Spouse) ? String.Format(LocalizationManager.CurrentUICulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Statistics_WithGender, DefiniteArticleHelper.To(oldest_female.Spouse?.Biology?.Gender ?? Gender.Unknown, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Definitive_To), oldest_female.Spouse?.PrimaryName.NamesSurname) : String.Format(LocalizationManager.CurrentUICulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Statistics_WithGender, DefiniteArticleHelper.To(Gender.Unknown, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Definitive_To), Telvozo.MyFamilyTreeLocalization.Properties.Resources.PrivateRecord);
            }
            else
            {
                pc.Label1 = Telvozo.MyFamilyTreeLocalization.Properties.Resources.QuestionMark;
            }
            // Assigned last, like the other calculators, so each field is written once per run.
            _OldestFemaleWhenMarried = pc;
        }
    }
}
