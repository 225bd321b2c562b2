// The start: does the engine's part and no more. It builds the scene that the game's scripts expect,
// setting serialized fields as the engine's scene loader does, then runs frames on typed input.
// Each input line is "[N] token...": N frames (default 1) with those inputs held; a token is a
// KeyCode name (LeftShift, Mouse0, Mouse4, F, KeypadEnter) or an axis, "=", a value (Vertical=1,
// Horizontal=-1, MouseX=3, MouseY=-2). It ends at the end of input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static UnityEngine.Engine;

public static class Program
{
    public const int EnemyLayer = 8;

    public static void Main(string[] args)
    {
        Build(args.Contains("--cheats"));
        string line;
        while ((line = Console.ReadLine()) != null) {
            var tokens = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
            int frames = 1;
            if (tokens.Count > 0 && int.TryParse(tokens[0], out int count)) {
                frames = count;
                tokens.RemoveAt(0);
            }
            var keys = new List<KeyCode>();
            var axes = new Dictionary<string, float>();
            foreach (var token in tokens) {
                string[] parts = token.Split('=');
                if (parts.Length == 2 && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
                    axes[parts[0].StartsWith("Mouse") ? "Mouse " + parts[0].Substring(5) : parts[0]] = value;
                else if (Enum.TryParse(token, out KeyCode key))
                    keys.Add(key);
                else
                    Console.WriteLine($"Unknown input: {token}");
            }
            SetInput(axes, keys.ToArray());
            for (int i = 0; i < frames; i++) Frame();
        }
    }

    /// <summary> Creates the scene: the managers, their UI, the item database, a target and the player. </summary>
    public static (GameObject player, GameObject target) Build(bool cheats)
    {
        var canvas = Add<Canvas>("Canvas");
        var ui = Add<UI_Manager>("UI_Manager");
        SetSerialized(ui, "_healthText", Add<Text>("Health", canvas.transform));
        SetSerialized(ui, "_staminaText", Add<Text>("Stamina", canvas.transform));
        SetSerialized(ui, "_levelText", Add<Text>("Level", canvas.transform));
        SetSerialized(ui, "_notificationText", Add<Text>("Notice", canvas.transform));
        var coinUI = new GameObject("Coin UI");
        coinUI.transform.SetParent(canvas.transform, false);
        SetSerialized(ui, "_coinText", Add<Text>("Coins", coinUI.transform));

        var coins = Add<PlayerCoinManager>("PlayerCoinManager");
        SetSerialized(coins, "_player_UI_Canvas", canvas);
        SetSerialized(coins, "_coin_UI", coinUI);
        var editor = Add<EditorManager>("EditorManager");
        SetSerialized(editor, "_cheatsEnabled", cheats);
        var levels = Add<LevelManager>("LevelManager");
        SetSerialized(Add<SaveDataManager>("SaveDataManager"), "_saveData", ScriptableObject.CreateInstance<SaveData>());

        // Item prefabs are kept out of the scene; an item's ID is its index in the database.
        var outline = ScriptableObject.CreateInstance<OutlineData>();
        string[] names = { "Coin Pouch", "Health Potion", "Golden Key" };
        var items = new GameObject[names.Length];
        for (int id = 0; id < names.Length; id++) {
            items[id] = Prefab(names[id]);
            items[id].AddComponent<SphereCollider>();
            var item = items[id].AddComponent<ItemClass>();
            SetSerialized(item, "_itemName", names[id]);
            SetSerialized(item, "_itemID", id);
            SetSerialized(item, "_outlineData", outline);
        }
        var database = Add<ItemDatabaseManager>("ItemDatabaseManager");
        SetSerialized(database, "_ItemDatabase", items);
        SetSerialized(database, "_CommonLootTable", new[] { 0, 1 });
        SetSerialized(database, "_uncommonLootTable", new[] { 1 });
        SetSerialized(database, "_rareLootTable", new[] { 2 });

        // A target on the enemy layer inside the swing's sphere, beside the line of sight. It uses the
        // game's health controller, which reports to the same health text as the player's.
        var target = new GameObject("Target") { layer = EnemyLayer };
        target.transform.position = new Vector3(0.8f, 1f, 2f);
        target.AddComponent<SphereCollider>();
        SetSerialized(target.AddComponent<PlayerScr_HealthController>(), "_maximumHealth", 30f);

        var player = new GameObject("Player");
        player.transform.position = new Vector3(0, 1, 0);
        var movement = player.AddComponent<FirstPersonPlayerMovement>();
        var camera = Add<Camera>("Camera", player.transform);
        camera.transform.localPosition = new Vector3(0, 0.6f, 0);
        SetSerialized(movement, "_playerCamera", camera.transform);
        var arms = Add<Animator>("Arms", camera.transform);
        arms.AddState("Attack", "AttackAnim1", 0.5f);
        arms.AddState("DoorBarged", "DoorBarge", 1f);
        player.AddComponent<PlayerScr_HealthController>();
        var anim = player.AddComponent<PlayerScr_AnimController>();
        SetSerialized(anim, "playerMovementController", movement);
        SetSerialized(anim, "_armsAnimator", arms);
        var combat = player.AddComponent<PlayerScr_CombatController>();
        SetSerialized(combat, "_AnimController", anim);
        SetSerialized(combat, "_enemyLayer", (LayerMask)(1 << EnemyLayer));
        SetSerialized(combat, "_debugOn", true);
        SetSerialized(player.AddComponent<InteractionsController>(), "_camera", camera);

        var sceneManager = Add<SceneManager_Scr>("SceneManager_Scr");
        SetSerialized(sceneManager, "_player", player);
        var master = Add<MasterManager>("MasterManager");
        SetSerialized(master, "_coinManager", coins);
        SetSerialized(master, "_uiManager", ui);
        SetSerialized(master, "_sceneManager", sceneManager);
        SetSerialized(master, "_editorManager", editor);
        SetSerialized(master, "_playerLevelManager", levels);

        // Spawns item 0 in the camera's line of sight, within reach.
        Add<Generic_ItemSpawn_OnStart>("Item Spawner").transform.position = new Vector3(0, 1.6f, 3f);
        return (player, target);
    }

    private static T Add<T>(string name, Transform parent = null) where T : Component
    {
        var gameObject = new GameObject(name);
        if (parent != null) gameObject.transform.SetParent(parent, false);
        return gameObject.AddComponent<T>();
    }
}
