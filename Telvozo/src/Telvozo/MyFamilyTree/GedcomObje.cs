using System;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// GEDCOMOBJE structure encoding multimedia.
    /// Gedcom5.5 spec pages L5.5.1-36; L7.0.7-174 form + L7.0.7-264 file.
    /// </summary>
    internal sealed class GedcomObje : ObjectBaseWithNote
    {
        /// <summary>
        /// Backing fields for the public properties; the properties add no checks, so null and
        /// empty strings pass through unchanged.
        /// </summary>
        private string titl;
        private string thumb;
        private string cont;
        private DateTime? date;
        private string text;
        private SourceMediaType form;
        /// <summary>
        /// Holds the free-text source type, kept apart from the enum in form so a value outside
        /// SourceMediaType can still be stored.
        /// </summary>
        private string _media;
        /// <summary>
        /// Path and file name are stored apart; joining them back is left to the caller.
        /// </summary>
        private string file;
        private string blob;
        /// <summary>
        /// Null means no rating was given, which is kept distinct from a rating of zero.
        /// </summary>
        private double? rating;
        /// <summary>
        /// Created once and never replaced, so callers may keep a reference to Citations and it
        /// stays live for this object.
        /// </summary>
        private readonly CitationCollection cita = new CitationCollection();
        /// <summary>
        /// Md5 and Length describe the full content and are set together internally; nothing here
        /// checks that they match the file at Path.
        /// </summary>
        private string _currentMd5;
        private long _currentLength;
        /// <summary>
        /// The number of the import line this object was read from, and the id of the object
        /// record that continues it; both are set only by the text importers.
        /// </summary>
        private long importId;
        private string linkedObject;

        /// <summary>
        /// Gets or sets the full title of this item.
        /// </summary>
        /// <value>The TITLe attribute.</value>
        public string Title { get => titl; set => titl = value; }
        /// <summary>
        /// Gets or sets the description of this item.
        /// </summary>
        /// <value>The CONT record.</value>
        public string Description { get => cont; set => cont = value; }
        /// <summary>
        /// Gets or sets the date of this object.
        /// </summary>
        /// <value>The OBJE_NOTE_DATE.</value>
        public DateTime? Date { get => date; set => date = value; }
        /// <summary>
        /// Gets or sets the thumbnail of this image.
        /// </summary>
        /// <value>The OBJE_NOTE_THUM.</value>
        public string Thumbnail { get => thumb; set => thumb = value; }
        /// <summary>
        /// Gets or sets the text of the image.
        /// </summary>
        /// <value>The OBJE_NOTE_TEXT.</value>
        public string Text { get => text; set => text = value; }
        /// <summary>
        /// Gets or sets the media type of the source media.
        /// </summary>
        /// <value>The OBJE_NOTE_FORM_MEDI.</value>
        public SourceMediaType MediaType { get => form; set => form = value; }
        /// <summary>
        /// Gets or sets the source type of the image.
        /// </summary>
        /// <value>The OBJE_NOTE_FORM</value>
        public string SourceType { get => _media; set => _media = value; }
        /// <summary>
        /// Gets the filepath of the multimedia object.
        /// </summary>
        /// <value>The path part off the OBJE_NOTE_FILE</value>
        public string Path { get => file; internal set => file = value; }
        /// <summary>
        /// Gets the filename off the multimedia object.
        /// </summary>
        /// <value>The filename part off the OBJE_NOTE_FILE</value>
        public string FileName { get => blob; internal set => blob = value; }
        /// <summary>
        /// Gets or sets the rating of this instance.
        /// </summary>
        /// <value>The RATE event.</value>
        public double? Rating { get => rating; internal set => rating = value; }
        /// <summary>
        /// Gets the source citations.
        /// </summary>
        /// <value>The source citations.</value>
        public CitationCollection Citations => cita;
        /// <summary>
        /// Gets or sets the md5 sum of the full content.
        /// </summary>
        /// <value>The md5 sum.</value>
        public string Md5 { get => _currentMd5; internal set => _currentMd5 = value; }
        /// <summary>
        /// Gets or sets the total content length.
        /// </summary>
        /// <value>The total content length.</value>
        public long Length { get => _currentLength; internal set => _currentLength = value; }
        internal long GetImportId() => importId;
        internal void SetImportId(long value) => importId = value;
        internal string GetLinkedObject() => linkedObject;
        internal void SetLinkedObject(string value) => linkedObject = value;
        /// <summary>
        /// The GEDCOM export's FILE reference (the file's path in the export's media folder) and
        /// FORM value; the buffers key a record by its full path and its id by its file name.
        /// </summary>
        internal string ImageRelPath { get; set; }
        internal string ImageType { get; set; }
        internal string GetFileReference() => ImageRelPath;
        internal string GetIdentifier() => FileName;
        internal string GetUniqueKey() => Path;
    }
}
