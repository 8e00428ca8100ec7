/*
 * Reads query results from a SQLite file in the streaming assets folder. The constructor only
 * builds a read-only connection string. Each ExecuteQuery call opens its own connection, runs the
 * query and copies every row into a DataRow keyed by column name, so nothing stays open between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

namespace AliasForMobileDb {
    /// <summary>
    /// Read-only SQLite file from Application.streamingAssetsPath.
    /// </summary>
    public class SqliteDatabase {
        private string m_connectionString;

        public SqliteDatabase(string aFile) {
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            // Path.Combine returns aFile unchanged if it is already rooted.
            builder.DataSource = Path.Combine(Application.streamingAssetsPath, aFile);
            builder.Mode = SqliteOpenMode.ReadOnly;
            m_connectionString = builder.ToString();
        }

        /// <summary>
        /// Runs aQuery and returns all its rows. TEXT comes back as string, INTEGER as long and
        /// NULL as null.
        /// </summary>
        public DataTable ExecuteQuery(string aQuery) {
            DataTable table = new DataTable();
            // The using blocks dispose the reader, command and connection before the table is
            // returned.
            using (SqliteConnection connection = new SqliteConnection(m_connectionString)) {
                connection.Open();
                using (SqliteCommand command = connection.CreateCommand()) {
                    command.CommandText = aQuery;
                    using (SqliteDataReader reader = command.ExecuteReader()) {
                        // A query with no rows gives a table with an empty Rows list.
                        while (reader.Read()) {
                            DataRow row = new DataRow();
                            for (int i = 0; i < reader.FieldCount; i++) {
                                object value = reader.GetValue(i);
                                // Repeated column names share one key, so the later column's value
                                // overwrites the earlier one.
                                row[reader.GetName(i)] = value == DBNull.Value ? null : value;
                            }
                            table.Rows.Add(row);
                        }
                    }
                }
            }
            return table;
        }
    }

    public class DataTable {
        public List<DataRow> Rows = new List<DataRow>();
    }

    /// <summary>
    /// One result row, indexed by column name.
    /// </summary>
    public class DataRow {
        private Dictionary<string, object> m_values = new Dictionary<string, object>();

        public object this[string aColumn] {
            // Reading a column the row lacks throws KeyNotFoundException.
            get { return m_values[aColumn]; }
            set { m_values[aColumn] = value; }
        }
    }
}
