/*
 * Checks the game's data layer through a Session: after a restart the tables hold the expected row
 * counts and a saved gem value is loaded, the table manager's lookups per character kind rise with
 * level, and a stage scene's spawn lists match that stage's table row. Each test builds its own
 * Session in a using block, so it is disposed when the test ends.
 */
using UnityEngine;
using Xunit;

public class DataTests
{
    [Fact]
    public void VerifyManagerLoadsTheTablesAndTheSavedProgress()
    {
        using (Session s = new Session())
        {
            // The value is saved before the restart, so it is the reload that must put 42 into the
            // manager.
            PlayerPrefs.SetInt("Gem", 42);
            s.Restart();
            s.Run("wait 0.1");
            Assert.Equal(90, TBL.DataTable.Planet.map.Count);
            Assert.Equal(20, TBL.DataTable.Rocket.map.Count);
            Assert.Equal(42, VerifyManager.Instance._gem);
        }
    }

    [Fact]
    public void DataTableManagerReadsEachKindByLevel()
    {
        using (Session s = new Session())
        {
            DataTableManager d = DataTableManager.Instance;
            Assert.True(d.HP(CharacterKind.Common, 0, 2) > d.HP(CharacterKind.Common, 0, 1));
            // Level 3 of common character 0 is expected to read row 3 of the Common table,
            // matching its Attack01 column.
            Assert.Equal(TBL.DataTable.Common.map[3].Attack01, d.Attack(CharacterKind.Common, 0, 3));
            Assert.True(d.Attack(CharacterKind.Legend, 3, 1) > 0);
            Assert.True(d.Price(CharacterKind.Rare, 9, 1) > 0);
            Assert.True(d.BossHP(9, 2) > d.BossHP(9, 1));
        }
    }

    [Fact]
    public void SpawnSequenceFollowsTheStageRow()
    {
        using (Session s = new Session())
        {
            s.Run("click Title/StartButton", "wait 1");
            Engine.LoadScene("Game12");
            s.Run("wait 0.1");
            TBL.DataTable.Planet.Values row = TBL.DataTable.Planet.map[12];
            Assert.Equal(row.ZombieCountID, string.Join(",", DataTableManager.Instance.ZombieCountID()));
            Assert.Equal(row.ZombieCountKind, string.Join(",", DataTableManager.Instance.ZombieCountKind()));
            Assert.Equal(DataTableManager.Instance.ZombieCountID().Count, DataTableManager.Instance.ZombieCountLevel().Count);
        }
    }
}
