/// <summary>
/// Rarity keys for the loot tables in ItemDatabaseManager.
/// </summary>
public enum LootGrade
{
    common,
    uncommon,
    rare
}
