/*
 * Runs stored procedures on MariaDB and returns the result as a table, a set of tables, a scalar
 * or nothing. Each of the four public methods opens its own connection through CreateCommand,
 * which also binds the parameters. Each closes that connection before returning, so no connection
 * outlives a call.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using MySqlConnector;
using BrileVo.Common.Static;

namespace BrileVo.Common.BL
{
    /// <summary>
    /// Runs a stored procedure on RawConnectionString (MariaDB), each ListDictionary entry a
    /// parameter by name; a null value goes as DBNull.
    /// </summary>
    public class SqlProviders
    {
        private string rawConnectionString;
        public string RawConnectionString { get { return rawConnectionString; } set { rawConnectionString = value; } }

        /// <summary>
        /// The reader is read into the table before the using blocks dispose it and then the
        /// connection.
        /// </summary>
        public DataTable LoadFromSqlDataTable(string sProcedure, ListDictionary objParameters)
        {
            using (MySqlConnection conn = new MySqlConnection(RawConnectionString))
            using (MySqlDataReader reader = CreateCommand(conn, sProcedure, objParameters).ExecuteReader())
                return IO.Input.GetTable(reader);
        }
        public DataSet LoadFromSqlDataSet(string sProcedure, ListDictionary objParameters)
        {
            DataSet ds = new DataSet();
            using (MySqlConnection conn = new MySqlConnection(RawConnectionString))
            using (MySqlDataReader reader = CreateCommand(conn, sProcedure, objParameters).ExecuteReader())
            {
                // Runs do-while so the first result set is always added, even an empty one.
                // NextResult then moves to each later set, giving one DataTable per set in
                // procedure order.
                do
                    ds.Tables.Add(IO.Input.GetTable(reader));
                while (reader.NextResult());
            }
            return ds;
        }
        public void LoadFromSql(string sProcedure, ListDictionary objParameters)
        {
            using (MySqlConnection conn = new MySqlConnection(RawConnectionString))
                CreateCommand(conn, sProcedure, objParameters).ExecuteNonQuery();
        }
        public object LoadFromSqlScalar(string sProcedure, ListDictionary objParameters)
        {
            using (MySqlConnection conn = new MySqlConnection(RawConnectionString))
                return CreateCommand(conn, sProcedure, objParameters).ExecuteScalar();
        }
        /// <summary>
        /// Opens the connection itself, so callers pass it closed. Trimming brackets turns "[sp_x]"
        /// into "sp_x".
        /// </summary>
        private MySqlCommand CreateCommand(MySqlConnection conn, string sProcedure, ListDictionary objParameters)
        {
            conn.Open();
            // "[name]" is SQL Server's quoting of a procedure name.
            MySqlCommand cmd = new MySqlCommand(sProcedure.Trim('[', ']'), conn);
            cmd.CommandType = CommandType.StoredProcedure;
            // A null dictionary binds no parameters, and a null value becomes SQL NULL. Keys must
            // be the procedure's parameter names.
            if (objParameters != null)
                foreach (DictionaryEntry p in objParameters)
                    cmd.Parameters.AddWithValue((string)p.Key, p.Value ?? DBNull.Value);
            return cmd;
        }
    }
}
