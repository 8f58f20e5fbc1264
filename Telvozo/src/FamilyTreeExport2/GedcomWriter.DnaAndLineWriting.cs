/*
 * Writes a person's DNA test data and other text values as depth-numbered lines to the output
 * writer, and manages that writer's lifetime. WriteDnaSections walks the person's mitochondrial, Y
 * and autosomal test collections and sends each field through WriteNamedValue, which picks a
 * fallback value. That value then goes to WriteLines, which cleans the text with CleanText and
 * splits multi-line values into a first record plus continuation lines one depth deeper. CleanText
 * reuses a per-thread StringBuilder created in the static constructor, and Dispose closes the
 * writer.
 */
using Caching;
using Telvozo.MyFamilyTree;
using Localization3;
using Startup;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace FamilyTreeExport2
{
    internal partial class GedcomWriter : IDisposable
    {
        /// <summary>
        /// Emits three kinds of test blocks in a fixed order: every mitochondrial test, then every
        /// Y test, then every autosomal test. Each block opens with a depth-1 header line that is
        /// written even when all its fields are blank, because WriteIndentedLine has no empty
        /// check. The depth-2 fields pass writeEmpty false, so blank ones are dropped. Each SNP or
        /// STR gets its own depth-2 header with depth-3 fields under it, and the test's notes close
        /// the block at depth 2.
        /// </summary>
        private void WriteDnaSections(Person person)
        {
            foreach (MtDNA mtDNA in person.Biology.MtDNA)
            {
                this.WriteIndentedLine(1, (string)LookupText(54936));
                this.WriteNamedValue(2, (string)LookupText(54952), (string)GetDnaTestName(mtDNA), false, null);
                this.WriteNamedValue(2, (string)LookupText(54974), (string)GetDnaTestDescription(mtDNA), false, null);
                this.WriteNamedValue(2, (string)LookupText(55010), mtDNA.Haplogroup, false, null);
                this.WriteNamedValue(2, (string)LookupText(55044), (string)GetMtDnaFullSequence(mtDNA), false, null);
                this.WriteNamedValue(2, (string)LookupText(55074), (string)GetMtDnaReferenceSample(mtDNA), false, null);
                // One header per SNP, so three SNPs give three depth-2 header lines, each followed
                // by its single depth-3 difference value.
                foreach (MtDNASNP snp in mtDNA.SNPs)
                {
                    this.WriteIndentedLine(2, (string)LookupText(55120));
                    this.WriteNamedValue(3, StringTable.cwao(55140), snp.Difference, false, null);
                }
                this.WriteNoteCollection(2, (NoteCollection)GetDnaTestNotes(mtDNA));
            }
            // The Y tests are read through GetPersonBiology, and their name, description and
            // haplogroup fields reuse the same text IDs as the mitochondrial block above.
            foreach (YDNA ydna in ((Biology)GetPersonBiology(person)).YDNA)
            {
                this.WriteIndentedLine(1, (string)LookupText(55174));
                this.WriteNamedValue(2, StringTable.cwao(54952), (string)GetDnaTestName(ydna), false, null);
                this.WriteNamedValue(2, (string)LookupText(54974), (string)GetDnaTestDescription(ydna), false, null);
                this.WriteNamedValue(2, (string)LookupText(55010), (string)GetYDnaHaplogroup(ydna), false, null);
                foreach (YDNASNP ydnasnp in ydna.SNPs)
                {
                    this.WriteIndentedLine(2, StringTable.cwao(55120));
                    this.WriteNamedValue(3, (string)LookupText(55190), (string)GetYDnaSnpRsid(ydnasnp), false, null);
                    this.WriteNamedValue(3, StringTable.cwao(55212), (string)GetYDnaSnpPosition(ydnasnp), false, null);
                    this.WriteNamedValue(3, StringTable.cwao(55242), (string)GetYDnaSnpGenotype(ydnasnp), false, null);
                }
                // STR entries follow all SNP entries of the same test, so every SNP block comes
                // before the first STR block.
                foreach (YDNASTR ydnastr in ydna.STRs)
                {
                    this.WriteIndentedLine(2, (string)LookupText(55272));
                    this.WriteNamedValue(3, (string)LookupText(55292), ydnastr.Marker, false, null);
                    this.WriteNamedValue(3, (string)LookupText(55318), (string)GetYDnaStrRepeats(ydnastr), false, null);
                }
                this.WriteNoteCollection(2, (NoteCollection)GetDnaTestNotes(ydna));
            }
            // Autosomal tests have no haplogroup line, and each SNP adds a chromosome field
            // between the rsid and position fields.
            foreach (AtDNA atDNA in person.Biology.AtDNA)
            {
                this.WriteIndentedLine(1, (string)LookupText(55346));
                this.WriteNamedValue(2, (string)LookupText(54952), (string)GetDnaTestName(atDNA), false, null);
                this.WriteNamedValue(2, (string)LookupText(54974), (string)GetDnaTestDescription(atDNA), false, null);
                foreach (AtDNASNP atDNASNP in atDNA.SNPs)
                {
                    this.WriteIndentedLine(2, StringTable.cwao(55120));
                    this.WriteNamedValue(3, (string)LookupText(55190), (string)GetAtDnaSnpRsid(atDNASNP), false, null);
                    this.WriteNamedValue(3, (string)LookupText(55362), atDNASNP.Chromosome, false, null);
                    this.WriteNamedValue(3, (string)LookupText(55212), (string)GetAtDnaSnpPosition(atDNASNP), false, null);
                    this.WriteNamedValue(3, (string)LookupText(55242), atDNASNP.Genotype, false, null);
                }
                foreach (AtDNASTR atDNASTR in atDNA.STRs)
                {
                    this.WriteIndentedLine(2, (string)LookupText(55272));
                    this.WriteNamedValue(3, (string)LookupText(55292), (string)GetAtDnaStrMarker(atDNASTR), false, null);
                    this.WriteNamedValue(3, (string)LookupText(55318), atDNASTR.Repeats, false, null);
                }
                this.WriteNoteCollection(2, atDNA.Notes);
            }
        }

        /// <summary>
        /// Writes prefix and text through the looked-up format string without CleanText or line
        /// splitting, so any line break inside text reaches the output unchanged.
        /// </summary>
        private void WriteField(string text, string prefix)
        {
            this.outputWriter.WriteLine(string.Format(CultureInfo.InvariantCulture, StringTable.cwao(55396), prefix, text));
        }

        /// <summary>
        /// Writes a line with only a depth and a name and no value; WriteLines uses it for empty
        /// values when writeEmpty is set.
        /// </summary>
        private void WriteIndentedLine(int depth, string name)
        {
            WriteLineText(this.outputWriter, FormatWithProviderFour(GetInvariantCulture(), LookupText(13630), depth, name));
        }

        /// <summary>
        /// Writes depth, name and data in one call with no cleaning, splitting or '@' handling,
        /// unlike WriteNamedValue.
        /// </summary>
        private void WriteEntry(int depth, string name, string data)
        {
            WriteLineText(this.outputWriter, FormatWithProviderFive(GetInvariantCulture(), LookupText(55422), depth, name, data));
        }

        /// <summary>
        /// Same as WriteNamedValue with no alternate, for callers that have no fallback value.
        /// </summary>
        private void WriteOptionalValue(int depth, string name, string data, bool writeEmpty = false)
        {
            this.WriteNamedValue(depth, name, data, writeEmpty, null);
        }

        /// <summary>
        /// The alternate replaces data only when data is blank and the alternate is not. For
        /// example, data "" with alternate "Unknown" writes "Unknown", while if both are blank data
        /// stays as it is and WriteLines decides by writeEmpty. The xref passed on is always empty,
        /// so WriteRecord takes its no-xref format.
        /// </summary>
        private void WriteNamedValue(int depth, string name, string data, bool writeEmpty = false, string alternate = null)
        {
            if (IsBlank(data))
            {
                if (!IsBlank(alternate))
                {
                    data = alternate;
                }
            }
            this.WriteLines(depth, string.Empty, name, data, writeEmpty);
        }

        /// <summary>
        /// Empty data writes nothing unless writeEmpty is set, in which case only the name line
        /// appears. Otherwise data is cleaned first, so line breaks that CleanText drops at the
        /// start never produce continuation lines.
        /// </summary>
        private void WriteLines(int depth, string xref, string name, string data, bool writeEmpty = false)
        {
            if (IsNullOrEmptyString(data))
            {
                if (writeEmpty)
                {
                    this.WriteIndentedLine(depth, name);
                }
                return;
            }
            data = CleanText(data);
            // Single-line values skip the split and go straight to one record.
            if (data.Count(new Func<char, bool>(DelegateCache.Shared.IsNewline)) == 0)
            {
                this.WriteRecord(depth, xref, name, data);
                return;
            }
            // A "\r\n" pair is folded into one '\n' before splitting on both '\r' and '\n', so
            // each line break yields exactly one continuation line.
            string[] lines = data.Replace("\r\n", "\n").Split(new char[] { '\n', '\r' });
            for (int index = 0; index < lines.Length; index++)
            {
                if (index == 0)
                {
                    this.WriteRecord(depth, xref, name, lines[index]);
                }
                else
                {
                    this.WriteNestedLine(depth, lines[index]);
                }
            }
        }

        /// <summary>
        /// A non-blank xref selects a four-argument format with the xref passed after depth;
        /// otherwise a format taking depth, name and value is used. Both pass the value through
        /// RunTrimLeadingAt before formatting.
        /// </summary>
        private void WriteRecord(int depth, string xref, string name, string data)
        {
            if (!IsBlank(xref))
            {
                WriteLineText(this.outputWriter, FormatText(GetInvariantCulture(), LookupText(55452), new object[] { depth, xref, name, RunTrimLeadingAt(data) }));
                return;
            }
            WriteLineText(this.outputWriter, FormatWithProviderFive(GetInvariantCulture(), LookupText(51198), depth, name, RunTrimLeadingAt(data)));
        }

        /// <summary>
        /// Continuation lines sit at depth + 1 under a fixed looked-up name, so a record at depth 2
        /// gets its extra lines at depth 3. They use the same format string as the no-xref path of
        /// WriteRecord.
        /// </summary>
        private void WriteNestedLine(int depth, string data)
        {
            WriteLineText(this.outputWriter, FormatWithProviderFive(GetInvariantCulture(), LookupText(51198), depth + 1, LookupText(46534), RunTrimLeadingAt(data)));
        }

        /// <summary>
        /// Prefixes the looked-up text when '@' occurs anywhere in the value, not only at its
        /// start; values without '@' are returned unchanged.
        /// </summary>
        private static string TrimLeadingAt(object data)
        {
            if (ContainsCharacter(data, '@'))
            {
                data = ConcatenateStrings(LookupText(55490), data);
            }
            return (string)data;
        }

        /// <summary>
        /// Builds the cleaned value in the calling thread's shared builder, which is cleared first
        /// so no earlier content carries over; ToString then returns a separate string.
        /// </summary>
        private static string CleanText(object data)
        {
            StringBuilder stringBuilder = GedcomWriter.sharedBuilders.Value;
            ClearBuilder(stringBuilder);
            // leading stays true until the first kept character other than a line break, so line
            // breaks before any content are dropped; a tab counts as content.
            bool leading = true;
            string text = (string)data;
            for (int num = 0; num < GetStringLength(text); num++)
            {
                char c = GetCharAt(text, num);
                switch (c)
                {
                    // These control characters are dropped without ending the leading phase.
                    case '\u0001':
                    case '\u0002':
                    case '\u0003':
                    case '\u0004':
                    case '\u0005':
                    case '\u0006':
                    case '\a':
                    case '\b':
                    case '\v':
                    case '\f':
                    case '\u000e':
                    case '\u000f':
                    case '\u0010':
                    case '\u0011':
                    case '\u0012':
                    case '\u0013':
                    case '\u0014':
                    case '\u0015':
                    case '\u0016':
                    case '\u0017':
                    case '\u0018':
                    case '\u0019':
                    case '\u001a':
                    case '\u001b':
                    case '\u001c':
                    case '\u001d':
                    case '\u001e':
                    case '\u001f':
                        break;
                    case '\t':
                        leading = false;
                        AppendChar(stringBuilder, c);
                        break;
                    case '\n':
                    case '\r':
                        // Line breaks are kept only after content; for example, "\r\nA\rB" becomes
                        // "A\rB".
                        if (!leading)
                        {
                            stringBuilder.Append(c);
                        }
                        break;
                    default:
                        // U+007F is dropped without ending the leading phase.
                        if (c == '\u007f')
                        {
                            break;
                        }
                        leading = false;
                        // A U+FEFF byte order mark inside the text is replaced by U+2060 word
                        // joiner rather than copied.
                        if (c == '\ufeff')
                        {
                            AppendChar(stringBuilder, '\u2060');
                        }
                        else
                        {
                            AppendChar(stringBuilder, c);
                        }
                        break;
                }
            }
            // A value starting with '@' gets a second '@' in front, so "@x" becomes "@@x". This
            // check runs after stripping, so dropped leading characters cannot hide the '@'.
            if (GetBuilderLength(stringBuilder) > 0 && GetBuilderCharAt(stringBuilder, 0) == '@')
            {
                stringBuilder.Insert(0, '@');
            }
            ReplaceInBuilder(stringBuilder, LookupText(20128), LookupText(20156));
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Only the disposing path releases the output writer; a call with disposing false does
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }
            object writer = this.outputWriter;
            if (writer != null)
            {
                ((TextWriter)writer).Dispose();
            }
        }

        /// <summary>
        /// Requests disposal with disposing set to true, then suppresses finalization of this
        /// object.
        /// </summary>
        public void Dispose()
        {
            DisposeWithFlag(this, true);
            SuppressFinalization(this);
        }

        /// <summary>
        /// Each of the six xref caches gets its own looked-up key text, and the media dictionary
        /// starts empty for every writer instance.
        /// </summary>
        public GedcomWriter()
        {
            Bootstrapper.cwdq();
            this.personXrefs = new KeyedStringCache(StringTable.cwao(55496));
            this.sourceXrefs = new KeyedStringCache((string)LookupText(55502));
            this.repositoryXrefs = new KeyedStringCache((string)LookupText(55508));
            this.mediaXrefs = new KeyedStringCache((string)LookupText(37218));
            this.authorXrefs = new KeyedStringCache((string)LookupText(37230));
            this.taskXrefs = new KeyedStringCache(StringTable.cwao(55514));
            this.familyLinks = new GedcomWriter.ExportSettings();
            this.formatterCache = new Dictionary<string, GedcomWriter.MediaEntry>();
        }

        /// <summary>
        /// Runs once for the type before first use. The culture is created with user overrides
        /// turned off, so customized regional settings cannot change its formatting. sharedBuilders
        /// gives each thread its own StringBuilder, which lets CleanText reuse one buffer without
        /// sharing it between threads.
        /// </summary>
        static GedcomWriter()
        {
            EnsureInitialized();
            GedcomWriter.fallbackText = LookupText(55520);
            GedcomWriter.InvariantFormat = new CultureInfo(StringTable.cwao(55532), false);
            GedcomWriter.sharedBuilders = new ThreadLocal<StringBuilder>(new Func<StringBuilder>(GedcomWriter.DelegateCache.Shared.CreateBuilder));
        }
    }
}
