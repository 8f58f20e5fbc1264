/*
 * Holds the keys, sizes and cipher objects for one encrypted file, and fixes the order in which
 * they are built. Subclasses supply the key derivation and the cipher setup through the abstract
 * methods, which the constructors call in a set order: SetSizes, then salt and context, then
 * Initialize to derive keys from the password, then the AES and HMAC setup. The encrypting path
 * makes a fresh salt and lets the subclass make a fresh IV. The decrypting path first reads the
 * stored tag, header, salt and IV from the start of the file. Dispose releases the cipher objects
 * and zeroes the two derived key arrays.
 */
#region ' Options '

using System;

using System.IO;

using System.Runtime.CompilerServices;

using System.Security.Cryptography;

namespace Telvozo.MyFamilyTree.Crypto
{
    /// <summary>
    /// Each subclass must set DerivedKeyB and HMACKey in Initialize, because the constructors call
    /// its cipher setup right afterwards and that setup keys AES and HMAC from them.
    /// </summary>
    internal abstract class EncryptionOptions : IDisposable
    {
        #region ' Fields '

        /// <summary>
        /// When reading, this holds the PrefixSize bytes that follow the stored tag. When writing,
        /// it holds the header passed in by the caller.
        /// </summary>
        private byte[] _Header;
        private byte[] _Salt;
        private byte[] _IV;
        /// <summary>
        /// When reading, this holds the HMACSize bytes at the very start of the file.
        /// </summary>
        private byte[] _DerivedKeyA;
        /// <summary>
        /// Key for the symmetric algorithm. The subclass sets it in Initialize, and Dispose zeroes
        /// it.
        /// </summary>
        private byte[] _DerivedKeyB;
        /// <summary>
        /// Key for Hmac. It is set alongside DerivedKeyB and zeroed with it in Dispose.
        /// </summary>
        private byte[] _HMACKey;
        private int _BlockSize;
        private int _SaltSize;
        private int _KeySize;
        private int _FileBufferSize;
        private int _IVSize;
        private int _HMACSize;
        private int _PrefixSize;
        private int _DerivedKeyRounds;
        private string _HashName;
        private string _Context;
        /// <summary>
        /// Owned by this object; Dispose disposes it together with _Algorithm.
        /// </summary>
        private HMAC _HMAC;
        private SymmetricAlgorithm _Algorithm;

        #endregion

        #region ' Constructors '

        /// <summary>
        /// Encrypting constructor: a fresh random salt, then the keys from the password, then the
        /// AES object with a fresh IV and the HMAC.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected EncryptionOptions(byte[] header, byte[] password, string context)
        {
            // Sizes must come first, since the salt length and every later step read them.
            SetSizes();
            Header = header;
            // The salt must exist before the keys are derived, because it is an input to PBKDF2.
            Salt = CryptoRandom.GetRandomNumbers(SaltSize);
            // Context must be set before Initialize, because the subclass's key derivation reads
            // it.
            Context = context;
            Initialize(password);
            // Runs after Initialize so that the cipher and HMAC can be keyed with the keys just
            // derived.
            EncryptFileToHeader();
        }

        /// <summary>
        /// Decrypting constructor: reads the stored hash, header, salt and IV from the start of the
        /// file, then derives the same keys from the password.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected EncryptionOptions(byte[] password, string context, string filename)
        {
            SetSizes();
            // Allocated with HMACSize bytes so that the stored tag fills it exactly.
            DerivedKeyA = new byte[HMACSize];
            Header = new byte[PrefixSize];
            Salt = new byte[SaltSize];
            IV = new byte[IVSize];
            Context = context;
            // Any exception from opening or reading the file is caught and ignored, and
            // construction continues. In that case the arrays keep the contents they were
            // allocated with.
            try
            {
                // FileShare.Read lets other readers open the same file at the same time.
                using (FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // Read order follows the written layout: hash, header, salt, IV.
                    if (stream.Length >= EncryptionHeaderSize)
                    {
                        // Reached only when the file is at least EncryptionHeaderSize bytes long.
                        // A shorter file skips all four reads, but key derivation below still
                        // runs.
                        stream.Read(DerivedKeyA, 0, HMACSize);
                        stream.Read(Header, 0, PrefixSize);
                        stream.Read(Salt, 0, SaltSize);
                        stream.Read(IV, 0, IVSize);
                    }
                }
            }
            catch
            {
            }
            // Same derivation as on writing, now with the salt read from the file, so the same
            // password and context yield the same keys.
            Initialize(password);
            // Builds the cipher with the IV read from the file.
            DecryptHeaderToFile();
        }

        /// <summary>
        /// The layout sizes: HMAC-SHA512 tag 64 + header 32 + salt 32 + IV 16 = 144 bytes ahead of
        /// the ciphertext; the header starts at byte 64, where the format is read from. Block and
        /// key sizes are in bits.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetSizes()
        {
            BlockSize = 128;
            KeySize = 256;
            SaltSize = 32;
            IVSize = 16;
            HMACSize = 64;
            PrefixSize = 32;
            DerivedKeyRounds = 10000;
            // The hash algorithm name comes from a string table lookup by numeric id.
            HashName = Localization3.StringTable.cwao(324542);
        }

