using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;
using Mono.Data.Sqlite;

namespace SharedTools.DatabaseTools
{
    /// <summary>
    /// Opens the database a Jet connection string names. Jet does not run on Mono, so an .mdb is
    /// kept as an SQLite file at the same Data Source path, and an Excel workbook
    /// ("Extended Properties=Excel 8.0") is read through ExcelDataReader. Yes/No columns read
    /// back as "True"/"False", as Jet gave them.
    /// </summary>
    public class DatabaseConnector
    {
        private string connectionString;
        private string dataSource;
        private bool excel;
        private bool header = true;
        private SqliteConnection connection;

        public DatabaseConnector(string connectionString)
        {
            this.connectionString = connectionString;
            Match source = Regex.Match(connectionString, @"Data Source=([^;]*)", RegexOptions.IgnoreCase);
            dataSource = source.Groups[1].Value.Trim().Replace('\\', Path.DirectorySeparatorChar);
            excel = Regex.IsMatch(connectionString, @"Excel \d", RegexOptions.IgnoreCase);
            header = !Regex.IsMatch(connectionString, @"HDR=No", RegexOptions.IgnoreCase);
        }

        public void connect()
        {
            if (excel)
            {
                if (!File.Exists(dataSource))
                    throw new FileNotFoundException("Excel file not found", dataSource);
                return;
            }
            if (connection != null && connection.State == ConnectionState.Open)
                return;
            connection = new SqliteConnection("Data Source=" + dataSource + ";Version=3;");
            connection.Open();
        }

        public void disconnect()
        {
            if (connection != null)
            {
                connection.Close();
                connection = null;
            }
        }

        /// <summary>
        /// Runs a SELECT; each row comes back as a string[] in column order, a null as "".
        /// </summary>
        public void query(string sql, out ArrayList rows)
        {
            rows = new ArrayList();
            foreach (DataRow row in select(sql, new object[0]).Rows)
            {
                string[] values = new string[row.Table.Columns.Count];
                for (int i = 0; i < values.Length; i++)
                    values[i] = row[i].ToString();
                rows.Add(values);
            }
        }

        /// <summary>
        /// Runs a SELECT; with byName each row comes back as a Hashtable keyed by column name,
        /// otherwise as a string[] like the plain form.
        /// </summary>
        public void query(string sql, out ArrayList rows, bool byName)
        {
            if (!byName)
            {
                query(sql, out rows);
                return;
            }
            rows = new ArrayList();
            foreach (DataRow row in select(sql, new object[0]).Rows)
            {
                Hashtable values = new Hashtable();
                foreach (DataColumn column in row.Table.Columns)
                    values[column.ColumnName] = row[column].ToString();
                rows.Add(values);
            }
        }

        /// <summary>
        /// Runs a SELECT whose @p0, @p1 ... markers take the given values; rows as the plain form.
        /// </summary>
        public ArrayList queryParams(string sql, params object[] values)
        {
            ArrayList rows = new ArrayList();
            foreach (DataRow row in select(sql, values).Rows)
            {
                string[] fields = new string[row.Table.Columns.Count];
                for (int i = 0; i < fields.Length; i++)
                    fields[i] = row[i].ToString();
                rows.Add(fields);
            }
            return rows;
        }

        /// <summary>
        /// Runs a statement; an error is thrown to the caller.
        /// </summary>
        public void nonQuery(string sql)
        {
            execute(sql, new object[0]);
        }

        /// <summary>
        /// Runs a statement and returns false instead of throwing when it fails, so the caller can
        /// take another path (an UPDATE after a refused INSERT, a rebuilt table).
        /// </summary>
        public bool nonQuery(string sql, bool quiet)
        {
            try
            {
                execute(sql, new object[0]);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs a statement whose @p0, @p1 ... markers take the given values.
        /// </summary>
        public int nonQueryParams(string sql, params object[] values)
        {
            return execute(sql, values);
        }

        private int execute(string sql, object[] values)
        {
            if (excel)
                throw new NotSupportedException("Excel workbooks are read only");
            using (SqliteCommand command = commandFor(translate(sql), values))
            {
                return command.ExecuteNonQuery();
            }
        }

        private DataTable select(string sql, object[] values)
        {
            if (excel)
                return readSheet(sql);
            DataTable table = new DataTable();
            using (SqliteCommand command = commandFor(translate(sql), values))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                    table.Columns.Add(uniqueName(table, reader.GetName(i)), typeof(string));
                while (reader.Read())
                {
                    DataRow row = table.NewRow();
                    for (int i = 0; i < reader.FieldCount; i++)
                        row[i] = readValue(reader, i);
                    table.Rows.Add(row);
                }
            }
            return table;
        }

        private SqliteCommand commandFor(string sql, object[] values)
        {
            if (connection == null)
                throw new InvalidOperationException("Not connected: " + connectionString);
            SqliteCommand command = new SqliteCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
                command.Parameters.Add(new SqliteParameter("@p" + i, values[i] ?? DBNull.Value));
            return command;
        }

        /// <summary>
        /// A field as Jet's text gave it: "" for null, "True"/"False" for a Yes/No column, and
        /// the stored text where a Yes/No column holds something else.
        /// </summary>
        private static string readValue(SqliteDataReader reader, int i)
        {
            if (reader.IsDBNull(i))
                return string.Empty;
            object value = reader.GetValue(i);
            if (value is bool)
            {
                try
                {
                    return reader.GetString(i);
                }
                catch (InvalidCastException)
                {
                }
            }
            return Convert.ToString(value);
        }

        private static string uniqueName(DataTable table, string name)
        {
            string unique = name;
            for (int n = 1; table.Columns.Contains(unique); n++)
                unique = name + n;
            return unique;
        }

        /// <summary>
        /// The few Jet forms SQLite does not take: an AUTOINCREMENT or COUNTER column type.
        /// </summary>
        private static string translate(string sql)
        {
            if (Regex.IsMatch(sql, @"^\s*CREATE\s+TABLE", RegexOptions.IgnoreCase))
                sql = Regex.Replace(sql, @"(\w+\s+)(AUTOINCREMENT|COUNTER)\b", "$1INTEGER", RegexOptions.IgnoreCase);
            return sql;
        }

        /// <summary>
        /// Reads the worksheet a "SELECT * FROM [Name$]" names. With a header the first row names
        /// the columns; without one they are F1, F2 ... and the first row is data, as Jet did.
        /// </summary>
        private DataTable readSheet(string sql)
        {
            string sheet = Regex.Match(sql, @"FROM\s+\[?([^\]]*?)\$?\]?\s*$", RegexOptions.IgnoreCase).Groups[1].Value.Trim('\'');
            DataTable table = new DataTable();
            using (FileStream stream = File.Open(dataSource, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    if (!string.Equals(reader.Name, sheet, StringComparison.OrdinalIgnoreCase))
                        continue;
                    bool first = true;
                    while (reader.Read())
                    {
                        if (first)
                        {
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                object name = reader.GetValue(i);
                                table.Columns.Add(uniqueName(table, header && name != null ? name.ToString() : "F" + (i + 1)), typeof(string));
                            }
                            first = false;
                            if (header)
                                continue;
                        }
                        DataRow row = table.NewRow();
                        for (int i = 0; i < reader.FieldCount && i < table.Columns.Count; i++)
                        {
                            object value = reader.GetValue(i);
                            row[i] = value == null ? string.Empty : Convert.ToString(value);
                        }
                        table.Rows.Add(row);
                    }
                    return table;
                } while (reader.NextResult());
            }
            throw new DataException("No worksheet named " + sheet);
        }

    }
}
