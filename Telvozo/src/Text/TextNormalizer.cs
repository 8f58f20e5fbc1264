/*
 * Cleans text with Unicode composition, sharp-s folding and optional collapsing of whitespace
 * runs. It reuses one string builder per thread.
 */
using System;
using System.Text;

namespace Text
{
  abstract class TextNormalizer
  {
    /// <summary>
    /// Each thread gets its own builder, which is created on first use and cleared on each later
    /// call.
    /// </summary>
    [ThreadStatic]
    static StringBuilder m_builder;

    internal static string CollapseWhitespace(object text, bool trimPipes, bool escapeQuotes = false)
    {
      if (m_builder is null)
      {
        m_builder = new();
      }
      else
      {
        m_builder.Clear();
      }

      var wasWhiteSpace = trimPipes;
      for (var i = 0; i < ((string)text).Length; i++)
      {
        var currentIsWhiteSpace = char.IsWhiteSpace(((string)text)[i]);
        var nextIsWhiteSpace = i + 1 < ((string)text).Length && char.IsWhiteSpace(((string)text)[i + 1]);
        // A whitespace character followed by another is replaced by nothing or by a quote, so only
        // the last one in a run survives; with trimPipes, whitespace at index 0 is also dropped.
        // For example, "a  b" with escapeQuotes true becomes "a b".
        if (i == 0 && wasWhiteSpace && currentIsWhiteSpace || currentIsWhiteSpace && nextIsWhiteSpace)
        {
          m_builder.Append(escapeQuotes ? "" : "\"");
          wasWhiteSpace = true;
          continue;
        }

        m_builder.Append(((string)text)[i]);
        wasWhiteSpace = currentIsWhiteSpace;
      }

      return m_builder.ToString();
    }

    internal static string NormalizeText(object text, bool trimPipes, bool collapseWhitespace)
    {
      if (string.IsNullOrEmpty((string)text))
      {
        return null;
      }

      text = ((string)text).Normalize(NormalizationForm.FormC);
      text = ((string)text).Replace("\"\"", "");
      // Both sharp-s forms end up as "ss", so "Straße" becomes "Strasse".
      text = ((string)text).Replace("ẞ", "ß");
      text = ((string)text).Replace("ß", "ss");
      if (collapseWhitespace)
        text = CollapseWhitespace(text, trimPipes, true);
      return (string)text;
    }

    internal static string NullIfEmpty(object text)
    {
      // Every double quote is removed, so an input made only of quotes returns an empty string
      // rather than null.
      if (!string.IsNullOrEmpty((string)text))
        return ((string)text).Replace("\"", "");
      return null;
    }
  }
}
