/*
 * Defines two WPF attached properties for spell checking. UseCustomDictionary resets the custom
 * dictionaries of a TextBoxBase and, when true, adds one lexicon file resolved against the current
 * directory. SpellCheckLanguage copies a CultureInfo onto the Language of a TextBoxBase or Run.
 * All work happens in change callbacks registered by the static constructor, so nothing runs until
 * a value actually changes. The lexicon path is resolved once and cached in a static field shared
 * by every control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Markup;

namespace Telvozo.MyFamilyTree
{
    internal class CustomDictionaryPath
    {
        #region Fields

		/// <summary>
		/// Nullable bool: true loads the lexicon, false only clears custom dictionaries, null
		/// leaves them as they are.
		/// </summary>
		public static readonly DependencyProperty UseCustomDictionaryProperty;

		/// <summary>
		/// Empty until the first UseCustomDictionary change, then reused for all controls.
		/// </summary>
		private static String dictionaryPath;

		public static readonly DependencyProperty SpellCheckLanguageProperty;

		#endregion

		#region Constructions

        public CustomDictionaryPath()
		{
		}

		static CustomDictionaryPath()
		{
            UseCustomDictionaryProperty = DependencyProperty.RegisterAttached(
				"UseCustomDictionary", typeof(Nullable<bool>), typeof(CustomDictionaryPath), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnUseCustomDictionaryPropertyChanged)));

			dictionaryPath = string.Empty;

            SpellCheckLanguageProperty = DependencyProperty.RegisterAttached("SpellCheckLanguage",
                    typeof(System.Globalization.CultureInfo), typeof(CustomDictionaryPath), new FrameworkPropertyMetadata(null, OnSpellCheckLanguagePropertyChanged));
        }

		private static void OnUseCustomDictionaryPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
		{
            // On .NET 4.6.1 or later and Windows 8.1 or later, custom dictionaries are left untouched.
            if (DotNetInfo.IsNet461OrLater && OSInfo.RunningOnWin81())
                return;

        	// Resolved before the type check, so even a non-TextBoxBase target fills the cache; a
        	// blank result is retried on the next change.
        	if (string.IsNullOrWhiteSpace(dictionaryPath))
                dictionaryPath = FoldersManager.GetPathUsingCurrentDirectory("/Custom.Dictionaries/Custom.lex");

			TextBoxBase textBox = obj as TextBoxBase;
			if (textBox == null)
				return;

			if (args.NewValue == null)
				return;

        	// Any true or false value first removes earlier dictionaries, with spell checking
        	// switched off around the Clear and back on afterwards.
        	textBox.SpellCheck.IsEnabled = false;
        	textBox.SpellCheck.CustomDictionaries.Clear();
        	textBox.SpellCheck.IsEnabled = true;

			if (!(bool)args.NewValue)
				return;

        	// A missing file leaves spell checking on with no custom dictionary and reports
        	// nothing.
        	if (!System.IO.File.Exists(dictionaryPath))
        		return;
            Uri uri = new Uri(dictionaryPath);

        	// A failing Add is logged instead of escaping the property-change callback.
        	try
        	{
        		textBox.SpellCheck.CustomDictionaries.Add(uri);
        	}
        	catch (Exception ex)
        	{
        		Logger.Log(ex, true);
        	}
		}

        #endregion

		#region Properties

		/// <summary>
		/// Both accessors cast obj to DependencyObject, so any other argument throws
		/// InvalidCastException.
		/// </summary>
		public static Nullable<bool> GetUseCustomDictionary(object obj)
		{
			return (Nullable<bool>)((DependencyObject)obj).GetValue(UseCustomDictionaryProperty);
		}

		public static void SetUseCustomDictionary(object obj, Nullable<bool> value)
		{
			((DependencyObject)obj).SetValue(UseCustomDictionaryProperty, value);
		}

        #endregion

        #region Methods

        public static System.Globalization.CultureInfo GetSpellCheckLanguage(object obj)
        {
            return (System.Globalization.CultureInfo)((DependencyObject)obj).GetValue(SpellCheckLanguageProperty);
        }

        /// <summary>
        /// Takes object, but WPF rejects any value that is not a CultureInfo or null when SetValue
        /// runs.
        /// </summary>
        public static void SetSpellCheckLanguage(object obj, object value)
        {
            ((DependencyObject)obj).SetValue(SpellCheckLanguageProperty, value);
        }

        /// <summary>
        /// A CultureInfo named "fr-FR" becomes XmlLanguage.GetLanguage("fr-FR") on the target.
        /// Setting the value back to null keeps the current Language.
        /// </summary>
        private static void OnSpellCheckLanguagePropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            if (args.NewValue == null)
                return;

            TextBoxBase textBox = dependencyObject as TextBoxBase;
            if (textBox != null)
            {
                System.Globalization.CultureInfo newLanguage = args.NewValue as System.Globalization.CultureInfo;
                // Language is assigned only when it differs, which avoids redundant assignments;
                // non-CultureInfo values fall through as null.
                if (newLanguage != null && textBox.Language != XmlLanguage.GetLanguage(newLanguage.Name))
                {
                    textBox.Language = XmlLanguage.GetLanguage(newLanguage.Name);
                }
            }

            Run run = dependencyObject as Run;
            if (run == null)
                return;

            System.Globalization.CultureInfo languageValueToUse = args.NewValue as System.Globalization.CultureInfo;
            if (languageValueToUse == null)
                return;

            if (run.Language != XmlLanguage.GetLanguage(languageValueToUse.Name))
            {
                run.Language = XmlLanguage.GetLanguage(languageValueToUse.Name);
            }
        }

        #endregion
    }
}
