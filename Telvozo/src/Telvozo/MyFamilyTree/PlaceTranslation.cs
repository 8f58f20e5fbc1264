/*
 * Pairs a place description with the language it is written in. Each setter raises a change
 * notification only when the value differs, and blank values are left out of XML output.
 */
using Telvozo.MyFamilyTree;
using System;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public sealed class PlaceTranslation : ObjectBase
    {
        private string descript_, language_;


        public string Description
        {
            get { return descript_; }
            set { if (descript_ != value) { descript_ = value; OnPropertyChanged(nameof(Description)); } }
        }
        public bool ShouldSerializeDescription() => !string.IsNullOrWhiteSpace(Description);
        public string Language
        {
            get { return language_; }
            set { if (language_ != value) { language_ = value; OnPropertyChanged(nameof(Language)); } }
        }
        public bool ShouldSerializeLanguage() => !string.IsNullOrWhiteSpace(Language);
    }
}
