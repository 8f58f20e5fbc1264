/*
 * Chooses spell-check languages and a lexicon path from the current dictionary setting, and keeps
 * the user's custom word list in settings in step with a text file under Documents. Every method
 * branches the same way: when OSInfo reports Windows 8.1 and DotNetInfo reports .NET 4.6.1 or
 * later, languages come from the installed keyboard layouts and a text box's SpellCheck loads the
 * custom file; otherwise a fixed set of German, French and en-US/en-001 parents is used. The add,
 * remove and clear methods edit the settings collection and then call CreateCustomDictionary to
 * rewrite the file. Writing the file and loading it into a spell checker take the same named
 * mutex, so the two never overlap.
 */
using Telvozo.MyFamilyTreeLocalization;
using Microsoft.Win32;
using Properties = Telvozo.MyFamilyTree.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telvozo.MyFamilyTree
{
    sealed class DictionaryManager
    {
        /// <summary>
        /// Created on the first read of Instance and reused afterwards.
        /// </summary>
        private static DictionaryManager _instance;
        /// <summary>
        /// Built once by InitializeSpellCheckLanguages and never reset, so layouts installed later
        /// appear only after a restart.
        /// </summary>
        private static ReadOnlyCollection<CultureInfoViewModel> _dictionaries;
        /// <summary>
        /// Resolved once when the type initializes, and shared by the file writer and by
        /// AddCustomDictionary.
        /// </summary>
        private static readonly string _customDictionaryPath = FoldersManager.Documents(@"MyFamilyTree\CustomDictionary.txt");

        internal static DictionaryManager Instance => _instance ?? (_instance = new DictionaryManager());

        private DictionaryManager()
        {
        }

        internal string Dictionary
        {
            get
            {
                // When IsHyphenatorAvailable is true, callers get an empty string instead of a
                // lexicon path.
                if (IsHyphenatorAvailable)
                    return String.Empty;

                // Use language-specific spell checking dictionary if available
                string language = Properties.Settings.Default.CurrentDictionary.Name;

                // For a current dictionary named "de-DE", this gives
                // <ApplicationDirectory>\de-DE\de-DE.lex.bin.
                return Path.Combine(FoldersManager.ApplicationDirectory, language, language + ".lex.bin");
            }
        }

        public static ReadOnlyCollection<CultureInfoViewModel> AvailableDictionaries => _dictionaries ?? (_dictionaries = InitializeSpellCheckLanguages());

        internal static bool IsUSEnglish
        {
            get
            {
                CultureInfo culture = Properties.Settings.Default.CurrentDictionary;
                // Matches on the parent culture's name, not the culture's own name, using an
                // ordinal prefix test.
                return culture.Parent.Name.StartsWith("en-001", StringComparison.Ordinal) || culture.Parent.Name.StartsWith("en-US", StringComparison.Ordinal);
            }
        }

        internal static bool IsHyphenatorAvailable
        {
            get
            {
                CultureInfo dictLang = Properties.Settings.Default.CurrentDictionary;

                if (OSInfo.RunningOnWin81() == true && DotNetInfo.IsNet461OrLater == true)
                {
                    var supportedLanguages = new List<string>();
                    // Passing 0 and null returns only the layout count. The second call fills an
                    // array of that size.
                    int languageCount = Telvozo.States.StubCodeState.GetKeyboardLayoutList(0, null);
                    var languages = new IntPtr[languageCount];
                    Telvozo.States.StubCodeState.GetKeyboardLayoutList(languageCount, languages);

                    foreach (var language in languages)
                    {
                        try
                        {
                            // The low 16 bits of a layout handle hold its language identifier. For
                            // example, a handle whose low word is 0x0407 gives de-DE, whose parent
                            // is "de". Values that CultureInfo rejects throw and are skipped.
                            supportedLanguages.Add(new CultureInfo(unchecked((int)language) & UInt16.MaxValue).Parent.Name);
                        }
                        // ReSharper disable once EmptyGeneralCatchClause
                        catch
                        {
                        }
                    }

                    return CultureInfo.GetCultures(CultureTypes.SpecificCultures).Any(i => supportedLanguages.Contains(i.Parent.Name));
                }

                // These four prefixes match the else branch of InitializeSpellCheckLanguages.
                // Change both together.
                return dictLang.Parent.Name.StartsWith("de", StringComparison.Ordinal) || dictLang.Parent.Name.StartsWith("fr", StringComparison.Ordinal) || dictLang.Parent.Name.StartsWith("en-001", StringComparison.Ordinal) || dictLang.Parent.Name.StartsWith("en-US", StringComparison.Ordinal);
            }
        }

        private static ReadOnlyCollection<CultureInfoViewModel> InitializeSpellCheckLanguages()
        {
            var languageInformation = new List<CultureInfoViewModel>();
            if (OSInfo.RunningOnWin81() && DotNetInfo.IsNet461OrLater)
            {
                var supportedLanguages = new List<string>();
                int languageCount = Telvozo.States.StubCodeState.GetKeyboardLayoutList(0, null);
                var languages = new IntPtr[languageCount];

                Telvozo.States.StubCodeState.GetKeyboardLayoutList(languageCount, languages);

                foreach (var language in languages)
                {
                    try
                    {
                        supportedLanguages.Add(new CultureInfo(unchecked((int)language) & UInt16.MaxValue).Parent.Name);
                    }
                    // ReSharper disable once EmptyGeneralCatchClause
                    catch
                    {
                    }
                }

                // Adds every specific culture whose parent matches an installed layout's parent. A
                // single de-DE layout therefore adds de-AT, de-CH and the other German cultures
                // too.
                languageInformation.AddRange(CultureInfo.GetCultures(CultureTypes.SpecificCultures).Where(i => supportedLanguages.Contains(i.Parent.Name)).Select(c => new CultureInfoViewModel { CultureInfo = c, }));
            }
            else
            {
                List<CultureInfoViewModel> specificCultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures).Where(i => i.Parent.Name.StartsWith("de", StringComparison.Ordinal) || i.Parent.Name.StartsWith("fr", StringComparison.Ordinal) || i.Parent.Name.StartsWith("en-US", StringComparison.Ordinal) || i.Parent.Name.StartsWith("en-001", StringComparison.Ordinal)).Select(c => new CultureInfoViewModel { CultureInfo = c }).ToList();

                languageInformation.AddRange(specificCultures);
            }

            // Removes duplicates as CultureInfoViewModel's equality defines them, then rebuilds
            // the list ordered by NativeName and wraps it read-only.
            var cleanLanguages = languageInformation.Distinct().ToList();
            languageInformation.Clear();
            languageInformation.AddRange(cleanLanguages.OrderBy(cultures => cultures.CultureInfo.NativeName).ToList());
            return languageInformation.AsReadOnly();
        }

        /// <summary>
        /// textBox is typed object, so anything that is not a TextBoxBase throws
        /// InvalidCastException at the cast below.
        /// </summary>
        internal static void AddCustomDictionary(object textBox)
        {
            if (textBox == null)
                return;

            if (DotNetInfo.IsNet461OrLater == true && OSInfo.RunningOnWin81() == true)
            {
                System.Windows.Controls.SpellCheck spellChecker = ((TextBoxBase)textBox).SpellCheck;

                // Spell checking is switched off while the custom list is cleared and switched
                // back on afterwards, so it ends enabled.
                spellChecker.IsEnabled = false;
                // Get the SpellCheck custom dictionary to edit.
                spellChecker.CustomDictionaries.Clear();
                spellChecker.IsEnabled = true;

                // Uses the same mutex name as CreateCustomDictionary, so the file is not loaded
                // while it is being rewritten. Timeout.Infinite waits with no limit.
                using (var mutexLock = new MutexLock(@"81b80bcb4e39449abf7a638a49d5ffb8\0001", Timeout.Infinite))
                {
                    if (File.Exists(_customDictionaryPath))
                    {
                        var dictionaryUriFilePath = new Uri(_customDictionaryPath);
                        try
                        {
                            // If loading fails, the error is logged and the text box keeps spell
                            // checking without the custom words.
                            spellChecker.CustomDictionaries.Add(dictionaryUriFilePath);
                        }
                        catch (Exception ex)
                        {
                            Logger.Log(ex, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A null word passes the cast and is then rejected. A non-string throws at the cast. The
        /// settings list is created even when the word is rejected.
        /// </summary>
        internal static void AddToCustomDictionary(object word)
        {
            // If there is no list, then create a new one.
            if (Properties.Settings.Default.CustomDictionary == null)
                Properties.Settings.Default.CustomDictionary = new ObservableCollection<string>();

            ObservableCollection<string> customDictionary = Properties.Settings.Default.CustomDictionary;

            // If the word is empty, then return.
            if (string.IsNullOrWhiteSpace((string)word)) return;

            // If the word is not already in the custom dictionary, 
            // then add it. Otherwise, return.
            if (customDictionary.Contains((string)word))
                return;
            
            // Contains uses string equality, which is case-sensitive, so "Smith" and "smith" are
            // kept as two entries.
            customDictionary.Add((string)word);

            // Sort the custom dictionary and save the results.
            Properties.Settings.Default.CustomDictionary = new ObservableCollection<string>(customDictionary.OrderBy(c => c));
            // The sorted list replaces the settings collection with a new instance, so code
            // holding the old one no longer sees changes. For example, ["b","a"] plus "c" is
            // stored as ["a","b","c"].
            CreateCustomDictionary();
        }

        internal static void RemoveFromCustomDictionary(object word)
        {
            // A whitespace-only word gets past this check, finds no match and leaves the list
            // unchanged. The file is still rewritten.
            if (string.IsNullOrEmpty((string)word))
                return;

            // When settings has no list, nothing is removed, and CreateCustomDictionary writes an
            // empty file.
            Properties.Settings.Default?.CustomDictionary?.Remove((string)word);
            CreateCustomDictionary();
        }

        internal static void ClearCustomDictionary()
        {
            if (Properties.Settings.Default.CustomDictionary != null)
                Properties.Settings.Default.CustomDictionary.Clear();

            // Runs even when the list was null, leaving an empty file on disk.
            CreateCustomDictionary();
        }

        private static void CreateCustomDictionary()
        {
            // Get the user's custom dictionary list, if one exists,              
            // or create one if it does not exist.
            var userWordsList = Properties.Settings.Default.CustomDictionary ?? new ObservableCollection<string>();

            // Save the words in custom dictionary lexicon file path,             
            // overwriting the existing file. 
            // This allows users to add words that correspond to their interests.              
            try
            {
                // Serializes writers with the loader in AddCustomDictionary.
                using (var mutexLock = new MutexLock(@"81b80bcb4e39449abf7a638a49d5ffb8\0001", Timeout.Infinite))
                {
                    // Documents\MyFamilyTree is made here; nothing else creates it.
                    Directory.CreateDirectory(Path.GetDirectoryName(_customDictionaryPath));
                    if (DotNetInfo.IsNet461OrLater && OSInfo.RunningOnWin81())
                    {
                        // Writes one word per line in UTF-8, then overwrites every temp file
                        // matching the session pattern with the same list.
                        File.WriteAllLines(_customDictionaryPath, userWordsList, Encoding.UTF8);
                        // Flush all spell check sessions to new dictionary.
                        foreach (var filename in Directory.EnumerateFiles(Path.GetTempPath(), @"MyFamilyTree-SpellCheck-Pid-*.lex"))
                            File.WriteAllLines(filename, userWordsList, Encoding.UTF8);
                    }
                    else
                    {
                        // The flag is false during the write and true only after it succeeds. If
                        // WriteAllLines throws, the flag stays false.
                        Properties.Settings.Default.SpellCheckCustomDictionaryPath = false;
                        File.WriteAllLines(_customDictionaryPath, userWordsList, Encoding.UTF8);
                        Properties.Settings.Default.SpellCheckCustomDictionaryPath = true;
                    }
                }
            }
            catch
            {
            }
        }

        internal static void CheckSpellAndGrammar()
        {
            // Only ever turns spell-as-you-type off. It never turns it back on when the check
            // passes.
            if (!IsHyphenatorAvailable)
            {
                Properties.Settings.Default.EnableSpellCheckAsYouType = false;
            }
        }

        internal static void ListAddCustomDictionary()
        {
            if (DotNetInfo.IsNet461OrLater && OSInfo.RunningOnWin81())
            {
                try
                {
                    // Opens the key writable under the current user. A missing key gives null and
                    // nothing is changed.
                    using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\CommonPlaces\KeyboardLayout\TipProfiles", true))
                    {
                        if (key != null)
                        {
                            // If the value is absent, the cast yields null and the loop throws.
                            // The empty catch below absorbs that.
                            var currentInputProfiles = (string[])key.GetValue(@"CustomInputProfiles");
                            List<string> customKeyboards = new List<string>();
                            foreach (string t in currentInputProfiles)
                            {
                                string profile = t;
                                // Keeps only entries that name existing files. For example, one
                                // existing path plus one stale entry leaves just the existing
                                // path.
                                if (File.Exists(profile))
                                {
                                    customKeyboards.Add(profile);
                                }
                            }
                            // Writing a string[] stores a multi-string value that replaces the
                            // previous list.
                            key.SetValue(@"CustomInputProfiles", customKeyboards.ToArray());
                        }
                    }
                }
                // ReSharper disable once EmptyGeneralCatchClause
                catch
                {
                }
            }
        }
    }
}
