/*
 * Builds a throwaway SQLite database with only a three-row weapon table and points DataManager at
 * it through GAME_PERSISTENT_PATH. The tests check that TableWeapon returns cells as typed values,
 * returns defaults for a missing row or a null cell, and finds the row whose id holds a single
 * quote. Each test instance gets its own temporary directory, which Dispose removes after clearing
 * the connection pools.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;

public class DataTableTests : IDisposable
{
    private readonly string dir = Path.Combine(Path.GetTempPath(), "dt-" + Guid.NewGuid().ToString("N"));

    public DataTableTests()
    {
        Directory.CreateDirectory(dir);
        using (SqliteConnection c = new SqliteConnection("Data Source=" + Path.Combine(dir, DataManager.DATA_BASE_FILE_NAME)))
        {
            c.Open();
            SqliteCommand cmd = c.CreateCommand();
            // The second id is written 'it''s' because SQL doubles a quote inside a literal, so
            // the stored id is it's; w3 has a null desc and a zero percentValue for the default
            // cases.
            cmd.CommandText = "create table weapon (weaponId text, needExp integer, percentValue real, desc text);"
                + "insert into weapon values ('w1', 100, 0.5, 'first'), ('it''s', 7, 1.5, 'quoted'), ('w3', 3, 0, null);";
            cmd.ExecuteNonQuery();
        }
        // Clears pooled connections so the file is not held open when DataManager opens it or when
        // Dispose deletes the directory.
        SqliteConnection.ClearAllPools();
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", dir);
        DataManager.InitDatabase();
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", null);
        SqliteConnection.ClearAllPools();
        Directory.Delete(dir, true);
    }

    [Fact]
    public void GetCellReadsEachColumnAsItsType()
    {
        TableWeapon table = DataManager.GetTable<TableWeapon>();
        Assert.Equal(100, table.GetCell<int>("w1", TableWeapon.COL_NEED_EXP));
        Assert.Equal(0.5f, table.GetCell<float>("w1", TableWeapon.COL_PERCENT_VALUE));
        Assert.Equal("first", table.GetCell<string>("w1", TableWeapon.COL_DESC));
        Assert.Equal(2, table.GetMultiRow(new[] { "w1", "w3" }).Rows.Count);
    }

    [Fact]
    public void MissingRowOrNullCellGivesDefault()
    {
        TableWeapon table = DataManager.GetTable<TableWeapon>();
        Assert.Null(table.GetRow("nope"));
        Assert.Equal(0, table.GetCell<int>("nope", TableWeapon.COL_NEED_EXP));
        Assert.Null(table.GetCell<string>("w3", TableWeapon.COL_DESC));
    }

    [Fact]
    public void QuoteInsideIdStaysInsideTheLiteral()
    {
        TableWeapon table = DataManager.GetTable<TableWeapon>();
        Assert.Equal(7, table.GetCell<int>("it's", TableWeapon.COL_NEED_EXP));
        Assert.Single(table.GetMultiRow(new[] { "it's" }).Rows);
    }
}
