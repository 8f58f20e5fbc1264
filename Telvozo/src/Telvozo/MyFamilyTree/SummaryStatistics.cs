/*
 * Computes summary totals for the family tree in Data.Instance and exposes them as
 * culture-formatted strings for binding. CalculateStatistics clears the static totals, then walks
 * repositories, authors, people with their names, facts and spouse relationships, and multimedia,
 * and finally fills the year range, generation depth and surname count. InvokePropertyChanged then
 * tells bound views to re-read every getter through the shared Instance. All totals are static, so
 * every reader sees the same values, and a calculation should finish before notifying. Items
 * counted from each person on a relationship are added in halves and kept in double fields, which
 * the getters truncate when shown.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Telvozo.MyFamilyTreeLocalization;

namespace Telvozo.MyFamilyTree
{
    internal class SummaryStatistics : PropertyChangedBase
    {
        private static int _photosCount;
        private static int _notesCount;
        /// <summary>
        /// Double so that half-steps from relationship facts can accumulate; the same holds for the
        /// other double totals.
        /// </summary>
        private static double _factsCount;
        private static int _maleLivingCount;
        private static int _maleDeceasedCount;
        private static double _multimediaCount;
        private static double _citationsCount;
        private static int _sourcesCount;
        private static int _repositoriesCount;
        private static double _marriagesCount;
        private static double _divorcesCount;
        private static int _malesCount;
        private static int _femalesCount;
        private static int _unknownGenderCount;
        private static int _peopleCount;
        private static int _surnamesCount;
        private static double _placesCount;
        private static int _namesCount;
        private static double _relationshipsCount;
        private static int _maxGenerations;
        private static double _addressesCount;
        /// <summary>
        /// Typed object, so Instance casts it back on each read.
        /// </summary>
        private static object _instance;
        /// <summary>
        /// Holds a fixed-date number that FormatEpoch turns into a year; null means no fact had a
        /// usable date.
        /// </summary>
        private static double? _minYear;
        private static double? _maxYear;

        public string PhotosCount => _photosCount.ToString(LocalizationManager.CurrentUICulture);
        public string NotesCount => _notesCount.ToString(LocalizationManager.CurrentUICulture);
        /// <summary>
        /// The int cast truncates, so a total of 7.5 is shown as 7.
        /// </summary>
        public string FactsCount => ((int)_factsCount).ToString(LocalizationManager. CurrentUICulture);
        public string MaleLivingCount => _maleLivingCount.ToString(LocalizationManager.CurrentUICulture);
        public string MaleDeceasedCount => _maleDeceasedCount.ToString(LocalizationManager.CurrentUICulture);
        public string MultimediaCount => ((int)_multimediaCount).ToString(LocalizationManager.CurrentUICulture);
        public string CitationsCount => ((int)_citationsCount).ToString(LocalizationManager.CurrentUICulture);
        public string SourcesCount => _sourcesCount.ToString(LocalizationManager.CurrentUICulture);
        public string RepositoriesCount => _repositoriesCount.ToString(LocalizationManager.CurrentUICulture);
        public string SurnamesCount => _surnamesCount.ToString(LocalizationManager.CurrentUICulture);
        /// <summary>
        /// Shows the truncated sum of the fact total and the counted names. For example, 4.5 facts
        /// and 3 names gives 7.5, shown as 7.
        /// </summary>
        public string NamesCount => ((int)(_factsCount + _namesCount)).ToString(LocalizationManager.CurrentUICulture);
        public string MarriagesCount => ((int)_marriagesCount).ToString(LocalizationManager.CurrentUICulture);
        public string DivorcesCount => ((int)_divorcesCount).ToString(LocalizationManager.CurrentUICulture);
        /// <summary>
        /// When no usable fact date was found, shows the localized Unknown text in title case.
        /// Otherwise shows the year in the current calendar.
        /// </summary>
        public string MinYear =>
            _minYear == null
            ? LocalizationManager. CurrentUICulture.TextInfo.ToTitleCase( MyFamilyTreeLocalization.Properties.Resources.Unknown)
            : DateFormatter.FormatEpoch((double)_minYear, DateFormatter.CurrentCalendarDescriptor, true, false, 1);
        public string MaxYear =>
            _maxYear == null
            ? LocalizationManager. CurrentUICulture.TextInfo.ToTitleCase( MyFamilyTreeLocalization.Properties.Resources.Unknown)
            : DateFormatter.FormatEpoch((double)_maxYear, DateFormatter.CurrentCalendarDescriptor, true, false, 1);
        public string RelationshipsCount => ((int)_relationshipsCount).ToString(LocalizationManager.CurrentUICulture);
        public string MalesCount => _malesCount.ToString(LocalizationManager.CurrentUICulture);
        public string UnknownGenderCount => _unknownGenderCount.ToString(LocalizationManager.CurrentUICulture);
        public string FemalesCount => _femalesCount.ToString(LocalizationManager.CurrentUICulture);
        public string MaxGenerations => _maxGenerations.ToString(LocalizationManager.CurrentUICulture);
        public string PeopleCount => _peopleCount.ToString(LocalizationManager.CurrentUICulture);
        public string PlacesCount => ((int)_placesCount).ToString(LocalizationManager.CurrentUICulture);
        public string AddressesCount => ((int)_addressesCount).ToString(LocalizationManager.CurrentUICulture);

        public static SummaryStatistics Instance
        {
            // Created on the first read and reused after that.
            get { return (SummaryStatistics)(_instance ?? (_instance = new SummaryStatistics())); }
        }

        /// <summary>
        /// Raises a change for every displayed property so bindings re-read them. It has effect
        /// only after CalculateStatistics has refreshed the static fields the getters read.
        /// </summary>
        internal void InvokePropertyChanged()
        {
            OnPropertyChanged("PhotosCount");
            OnPropertyChanged("NotesCount");
            OnPropertyChanged("FactsCount");
            OnPropertyChanged("NamesCount");
            OnPropertyChanged("MaleLivingCount");
            OnPropertyChanged("MaleDeceasedCount");
            OnPropertyChanged("UnknownGenderCount");
            OnPropertyChanged("MultimediaCount");
            OnPropertyChanged("CitationsCount");
            OnPropertyChanged("SourcesCount");
            OnPropertyChanged("RepositoriesCount");
            OnPropertyChanged("SurnamesCount");
            OnPropertyChanged("MarriagesCount");
            OnPropertyChanged("DivorcesCount");
            OnPropertyChanged("MinYear");
            OnPropertyChanged("MaxYear");
            OnPropertyChanged("RelationshipsCount");
            OnPropertyChanged("MalesCount");
            OnPropertyChanged("FemalesCount");
            OnPropertyChanged("MaxGenerations");
            OnPropertyChanged("PeopleCount");
            OnPropertyChanged("PlacesCount");
            OnPropertyChanged("AddressesCount");
        }

        /// <summary>
        /// Rebuilds every total from scratch on each call. Sums run in one pass over people, while
        /// the year range, generations and surnames come from their own queries at the end.
        /// </summary>
        internal static void CalculateStatistics()
        {
            // Reset
            _peopleCount = _femalesCount = _malesCount = _repositoriesCount = _sourcesCount = 0;
            _maleLivingCount = _maleDeceasedCount = _notesCount = 0;
            // The double totals are reset here too. The year bounds are cleared separately, just
            // before they are recomputed.
            _placesCount = _addressesCount = _citationsCount = 0;
            _marriagesCount = _divorcesCount = _namesCount = 0;
            _factsCount = _multimediaCount = _photosCount = 0;
            _relationshipsCount = 0;
            _unknownGenderCount = _maxGenerations = _surnamesCount = 0;

            // Repositories
            foreach (Repository repository in Data.Instance.Repositories)
            {
                _repositoriesCount++;
                // A repository always adds to the repository count, but it adds an address only
                // when its address summary is not blank.
                if (!string.IsNullOrWhiteSpace(repository.FullAddress.TextSummary))
                    _addressesCount++;
            }
            
            // Authors
            foreach (Author author in Data.Instance.Family.AuthorCollection)
            {
                // Author addresses feed the same address total as repositories and facts.
                if (!string.IsNullOrWhiteSpace(author.FullAddress.TextSummary)) _addressesCount++;
            }

            // People
            foreach (Person person in Data.Instance.People)
            {
                _peopleCount++;
                // A person with no Story object counts as having no note.
                _notesCount += (person.Story?.HasStory ?? false) ? 1 : 0;
                _maleLivingCount += person.Biology.Gender == Gender.Male && person.IsLiving ? 1 : 0;
                _maleDeceasedCount += person.Biology.Gender == Gender.Male && !person.IsLiving ? 1 : 0;
                foreach (Name name in person.Names.Names)
                {
                    _citationsCount += name.Citations.ValidCitationCount;
                    // A name counts unless it equals the localized Unknown text, or both its given
                    // names and surname are empty. So a name with only a surname still counts.
                    _namesCount += 
                        name.Names == MyFamilyTreeLocalization.Properties.Resources.Unknown || (string.IsNullOrEmpty(name.Names) && string.IsNullOrEmpty(name.Surname)) ? 0 : 1;
                }

                // Relationships
                _relationshipsCount += person.RelationshipLinks.Count * 0.5;

                // Gender
                _malesCount += person.Biology.Gender == Gender.Male ? 1 : 0;
                // The three gender counts are exclusive, so any other Gender value is left out of
                // all three.
                _femalesCount += person.Biology.Gender == Gender.Female ? 1 : 0;
                _unknownGenderCount += person.Biology.Gender == Gender.Unknown ? 1 : 0;

                // Facts
                foreach (Fact fact in person.Facts)
                {
                    // Each person's own facts count in full. A place or address counts only when
                    // its text is not blank.
                    _factsCount++;
                    if (!string.IsNullOrWhiteSpace(fact.PlaceDetails.Description))  _placesCount++;
                    _citationsCount += fact.Citations.ValidCitationCount;
                    if (!string.IsNullOrWhiteSpace(fact.FullAddress.TextSummary)) _addressesCount++;

                }
                // LDS facts are counted exactly like ordinary facts.
                foreach (Fact fact in person.LDSFacts)
                {
                    _factsCount++;
                    if (!string.IsNullOrWhiteSpace(fact.PlaceDetails.Description))
                        _placesCount++;
                    _citationsCount += fact.Citations.ValidCitationCount;
                    if (!string.IsNullOrWhiteSpace(fact.FullAddress.TextSummary)) _addressesCount++;
                }

                // relationship facts
                foreach (SpouseRelationship relationship in person.SpouseRelationships)
                {
                    
                    // Any modifier other than Engaged or Unmarried counts toward marriages,
                    // Divorced included. For example, a divorced couple listed under both spouses
                    // adds 1 marriage and 1 divorce.
                    _marriagesCount += (relationship.SpouseModifier != SpouseModifier.Engaged && relationship.SpouseModifier != SpouseModifier.Unmarried) ? 0.5 : 0;
                    _divorcesCount += relationship.SpouseModifier == SpouseModifier.Divorced ? 0.5 : 0;
                    foreach (Fact fact in relationship.Facts)
                    {
                        // Relationship facts add half per listing person, so a fact on a
                        // relationship held by two people totals one.
                        _factsCount += 0.5;
                        if (!string.IsNullOrWhiteSpace(fact.PlaceDetails.Description)) _placesCount += 0.5;
                        // Citations are halved too. For example, 3 valid citations add 1.5 from
                        // each side, giving 3 in all.
                        _citationsCount += fact.Citations.ValidCitationCount*0.5;
                        if (!string.IsNullOrWhiteSpace(fact.FullAddress.TextSummary)) _addressesCount += 0.5;
                    }
                    foreach (Fact fact in relationship.LDSFacts)
                    {
                        _factsCount += 0.5;
                        if (!string.IsNullOrWhiteSpace(fact.PlaceDetails.Description)) _placesCount += 0.5;
                        _citationsCount += fact.Citations.ValidCitationCount * 0.5;
                        if (!string.IsNullOrWhiteSpace(fact.FullAddress.TextSummary)) _addressesCount += 0.5;
                    }
                    // Citations on the relationship itself are halved the same way as its facts.
                    _citationsCount += relationship.Citations.ValidCitationCount * 0.5;
                }

                // The person's own citations count in full.
                _citationsCount += person.Citations.ValidCitationCount;
            }

            // Multimedia
            foreach (PackagedFile packagedFile in Data.Instance.Multimedia)
            {
                // Every packaged file counts as multimedia, but only the Image type also counts as
                // a photo.
                _photosCount += packagedFile.Type == PackagedFileType.Image ? 1 : 0;
                _multimediaCount++;
            }

            // Sources
            _sourcesCount = Data.Instance.Sources.Count;

            // The bounds are cleared first so that an earlier result cannot survive a
            // recalculation.
            _minYear = _maxYear = null;
            PopulateMinMaxYear();
            // The surname count that follows trims primary surnames and groups them with the
            // default case-sensitive comparer. So "Smith " and "Smith" count once, while "smith"
            // counts separately.
            PopulateMaxGenerations();
            // Family surnames
            _surnamesCount = Data.Instance.People
                .Where(p => !string.IsNullOrWhiteSpace(p.PrimaryName.Surname))
                .GroupBy(p => p.PrimaryName.Surname.Trim())
                .Select(g => g)
                .Count();
        }

        /// <summary>
        /// Finds the deepest generation span over all people. It splits them into batches, computes
        /// each batch's maximum in parallel, and merges the batch results into one shared maximum.
        /// </summary>
        private static void PopulateMaxGenerations()
        {
            object maxGenLock = new object();
            // Chunk takes a batch size, not a batch count. For example, 4 cores give batches of 12
            // people each.
            var partitions = Data.Instance.People.Chunk(ParallelOptionsHelper.NumberOfCores * 3).ToList();
            var max = 0;
            Parallel.ForEach(partitions, (p) =>
            {
                // Each batch keeps a local maximum so the lock is taken only once per batch, not
                // once per person.
                var subMax = 0;
                foreach(var p2 in p)
                {
                    int genVal = RelationshipCalculator.GetMaxGenerations(p2, int.MaxValue);
                    if (genVal > subMax) subMax = genVal;
                }
                // Batches finish on different threads, so the compare-and-set on the shared max
                // must be serialized.
                lock (maxGenLock)
                {
                    if (subMax > max) max = subMax;
                }
            });               
            // With no people, max stays 0, so the shown value is 1.
            _maxGenerations = max + 1; // Add 1 to convert to human-readable format               
        }

        /// <summary>
        /// Pairs each person with each of their facts and keeps facts whose display date is exact
        /// or a valid range. It removes repeats by fact Id, so a fact reached from more than one
        /// person counts once. It then converts each date to its first fixed date and takes the
        /// minimum and maximum.
        /// </summary>
        private static void PopulateMinMaxYear()
        {
            var years = Data.Instance.People
                .SelectMany(p => p.AllFacts, (p, ev) => new { p, ev })
                .Where(a => DateHelpers.IsExactOrValidRange(a.ev.FactDate?.DisplayDate))
                .Select(a => a.ev)
                .DistinctBy(e => e.Id)
                .Select(i => DateHelpers.GetFirstFixedDate(i.FactDate?.DisplayDate))
                .ToList();
            // With no usable dates, both bounds become null and the getters show Unknown.
            if (!years.Any())
            {
                _minYear = _maxYear = null;
                return;
            }
            _minYear = years.Min();
            _maxYear = years.Max();
        }
    }
}
