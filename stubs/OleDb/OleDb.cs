// Stand-in for the Microsoft ACE OLE DB provider behind System.Data.OleDb, which MainForm uses to read
// the dictionary sheets. Off Windows that host is missing (Mono's OleDbConnection throws
// NotImplementedException), so these classes, with only the members MainForm calls, read the .xls named
// by the connection string's Data Source through ExcelDataReader, and answer the queries MainForm sends:
// "Select * FROM [sheet$F4:F345]" (HDR=NO: no header row, columns F1, F2..., an empty cell is DBNull).
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal string DataSource;

        public OleDbConnection(string connectionString)
        {
            Match source = Regex.Match(connectionString, @"Data Source=([^;]*)", RegexOptions.IgnoreCase);
            DataSource = source.Groups[1].Value.Trim();
        }

        /// <summary>
        /// The real OleDbConnection.Open opens a provider connection and sets State to Open, but
        /// this stub only checks that the Data Source file exists and keeps no state.
        /// </summary>
        public void Open()
        {
            if (!File.Exists(DataSource))
            {
                throw new FileNotFoundException("Could not find file '" + DataSource + "'.", DataSource);
            }
        }
    }

    public class OleDbCommand
    {
        string CommandText;
        OleDbConnection Connection;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        /// <summary>
        /// The real ExecuteReader throws InvalidOperationException when the connection is not open,
        /// but this stub never checks whether Open was called and reads the file directly.
        /// </summary>
        public OleDbDataReader ExecuteReader()
        {
            // Select * FROM [sheet$<first column><first row>:<last column><last row>], rows may be left open
            Match query = Regex.Match(CommandText,
                @"^\s*Select\s+\*\s+FROM\s+\[(.+)\$([A-Z]+)(\d*):([A-Z]+)(\d*)\]\s*$", RegexOptions.IgnoreCase);
            if (!query.Success)
            {
                throw new InvalidOperationException("Syntax error in query: " + CommandText);
            }
            string sheet = query.Groups[1].Value;
            int firstColumn = ColumnIndex(query.Groups[2].Value);
            int lastColumn = ColumnIndex(query.Groups[4].Value);
            int firstRow = query.Groups[3].Value == "" ? 1 : int.Parse(query.Groups[3].Value);
            int lastRow = query.Groups[5].Value == "" ? int.MaxValue : int.Parse(query.Groups[5].Value);

            List<object[]> rows = new List<object[]>();
            using (FileStream stream = File.Open(Connection.DataSource, FileMode.Open, FileAccess.Read))
            using (IExcelDataReader excel = ExcelReaderFactory.CreateBinaryReader(stream))
            {
                while (!string.Equals(excel.Name, sheet, StringComparison.OrdinalIgnoreCase))
                {
                    if (!excel.NextResult())
                    {
                        throw new InvalidOperationException("'" + sheet + "$' is not a valid name: the file has no sheet '" + sheet + "'.");
                    }
                }
                // the reader gives every row from the first, empty ones too
                for (int row = 1; row <= lastRow && excel.Read(); row++)
                {
                    if (row < firstRow)
                    {
                        continue;
                    }
                    object[] values = new object[lastColumn - firstColumn + 1];
                    for (int i = 0; i < values.Length; i++)
                    {
                        int column = firstColumn + i;
                        values[i] = (column < excel.FieldCount ? excel.GetValue(column) : null) ?? DBNull.Value;
                    }
                    rows.Add(values);
                }
            }
            return new OleDbDataReader(rows, lastColumn - firstColumn + 1);
        }

        // A -> 0, Z -> 25, AA -> 26
        static int ColumnIndex(string letters)
        {
            int index = 0;
            foreach (char letter in letters.ToUpperInvariant())
            {
                index = index * 26 + (letter - 'A' + 1);
            }
            return index - 1;
        }
    }

    public class OleDbDataReader
    {
        internal List<object[]> Rows;
        internal int FieldCount;
        int Current = -1;

        internal OleDbDataReader(List<object[]> rows, int fieldCount)
        {
            Rows = rows;
            FieldCount = fieldCount;
        }

        public bool Read()
        {
            Current++;
            return Current < Rows.Count;
        }

        public object GetValue(int ordinal)
        {
            return Rows[Current][ordinal];
        }
    }

    public class OleDbDataAdapter
    {
        string SelectCommandText;
        string ConnectionString;

        public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
        {
            SelectCommandText = selectCommandText;
            ConnectionString = selectConnectionString;
        }

        /// <summary>
        /// The real Fill reuses existing columns whose names match, but this stub always adds F1,
        /// F2 and so on, so filling a table that already has them throws DuplicateNameException.
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            OleDbConnection connection = new OleDbConnection(ConnectionString);
            connection.Open();
            OleDbDataReader reader = new OleDbCommand(SelectCommandText, connection).ExecuteReader();
            for (int i = 1; i <= reader.FieldCount; i++)
            {
                dataTable.Columns.Add("F" + i);
            }
            foreach (object[] row in reader.Rows)
            {
                dataTable.Rows.Add(row);
            }
            return reader.Rows.Count;
        }
    }
}
