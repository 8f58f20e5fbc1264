/*
 * Builds display text for a collection of citations. FormatCitations walks the collection and
 * formats each citation through FormatCitation, passing along the source collection used for
 * lookups. It then joins the results into one string with a localized format and a counter that
 * starts at 1. FormatCitation prefers a citation's custom reference; otherwise it looks up the
 * cited source and assembles the source's fields with the citation's page.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Collections.ObjectModel;
using System.Windows;
using Localization3;
using Telvozo.MyFamilyTree;

#pragma warning disable CS0664
#pragma warning disable CS0219
#pragma warning disable CS0618

namespace CitationFormatting
{
  internal class CitationFormatter
  {

    internal static string FormatCitations(object a, ObservableCollectionBase<Source> b)
    {
      string Result = string.Empty;
      int result = 1;
      ObservableCollection<Citation> citations = a == null ? null : ((CitationCollection)a).Citations;
      if (citations == null)
      {
        return string.Empty;
      }
      using (IEnumerator<Citation> enumerator = ((CitationCollection)a).Citations.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          string text = FormatCitation(enumerator.Current, b);
          // A collection holding exactly one citation returns that citation's text alone, without
          // the counter format.
          if (((CitationCollection)a).Count == 1)
          {
            return text;
          }
          else
          {
            string result3 = Result;
            CultureInfo currentCulture = CultureInfo.CurrentCulture;
            string format = StringTable.cwao(19982);
            object[] obj = new object[2]
            {
              result,
              text
            };
            Result = result3 + string.Format(currentCulture, format, obj);
            // The counter goes up by one per citation, so a second citation is formatted with 2.
            result = checked(result + 1);
          }
        }
        return Result;
      }
    }
    internal static string FormatCitation(object a, ObservableCollectionBase<Source> b)
    {
      if (a is null)
      {
        return string.Empty;
      }

      if (!string.IsNullOrWhiteSpace(((Citation)a).CustomReference))
      {
        return ((Citation)a).CustomReference;
      }
      // An empty source key or an unmatched source gives an empty result for this citation.
      Source source = string.IsNullOrEmpty(((Citation)a).Source) ? null : b.Find(((Citation)a).Source, null);
      if (source is null)
      {
        return string.Empty;
      }

      // Each separator is added only when its neighbouring field is non-blank, so missing fields
      // leave no stray separators. Trim removes leftover edge whitespace.
      string text = string.Format(CultureInfo.CurrentCulture, StringTable.cwao(258024), source.Author, string.IsNullOrWhiteSpace(source.Author) ? string.Empty : StringTable.cwao(39638), source.Title, string.IsNullOrWhiteSpace(source.Publisher) ? string.Empty : StringTable.cwao(258076), source.Publisher, string.IsNullOrWhiteSpace(source.Publisher) ? string.Empty : StringTable.cwao(258084), string.IsNullOrWhiteSpace(((Citation)a).Page) ? string.Empty : StringTable.cwao(39638), ((Citation)a).Page).Trim();
      // The terminator is appended only to non-empty text that lacks it, so it is never doubled.
      if (((text.Length > 0) & (checked(text.EndsWith(StringTable.cwao(9712), false, CultureInfo.CurrentCulture) ^ true))))
      {
        text += StringTable.cwao(9712);
      }

      return text;
    }
    public CitationFormatter()
    {
    }
  }
}
