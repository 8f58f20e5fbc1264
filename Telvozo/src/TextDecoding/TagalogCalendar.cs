/*
 * Supplies a decoder fallback that decodes bytes the main decoder cannot read with a second
 * encoding, given at construction, and hands the resulting characters back one at a time.
 * CustomDecoderFallback creates a new buffer on each CreateFallbackBuffer call, and each buffer
 * keeps its own cursor, so Fallback has to run before GetNextChar yields anything.
 */
#region Using Directives

using System.Text;

#endregion
namespace TextDecoding
{
    class CustomDecoderFallback : DecoderFallback
    {
        readonly Encoding encoding;

        public CustomDecoderFallback(Encoding encoding) {
            this.encoding = encoding;
        }

        public override DecoderFallbackBuffer CreateFallbackBuffer() {
            return new TextDecodingBuffers.CustomDecoderFallbackBuffer(this.encoding);
        }

        public override int MaxCharCount {
            get {
                return 1;
            }
        }
    }
}
namespace TextDecodingBuffers
{
    class CustomDecoderFallbackBuffer : DecoderFallbackBuffer
    {
        readonly Encoding encoding;

        int index;

        char[] chars;

        int remaining;

        internal CustomDecoderFallbackBuffer(Encoding encoding) {
            this.index = -1;
            this.remaining = -1;
            this.encoding = encoding;
        }

        /// <summary>
        /// Each call decodes the whole run of unknown bytes and resets the cursor, which discards
        /// any chars still left from an earlier run.
        /// </summary>
        public override bool Fallback(byte[] bytesUnknown, int position) {
            this.chars = this.encoding.GetChars(bytesUnknown, 0, bytesUnknown.Length);
            this.index = -1;
            this.remaining = this.chars.Length;
            return true;
        }

        /// <summary>
        /// Returning '\0' once the chars run out tells the decoder the fallback is spent; before
        /// the first Fallback call, remaining is -1, so the result is '\0' then as well.
        /// </summary>
        public override char GetNextChar() {
            if(this.remaining > 0)
            {
                this.remaining--;
                this.index++;
                return this.chars[this.index];
            }
            return '\0';
        }

        public override bool MovePrevious() {
            // Stepping back is refused only before any read, so the first char can be re-read
            // too.
            if(this.index < 0)
            {
                return false;
            }
            this.index--;
            this.remaining++;
            return true;
        }

        public override int Remaining {
            get {
                return this.remaining;
            }
        }
    }
}
