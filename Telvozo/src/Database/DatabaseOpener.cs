using LiteDB;
using Localization3;
using StringExtensions;
using System.Globalization;

namespace Database
{
    /// <summary>
    /// Provides database opening and encryption services.
    /// </summary>
    internal static class DatabaseOpener
    {
        /// <summary>
        /// Opens a LiteDB instance on the database file.
        /// </summary>
        /// <param name="filepath">The file path to the database file.</param>
        /// <param name="connectionString">Optional extended connection string.</param>
        /// <param name="engineVersion">The integer value of the database engine to use when interacting with the database file. Defaults to 2.</param>
        /// <returns>The opened database.</returns>
        internal static LiteDatabase OpenLiteDatabase(string filepath, string connectionString = null, int? engineVersion = null)
        {
            // The invariant culture keeps the engine version number formatted the same on every
            // system locale.
            return new LiteDatabase(string.Format(CultureInfo.InvariantCulture, StringTable.cwao(35176), filepath,
                connectionString ?? StringTable.cwao(35278),
                engineVersion ?? 2));
        }

        /// <summary>
        /// Changes the encryption key of the database file.
        /// </summary>
        /// <param name="filepath">The file path to the database file.</param>
        /// <param name="connectionString">Optional extended connection string.</param>
        /// <param name="engineVersion">The integer value of the database engine to use when interacting with the database file.</param>
        internal static void SetDatabaseKey(string filepath, string connectionString, int? engineVersion)
        {
            // The database is opened with the caller's connection string, which must still unlock
            // the file before its key can be changed.
            using (var db = OpenLiteDatabase(filepath, connectionString, engineVersion))
            {
                // The new key is the same fixed value OpenLiteDatabase uses when no connection
                // string is given, so afterwards the file opens with the default arguments. Both
                // the key and the database are disposed once the change is done.
                using (var key = StringHelpers.ToSecureString(StringTable.cwao(35278)))
                {
                    db.ChangeDatabaseKey(key);
                }
            }
        }
    }
}
