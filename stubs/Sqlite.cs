// Stand-in for the SQLite plug-in's SqliteDatabase, DataTable and DataRow; it hands the work to
// Microsoft.Data.Sqlite on a database file in the streaming-assets folder.
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

public class DataRow : Dictionary<string, object>
{
    /// <summary>A column not in the row, like a NULL, reads as null.</summary>
    public new object this[string column]
    {
        get => TryGetValue(column, out object v) ? v : null;
        set => base[column] = value;
    }
}

public class DataTable
{
    public List<string> Columns = new List<string>();
    public List<DataRow> Rows = new List<DataRow>();
    public DataRow this[int row] => Rows[row];
}

public class SqliteDatabase
{
    readonly string _path;

    public SqliteDatabase(string dbName)
    {
        _path = Path.Combine(Application.streamingAssetsPath, dbName);
        if (!File.Exists(_path)) throw new FileNotFoundException("database not found", _path);
    }

    SqliteConnection Open()
    {
        SqliteConnection c = new SqliteConnection("Data Source=" + _path);
        c.Open();
        // The plug-in's SQLite takes double-quoted string literals, as the game's SQL writes them.
        SQLitePCL.raw.sqlite3_db_config(c.Handle, SQLitePCL.raw.SQLITE_DBCONFIG_DQS_DML, 1, out int _);
        return c;
    }

    public DataTable ExecuteQuery(string query)
    {
        using SqliteConnection c = Open();
        using SqliteCommand cmd = new SqliteCommand(query, c);
        using SqliteDataReader r = cmd.ExecuteReader();
        DataTable table = new DataTable();
        for (int i = 0; i < r.FieldCount; i++) table.Columns.Add(r.GetName(i));
        while (r.Read())
        {
            DataRow row = new DataRow();
            for (int i = 0; i < r.FieldCount; i++)
            {
                object v = r.IsDBNull(i) ? null : r.GetValue(i);
                // The plug-in gives integers as int, which the game casts to.
                row[r.GetName(i)] = v is long l ? (object)(int)l : v;
            }
            table.Rows.Add(row);
        }
        return table;
    }

    public void ExecuteNonQuery(string query)
    {
        using SqliteConnection c = Open();
        using SqliteCommand cmd = new SqliteCommand(query, c);
        cmd.ExecuteNonQuery();
    }
}
