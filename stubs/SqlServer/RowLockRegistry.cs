// Stand-in for SQL Server (System.Data.SqlClient) over SQLite: the row locks that a GLOBAL SCROLL_LOCKS
// cursor takes on FETCH. SQLite has no row locks, so they live here, process-wide, keyed by
// (database file, table, rowid) and owned by the SqlConnection whose cursor fetched the row.
using System.Collections.Generic;
using System.IO;

namespace System.Data.SqlClient
{
    internal static class RowLockRegistry
    {
        sealed class Entry { public SqlConnection Owner; public int Count; }

        static readonly object Gate = new object();
        static readonly Dictionary<string, Entry> Locks = new Dictionary<string, Entry>(StringComparer.OrdinalIgnoreCase);

        public static string Key(string databaseFile, string table, long rowid) =>
            Path.GetFullPath(databaseFile) + "|" + table + "|" + rowid;

        /// <summary>Takes the lock for <paramref name="owner"/>; false when another connection holds it.</summary>
        public static bool TryAcquire(string key, SqlConnection owner)
        {
            lock (Gate)
            {
                if (Locks.TryGetValue(key, out Entry e))
                {
                    if (e.Owner != owner) return false;
                    e.Count++;
                }
                else Locks[key] = new Entry { Owner = owner, Count = 1 };
                return true;
            }
        }

        public static void Release(string key, SqlConnection owner)
        {
            lock (Gate)
            {
                if (Locks.TryGetValue(key, out Entry e) && e.Owner == owner && --e.Count == 0)
                    Locks.Remove(key);
            }
        }
    }
}
