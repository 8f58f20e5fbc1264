/*
 * Builds and merges fact lists. AddSplitFacts breaks a fact whose details hold key-value lines
 * into separately tagged facts. MergeFact folds a source fact into a target, and ParseWebsite
 * cleans website text for it. MergeFact returns a counter that the caller passes back on its next
 * call.
 */
using Telvozo.MyFamilyTree;
using CollectionUtilities;
using Localization3;
using pb;
using StringExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

#nullable disable
namespace FactMerging;

internal class FactMerger
{
  internal static void AddSplitFacts(List<Fact> facts, Fact fact)
  {
    // A null result keeps the fact whole. Otherwise the original is not added; instead up to five
    // new facts are added in this fixed order, one per known key, each with its own tag. Absent or
    // blank values are skipped, so an empty dictionary adds nothing.
    Dictionary<string, string> details = ConfigReader.SplitKeyValueLines(fact.Details, StringTable.cwao(41302));
    if (details == null)
    {
      facts.Add(fact);
    }
    else
    {
      string str1;
      if (details.TryGetValue(StringTable.cwao(41314), out str1) && !string.IsNullOrWhiteSpace(str1))
      {
        Fact fact1 = new Fact();
        fact1.Tag = StringTable.cwao(37326);
        fact1.Details = str1;
        facts.Add(fact1);
      }
      string str2;
      if (details.TryGetValue(StringTable.cwao(41330), out str2) && !string.IsNullOrWhiteSpace(str2))
      {
        Fact fact2 = new Fact();
        fact2.Tag = StringTable.cwao(37352);
        fact2.Details = str2;
        facts.Add(fact2);
      }
      string str3;
      if (details.TryGetValue(StringTable.cwao(41346), out str3) && !string.IsNullOrWhiteSpace(str3))
      {
        Fact fact3 = new Fact();
        fact3.Tag = StringTable.cwao(37378);
        fact3.Details = str3;
        facts.Add(fact3);
      }
      string str4;
      if (details.TryGetValue(StringTable.cwao(41358), out str4) && !string.IsNullOrWhiteSpace(str4))
      {
        Fact fact4 = new Fact();
        fact4.Tag = StringTable.cwao(37410);
        fact4.Details = str4;
        facts.Add(fact4);
      }
      string str5;
      if (details.TryGetValue(StringTable.cwao(41370), out str5) && !string.IsNullOrWhiteSpace(str5))
      {
        Fact fact5 = new Fact();
        fact5.Tag = StringTable.cwao(37302);
        fact5.Details = str5;
        facts.Add(fact5);
      }
    }
  }

  internal static int MergeFact(List<Fact> facts, Fact source, Fact target, int factCounter)
  {
    if (!string.IsNullOrWhiteSpace(source.Address.Details))
    {
      // The counter tracks sources with address details already merged. The first one extends the
      // target's ids and overwrites its address details and date; later ones go to facts unmerged.
      if (factCounter == 0)
      {
        global::CollectionUtilities.CollectionExtensions.AddRange<CustomUniqueId>(target.CustomIds, source.CustomIds);
        target.Address.Details = source.Address.Details;
        target.FactDate = source.FactDate;
        ++factCounter;
      }
      else
        facts.Add(source);
    }
    else
    {
      // Without address details, only the ids and contact fields are combined, target value first,
      // and the counter is left unchanged.
      global::CollectionUtilities.CollectionExtensions.AddRange<CustomUniqueId>(target.CustomIds, source.CustomIds);
      target.Address.Phone = StringHelpers.JoinNonBlankValues(StringTable.cwao(20150), new string[2]
      {
        target.Address.Phone,
        source.Address.Phone
      });
      target.Address.Fax = StringHelpers.JoinNonBlankValues(StringTable.cwao(20150), new string[2]
      {
        target.Address.Fax,
        source.Address.Fax
      });
      target.Address.Email = StringHelpers.JoinNonBlankValues(StringTable.cwao(20150), new string[2]
      {
        target.Address.Email,
        source.Address.Email
      });
      target.Address.Website = StringHelpers.JoinNonBlankValues(StringTable.cwao(20150), new string[2]
      {
        target.Address.Website,
        ParseWebsite(source.Address.Website)
      });
    }
    return factCounter;
  }

  internal static string ParseWebsite(string text)
  {
    // Keeps the last piece after splitting on ':' and ' ', then decodes it. "Web: a%20b" splits
    // into "Web", "" and "a%20b" and returns "a b". Null gives an empty string.
    string text1 = (text != null ? text.Split(new char[2]
    {
      ':',
      ' '
    }).LastOrDefault<string>() : (string) null) ?? string.Empty;
    return WebUtility.UrlDecode(text1);
  }
}
