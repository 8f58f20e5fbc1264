using System;
using System.Globalization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A filter that also understands special queries, typed as a key and a value, such as
    /// "sex:female", "age:>80", "birthday:today", "surname:Smith" or "status:living". A special query
    /// decides on its own, through the Matches method of its kind. Search text that reads as a
    /// date or a year is also tried against the dates of an item.
    /// </summary>
    public abstract class FlagFilter : Filter
    {
        private enum QueryKind
        {
            None,
            Gender,
            Age,
            Birthday,
            Surname,
            Status
        }

        private const double FixedDayOfOleBase = 693594;

        private QueryKind queryKind;
        private string queryValue;
        private DateTime? queryDate;
        private bool queryIsYear;

        public override void Parse(string text)
        {
            base.Parse(text);
            this.queryKind = QueryKind.None;
            this.queryValue = null;
            this.queryDate = null;
            this.queryIsYear = false;
            if (IsEmpty)
            {
                return;
            }

            string search = this.FilterText;
            int colon = search.IndexOf(':');
            if (colon > 0)
            {
                QueryKind kind = GetQueryKind(search.Substring(0, colon).Trim());
                if (kind != QueryKind.None)
                {
                    this.queryKind = kind;
                    this.queryValue = search.Substring(colon + 1).Trim();
                    return;
                }
            }

            int year;
            DateTime date;
            if (search.Length >= 3 && search.Length <= 4 && int.TryParse(search, NumberStyles.None, CultureInfo.CurrentCulture, out year) && year > 0)
            {
                this.queryDate = new DateTime(year, 1, 1);
                this.queryIsYear = true;
            }
            else if (DateTime.TryParse(search, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out date))
            {
                this.queryDate = date.Date;
            }
        }

        public bool IsGenderQuery() => this.queryKind == QueryKind.Gender;

        public bool IsAgeQuery() => this.queryKind == QueryKind.Age;

        public bool IsBirthdayQuery() => this.queryKind == QueryKind.Birthday;

        public bool IsSurnameQuery() => this.queryKind == QueryKind.Surname;

        public bool IsStatusQuery() => this.queryKind == QueryKind.Status;

        /// <summary>
        /// The search text reads as a date or a year.
        /// </summary>
        public bool IsDateQuery() => this.queryKind == QueryKind.None && this.queryDate.HasValue;

        public bool HasGenderFlag => IsGenderQuery();

        public bool HasAgeFlag => IsAgeQuery();

        public bool HasBirthdayFlag => IsBirthdayQuery();

        public bool HasSurnameFlag => IsSurnameQuery();

        public bool HasStatusFlag => IsStatusQuery();

        public bool HasDateFlag => IsDateQuery();

        // The same questions under the names other callers use.
        public bool CustomizeProcess() => IsGenderQuery();

        public bool SortProcess() => IsAgeQuery();

        public bool PrintProcess() => IsBirthdayQuery();

        public bool PublishProcess() => IsSurnameQuery();

        public bool FillProcess() => IsStatusQuery();

        public bool PrepareProcess() => IsDateQuery();

        /// <summary>
        /// The gender is the one the query names, by its localized or its program name.
        /// </summary>
        public bool MatchesGender(Gender gender)
        {
            return string.Equals(this.queryValue, gender.LocalizedValue(), StringComparison.CurrentCultureIgnoreCase)
                || string.Equals(this.queryValue, gender.ToString(), StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// The sex is the one the query names, by its localized or its program name.
        /// </summary>
        public bool MatchesSex(Sex sex)
        {
            return string.Equals(this.queryValue, sex.LocalizedValue(), StringComparison.CurrentCultureIgnoreCase)
                || string.Equals(this.queryValue, sex.ToString(), StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// The age equals the queried number, or is below or above it for "&lt;n" and "&gt;n".
        /// </summary>
        public bool MatchesAge(int? age)
        {
            if (!age.HasValue || string.IsNullOrEmpty(this.queryValue))
            {
                return false;
            }
            char comparison = this.queryValue[0];
            string number = comparison == '<' || comparison == '>' ? this.queryValue.Substring(1).Trim() : this.queryValue;
            int queried;
            if (!int.TryParse(number, NumberStyles.Integer, CultureInfo.CurrentCulture, out queried))
            {
                return false;
            }
            switch (comparison)
            {
                case '<':
                    return age.Value < queried;
                case '>':
                    return age.Value > queried;
                default:
                    return age.Value == queried;
            }
        }

        /// <summary>
        /// The birthday (month and day of the date) falls on the queried day, or on today when the
        /// query names no day.
        /// </summary>
        public bool MatchesBirthday(CustomDate date)
        {
            DateTime? birth = ToDateTime(date?.FirstDate);
            if (!birth.HasValue)
            {
                return false;
            }
            DateTime day;
            if (string.IsNullOrEmpty(this.queryValue) || !DateTime.TryParse(this.queryValue, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out day))
            {
                day = DateTime.Today;
            }
            return birth.Value.Month == day.Month && birth.Value.Day == day.Day;
        }

        /// <summary>
        /// The surname is the queried one, compared under the matching preferences.
        /// </summary>
        public bool MatchesSurname(string surname)
        {
            if (string.IsNullOrEmpty(surname) || string.IsNullOrEmpty(this.queryValue))
            {
                return false;
            }
            return string.Compare(surname.Trim(), this.queryValue, CultureInfo.CurrentCulture, GetCompareOptions()) == 0;
        }

        /// <summary>
        /// "living" finds the living, any other value the deceased.
        /// </summary>
        public bool MatchesStatus(bool isLiving)
        {
            bool queriedLiving = string.Equals(this.queryValue, "living", StringComparison.CurrentCultureIgnoreCase);
            return isLiving == queriedLiving;
        }

        /// <summary>
        /// The date (a fixed day number, as CustomDate.FirstDate holds) falls on the queried date, or in the queried year.
        /// </summary>
        public bool MatchesDate(double? fixedDay)
        {
            DateTime? date = ToDateTime(fixedDay);
            if (!date.HasValue || !IsDateQuery())
            {
                return false;
            }
            return this.queryIsYear ? date.Value.Year == this.queryDate.Value.Year : date.Value.Date == this.queryDate.Value;
        }

        /// <summary>
        /// The id equals the search text exactly, case included.
        /// </summary>
        public bool MatchesId(string id)
        {
            return !IsEmpty && !string.IsNullOrWhiteSpace(id) && string.Equals(id, this.FilterText, StringComparison.Ordinal);
        }

        /// <summary>
        /// The record id equals the search text as stored, or in the normalized guid form the
        /// program shows (with or without its checksum and dashes).
        /// </summary>
        public bool MatchesGuid(string id)
        {
            if (MatchesId(id))
            {
                return true;
            }
            if (IsEmpty || string.IsNullOrWhiteSpace(id))
            {
                return false;
            }
            string search = this.FilterText.Replace("-", string.Empty);
            string normalized = GuidEncoder.GetGuidNormalizedStringFromBase64String(id, false);
            return string.Equals(search, normalized, StringComparison.OrdinalIgnoreCase)
                || string.Equals(search, GuidEncoder.GetGuidNormalizedStringFromBase64String(id, true), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The search text is the number.
        /// </summary>
        public bool MatchesInt(int? value, StringComparison comparison)
        {
            return value.HasValue && !IsEmpty && string.Equals(this.FilterText, value.Value.ToString(CultureInfo.CurrentCulture), comparison);
        }

        private static QueryKind GetQueryKind(string key)
        {
            switch (key.ToLowerInvariant())
            {
                case "sex":
                case "gender":
                    return QueryKind.Gender;
                case "age":
                    return QueryKind.Age;
                case "birthday":
                    return QueryKind.Birthday;
                case "surname":
                    return QueryKind.Surname;
                case "status":
                    return QueryKind.Status;
                default:
                    return QueryKind.None;
            }
        }

        /// <summary>
        /// Turns a fixed day number (day 1 is 1 January of year 1) into the Gregorian date it falls on; null when there is none
        /// or it lies outside the dates DateTime holds.
        /// </summary>
        private static DateTime? ToDateTime(double? fixedDay)
        {
            if (!fixedDay.HasValue)
            {
                return null;
            }
            double oleDate = fixedDay.Value - FixedDayOfOleBase;
            if (oleDate < -657434 || oleDate > 2958465)
            {
                return null;
            }
            return DateTime.FromOADate(oleDate).Date;
        }
    }
}
