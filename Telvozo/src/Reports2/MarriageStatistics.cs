/*
 * Computes marriage statistics over the people in FamilyTreeContext.Instance and exposes them as
 * bindable properties of one shared MarriageStatistics object. ComputeStatistics clears every
 * result held in static fields, then runs twelve updaters in parallel. Each updater queries the
 * people, applies PrivacyFilter checks where it chooses to, and writes its own fields; the decade
 * updater may also fill the century list. The instance properties only read those static fields,
 * so a bound view picks up new results once NotifyAllProperties raises PropertyChanged. Single
 * record holders come back as PersonCount label sets, and histograms as NameCount sequences or
 * NameCountCollections that carry an average.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Calculations;
using AgeCalculator = Calculations.AgeCalculator;
using CollectionUtilities;
using CollectionExtensions = CollectionUtilities.CollectionExtensions;
using Conversion;
using DateConversion;
using DateDisplay;
using FamilyTree.Persistence;
using FamilyTree.Relations;
using Localization3;
using PersonVisibility;
using Ranges;
using RelationshipTagging;

namespace Reports2
{
   /// <summary>
   /// Holds no per-instance state. Every property reads a static field, so any instance shows the
   /// same results as Instance.
   /// </summary>
   class MarriageStatistics : PropertyChangedBase
   {
      public PersonCount MostMarriedMale
      {
         get { return MostMarriedMale_; }
      }

      public PersonCount MostMarriedFemale
      {
         get { return MostMarriedFemale_; }
      }


      /// <summary>
      /// Prefers the decade histogram, but switches to the century one when the decade list has
      /// more than 25 entries. UpdateMarriagesByDecade fills the century list only in that case, so
      /// the two choices agree. Count() re-runs the deferred query stored in the decade field.
      /// Before the first ComputeStatistics both fields are null, and the getter returns null.
      /// </summary>
      public IEnumerable<NameCount> MarriagesByDecade
      {
         get { return (MarriagesByDecade_decade != null && MarriagesByDecade_decade.Count() <= 25 ? MarriagesByDecade_decade : MarriagesByDecade_century); }
      }

      public IEnumerable<NameCount> MarriagesByMonth
      {
         get { return MarriagesByMonth_; }
      }

      public PersonCount YoungestMaleWhenMarried
      {
         get { return YoungestMaleWhenMarried_; }
      }

      public PersonCount YoungestFemaleWhenMarried
      {
         get { return YoungestFemaleWhenMarried_; }
      }

      public PersonCount OldestMaleWhenMarried
      {
         get { return OldestMaleWhenMarried_; }
      }

      public PersonCount OldestFemaleWhenMarried
      {
         get { return OldestFemaleWhenMarried_; }
      }


      /// <summary>
      /// Builds a new two-element list on each read. The series are told apart only by position:
      /// male at index 0, female at index 1.
      /// </summary>
      public IEnumerable<IEnumerable<NameCount>> AgeAtFirstMarriageCount
      {
         get
         {
            return new List<IEnumerable<NameCount>>
            {
               AgeAtFirstMarriageCount_Male,
               AgeAtFirstMarriageCount_Female,
            };
         }
      }

      /// <summary>
      /// Uses the same positional layout as AgeAtFirstMarriageCount: male series first, female
      /// second.
      /// </summary>
      public IEnumerable<IEnumerable<NameCount>> MarriageCount
      {
         get
         {
            return new List<IEnumerable<NameCount>>
            {
               MarriageCount_Male,
               MarriageCount_Female,
            };
         }
      }


      /// <summary>
      /// Lower bounds for the age-at-first-marriage bands. Each age is filed under the last entry
      /// it reaches, and the largest entry is the open-ended top band.
      /// </summary>
      private static readonly int[] AgeCeilings_;
      /// <summary>
      /// Lower bounds for the marriage-count buckets, used the same way as AgeCeilings_. The
      /// largest entry is the open-ended top bucket.
      /// </summary>
      private static readonly int[] MarriageCountCeilings_;



      /// <summary>
      /// The Update methods write these results and the instance properties read them.
      /// ComputeStatistics resets them all before each run.
      /// </summary>
      private static PersonCount MostMarriedMale_;
      private static PersonCount MostMarriedFemale_;
      /// <summary>
      /// Filled only when the decade series runs past 25 entries; otherwise it stays as the empty
      /// list set by the reset.
      /// </summary>
      private static IEnumerable<NameCount> MarriagesByDecade_century;
      private static IEnumerable<NameCount> MarriagesByDecade_decade;
      private static IEnumerable<NameCount> MarriagesByMonth_;
      private static NameCountCollection MarriageCount_Male, MarriageCount_Female;
      private static NameCountCollection AgeAtFirstMarriageCount_Male, AgeAtFirstMarriageCount_Female;
      private static PersonCount YoungestMaleWhenMarried_, YoungestFemaleWhenMarried_, OldestMaleWhenMarried_, OldestFemaleWhenMarried_;



      /// <summary>
      /// Created lazily by Instance and reused after that.
      /// </summary>
      static private MarriageStatistics instance_;


      static public MarriageStatistics Instance
      {
         get
         {
            if (instance_ == null)
               instance_ = new MarriageStatistics();
            return instance_;
         }
      }



      /// <summary>
      /// Property names are passed as strings, so each must match its property exactly. A new
      /// property needs a line here, or bound views will not refresh it.
      /// </summary>
      internal void NotifyAllProperties()
      {
         OnPropertyChanged("MostMarriedMale");
         OnPropertyChanged("MostMarriedFemale");
         OnPropertyChanged("MarriagesByDecade");
         OnPropertyChanged("MarriagesByMonth");
         OnPropertyChanged("YoungestMaleWhenMarried");
         OnPropertyChanged("YoungestFemaleWhenMarried");
         OnPropertyChanged("OldestMaleWhenMarried");
         OnPropertyChanged("OldestFemaleWhenMarried");
         OnPropertyChanged("AgeAtFirstMarriageCount");
         OnPropertyChanged("MarriageCount");
      }



      /// <summary>
      /// Resets every result first. An updater that finds nothing, such as the decade chart when no
      /// marriage has a usable date, then leaves an empty list or a default holder rather than the
      /// previous run's data. The updaters do not raise PropertyChanged themselves.
      /// </summary>
      internal static void ComputeStatistics()
      {
         MostMarriedMale_ = default(PersonCount);
         MostMarriedFemale_ = default(PersonCount);
         MarriagesByDecade_century = new List<NameCount>();
         MarriagesByDecade_decade = new List<NameCount>();
         MarriagesByMonth_ = new List<NameCount>();
         MarriageCount_Male = new NameCountCollection();
         MarriageCount_Female = new NameCountCollection();
         AgeAtFirstMarriageCount_Male = new NameCountCollection();
         AgeAtFirstMarriageCount_Female = new NameCountCollection();
         YoungestMaleWhenMarried_ = default(PersonCount);
         YoungestFemaleWhenMarried_ = default(PersonCount);
         OldestMaleWhenMarried_ = default(PersonCount);
         OldestFemaleWhenMarried_ = default(PersonCount);

         // Parallel.Invoke returns only after all twelve delegates finish, and their exceptions
         // surface as one AggregateException. Running them side by side relies on each updater
         // writing only its own fields.
         Parallel.Invoke(UpdateYoungestMaleWhenMarried,
                         UpdateYoungestFemaleWhenMarried,
                         UpdateOldestMaleWhenMarried,
                         UpdateOldestFemaleWhenMarried,
                         UpdateMostMarriedMale,
                         UpdateMostMarriedFemale,
                         UpdateMarriagesByMonth,
                         UpdateMarriagesByDecade,
                         UpdateMarriageCount_Male,
                         UpdateMarriageCount_Female,
                         UpdateAgeAtFirstMarriageCount_Male,
                         UpdateAgeAtFirstMarriageCount_Female);
      }



      /// <summary>
      /// Picks the visible man with the most spouse links that both have a status set and pass
      /// IsSpouseLinkVisible. Men with no such link are left out.
      /// </summary>
      private static void UpdateMostMarriedMale()
      {
         {
            PersonCount p = new PersonCount();

            {
               // OrderByDescending is a stable sort, so among men with equal counts the one
               // earliest in People wins. For example, counts 2, 3 and 3 select the first man with
               // 3. FirstOrDefault gives null when no visible man qualifies.
               var mostMarriedMale = FamilyTreeContext.Instance.People.Where(p1 => PrivacyFilter.IsPersonVisible(p1)).Where(p1 => p1.Biology.Sex == Sex.Male).Select(p1 => new { p1, n = p1.SpouseLinks.Count(r => SpouseRelationships2.IsStatusSet(r) && PrivacyFilter.IsSpouseLinkVisible(r)) }).Where(a => a.n > 0).OrderByDescending(a => a.n).Select(a => a.p1).FirstOrDefault();
               if (mostMarriedMale != null)
               {
                  // The "married X times" figure counts the same links as n above.
                  p.Label1 = String.Format(CultureInfo.CurrentCulture, Resources.Statistics_MarriedXTimes, mostMarriedMale.SpouseLinks.Count(r => SpouseRelationships2.IsStatusSet(r) && PrivacyFilter.IsSpouseLinkVisible(r)));
                  // The person can be visible while the name is not; in that case the
                  // private-record text stands in for the name.
                  p.Label2 = PrivacyFilter.IsNameVisible(mostMarriedMale) ? mostMarriedMale.PrimaryName.NamesSurname : Resources.PrivateRecord;
                  p.Label3 = mostMarriedMale.MarriedRelationshipText;
               }
               else
               {
                  // A question mark fills the count when no visible man has a qualifying link.
                  p.Label1 = Resources.QuestionMark;
                  p.Label2 = PrivacyFilter.IsNameVisible(mostMarriedMale) ? null : Resources.PrivateRecord;
                  p.Label3 = null;
               }
            }
            MostMarriedMale_ = p;
         }
      }

      /// <summary>
      /// Mirrors UpdateMostMarriedMale for Sex.Female. A change to the counting rule must be made
      /// in both methods and in the Label1 recount.
      /// </summary>
      private static void UpdateMostMarriedFemale()
      {
         {
            var p = new PersonCount();

            {
               var mostMarriedFemale = FamilyTreeContext.Instance.People.Where(p1 => PrivacyFilter.IsPersonVisible(p1)).Where(p1 => p1.Biology.Sex == Sex.Female).Select(p1 => new { p1, n = p1.SpouseLinks.Count(r => SpouseRelationships2.IsStatusSet(r) && PrivacyFilter.IsSpouseLinkVisible(r)) }).Where(a => a.n > 0).OrderByDescending(a => a.n).Select(a => a.p1).FirstOrDefault();
               if (mostMarriedFemale != null)
               {
                  p.Label1 = String.Format(CultureInfo.CurrentCulture, Resources.Statistics_MarriedXTimes, mostMarriedFemale.SpouseLinks.Count(r => SpouseRelationships2.IsStatusSet(r) && PrivacyFilter.IsSpouseLinkVisible(r)));
                  p.Label2 = PrivacyFilter.IsNameVisible(mostMarriedFemale) ? mostMarriedFemale.PrimaryName.NamesSurname : Resources.PrivateRecord;
                  p.Label3 = mostMarriedFemale.MarriedRelationshipText;
               }
               else
               {
                  p.Label1 = Resources.QuestionMark;
                  p.Label2 = PrivacyFilter.IsNameVisible(mostMarriedFemale) ? null : Resources.PrivateRecord;
                  p.Label3 = null;
               }
            }
            MostMarriedFemale_ = p;
         }
      }

      /// <summary>
      /// Called only from UpdateMarriagesByDecade when the decade series is too long. Groups spouse
      /// relationships by the century of their primary marriage date.
      /// </summary>
      private static void UpdateMarriagesByCentury()
      {
         {
            var calendar = DateFormatting2.GetCurrentCalendarDescriptor();
            // Each entry in each person's SpouseRelationships adds one item. A relationship
            // without a primary marriage yields a null date through ?. and is dropped once Century
            // returns null for it.
            var list = FamilyTreeContext.Instance.People.SelectMany(p => p.SpouseRelationships, (p, srel) => new { p, srel })
                                                        .Select(a => new { a, d = a.srel.PrimaryMarriage?.FactDate.DisplayDate })
                                                        .Select(a => new { a, century = DateHelpers.Century(calendar, a.d) })
                                                        .Where(a => a.century != null)
                                                        .OrderBy(i => i.century.Item1).ThenBy(i => i.century.Item3)
                                                        .Select(i => new { srel = i.a.a.srel, century = i.century })
                                                        .ToLookup(i => i.century);
            // Leaves the empty list from the reset in place when no marriage has a century.
            if (list.Count == 0)
               return;

            // GetCenturies covers every century between the two ends. Indexing a lookup with an
            // absent key yields an empty sequence, so gaps show with Count 0 instead of
            // disappearing. A null label from FormatDateFields becomes an empty string.
            MarriagesByDecade_century = DateHelpers.GetCenturies(calendar, list.First().Key, list.Last().Key).Select(c => new NameCount { Name = DateFormatting2.FormatDateFields(0, 0, c.Item2, c.Item1, false, false, false, calendar, true) ?? string.Empty, Count = list[c].Count() });
         }
      }

      /// <summary>
      /// Builds the decade histogram the same way as UpdateMarriagesByCentury, using Decade and
      /// GetDecades instead.
      /// </summary>
      private static void UpdateMarriagesByDecade()
      {
         {
            var calendar = DateFormatting2.GetCurrentCalendarDescriptor();
            var list = FamilyTreeContext.Instance.People.SelectMany(p => p.SpouseRelationships, (p, srel) => new { p, srel })
                                                        .Select(a => new { a, d = a.srel.PrimaryMarriage?.FactDate.DisplayDate })
                                                        .Select(a => new { a, decade = DateHelpers.Decade(calendar, a.d) })
                                                        .Where(a => a.decade != null)
                                                        .OrderBy(i => i.decade.Item1).ThenBy(i => i.decade.Item3)
                                                        .Select(i => new { srel = i.a.a.srel, decade = i.decade })
                                                        .ToLookup(i => i.decade);
            // With no dated marriages, the empty decade list from the reset stays, and the
            // MarriagesByDecade getter returns it.
            if (list.Count == 0)
               return;

            // The stored value is a deferred query over the lookup, so every Count() or
            // enumeration recomputes it.
            MarriagesByDecade_decade = DateHelpers.GetDecades(calendar, list.First().Key, list.Last().Key).Select(d => new NameCount { Name = DateFormatting2.FormatDateFields(0, 0, d.Item2, d.Item1, false, false, false, calendar, true) ?? string.Empty, Count = list[d].Count() });
            // The 25-entry limit also appears in the MarriagesByDecade getter, and the two must
            // change together. For example, a span of 27 decades triggers the century computation
            // and makes the getter return centuries.
            if (MarriagesByDecade_decade.Count() > 25)
               UpdateMarriagesByCentury();
         }
      }

      /// <summary>
      /// Counts marriages per month of the current calendar. Dates that do not fix a single month
      /// are dropped. Each remaining date's FirstDate is formatted as a month name and later
      /// matched to the calendar's month names by string equality.
      /// </summary>
      private static void UpdateMarriagesByMonth()
      {
         {
            var calendar = DateFormatting2.GetCurrentCalendarDescriptor();
            string[] months = DateFormatting2.GetCalendarParts(calendar);
            var list = FamilyTreeContext.Instance.People.SelectMany(p => p.SpouseRelationships, (p, srel) => new { p, srel })
                                                        .Select(a => new { a, date = a.srel.PrimaryMarriage?.FactDate.DisplayDate })
                                                        .Where(a => !DateHelpers.HasNoSingleMonth(calendar, a.date))
                                                        .Select(a => new { a, month = DateFormatting2.FormatCalendarDateAt(calendar, a.date.FirstDate, DateFormatting2.FormatStyle.MonthName) })
                                                        .Where(a => a.month != null)
                                                        .Select(i => new { srel = i.a.a.srel, month = i.month })
                                                        .ToLookup(i => i.month);

            // Blank calendar parts are skipped. Every other month appears in GetCalendarParts
            // order, with 0 when no marriage matched its name. There is no early return, so an
            // empty tree still yields every month with zero counts.
            MarriagesByMonth_ = months.Where(m => !string.IsNullOrWhiteSpace(m)).Select(m => new NameCount { Name = m, Count = list[m].Count() });
         }
      }


      /// <summary>
      /// Builds the histogram of how many qualifying spouse links each man has, plus the mean.
      /// Every man enters the mean, including men with no links, who add 0.
      /// </summary>
      private static void UpdateMarriageCount_Male()
      {
         {
            var list = FamilyTreeContext.Instance.People.Where(p => p.Biology.Sex == Sex.Male).Select(p => p.SpouseLinks.Count(r => SpouseRelationships2.IsStatusSet(r) && PrivacyFilter.IsSpouseLinkVisible(r))).ToList();
            // Last(predicate) takes the last ceiling in array order that the count reaches; with
            // ascending ceilings, that is the highest bound at or below the count. A count below
            // every ceiling makes Last throw InvalidOperationException. As an illustration, with
            // ceilings 0, 1, 2 and 3, a man with 5 links is filed under 3.
            var lookup = list.ToLookup(nMarriages => MarriageCountCeilings_.Last(ceiling => nMarriages >= ceiling));
            int max = MarriageCountCeilings_.Max();
            // Only buckets 1 to max are shown, so counts filed below 1 affect the mean but not the
            // chart. The max bucket's label gets an extra string-table suffix that marks it as the
            // top bucket.
            var l = Enumerable.Range(1, max).Select(n => new NameCount { Name = n.ToString(CultureInfo.CurrentCulture) + (n == max ? StringTable.GetString(42620) : string.Empty), Count = lookup[n].Count() });
            // The guard gives 0 for an empty tree, because Average throws on an empty integer
            // sequence.
            MarriageCount_Male = new NameCountCollection { Average = list.Any() ? list.Average() : 0d };
            CollectionExtensions.AddRange(MarriageCount_Male, l);
         }
      }

      /// <summary>
      /// Mirrors UpdateMarriageCount_Male for Sex.Female; keep the two in step.
      /// </summary>
      private static void UpdateMarriageCount_Female()
      {
         {
            var list = FamilyTreeContext.Instance.People.Where(p => p.Biology.Sex == Sex.Female).Select(p => p.SpouseLinks.Count(r => SpouseRelationships2.IsStatusSet(r) && PrivacyFilter.IsSpouseLinkVisible(r))).ToList();
            var lookup = list.ToLookup(nMarriages => MarriageCountCeilings_.Last(ceiling => nMarriages >= ceiling));
            int max = MarriageCountCeilings_.Max();
            var l = Enumerable.Range(1, max).Select(n => new NameCount { Name = n.ToString(CultureInfo.CurrentCulture) + (n == max ? StringTable.GetString(42620) : string.Empty), Count = lookup[n].Count() });
            MarriageCount_Female = new NameCountCollection { Average = list.Any() ? list.Average() : 0d };
            CollectionExtensions.AddRange(MarriageCount_Female, l);
         }
      }

      /// <summary>
      /// Builds a histogram of men's age in years at first marriage, in ten-year bands, plus the
      /// mean age. Men for whom GetFirstSpouseAgeYears returns null are left out of both.
      /// </summary>
      private static void UpdateAgeAtFirstMarriageCount_Male()
      {
         {
            var list = FamilyTreeContext.Instance.People.Where(p => p.Biology.Sex == Sex.Male).Select(p => new { p, age = AgeCalculator.GetFirstSpouseAgeYears(p) }).Where(a => a.age != null).Select(a => a.age).ToList();
            // Each age is filed under the last AgeCeilings_ entry it reaches. The chart then reads
            // the lookup only at the StepRange values 0, 10, 20 and so on. A ceiling that is not
            // one of those steps has its people counted in the mean but not in any band.
            var lookup = list.ToLookup(age => AgeCeilings_.Last(ceiling => age >= ceiling));
            int max = AgeCeilings_.Max();
            // Each band except the top shows its start and start plus 9; for example, m = 20 gives
            // 20 and 29. The band equal to max uses a second string that shows only its start, as
            // the open-ended top.
            var l = SteppedRanges.StepRange(0, max, 10).Select(m => new NameCount { Name = m == max ? String.Format(CultureInfo.CurrentCulture, StringTable.GetString(329032), m) : String.Format(CultureInfo.CurrentCulture, StringTable.GetString(329014), m, m + 9), Count = lookup[m].Count() });
            AgeAtFirstMarriageCount_Male = new NameCountCollection { Average = list.Any() ? list.Average() : 0d };
            CollectionExtensions.AddRange(AgeAtFirstMarriageCount_Male, l);
         }
      }

      /// <summary>
      /// Mirrors UpdateAgeAtFirstMarriageCount_Male for Sex.Female; keep the two in step.
      /// </summary>
      private static void UpdateAgeAtFirstMarriageCount_Female()
      {
         {
            var list = FamilyTreeContext.Instance.People.Where(p => p.Biology.Sex == Sex.Female).Select(p => new { p, age = AgeCalculator.GetFirstSpouseAgeYears(p) }).Where(a => a.age != null).Select(a => a.age).ToList();
            var lookup = list.ToLookup(age => AgeCeilings_.Last(ceiling => age >= ceiling));
            int max = AgeCeilings_.Max();
            var l = SteppedRanges.StepRange(0, max, 10).Select(m => new NameCount { Name = m == max ? String.Format(CultureInfo.CurrentCulture, StringTable.GetString(329032), m) : String.Format(CultureInfo.CurrentCulture, StringTable.GetString(329014), m, m + 9), Count = lookup[m].Count() });
            AgeAtFirstMarriageCount_Female = new NameCountCollection { Average = list.Any() ? list.Average() : 0d };
            CollectionExtensions.AddRange(AgeAtFirstMarriageCount_Female, l);
         }
      }

      /// <summary>
      /// Finds the visible man whose first-marriage details sort lowest on their second item. He is
      /// described by the age in the third item, his name, and the spouse in the first item. Men
      /// with no details from GetFirstSpouseDetails are skipped.
      /// </summary>
      private static void UpdateYoungestMaleWhenMarried()
      {
         {
            var p = new PersonCount();

            {
               // OrderBy is stable, so ties go to the man earliest in People.
               var a = FamilyTreeContext.Instance.People.Where(p1 => PrivacyFilter.IsPersonVisible(p1) && p1.Biology.Sex == Sex.Male).Select(p1 => new { p1, marriage = AgeCalculator.GetFirstSpouseDetails(p1) }).Where(a1 => a1.marriage != null).OrderBy(a1 => a1.marriage.Item2).Select(a1 => new { Person = a1.p1, Spouse = a1.marriage.Item1, Age = a1.marriage.Item3 }).FirstOrDefault();
               if (a != null)
               {
                  p.Label1 = String.Format(CultureInfo.CurrentCulture, Resources.Statistics_MarriedAtXYears, a.Age);
                  p.Label2 = PrivacyFilter.IsNameVisible(a.Person) ? a.Person?.PrimaryName.NamesSurname : Resources.PrivateRecord;
                  var spouse = a.Spouse;
                  // A hidden spouse gets the phrase for Sex.Unknown and the private-record text,
                  // so neither the spouse's sex nor name is shown. For a visible spouse, only the
                  // name can still be replaced by the private-record text.
                  p.Label3 = PrivacyFilter.IsPersonVisible(spouse)
                     ? string.Format(CultureInfo.CurrentCulture, StringTable.GetString(13630), RelationshipPhrases.GetToPhrase(spouse?.Biology?.Sex ?? Sex.Unknown), PrivacyFilter.IsNameVisible(spouse) ? spouse?.PrimaryName.NamesSurname : Resources.PrivateRecord)
                     : string.Format(CultureInfo.CurrentCulture, StringTable.GetString(13630), RelationshipPhrases.GetToPhrase(Sex.Unknown), Resources.PrivateRecord);
               }
               else
               {
                  // Only Label1 is set here; Label2 and Label3 keep the values of a new
                  // PersonCount.
                  p.Label1 = Resources.QuestionMark;
               }
            }
            // The field is assigned only after every label has been set.
            YoungestMaleWhenMarried_ = p;
         }
      }

      /// <summary>
      /// Mirrors UpdateYoungestMaleWhenMarried for Sex.Female; the label rules must stay the same
      /// in both.
      /// </summary>
      private static void UpdateYoungestFemaleWhenMarried()
      {
         {
            var p = new PersonCount();

            {
               var a = FamilyTreeContext.Instance.People.Where(p1 => PrivacyFilter.IsPersonVisible(p1) && p1.Biology.Sex == Sex.Female).Select(p1 => new { p1, marriage = AgeCalculator.GetFirstSpouseDetails(p1) }).Where(a1 => a1.marriage != null).OrderBy(a1 => a1.marriage.Item2).Select(a1 => new { Person = a1.p1, Spouse = a1.marriage.Item1, Age = a1.marriage.Item3 }).FirstOrDefault();
               if (a != null)
               {
                  p.Label1 = String.Format(CultureInfo.CurrentCulture, Resources.Statistics_MarriedAtXYears, a.Age);
                  p.Label2 = PrivacyFilter.IsNameVisible(a.Person) ? a.Person?.PrimaryName.NamesSurname : Resources.PrivateRecord;
                  var spouse = a.Spouse;
                  p.Label3 = PrivacyFilter.IsPersonVisible(spouse)
                     ? string.Format(CultureInfo.CurrentCulture, StringTable.GetString(13630), RelationshipPhrases.GetToPhrase(spouse?.Biology?.Sex ?? Sex.Unknown), PrivacyFilter.IsNameVisible(spouse) ? spouse?.PrimaryName.NamesSurname : Resources.PrivateRecord)
                     : string.Format(CultureInfo.CurrentCulture, StringTable.GetString(13630), RelationshipPhrases.GetToPhrase(Sex.Unknown), Resources.PrivateRecord);
               }
               else
               {
                  p.Label1 = Resources.QuestionMark;
               }
            }
            YoungestFemaleWhenMarried_ = p;
         }
      }

      /// <summary>
      /// Same search as the youngest man, but with OrderByDescending, so the highest sort value
      /// wins. Ties still go to the man earliest in People.
      /// </summary>
      private static void UpdateOldestMaleWhenMarried()
      {
         {
            var p = new PersonCount();

            {
               var a = FamilyTreeContext.Instance.People.Where(p1 => PrivacyFilter.IsPersonVisible(p1) && p1.Biology.Sex == Sex.Male).Select(p1 => new { p1, marriage = AgeCalculator.GetFirstSpouseDetails(p1) }).Where(a1 => a1.marriage != null).OrderByDescending(a1 => a1.marriage.Item2).Select(a1 => new { Person = a1.p1, Spouse = a1.marriage.Item1, Age = a1.marriage.Item3 }).FirstOrDefault();
               if (a != null)
               {
                  p.Label1 = String.Format(CultureInfo.CurrentCulture, Resources.Statistics_MarriedAtXYears, a.Age);
                  p.Label2 = PrivacyFilter.IsNameVisible(a.Person) ? a.Person?.PrimaryName.NamesSurname : Resources.PrivateRecord;
                  var spouse = a.Spouse;
                  p.Label3 = PrivacyFilter.IsPersonVisible(spouse)
                     ? string.Format(CultureInfo.CurrentCulture, StringTable.GetString(13630), RelationshipPhrases.GetToPhrase(spouse?.Biology?.Sex ?? Sex.Unknown), PrivacyFilter.IsNameVisible(spouse) ? spouse?.PrimaryName.NamesSurname : Resources.PrivateRecord)
                     : string.Format(CultureInfo.CurrentCulture, StringTable.GetString(13630), RelationshipPhrases.GetToPhrase(Sex.Unknown), Resources.PrivateRecord);
               }
               else
               {
                  p.Label1 = Resources.QuestionMark;
               }
            }
            OldestMaleWhenMarried_ = p;
         }
      }

      /// <summary>
      /// Mirrors UpdateOldestMaleWhenMarried for Sex.Female, using the same descending sort and
      /// label rules.
      /// </summary>
      private static void UpdateOldestFemaleWhenMarried()
      {
         {
            var p = new PersonCount();

            {
               var a = FamilyTreeContext.Instance.People.Where(p1 => PrivacyFilter.IsPersonVisible(p1) && p1.Biology.Sex == Sex.Female).Select(p1 => new { p1, marriage = AgeCalculator.GetFirstSpouseDetails(p1) }).Where(a1 => a1.marriage != null).OrderByDescending(a1 => a1.marriage.Item2).Select(a1 => new { Person = a1.p1, Spouse = a1.marriage.Item1, Age = a1.marriage.Item3 }).FirstOrDefault();
               if (a != null)
               {
                  p.Label1 = String.Format(CultureInfo.CurrentCulture, Resources.Statistics_MarriedAtXYears, a.Age);
                  p.Label2 = PrivacyFilter.IsNameVisible(a.Person) ? a.Person?.PrimaryName.NamesSurname : Resources.PrivateRecord;
                  var spouse = a.Spouse;
                  p.Label3 = PrivacyFilter.IsPersonVisible(spouse)
                     ? string.Format(CultureInfo.CurrentCulture, StringTable.GetString(13630), RelationshipPhrases.GetToPhrase(spouse?.Biology?.Sex ?? Sex.Unknown), PrivacyFilter.IsNameVisible(spouse) ? spouse?.PrimaryName.NamesSurname : Resources.PrivateRecord)
                     : string.Format(CultureInfo.CurrentCulture, StringTable.GetString(13630), RelationshipPhrases.GetToPhrase(Sex.Unknown), Resources.PrivateRecord);
               }
               else
               {
                  p.Label1 = Resources.QuestionMark;
               }
            }
            OldestFemaleWhenMarried_ = p;
         }
      }
   }
}
