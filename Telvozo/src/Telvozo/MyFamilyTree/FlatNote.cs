/*
 * Holds one note's text, language and format, starting as "txt". Text and Language raise change
 * notifications only when the value really changes, and each is left out of XML output when null,
 * empty or whitespace.
 */
using LiteDB;
using System;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public class FlatNote : ObjectBase, IFormattedText
    {
        private string srcText, srcLanguage, srcFormat;


        public string Format
        {
            get { return srcFormat; }
            set { srcFormat = value; }
        }
        public string Text
        {
            get { return srcText; }
            set { if (srcText == value) { return; } srcText = value;  OnPropertyChanged(nameof(Text)); }
        }
        public bool ShouldSerializeText() => !string.IsNullOrWhiteSpace(Text);
        public string Language
        {
            get { return srcLanguage; }
            set { if (srcLanguage == value) { return; } srcLanguage = value;  OnPropertyChanged(nameof(Language)); }
        }
        public bool ShouldSerializeLanguage() => !string.IsNullOrWhiteSpace(Language);


        /// <summary>
        /// Format has no ShouldSerialize method, so it is written to XML even when it still holds
        /// this default.
        /// </summary>
        public FlatNote()
        {
            srcFormat = "txt";
        }
    }
}
