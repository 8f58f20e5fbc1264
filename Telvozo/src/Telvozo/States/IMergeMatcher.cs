/*
 * Ranks how well two values match; contravariant T lets broader matchers serve narrower types.
 */
using Telvozo.MyFamilyTree;

namespace Telvozo.States
{
    internal interface IMergeMatcher<in T>
    {
        MergeMatch GetMatchRank(T a, T b);

    }
}