        #endregion

        #region ' Methods '

        #region ' Abstract '

        /// <summary>
        /// Called by both constructors with the password, after Salt and Context are in place.
        /// </summary>
        protected abstract void Initialize(byte[] header);

        protected abstract byte[] AESKDF(byte[] prk, string context);

        protected abstract byte[] SHA256KDF(byte[] prk, string context);

        /// <summary>
        /// Turns the password into the pseudorandom key that AESKDF and SHA256KDF expand.
        /// </summary>
        protected abstract byte[] PRF(byte[] prk);

        /// <summary>
        /// Encrypting side: creates the cipher with a new IV, plus the HMAC.
        /// </summary>
        protected abstract void EncryptFileToHeader();

        /// <summary>
        /// Decrypting side: creates the cipher with the stored IV, plus the HMAC.
        /// </summary>
        protected abstract void DecryptHeaderToFile();

        #endregion

        #region ' Concrete '

        #region ' Properties '

        #region ' Header '

        public byte[] Header
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Header; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _Header = value; }
        }

        #endregion

        #region ' Salt '

        public byte[] Salt
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Salt; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _Salt = value; }
        }

        #endregion

        #region ' IV '

        public byte[] IV
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IV; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _IV = value; }
        }

        #endregion

        #region ' DerivedKeyA '

        public byte[] DerivedKeyA
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _DerivedKeyA; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _DerivedKeyA = value; }
        }

        #endregion

        #region ' DerivedKeyB '

        /// <summary>
        /// Unlike most properties here, both accessors are protected, so only subclasses can read
        /// the derived AES key.
        /// </summary>
        protected byte[] DerivedKeyB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _DerivedKeyB; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _DerivedKeyB = value; }
        }

        #endregion

        #region ' HMACKey '

        /// <summary>
        /// Both accessors are protected, so the HMAC key is only reachable from subclasses.
        /// </summary>
        protected byte[] HMACKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _HMACKey; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _HMACKey = value; }
        }

        #endregion

        #region ' BlockSize '

        public int BlockSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _BlockSize; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _BlockSize = value; }
        }

        #endregion

        #region ' SaltSize '

        public int SaltSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _SaltSize; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _SaltSize = value; }
        }

        #endregion

        #region ' KeySize '

        public int KeySize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _KeySize; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _KeySize = value; }
        }

        #endregion

        #region ' FileBufferSize '

        public int FileBufferSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _FileBufferSize; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _FileBufferSize = value; }
        }

        #endregion

        #region ' IVSize '

        public int IVSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IVSize; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _IVSize = value; }
        }

        #endregion

        #region ' HMACSize '

        public int HMACSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _HMACSize; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _HMACSize = value; }
        }

        #endregion

        #region ' PrefixSize '

        public int PrefixSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _PrefixSize; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _PrefixSize = value; }
        }

        #endregion

        #region ' DerivedKeyRounds '

        public int DerivedKeyRounds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _DerivedKeyRounds; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _DerivedKeyRounds = value; }
        }

        #endregion

        #region ' HashName '

        public string HashName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _HashName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _HashName = value; }
        }

        #endregion

        #region ' Context '

        public string Context
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Context; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _Context = value; }
        }

        #endregion

        #region ' EncryptionHeaderSize '

        /// <summary>
        /// Sum of the four prefix parts. The decrypting constructor reads the prefix only when the
        /// file is at least this long.
        /// </summary>
        public int EncryptionHeaderSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return PrefixSize + HMACSize + IVSize + SaltSize; }
        }

        #endregion

        #region ' HMAC '

        public HMAC Hmac
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _HMAC; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _HMAC = value; }
        }

        #endregion

        #region ' Algorithm '

        /// <summary>
        /// Set by the subclass's cipher setup; Dispose disposes it.
        /// </summary>
        public SymmetricAlgorithm Algorithm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Algorithm; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _Algorithm = value; }
        }

        #endregion

        #endregion

        #region ' Dispose '

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose(bool disposing)
        {
            // Only the explicit path releases anything; a call with false returns at once.
            if (!disposing)
                return;

            HMAC hmac = Hmac;
            if (hmac != null)
                hmac.Dispose();

            SymmetricAlgorithm algorithm = Algorithm;
            if (algorithm != null)
                algorithm.Dispose();

            // Zeroes the derived key bytes in place so they do not stay in memory after disposal.
            // Salt, IV and DerivedKeyA are left as they are.
            if (DerivedKeyB != null && DerivedKeyB.Length != 0)
                Array.Clear(DerivedKeyB, 0, DerivedKeyB.Length);

            if (HMACKey != null && HMACKey.Length != 0)
                Array.Clear(HMACKey, 0, HMACKey.Length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Standard pattern: release managed resources, then tell the garbage collector that no
            // finalization is needed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #endregion

        #endregion
    }
}

#endregion
