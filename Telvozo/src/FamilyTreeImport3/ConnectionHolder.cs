using System.Data.SQLite;

namespace FamilyTreeImport3
{
    /// <summary>
    /// Holds the open connection to the database being imported, passed by ref to the table
    /// readers so they all read through the one connection.
    /// </summary>
    internal struct ConnectionHolder
    {
        public SQLiteConnection Connection;
    }
}
