using System;
using System.Globalization;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Base of the list filters: holds the search text and tells whether a field of an item matches
    /// it, under the user's matching preferences (case, diacritics, kana type, symbols, similar
    /// spellings and similar sounds). A subclass decides in FilterCallback which fields are tried.
    /// </summary>
    public abstract class Filter
    {
        private static readonly char[] WordSeparators = new char[] { ' ', '\t', ',', '.', '-', '/', '(', ')' };

        private string filterText;

        /// <summary>
        /// The search text, trimmed; null when none was given.
        /// </summary>
        public string FilterText
        {
            get => this.filterText;
            set => this.filterText = value?.Trim();
        }

        /// <summary>
        /// No search text: every item passes.
        /// </summary>
        public bool IsEmpty => string.IsNullOrWhiteSpace(this.FilterText);

        public bool MatchCase { get; set; }

        public bool MatchSimilarSpellings { get; set; }

        public bool MatchSimilarSounds { get; set; }

        public bool MatchDiacriticsSymbols { get; set; }

        public bool MatchKanaType { get; set; }

        public bool MatchSymbols { get; set; }

        /// <summary>
        /// The paths of the item properties a filter looks at, such as "PackagedFile.FileName".
        /// </summary>
        public string[] FilterProperties { get; protected set; }

        /// <summary>
        /// The dotted path of the property the expression reads, e.g. m => m.PackagedFile.Caption
        /// gives "PackagedFile.Caption".
        /// </summary>
        protected static string Property<T>(System.Linq.Expressions.Expression<Func<T, object>> expression)
        {
            System.Linq.Expressions.Expression body = expression.Body;
            if (body is System.Linq.Expressions.UnaryExpression unary && unary.NodeType == System.Linq.Expressions.ExpressionType.Convert)
            {
                body = unary.Operand;
            }
            var names = new System.Collections.Generic.List<string>();
            while (body is System.Linq.Expressions.MemberExpression member)
            {
                names.Insert(0, member.Member.Name);
                body = member.Expression;
            }
            return string.Join(".", names);
        }

        /// <summary>
        /// Takes the text the user typed as the search text.
        /// </summary>
        public virtual void Parse(string text)
        {
            this.FilterText = text;
        }

        /// <summary>
        /// Whether the list shows the item; with no search text every item passes.
        /// </summary>
        public virtual bool FilterCallback(object item)
        {
            return true;
        }

        /// <summary>
        /// The value holds the search text, or, when the user allows it, a word of it is spelled
        /// or sounds like the search text.
        /// </summary>
        public bool Matches(string value)
        {
            if (MatchesSimple(value))
            {
                return true;
            }
            if (this.MatchSimilarSpellings && MatchesSpelling(value))
            {
                return true;
            }
            return this.MatchSimilarSounds && MatchesPhonetic(value);
        }

        /// <summary>
        /// The value holds the search text, compared under the matching preferences.
        /// </summary>
        public bool MatchesSimple(string value)
        {
            if (string.IsNullOrEmpty(value) || IsEmpty)
            {
                return false;
            }
            return CultureInfo.CurrentCulture.CompareInfo.IndexOf(value, this.FilterText, GetCompareOptions()) >= 0;
        }

        /// <summary>
        /// The value holds the search text, or one of its words is at most one edit in four
        /// letters away from it.
        /// </summary>
        public bool MatchesSpelling(string value)
        {
            if (MatchesSimple(value))
            {
                return true;
            }
            if (string.IsNullOrEmpty(value) || IsEmpty)
            {
                return false;
            }
            string search = Normalize(this.FilterText);
            int allowed = Math.Max(1, search.Length / 4);
            return value.Split(WordSeparators, StringSplitOptions.RemoveEmptyEntries)
                .Any(word => EditDistance(Normalize(word), search) <= allowed);
        }

        /// <summary>
        /// A word of the value sounds like the search text: both have the same Soundex key.
        /// </summary>
        public bool MatchesPhonetic(string value)
        {
            if (string.IsNullOrEmpty(value) || IsEmpty)
            {
                return false;
            }
            string searchKey = Soundex.Encode(this.FilterText);
            if (string.IsNullOrEmpty(searchKey))
            {
                return false;
            }
            return value.Split(WordSeparators, StringSplitOptions.RemoveEmptyEntries)
                .Any(word => string.Equals(Soundex.Encode(word), searchKey, StringComparison.Ordinal));
        }

        /// <summary>
        /// The search text is the localized name of the value, or its name in the program.
        /// </summary>
        public bool MatchesEnum(Enum value, StringComparison comparison)
        {
            if (value == null || IsEmpty)
            {
                return false;
            }
            return string.Equals(this.FilterText, value.LocalizedValue(), comparison)
                || string.Equals(this.FilterText, value.ToString(), comparison);
        }

        protected CompareOptions GetCompareOptions()
        {
            CompareOptions options = CompareOptions.None;
            if (!this.MatchCase)
            {
                options |= CompareOptions.IgnoreCase;
            }
            if (!this.MatchDiacriticsSymbols)
            {
                options |= CompareOptions.IgnoreNonSpace;
            }
            if (!this.MatchKanaType)
            {
                options |= CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth;
            }
            if (!this.MatchSymbols)
            {
                options |= CompareOptions.IgnoreSymbols;
            }
            return options;
        }

        private string Normalize(string text)
        {
            return this.MatchCase ? text : text.ToLower(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Levenshtein distance: the fewest insertions, deletions and replacements that turn one
        /// text into the other.
        /// </summary>
        private static int EditDistance(string a, string b)
        {
            int[] previous = new int[b.Length + 1];
            int[] current = new int[b.Length + 1];
            for (int j = 0; j <= b.Length; j++)
            {
                previous[j] = j;
            }
            for (int i = 1; i <= a.Length; i++)
            {
                current[0] = i;
                for (int j = 1; j <= b.Length; j++)
                {
                    int cost = a[i - 1] == b[j - 1] ? 0 : 1;
                    current[j] = Math.Min(Math.Min(current[j - 1] + 1, previous[j] + 1), previous[j - 1] + cost);
                }
                int[] swap = previous;
                previous = current;
                current = swap;
            }
            return previous[b.Length];
        }
    }
}
