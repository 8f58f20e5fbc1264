/*
 * Finds the bytes in a file that a text encoding cannot decode and turns them into a message.
 * OpenWithEncoding must run first: it stores the path and encoding, picks the encoding to decode
 * with, builds a decoder, and opens the file twice, once under a BinaryReader and once under a
 * GedcomByteReader. ReadString then uses one of three strategies, chosen by the encoding's body
 * name, to collect the bad bytes from the next span or line. ReopenAt moves the BinaryReader to an
 * absolute offset, and Close drops the state. All state is static, so every caller shares one open
 * file.
 */
namespace Telvozo.Dispatcher {
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.CompilerServices;
  using System.Text;

  internal partial class GedcomEncodingChecker {
    /// <summary>
    /// Scratch byte array that ReadString fills with one multi-byte sequence at a time, so that
    /// sequence can be decoded on its own.
    /// </summary>
    private static readonly object _ManagerCode;
    /// <summary>
    /// Encoding that decodes each copied sequence in ReadString's second branch; a throw marks that
    /// sequence's lead byte as invalid.
    /// </summary>
    static object m_WatcherCode;
    /// <summary>
    /// Encoding passed to OpenWithEncoding; its BodyName picks the branch in ReadString.
    /// </summary>
    static object _ValCode;
    /// <summary>
    /// File path, which ReopenAt uses to open a fresh stream.
    /// </summary>
    static object _TokenCode;
    /// <summary>
    /// Encoding both readers decode with: either the caller's encoding or a rebuilt copy with
    /// exception fallbacks.
    /// </summary>
    static object statusCode;
    /// <summary>
    /// Decoder built from statusCode; it stays unset in the first branch.
    /// </summary>
    static object workerCode;
    /// <summary>
    /// Stream under the BinaryReader, replaced on each ReopenAt.
    /// </summary>
    static object mappingCode;
    /// <summary>
    /// Separate stream for the GedcomByteReader, so reading lines does not move the BinaryReader's
    /// position.
    /// </summary>
    static object _SerializerCode;
    static object _SpecificationCode;
    static object _InstanceCode;
    /// <summary>
    /// Int table indexed by a lead byte shifted right by three, giving that sequence's trailing
    /// byte count; for example, lead byte 195 gives index 24.
    /// </summary>
    private static readonly object modelCode;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void OpenWithEncoding(object setup, object vis) {
      _ValCode = vis;
      _TokenCode = setup;
      // ReadString repeats this same comparison, so both methods must test the same names.
      string bodyName = (string)FlushSupportedParameter(vis);
      // In this branch the encoding is kept unchanged and workerCode is not set. ReadString
      // checks this encoding's bytes against the ComputeBridge ranges and never uses the decoder.
      if (VisitSupportedParameter(bodyName, SortSupportedParameter(29146))) {
        statusCode = vis;
      } else {
        // The caller's encoding is kept only if it does not already use a replacement fallback.
        // The type check is exact, so a subclass of DecoderReplacementFallback does not match.
        if (VisitSupportedParameter(bodyName, SortSupportedParameter(29160))
            && !ComputeSupportedParameter(GetSupportedParameter(vis).GetType(), typeof(System.Text.DecoderReplacementFallback))) {
          statusCode = vis;
        } else {
          // The encoding is rebuilt from its code page with exception fallbacks, so invalid bytes
          // throw DecoderFallbackException instead of being silently replaced. ReadString
          // depends on those exceptions to find the bad bytes.
          statusCode = RunSupportedParameter(PushSupportedParameter(vis), new System.Text.EncoderExceptionFallback(), new System.Text.DecoderExceptionFallback());
        }

        // This is a single stateful decoder shared by every later ReadString call. Passing
        // flush=true on each call resets its state between calls.
        workerCode = FillSupportedParameter(statusCode);
      }

      // FileShare.ReadWrite lets the file be opened even while another handle is writing to it.
      mappingCode = new System.IO.FileStream((string)setup, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
      _SerializerCode = new System.IO.FileStream((string)setup, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
      // Because of statusCode's fallback, ReadChars and ReadBytes-based decoding throw on bad
      // bytes.
      _SpecificationCode = new System.IO.BinaryReader((System.IO.Stream)mappingCode, (System.Text.Encoding)statusCode);
      _InstanceCode = new Telvozo.MyFamilyTree.GedcomByteReader((System.IO.Stream)_SerializerCode, (System.Text.Encoding)statusCode, true);
    }

    /// <summary>
    /// For example, 175 and 187 fall in gaps and return false, while 254 is accepted on its own.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool ComputeBridge(int max_v) {
      // This is the set of byte values accepted for the first encoding in ReadString. Any byte
      // outside these ranges is reported as invalid. Values run from 0 to 255 because the input is
      // a byte.
      return (max_v >= 0 && max_v <= 127)
        || (max_v >= 161 && max_v <= 174)
        || (max_v >= 176 && max_v <= 186)
        || (max_v >= 188 && max_v <= 198)
        || (max_v >= 205 && max_v <= 207)
        || (max_v >= 224 && max_v <= 252)
        || max_v == 254;
    }

    /// <summary>
    /// setupend is the byte count for the first and third branches; the second branch ignores it
    /// and reads one line. Returns an empty string when no invalid byte is found.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string ReadString(long setupend) {
      List<byte> list = new List<byte>();
      string bodyName = (string)FlushSupportedParameter(_ValCode);
      if (VisitSupportedParameter(bodyName, SortSupportedParameter(29146))) {
        // ReadBytes returns fewer bytes near the end of the file, so the loop uses the array's
        // length.
        byte[] byteArray = (byte[])PrintSupportedParameter(_SpecificationCode, (int)setupend);
        for (int byteIndex = 0; byteIndex < byteArray.Length; byteIndex++) {
          byte currentByte = byteArray[byteIndex];
          if (!IsAnselByte(currentByte)) {
            list.Add(currentByte);
          }
        }
      } else if (VisitSupportedParameter(bodyName, SortSupportedParameter(29160))) {
        // Second branch reads one whole line from the GedcomByteReader.
        byte[] bytesCopy = (byte[])LogoutSupportedParameter(_InstanceCode);
        int lineLength = bytesCopy.Length;
        int index = 0;
        try {
          // Fast path: if the whole line decodes, nothing is added. GetCharCount's result is
          // unused; only a throw matters.
          SetSupportedParameter(workerCode, bytesCopy, 0, lineLength, true);
        } catch {
          // Slow scan: bytes up to 127 are single-byte and skipped, and higher bytes start a
          // sequence looked up in the table.
          while (index < lineLength) {
            byte setps = bytesCopy[index];
            if (setps <= 127) {
              index += 1;
            } else {
              int trailingCount = ((int[])modelCode)[setps >> 3];
              StartSupportedParameter(_ManagerCode, 0, 4);
              try {
                // Array.Copy throws ArgumentException when the sequence runs past the line's end
                // or the four-byte buffer. That is caught below and counts as an invalid lead
                // byte.
                ResolveSupportedParameter(bytesCopy, index, _ManagerCode, 0, trailingCount + 1);
                NewSupportedParameter(m_WatcherCode, _ManagerCode, 0, trailingCount + 1);
                // Together with the step below, this skips the whole sequence. For example, index
                // 5 with one trailing byte moves to 7.
                index += trailingCount;
              } catch (DecoderFallbackException) {
                // Only the lead byte is recorded. The index then moves on by one, so the following
                // bytes are scanned again on their own.
                list.Add(setps);
              } catch (System.ArgumentException) {
                list.Add(setps);
              }

              index += 1;
            }
          }
        }
      } else {
        // Position and length are taken before reading, so the slow path can go back to the start
        // of the span.
        long startPosition = MapSupportedParameter(ReadSupportedParameter(_SpecificationCode));
        long streamLength = ManageSupportedParameter(ReadSupportedParameter(_SpecificationCode));
        try {
          // Fast path: if the whole span decodes, nothing is added and the reader stays after the
          // span.
          byte[] setLinkChain = (byte[])PrintSupportedParameter(_SpecificationCode, (int)setupend);
          SetSupportedParameter(workerCode, setLinkChain, 0, (int)setupend, true);
        } catch {
          // ReadBytes has already used up the span, so the reader is rebuilt at the span's start.
          RemoveSupportedParameter(startPosition);
          // Decodes one char at a time until the end of the span.
          while (MapSupportedParameter(ReadSupportedParameter(_SpecificationCode)) < startPosition + setupend) {
            try {
              VerifySupportedParameter(_SpecificationCode, 1);
            } catch (DecoderFallbackException excessiveSupportedParameter) {
              // The undecodable bytes are recorded, then the reader is reopened one byte past the
              // current position so the loop can move on.
              list.AddRange((byte[])LoginSupportedParameter(excessiveSupportedParameter));
              RemoveSupportedParameter(MapSupportedParameter(ReadSupportedParameter(_SpecificationCode)) + 1);
            } catch (System.IO.EndOfStreamException) {
              break;
            } catch (Exception) {
              break;
            }

            // Also stops at the file's end, even when the span reaches past it.
            if (MapSupportedParameter(ReadSupportedParameter(_SpecificationCode)) >= streamLength) {
              break;
            }
          }
        }
      }

      if (!list.Any()) {
        return string.Empty;
      }

      // The collected bytes are converted by RateSupportedParameter and inserted as argument {0}
      // of the Gedcom_InvalidBytes resource string.
      return (string)InstantiateSupportedParameter(WriteSupportedParameter(), RateSupportedParameter(CheckSupportedParameter(list)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Close() {
      // Clears the scratch buffer and drops the encoding, the file path and the decoder.
      // OpenWithEncoding has to run again before ReadString is used.
      StartSupportedParameter(_ManagerCode, 0, 4);
      _ValCode = null;
      _TokenCode = null;
      statusCode = null;
      workerCode = null;
      // Disposing the BinaryReader also closes the stream under it.
      if (_SpecificationCode != null) {
        ForgotSupportedParameter(_SpecificationCode);
      }

      if (_InstanceCode != null) {
        ((Telvozo.MyFamilyTree.GedcomByteReader)_InstanceCode).Dispose();
      }
    }

    /// <summary>
    /// Holds no per-instance state, since all working fields are static. The second call has an
    /// empty body.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GedcomEncodingChecker() {
      CalculateSupportedParameter();
      InvokeSupportedParameter(this);
    }

    internal static void InvokeSupportedParameter(object instance)
    {
    }

    /// <summary>
    /// Disposes the current reader and its stream, opens the stored path again, seeks to absolute
    /// offset i_ID and wraps it with the same encoding. It needs _TokenCode and statusCode from
    /// OpenWithEncoding.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ReopenAt(long i_ID) {
      RegisterSupportedParameter(_SpecificationCode);
      mappingCode = new System.IO.FileStream((string)_TokenCode, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
      RevertSupportedParameter(mappingCode, i_ID, System.IO.SeekOrigin.Begin);
      _SpecificationCode = new System.IO.BinaryReader((System.IO.Stream)mappingCode, (System.Text.Encoding)statusCode);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object FlushSupportedParameter(object a) {
      return ((System.Text.Encoding)a).BodyName;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object SortSupportedParameter(int info_Y) {
      return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
    }

    /// <summary>
    /// Ordinal, case-sensitive string equality, which is also true when both values are null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool VisitSupportedParameter(object a, object b) {
      return (string)a == (string)b;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetSupportedParameter(object a) {
      return ((System.Text.Encoding)a).DecoderFallback;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static RuntimeTypeHandle SearchSupportedParameter(int token) {
      return Telvozo.Maps.DispatcherStubMap.LoginFailureUtils(token);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static System.Type SetupSupportedParameter(System.RuntimeTypeHandle a) {
      return System.Type.GetTypeFromHandle(a);
    }

    /// <summary>
    /// Exact type equality, so a derived type does not match.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool ComputeSupportedParameter(System.Type a, System.Type b) {
      return a == b;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int PushSupportedParameter(object a) {
      return ((System.Text.Encoding)a).CodePage;
    }

    /// <summary>
    /// Encoding.GetEncoding throws if the code page is not available.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object RunSupportedParameter(int a, object b, object c) {
      return System.Text.Encoding.GetEncoding(a, (System.Text.EncoderFallback)b, (System.Text.DecoderFallback)c);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object FillSupportedParameter(object a) {
      return ((System.Text.Encoding)a).GetDecoder();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool DisableSupportedParameter() {
      return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool CollectSupportedParameter() {
      return false;
    }

    /// <summary>
    /// May return fewer than b bytes at the end of the stream.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object PrintSupportedParameter(object a, int b) {
      return ((System.IO.BinaryReader)a).ReadBytes(b);
    }

    /// <summary>
    /// True means the byte is accepted; ReadString collects only bytes that return false.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsAnselByte(int max_v) {
      return ComputeBridge(max_v);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object LogoutSupportedParameter(object a) {
      return ((Telvozo.MyFamilyTree.GedcomByteReader)a).ReadLineBytes();
    }

    /// <summary>
    /// Passing flush true clears the decoder's state after the call.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int SetSupportedParameter(object a, object b, int c, int d, bool e) {
      return ((System.Text.Decoder)a).GetCharCount((byte[])b, c, d, e);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void StartSupportedParameter(object a, int b, int c) {
      System.Array.Clear((System.Array)a, b, c);
    }

    /// <summary>
    /// Array.Copy throws ArgumentException when the range goes past either array.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ResolveSupportedParameter(object a, int b, object c, int d, int e) {
      System.Array.Copy((System.Array)a, b, (System.Array)c, d, e);
    }

    /// <summary>
    /// Decodes with this encoding's own fallback, so a bad sequence can throw
    /// DecoderFallbackException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object NewSupportedParameter(object a, object b, int c, int d) {
      return ((System.Text.Encoding)a).GetChars((byte[])b, c, d);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ReadSupportedParameter(object a) {
      return ((System.IO.BinaryReader)a).BaseStream;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long MapSupportedParameter(object a) {
      return ((System.IO.Stream)a).Position;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long ManageSupportedParameter(object a) {
      return ((System.IO.Stream)a).Length;
    }

    /// <summary>
    /// Forwards to ReopenAt, which replaces _SpecificationCode.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void RemoveSupportedParameter(long i_ID) {
      ReopenAt(i_ID);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object VerifySupportedParameter(object a, int b) {
      // Reading one char may consume several bytes. Failures surface as DecoderFallbackException
      // because of the exception fallback set in OpenWithEncoding.
      return ((System.IO.BinaryReader)a).ReadChars(b);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object LoginSupportedParameter(object a) {
      // The bytes the decoder could not map, as reported by the fallback.
      return ((System.Text.DecoderFallbackException)a).BytesUnknown;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object WriteSupportedParameter() {
      return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_InvalidBytes;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CheckSupportedParameter(object a) {
      // Copies the collected bytes into a new array.
      return ((System.Collections.Generic.List<byte>)a).ToArray();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object RateSupportedParameter(object a) {
      return global::MyFamilyTree.Licensing.GlobalStub.CollectStruct(a);
    }

    /// <summary>
    /// The format string takes the converted bytes as its single argument.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object InstantiateSupportedParameter(object a, object b) {
      return String.Format((string)a, b);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ForgotSupportedParameter(object a) {
      ((System.IO.BinaryReader)a).Dispose();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CalculateSupportedParameter() {
      Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CountSupportedParameter(object a, System.RuntimeFieldHandle b) {
      System.Runtime.CompilerServices.RuntimeHelpers.InitializeArray((System.Array)a, b);
    }

    /// <summary>
    /// Frees the old reader before ReopenAt creates a new one.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void RegisterSupportedParameter(object a) {
      ((System.IO.BinaryReader)a).Dispose();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long RevertSupportedParameter(object a, long b, System.IO.SeekOrigin c) {
      // Seek with SeekOrigin.Begin treats b as an absolute offset from the start of the file.
      return ((System.IO.Stream)a).Seek(b, c);
    }
  }
}
