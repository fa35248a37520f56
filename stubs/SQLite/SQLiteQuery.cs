// Stand-in for the SQLite kit's SQLiteQuery (with the project's GetOneData/GetAllData): steps rows through Microsoft.Data.Sqlite.
using Microsoft.Data.Sqlite;
using SimpleJSON;

public class SQLiteQuery
{
	SqliteCommand cmd;
	SqliteDataReader reader;

	public SQLiteQuery(SQLiteDB db, string sql)
	{
		cmd = db.Conn.CreateCommand();
		cmd.CommandText = sql;
	}

	// binds the next "?" in order
	public void Bind(string value)
	{
		cmd.Parameters.AddWithValue("@p" + cmd.Parameters.Count, value);
		cmd.CommandText = ReplaceNext(cmd.CommandText, "@p" + (cmd.Parameters.Count - 1));
	}

	static string ReplaceNext(string sql, string name)
	{
		bool q = false;
		for (int i = 0; i < sql.Length; i++)
		{
			if (sql[i] == '\'') q = !q;
			else if (sql[i] == '?' && !q) return sql.Substring(0, i) + name + sql.Substring(i + 1);
		}
		return sql;
	}

	public bool Step()
	{
		if (reader == null) reader = cmd.ExecuteReader();
		return reader.Read();
	}

	public string GetString(string col)
	{
		int i = reader.GetOrdinal(col);
		return reader.IsDBNull(i) ? "" : reader.GetString(i);
	}

	public int GetInteger(string col)
	{
		int i = reader.GetOrdinal(col);
		return reader.IsDBNull(i) ? 0 : (int)reader.GetInt64(i);
	}

	// the current row: column -> value as a string
	public JSONClass GetOneData()
	{
		var row = new JSONClass();
		for (int i = 0; i < reader.FieldCount; i++)
			row[reader.GetName(i)] = reader.IsDBNull(i) ? "" : reader.GetString(i);
		return row;
	}

	// every remaining row
	public JSONArray GetAllData()
	{
		var all = new JSONArray();
		while (Step()) all.Add(GetOneData());
		return all;
	}

	public void Release()
	{
		if (reader != null) reader.Dispose();
		cmd.Dispose();
		reader = null;
	}
}
