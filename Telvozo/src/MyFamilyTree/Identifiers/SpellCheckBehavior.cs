/*
 * Two WPF attached properties for text controls. One attaches or removes a custom spell-check
 * dictionary, whose file path is looked up once and cached in a static field. The other applies a
 * culture as the language of a TextBoxBase or Run. The static constructor registers both
 * properties with change callbacks, and the Get/Set pairs read and write them on any
 * DependencyObject.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Markup;

namespace MyFamilyTree.Identifiers
{
    /// <summary>
    /// Attached properties that control spell checking on text boxes: an optional custom dictionary and the spell check language.
    /// </summary>
    internal partial class SpellCheckBehavior
    {
        /// <summary>
        /// Holds the dictionary file path; the static constructor sets it empty, the first
        /// dictionary change fills it, and every text box then reuses it.
        /// </summary>
        private static object m_CollectionStruct;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool? GetUseCustomDictionary(object obj)
        {
            // Throws InvalidCastException if obj is not a DependencyObject; an unset property
            // returns null.
            return (bool?)((DependencyObject)obj).GetValue(UseCustomDictionaryProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetUseCustomDictionary(object obj, bool? value)
        {
            ((DependencyObject)obj).SetValue(UseCustomDictionaryProperty, value);
        }

        public static readonly DependencyProperty UseCustomDictionaryProperty;

        /// <summary>
        /// Runs when UseCustomDictionary changes on an element: it clears that box's custom
        /// dictionaries and adds the cached file only for a true value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnUseCustomDictionaryChanged(object param, DependencyPropertyChangedEventArgs token)
        {
            if (MyFamilyTree.Configurations.ClassThread.NewList() && ListenerBridgeID.CreatePrinter())
            {
                return;
            }
            // The path is looked up only while the cache is blank, so a blank result is looked up
            // again on the next change.
            if (string.IsNullOrWhiteSpace((string)m_CollectionStruct))
            {
                m_CollectionStruct = Telvozo.MyFamilyTree.FoldersManager.Documents(MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(142654));
            }
            TextBoxBase textbox = param as TextBoxBase;
            // Non-text-box targets and a value reset to null leave spell checking untouched.
            if (textbox == null || token.NewValue == null)
            {
                return;
            }
            // Spell checking is turned off around the clear and back on afterwards, so even a
            // false value leaves it enabled with no custom dictionaries.
            textbox.SpellCheck.IsEnabled = false;
            textbox.SpellCheck.CustomDictionaries.Clear();
            textbox.SpellCheck.IsEnabled = true;
            // A false value or a missing file ends here with the dictionary list already empty.
            if (!(bool)token.NewValue || !File.Exists((string)m_CollectionStruct))
            {
                return;
            }
            Uri source = new Uri((string)m_CollectionStruct);
            try
            {
                textbox.SpellCheck.CustomDictionaries.Add(source);
            }
            catch (Exception exception)
            {
                // Load failures are logged, not rethrown, so the box keeps spell checking without
                // the custom dictionary.
                global::Telvozo.MyFamilyTree.Logger.Log(exception, true);
            }
        }

        public static readonly DependencyProperty SpellCheckLanguageProperty;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CultureInfo GetSpellCheckLanguage(object obj)
        {
            return (CultureInfo)((DependencyObject)obj).GetValue(SpellCheckLanguageProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetSpellCheckLanguage(object obj, object value)
        {
            ((DependencyObject)obj).SetValue(SpellCheckLanguageProperty, value);
        }

        /// <summary>
        /// Applies the culture's name as the element's language. For example, a CultureInfo for
        /// "fr-FR" becomes XmlLanguage fr-fr, and a value that is not a CultureInfo does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnSpellCheckLanguageChanged(object first, DependencyPropertyChangedEventArgs connection)
        {
            if (connection.NewValue == null)
            {
                return;
            }
            CultureInfo culture = connection.NewValue as CultureInfo;
            TextBoxBase textbox = first as TextBoxBase;
            // The inequality check skips the assignment when the language already matches.
            if (textbox != null && culture != null && textbox.Language != XmlLanguage.GetLanguage(culture.Name))
            {
                textbox.Language = XmlLanguage.GetLanguage(culture.Name);
            }
            Run run = first as Run;
            if (run != null && culture != null && run.Language != XmlLanguage.GetLanguage(culture.Name))
            {
                run.Language = XmlLanguage.GetLanguage(culture.Name);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SpellCheckBehavior()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            DefineDistributedItem(this);
        }

        internal static void DefineDistributedItem(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static SpellCheckBehavior()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            // The null default means the callback fires only once a value is set, not at
            // registration.
            UseCustomDictionaryProperty = DependencyProperty.RegisterAttached("UseCustomDictionary", typeof(bool?), typeof(SpellCheckBehavior), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnUseCustomDictionaryChanged)));
            m_CollectionStruct = string.Empty;
            SpellCheckLanguageProperty = DependencyProperty.RegisterAttached((string)MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(142714), typeof(CultureInfo), typeof(SpellCheckBehavior), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnSpellCheckLanguageChanged)));
        }
    }
}
