/*
 * Lets the user choose a text encoding for an FTW file and preview it before importing it. The
 * constructor starts from a code-page default and builds the first preview. Setting
 * SelectedEncodingName resolves a new encoding and rebuilds the preview from the lines
 * FamilyTreeBuilder.ImportTree returns. Import loads the database with whichever encoding is
 * selected at that moment. Close returns to the welcome view, and both paths clear the preview and
 * the navigator's current action.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Encodings;
using FamilyTree.Storage;
using Navigation;

namespace Telvozo.MyFamilyTree
{
    public sealed class ImportFTWViewModel : ViewModelBase
    {
        /// <summary>
        /// Passed as the second argument to ResolveEncoding on every name change, besides seeding
        /// the initial selection.
        /// </summary>
        private readonly Encoding defaultEncoding;
        private readonly string fileName;
        private Encoding selectedEncoding;
        private string selectedEncodingName;
        private string previewText;
        private readonly List<string> encodings;
        public List<string> Encodings
        {
            get
            {
                return this.encodings;
            }
        }
        public string SelectedEncodingName
        {
            get
            {
                return this.selectedEncodingName;
            }
            set
            {
                // The name is stored before UpdatePreview runs, so selectedEncoding is always
                // re-resolved from the new name.
                this.selectedEncodingName = value;
                this.OnPropertyChanged("SelectedEncodingName");
                this.UpdatePreview();
            }
        }
        public bool ShowPreview
        {
            get
            {
                // True only for non-null, non-empty text, so even a preview of bare line breaks
                // counts as shown.
                bool flag = this.PreviewText != null;
                bool result;
                if (flag)
                {
                    result = (this.PreviewText.Length > 0);
                }
                else
                {
                    result = false;
                }
                return result;
            }
        }
        public string PreviewText
        {
            get
            {
                return this.previewText;
            }
            set
            {
                this.previewText = value;
                this.OnPropertyChanged("PreviewText");
                // ShowPreview is computed from PreviewText, so both notifications are raised
                // together.
                this.OnPropertyChanged("ShowPreview");
            }
        }
        public ImportFTWViewModel(string fileName)
        {
            this.defaultEncoding = EncodingLookup.ResolveCodePageEncoding();
            this.encodings = EncodingLookup.GetRemainingNames();
            this.fileName = fileName;
            ViewNavigator.Instance.CurrentAction = ViewNavigator.ActionKind.ImportFTW;
            // This writes the fields directly rather than through the property, so the preview is
            // built only once, by the next call.
            this.SelectDefaultEncoding();
            this.UpdatePreviewText();
        }
        private void SelectDefaultEncoding()
        {
            this.selectedEncoding = this.defaultEncoding;
            this.selectedEncodingName = EncodingLookup.FindCodePageName(this.defaultEncoding);
        }
        private void UpdatePreview()
        {
            this.selectedEncoding = EncodingLookup.ResolveEncoding(this.selectedEncodingName, this.defaultEncoding);
            this.UpdatePreviewText();
        }
        private void UpdatePreviewText()
        {
            // Clearing first means an empty file name, a false return or an exception all leave an
            // empty preview, with ShowPreview false.
            this.PreviewText = string.Empty;
            if (string.IsNullOrWhiteSpace(this.fileName))
            {
                return;
            }
            // Any exception from the import or the preview build is swallowed here.
            try
            {
                List<string> lines = new List<string>();
                bool flag = FamilyTreeBuilder.ImportTree(this.fileName, lines, this.selectedEncoding);
                if (flag)
                {
                    StringBuilder sb = new StringBuilder();
                    // The first pass keeps only lines containing a character above U+007F, at most
                    // 10000 lines scanned, since those lines show whether the chosen encoding
                    // reads them as intended.
                    foreach (string line in Enumerable.Take<string>(lines, 10000))
                    {
                        bool flag2 = Enumerable.Any<char>(line, (char c) => c > '\u007f');
                        if (flag2)
                        {
                            sb.AppendLine(line);
                        }
                    }
                    this.PreviewText = sb.ToString();
                    sb.Clear();
                    // If no line had such a character, the preview falls back to the first 10000
                    // lines unfiltered; for example, a three-line all-ASCII file shows all three
                    // lines.
                    bool flag3 = string.IsNullOrWhiteSpace(this.PreviewText);
                    if (flag3)
                    {
                        foreach (string line in Enumerable.Take<string>(lines, 10000))
                        {
                            sb.AppendLine(line);
                        }
                        this.PreviewText = sb.ToString();
                        sb.Clear();
                    }
                }
            }
            catch
            {
            }
        }
        internal void Import()
        {
            // The encoding used is whatever was selected when Import is called.
            FileCommands.FileWorkflow.LoadDatabase(this.fileName, DatabaseFileType.FTW, this.selectedEncoding);
            ViewNavigator.Instance.CurrentAction = ViewNavigator.ActionKind.None;
            this.Reset();
        }
        internal void Close()
        {
            this.Reset();
            // Reset runs first, so the action is cleared before navigation.
            ViewNavigator.ResetToWelcome();
        }
        protected override void Reset()
        {
            ViewNavigator.Instance.CurrentAction = ViewNavigator.ActionKind.None;
            this.PreviewText = string.Empty;
        }
        /// <summary>
        /// Does exactly what Reset does.
        /// </summary>
        protected override void Refresh()
        {
            ViewNavigator.Instance.CurrentAction = ViewNavigator.ActionKind.None;
            this.PreviewText = string.Empty;
        }
    }
}
