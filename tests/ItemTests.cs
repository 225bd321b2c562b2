/*
 * Checks the item database, the item spawner, themed collections and outline data. Some tests
 * build the example scene; others build the few objects they need by hand. Each test sets fields
 * by name through Engine.SetSerialized, runs frames, and then reads the values returned or the
 * lines printed to the captured output.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ItemTests : SceneTest
{
    [Fact]
    public void DatabaseFindsItemsByIDNameAndLootGrade()
    {
        StartGame();
        var database = ItemDatabaseManager.Instance;
        Assert.Equal("Golden Key", database.GetPrefab_ByID(2).name);
        // Both an ID of 3 and an ID of -1 give null. The output only has to hold the bounds error
        // once, so this shows that at least one of them logs it.
        Assert.Null(database.GetPrefab_ByID(3));
        Assert.Null(database.GetPrefab_ByID(-1));
        Assert.Contains("[Error] Item ID was outside the bounds", Output.ToString());

        Assert.Equal(1, database.GetID_ByName("Health Potion"));
        Assert.Equal(-1, database.GetID_ByName("Sword"));
        // Rare and uncommon each have one possible result in the example database, so the exact
        // item is checked. Common may give either of two IDs, so only membership is checked.
        Assert.Equal("Golden Key", database.GetRandomLootItem(LootGrade.rare).name);
        Assert.Equal(1, database.GetRandomLootID(LootGrade.uncommon));
        Assert.Contains(database.GetRandomLootID(LootGrade.common), new[] { 0, 1 });
    }

    [Fact]
    public void EmptyDatabaseIsFilledFromResources()
    {
        var prefab = Engine.Prefab("Crate");
        var defaults = ScriptableObject.CreateInstance<DefaultItemDatabaseData>();
        Engine.SetSerialized(defaults, "DefaultItemDatabase", new List<GameObject> { prefab });
        // The path must match the one the database loads from when its own list is empty. With any
        // other string, Resources.Load finds nothing.
        Engine.PlaceResource("Scripts/Scriptable Objects/Debug/DefaultItemDatabaseArray", defaults);
        new GameObject("Database").AddComponent<ItemDatabaseManager>();
        Run(1);
        // One frame is enough for the empty database to warn and take the crate, at ID 0, from the
        // default data.
        Assert.Contains("[Warning] Database was empty", Output.ToString());
        Assert.Same(prefab, ItemDatabaseManager.Instance.GetPrefab_ByID(0));
    }

    [Theory]
    [InlineData(0, false, 0, false, true)]   // the chance counts only when asked for
    [InlineData(1, true, 0, false, false)]
    [InlineData(2, true, 100, false, true)]
    [InlineData(0, true, 0, true, false)]
    [InlineData(1, false, 0, true, true)]
    [InlineData(2, true, 100, true, true)]
    public void SpawnerSpawnsByTypeChanceAndDelay(int spawnType, bool byChance, int chance, bool delayed, bool spawns)
    {
        var prefab = Engine.Prefab("Crate");
        // The collider marks spawned copies so FindObjectOfType can see them. The rows expecting
        // no spawn get null, so the prefab itself is not counted.
        prefab.AddComponent<SphereCollider>();
        var database = new GameObject("Database").AddComponent<ItemDatabaseManager>();
        Engine.SetSerialized(database, "_ItemDatabase", new[] { prefab });
        var spawner = new GameObject("Spawner").AddComponent<Generic_ItemSpawn_OnStart>();
        spawner.transform.position = new Vector3(1, 2, 3);
        var type = typeof(Generic_ItemSpawn_OnStart).GetNestedType("SpawnType", BindingFlags.NonPublic);
        Engine.SetSerialized(spawner, "_thisSpawnType", System.Enum.ToObject(type, spawnType));
        // Both the prefab and ID 0 point at the same crate, so every spawn type that spawns yields
        // a crate with a collider.
        Engine.SetSerialized(spawner, "_itemPrefab", prefab);
        Engine.SetSerialized(spawner, "_itemID_Array", new[] { 0 });
        Engine.SetSerialized(spawner, "_isSpawnBasedOnChance", byChance);
        Engine.SetSerialized(spawner, "_spawnChance", chance);
        Engine.SetSerialized(spawner, "_isSpawnDelayed", delayed);

        Run(20); // the delay is 0.5 s
        // At 0.02 s a frame, 20 frames are 0.4 s, short of the 0.5 s delay, so only undelayed
        // spawns exist yet. Ten more frames reach 0.6 s.
        Assert.Equal(spawns && !delayed, Object.FindObjectOfType<SphereCollider>() != null);
        Run(10);
        var spawned = Object.FindObjectOfType<SphereCollider>();
        Assert.Equal(spawns, spawned != null);
        if (spawns) {
            // A spawned crate is parented under the spawner and placed at the spawner's position.
            Assert.Same(spawner.transform, spawned.transform.parent);
            Assert.Equal("(1.00, 2.00, 3.00)", spawned.transform.position.ToString());
        }
    }

    [Fact]
    public void ThemedCollectionsPickAnAssignedCollection()
    {
        var themes = ScriptableObject.CreateInstance<CollectionThemesData>();
        var room = Engine.Prefab("Room");
        Engine.SetSerialized(themes, "_collections", new[] { room });
        Engine.SetSerialized(themes, "ThemeName", RoomThemeName.Storage);
        Assert.Same(room, themes.GetRandomThemedCollection());
        Assert.Equal(RoomThemeName.Storage, themes.GetThemeName());

        // A collection slot that is empty gives null and logs an error naming the theme data.
        Engine.SetSerialized(themes, "_collections", new GameObject[] { null });
        Assert.Null(themes.GetRandomThemedCollection());
        Assert.Contains("[Error] Themed collection in", Output.ToString());
    }

    [Fact]
    public void OutlineValuesReuseOrAddTheOutline()
    {
        var data = ScriptableObject.CreateInstance<OutlineData>();
        var bare = new GameObject("Bare");
        data.SetOutlineValues(null, bare);
        var added = bare.GetComponent<Outline>();
        // A newly added Outline gets width 6 and a green channel of 0.646. It starts disabled
        // while _isDisableOnStart keeps its starting value.
        Assert.Equal((6f, 0.646f, false), (added.OutlineWidth, added.OutlineColor.g, added.enabled));

        var outlined = new GameObject("Outlined");
        var existing = outlined.AddComponent<Outline>();
        Engine.SetSerialized(data, "_isDisableOnStart", false);
        // Once _isDisableOnStart is off, the Outline already on the object is reused, not
        // duplicated, and it stays enabled.
        data.SetOutlineValues(null, outlined);
        Assert.Same(existing, outlined.GetComponent<Outline>());
        Assert.Equal((6f, true), (existing.OutlineWidth, existing.enabled));
    }
}
