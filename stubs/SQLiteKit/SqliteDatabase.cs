// Stand-in for the Unity SQLite kit (SqliteDatabase, DataTable, DataRow) that the game's DataManager
// and TableBase read. It hands the real work to Microsoft.Data.Sqlite. Cells come back as the kit
// gives them: INTEGER as int, REAL as double, TEXT as string, NULL as null. The data file can ship
// as SQL text (Database.sql), from which the database file is made on first open.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;

public class DataRow : Dictionary<string, object>
{
    public new object this[string column]
    {
        get { object v; TryGetValue(column, out v); return v; }
        set { base[column] = value; }
    }
}

public class DataTable
{
    public List<string> Columns = new List<string>();
    public List<DataRow> Rows = new List<DataRow>();

    public DataRow this[int row]
    {
        get { return Rows[row]; }
    }
}

public class SqliteDatabase
{
    private SqliteConnection connection;
    private readonly string path;

    /// <summary>
    /// A bare file name is looked up in the persistent data folder; when it is not there yet, it is
    /// copied from the streaming assets, as the kit does on a device.
    /// </summary>
    public SqliteDatabase(string dbName)
    {
        path = dbName;
        if (!Path.IsPathRooted(dbName))
        {
            path = Path.Combine(UnityEngine.Application.persistentDataPath, dbName);
            string shipped = Path.Combine(UnityEngine.Application.streamingAssetsPath, dbName);
            if (!File.Exists(path) && File.Exists(shipped))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.Copy(shipped, path);
            }
        }
    }

    /// <summary>
    /// Makes a database file by running a SQL script into it (the data file ships as SQL text); a
    /// script that fails leaves no database file behind.
    /// </summary>
    public static void MakeFromScript(string file, string sql)
    {
        // Each process its own, so that hosts started together don't write into one another's.
        string temp = file + "." + Environment.ProcessId + ".tmp";
        File.Delete(temp);
        using (SqliteConnection c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = temp, Pooling = false }.ToString()))
        {
            c.Open();
            using (SqliteCommand command = c.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }
        File.Move(temp, file, true);
    }

    private void Open()
    {
        if (connection != null)
            return;
        if (!File.Exists(path))
            throw new FileNotFoundException("no database file", path);
        connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Mode = SqliteOpenMode.ReadOnly }.ToString());
        connection.Open();
    }

    public DataTable ExecuteQuery(string query)
    {
        Open();
        DataTable table = new DataTable();
        using (SqliteCommand command = connection.CreateCommand())
        {
            command.CommandText = query;
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                    table.Columns.Add(reader.GetName(i));
                while (reader.Read())
                {
                    DataRow row = new DataRow();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        object value = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        if (value is long)
                            value = (int)(long)value;
                        row[table.Columns[i]] = value;
                    }
                    table.Rows.Add(row);
                }
            }
        }
        return table;
    }

    public void ForceClose()
    {
        if (connection != null)
        {
            connection.Dispose();
            connection = null;
        }
    }
}
