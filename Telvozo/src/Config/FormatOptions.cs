/*
 * Holds formatting switches as static fields, so every caller shares one copy: a
 * concatenation-spacing flag, a blob decode mode and two more flags behind get/set method pairs.
 * ResetOptions puts all four back to their starting values.
 */
namespace Config
{
    internal class FormatOptions
    {
        private static bool _fixConcatenationSpacing;
        private static bool _needDecodeUtf8BomSequence;
        private static bool _needGuessTextEncoding;
        private static BlobDecodeKind _blobDecodeMode;
        internal static bool FixConcatenationSpacing { get => _fixConcatenationSpacing; set => _fixConcatenationSpacing =value; }
        internal static BlobDecodeKind BlobDecodeMode { get => _blobDecodeMode; set =>_blobDecodeMode =value; }


        /// <summary>
        /// Returns _needDecodeUtf8BomSequence, which SetSpacingFlag writes. It is separate from the
        /// field behind FixConcatenationSpacing.
        /// </summary>
        internal static bool GetSpacingFlag()
        {
            return _needDecodeUtf8BomSequence;
        }


        internal static void SetSpacingFlag(bool value)
        {
            _needDecodeUtf8BomSequence = value;
        }


        /// <summary>
        /// Pairs with SetBlobFlag over _needGuessTextEncoding. BlobDecodeMode keeps its own field.
        /// </summary>
        internal static bool GetBlobFlag()
        {
            return _needGuessTextEncoding;
        }


        internal static void SetBlobFlag(bool value)
        {
            _needGuessTextEncoding = value;
        }


        internal static void ResetOptions()
        {
            // Sets SimpleFix1, not Original; before any reset the field holds Original, the zero
            // value of the enum.
            BlobDecodeMode = BlobDecodeKind.SimpleFix1;
            _needDecodeUtf8BomSequence = false;
            _needGuessTextEncoding = false;
            FixConcatenationSpacing = false;
        }


        internal enum BlobDecodeKind
        {
            Original,
            SimpleFix1,
            Default,
            Padded,
            Alternate
        }
    }
}
