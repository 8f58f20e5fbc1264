/*
 * Holds the keys and per-payload values for an authenticated symmetric cipher whose stored form
 * begins with a fixed prefix of signature, header, salt and IV. One constructor prepares a new
 * payload: it takes a header, draws a random salt and lets the cipher generate the IV. The other
 * two constructors read that prefix from a file or a byte array. In all three, a master key is
 * stretched from the password and salt, then turned into separate cipher and MAC keys with the
 * same purpose and context, and zeroed once both are made. Subclasses supply the algorithms and
 * derivation functions as delegates.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Localization3;
using Random;
using tq;

namespace Encryption.Base
{
    internal abstract class PayloadCipherBase : IDisposable
    {
        private byte[] header;
        private byte[] salt;
        private byte[] iv;
        private byte[] signature;
        /// <summary>
        /// The sizes below are the ones every constructor uses: the setters are protected instance
        /// methods, so a subclass can only call them after the base constructor body has run. Block
        /// and key sizes are in bits; the IV, salt, header and signature sizes are in bytes.
        /// </summary>
        private int blockSize = 128;
        private int ivSize = 16;
        private int keySize = 256;
        private int masterKeySize = 32;
        private int saltSize = 32;
        private int headerSize = 32;
        /// <summary>
        /// 64 bytes matches the output length of the HMAC-SHA512 that PayloadCipher supplies.
        /// </summary>
        private int signatureSize = 64;
        private int iterationCount = 10000;
        /// <summary>
        /// Passed unchanged to both the encryption and authentication key derivers, so it does not
        /// by itself separate the two keys.
        /// </summary>
        private string purpose = StringTable.cwao(324542);
        private string context;
        private HMAC mac;
        private SymmetricAlgorithm cipher;

        public byte[] Header
        {
            get { return header; }
            protected set { header = value; }
        }

        public byte[] GetSalt()
        {
            return salt;
        }

        protected void SetSalt(byte[] value)
        {
            salt = value;
        }

        public byte[] IV
        {
            get { return iv; }
            protected set { iv = value; }
        }

        /// <summary>
        /// Filled only by the two reading constructors; the constructor for a new payload leaves it
        /// null.
        /// </summary>
        public byte[] GetSignature()
        {
            return signature;
        }

        protected void SetSignature(byte[] value)
        {
            signature = value;
        }

        public int GetBlockSize()
        {
            return blockSize;
        }

        protected void SetBlockSize(int value)
        {
            blockSize = value;
        }

        public int GetIvSize()
        {
            return ivSize;
        }

        protected void SetIvSize(int value)
        {
            ivSize = value;
        }

        public int GetKeySize()
        {
            return keySize;
        }

        protected void SetKeySize(int value)
        {
            keySize = value;
        }

        public int GetMasterKeySize()
        {
            return masterKeySize;
        }

        protected void SetMasterKeySize(int value)
        {
            masterKeySize = value;
        }

        public int GetSaltSize()
        {
            return saltSize;
        }

        protected void SetSaltSize(int value)
        {
            saltSize = value;
        }

        public int GetHeaderSize()
        {
            return headerSize;
        }

        protected void SetHeaderSize(int value)
        {
            headerSize = value;
        }

        public int GetSignatureSize()
        {
            return signatureSize;
        }

        protected void SetSignatureSize(int value)
        {
            signatureSize = value;
        }

        public int GetIterationCount()
        {
            return iterationCount;
        }

        protected void SetIterationCount(int value)
        {
            iterationCount = value;
        }

        public string GetPurpose()
        {
            return purpose;
        }

        protected void SetPurpose(string value)
        {
            purpose = value;
        }

        public string Context
        {
            get { return context; }
            protected set { context = value; }
        }

        /// <summary>
        /// Length of the stored prefix; with the initial sizes this is 64 + 32 + 32 + 16 = 144
        /// bytes, and a file shorter than that is not read.
        /// </summary>
        public int GetTotalSize()
        {
            return GetSignatureSize() + GetHeaderSize() + GetSaltSize() + GetIvSize();
        }

        public HMAC GetMac()
        {
            return mac;
        }

        protected void SetMac(HMAC value)
        {
            mac = value;
        }

        public SymmetricAlgorithm GetCipher()
        {
            return cipher;
        }

        protected void SetCipher(SymmetricAlgorithm value)
        {
            cipher = value;
        }

        /// <summary>
        /// Prepares a new payload from a caller-supplied header, a fresh random salt and an IV
        /// generated by the cipher.
        /// </summary>
        protected PayloadCipherBase(byte[] header, byte[] password, string context, Func<SymmetricAlgorithm> cipherFactory, Func<HMAC> macFactory, Func<byte[], byte[], int, int, byte[]> masterKeyDeriver, Func<byte[], int, string, string, byte[]> encryptionKeyDeriver, Func<byte[], int, string, string, byte[]> authenticationKeyDeriver)
        {
            Header = header;
            SetSalt(RandomBytes.GenerateBytes(GetSaltSize()));
            Context = context;
            // Must follow SetSalt, because the derivation reads the salt; it passes 10000
            // iterations and the master key size 32.
            byte[] masterKey = masterKeyDeriver(password, GetSalt(), GetIterationCount(), GetMasterKeySize());
            SetCipher(cipherFactory());
            // With a block size of 128 bits, the GenerateIV call below produces a 16-byte IV,
            // which agrees with the IV size used when the prefix is read back.
            GetCipher().BlockSize = GetBlockSize();
            GetCipher().KeySize = GetKeySize();
            GetCipher().Key = encryptionKeyDeriver(masterKey, GetKeySize(), GetPurpose(), Context);
            GetCipher().GenerateIV();
            IV = BufferPool.CopyOrNull(GetCipher().IV);
            SetMac(macFactory());
            // The MAC key comes from the same master key as the cipher key; only the deriver
            // delegate differs, so any separation between the two keys comes from the subclass's
            // derivers.
            GetMac().Key = authenticationKeyDeriver(masterKey, GetKeySize(), GetPurpose(), Context);
            // Zeroing waits until both keys are derived; moving it earlier would feed zeros into
            // the second derivation.
            if (masterKey != null)
            {
                BufferPool.ZeroFill(masterKey);
            }
        }

        /// <summary>
        /// Reads an existing payload from a file; buffers are allocated at the initial sizes and
        /// filled from the start of the file in the order signature, header, salt, IV.
        /// </summary>
        protected PayloadCipherBase(byte[] password, string context, string path, Func<SymmetricAlgorithm> cipherFactory, Func<HMAC> macFactory, Func<byte[], byte[], int, int, byte[]> masterKeyDeriver, Func<byte[], int, string, string, byte[]> encryptionKeyDeriver, Func<byte[], int, string, string, byte[]> authenticationKeyDeriver)
        {
            SetSignature(new byte[GetSignatureSize()]);
            Header = new byte[GetHeaderSize()];
            SetSalt(new byte[GetSaltSize()]);
            IV = new byte[GetIvSize()];
            Context = context;
            try
            {
                // The file is opened for reading, while other processes may still read it.
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // A file shorter than the prefix makes the constructor return before any key
                    // is derived, so GetCipher and GetMac stay null.
                    if (stream.Length < GetTotalSize())
                    {
                        return;
                    }
                    stream.Read(GetSignature(), 0, GetSignatureSize());
                    stream.Read(Header, 0, GetHeaderSize());
                    stream.Read(GetSalt(), 0, GetSaltSize());
                    stream.Read(IV, 0, GetIvSize());
                }
            }
            catch
            {
            }
            byte[] masterKey = masterKeyDeriver(password, GetSalt(), GetIterationCount(), GetMasterKeySize());
            SetCipher(cipherFactory());
            GetCipher().BlockSize = GetBlockSize();
            GetCipher().KeySize = GetKeySize();
            GetCipher().Key = encryptionKeyDeriver(masterKey, GetKeySize(), GetPurpose(), Context);
            // The IV read from the file is given to the cipher instead of generating one, so it
            // matches the IV the payload was created with.
            GetCipher().IV = IV;
            GetCipher().CreateDecryptor();
            SetMac(macFactory());
            GetMac().Key = authenticationKeyDeriver(masterKey, GetKeySize(), GetPurpose(), Context);
            if (masterKey != null)
            {
                BufferPool.ZeroFill(masterKey);
            }
        }

        /// <summary>
        /// Reads the prefix from the start of a byte array in the same order as the file
        /// constructor.
        /// </summary>
        protected PayloadCipherBase(byte[] password, string context, byte[] data, Func<SymmetricAlgorithm> cipherFactory, Func<HMAC> macFactory, Func<byte[], byte[], int, int, byte[]> masterKeyDeriver, Func<byte[], int, string, string, byte[]> encryptionKeyDeriver, Func<byte[], int, string, string, byte[]> authenticationKeyDeriver)
        {
            SetSignature(new byte[GetSignatureSize()]);
            Header = new byte[GetHeaderSize()];
            SetSalt(new byte[GetSaltSize()]);
            IV = new byte[GetIvSize()];
            Context = context;
            // The stream covers only the first 144 bytes; an array shorter than that makes the
            // MemoryStream constructor throw ArgumentException, because there is no length check
            // to return early.
            using (MemoryStream stream = new MemoryStream(data, 0, GetSignatureSize() + GetHeaderSize() + GetSaltSize() + GetIvSize()))
            {
                stream.Read(GetSignature(), 0, GetSignatureSize());
                stream.Read(Header, 0, GetHeaderSize());
                stream.Read(GetSalt(), 0, GetSaltSize());
                stream.Read(IV, 0, GetIvSize());
            }
            byte[] masterKey = masterKeyDeriver(password, GetSalt(), GetIterationCount(), GetMasterKeySize());
            SetCipher(cipherFactory());
            GetCipher().BlockSize = GetBlockSize();
            GetCipher().KeySize = GetKeySize();
            GetCipher().Key = encryptionKeyDeriver(masterKey, GetKeySize(), GetPurpose(), Context);
            GetCipher().IV = IV;
            GetCipher().CreateDecryptor();
            SetMac(macFactory());
            GetMac().Key = authenticationKeyDeriver(masterKey, GetKeySize(), GetPurpose(), Context);
            BufferPool.ZeroFill(masterKey);
        }

        /// <summary>
        /// Releases only the HMAC and cipher objects; when disposing is false nothing is done,
        /// because every field holds a managed object.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }
            // Either object may be null after the file constructor returned early, so each one is
            // checked before it is disposed.
            HMAC currentMac = GetMac();
            if (currentMac != null)
            {
                currentMac.Dispose();
            }
            SymmetricAlgorithm currentCipher = GetCipher();
            if (currentCipher != null)
            {
                currentCipher.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
