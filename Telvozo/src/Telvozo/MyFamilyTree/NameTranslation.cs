/*
 * Stores one language's version of a personal name: a single name string plus separate lists for
 * prefixes, given names, nicknames, surname prefixes, surnames and suffixes. Each list starts
 * empty and can be replaced whole through its setter, which raises no change notification. Only
 * Name and Language notify, and only when the value actually changes. The ShouldSerialize methods
 * keep blank parts out of XML output.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public sealed class NameTranslation : ObjectBase
    {
        private string name_, language_;
        private ObservableCollection<string> prefixes_, names_, nicknames_, surnamePrefixes_, surnames_, suffixes_;


        public string Name { get => name_; set { if (name_ == value) { return; } name_ = value; OnPropertyChanged(nameof(Name)); } }
        public bool ShouldSerializeName() => !string.IsNullOrWhiteSpace(this.Name);
        public string Language { get => language_; set { if (language_ == value) { return; } language_ = value; OnPropertyChanged(nameof(Language)); } }
        public bool ShouldSerializeLanguage() => !string.IsNullOrWhiteSpace(Language);
        public ObservableCollection<string> Prefixes { get { return prefixes_; } set { prefixes_ = value; } }
        /// <summary>
        /// A list is written only if at least one entry has visible text. A null list, an empty
        /// list, or a list holding only blank strings such as "" and " " is skipped.
        /// </summary>
        public bool ShouldSerializePrefixes() => Prefixes?.Any(n => !string.IsNullOrWhiteSpace(n)) ?? false;
        public ObservableCollection<string> Names { get { return names_; } set { names_ = value; } }
        public bool ShouldSerializeNames() => Names?.Any(n => !string.IsNullOrWhiteSpace(n)) ?? false;
        public ObservableCollection<string> Nicknames { get { return nicknames_; } set { nicknames_ = value; } }
        public bool ShouldSerializeNicknames() => Nicknames?.Any(n => !string.IsNullOrWhiteSpace(n)) ?? false;
        public ObservableCollection<string> SurnamePrefixes { get { return surnamePrefixes_; } set { surnamePrefixes_ = value; } }
        public bool ShouldSerializeSurnamePrefixes() => SurnamePrefixes?.Any(n => !string.IsNullOrWhiteSpace(n)) ?? false;
        public ObservableCollection<string> Surnames { get { return surnames_; } set { surnames_ = value; } }
        public bool ShouldSerializeSurnames() => Surnames?.Any(n => !string.IsNullOrWhiteSpace(n)) ?? false;
        public ObservableCollection<string> Suffixes { get { return suffixes_; } set { suffixes_ = value; } }
        public bool ShouldSerializeSuffixes() => Suffixes?.Any(n => !string.IsNullOrWhiteSpace(n)) ?? false;


        /// <summary>
        /// All six lists start empty rather than null, so callers can add entries straight away
        /// without creating the list first.
        /// </summary>
        public NameTranslation()
        {
            prefixes_ = new ObservableCollection<string>();
            names_ = new ObservableCollection<string>();
            nicknames_ = new ObservableCollection<string>();
            surnamePrefixes_ = new ObservableCollection<string>();
            surnames_ = new ObservableCollection<string>();
            suffixes_ = new ObservableCollection<string>();
        }
    }
}
