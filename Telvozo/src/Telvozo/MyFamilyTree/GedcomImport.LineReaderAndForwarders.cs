/*
 * Imports GEDCOM text by keeping a line-oriented text reader (aerk) and a byte-level BinaryReader
 * (aerm) in step. After each line is read, the byte reader is moved past the same line ending.
 * When decoding fails, the file at path aesi is reopened one byte further on and the work
 * continues. A pre-pass over the file logs bytes that are not valid in its encoding. The remaining
 * static members are thin wrappers that take Object arguments, cast them to one framework type and
 * call a single member, so a wrong argument type throws InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using Telvozo.MyFamilyTreeLocalization;
using Microsoft.CSharp.RuntimeBinder;

namespace Telvozo.MyFamilyTree {
   /// <summary>
   /// Provides methods to import from Gedcom.
   /// </summary>
   partial class GedcomImport {
      /// <summary>
      /// A link from a child to a family.
      /// </summary>
      private partial class Famc : ObjectBaseWithNote {
         /// <summary>
         /// Set and read only through PageReference; the other fields below either have a property
         /// of their own or are written and read by code outside this file.
         /// </summary>
         private String pageReference;

         private String pedigree;

         private String status;

         private String relationToFather;

         private String relationToMother;

         private String type;

         private Boolean isPrivate;

         private String unspecified1;

         private String unspecified2;

         /// <summary>
         /// Takes or sets the page reference.
         /// </summary>
         public String PageReference {
            get { return pageReference; }
            set { pageReference = value; }
         }

         /// <summary>
         /// Takes or sets the pedigree.
         /// </summary>
         public String Pedigree {
            get { return pedigree; }
            set { pedigree = value; }
         }

         /// <summary>
         /// Takes or sets the status.
         /// </summary>
         public String Status {
            get { return status; }
            set { status = value; }
         }
      }

      /// <summary>
      /// Whether the family record holds any data.
      /// </summary>
      /// <param name="record"></param>
      /// <returns></returns>
      internal static Boolean HasData(object record) {
         // The record must cast to Fam, ObjectBaseWithNote and ObjectWithMultimediaItemBase, or an
         // InvalidCastException is thrown. The checks are joined with ||, so evaluation stops at
         // the first one that finds data. Any non-null NumberOfChildren counts as data, whatever
         // its value.
         return ((Fam)record).Facts.Any() || ((Fam)record).Facts2.Any() || ((ObjectBaseWithNote)record).Notes.Notes.Any() || ((Fam)record).Privacy.IsPrivate || ((Fam)record).Privacy.IsReadOnly || ((ObjectWithMultimediaItemBase)record).Multimedia.Any() || ((Fam)record).NumberOfChildren != null || ((Fam)record).Authors.Any() || ((Fam)record).Citations.Citations.Any();
      }

      /// <summary>
      /// Reads the next character from the byte reader.
      /// </summary>
      /// <returns></returns>
      internal static int ReadNextChar() {
         // Recovery on an ArgumentException: take the base stream position plus one, dispose aerm,
         // reopen the file at path aesi for shared read, seek to that byte and rebuild aerm with
         // encoding aesj. For example, a failure with the stream at 120 resumes at byte 121. Each
         // consecutive failure adds one level of recursion.
         try {
            return ReadChar(aerm); // returns char as integer or -1 at the end
         } catch (ArgumentException) {
            Int64 position = GetPosition(GetBaseStream(aerm)) + 1;
            // Disposing the BinaryReader also closes the stream it wraps, so a new FileStream must
            // be opened before seeking.
            DisposeReader(aerm);
            aeri = new FileStream((String)aesi, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            Seek(aeri, position, SeekOrigin.Begin);
            aerm = new BinaryReader((Stream)aeri, (Encoding)aesj);
            return ReadNextChar();
         } catch (EndOfStreamException) {
            // BinaryReader.ReadChar throws EndOfStreamException when no bytes remain, and this is
            // turned into the -1 sentinel.
            return -1;
         }
      }

      /// <summary>
      /// Peeks at the next character of the byte reader.
      /// </summary>
      /// <returns></returns>
      internal static int PeekNextChar() {
         try {
            // At the end of data PeekChar returns -1, and the UInt16 cast turns it into 65535.
            // Callers that compare the result with 10 or 13 then simply find no match.
            return (UInt16)PeekChar(aerm);
         } catch (ArgumentException) {
            // Uses the same reopen-and-skip-one-byte recovery as ReadNextChar, and retries the
            // peek on the rebuilt reader.
            Int64 position = GetPosition(GetBaseStream(aerm)) + 1;
            DisposeReader(aerm);
            aeri = new FileStream((String)aesi, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            Seek(aeri, position, SeekOrigin.Begin);
            aerm = new BinaryReader((Stream)aeri, (Encoding)aesj);
            return PeekNextChar();
         } catch (EndOfStreamException) {
            return -1;
         }
      }

      /// <summary>
      /// Reads the next line and moves the byte reader past the same line.
      /// </summary>
      /// <returns></returns>
      internal static String ReadNextLine() {
         // The text reader returns the line without its terminator, or null at the end. The loop
         // below then moves the byte reader aerm over the same characters and stops just after the
         // line break, so the two readers stay aligned.
         String line = (String)ReadLine(aerk);
         Boolean done = false;
         while (!done) {
            Int32 chr = ReadNextChar();
            if (chr == -1) {
               done = true;
            } else if (chr == 10) {
               // could be LF+CR
               Int32 next = PeekNextChar();
               // TextReader.ReadLine has already stopped at the LF alone. If a CR follows, its
               // next ReadLine would return an empty line for that CR. The CR is therefore
               // consumed on both readers so that no extra line appears.
               if (next == 13) {
                  ReadNextChar();
                  ReadLine(aerk);
               }
               done = true;
            } else if (chr == 13) {
               // could be CR+LF
               Int32 next = PeekNextChar();
               // For a CR followed by LF, ReadLine has already taken both characters as one
               // terminator, so only the byte reader has to skip the LF.
               if (next == 10)
                  ReadNextChar();
               done = true;
            }
         }

         return line;
      }

      /// <summary>
      /// Reports the bytes that are invalid in the encoding of the file.
      /// </summary>
      internal static void CheckForInvalidBytes() {
         // read the file once to find all encoding problems
         if (StringEquals(GetBodyName(aesj), GetString(48674))) {
            // This branch handles an encoding whose body name matches the resource string. Here
            // each byte is tested on its own with ByteValidator and no decoding is done.
            List<Byte> invalidBytes = new List<Byte>();
            // Reads aese bytes (cast to Int32) from aerl. ReadBytes returns fewer bytes if the
            // stream ends first.
            Byte[] bytes = (Byte[])ReadBytes(aerl, (Int32)aese);
            for (Int32 i = 0; i < bytes.Length; i++) {
               Byte value = bytes[i];
               if (!ByteValidator.IsAllowedByte(value))
                  invalidBytes.Add(value);
            }

            // Each invalid occurrence is kept, so a repeated byte is listed once per occurrence.
            // The decoding branch below applies Distinct instead.
            if (invalidBytes.Any())
               WriteLog((String)Format(Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_InvalidBytes, ByteExtensions.ToFormattedString((Byte[])ToByteArray(invalidBytes))), aesd);

            return;
         }

         // conversion necessary
         List<Byte> unknownBytes = new List<Byte>();
         // The loop stops once the base stream has advanced aese bytes past this start position,
         // or at the end of the stream.
         Int64 start = GetPosition(GetBaseStream(aerl));
         while (GetPosition(GetBaseStream(aerl)) < start + aese) {
            try {
               ReadChar(aerl);
            } catch (DecoderFallbackException exception) {
               // The decoder exception carries the raw bytes it could not map. After collecting
               // them, aerl is rebuilt one byte past the current position, this time with encoding
               // aesk, and the loop continues from there.
               unknownBytes.AddRange((IEnumerable<Byte>)GetBytesUnknown(exception));
               Int64 position = GetPosition(GetBaseStream(aerl)) + 1;
               DisposeReader(aerl);
               aerj = new FileStream((String)aesi, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
               Seek(aerj, position, SeekOrigin.Begin);
               aerl = new BinaryReader((Stream)aerj, (Encoding)aesk);
            } catch (EndOfStreamException) {
               break;
            }
         }

         if (unknownBytes.Any())
            WriteLog((String)Format(Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_InvalidBytes, ByteExtensions.ToFormattedString(unknownBytes.Distinct().ToArray())), aesd);
      }

      internal static Object GetBodyName(Object p) {
         // Unwrapping forwarders follow: each casts its Object argument(s) to the named type and
         // returns that member's result unchanged.
         return ((Encoding)p).BodyName;
      }

      internal static Object GetString(Int32 p) {
         // Returns the resource string stored under this numeric id, as an Object that callers
         // cast to String.
         return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(p);
      }

      internal static Boolean StringEquals(Object p, Object p_2) {
         // Uses the String == operator: an ordinal comparison in which two nulls are equal and
         // null differs from any string.
         return (String)p == (String)p_2;
      }

      internal static Int32 GetCodePage(Object p) {
         return ((Encoding)p).CodePage;
      }

      internal static Object GetEncoding(Int32 p, Object p_2, Object p_3) {
         // Builds a code-page encoding with the given encoder and decoder fallbacks. The fallback
         // objects decide whether unmappable data is replaced or throws, as
         // DecoderFallbackException does in CheckForInvalidBytes.
         return Encoding.GetEncoding(p, (EncoderFallback)p_2, (DecoderFallback)p_3);
      }

      internal static Boolean IsNullOrWhiteSpace(Object p) {
         return String.IsNullOrWhiteSpace((String)p);
      }

      internal static Boolean MoveNext(Object p) {
         return ((System.Collections.IEnumerator)p).MoveNext();
      }

      internal static void DisposeObject(Object p) {
         ((IDisposable)p).Dispose();
      }

      internal static Int32 GetPersonCount(Object p) {
         return ((Collection<Person>)p).Count;
      }

      internal static Int32 GetSourceCount(Object p) {
         return ((Collection<Source>)p).Count;
      }

      internal static Boolean AlwaysTrue() {
         // Constant results that callers can use wherever a Boolean-returning call is expected.
         return true;
      }

      internal static Boolean AlwaysFalse() {
         return false;
      }

      internal static Boolean IsNullOrEmpty(Object p) {
         return String.IsNullOrEmpty((String)p);
      }

      internal static Object Concat(Object p, Object p_2, Object p_3) {
         return System.String.Concat((string)p, (string)p_2, (string)p_3);
      }

      internal static Object Concat(Object p, Object p_2) {
         return System.String.Concat((string)p, (string)p_2);
      }

      internal static DateTime GetNow() {
         // Local time. GetUtcNow below returns the time in UTC.
         return DateTime.Now;
      }

      internal static Object Format(Object p, Object p_2) {
         // Formats with the current culture. FormatWithProvider takes an explicit provider and an
         // argument array.
         return String.Format((String)p, p_2);
      }

      internal static Boolean StringEquals(Object p, Object p_2, StringComparison p_3) {
         return ((String)p).Equals((String)p_2, p_3);
      }

      internal static Object Trim(Object p) {
         return ((String)p).Trim();
      }

      internal static Object GetInvariantCulture() {
         return CultureInfo.InvariantCulture;
      }

      internal static Object Join(Object p, Object p_2) {
         // The second argument must be a String array, not any other sequence.
         return String.Join((String)p, (String[])p_2);
      }

      internal static Object ToUpperInvariant(Object p) {
         return ((String)p).ToUpperInvariant();
      }

      internal static void ClearStringDictionary(Object p) {
         ((Dictionary<String, String>)p).Clear();
      }

      internal static void ClearNoteDictionary(Object p) {
         ((Dictionary<String, Note>)p).Clear();
      }

      internal static void ClearFamList(Object p) {
         ((List<Fam>)p).Clear();
      }

      internal static Int32 GetLength(Object p) {
         // Behaves the same as GetStringLength.
         return ((String)p).Length;
      }

      internal static Boolean StartsWith(Object p, Object p_2) {
         return ((String)p).StartsWith((String)p_2);
      }

      internal static Boolean EndsWith(Object p, Object p_2) {
         return ((String)p).EndsWith((String)p_2);
      }

      internal static Int32 GetStringLength(Object p) {
         return ((String)p).Length;
      }

      internal static Object Substring(Object p, Int32 p_2, Int32 p_3) {
         return ((String)p).Substring(p_2, p_3);
      }

      internal static Boolean StringNotEquals(Object p, Object p_2) {
         return (String)p != (String)p_2;
      }

      internal static Boolean Contains(Object p, Object p_2) {
         return ((String)p).Contains((String)p_2);
      }

      internal static Object Split(Object p, Object p_2, StringSplitOptions p_3) {
         // The separators must be passed as a Char array. StringSplitOptions.RemoveEmptyEntries
         // drops empty pieces.
         return ((String)p).Split((Char[])p_2, p_3);
      }

      internal static Object AppendLine(Object p) {
         return ((StringBuilder)p).AppendLine();
      }

      internal static Object Append(Object p, Object p_2) {
         return ((StringBuilder)p).Append((String)p_2);
      }

      internal static Object ClearBuilder(Object p) {
         // StringBuilder.Clear returns the same builder, so calls can be chained.
         // ClearStringBuilder behaves the same.
         return ((StringBuilder)p).Clear();
      }

      internal static Boolean IsMatch(Object p, Object p_2) {
         return ((Regex)p).IsMatch((String)p_2);
      }

      internal static Object Match(Object p, Object p_2) {
         // The static Regex.Match takes the input first and the pattern second.
         return Regex.Match((String)p, (String)p_2);
      }

      internal static Object GetCaptureValue(Object p) {
         return ((System.Text.RegularExpressions.Capture)p).Value;
      }

      internal static Object Replace(Object p, Object p_2, Object p_3) {
         return ((String)p).Replace((String)p_2, (String)p_3);
      }

      internal static RuntimeTypeHandle GetTypeHandle(Int32 token) {
         // Resolves a numeric token to a runtime type handle, which GetTypeFromHandle turns into a
         // Type.
         return JIeEb4un8IMKPGyRAi.M3rVYw9C4dON5ByYfI.apse(token);
      }

      internal static Type GetTypeFromHandle(RuntimeTypeHandle p) {
         return Type.GetTypeFromHandle(p);
      }

      internal static Object CreateArgumentInfo(CSharpArgumentInfoFlags p, Object p_2) {
         // Together with CreateConvertBinder, this builds the C# runtime-binder objects used for
         // dynamic conversions.
         return CSharpArgumentInfo.Create(p, (String)p_2);
      }

      internal static Object CreateConvertBinder(CSharpBinderFlags p, Type p_2, Type p_3) {
         return Binder.Convert(p, p_2, p_3);
      }

      internal static DateTime GetUtcNow() {
         return DateTime.UtcNow;
      }

      internal static Object GetExtension(Object p) {
         return Path.GetExtension((String)p);
      }

      internal static Object GetFileNameWithoutExtension(Object p) {
         return Path.GetFileNameWithoutExtension((String)p);
      }

      internal static Object FormatWithProvider(Object p, Object p_2, Object p_3) {
         return String.Format((IFormatProvider)p, (String)p_2, (System.Object[])p_3);
      }

      internal static Object ToUpperCase(Object p) {
         // Behaves the same as ToUpperInvariant above.
         return ((String)p).ToUpperInvariant();
      }

      internal static Object Split(Object p, Object p_2) {
         return ((String)p).Split((Char[])p_2);
      }

      internal static void ClearObjeDictionary(Object p) {
         ((Dictionary<String, GedcomObje>)p).Clear();
      }

      internal static void ClearFamcDictionary(Object p) {
         ((Dictionary<String, Famc>)p).Clear();
      }

      internal static void ClearFamsDictionary(Object p) {
         ((Dictionary<String, Fams>)p).Clear();
      }

      internal static Object ClearStringBuilder(Object p) {
         return ((StringBuilder)p).Clear();
      }

      internal static void DisposeStream(Object p) {
         ((Stream)p).Dispose();
      }

      internal static Object GetBaseStream(Object p) {
         return ((BinaryReader)p).BaseStream;
      }

      internal static Int64 GetPosition(Object p) {
         // For the BinaryReader-based readers, this is the base stream's byte offset. Because of
         // buffering it can be ahead of the characters decoded so far.
         return ((Stream)p).Position;
      }

      internal static Int32 Peek(Object p) {
         // TextReader.Peek returns -1 when no more characters are available.
         return ((TextReader)p).Peek();
      }

      internal static void CloseWriter(Object p) {
         ((System.IO.TextWriter)p).Close();
      }

      internal static Object GetUtf8() {
         return System.Text.Encoding.UTF8;
      }

      internal static void WriteLine(Object p, Object p_2) {
         ((TextWriter)p).WriteLine((String)p_2);
      }

      internal static void WriteLine(Object p) {
         ((System.IO.TextWriter)p).WriteLine();
      }

      internal static void WriteLine(Object p, Object p_2, Object p_3, Object p_4) {
         ((TextWriter)p).WriteLine((String)p_2, p_3, p_4);
      }

      internal static Object GetEncodingName(Object p) {
         return ((Encoding)p).EncodingName;
      }

      internal static void WriteLine(Object p, Object p_2, Object p_3, Object p_4, Object p_5) {
         ((TextWriter)p).WriteLine((String)p_2, p_3, p_4, p_5);
      }

      internal static void InitializeRuntime() {
         cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
      }

      internal static Char ReadChar(Object p) {
         return ((BinaryReader)p).ReadChar();
      }

      internal static void DisposeReader(Object p) {
         ((System.IO.BinaryReader)p).Dispose();
      }

      internal static Int64 Seek(Object p, Int64 p_2, SeekOrigin p_3) {
         // Returns the new position in the stream.
         return ((System.IO.Stream)p).Seek(p_2, p_3);
      }

      internal static Int32 PeekChar(Object p) {
         // BinaryReader.PeekChar returns -1 at the end of the stream or when the stream cannot
         // seek.
         return ((System.IO.BinaryReader)p).PeekChar();
      }

      internal static Object ReadLine(Object p) {
         return ((System.IO.TextReader)p).ReadLine();
      }

      internal static Object ReadBytes(Object p, Int32 p_2) {
         return ((System.IO.BinaryReader)p).ReadBytes(p_2);
      }

      internal static Object ToByteArray(Object p) {
         return ((List<Byte>)p).ToArray();
      }

      internal static Object GetBytesUnknown(Object p) {
         // The bytes the decoder could not convert, as reported by the fallback exception.
         return ((DecoderFallbackException)p).BytesUnknown;
      }

      internal static bool aevn(object first, object second) {
         // Same ordinal, null-aware comparison as StringEquals.
         return (string)first == (string)second;
      }

      // Hidden-string lookup: gives the placeholder "s" + id (no texts are decoded).
      internal static string aevm(int id)
      {
         // Same lookup as GetString, with the result cast to String.
         return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
      }

      // Hidden-string lookup: gives the placeholder "s" + id (no texts are decoded).
      internal static string DecodeString(int id)
      {
         // Same lookup as aevm.
         return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
      }
   }
}
