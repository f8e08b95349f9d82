// Stand-in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0), which runs only on Windows.
// It holds only the members that frmInput.ProcessFile calls, and hands the given SQL, unchanged,
// to SQLite through Mono.Data.Sqlite: the TAZ-to-RSA database is then a SQLite file.
using System;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public class OleDbConnection : IDisposable
	{
		internal SqliteConnection m_oConnection;

		// Only the Data Source of the OLE DB connection string is handed on.
		public OleDbConnection(string p_strConnectionString)
		{
			DbConnectionStringBuilder oBuilder = new DbConnectionStringBuilder();
			oBuilder.ConnectionString = p_strConnectionString;
			m_oConnection = new SqliteConnection("Data Source=" + oBuilder["Data Source"] + ";FailIfMissing=True");
		}

		public void Open()
		{
			m_oConnection.Open();
		}

		public void Dispose()
		{
			m_oConnection.Dispose();
		}
	}

	public class OleDbCommand : IDisposable
	{
		private SqliteCommand m_oCommand;

		public OleDbCommand(string p_strSQL, OleDbConnection p_oConnection)
		{
			m_oCommand = new SqliteCommand(p_strSQL, p_oConnection.m_oConnection);
		}

		public OleDbDataReader ExecuteReader()
		{
			return new OleDbDataReader(m_oCommand.ExecuteReader());
		}

		public void Dispose()
		{
			m_oCommand.Dispose();
		}
	}

	public class OleDbDataReader
	{
		private SqliteDataReader m_oReader;

		internal OleDbDataReader(SqliteDataReader p_oReader)
		{
			m_oReader = p_oReader;
		}

		public bool Read()
		{
			return m_oReader.Read();
		}

		public int GetInt32(int p_intOrdinal)
		{
			return m_oReader.GetInt32(p_intOrdinal);
		}

		public void Close()
		{
			m_oReader.Close();
		}
	}
}
