using App.Storage;
using Telvozo.MyFamilyTree;
using Localization3;
using pb;
using System.IO;
using System.Xml.Serialization;
using XmlCacheStore;

namespace Persistence
{
    /// <summary>
    /// Provides data storage services through writing and reading data streams or data files.
    /// </summary>
    internal static class CollectionStorage
    {
        /// <summary>
        /// Serializer for the DataCollection class, created on first use.
        /// </summary>
        private static XmlSerializer serializer;

        /// <summary>
        /// Serializes the specified DataCollection and saves it to the folder.
        /// </summary>
        /// <param name="dataCollection">Collection of data to save.</param>
        /// <param name="fileName">Path of the folder to save the collection to.</param>
        internal static void SaveCollection(DataCollection dataCollection, string fileName)
        {
            // The same cache name and file name are used by the reading branch for state 7, so a
            // saved folder is always reloaded through the secure XML cache path.
            using (var db = new SecureXmlCache<DataCollection>(StringTable.cwao(34668)))
            {
                db.Save(dataCollection, Path.Combine(fileName, StringTable.cwao(34798)));
            }
        }

        /// <summary>
        /// Loads all data from the specified folder, using the reader that fits the data file found there.
        /// </summary>
        /// <param name="filePath">Folder path to load data from.</param>
        /// <returns>The deserialized DataCollection, or null when no known data file is found.</returns>
        internal static DataCollection LoadCollection(string filePath)
        {
            // The checks run in a fixed order, so when several known files exist the secure XML
            // cache wins, then the encrypted files, and the plain XML file is read only when none
            // of the others is present.
            int inference = GetFileState(filePath);

            // XML serialization
            if (inference == 2)
            {
                return DeserializeXmlCollection(filePath, StringTable.cwao(35150));
            }
            // Encrypted data file
            else if (inference == 3)
            {
                // Only this branch passes a store secret, and it reuses the store name for it; the
                // other two encrypted branches leave it null.
                return ReadEncryptedCollection(
                    filePath,
                    StringTable.cwao(35058),
                    StringTable.cwao(35074),
                    1258,
                    StringTable.cwao(35074)
                    );
            }
            // Encrypted data file
            else if (inference == 4)
            {
                return ReadEncryptedCollection(
                    filePath,
                    StringTable.cwao(34964),
                    StringTable.cwao(34982),
                    10564
                    );
            }
            // Encrypted data file
            else if (inference == 5)
            {
                return ReadEncryptedCollection(
                    filePath,
                    StringTable.cwao(34816),
                    StringTable.cwao(34834),
                    10622
                    );
            }
            // Secure XML cache file
            else if (inference == 7)
            {
                return ReadCollectionWithQuery(filePath, StringTable.cwao(34798), StringTable.cwao(34668));
            }

            // A folder with none of the known files gives state -1 and ends here, so callers must
            // handle a null collection.
            return null;
        }

        /// <summary>
        /// Reads a collection from a secure XML cache file.
        /// </summary>
        /// <param name="filePath">Folder that holds the file.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="cacheName">Name passed to the cache.</param>
        /// <returns>The loaded DataCollection.</returns>
        private static DataCollection ReadCollectionWithQuery(string filePath, string fileName, string cacheName)
        {
            DataCollection datacollection;

            // The cache is disposed as soon as the load returns, so the returned collection must
            // not depend on it staying open.
            using (var cache = new SecureXmlCache<DataCollection>(cacheName))
            {
                datacollection = cache.Load(Path.Combine(filePath, fileName));
            }
            return datacollection;
        }

        /// <summary>
        /// Reads a collection from an encrypted data file.
        /// </summary>
        /// <param name="filePath">Folder that holds the file.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="storeName">Name passed to the store.</param>
        /// <param name="storeVersion">Number passed to the store.</param>
        /// <param name="storeSecret">Optional value passed to the store.</param>
        /// <returns>The loaded DataCollection.</returns>
        private static DataCollection ReadEncryptedCollection(string filePath, string fileName, string storeName, int storeVersion, string storeSecret = null)
        {
            DataCollection datacollection;

            // Arguments go to the store as name, secret, version, which differs from this method's
            // parameter order.
            using (var store = new EncryptedStore<DataCollection>(storeName, storeSecret, storeVersion))
            {
                datacollection = store.ReadEncryptedFile(Path.Combine(filePath, fileName));
            }
            return datacollection;
        }

        /// <summary>
        /// This function receives a path to an xml file, reads it, and creates an instance of the DataCollection class from the file's contents.
        /// </summary>
        /// <param name="filePath">Folder that holds the xml file.</param>
        /// <param name="readingSerializationKey">Name of the xml file.</param>
        /// <returns>The deserialized DataCollection.</returns>
        private static DataCollection DeserializeXmlCollection(string filePath, string readingSerializationKey)
        {
            // A Serializer for the DataCollection class.  This tells
            // the deserialize method how to create the objects when it
            // loads them from the XML file.
            if (serializer == null)
            {
                serializer = new XmlSerializer(typeof(DataCollection));
            }

            // FileMode.Open throws when the file is missing, but this method is reached only after
            // GetFileState has found it.
            using (var stream = new FileStream(Path.Combine(filePath, readingSerializationKey), FileMode.Open, FileAccess.Read))
            {
                return ConfigReader.DeserializeXml<DataCollection>(stream, serializer);
            }
        }

        /// <summary>
        /// Detects which known data file exists in the specified folder.
        /// </summary>
        /// <param name="filePath">Desired folder path.</param>
        /// <returns>The type of file detected in the folder, or -1 when none is found.</returns>
        private static int GetFileState(string filePath)
        {
            int result;

            // Each branch must name the same file that LoadCollection then opens for that state,
            // or loading will fail on a missing file.
            if (File.Exists(Path.Combine(filePath, StringTable.cwao(34798))))
            {
                result = 7;
            }
            else if (File.Exists(Path.Combine(filePath, StringTable.cwao(34816))))
            {
                result = 5;
            }
            else if (File.Exists(Path.Combine(filePath, StringTable.cwao(34964))))
            {
                result = 4;
            }
            else if (File.Exists(Path.Combine(filePath, StringTable.cwao(35058))))
            {
                result = 3;
            }
            else if (File.Exists(Path.Combine(filePath, StringTable.cwao(35150))))
            {
                result = 2;
            }
            else
            {
                result = -1;
            }
            return result;
        }
    }
}
