using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A formatted note with its translations and the citations that back it; blank text or
    /// language is left out when serialized.
    /// </summary>
    [Serializable]
    public class Note : ObjectBase, IFormattedText, ICitation
    {
        private string srcText, srcLanguage, srcFormat;
        private bool isChartNote;


        public string Format
        {
            get { return srcFormat; }
            set { if (srcFormat == value) { return; } srcFormat = value;  OnPropertyChanged(nameof(Format)); }
        }
        public string Text
        {
            get { return srcText; }
            set { if (srcText == value) { return; } srcText = value;  OnPropertyChanged(nameof(Text)); OnPropertyChanged(nameof(XmlText)); }
        }
        public bool ShouldSerializeText() => !string.IsNullOrWhiteSpace(Text);
        public string Language
        {
            get { return srcLanguage; }
            set { if (srcLanguage == value) { return; } srcLanguage = value;  OnPropertyChanged(nameof(Language)); }
        }
        public bool ShouldSerializeLanguage() => !string.IsNullOrWhiteSpace(Language);
        /// <summary>
        /// A chart note is shown on the charts; it never matches an ordinary note of the same text.
        /// </summary>
        public bool IsChartNote
        {
            get { return isChartNote; }
            set { if (isChartNote == value) { return; } isChartNote = value;  OnPropertyChanged(nameof(IsChartNote)); }
        }
        public ObservableCollection<FlatNote> Translations { get; set; }
        public CitationCollection Citations { get; set; }
        /// <summary>
        /// The text with its format, so two notes of the same words in other formats stay apart.
        /// </summary>
        [XmlIgnore]
        public string XmlText => (srcFormat ?? string.Empty) + "|" + (srcText ?? string.Empty);


        /// <summary>
        /// New notes start with the "txt" format.
        /// </summary>
        public Note()
        {
            srcFormat = "txt";
            Translations = new ObservableCollection<FlatNote>();
            Citations = new CitationCollection();
        }
    }
}
