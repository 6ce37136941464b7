/*
 * Static helpers that turn loosely typed values into strings, numbers, booleans and dates, copy a
 * data reader into a DataTable, escape text for HTML or JavaScript and test for digit-only text.
 * Most converters return a default (empty string, 0, false) on null or unparsable input instead of
 * throwing; Input and Output share number parsing through the private Common class.
 */
using System;
using System.Threading;
using System.Data;
using System.Collections;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Globalization;
using System.Text.RegularExpressions;

namespace BrileVo.Common.Static
{
    public class IO {

        public class Input
        {
            public static String Str(Object o)
            {
                if (o == null)
                    return String.Empty;

                return o.ToString();
            }
            /// <summary>
            /// Cuts to at most max characters, e.g. ("abcdef", 3) gives "abc"; a negative max makes
            /// Substring throw.
            /// </summary>
            public static String Str(Object o, int max)
            {
                String s = Str(o);
                return s.Length > max ? s.Substring(0, max) : s;
            }
            /// <summary>
            /// Anything but a whole Int32 in text gives 0, e.g. "12.5", "abc" or a value past
            /// Int32.MaxValue.
            /// </summary>
            public static int Num(Object o)
            {
                if (o == null)
                    return 0;

                String s = o.ToString();
                int i = 0;
                Int32.TryParse(s, out i);
                return i;
            }
            public static bool Bool(Object o)
            {
                if (o == null)
                    return false;

                String s = o.ToString().ToLower();

                // Only "true" in any case maps to "1"; other text goes through Num, so "2" is
                // true, while "false" or "yes" give 0 and so false.
                o = s == "true" ? "1" : s;

                return Num(o) != 0;
            }
            public static float Num(Object o, int afterDot)
            {
                return Common.Num(o, afterDot);
            }
            public static DateTime DateT(Object o)
            {
                // Null gives the current time; unparsable text gives DateTime.MinValue, since
                // TryParse sets d to it on failure.
                if (o == null)
                    return DateTime.Now;

                // Written in the culture that parses it below, whatever the thread's culture is now.
                String s = Convert.ToString(o, new CultureInfo("he-IL"));
                DateTime d = new DateTime();

                // Both culture settings stay on the calling thread after return, so later parsing
                // and formatting there, including Common.Num, use he-IL.
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("he-IL", true);
                System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("he-IL");
                CultureInfo ci = new CultureInfo("he-IL", true);
                ci.DateTimeFormat.LongDatePattern = "MM/dd/yyyy";

                DateTime.TryParse(s, ci, DateTimeStyles.None, out d);
                return d;
            }
            public static DataTable GetTable(IDataReader _reader)
            {
                DataTable _columns = _reader.GetSchemaTable();
                DataTable _dataTable = new DataTable();
                DataColumn _dataColumn;
                DataRow _dataRow;
                ArrayList _colNames = new ArrayList();
                for (int i = 0; i < _columns.Rows.Count; i++)
                {
                    _dataColumn = new DataColumn();
                    // A repeated column name is added only once.
                    if (!_dataTable.Columns.Contains(_columns.Rows[i]["ColumnName"].ToString()))
                    {
                        _dataColumn.ColumnName = _columns.Rows[i]["ColumnName"].ToString();
                        // Unique is copied from the schema, so a repeated value in such a column
                        // makes Rows.Add throw.
                        _dataColumn.Unique = Convert.ToBoolean(_columns.Rows[i]["IsUnique"]);
                        _dataColumn.AllowDBNull = Convert.ToBoolean(_columns.Rows[i]["AllowDBNull"]);
                        _dataColumn.ReadOnly = Convert.ToBoolean(_columns.Rows[i]["IsReadOnly"]);
                        _colNames.Add(_dataColumn.ColumnName);
                        _dataTable.Columns.Add(_dataColumn);
                    }

                }
                // Consumes the reader to its end but leaves it open for the caller.
                while (_reader.Read())
                {
                    _dataRow = _dataTable.NewRow();
                    for (int i = 0; i < _colNames.Count; i++)
                        _dataRow[(string)(_colNames[i])] = _reader[(string)_colNames[i]];
                    _dataTable.Rows.Add(_dataRow);
                }
                return _dataTable;
            }
        }
        public class Output {
            public static String Html(String s) {
                return Html(s, false);
            }
            public static String Html(String s, bool canContainHtml)
            {
                // & goes first so the entities from the later replacements aren't escaped again,
                // e.g. "a<b\n" becomes "a&lt;b<br/>"; quotes are escaped in both modes.
                if (!canContainHtml)
                    s = s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\n", "<br/>");
                return s.Replace("\"", "&quot;").Replace("'", "&#39;");
            }
            public static String Js(String s)
            {
                // Backslash goes first so added escapes are not doubled, and "\r\n" comes before
                // "\n" and "\r" so a CRLF pair becomes one \n.
                return s.Replace("\\", "\\\\").Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t").Replace("\"", "\\\"").Replace("'", "\\'").Replace(">", "\\x3e");
            }
            public static int Num(Object o)
            {
                return Common.Num(o);
            }
            public static float Num(Object o, int afterDot)
            {
                return Common.Num(o, afterDot);
            } 
        }
        public class Valid
        {
            public static bool Num(Object o)
            {
                // One or more digits only, so "", "-5" and "1.0" fail; a null o throws.
                Regex rgx = new Regex(@"^\d+$");
                return rgx.IsMatch(o.ToString());

            }
        }
        private class Common
        {
            public static int Num(Object o)
            {
                if (o == null)
                    return 0;

                String s = o.ToString();
                int i = 0;
                Int32.TryParse(s, out i);
                return i;
            }
            public static float Num(Object o, int afterDot)
            {
                if (o == null)
                    return 0f;

                String s = o.ToString();
                double d = 0.0;

                // Math.Round rounds half to even, so ("2.5", 0) gives 2, and an afterDot outside 0
                // to 15 throws.
                if (double.TryParse(s, out d))
                    d = Math.Round(d, afterDot);
                else
                    d = 0.0;


                return (float) d;
            }
        }
    }
}
