/*
 * Decides whether a FactItem stays visible by applying rejection checks in order (excluded code,
 * family items under display matching, non-family items under FamilyOnly), then passing survivors
 * when the base filter is empty or their display string matches.
 */
using System.Collections.Generic;
using Telvozo.MyFamilyTree;

namespace Telvozo.FamilyTree.Filters
{
  internal sealed class ExclusionFilter : Filter
  {
    private readonly List<string> excludedCodes;

    internal bool FamilyOnly { get; set; }

    internal bool UseDisplayMatch { get; set; }

    internal List<string> ExcludedCodes => excludedCodes;

    public override bool FilterCallback(object obj)
    {
      // A null object passes this cast and is rejected next; any other non-FactItem object makes
      // the cast throw.
      FactItem factItem = (FactItem) obj;
      if (factItem == null)
        return false;
      if (factItem.CanExclude && ExcludedCodes.Contains(factItem.ExcludeCode))
        return false;
      if (UseDisplayMatch && factItem.IsFamily)
        return false;
      if (FamilyOnly && !factItem.IsFamily)
        return false;
      if (IsEmpty)
        return true;
      return MatchesSimple(factItem.DisplayString);
    }

    public ExclusionFilter()
    {
      excludedCodes = new List<string>();
    }
  }
}
