using SQLite;

namespace GarviDor.Core.Database
{
    /// <summary>
    /// Called with an open SQLiteConnection so an implementation can set up the database on it.
    /// </summary>
    public interface IDatabaseDelegate
    {
        /// <summary>
        /// Initialization the specified connection.
        /// </summary>
        /// <param name="connection">Connection.</param>
        void Initialization(SQLiteConnection connection);
    }
}
