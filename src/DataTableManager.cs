using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Unit, zombie and boss numbers looked up in the data tables that InitTable.TableLoad fills.
/// Units and zombies share the per-rarity tables Common, Rare and Legend (row = level, column
/// HPnn/Attacknn/Pricenn = id + 1), bosses use Boss the same way, and the zombie HQ spawn
/// sequence of the current stage comes from its Planet row. A missing row or column gives 0.
/// </summary>
public class DataTableManager : SingletonDontDestroy<DataTableManager>
{
    /// <summary>
    /// Max HP of unit (or zombie) id of that rarity at level.
    /// </summary>
    public int HP(CharacterKind kind, int id, int level)
    {
        return Column(Row(kind, level), "HP", id);
    }

    public int Attack(CharacterKind kind, int id, int level)
    {
        return Column(Row(kind, level), "Attack", id);
    }

    /// <summary>
    /// Coins to raise unit id from level to level + 1.
    /// </summary>
    public int Price(CharacterKind kind, int id, int level)
    {
        return Column(Row(kind, level), "Price", id);
    }

    /// <summary>
    /// A zombie of the first kind of that rarity at level, weakened by the stage's ZombiePower
    /// like every other zombie of the stage.
    /// </summary>
    public int ZombieHP(CharacterKind kind, int level)
    {
        return Weaken(HP(kind, 0, level));
    }

    public int ZombieAttack(CharacterKind kind, int level)
    {
        return Weaken(Attack(kind, 0, level));
    }

    /// <summary>
    /// Max HP of boss (0..9, BossZombie01..10) at level.
    /// </summary>
    public int BossHP(int boss, int level)
    {
        return Column(Find(TBL.DataTable.Boss.map, level), "HP", boss);
    }

    public int BossAttack(int boss, int level)
    {
        return Column(Find(TBL.DataTable.Boss.map, level), "Attack", boss);
    }

    /// <summary>
    /// Zombie ids (0..9) of the current stage's HQ spawn sequence. The three ZombieCount lists
    /// are parallel and of the same length.
    /// </summary>
    public List<int> ZombieCountID()
    {
        return Numbers(Split(Stage().ZombieCountID));
    }

    /// <summary>
    /// Rarities of the spawn sequence: "Common", "Rare" or "Legend".
    /// </summary>
    public List<string> ZombieCountKind()
    {
        return Split(Stage().ZombieCountKind);
    }

    public List<int> ZombieCountLevel()
    {
        return Numbers(Split(Stage().ZombieCountLevel));
    }

    object Row(CharacterKind kind, int level)
    {
        switch (kind)
        {
            case CharacterKind.Common:
                return Find(TBL.DataTable.Common.map, level);
            case CharacterKind.Rare:
                return Find(TBL.DataTable.Rare.map, level);
            case CharacterKind.Legend:
                return Find(TBL.DataTable.Legend.map, level);
        }
        return null;
    }

    static object Find<T>(Dictionary<int, T> map, int key) where T : class
    {
        T row;
        return map.TryGetValue(key, out row) ? row : null;
    }

    /// <summary>
    /// The int column named prefix + two-digit (id + 1), e.g. HP03 for id 2.
    /// </summary>
    static int Column(object row, string prefix, int id)
    {
        if (row == null || id < 0)
            return 0;
        FieldInfo field = row.GetType().GetField(prefix + (id + 1).ToString("00"));
        return field == null ? 0 : (int)field.GetValue(row);
    }

    /// <summary>
    /// The Planet row of the stage being played (UISetting._stage is zero-based).
    /// </summary>
    TBL.DataTable.Planet.Values Stage()
    {
        int stage = UISetting.Instance != null ? UISetting.Instance._stage : 0;
        return TBL.DataTable.Planet.map[stage + 1];
    }

    int Weaken(int value)
    {
        if (UISetting.Instance == null)
            return value;
        TBL.DataTable.Planet.Values planet;
        if (!TBL.DataTable.Planet.map.TryGetValue(UISetting.Instance._stage + 1, out planet) || planet.ZombiePower <= 0)
            return value;
        return Convert.ToInt32(value / planet.ZombiePower);
    }

    static List<string> Split(string list)
    {
        List<string> items = new List<string>();
        if (string.IsNullOrEmpty(list))
            return items;
        foreach (string item in list.Split(','))
            items.Add(item.Trim());
        return items;
    }

    static List<int> Numbers(List<string> items)
    {
        List<int> numbers = new List<int>();
        foreach (string item in items)
            numbers.Add(int.Parse(item, CultureInfo.InvariantCulture));
        return numbers;
    }
}
