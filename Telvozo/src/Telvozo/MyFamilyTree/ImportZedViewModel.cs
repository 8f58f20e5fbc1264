/*
 * Builds a text preview of a file in a user-chosen character encoding and then hands the file to
 * the database loader with that encoding. The constructor fixes the paths and the default
 * encoding, then reads the preview. Each change to SelectedEncodingName resolves a new Encoding
 * and reads the preview again. The preview is read from adxFile, a path made from zedFile with its
 * extension changed, while Import loads zedFile itself. Import and Close both end in Reset, which
 * passes adxFile to the delete helper and clears the preview.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Encodings;
using FileIo;
using Navigation;

namespace Telvozo.MyFamilyTree
{
    #region ViewModel
    public sealed class ImportZedViewModel : ViewModelBase
    {
        private readonly Encoding ansiEncoding;
        private readonly string zedFile;
        private string adxFile;
        private Encoding encoding;
        private string encodingName;
        private string previewText;
        private readonly List<string> encodings;

        public List<string> Encodings { get { return encodings; } }

        public string SelectedEncodingName
        {
            get { return encodingName; }
            set
            {
                encodingName = value;
                // The property name raised here comes from LookupText rather than nameof, unlike
                // the names raised in PreviewText.
                OnPropertyChanged(LookupText(157032));
                // encodingName is stored first so that RaisePreviewChanged resolves the new name,
                // not the old one.
                RaisePreviewChanged();
            }
        }

        /// <summary>
        /// True only for a non-null, non-empty preview, so it turns false whenever the preview is
        /// reset to an empty string.
        /// </summary>
        public bool ShowPreview
        {
            get
            {
                string localbuf = PreviewText;
                return localbuf != null && localbuf.Length > 0;
            }
        }

        public string PreviewText
        {
            get { return previewText; }
            set
            {
                previewText = value;
                OnPropertyChanged(nameof(PreviewText));
                // ShowPreview has no field of its own and is computed from PreviewText, so its
                // change is raised here as well.
                OnPropertyChanged(nameof(ShowPreview));
            }
        }

        public ImportZedViewModel(string fileName)
        {
            zedFile = fileName;
            this.ansiEncoding = EncodingLookup.ResolveCodePageEncoding();
            encodings = EncodingLookup.GetRemainingNames();
            ViewNavigator.Instance.CurrentAction = ViewNavigator.ActionKind.ImportZed;
            // Must run before ReadZedHeader, which opens adxFile and reads encoding and
            // encodingName.
            SetAdxFileName();
            ReadZedHeader();
        }

        private void SetAdxFileName()
        {
            adxFile = (string)kg.ObjectCopier.ChangeExtension(zedFile, LookupText(157128));
            encoding = ansiEncoding;
            encodingName = (string)EncodingLookup.FindCodePageName(ansiEncoding);
        }

        private void ReadZedHeader()
        {
            PreviewText = string.Empty;
            if (string.IsNullOrWhiteSpace(zedFile))
            {
                return;
            }
            // Any failure, such as a missing adxFile, is swallowed, and PreviewText keeps the
            // empty value set above, because it is only assigned after a full pass completes.
            try
            {
                // Falls back to a freshly resolved code-page encoding if no encoding has been set.
                Encoding readEncoding = encoding ?? EncodingLookup.ResolveCodePageEncoding();
                if (EncodingLookup.IsUnflagged(encodingName))
                {
                    using (FileStream fileStream = new FileStream(adxFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        GedcomStringReader zedFileReader = new GedcomStringReader(fileStream, readEncoding, true);
                        StringBuilder textPreview = new StringBuilder();
                        int count = 0;
                        while (!zedFileReader.EndOfStream)
                        {
                            byte[] lineBytes = zedFileReader.ReadLineBytes();
                            // Only lines with at least one byte above 127 are kept. For example, a
                            // pure ASCII line is skipped. After 10000 kept lines, the loop still
                            // reads to the end of the stream but appends nothing.
                            if (lineBytes == null || !lineBytes.Any(c => c > 127) || count >= 10000)
                            {
                                continue;
                            }
                            textPreview.AppendLine(readEncoding.GetString(lineBytes));
                            count++;
                        }
                        PreviewText = textPreview.ToString();
                        textPreview.Clear();
                    }
                }
                // The second pass runs when the first was not taken or kept no lines. It then
                // shows the first 10000 lines as they are.
                if (!string.IsNullOrWhiteSpace(PreviewText))
                {
                    return;
                }
                using (FileStream fileStream = new FileStream(adxFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    GedcomStringReader zedFileReader = new GedcomStringReader(fileStream, readEncoding, true);
                    int count = 0;
                    StringBuilder textPreview = new StringBuilder();
                    while (!zedFileReader.EndOfStream && count < 10000)
                    {
                        textPreview.AppendLine(zedFileReader.ReadLine());
                        count++;
                    }
                    PreviewText = textPreview.ToString();
                    textPreview.Clear();
                }
            }
            catch
            {
            }
        }

        internal void Import()
        {
            // Passes encoding as last resolved from the selection, or the code-page default if the
            // selection was never changed.
            FileCommands.FileWorkflow.LoadDatabase(zedFile, DatabaseFileType.Zedcom, encoding);
            ViewNavigator.Instance.CurrentAction = ViewNavigator.ActionKind.None;
            Reset();
        }

        internal void Close()
        {
            Reset();
            ViewNavigator.ResetToWelcome();
        }

        protected override void Reset()
        {
            // Reset also passes adxFile to the delete helper, which Refresh does not do.
            FileHelpers.DeleteFileIfNotBlank(adxFile);
            PreviewText = string.Empty;
            ViewNavigator.Instance.CurrentAction = ViewNavigator.ActionKind.None;
        }

        protected override void Refresh()
        {
            PreviewText = string.Empty;
            ViewNavigator.Instance.CurrentAction = ViewNavigator.ActionKind.None;
        }

        private void RaisePreviewChanged()
        {
            // Passes ansiEncoding along with the selected name.
            encoding = (Encoding)EncodingLookup.ResolveEncoding(encodingName, ansiEncoding);
            ReadZedHeader();
        }

        private static string LookupText(int id)
        {
            return (string)Localization3.StringTable.cwao(id);
        }
    }
    #endregion
}
