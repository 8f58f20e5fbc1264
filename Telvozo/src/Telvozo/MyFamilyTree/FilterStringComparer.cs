using System;
using System.Globalization;
using System.Text;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Compares text by what is left once it is filtered: letters and digits only, without their
    /// diacritics and case, so "O'Brien" equals "obrien" and "Müller" equals "Muller". Optionally
    /// only the spacing and case are evened out, or a leading article is dropped as well. A null
    /// text counts as empty.
    /// </summary>
    internal sealed class FilterStringComparer : StringComparer
    {
        internal enum FilterKind
        {
            LettersAndDigits,
            SpaceAndCase,
            Articles
        }

        private static readonly string[] LeadingArticles = new string[] { "the ", "a ", "an " };

        private readonly FilterKind kind;

        internal FilterStringComparer(FilterKind kind = FilterKind.LettersAndDigits)
        {
            this.kind = kind;
        }

        public override int Compare(string x, string y) => string.CompareOrdinal(Filter(x), Filter(y));

        public override bool Equals(string x, string y) => string.Equals(Filter(x), Filter(y), StringComparison.Ordinal);

        public override int GetHashCode(string obj) => StringComparer.Ordinal.GetHashCode(Filter(obj));

        private string Filter(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            string spaced = CollapseSpaces(text).ToLowerInvariant();
            if (this.kind == FilterKind.SpaceAndCase)
            {
                return spaced;
            }
            if (this.kind == FilterKind.Articles)
            {
                foreach (string article in LeadingArticles)
                {
                    if (spaced.StartsWith(article, StringComparison.Ordinal))
                    {
                        return spaced.Substring(article.Length);
                    }
                }
                return spaced;
            }
            StringBuilder filtered = new StringBuilder(spaced.Length);
            foreach (char c in spaced.Normalize(NormalizationForm.FormD))
            {
                if (char.IsLetterOrDigit(c))
                {
                    filtered.Append(c);
                }
            }
            return filtered.ToString();
        }

        private static string CollapseSpaces(string text)
        {
            return string.Join(" ", text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
