/*
 * Splits a full name into parts. A quoted nickname is removed first, then the text between the
 * first and last slash becomes the surname.
 */
using Localization3;
using StringExtensions;
using System;

#nullable disable
namespace NameParsing;

internal static class NameParser
{
  internal static void ParseFullName(
    string input,
    out string givenNames,
    out string surname,
    out string suffix,
    out string nickname)
  {
    givenNames = string.Empty;
    surname = string.Empty;
    suffix = string.Empty;
    nickname = string.Empty;
    if (string.IsNullOrWhiteSpace(input))
      return;
    int num1 = StringHelpers.IndexOfCharCompare(input, '"', StringComparison.Ordinal);
    int num2 = input.LastIndexOf('"');
    // Needs two quotes; with none or one, nothing is taken. Only the outermost quotes delimit, so
    // inner ones stay in the nickname.
    if (num2 > num1)
    {
      nickname = input.Substring(num1, num2 - num1 + 1).Trim(new char[1]
      {
        '"'
      }).Trim();
      string before = input.Substring(0, num1).Trim(new char[1]
      {
        '"'
      }).Trim();
      string after = input.Substring(num2, input.Length - num2).Trim('"').Trim();
      input = before + StringTable.cwao(19724) + after;
    }
    int num3 = StringHelpers.IndexOfCharCompare(input, '/', StringComparison.Ordinal);
    int num4 = input.LastIndexOf('/');
    // With fewer than two slashes, the whole input, untrimmed, becomes the given names.
    if (num4 <= num3)
    {
      givenNames = input;
      return;
    }
    surname = input.Substring(num3, num4 - num3 + 1).Trim(new char[1]
    {
      '/'
    }).Trim();
    string str1 = input.Substring(0, num3).Trim(new char[1]
    {
      '/'
    }).Trim();
    string str2 = input.Substring(num4, input.Length - num4).Trim(new char[1]
    {
      '/'
    }).Trim();
    // "A /B/ C" gives given A, surname B, suffix C. "/B/ C" instead makes C the given names.
    if (!string.IsNullOrEmpty(str1))
    {
      givenNames = str1;
      if (!string.IsNullOrEmpty(str2))
        suffix = str2;
    }
    else if (!string.IsNullOrEmpty(str2))
      givenNames = str2;
  }
}
