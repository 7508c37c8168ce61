// The SQLite index of ResService (update_res.data): opens, creates and queries the database through Mono.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;

namespace LuaLib.Sqlite
{
    /// <summary>
    /// A column that was never set reads as null, the same as a column that held SQL NULL.
    /// </summary>
    public class DataRow
    {
        private readonly Dictionary<string, object> mValues = new Dictionary<string, object>();

        public object this[string column]
        {
            get
            {
                object value;
                mValues.TryGetValue(column, out value);
                return value;
            }
            set { mValues[column] = value; }
        }
    }

    public class DataTable
    {
        private readonly List<DataRow> mRows = new List<DataRow>();

        /// <summary>
        /// This is the live list, so callers that add or remove rows change the table itself.
        /// </summary>
        public List<DataRow> Rows
        {
            get { return mRows; }
        }

        public DataRow this[int index]
        {
            get { return mRows[index]; }
        }
    }

    public static class SQLTools
    {
        /// <summary>
        /// The connection type is loaded by name at run time. If the assembly can't be found,
        /// Type.GetType throws, and OpenOrCreateDB logs the error and returns false.
        /// </summary>
        private const string SqliteConnectionType = "Mono.Data.Sqlite.SqliteConnection, Mono.Data.Sqlite, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756";

        // The tables ResService reads and replaces into.
        private static readonly string[] CreateTables =
        {
            "create table if not exists update_file_info(path text primary key, md5 text, version integer)",
            "create table if not exists uncompress_info(path text primary key, version integer)",
            "create table if not exists client_info(info_type text primary key, info_value integer)",
        };

        /// <summary>
        /// The handles given out as IntPtr are only keys into this map (1, 2, 3, ...), not native
        /// pointers. IntPtr.Zero is never issued, so it marks a failed open.
        /// </summary>
        private static readonly Dictionary<IntPtr, DbConnection> sConnections = new Dictionary<IntPtr, DbConnection>();
        private static int sNextHandle = 1;

        // A relative path is taken under the writable root.
        public static bool OpenOrCreateDB(out IntPtr db, string path)
        {
            // db stays Zero on every failure path.
            db = IntPtr.Zero;
            string fullPath = Path.IsPathRooted(path) ? path : Util.GetWritablePath(path);
            try
            {
                string dir = Path.GetDirectoryName(fullPath);
                if (!string.IsNullOrEmpty(dir))
                {
                    // The folders are made first, so a path whose folders don't exist yet can
                    // still be opened.
                    Directory.CreateDirectory(dir);
                }
                Type type = Type.GetType(SqliteConnectionType, true);
                DbConnection conn = (DbConnection)Activator.CreateInstance(type, "Data Source=" + fullPath);
                conn.Open();
                // The tables are created on every open; "if not exists" keeps an existing database
                // and its rows.
                foreach (string sql in CreateTables)
                {
                    Execute(conn, sql);
                }
                // A handle is issued only after the connection has opened and the tables exist, so
                // a failed open never leaves an entry in the map.
                lock (sConnections)
                {
                    db = new IntPtr(sNextHandle++);
                    sConnections[db] = conn;
                }
                return true;
            }
            catch (Exception e)
            {
                QLog.LogError("SQLTools.OpenOrCreateDB {0} failed: {1}", fullPath, e.Message);
                return false;
            }
        }

        /// <summary>
        /// Runs through ExecuteQuery, so a failure is only logged, and an unknown handle does
        /// nothing.
        /// </summary>
        public static void SetDBSyncModeOff(IntPtr db)
        {
            ExecuteQuery(db, "pragma synchronous = off");
        }

        /// <summary>
        /// The handle is removed under the map lock first, so later calls with it find nothing. The
        /// close then takes the connection's lock, so it waits for any statement already running on
        /// that connection.
        /// </summary>
        public static void CloseDB(IntPtr db)
        {
            DbConnection conn;
            lock (sConnections)
            {
                if (!sConnections.TryGetValue(db, out conn))
                {
                    return;
                }
                sConnections.Remove(db);
            }
            lock (conn)
            {
                conn.Close();
                conn.Dispose();
            }
        }

        // Runs any statement; a query gives back its rows (integers as int when they fit), anything else an empty table. Null on error.
        public static DataTable ExecuteQuery(IntPtr db, string sql)
        {
            DbConnection conn;
            lock (sConnections)
            {
                if (!sConnections.TryGetValue(db, out conn))
                {
                    return null;
                }
            }
            try
            {
                // Each connection runs one statement at a time; different handles can run in
                // parallel.
                lock (conn)
                {
                    return Execute(conn, sql);
                }
            }
            catch (Exception e)
            {
                QLog.LogError("SQLTools.ExecuteQuery \"{0}\" failed: {1}", sql, e.Message);
                return null;
            }
        }

        /// <summary>
        /// Exceptions are not caught here; OpenOrCreateDB and ExecuteQuery catch them.
        /// </summary>
        private static DataTable Execute(DbConnection conn, string sql)
        {
            DataTable table = new DataTable();
            using (DbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = sql;
                using (DbDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.FieldCount > 0 && reader.Read())
                    {
                        DataRow row = new DataRow();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            object value = reader.IsDBNull(i) ? null : reader.GetValue(i);
                            // SQLite integers come back as long; those in int range become int.
                            // For example, 42L becomes 42, while 3000000000 stays a long.
                            if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue)
                            {
                                value = (int)(long)value;
                            }
                            // Values are keyed by column name, so if two result columns share a
                            // name, only the later value is kept.
                            row[reader.GetName(i)] = value;
                        }
                        table.Rows.Add(row);
                    }
                }
            }
            return table;
        }
    }
}
