using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The reader state of the line-driven GEDCOM import and its line helpers. All state is
    /// static, so only one import runs at a time.
    /// </summary>
    internal partial class GedcomImport
    {
        // The open file: aeri is the stream of the byte reader aerm, aerj the stream of the byte
        // reader aerl used to find invalid bytes, aerk the text reader that gives the lines.
        private static object aeri;
        private static object aerj;
        private static object aerk;
        private static object aerl;
        private static object aerm;
        // The path of the imported file, its encoding (aesj for reading, aesk for the invalid
        // byte pass), its folder and its length in bytes.
        private static object aesi;
        private static object aesj;
        private static object aesk;
        private static string aesh = string.Empty;
        private static long aese;
        // The log writer and its path; whether the log has been opened.
        private static object logWriter;
        private static string logPath = string.Empty;
        private static bool logOpened;
        // The current line and its number.
        private static GedcomLine aesc = new GedcomLine();
        private static long aesd;
        // Set when a nested reader reaches a level 0 line, so every reader stops at it.
        private static bool aesl;
        // False while a line that ended a nested block waits to be read again.
        private static bool aesg = true;
        // The text being joined from continuation lines.
        private static readonly StringBuilder aesq = new StringBuilder();
        // An age such as "< 12y 3m 4d".
        private static readonly object aesp = new Regex(@"^\s*[<>]?\s*(\d+\s*y)?\s*(\d+\s*m)?\s*(\d+\s*d)?\s*$", RegexOptions.IgnoreCase);
        // The id of the author named in the header.
        private static string aesa = string.Empty;
        // Person, source, repository and author ids by xref.
        private static readonly Dictionary<string, string> aero = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> aerp = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> aers = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> aerv = new Dictionary<string, string>();
        // Note records by xref, and object records by id.
        private static readonly Dictionary<string, Note> aerq = new Dictionary<string, Note>();
        private static readonly Dictionary<string, GedcomObje> aerr = new Dictionary<string, GedcomObje>();
        // Object pointers by owner key ("owner id|pointer"), and owner keys by packaged file id.
        private static readonly Dictionary<string, string> aert = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> aeru = new Dictionary<string, string>();
        // Spouse links, child links and child links made under a fact.
        private static readonly Dictionary<string, Fams> aerw = new Dictionary<string, Fams>();
        private static readonly Dictionary<string, Famc> aerx = new Dictionary<string, Famc>();
        private static readonly Dictionary<string, Famc> aery = new Dictionary<string, Famc>();
        // The family records, linked after all lines are read.
        private static readonly List<Fam> aesb = new List<Fam>();

        /// <summary>
        /// Whether the text reader has more lines.
        /// </summary>
        private static bool HasMoreLines()
        {
            return Peek(aerk) >= 0;
        }

        /// <summary>
        /// Reads the next line with a tag into aesc, unless the last line waits to be read again.
        /// Lines that are empty or have no tag are logged and skipped.
        /// </summary>
        private static void MoveToNextLine()
        {
            if (!aesg)
            {
                aesg = true;
                return;
            }
            do
            {
                string line = ReadNextLine();
                aesc.Parse(line);
                aesd++;
                if (!string.IsNullOrEmpty(line) && !string.IsNullOrEmpty(aesc.Tag))
                    return;
                WriteLog(string.Empty, null);
            }
            while (HasMoreLines());
        }

        /// <summary>
        /// Whether the current line is at or above the given level, so it ends the block being
        /// read; the line is then left to be read again by the caller, and a level 0 line stops
        /// every reader.
        /// </summary>
        private static bool LevelAtMost(int? level)
        {
            if (aesc.Level <= level)
            {
                if (aesc.Level == 0)
                    aesl = true;
                else
                    aesg = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes a message to the import log, or the current line as not understood when the
        /// message is empty. The log file is created with the first entry.
        /// </summary>
        private static void WriteLog(string message, long? line)
        {
            if (string.IsNullOrEmpty(logPath))
                return;
            if (!logOpened)
            {
                logOpened = true;
                logWriter = new StreamWriter(logPath, false, (Encoding)GetUtf8());
                WriteLine(logWriter, aesi);
                WriteLine(logWriter, GetEncodingName(aesj));
                WriteLine(logWriter);
            }
            if (string.IsNullOrEmpty(message))
                WriteLine(logWriter, "{0}\t{1} {2}", line ?? aesd, aesc.Level, aesc.Tag + " " + aesc.Data);
            else
                WriteLine(logWriter, "{0}\t{1}", line ?? aesd, message);
        }

        // The separators of the parts of an address given as one long line.
        private static readonly string[] Delimiter = { ", ", Environment.NewLine };

        /// <summary>
        /// Reads the next line; false at the end of the file.
        /// </summary>
        private static bool GetNextLine()
        {
            if (!HasMoreLines())
                return false;
            MoveToNextLine();
            return true;
        }

        /// <summary>
        /// Hands the log lines written so far to the log file.
        /// </summary>
        private static void UpdateProgress()
        {
            if (logWriter != null)
                ((TextWriter)logWriter).Flush();
        }

        /// <summary>
        /// Adds a user reference number to the object, with its type from the line below it.
        /// </summary>
        private static void AddUserReferenceNumber(object owner, object value)
        {
            CustomUniqueId id = new CustomUniqueId { Id = (string)value, Kind = IdKind.UserReferenceNumber };
            int? level = aesc.Level;
            while (HasMoreLines() && !aesl)
            {
                MoveToNextLine();
                if (LevelAtMost(level))
                    break;
                if (aesc.Tag == GedcomTags.Type)
                    id.Type = ReadText();
                else
                    WriteLog("", null);
            }
            ((ObjectBase)owner).CustomIds.Add(id);
        }

        /// <summary>
        /// Takes the unique id of a record: a valid normalized guid becomes the object's id, so
        /// a record exported by the program keeps its id.
        /// </summary>
        private static void TakeUniqueId(object owner, object value)
        {
            string id = GuidEncoder.GetBase64StringFromNormalizedGuidString(value);
            if (!string.IsNullOrEmpty(id))
                ((ObjectBase)owner).Id = id;
        }

        /// <summary>
        /// Matches a fact by its tag.
        /// </summary>
        private sealed class FactTagMatch
        {
            public string tag;

            internal bool Matches(Fact fact)
            {
                return fact.Tag == tag;
            }
        }

        /// <summary>
        /// Matches a temple code against the keys of the temple tables.
        /// </summary>
        private sealed class TempleCodeMatch
        {
            public string code;

            // The key starts with the code, case ignored.
            internal bool KeyStartsWithCode(string key)
            {
                return key.StartsWith(code, StringComparison.OrdinalIgnoreCase);
            }

            // The code starts with a key of five characters or more, case ignored.
            internal bool CodeStartsWithKey(string key)
            {
                return key.Length >= 5 && code.StartsWith(key, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Holds a child link of a family being read; a link is new while no other link of the
        /// family names the same child.
        /// </summary>
        private sealed class NewChildLinkMatch
        {
            public Famc famc;

            internal bool IsOtherChild(Famc other)
            {
                return other.Child != famc.Child;
            }
        }

        private partial class Famc
        {
            // The values behind Child, IsMom, PedigreeLinkageType and PedigreeLinkageType2.
            private string aeyn;
            private bool aeyo;
            private string aeyp;
            private string aeyq;
            private string family;
            private bool isAdopted;
            private string factId;
            private string adoptedBy;

            /// <summary>
            /// The xref of the family the child is linked to.
            /// </summary>
            public string Family
            {
                get { return family; }
                set { family = value; }
            }

            public string RelationToFather
            {
                get { return relationToFather; }
                set { relationToFather = value; }
            }

            public string RelationToMother
            {
                get { return relationToMother; }
                set { relationToMother = value; }
            }

            /// <summary>
            /// Whether the child line of the family carries an adoption line.
            /// </summary>
            public bool IsAdopted
            {
                get { return isAdopted; }
                set { isAdopted = value; }
            }

            /// <summary>
            /// The id of the fact the link was read under.
            /// </summary>
            public string FactId
            {
                get { return factId; }
                set { factId = value; }
            }

            /// <summary>
            /// Which parent adopted the child, as given under the adoption fact.
            /// </summary>
            public string AdoptedBy
            {
                get { return adoptedBy; }
                set { adoptedBy = value; }
            }
        }

        private partial class Fam
        {
            private string reference;
            private bool isFormer;

            /// <summary>
            /// The xref of the family record.
            /// </summary>
            public string Reference
            {
                get { return reference; }
                set { reference = value; }
            }

            /// <summary>
            /// Whether the couple are former spouses.
            /// </summary>
            public bool IsFormer
            {
                get { return isFormer; }
                set { isFormer = value; }
            }
        }
    }
}
