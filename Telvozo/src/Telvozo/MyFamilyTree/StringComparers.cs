using System;
using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The shared text comparers of the record comparers, the merge matchers, the name matching
    /// and sorting. Each stands under the names its callers use.
    /// </summary>
    internal abstract class StringComparers
    {
        /// <summary>
        /// Exact text: same characters, same case.
        /// </summary>
        internal static readonly OrdinalStringComparer Ordinal = new OrdinalStringComparer(false);

        /// <summary>
        /// Same characters, case ignored.
        /// </summary>
        internal static readonly OrdinalStringComparer OrdinalIgnoreCase = new OrdinalStringComparer(true);

        internal static OrdinalStringComparer OrdIgnoreCase => OrdinalIgnoreCase;

        internal static OrdinalStringComparer AsciiCaseInsensitive => OrdinalIgnoreCase;

        /// <summary>
        /// File names, which Windows compares without regard to case.
        /// </summary>
        internal static OrdinalStringComparer FileNameComparer => OrdinalIgnoreCase;

        /// <summary>
        /// The family id, a hash that must match exactly.
        /// </summary>
        internal static OrdinalStringComparer Family => Ordinal;

        /// <summary>
        /// Letters and digits only, without diacritics and case.
        /// </summary>
        internal static readonly FilterStringComparer NameFilter = new FilterStringComparer();

        /// <summary>
        /// Spacing and case evened out.
        /// </summary>
        internal static readonly FilterStringComparer SpaceAndCaseHandling = new FilterStringComparer(FilterStringComparer.FilterKind.SpaceAndCase);

        /// <summary>
        /// Spacing and case evened out and a leading article dropped, for titles.
        /// </summary>
        internal static readonly FilterStringComparer Articles = new FilterStringComparer(FilterStringComparer.FilterKind.Articles);

        /// <summary>
        /// The order of the current culture, for sorted lists.
        /// </summary>
        internal static StringComparer Sorting => StringComparer.CurrentCulture;

        internal static OrdinalStringComparer xww() => Ordinal;

        internal static OrdinalStringComparer GetOrdinal() => Ordinal;

        internal static OrdinalStringComparer GetOrdinalComparer() => Ordinal;

        internal static OrdinalStringComparer OrdinalCaseSensitive() => Ordinal;

        internal static FilterStringComparer GetFilterComparer() => NameFilter;

        internal static IComparer<string> GetComparer() => Sorting;
    }
}
