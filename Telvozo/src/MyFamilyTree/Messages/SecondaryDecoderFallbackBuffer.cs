/*
 * Decodes bytes that a decoder rejected by running them through a second Encoding given at
 * construction, then returns the resulting characters one at a time. Fallback converts the whole
 * byte array at once, keeps the char array in refCode, and sets the read position _BaseCode to -1
 * and the count facadeCode to the array length. GetNextChar moves the position forward and lowers
 * the count, MovePrevious undoes one such step, and Remaining reports the count.
 */
#pragma warning disable 1591

namespace MyFamilyTree.Messages
{
    using System.Runtime.CompilerServices;
    using System.Text;

    /// <summary>
    /// Fallback buffer that supplies the characters decoded by the secondary encoding.
    /// </summary>
    internal partial class SecondaryDecoderFallbackBuffer : DecoderFallbackBuffer
    {
        /// <summary>
        /// Holds the secondary Encoding as object; ConnectSupportedParameter casts it back.
        /// </summary>
        private readonly object configCode;
        private int _BaseCode;
        private object refCode;
        private int facadeCode;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal SecondaryDecoderFallbackBuffer(Encoding first)
        {
            if (ReflectSupportedParameter())
            {
                IncludeSupportedParameter();
                if (ReflectSupportedParameter())
                {
                    QuerySupportedParameter(this);
                    // A position of -1 means nothing has been read, so the first GetNextChar reads
                    // index 0. A count of -1 makes GetNextChar return '\0' until Fallback runs.
                    _BaseCode = -1;
                    facadeCode = -1;
                }
            }
            else
            {
                facadeCode = -1;
            }

            configCode = first;
        }

        internal static void QuerySupportedParameter(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Fallback(byte[] v, int previousb)
        {
            // The index argument is not used: every byte in v is decoded, from offset 0 through
            // v.Length.
            refCode = ConnectSupportedParameter(configCode, v, 0, v.Length);

            if (ReflectSupportedParameter())
            {
                _BaseCode = -1;
            }

            // Example: if the bytes decode to two chars, the count becomes 2, and GetNextChar
            // returns char 0, then char 1, then '\0'.
            facadeCode = ((System.Array)refCode).Length;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Reset()
        {
            base.Reset();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override char GetNextChar()
        {
            char errorCode;

            if (facadeCode <= 0)
            {
                errorCode = '\0';
                return errorCode;
            }

            // ResetSupportedParameter returns false, so every read that gets past the check above
            // lowers the count.
            if (!ResetSupportedParameter())
            {
                facadeCode--;
            }

            _BaseCode++;
            errorCode = ((char[])refCode)[_BaseCode];
            return errorCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool MovePrevious()
        {
            // Stepping back is refused before any read, so the position never goes
            // below -1.
            if (_BaseCode < 0)
            {
                return false;
            }

            if (ReflectSupportedParameter())
            {
                _BaseCode--;
            }

            // Raising the count lets the character just stepped back over be read again.
            facadeCode++;
            return true;
        }

        public override int Remaining
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return facadeCode;
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void IncludeSupportedParameter()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
               
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReflectSupportedParameter()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ResetSupportedParameter()
        {
            return false;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConnectSupportedParameter(object a, object b, int c, int d)
        {
            // GetChars returns a char[], and the casts in Fallback and GetNextChar depend on that.
            return ((Encoding)a).GetChars((byte[])b, c, d);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void TestSupportedParameter(object a)
        {
            ((DecoderFallbackBuffer)a).Reset();
        }

    }
}
