/*
 * Turns free text into GEDCOM-style "level tag value" lines and holds the setup and small wrappers
 * that the export code calls. WriteText cleans the text with CleanText, applies a fixed set of
 * replacements, and measures the UTF-8 byte cost of the level, the tag and the value. Text that
 * fits is written as one line. Longer text, or text with a line break, is split into subordinate
 * lines at level + 1 and written to the shared GedcomWriter. The constructors call
 * InitializeRuntime first and then build the id maps, the tag list, the option flags and the
 * media-format table. Most helpers below cast an object argument to one concrete type and forward
 * to one framework call, so an argument of the wrong type throws InvalidCastException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Telvozo.MyFamilyTree
{
    internal partial class GedcomExport : IDisposable
    {
        /// <summary>
        /// Writes one text value at the given level and tag, splitting it across extra lines when
        /// it is too long for one line or has line breaks. maxLength caps the value's UTF-8 bytes;
        /// the whole line is held to a 255-byte budget.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteText(int level, string tag, string text, int maxLength = 255, bool writeEmpty = false)
        {
            StringBuilder builder;
            int tagBytes, levelBytes, extraBytes;
            char[] chars;
            string[] lines;
            int lineIndex;
            List<string> parts;
            int partIndex;

            // Null and empty text write nothing unless writeEmpty is set, and then only the bare
            // tag goes out, with no value.
            if (string.IsNullOrEmpty(text))
            {
                if (writeEmpty)
                {
                    WriteTag(level, tag);
                }

                return;
            }

            // Cleaning comes first, so the replacements and byte counts below act on text that no
            // longer has dropped control characters or leading line breaks.
            builder = CleanText(text);
            // These five replacements run in a fixed order on the cleaned builder, and each one
            // sees the result of the one before it.
            builder.Replace(GetString(64926), GetString(64918));
            builder.Replace(GetString(150536), GetString(150568));
            builder.Replace(GetString(150596), GetString(150630));
            builder.Replace(GetString(150660), GetString(150688));
            builder.Replace(GetString(150712), GetString(150740));

            // Each byte count includes the separator string from GetString(28424), so tagBytes and
            // levelBytes are the bytes that the tag and the level take on the finished line.
            tagBytes = Encoding.UTF8.GetByteCount(tag + GetString(28424));
            levelBytes = Encoding.UTF8.GetByteCount(level.ToString(CultureInfo.InvariantCulture) + GetString(28424));
            // extraBytes is the fixed overhead taken off the 255-byte budget, and it is also
            // passed to the splitter for each chunk.
            extraBytes = Encoding.UTF8.GetByteCount(GetString(51274));

            // The cleaned text is copied to a char array so its UTF-8 size can be counted without
            // first building a string.
            chars = new char[builder.Length];
            builder.CopyTo(0, chars, 0, builder.Length);

            // Bytes, not chars, are compared with the limit: a non-ASCII char costs two to four
            // UTF-8 bytes.
            int textBytes = Encoding.UTF8.GetByteCount(chars);
            // Example: if tagBytes, levelBytes and extraBytes came to 5, 2 and 2, then available
            // is 246, and with maxLength 248 the limit is 246.
            int available = 255 - tagBytes - levelBytes - extraBytes;
            // When GedcomExport_UseLongLineValues is set the caller's maxLength is ignored and only the 255-byte line budget
            // applies.
            int limit = GedcomExport_UseLongLineValues ? available : Math.Min(available, maxLength);

            // The fit test is strict, so a value of exactly limit bytes takes the split path. The
            // two marker checks look at the original text, not the cleaned builder, so a marker
            // still forces the split path even when cleaning has changed it.
            if (textBytes < limit && !text.Contains(GetString(51920)) && !text.Contains(GetString(22476)))
            {
                // The builder goes in as a format argument, so string.Format writes its ToString
                // result as the value.
                WriteLine(GedcomWriter, string.Format(CultureInfo.InvariantCulture, GetString(22964), new object[] { level, tag, builder }));
                return;
            }

            // Splitting on both '\n' and '\r' means a "\r\n" pair gives an empty entry between its
            // two halves, and the loop treats that entry like any other line.
            lines = builder.ToString().Split(new char[] { '\n', '\r' });
            for (lineIndex = 0; lineIndex < lines.Length; lineIndex++)
            {
                // aful gets maxLength, not the limit worked out above, so chunk sizes there follow
                // the caller's value even when GedcomExport_UseLongLineValues is set.
                parts = StringExtensions.SplitForUtf8Length(lines[lineIndex], level, tag, string.Empty, extraBytes, maxLength).ToList();
                // When the splitter gives no parts for a line, an empty subordinate line is still
                // written, so the blank line survives in the output.
                if (parts.Count == 0)
                {
                    // This uses level + 1 and the GetString(64206) tag, the same form as the first
                    // chunk of a later line.
                    WriteLine(GedcomWriter, string.Format(CultureInfo.InvariantCulture, GetString(22964), new object[] { level + 1, GetString(64206), string.Empty }));
                }

                partIndex = 0;
                foreach (string part in parts)
                {
                    // Only the very first chunk of the first line carries the caller's level and
                    // tag. Every other chunk is written one level deeper.
                    if (lineIndex == 0 && partIndex == 0)
                    {
                        WriteLine(GedcomWriter, string.Format(CultureInfo.InvariantCulture, GetString(22964), new object[] { level, tag, part }));
                    }
                    else if (lineIndex != 0 && partIndex == 0 && !string.IsNullOrEmpty(part.Trim()))
                    {
                        // The first chunk of each later line starts a new subordinate line with
                        // the GetString(64206) tag. A whitespace-only first chunk fails the check
                        // above and falls to the branch below.
                        WriteLine(GedcomWriter, string.Format(CultureInfo.InvariantCulture, GetString(22964), new object[] { level + 1, GetString(64206), part }));
                    }
                    else
                    {
                        // Later chunks of the same line, and whitespace-only first chunks of later
                        // lines, use the GetString(150764) tag.
                        WriteLine(GedcomWriter, string.Format(CultureInfo.InvariantCulture, GetString(22964), new object[] { level + 1, GetString(150764), part }));
                    }

                    partIndex++;
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static StringBuilder CleanText(string text)
        {
            StringBuilder builder = new StringBuilder();
            // leading stays true until a char other than a dropped control char or a line break is
            // appended. Dropped control chars do not clear it, so line breaks around them at the
            // start are still removed.
            bool leading = true;

            for (int index = 0; index < text.Length; index++)
            {
                char current = text[index];

                switch (current)
                {
                    // A tab is kept and counts as content, so line breaks after it are kept.
                    case '\t':
                        leading = false;
                        builder.Append(current);
                        break;
                    // These C0 control characters and DEL are dropped. '\t', '\n' and '\r' are not
                    // in this list and are handled by their own cases.
                    case '\u0001':
                    case '\u0002':
                    case '\u0003':
                    case '\u0004':
                    case '\u0005':
                    case '\u0006':
                    case '\u0007':
                    case '\u0008':
                    case '\u000B':
                    case '\u000C':
                    case '\u000E':
                    case '\u000F':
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
                    case '\u001A':
                    case '\u001B':
                    case '\u001C':
                    case '\u001D':
                    case '\u001E':
                    case '\u001F':
                    case '\u007F':
                        break;
                    // Only line breaks before the first content char are dropped. Line breaks
                    // inside the text and at its end are kept for WriteText to split on.
                    case '\n':
                    case '\r':
                        if (!leading)
                        {
                            builder.Append(current);
                        }

                        break;
                    // A byte-order mark inside the text becomes U+2060 WORD JOINER, which is also
                    // zero-width but is not read as a BOM.
                    case '\uFEFF':
                        leading = false;
                        builder.Append('\u2060');
                        break;
                    default:
                        leading = false;
                        builder.Append(current);
                        break;
                }
            }

            return builder;
        }

        /// <summary>
        /// Follows the standard dispose pattern. Only the managed path, when disposing is true,
        /// releases GedcomWriter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A null writer means there is nothing to release, so the method returns early.
                object writer = GedcomWriter;
                if (writer == null)
                {
                    return;
                }

                DisposeWriter(writer);
            }
        }

        /// <summary>
        /// Public entry point for callers, for example at the end of a using block.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            // Tells the GC not to run a finalizer for this instance, because cleanup has already
            // been done.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// InitializeRuntime must run before anything else here, because every map and list below
        /// is built from GetString results.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GedcomExport()
        {
            InitializeRuntime();
            // Each record kind gets its own GedcomIdMap, each built from its own string. Families
            // use the separate FamMap type instead.
            IndividualMap = new GedcomIdMap(GetString(37388));
            SourceMap = new GedcomIdMap(GetString(35998));
            RepositoryMap = new GedcomIdMap(GetString(88044));
            NoteMap = new GedcomIdMap(GetString(36010));
            ObjeMap = new GedcomIdMap(GetString(18682));
            AuthorMap = new GedcomIdMap(GetString(66370));
            TaskMap = new GedcomIdMap(GetString(35978));
            FamilyMap = new FamMap();
            // UniqueNoteBuffer and UniqueObjeBuffer start empty and are keyed by string. Keys are
            // compared ordinally and are case-sensitive.
            UniqueNoteBuffer = new Dictionary<string, string>();
            UniqueObjeBuffer = new Dictionary<string, GedcomObje>();
            // _ArcPaxCodes is the list that IsStandardTag searches. Its order has no effect,
            // because lookup uses Contains.
            _ArcPaxCodes = new List<string>
            {
                GetString(150776),
                GetString(150798),
                GetString(150818),
                GetString(150844),
                GetString(150862),
                GetString(150888),
                GetString(150902),
                GetString(150918),
                GetString(148982),
                GetString(150932),
                GetString(150954),
                GetString(150974),
                GetString(150992),
                GetString(151010),
                GetString(151026),
                GetString(151042),
                GetString(151062),
                GetString(151084),
                GetString(151106),
                GetString(151130),
                GetString(151148),
                GetString(151166),
                GetString(151190),
                GetString(151206),
                GetString(151228),
                GetString(151244),
                GetString(151268),
                GetString(151288),
                GetString(151312),
                GetString(151328),
                GetString(151346),
                GetString(151364),
                GetString(151382),
                GetString(151400),
                GetString(151416),
                GetString(151434),
                GetString(151450),
                GetString(151470),
                GetString(151490),
                GetString(151514),
                GetString(151532),
                GetString(151544),
                GetString(151566),
                GetString(151584),
                GetString(151606),
                GetString(151636),
                GetString(151650),
                GetString(151670),
                GetString(151684),
                GetString(151704),
                GetString(151720),
                GetString(151734),
                GetString(151754),
                GetString(151772),
                GetString(151786),
                GetString(151804),
                GetString(151820),
                GetString(151836),
                GetString(151846),
                GetString(151870),
                GetString(151890),
                GetString(151912),
                GetString(151932),
                GetString(151952),
                GetString(151970),
                GetString(151986),
                GetString(152002),
                GetString(152016),
                GetString(152032),
                GetString(152044),
                GetString(152062),
                GetString(152080),
                GetString(152098),
                GetString(152112),
                GetString(152136),
                GetString(152154),
                GetString(152174),
                GetString(152186),
                GetString(152204),
                GetString(152218),
                GetString(152234),
                GetString(152246),
                GetString(152264),
                GetString(152286),
                GetString(152298),
                GetString(152322),
            };
            // All of these option flags start true. WriteText reads
            // GedcomExport_UseLongLineValues, which is not set here.
            collectionComparer = new StringCollectionComparer();
            GedcomExport_UseDepreciatedFeatures = true;
            GedcomExport_UseAncestralFileFeatures = true;
            GedcomExport_UseLDSOrdinances = true;
            GedcomExport_UseXSexValue = true;
            GedcomExport_UseNSexValue = true;
            GedcomExport_UseLongLineValuesForMultimediaFileReference = true;
            GedcomExport_UseFileExtensionsForMultimediaFormat = true;
            GedcomExport_UseIndiEvenLineValue = true;
            GedcomExport_Use55EventYFlagBehaviour = true;
            GedcomExport_UseStructuredOnlyAddresses = true;
            // Maps an image-type key to a media-format value. Most keys map to themselves, and a
            // few map to another key's value so that alias keys give the same format. A duplicate
            // key in this initializer would throw ArgumentException when the object is built.
            mediaFormatsByImageType = new Dictionary<string, string>
            {
                { GetString(152340), GetString(152340) },
                { GetString(152350), GetString(152350) },
                { GetString(152360), GetString(152360) },
                { GetString(152370), GetString(152360) },
                { GetString(152382), GetString(152382) },
                { GetString(152392), GetString(152392) },
                { GetString(152402), GetString(152402) },
                { GetString(152412), GetString(152402) },
                { GetString(152424), GetString(152424) },
            };
            aejy(this);
        }

        internal static void aejy(object instance)
        {
        }

        /// <summary>
        /// The static constructor runs once per AppDomain, before first use of the type, and also
        /// calls InitializeRuntime before it reads any GetString value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static GedcomExport()
        {
            InitializeRuntime();
            // Passing false for useUserOverride makes fileDateCulture use the culture's default
            // formats, not the current user's own regional settings.
            fileDateCulture = new CultureInfo(GetString(141572), false);
        }

        /// <summary>
        /// Trims surrounding whitespace from the tag and checks it against _ArcPaxCodes with
        /// ordinal, case-sensitive equality, so " X " matches "X" but "x" does not. A null tag
        /// throws NullReferenceException in TrimString.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsStandardTag(string tag)
        {
            return _ArcPaxCodes.Contains((string)TrimString(tag));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDirectoryName(object path)
        {
            return Path.GetDirectoryName((string)path);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFileNameWithoutExtension(object path)
        {
            return Path.GetFileNameWithoutExtension((string)path);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetUtf8Encoding()
        {
            return Encoding.UTF8;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CloseWriter(object writer)
        {
            ((TextWriter)writer).Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object value)
        {
            ((IDisposable)value).Dispose();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue()
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse()
        {
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool MoveNext(object enumerator)
        {
            return ((IEnumerator)enumerator).MoveNext();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsNullOrEmpty(object value)
        {
            return string.IsNullOrEmpty((string)value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsNullOrWhiteSpace(object value)
        {
            return string.IsNullOrWhiteSpace((string)value);
        }

        /// <summary>
        /// Resolves a string by its numeric id. The constructor, WriteText and the other members in
        /// this class get their tags, format strings and literals through this call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string GetString(int id)
        {
            return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetExecutingAssembly()
        {
            return Assembly.GetExecutingAssembly();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetAssemblyName(object assembly)
        {
            return ((Assembly)assembly).GetName();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetVersion(object assemblyName)
        {
            return ((AssemblyName)assemblyName).Version;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetInvariantCulture()
        {
            return CultureInfo.InvariantCulture;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetMajor(object version)
        {
            return ((Version)version).Major;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetMinor(object version)
        {
            return ((Version)version).Minor;
        }

        /// <summary>
        /// Version.Build and Version.Revision return -1 when the version does not define that part.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetBuild(object version)
        {
            return ((Version)version).Build;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetRevision(object version)
        {
            return ((Version)version).Revision;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FormatWithProvider(object provider, object format, object args)
        {
            return string.Format((IFormatProvider)provider, (string)format, (object[])args);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFileName(object path)
        {
            return Path.GetFileName((string)path);
        }

        /// <summary>
        /// Returns local time, not UTC.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DateTime GetNow()
        {
            return DateTime.Now;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ToUpperInvariant(object value)
        {
            return ((string)value).ToUpperInvariant();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CombinePath(object first, object second)
        {
            return Path.Combine((string)first, (string)second);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetFamilyCount(object families)
        {
            return ((Dictionary<string, Fam>)families).Count;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetTaskCount(object tasks)
        {
            return ((Collection<Task>)tasks).Count;
        }

        /// <summary>
        /// Casting both arguments to string makes == compare the strings' contents rather than
        /// their object references. Two nulls compare equal.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool StringEquals(object first, object second)
        {
            return (string)first == (string)second;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SplitString(object value, object separators)
        {
            return ((string)value).Split((char[])separators);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetListCount(object list)
        {
            return ((List<string>)list).Count;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object TrimString(object value)
        {
            return ((string)value).Trim();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool StringNotEquals(object first, object second)
        {
            return (string)first != (string)second;
        }

        /// <summary>
        /// String.StartsWith(string) with no comparison argument uses the current culture, so
        /// results can depend on the machine's culture settings.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool StartsWith(object value, object prefix)
        {
            return ((string)value).StartsWith((string)prefix);
        }

        /// <summary>
        /// FormatOne, like FormatArgs below, formats with the current culture because it passes no
        /// provider. FormatWithProvider is the call to use when the output must not depend on
        /// culture.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FormatOne(object format, object arg)
        {
            return string.Format((string)format, arg);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReplaceString(object value, object oldValue, object newValue)
        {
            return ((string)value).Replace((string)oldValue, (string)newValue);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ToLowerInvariant(object value)
        {
            return ((string)value).ToLowerInvariant();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FormatArgs(object format, object args)
        {
            return string.Format((string)format, (object[])args);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        /// <summary>
        /// The comparison is strict, so equal DateTimes return false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsLater(DateTime first, DateTime second)
        {
            return first > second;
        }

        /// <summary>
        /// Every exported line goes out through this call, and TextWriter.WriteLine adds the
        /// writer's own newline.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteLine(object writer, object line)
        {
            ((TextWriter)writer).WriteLine((string)line);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReplaceInBuilder(object builder, object oldValue, object newValue)
        {
            return ((StringBuilder)builder).Replace((string)oldValue, (string)newValue);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetByteCount(object encoding, object value)
        {
            return ((Encoding)encoding).GetByteCount((string)value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetBuilderLength(object builder)
        {
            return ((StringBuilder)builder).Length;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CopyBuilderTo(object builder, int sourceIndex, object destination, int destinationIndex, int count)
        {
            ((StringBuilder)builder).CopyTo(sourceIndex, (char[])destination, destinationIndex, count);
        }

        /// <summary>
        /// Counts bytes from a char array. WriteText counts the cleaned text this way without first
        /// turning it into a string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetCharsByteCount(object encoding, object chars)
        {
            return ((Encoding)encoding).GetByteCount((char[])chars);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int Min(int first, int second)
        {
            return Math.Min(first, second);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ContainsString(object value, object part)
        {
            return ((string)value).Contains((string)part);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static char GetCharAt(object value, int index)
        {
            return ((string)value)[index];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AppendChar(object builder, char value)
        {
            return ((StringBuilder)builder).Append(value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object value)
        {
            return ((string)value).Length;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeWriter(object writer)
        {
            ((TextWriter)writer).Dispose();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SuppressFinalize(object value)
        {
            GC.SuppressFinalize(value);
        }

        /// <summary>
        /// Both constructors call this first, so whatever setup it does happens before any
        /// GetString lookup in them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime()
        {
            cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
        }

        private partial class Famc
        {
            /// <summary>
            /// Holds one child's link to a family. Only Child and Pedigree are exposed as
            /// properties here.
            /// </summary>
            private Person child;
            private string pedigree;
            private string joinDate;
            private string lastChecked;
            private NoteCollection notes;

            /// <summary>
            /// A plain accessor pair: null is stored as given, and no check is made.
            /// </summary>
            public Person Child
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return child;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    child = value;
                }
            }

            /// <summary>
            /// The value is stored exactly as set, with no check against any fixed set of values.
            /// </summary>
            public string Pedigree
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return pedigree;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    pedigree = value;
                }
            }
        }
    }
}
