/*
 * Gives decoders a fallback that keeps the secondary Encoding passed to its constructor. Each time
 * a buffer is requested, it builds a new SecondaryDecoderFallbackBuffer around that Encoding, so
 * each buffer has its own read position and count.
 */
#pragma warning disable 1591

namespace Telvozo.Shared
{
    using System.Runtime.CompilerServices;
    using System.Text;

    /// <summary>
    /// Decoder fallback that decodes invalid byte sequences with a secondary encoding.
    /// </summary>
    internal partial class SecondaryDecoderFallback : DecoderFallback
    {
        private readonly object _MockCode;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SecondaryDecoderFallback(Encoding v)
        {
            // FindSupportedParameter returns false, so the else branch runs: first the stub call,
            // then the empty ValidateSupportedParameter.
            if (FindSupportedParameter())
            {
                ValidateSupportedParameter(this);
            }
            else
            {
                UpdateSupportedParameter();
                if (InitSupportedParameter())
                {
                    ValidateSupportedParameter(this);
                }
            }

            // Stored as object; CreateFallbackBuffer casts it back to Encoding.
            _MockCode = v;
        }

        internal static void ValidateSupportedParameter(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override DecoderFallbackBuffer CreateFallbackBuffer()
        {
            return new global::MyFamilyTree.Messages.SecondaryDecoderFallbackBuffer((Encoding)_MockCode);
        }

        /// <summary>
        /// Reports 1 as the largest number of characters that one fallback is declared to yield.
        /// </summary>
        public override int MaxCharCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 1; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateSupportedParameter()
        {
            Stubs.ContextPublisherStub.VerifyFailureUtils();
        }          
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitSupportedParameter()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FindSupportedParameter()
        {
            return false;
        }
    }
}
