/*
 * An abstract base for parsed records that holds a nullable Level, several string fields and two
 * flags. Reads are public, writes are limited to the assembly, and each derived class supplies
 * Parse. GetNormalizedData derives a trimmed, upper-cased form of Data, and Clear resets the text
 * fields. A static revision value, starting at 256, is shared by every instance of every subclass.
 * Each construction calls InitializeSettings.
 */
using System;
using Startup;

namespace Parsing2
{
    internal abstract class ParsedItem
    {
        /// <summary>
        /// Null on a new instance and again after Clear, otherwise a value from 0 to 255.
        /// </summary>
        private byte? level;
        private string title;
        private string tag;
        private string summary;
        private string data;
        private string group;
        private string notes;
        private string path;
        private string url;
        private string code;
        private string description;
        /// <summary>
        /// Clear does not touch either flag, so both keep their values across a reset.
        /// </summary>
        private bool isEnabled;
        private bool isVisible;
        /// <summary>
        /// Static, so SetRevision changes the value seen by every instance of every subclass.
        /// </summary>
        private static int revision = 256;

        public abstract bool Parse(string target);

        public byte? Level
        {
            get
            {
                return this.level;
            }
            internal set
            {
                this.level = value;
            }
        }

        public string GetTitle()
        {
            return this.title;
        }

        /// <summary>
        /// All setters are internal, so only code in this assembly can write these fields.
        /// </summary>
        internal void SetTitle(string value)
        {
            this.title = value;
        }

        public string Tag
        {
            get
            {
                return this.tag;
            }
            internal set
            {
                this.tag = value;
            }
        }

        public string GetSummary()
        {
            return this.summary;
        }

        internal void SetSummary(string value)
        {
            this.summary = value;
        }

        public string Data
        {
            get
            {
                return this.data;
            }
            internal set
            {
                this.data = value;
            }
        }

        public string GetGroup()
        {
            return this.group;
        }

        internal void SetGroup(string value)
        {
            this.group = value;
        }

        public string GetNotes()
        {
            return this.notes;
        }

        internal void SetNotes(string value)
        {
            this.notes = value;
        }

        public string GetPath()
        {
            return this.path;
        }

        internal void SetPath(string value)
        {
            this.path = value;
        }

        public string GetUrl()
        {
            return this.url;
        }

        internal void SetUrl(string value)
        {
            this.url = value;
        }

        public string GetCode()
        {
            return this.code;
        }

        internal void SetCode(string value)
        {
            this.code = value;
        }

        public string GetDescription()
        {
            return this.description;
        }

        internal void SetDescription(string value)
        {
            this.description = value;
        }

        public bool GetIsEnabled()
        {
            return this.isEnabled;
        }

        internal void SetIsEnabled(bool value)
        {
            this.isEnabled = value;
        }

        public bool GetIsVisible()
        {
            return this.isVisible;
        }

        internal void SetIsVisible(bool value)
        {
            this.isVisible = value;
        }

        internal static int GetRevision()
        {
            return ParsedItem.revision;
        }

        internal static void SetRevision(int value)
        {
            ParsedItem.revision = value;
        }

        /// <summary>
        /// Each step maps a null Data to an empty string, so null comes back only when both flags
        /// are false. Trim runs first, then ToUpperInvariant, which ignores the current culture.
        /// Example: Data " ab " gives "AB" with the defaults, "ab" with upperCase false, and " AB "
        /// with trim false.
        /// </summary>
        internal string GetNormalizedData(bool trim = true, bool upperCase = true)
        {
            string text = this.Data;
            if (trim)
            {
                text = text != null ? text.Trim() : string.Empty;
            }
            if (upperCase)
            {
                text = text != null ? text.ToUpperInvariant() : string.Empty;
            }
            return text;
        }

        /// <summary>
        /// Only derived classes in this assembly can call this. String fields are set to empty
        /// rather than null, so after Clear the getters return "" where a new instance returns
        /// null. Level is the one field set back to null, and revision is unchanged.
        /// </summary>
        private protected void Clear()
        {
            Level = null;
            this.SetNotes(string.Empty);
            Tag = string.Empty;
            this.SetUrl(string.Empty);
            Data = string.Empty;
            this.SetTitle(string.Empty);
            this.SetPath(string.Empty);
            this.SetSummary(string.Empty);
            this.SetCode(string.Empty);
            this.SetDescription(string.Empty);
            this.SetGroup(string.Empty);
        }

        /// <summary>
        /// Runs before any subclass constructor body, so InitializeSettings is always called first
        /// on every new instance.
        /// </summary>
        protected ParsedItem()
        {
            InitializeSettings();
        }

        internal static void InitializeSettings()
        {
            Bootstrapper.cwdq();
        }
    }
}
