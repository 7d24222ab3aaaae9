/*
 * Stand-in for SQL Server's client classes (System.Data.SqlClient), which the school server's
 * DBService calls; SQL Server is not on these machines. Only the members DBService calls exist.
 * Each class hands on to SQLite through Mono.Data.Sqlite (libmono-sqlite4.0-cil, libsqlite3-0),
 * turning what SQLite lacks into SQLite: "SELECT @@IDENTITY" into last_insert_rowid() (after an
 * INSERT in the same text: "; SELECT last_insert_rowid()"), "TRUNCATE TABLE" into "DELETE FROM".
 * A relative "Data Source" is taken beside the program; when that file is missing, Open creates
 * it from the schema compiled into this assembly (src/DBService/Schema.sql).
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
	internal class SqlConnection : IDisposable
	{
		internal readonly SqliteConnection Inner;
		readonly string _file;

		public SqlConnection(string connectionString)
		{
			SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder(connectionString);
			_file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, builder.DataSource);
			builder.DataSource = _file;
			Inner = new SqliteConnection(builder.ConnectionString);
		}

		public void Open()
		{
			bool fresh = !File.Exists(_file);
			if (fresh)
				Directory.CreateDirectory(Path.GetDirectoryName(_file));
			Inner.Open();
			if (fresh)
			{
				using (Stream s = typeof(SqlConnection).Assembly.GetManifestResourceStream("Schema.sql"))
				using (SqliteCommand cmd = Inner.CreateCommand())
				{
					cmd.CommandText = new StreamReader(s).ReadToEnd();
					cmd.ExecuteNonQuery();
				}
			}
		}

		public void Close() { Inner.Close(); }
		public void Dispose() { Inner.Dispose(); }

		public SqlCommand CreateCommand()
		{
			return new SqlCommand { Connection = this };
		}

		public SqlTransaction BeginTransaction(IsolationLevel level)
		{
			return new SqlTransaction(Inner.BeginTransaction(level));
		}
	}

	internal class SqlTransaction
	{
		internal readonly SqliteTransaction Inner;
		internal SqlTransaction(SqliteTransaction inner) { Inner = inner; }
		public void Commit() { Inner.Commit(); }
		public void Rollback() { Inner.Rollback(); }
	}

	internal class SqlParameterCollection
	{
		readonly SqliteCommand _cmd;
		internal SqlParameterCollection(SqliteCommand cmd) { _cmd = cmd; }
		public void AddWithValue(string name, object value) { _cmd.Parameters.AddWithValue(name, value); }
	}

	internal class SqlCommand : IDisposable
	{
		internal readonly SqliteCommand Inner = new SqliteCommand();
		public readonly SqlParameterCollection Parameters;

		public SqlCommand() { Parameters = new SqlParameterCollection(Inner); }

		public SqlConnection Connection { set { Inner.Connection = value.Inner; } }
		public SqlTransaction Transaction { set { Inner.Transaction = value.Inner; } }

		public string CommandText
		{
			set
			{
				string sql = Regex.Replace(value, @"(\S)\s+SELECT\s+@@IDENTITY", "$1; SELECT @@IDENTITY", RegexOptions.IgnoreCase);
				sql = Regex.Replace(sql, @"@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase);
				Inner.CommandText = Regex.Replace(sql, @"^\s*TRUNCATE\s+TABLE\b", "DELETE FROM", RegexOptions.IgnoreCase);
			}
		}

		public int ExecuteNonQuery() { return Inner.ExecuteNonQuery(); }
		public object ExecuteScalar() { return Inner.ExecuteScalar(); }
		public SqlDataReader ExecuteReader() { return new SqlDataReader(Inner.ExecuteReader()); }
		public void Dispose() { Inner.Dispose(); }
	}

	internal class SqlDataReader
	{
		readonly SqliteDataReader _inner;
		internal SqlDataReader(SqliteDataReader inner) { _inner = inner; }
		public bool HasRows { get { return _inner.HasRows; } }
		public bool Read() { return _inner.Read(); }
		public object this[int i] { get { return _inner[i]; } }
		public void Close() { _inner.Close(); }
	}

	internal class SqlDataAdapter : IDisposable
	{
		public readonly SqlCommand SelectCommand;

		public SqlDataAdapter(string sql, SqlConnection con)
		{
			SelectCommand = new SqlCommand { Connection = con, CommandText = sql };
		}

		public int Fill(DataTable dt)
		{
			using (SqliteDataAdapter adapter = new SqliteDataAdapter(SelectCommand.Inner))
				return adapter.Fill(dt);
		}

		public void Dispose() { SelectCommand.Dispose(); }
	}
}
