/*
 * Test helpers that share one engine across all tests and write rows straight into the database
 * with parameterized SQL. The helpers also read back ids and columns from the engine's tables.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using BrileVo.Common;
using MySqlConnector;
using Xunit;

/// <summary>The engine as a host builds it, and SQL for the rows that the engine has no set-method for.</summary>
static class Db
{
    /// <summary>
    /// Built once and shared by every test class through this static field.
    /// </summary>
    public static readonly BrileVoEngine Engine = new BrileVoEngine("BrileVoTests", false, false);

    /// <summary>Runs sql with @p0, @p1... bound to values; returns the first cell, else the last insert id.</summary>
    public static object Exec(string sql, params object[] values)
    {
        using (var conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["SqlBrimenex"].ConnectionString))
        {
            conn.Open();
            var cmd = new MySqlCommand(sql, conn);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            // An INSERT returns no cell, so the last insert id is returned instead. A SELECT that
            // finds no row also falls through to it.
            return cmd.ExecuteScalar() ?? (object)(int)cmd.LastInsertedId;
        }
    }

    public static int Id(string sql, params object[] values)
    {
        return Convert.ToInt32(Exec(sql, values));
    }

    public static DataRow Single(DataTable table)
    {
        return Assert.Single(table.Rows.Cast<DataRow>());
    }

    public static int[] Column(DataTable table, string name = "ID")
    {
        // Converts each cell to int, so a NULL cell throws.
        return table.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[name])).ToArray();
    }

    public static int Company()
    {
        return Id("INSERT INTO companies (Name) VALUES ('Company')");
    }

    public static int Customer(string title, int? companyID = null, bool active = true)
    {
        // Twelve hex characters of a GUID give a fresh subscriber number. The title fills both
        // Title and Description, and a null company is stored as NULL.
        return Id("INSERT INTO customers (Title, SubscriberNum, CompanyID, IsActive, Password, Description) VALUES (@p0, @p1, @p2, @p3, 'pw', @p0)",
            title, Guid.NewGuid().ToString("N").Substring(0, 12), companyID, active);
    }

    public static int Call(int customerID, DateTime time, int userID = 0)
    {
        return Id("INSERT INTO calls (CustomerID, CallTime, UserID, CallDesc) VALUES (@p0, @p1, @p2, 'call')", customerID, time, userID);
    }
}
