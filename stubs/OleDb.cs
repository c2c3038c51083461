// Stand-in for the Microsoft Jet OLE DB provider (System.Data.OleDb): Jet does not exist on
// Linux and Mono's own System.Data.OleDb only throws NotImplementedException. These classes
// carry the members the site calls and hand the work on to Mono.Data.Sqlite; "Data Source" in
// the connection string names the SQLite file, and "?" marks bind by position as in OLE DB.
// Compiled into the site's assembly, they are used instead of Mono's (warning CS0436).
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal SqliteConnection sqlite;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            // Only the Data Source key is used here; Provider and every other key in the string
            // are ignored, unlike System.Data.OleDb, which uses them to pick and set up the
            // provider.
            sqlite = new SqliteConnection("Data Source=" + builder["Data Source"]);
        }

        public ConnectionState State
        {
            get { return sqlite.State; }
        }

        public void Open()
        {
            sqlite.Open();
        }

        public void Close()
        {
            sqlite.Close();
        }

        public OleDbTransaction BeginTransaction()
        {
            return new OleDbTransaction(sqlite.BeginTransaction());
        }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand("", this);
        }
    }

    public class OleDbTransaction
    {
        internal SqliteTransaction sqlite;

        internal OleDbTransaction(SqliteTransaction transaction)
        {
            sqlite = transaction;
        }

        public void Commit()
        {
            sqlite.Commit();
        }

        public void Rollback()
        {
            sqlite.Rollback();
        }
    }

    public class OleDbParameterCollection
    {
        internal List<object> values = new List<object>();

        // the name is kept by OLE DB only for show: "?" marks take the values in the order added
        public void AddWithValue(string parameterName, object value)
        {
            values.Add(value);
        }

        public void Clear()
        {
            values.Clear();
        }
    }

    public class OleDbCommand
    {
        public string CommandText;
        public CommandType CommandType = CommandType.Text;
        public OleDbConnection Connection;
        public OleDbTransaction Transaction;
        public readonly OleDbParameterCollection Parameters = new OleDbParameterCollection();

        public OleDbCommand()
        {
        }

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        private SqliteCommand Prepare()
        {
            SqliteCommand command = new SqliteCommand(CommandText, Connection.sqlite);
            if (Transaction != null)
            {
                command.Transaction = Transaction.sqlite;
            }
            foreach (object value in Parameters.values)
            {
                SqliteParameter parameter = new SqliteParameter();
                parameter.Value = value;
                command.Parameters.Add(parameter);
            }
            return command;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = Prepare())
            {
                return command.ExecuteNonQuery();
            }
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand command = Prepare())
            {
                return command.ExecuteScalar();
            }
        }

        public OleDbDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            return new OleDbDataReader(Prepare().ExecuteReader(behavior));
        }

        /// <summary>
        /// An empty body in this stub, unlike System.Data.OleDb, where Dispose releases the
        /// command.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class OleDbDataReader
    {
        private SqliteDataReader sqlite;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            sqlite = reader;
        }

        public bool HasRows
        {
            get { return sqlite.HasRows; }
        }

        internal int FieldCount
        {
            get { return sqlite.FieldCount; }
        }

        internal string GetName(int i)
        {
            return sqlite.GetName(i);
        }

        public bool Read()
        {
            return sqlite.Read();
        }

        public void Close()
        {
            sqlite.Close();
        }

        // The value as SQLite stored it: Mono.Data.Sqlite would convert text by the declared
        // column type (a "True" in a bit column reads as false), as Jet never stores it.
        internal object GetValue(int i)
        {
            if (sqlite.IsDBNull(i))
            {
                return DBNull.Value;
            }
            try
            {
                return sqlite.GetString(i);
            }
            catch (InvalidCastException)
            {
                return sqlite.GetValue(i);
            }
        }

        public object this[string name]
        {
            get { return GetValue(sqlite.GetOrdinal(name)); }
        }

        /// <summary>
        /// Unlike System.Data.OleDb, which throws InvalidCastException when the column is not of
        /// the asked type, this stub and the getters below convert the value.
        /// </summary>
        public string GetString(int i)
        {
            return Convert.ToString(GetValue(i));
        }

        public bool GetBoolean(int i)
        {
            return Convert.ToBoolean(GetValue(i));
        }

        public int GetInt32(int i)
        {
            return Convert.ToInt32(GetValue(i));
        }

        public DateTime GetDateTime(int i)
        {
            return Convert.ToDateTime(GetValue(i));
        }
    }

    public class OleDbDataAdapter
    {
        public readonly OleDbCommand SelectCommand;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection connection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, connection);
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            // as with OLE DB, a closed connection is opened for the fill and closed again
            bool closed = SelectCommand.Connection.State == ConnectionState.Closed;
            if (closed)
            {
                SelectCommand.Connection.Open();
            }
            // This stub adds a new table and, unlike DataAdapter.Fill, does not fill a table
            // already in the set under that name.
            DataTable table = dataSet.Tables.Add(srcTable);
            OleDbDataReader reader = SelectCommand.ExecuteReader(closed ? CommandBehavior.CloseConnection : CommandBehavior.Default);
            try
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    // The columns are added untyped, so they hold strings, unlike Fill in
                    // System.Data.OleDb, which types them from the result schema.
                    table.Columns.Add(reader.GetName(i));
                }
                while (reader.Read())
                {
                    DataRow row = table.NewRow();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        row[i] = reader.GetValue(i);
                    }
                    table.Rows.Add(row);
                }
            }
            finally
            {
                reader.Close();
            }
            return table.Rows.Count;
        }
    }
}
