/*
 * Reads and writes a T as XML that is deflate-compressed and AES-encrypted, with a hash at the
 * start of the file. DeleteAttr writes a zero placeholder, the header fields and the encrypted
 * payload, then hashes everything after the placeholder and writes that hash over it. ListAttr
 * hashes the same kind of range and compares the result with a value from its mapper before
 * decrypting. Both methods take their layout, cipher and hash algorithm from mapper objects built
 * from the instance key, which Dispose zeros.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Telvozo.Authentication;
using Telvozo.Records;
using Telvozo.Services;
using Telvozo.Stubs;
using MyFamilyTree.Factories;
using MyFamilyTree.Licensing;
using MyFamilyTree.Workers;

namespace Telvozo.States
{
    internal sealed class RequestItem<T> : IDisposable
    {
        private const string Context = "xml";
        /// <summary>
        /// Serializer used for both reading and writing the payload.
        /// </summary>
        private readonly System.Xml.Serialization.XmlSerializer candidateItem;
        /// <summary>
        /// Key bytes given to each mapper: ListAttr passes a clone, DeleteAttr passes the array
        /// itself, and Dispose zeros it.
        /// </summary>
        private byte[] m_MethodItem;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal T ListAttr(string def, int? result = default)
        {
            if (!File.Exists(def)) return default;
            MapperItem mapper;
            byte[] key = (byte[])m_MethodItem.Clone();
            // Only result 6 selects ManagerItem; null and every other value use WatcherItem.
            switch (result)
            {
                case 6:
                    mapper = new ManagerItem(key, CustomerCustomer.DeleteGenericInitializer(212616), def);
                    break;
                default:
                    mapper = new WatcherItem(key, CustomerCustomer.DeleteGenericInitializer(212616), def);
                    break;
            }
            try
            {
                using (Stream stream = new FileStream(def, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // A file shorter than the mapper's payload offset returns default(T) before
                    // any hashing.
                    if (stream.Length < mapper.CalcAttr())
                    {
                        return default;
                    }
                    stream.Seek(mapper.ComputePage(), SeekOrigin.Begin);
                    // Hashes from ComputePage() to the end of the file, which is the range
                    // DeleteAttr covers when it writes the hash.
                    byte[] hash = mapper.ConnectAttr().ComputeHash(stream);
                    if (!PolicyPublisherStub.RemoveAttr(hash, mapper.FindPage()))
                    {
                        return default;
                    }
                    // Decryption starts at CalcAttr(), so every header byte before that offset is
                    // skipped.
                    stream.Seek(mapper.CalcAttr(), SeekOrigin.Begin);
                    return XmlSerialization.DeserializeXml<T>(new DeflateStream(new CryptoStream(stream, mapper.PrintAttr().CreateDecryptor(), CryptoStreamMode.Read), CompressionMode.Decompress), candidateItem);
                }
            }
            catch
            {
                // Any exception, including a bad padding block or malformed XML, becomes
                // default(T), the same result as a missing file or a hash mismatch.
                return default;
            }
            finally
            {
                // The working copy of the key bytes is cleared after every read, success or failure;
                // the instance key stays intact for later calls.
                Array.Clear(key, 0, key.Length);
                mapper?.Dispose();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool DeleteAttr(T first, string result)
        {
            string directory = Path.GetDirectoryName(result);
            if (directory != null)
            {
                Directory.CreateDirectory(directory);
            }
            MockServiceFactory.SortValue(result);
            // Unlike ListAttr, the writer gets the instance key itself rather than a clone.
            using (WatcherItem watcher = new WatcherItem(m_MethodItem, CustomerCustomer.DeleteGenericInitializer(212616)))
            {
                FileStream fileStream = null;
                CryptoStream cryptoStream = null;
                DeflateStream deflateStream = null;
                try
                {
                    fileStream = new FileStream(result, FileMode.Create, FileAccess.Write);
                    // Zero bytes reserve the first ComputePage() bytes for the hash that is
                    // written at the end.
                    fileStream.Write(new byte[watcher.ComputePage()], 0, watcher.ComputePage());
                    // The header, the PushPage() bytes and the IV follow the placeholder, each
                    // written with a length from the watcher, so each length must fit its array or
                    // Write throws.
                    fileStream.Write(watcher.Header, 0, watcher.ClonePage());
                    fileStream.Write(watcher.PushPage(), 0, watcher.RatePage());
                    fileStream.Write(watcher.IV, 0, watcher.VisitPage());
                    cryptoStream = new CryptoStream(fileStream, watcher.PrintAttr().CreateEncryptor(), CryptoStreamMode.Write);
                    deflateStream = new DeflateStream(cryptoStream, CompressionMode.Compress, false);
                    XmlSerialization.SerializeXml<T>(deflateStream, first, candidateItem);
                }
                finally
                {
                    // Only the outermost stream that exists is disposed. The DeflateStream, opened
                    // with leaveOpen false, closes the CryptoStream, which by default closes the
                    // file. This chain also flushes the last compressed and padded block before
                    // the hash pass.
                    if (deflateStream != null)
                    {
                        deflateStream.Dispose();
                    }
                    else if (cryptoStream != null)
                    {
                        cryptoStream.Dispose();
                    }
                    else
                    {
                        fileStream?.Dispose();
                    }
                }
                // The finished file is reopened; hashing has to wait until all three streams are
                // closed so the final block is on disk.
                using (var output = new FileStream(result, FileMode.Open))
                {
                    output.Seek(watcher.ComputePage(), SeekOrigin.Begin);
                    var hash = watcher.ConnectAttr().ComputeHash(output);
                    output.Seek(0, SeekOrigin.Begin);
                    // Writes the first ComputePage() bytes of the hash over the placeholder, so
                    // the hash must be at least that long.
                    output.Write(hash, 0, watcher.ComputePage());
                    output.Flush();
                }
                // Errors while writing propagate to the caller; true is returned only after the
                // hash is stored.
                return true;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        ~RequestItem()
        {
            // The finalizer passes false, which leaves the key untouched; only Dispose clears it.
            FindAttr(false);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FindAttr(bool readinit)
        {
            if (readinit)
            {
                Array.Clear(m_MethodItem, 0, m_MethodItem.Length);
            }
        }
        /// <summary>
        /// Clears the key and suppresses finalization.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            FindAttr(true);
            GC.SuppressFinalize(this);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ChangeFailureImporter() => true;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DefineFailureImporter() => false;
    }
}
