/*
 * Holds the item prefab array and three loot tables of item IDs, and answers lookups by ID, by
 * name and by random loot grade. One instance is kept across scene loads: the Instance getter
 * finds or creates it, and Awake keeps the first one and destroys later copies. Loot table values
 * are used directly as indexes into the prefab array, so each one must fall inside that array's
 * bounds.
 */
using UnityEngine;

public class ItemDatabaseManager : MonoBehaviour
{
    #region Singleton
    private static ItemDatabaseManager _instance;
    public static ItemDatabaseManager Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<ItemDatabaseManager>();

                if (_instance == null) {
                    // if could not find instance in scene, create a new one
                    GameObject newManager = new GameObject(typeof(ItemDatabaseManager).Name);
                    // AddComponent runs Awake at once, and since _instance is still null at that
                    // moment, Awake registers the new component itself and marks it to survive
                    // scene loads.
                    _instance = newManager.AddComponent<ItemDatabaseManager>();

                    DontDestroyOnLoad(newManager);
                }
            }
            return _instance;
        }
    }


    private void Awake()
    {
        if(_instance == null) {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
        } else {
            // A component the getter cached before its own Awake ran arrives here already stored
            // in _instance, so this check keeps it instead of destroying it.
            if(_instance != this) {
                Destroy(this.gameObject);
            }
        }
    }

    #endregion

    [Header("Item Database")]
    [SerializeField] private GameObject[] _ItemDatabase;

    void Start()
    {
        if(_ItemDatabase == null || _ItemDatabase.Length == 0) {
            Debug.LogWarning("Database was empty at runtime or _itemDatabase was null,\n" + 
                             "Manually assigning prefabs. This may reduce performance.");
            // Only a null or zero-length array triggers the fallback; an array with any entries at
            // all is kept as it is.
            GetDefaultDatabaseValues();
        }
    }

    public GameObject GetPrefab_ByID(int itemID)
    { 
        // The ID is the array index: with 12 prefabs, IDs 0 to 11 return a prefab, while 12 or -1
        // log an error and return null.
        if(itemID < _ItemDatabase.Length && itemID >= 0) {
            return _ItemDatabase[itemID];
        } else {
            Debug.LogError("Item ID was outside the bounds of _Itemdatabase.Length\n" + 
                           "Returning null");
            return null;
        }
    }

    public int GetID_ByName(string itemName)
    {
        // Scans in array order, so with duplicate names the first prefab wins; it returns the ID
        // stored on the ItemClass component, which need not equal the array position.
        foreach(var item in _ItemDatabase) {
            if(item.GetComponent<ItemClass>().GetItemName() == itemName) {
                return item.GetComponent<ItemClass>().GetItemID();
            }
        }
        Debug.LogError("No item found with Name: " + itemName + ".\nReturning -1 for ID.");
        return -1;
    }

    // ## LOOT TABLE ##
    [Header("Loot Tables")]
    #region Common Loot Table
    [Space]
    [Header("Common Loot")]
    [SerializeField] private int[] _CommonLootTable;
    #endregion

    #region Uncommon Loot Table
    [Space]
    [SerializeField] private int[] _uncommonLootTable;
    #endregion

    #region Rare Loot Table
    [Space]
    [SerializeField] private int[] _rareLootTable;
    #endregion

    #region Getters
    public GameObject GetRandomLootItem(LootGrade lootGrade)
    {
        int itemID = 0;
        switch(lootGrade) {
            case LootGrade.common:
                // The int overload of Random.Range excludes its upper bound, so every slot in the
                // table is equally likely; the value found there then indexes _ItemDatabase.
                itemID = _CommonLootTable[Random.Range(0, _CommonLootTable.Length)];
                return _ItemDatabase[itemID];

            case LootGrade.uncommon:
                itemID = _uncommonLootTable[Random.Range(0, _uncommonLootTable.Length)];
                return _ItemDatabase[itemID];

            case LootGrade.rare:
                itemID = _rareLootTable[Random.Range(0, _rareLootTable.Length)];
                return _ItemDatabase[itemID];

            default:
                Debug.LogError($"Invalid Loot Grade: {lootGrade}\nReturning null");
                return null;
        }
    }

    public int GetRandomLootID(LootGrade lootGrade)
    {
        switch(lootGrade) {
            case LootGrade.common:
                return _CommonLootTable[Random.Range(0, _CommonLootTable.Length)];

            case LootGrade.uncommon:
                return _uncommonLootTable[Random.Range(0, _uncommonLootTable.Length)];

            case LootGrade.rare:
                return _rareLootTable[Random.Range(0, _rareLootTable.Length)];

            default:
                Debug.LogError($"Invalid Loot Grade: {lootGrade}\nReturning -1");
                return -1;
        }
    }
    #endregion

    #region Backup
    public void GetDefaultDatabaseValues()
    {
        var databaseData = Resources.Load<DefaultItemDatabaseData>("Scripts/Scriptable Objects/Debug/DefaultItemDatabaseArray");
        _ItemDatabase = databaseData.GetDatabaseValues();
    }
    #endregion
}
