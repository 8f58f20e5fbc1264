/*
 * Thin forwarding methods take and return object, cast each argument to a concrete type, and make
 * one library call each. The calls cover formatting, paths, readers, writers, streams, encodings
 * and collections, so a wrong runtime type fails with InvalidCastException at the cast. The nested
 * Famc, Fams and Fam classes hold a family's child links, spouse links and family record, each
 * field reached through a get/set pair or a property. Small sealed classes each hold one value in
 * a public field and expose an instance predicate, which lookups such as PhotoLookup pass to LINQ.
 * Every constructor in this file calls its class's static InitializeRuntime as its first
 * statement.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace Telvozo.MyFamilyTree
{
    partial class FTWTextImport
    {
        /// <summary>
        /// NoInlining tells the JIT to keep the method as a separate call rather than folding its
        /// body into the caller. The value returned is UTC, so a caller comparing it with local
        /// times must convert one side first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetUtcNow()
        {
            return DateTime.UtcNow;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatString(object format, object arg)
        {
            // A null format makes string.Format throw ArgumentNullException, and a placeholder
            // above {0} throws FormatException because only one argument is supplied; for example,
            // "{0}.ged" with "tree" yields "tree.ged".
            return string.Format((string)format, arg);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetExtension(object path)
        {
            // The result keeps the leading dot, so "tree.ftw" gives ".ftw". A path with no
            // extension gives an empty string, and a null path gives null.
            return Path.GetExtension((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileNameWithoutExtension(object path)
        {
            // Both the directory part and the last extension are dropped, so a path ending in
            // "tree.backup.ftw" gives "tree.backup".
            return Path.GetFileNameWithoutExtension((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatWithProvider(object provider, object format, object args)
        {
            // args must be an object[] or the cast throws. The provider decides culture-specific
            // output, such as the decimal separator or date layout, for every placeholder in the
            // format.
            return string.Format((IFormatProvider)provider, (string)format, (object[])args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToUpperInvariant(object text)
        {
            // Invariant-culture upper-casing gives the same result on every thread culture, so
            // "title" becomes "TITLE" even under a Turkish culture, where "i" would otherwise map
            // to a dotted capital.
            return ((string)text).ToUpperInvariant();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SplitString(object text, object separators)
        {
            // Empty entries are kept, so "a,,b" split on ',' gives "a", "", "b". A null or empty
            // separator array makes Split break on white space instead.
            return ((string)text).Split((char[])separators);
        }

        /// <summary>
        /// Each Clear forwarder casts to one exact generic type, so a dictionary with a different
        /// value type throws InvalidCastException instead of being emptied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearStringDictionary(object dictionary)
        {
            ((Dictionary<string, string>)dictionary).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearNoteDictionary(object dictionary)
        {
            ((Dictionary<string, Note>)dictionary).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearObjeDictionary(object dictionary)
        {
            ((Dictionary<string, GedcomObje>)dictionary).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearFamcDictionary(object dictionary)
        {
            ((Dictionary<string, Famc>)dictionary).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearFamsDictionary(object dictionary)
        {
            ((Dictionary<string, Fams>)dictionary).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearFamList(object list)
        {
            ((List<Fam>)list).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ClearStringBuilder(object builder)
        {
            // StringBuilder.Clear returns the same builder it emptied, so a caller can keep
            // appending to the returned object.
            return ((StringBuilder)builder).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeStream(object stream)
        {
            ((Stream)stream).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBaseStream(object reader)
        {
            // The base stream is shared with the reader, so reading its Position or seeking it
            // through the forwarders below moves the position the reader works from.
            return ((BinaryReader)reader).BaseStream;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long GetPosition(object stream)
        {
            return ((Stream)stream).Position;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PeekReader(object reader)
        {
            // Peek returns the next character as an int without consuming it, or -1 at end of
            // input or when peeking is not supported, so callers compare against -1 to stop.
            return ((TextReader)reader).Peek();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteTextLine(object writer, object text)
        {
            ((TextWriter)writer).WriteLine((string)text);
        }

        /// <summary>
        /// Closing a writer also releases what it writes to and flushes buffered text for writers
        /// that buffer, so nothing should be written after this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseWriter(object writer)
        {
            ((TextWriter)writer).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUtf8Encoding()
        {
            // Encoding.UTF8 is a shared instance whose preamble is the UTF-8 byte order mark,
            // which a StreamWriter built with it emits at the start of a new file.
            return Encoding.UTF8;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteEmptyLine(object writer)
        {
            ((TextWriter)writer).WriteLine();
        }

        /// <summary>
        /// The format needs exactly two placeholders here; for example, "{0}: {1}" with "NAME" and
        /// "Smith" writes "NAME: Smith" followed by the line terminator.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteFormattedLine(object writer, object format, object arg0, object arg1)
        {
            ((TextWriter)writer).WriteLine((string)format, arg0, arg1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEncodingName(object encoding)
        {
            // EncodingName is a human-readable display name such as "Unicode (UTF-8)", suited to
            // messages but not to looking the encoding up again.
            return ((Encoding)encoding).EncodingName;
        }

        /// <summary>
        /// This overload fills three placeholders, {0} to {2}; a format naming {3} throws
        /// FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteFormattedLine(object writer, object format, object arg0, object arg1, object arg2)
        {
            ((TextWriter)writer).WriteLine((string)format, arg0, arg1, arg2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime()
        {
            cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static char ReadChar(object reader)
        {
            // One character may take more than one byte, depending on the reader's encoding; at
            // end of stream ReadChar throws EndOfStreamException rather than returning a marker.
            return ((BinaryReader)reader).ReadChar();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeReader(object reader)
        {
            ((BinaryReader)reader).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long SeekStream(object stream, long offset, SeekOrigin origin)
        {
            // Seek returns the new absolute position, so a zero offset from SeekOrigin.Begin
            // returns 0 and rewinds the stream.
            return ((Stream)stream).Seek(offset, origin);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PeekChar(object reader)
        {
            // PeekChar returns -1 both at end of input and when the underlying stream cannot seek,
            // so -1 alone does not prove the data is exhausted.
            return ((BinaryReader)reader).PeekChar();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadLine(object reader)
        {
            // ReadLine strips the line terminator and returns null only at end of input; a blank
            // line comes back as an empty string.
            return ((TextReader)reader).ReadLine();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadBytes(object reader, int count)
        {
            // Fewer than count bytes come back when the stream ends first, and an empty array
            // comes back at end of stream, so callers must check the returned length.
            return ((BinaryReader)reader).ReadBytes(count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToByteArray(object list)
        {
            // ToArray copies the list into a new array, so later changes to the list do not affect
            // the returned bytes.
            return ((List<byte>)list).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBytesUnknown(object exception)
        {
            // BytesUnknown holds the bytes the decoder could not turn into characters, which lets
            // a caller report or retry the exact failing sequence.
            return ((DecoderFallbackException)exception).BytesUnknown;
        }

        /// <summary>
        /// Holds one child-to-family link as string keys plus relationship details; every string
        /// starts null and preferred starts false until a setter runs.
        /// </summary>
        class Famc : ObjectBaseWithNote
        {
            private string family;
            private string child;
            private string pedigree;
            private string status;
            private string fatherRelationship;
            private string motherRelationship;
            private bool preferred;
            private string sequence;
            private string sourceKey;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string GetFamily()
            {
                return family;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetFamily(string value)
            {
                family = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string GetChild()
            {
                return child;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetChild(string value)
            {
                child = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string GetPedigree()
            {
                return pedigree;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetPedigree(string value)
            {
                pedigree = value;
            }

            /// <summary>
            /// Status is the only Famc value exposed as a property; the other values use explicit
            /// get and set methods with the same plain field behaviour.
            /// </summary>
            public string Status { [MethodImpl(MethodImplOptions.NoInlining)] get { return status; } [MethodImpl(MethodImplOptions.NoInlining)] set { status = value; } }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string GetFatherRelationship()
            {
                return fatherRelationship;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetFatherRelationship(string value)
            {
                fatherRelationship = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string GetMotherRelationship()
            {
                return motherRelationship;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetMotherRelationship(string value)
            {
                motherRelationship = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool IsPreferred()
            {
                return preferred;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetPreferred(bool value)
            {
                preferred = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string GetSequence()
            {
                return sequence;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetSequence(string value)
            {
                sequence = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string GetSourceKey()
            {
                return sourceKey;
            }

            /// <summary>
            /// The setter is internal while the getter is public, so only code in this assembly can
            /// assign the source key.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void SetSourceKey(string value)
            {
                sourceKey = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public Famc()
            {
                // No field is assigned here, so a new link has a null family, null child and null
                // source key until the import fills them.
                InitializeRuntime();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysTrue()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysFalse()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InitializeRuntime()
            {
                cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
            }
        }

        /// <summary>
        /// Adds only a spouse key to the note-bearing base class; Spouse is null until set.
        /// </summary>
        class Fams : ObjectBaseWithNote
        {
            private string spouse;

            public string Spouse { [MethodImpl(MethodImplOptions.NoInlining)] get { return spouse; } [MethodImpl(MethodImplOptions.NoInlining)] set { spouse = value; } }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public Fams()
            {
                InitializeRuntime();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysTrue()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysFalse()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InitializeRuntime()
            {
                cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
            }
        }

        /// <summary>
        /// A family record with husband and wife keys, fact and event collections, privacy setting,
        /// citations, child links and authors.
        /// </summary>
        class Fam : ObjectWithMultimediaItemBase
        {
            private string husband;
            private string wife;
            private string reference;
            /// <summary>
            /// Facts and events are separate collections with public setters and are null on a new
            /// family, unlike the collections created in the constructor.
            /// </summary>
            private FactCollection facts;
            private FactCollection events;
            private Privacy privacy;
            /// <summary>
            /// These three collections are created once in the constructor and have no setters, so
            /// callers add to and remove from them instead of replacing them.
            /// </summary>
            private readonly CitationCollection citations;
            private readonly List<Famc> children;
            private readonly List<string> authors;
            /// <summary>
            /// A null count means no child count was given, which is distinct from an explicit
            /// count of zero.
            /// </summary>
            private int? numberOfChildren;
            /// <summary>
            /// Starts false; callers flip it with SetProcessed to mark a family as already handled.
            /// </summary>
            private bool processed;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string GetHusband()
            {
                return husband;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetHusband(string value)
            {
                husband = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string GetWife()
            {
                return wife;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetWife(string value)
            {
                wife = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string GetReference()
            {
                return reference;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetReference(string value)
            {
                reference = value;
            }

            public FactCollection Facts { [MethodImpl(MethodImplOptions.NoInlining)] get { return facts; } [MethodImpl(MethodImplOptions.NoInlining)] set { facts = value; } }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public FactCollection GetEvents()
            {
                return events;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetEvents(FactCollection value)
            {
                events = value;
            }

            public Privacy Privacy { [MethodImpl(MethodImplOptions.NoInlining)] get { return privacy; } [MethodImpl(MethodImplOptions.NoInlining)] set { privacy = value; } }

            /// <summary>
            /// Citations, Children and Authors are never null on a constructed family, because each
            /// is filled by the constructor.
            /// </summary>
            public CitationCollection Citations { [MethodImpl(MethodImplOptions.NoInlining)] get { return citations; } }

            public List<Famc> Children { [MethodImpl(MethodImplOptions.NoInlining)] get { return children; } }

            public List<string> Authors { [MethodImpl(MethodImplOptions.NoInlining)] get { return authors; } }

            public int? NumberOfChildren { [MethodImpl(MethodImplOptions.NoInlining)] get { return numberOfChildren; } [MethodImpl(MethodImplOptions.NoInlining)] set { numberOfChildren = value; } }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool IsProcessed()
            {
                return processed;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetProcessed(bool value)
            {
                processed = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public Fam()
            {
                // The static InitializeRuntime runs before the collections are allocated, so
                // nothing it does can depend on this instance's collections.
                InitializeRuntime();
                citations = new CitationCollection();
                children = new List<Famc>();
                authors = new List<string>();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysTrue()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysFalse()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InitializeRuntime()
            {
                cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
            }
        }

        sealed partial class PersonPhotoFilter
        {
            /// <summary>
            /// person must be assigned before IsPersonPhoto is called, or reading its Multimedia
            /// throws NullReferenceException.
            /// </summary>
            public Person person;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public PersonPhotoFilter()
            {
                InitializeRuntime();
                // kuc has an empty body, so this call leaves the new instance unchanged.
                kuc(this);
            }

            internal static void kuc(object instance)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsPersonPhoto(PackagedFile file)
            {
                // Both tests must pass: the file name must have a primary extension under
                // FileExtensionFilter and the person's Multimedia must contain the file's Id.
                // Because && short-circuits, Multimedia is not consulted when the extension fails.
                return FileExtensions.FileExtensionFilter.IsPrimaryExtension(file.FileName) && person.Multimedia.Contains(file.Id);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InitializeRuntime()
            {
                cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysTrue()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysFalse()
            {
                return false;
            }
        }

        sealed partial class PhotoLookup
        {
            /// <summary>
            /// photos must be assigned before ContainsPhoto runs, otherwise FirstOrDefault throws
            /// ArgumentNullException.
            /// </summary>
            public List<PackagedFile> photos;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public PhotoLookup()
            {
                InitializeRuntime();
                kuh(this);
            }

            internal static void kuh(object instance)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ContainsPhoto(string fileId)
            {
                // A fresh matcher per call captures the requested id, so concurrent lookups for
                // different ids do not share state.
                PhotoIdMatcher matcher;
                matcher = new PhotoIdMatcher();
                matcher.fileId = fileId;
                // FirstOrDefault stops at the first file whose Id matches and returns null when
                // none do, so the comparison turns that into a yes or no answer.
                return photos.FirstOrDefault((matcher.MatchesId)) != null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InitializeRuntime()
            {
                cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysTrue()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysFalse()
            {
                return false;
            }
        }

        sealed partial class PhotoIdMatcher
        {
            public string fileId;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public PhotoIdMatcher()
            {
                InitializeRuntime();
                kum(this);
            }

            internal static void kum(object instance)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool MatchesId(PackagedFile file)
            {
                // The comparison is ordinal and case-sensitive, so "IMG1" does not match "img1"; a
                // null Id matches only a null fileId.
                return StringEquals(file.Id, fileId);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InitializeRuntime()
            {
                cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysTrue()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysFalse()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool StringEquals(object left, object right)
            {
                // Casting both sides to string makes == compare characters rather than object
                // references, so equal text from different instances still matches.
                return (string)left == (string)right;
            }
        }

        sealed partial class FactTagMatcher
        {
            public string tag;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public FactTagMatcher()
            {
                InitializeRuntime();
                kus(this);
            }

            internal static void kus(object instance)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool MatchesTag(Fact fact)
            {
                // Tags match only on exact, case-sensitive text, so a fact tagged "Birt" does not
                // match "BIRT".
                return StringEquals(fact.Tag, tag);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InitializeRuntime()
            {
                cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysTrue()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysFalse()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool StringEquals(object left, object right)
            {
                return (string)left == (string)right;
            }
        }

        sealed partial class CodePrefixMatcher
        {
            public string code;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public CodePrefixMatcher()
            {
                InitializeRuntime();
                kvs(this);
            }

            internal static void kvs(object instance)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool KeyStartsWithCode(string key)
            {
                // True when the key begins with the code regardless of case; for example, code
                // "BIRT" matches key "birth" and key "BIRT".
                return StartsWith(key, code, StringComparison.OrdinalIgnoreCase);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CodeStartsWithKey(string key)
            {
                // The key must be at least five characters before the reverse prefix test runs.
                // Key "BIRT" is rejected even for code "BIRTHPLACE", while "BIRTH" is accepted; a
                // null key throws at the length check.
                return GetLength(key) >= 5 && StartsWith(code, key, StringComparison.OrdinalIgnoreCase);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InitializeRuntime()
            {
                cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysTrue()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysFalse()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool StartsWith(object text, object prefix, StringComparison comparison)
            {
                // An empty prefix always passes String.StartsWith, so an empty code makes
                // KeyStartsWithCode true for every key.
                return ((string)text).StartsWith((string)prefix, comparison);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int GetLength(object text)
            {
                return ((string)text).Length;
            }
        }

        sealed partial class FamcMatcher
        {
            public Famc famc;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public FamcMatcher()
            {
                InitializeRuntime();
                kvz(this);
            }

            internal static void kvz(object instance)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool HasSameFamily(Famc other)
            {
                // The two links' family keys are compared ordinally, so a link matches another
                // with the same family regardless of child. Two links whose families are both null
                // also count as a match.
                return StringEquals(other.GetFamily(), famc.GetFamily());
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InitializeRuntime()
            {
                cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysTrue()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysFalse()
            {
                return false;
            }
        }
    }
}
