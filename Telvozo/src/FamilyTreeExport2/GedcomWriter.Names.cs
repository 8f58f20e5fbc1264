/*
 * Writes one personal name as a block of leveled tag and value lines. WriteName first builds a
 * full display string from eight name parts and stops if that string is blank. Otherwise it writes
 * that string at the given level, then a name-type sub-record chosen by NameType, then one line
 * for each nonblank name piece through WriteField. After that it writes each translation with its
 * lists of pieces, and finally citations, notes and privacy one level deeper. Tags and labels come
 * by number from LookupText or StringTable.cwao, and lines are written in the order of these
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Localization3;
using StringExtensions;

namespace FamilyTreeExport2 {
    internal partial class GedcomWriter : IDisposable {
        /// <summary>
        /// A null name writes nothing. The level argument is the level of the main name line;
        /// pieces go one level below it and their type labels two levels below.
        /// </summary>
        private void WriteName(Telvozo.MyFamilyTree.Name name, int level) {
            string fullName;
            char separator;
            Telvozo.MyFamilyTree.NameType nameType;
            if (name == null)
                return;
            string surnames;
            surnames = string.Empty;
            if (string.IsNullOrWhiteSpace(name.Surname) == false) {
                // The surname is wrapped between two copies of the same looked-up text, and only
                // when it is not whitespace, so a surname "Meyer" becomes that text, "Meyer", that
                // text.
                surnames = surnames + (string)LookupText(54246) + name.Surname + (string)LookupText(54246);
            }
            separator = ' ';
            string separatorText = separator.ToString();
            // The array order fixes the word order of the full name: prefix, given names, call
            // name, patronymic, matronymic, surname prefix, wrapped surname, suffix, joined with
            // single spaces.
            string[] nameParts = new string[8];
            nameParts[0] = (string)GetNamePrefix(name);
            nameParts[1] = (string)GetNameGivenNames(name);
            nameParts[2] = (string)GetNameCallName(name);
            nameParts[3] = name.Patronymic;
            nameParts[4] = name.Matronymic;
            nameParts[5] = name.SurnamePrefix;
            nameParts[6] = surnames;
            nameParts[7] = name.Suffix;
            fullName = (string)GetNameFormatted(StringHelpers.JoinNonBlankValues(separatorText, nameParts));
            // A blank full name ends the method here, so no type, piece, translation, citation,
            // note or privacy line is written for it either.
            if (IsBlank(fullName))
                return;
            WriteNamedValue(level, (string)LookupText(46008), fullName, false, null);
            nameType = name.NameType;
            // The first six types write their upper-cased enum name directly as the type value,
            // for example Maiden gives "MAIDEN". The next three write a fixed looked-up value and
            // put their upper-cased name one level deeper. Any NameType not listed writes no type
            // line.
            switch (nameType) {
                case Telvozo.MyFamilyTree.NameType.Aka:
                case Telvozo.MyFamilyTree.NameType.Birth:
                case Telvozo.MyFamilyTree.NameType.Immigrant:
                case Telvozo.MyFamilyTree.NameType.Maiden:
                case Telvozo.MyFamilyTree.NameType.Married:
                case Telvozo.MyFamilyTree.NameType.Professional:
                    WriteNamedValue(level + 1, (string)LookupText(46938), name.NameType.ToString().ToUpperInvariant(), false, null);
                    break;
                case Telvozo.MyFamilyTree.NameType.FormerSurname:
                case Telvozo.MyFamilyTree.NameType.Nick:
                case Telvozo.MyFamilyTree.NameType.Religious:
                    WriteNamedValue(level + 1, (string)LookupText(46938), (string)LookupText(39032), false, null);
                    WriteNamedValue(level + 2, (string)LookupText(53384), name.NameType.ToString().ToUpperInvariant(), false, null);
                    break;
                case Telvozo.MyFamilyTree.NameType.Custom:
                    // Custom uses the same fixed type value as the three cases above, but takes
                    // the deeper line's text from GetNameCustomNameType instead of the enum name.
                    WriteNamedValue(level + 1, (string)LookupText(46938), StringTable.cwao(39032), false, null);
                    WriteNamedValue(level + 2, (string)LookupText(53384), (string)GetNameCustomNameType(name), false, null);
                    break;
            }
            // Each WriteField call below skips its piece when blank, so only filled pieces produce
            // lines.
            WriteField(level, (string)GetNamePrefix(name), (string)LookupText(46984));
            string givenNames = (string)GetNameGivenNames(name);
            // Contains runs on the trimmed text, and Trim removes U+2005 because it counts as
            // whitespace, so only an interior U+2005 leads to the split.
            bool hasSpecialSpace = givenNames != null && StringHelpers.Contains(givenNames.Trim(), '\u2005', StringComparison.Ordinal);
            if (!hasSpecialSpace) {
                WriteField(level, (string)FormatName(givenNames), (string)LookupText(46996));
            } else {
                // The split is on the first U+2005 and gives at most two parts. For example,
                // "Anna Maria" U+2005 "Luise" gives "Anna Maria" and "Luise", each with its own
                // type label.
                string[] givenNameParts = givenNames.Trim().Split(new char[] { '\u2005' }, 2).Select(part => part.Trim()).ToArray();
                if (givenNameParts.Length == 2) {
                    // Both parts use the given-name tag and differ only in their type labels.
                    WriteField(level, (string)FormatName(givenNameParts[0]), (string)LookupText(46996), StringTable.cwao(54252));
                    WriteField(level, (string)FormatName(givenNameParts[1]), StringTable.cwao(46996), (string)LookupText(54268));
                } else {
                    // With no U+2005 inside, the given names cannot be divided, so name.Names is
                    // written as one field with the first part's type label.
                    WriteField(level, (string)FormatName(name.Names), (string)LookupText(46996), (string)LookupText(54252));
                }
            }
            // The call name is written under the given-name tag as well and is told apart by its
            // own type label.
            WriteField(level, (string)GetNameCallName(name), (string)LookupText(46996), (string)LookupText(54286));
            WriteField(level, name.SurnamePrefix, (string)LookupText(47020));
            WriteField(level, name.Surname, (string)LookupText(47032));
            // Patronymic and matronymic share the surname tag and are told apart from the plain
            // surname only by their type labels.
            WriteField(level, name.Patronymic, (string)LookupText(47032), (string)LookupText(54306));
            WriteField(level, name.Matronymic, StringTable.cwao(47032), (string)LookupText(54332));
            WriteField(level, name.Suffix, (string)LookupText(47044));
            WriteField(level, name.Nickname, (string)LookupText(47008));
            IEnumerator<Telvozo.MyFamilyTree.NameTranslation> translations = default;
            try {
                // Each translation writes its name at the name's own level and its language one
                // level deeper. Then come six lists at that deeper level in fixed order: prefixes,
                // given names, nicknames, surname prefixes, surnames and suffixes. Unlike
                // WriteField, these list items are written without a blank check.
                translations = name.Translations.GetEnumerator();
                while (translations.MoveNext()) {
                    Telvozo.MyFamilyTree.NameTranslation translation;
                    translation = translations.Current;
                    WriteNamedValue(level, StringTable.cwao(53514), (string)GetNameTranslationName(translation), false, null);
                    WriteNonEmptyText(level + 1, (string)GetNameTranslationLanguage(translation));
                    IEnumerator<string> prefixes = default;
                    try {
                        prefixes = translation.Prefixes.GetEnumerator();
                        while (prefixes.MoveNext()) {
                            string prefix;
                            prefix = prefixes.Current;
                            WriteNamedValue(level + 1, (string)LookupText(46984), prefix, false, null);
                        }
                    }
                    finally  {
                        // The try/finally pairs dispose every enumerator even when a write throws
                        // partway through, as a foreach loop would.
                        if (prefixes != null)
                            prefixes.Dispose();
                    }
                    IEnumerator<string> names = default;
                    try {
                        names = translation.Names.GetEnumerator();
                        while (names.MoveNext()) {
                            string givenName;
                            givenName = names.Current;
                            WriteNamedValue(level + 1, (string)LookupText(46996), givenName, false, null);
                        }
                    }
                    finally  {
                        if (names != null)
                            names.Dispose();
                    }
                    IEnumerator<string> nicknames = default;
                    try {
                        nicknames = translation.Nicknames.GetEnumerator();
                        while (nicknames.MoveNext()) {
                            string nickname;
                            nickname = nicknames.Current;
                            WriteNamedValue(level + 1, (string)LookupText(47008), nickname, false, null);
                        }
                    }
                    finally  {
                        if (nicknames != null)
                            nicknames.Dispose();
                    }
                    IEnumerator<string> surnamePrefixes = default;
                    try {
                        surnamePrefixes = translation.SurnamePrefixes.GetEnumerator();
                        while (surnamePrefixes.MoveNext()) {
                            string surnamePrefix;
                            surnamePrefix = surnamePrefixes.Current;
                            WriteNamedValue(level + 1, (string)LookupText(47020), surnamePrefix, false, null);
                        }
                    }
                    finally  {
                        if (surnamePrefixes != null)
                            surnamePrefixes.Dispose();
                    }
                    IEnumerator<string> translatedSurnames = default;
                    try {
                        translatedSurnames = translation.Surnames.GetEnumerator();
                        while (translatedSurnames.MoveNext()) {
                            string surname;
                            surname = translatedSurnames.Current;
                            WriteNamedValue(level + 1, (string)LookupText(47032), surname, false, null);
                        }
                    }
                    finally  {
                        if (translatedSurnames != null)
                            translatedSurnames.Dispose();
                    }
                    IEnumerator<string> suffixes = default;
                    try {
                        suffixes = translation.Suffixes.GetEnumerator();
                        while (suffixes.MoveNext()) {
                            string suffix;
                            suffix = suffixes.Current;
                            WriteNamedValue(level + 1, StringTable.cwao(47044), suffix, false, null);
                        }
                    }
                    finally  {
                        if (suffixes != null)
                            suffixes.Dispose();
                    }
                }
            }
            finally  {
                if (translations != null)
                    translations.Dispose();
            }
            // Citations, notes and privacy sit one level below the name line and follow all pieces
            // and translations.
            WriteCitations(level + 1, name.Citations);
            WriteNoteCollection(level + 1, name.Notes);
            WritePrivacy(level + 1, name.Privacy, (string)LookupText(54358));
        }
        /// <summary>
        /// Writes a nonblank value through GetNameFormatted one level below the given level, and
        /// its type label one level further down only when typeValue has non-whitespace text. For a
        /// name at level 1, the surname goes at level 2 and a patronymic's type label at level 3.
        /// </summary>
        private void WriteField(int level, string value, string tag, string typeValue = null) {
            if (IsBlank(value))
                return;
            WriteNamedValue(level + 1, tag, (string)GetNameFormatted(value), false, null);
            if (!string.IsNullOrWhiteSpace(typeValue))
                WriteNamedValue(level + 2, (string)LookupText(54372), typeValue, false, null);
        }
    }
}
