/*
 * Flags as primary the first fact whose tag matches the given value case-insensitively; when no
 * fact matches, nothing changes.
 */
using System;
using System.Collections.Generic;
using Telvozo.MyFamilyTree;
using System.Linq;
using Telvozo.Authentication;

namespace Telvozo.Watchers
{
    internal partial class UtilsCodeWatcher
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void VisitFilter(IEnumerable<Fact> def, object second)
        {
            // FirstOrDefault stops at the first match, so only one fact is flagged even when
            // several share the tag.
            var fact = def.FirstOrDefault(delegate(Fact t)
            {
                var tag1 = t.Tag;
                // The second argument must be a string or null; any other type makes this cast
                // throw.
                var tag0 = (string)second;
                return string.Equals(tag1, tag0, StringComparison.OrdinalIgnoreCase);
            });
            if (fact != null)
            {
                fact.IsPrimary = true;
            }
        }
    }
}
