using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using Navigation;
using Storage;
using TextExtraction;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The spell check screen, in the parts of SpellCheckViewManager: the options (the dictionary's
	/// language, leaving out names and quoted original text), the progress while the tree's texts
	/// are collected (<see cref="TextCollector"/>), the corrections of each word the spell checker
	/// does not know (ignore, ignore all, change, change all, add to the custom dictionary of
	/// <see cref="DictionaryManager"/>), the custom dictionary's words, and the end.
	/// </summary>
	public partial class SpellCheckScreen : UserControl
	{
		private readonly Dictionary<string, string> changeAll = new Dictionary<string, string>();
		private List<TextCollector.TextItem> items;
		private int itemIndex;
		private int position;
		private int errorStart;
		private int errorLength;
		private SpellingError error;

		public SpellCheckScreen()
		{
			InitializeComponent();
			DataContext = Properties.Settings.Default;
			DictionaryBox.ItemsSource = DictionaryManager.AvailableDictionaries;
			SpellCheckViewManager.Instance.PropertyChanged += OnSpellCheckViewChanged;
			Unloaded += (sender, e) => SpellCheckViewManager.Instance.PropertyChanged -= OnSpellCheckViewChanged;
			SpellCheckViewManager.Instance.CurrentView = SpellCheckViewManager.SpellCheckView.SpellCheckOptions;
			OnSpellCheckViewChanged(this, null);
		}

		private void OnSpellCheckViewChanged(object sender, PropertyChangedEventArgs e)
		{
			SpellCheckViewManager.SpellCheckView view = SpellCheckViewManager.Instance.CurrentView;
			OptionsPanel.Visibility = view == SpellCheckViewManager.SpellCheckView.SpellCheckOptions ? Visibility.Visible : Visibility.Collapsed;
			CorrectionsPanel.Visibility = view == SpellCheckViewManager.SpellCheckView.SpellCheckCorrections ? Visibility.Visible : Visibility.Collapsed;
			EditDictionaryPanel.Visibility = view == SpellCheckViewManager.SpellCheckView.SpellCheckEditDictionary ? Visibility.Visible : Visibility.Collapsed;
			CompletePanel.Visibility = view == SpellCheckViewManager.SpellCheckView.SpellCheckComplete ? Visibility.Visible : Visibility.Collapsed;
			ProgressPanel.Visibility = view == SpellCheckViewManager.SpellCheckView.SpellCheckProgress ? Visibility.Visible : Visibility.Collapsed;
		}

		/// <summary>
		/// The texts of the open tree are checked in the chosen language, with the custom words (and
		/// the language's own word list, where the program brings one) known to the checker.
		/// </summary>
		private void OnStartClick(object sender, RoutedEventArgs e)
		{
			SpellCheckViewManager.Instance.CurrentView = SpellCheckViewManager.SpellCheckView.SpellCheckProgress;
			SpellCheckHelper.DoEvents();
			CheckText.Language = XmlLanguage.GetLanguage(Properties.Settings.Default.CurrentDictionary.Name);
			DictionaryManager.AddCustomDictionary(CheckText);
			string lexicon = DictionaryManager.Instance.Dictionary;
			if (File.Exists(lexicon))
			{
				CheckText.SpellCheck.CustomDictionaries.Add(new System.Uri(lexicon));
			}
			items = new List<TextCollector.TextItem>();
			TextCollector.CollectDatabaseItems(ref items);
			items.RemoveAll(item => (IgnoreProperNounsBox.IsChecked == true && item.GetProperNounFlag()) || (IgnoreOriginalTextBox.IsChecked == true && item.GetOriginalTextFlag()));
			changeAll.Clear();
			itemIndex = 0;
			position = 0;
			FindNextError();
		}

		/// <summary>
		/// Goes on from the last word to the next one the checker does not know, changing on the
		/// way the words given to Change all; after the last text the check is complete.
		/// </summary>
		private void FindNextError()
		{
			for (; itemIndex < items.Count; itemIndex++, position = 0)
			{
				if (CheckText.Text != items[itemIndex].Text)
				{
					CheckText.Text = items[itemIndex].Text;
				}
				while ((errorStart = CheckText.GetNextSpellingErrorCharacterIndex(position, LogicalDirection.Forward)) >= 0)
				{
					errorLength = CheckText.GetSpellingErrorLength(errorStart);
					string replacement;
					if (!changeAll.TryGetValue(CheckText.Text.Substring(errorStart, errorLength), out replacement))
					{
						ShowError();
						return;
					}
					ChangeWord(replacement);
				}
			}
			SpellCheckViewManager.Instance.CurrentView = SpellCheckViewManager.SpellCheckView.SpellCheckComplete;
		}

		private void ShowError()
		{
			error = CheckText.GetSpellingError(errorStart);
			List<string> suggestions = error.Suggestions.ToList();
			SuggestionList.ItemsSource = suggestions;
			ChangeToBox.Text = suggestions.Count > 0 ? suggestions[0] : CheckText.Text.Substring(errorStart, errorLength);
			CheckText.Select(errorStart, errorLength);
			SpellCheckViewManager.Instance.CurrentView = SpellCheckViewManager.SpellCheckView.SpellCheckCorrections;
		}

		/// <summary>
		/// The word is replaced in the text it was found in, formatted text through its stored RTF,
		/// and the text is written back into its record.
		/// </summary>
		private void ChangeWord(string replacement)
		{
			TextCollector.TextItem item = items[itemIndex];
			if (item.GetData() != null)
			{
				var (text, rtf) = RichTextStorage.ReplaceText(item.Text, item.GetData(), errorStart, errorLength, replacement);
				item.Text = text;
				item.SetData(rtf);
			}
			else
			{
				item.Text = item.Text.Remove(errorStart, errorLength).Insert(errorStart, replacement);
			}
			TextCollector.ApplyTextItem(ref items, itemIndex);
			CheckText.Text = item.Text;
			position = errorStart + replacement.Length;
		}

		private void OnSuggestionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (SuggestionList.SelectedItem != null)
			{
				ChangeToBox.Text = (string)SuggestionList.SelectedItem;
			}
		}

		private void OnIgnoreClick(object sender, RoutedEventArgs e)
		{
			position = errorStart + errorLength;
			FindNextError();
		}

		private void OnIgnoreAllClick(object sender, RoutedEventArgs e)
		{
			error.IgnoreAll();
			FindNextError();
		}

		private void OnChangeClick(object sender, RoutedEventArgs e)
		{
			ChangeWord(ChangeToBox.Text);
			FindNextError();
		}

		private void OnChangeAllClick(object sender, RoutedEventArgs e)
		{
			changeAll[CheckText.Text.Substring(errorStart, errorLength)] = ChangeToBox.Text;
			ChangeWord(ChangeToBox.Text);
			FindNextError();
		}

		/// <summary>
		/// The word goes into the custom dictionary for the checks to come, and is known for the
		/// rest of this one.
		/// </summary>
		private void OnAddToDictionaryClick(object sender, RoutedEventArgs e)
		{
			DictionaryManager.AddToCustomDictionary(CheckText.Text.Substring(errorStart, errorLength));
			error.IgnoreAll();
			FindNextError();
		}

		private void OnEditDictionaryClick(object sender, RoutedEventArgs e)
		{
			SpellCheckViewManager.Instance.CurrentView = SpellCheckViewManager.SpellCheckView.SpellCheckEditDictionary;
		}

		private void OnAddWordClick(object sender, RoutedEventArgs e)
		{
			DictionaryManager.AddToCustomDictionary(NewWordBox.Text);
			NewWordBox.Clear();
		}

		private void OnRemoveWordClick(object sender, RoutedEventArgs e)
		{
			DictionaryManager.RemoveFromCustomDictionary(CustomWordList.SelectedItem);
		}

		private void OnRemoveAllClick(object sender, RoutedEventArgs e)
		{
			DictionaryManager.ClearCustomDictionary();
		}

		private void OnOptionsClick(object sender, RoutedEventArgs e)
		{
			SpellCheckViewManager.Instance.CurrentView = SpellCheckViewManager.SpellCheckView.SpellCheckOptions;
		}

		private void OnFinishClick(object sender, RoutedEventArgs e)
		{
			ViewNavigator.Instance.CurrentView = ViewNavigator.ViewName.Chart;
		}
	}
}
