/*
 * Decides which items a list shows: only Person objects can pass, and the rest pass on empty
 * filter text or when any full name matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
  public sealed class FactWitnessFilter : Filter
  {
    readonly List<string> persons;
    internal List<string> Persons => persons;
#pragma warning disable 1591
    public override bool FilterCallback(object item)
    {
      var person = item as Person;
      if (person != null)
      {
        // The exclusion list is checked before IsEmpty, so listed people stay hidden even with no
        // filter text.
        if (persons.Contains(person.Id))
          return false;
        else if (IsEmpty)
          return true;
        else
          foreach (var name in person.Names.Names)
            if (Matches(name.FullNamesFullSurname))
              return true;
        return false;
      }
      return false;
    }
  }
}
