/*
 * Runs DataManager against the database built from the shipped data file. The constructor points
 * GAME_PERSISTENT_PATH at a fresh directory that it never creates, so the first test can check
 * that InitDatabase put the database file there. The tests also read real rows back as typed
 * values. A reflection sweep checks each table class's constant column names against its table,
 * and two further tests go through BuffContainer and TableNewbieFight.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;
using WeaponDataStructure;

/// <summary>The shipped data file (Assets/StreamingAssets/Database.sql) as the game reads it.</summary>
public class DatabaseTests : IDisposable
{
    private readonly string dir = Path.Combine(Path.GetTempPath(), "db-" + Guid.NewGuid().ToString("N"));

    public DatabaseTests()
    {
        DataFile.Make();
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", dir);
        DataManager.InitDatabase();
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", null);
        SqliteConnection.ClearAllPools();
        // The check is needed because the constructor never creates this directory itself.
        if (Directory.Exists(dir))
            Directory.Delete(dir, true);
    }

    [Fact]
    public void FirstStartCopiesTheDatabaseMadeFromTheShippedSql()
    {
        Assert.True(File.Exists(Path.Combine(dir, DataManager.DATA_BASE_FILE_NAME)));
        TableBuilding buildings = DataManager.GetTable<TableBuilding>();
        Assert.Equal((int)BuildingCategory.Resource, buildings.GetCell<int>("b1001_01", TableBuilding.BUILDING_BUILD_TYPE));
        Assert.Equal(4, buildings.GetCell<int>("b1001_01", TableBuilding.BUILDING_SIZE));
        // Cost text comes back as a List<object> of 64-bit integers, so the expected items are
        // written 1000L; a boxed int 1000 would not equal a boxed long 1000 in this list
        // comparison.
        Assert.Equal(new List<object> { 1000L, 500L, 0L, 0L }, buildings.GetCell<List<object>>("b1001_02", TableBuilding.BUILDING_COST));
        Assert.Equal(8f, buildings.GetCell<float>("b1016_01", TableBuilding.BUILDING_ATTACK_RANGE));
        Assert.Equal(new List<int> { 0, 1, 2, 3 }, DataManager.GetTable<TableVip>().GetAllIDList());
    }

    /// <summary>Every column that a table class names is in its table, so no lookup misses a column.</summary>
    [Fact]
    public void EveryNamedColumnIsInItsTable()
    {
        // Picks every concrete subclass of TableBase in its assembly; Activator.CreateInstance
        // needs each one to have a public parameterless constructor.
        IEnumerable<Type> tables = typeof(TableBase).Assembly.GetTypes()
            .Where(t => t.IsSubclassOf(typeof(TableBase)) && !t.IsAbstract);
        foreach (Type type in tables)
        {
            TableBase table = (TableBase)Activator.CreateInstance(type);
            DataTable rows = table.GetAllRows();
            Assert.True(rows != null && rows.Rows.Count > 0, type.Name);
            foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                // Public const fields other than TABLE_NAME are read as column names, and the
                // failure message names the class and the field.
                if (f.IsLiteral && f.Name != "TABLE_NAME")
                    Assert.True(rows.Columns.Contains((string)f.GetValue(null)), type.Name + "." + f.Name);
            }
        }
    }

    [Fact]
    public void WeaponBuffAppliesToTheTypesItAffects()
    {
        BuffContainer buffs = new BuffContainer();
        buffs.AddWeapon("w001_01");
        Buff buff = Assert.Single(buffs.GetBuffList("s002"));
        Assert.Equal(FuncType.Attack, buff.funcType);
        Assert.Equal(1, buff.formula);
        Assert.Equal(0.05f, buff.percentValue);
        // The same Buff object is listed under both s001 and s002, while a type the weapon does
        // not affect gets null rather than an empty list.
        Assert.Same(buff, buffs.GetBuffList("s001")[0]);
        Assert.Null(buffs.GetBuffList("b1016"));
    }

    [Fact]
    public void NewbieFightUnitsCarryTheirGridCell()
    {
        List<object> units = DataManager.GetTable<TableNewbieFight>().GetAllFightUnits(TableNewbieFight.TABLE_NAME);
        Assert.Equal(38, units.Count);
        // Each unit is a list with the grid cell at index 0 and the building id at index 2;
        // integers arrive as long, hence 1L.
        List<object> home = (List<object>)units.First(u => (string)((List<object>)u)[2] == "b1001_01");
        Assert.Equal("4_45", home[0]);
        Assert.Equal(1L, home[1]);
    }
}
