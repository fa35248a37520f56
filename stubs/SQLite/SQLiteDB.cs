// Stand-in for the SQLite kit's SQLiteDB: a database file opened through Microsoft.Data.Sqlite.
using Microsoft.Data.Sqlite;

public class SQLiteDB
{
	public SqliteConnection Conn;

	public void Open(string path)
	{
		Close();
		Conn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
		Conn.Open();
	}

	// runs a script of one or more statements (e.g. the schema and rows of gamedata.sql) in one transaction
	public void Exec(string sql)
	{
		using (var tx = Conn.BeginTransaction())
		using (var cmd = Conn.CreateCommand())
		{
			cmd.Transaction = tx;
			cmd.CommandText = sql;
			cmd.ExecuteNonQuery();
			tx.Commit();
		}
	}

	public void Close()
	{
		if (Conn != null) Conn.Dispose();
		Conn = null;
	}
}
