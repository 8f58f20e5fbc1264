using System;

using Core.Contexts;

namespace Localization
{
  /// <summary>
  /// Common GEDCOM Parser.
  /// </summary>
  internal class LocalizedTagParser : SpacedTextParser
  {
    #region

    /// <summary>
    /// Used Language.
    /// </summary>
    internal string Language { get; set; }

    /// <summary>
    /// Parse a GedCom string and get the tag.
    /// </summary>
    /// <param name="input">Input string.</param>
    /// <returns>True, if the tag was found.</returns>
    public override bool Parse( string input )
    {
      if ( base.Parse( input ) )
      {
        // Language must be set before parsing. The suffix check is ordinal, so case must match
        // exactly.
        if ( Tag.EndsWith( Language, StringComparison.Ordinal ) )
        {
          // remove the language token from the tag
          Tag = Tag.Substring( 0, Tag.Length - Language.Length );
        }
        // A parsed line reports success whether or not the language suffix was present.
        return true;
      }

      // no tag found
      return false;
    }

    #endregion
  }
}
