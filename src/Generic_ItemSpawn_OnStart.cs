/*
 * Spawns one item at this object's position and rotation when the scene starts, and parents it to
 * this object. The prefab comes from a fixed item ID, a random ID from a list, or a prefab set
 * directly. Start reads the item database singleton, then either spawns at once or hands off to a
 * coroutine that waits first. Both paths can gate the spawn on a percentage roll.
 */
using System.Collections;
using UnityEngine;

public class Generic_ItemSpawn_OnStart : MonoBehaviour
{
    /// <summary>
    /// Set in Start and reused by the delayed coroutine for ID-based lookups.
    /// </summary>
    ItemDatabaseManager _itemDatabase;
    /// <summary>
    /// Picks which of the three source fields below supplies the prefab; the other two are ignored.
    /// </summary>
    enum SpawnType
    {
        SingleItem,
        RandomArray,
        PrefabItem
    }

    [SerializeField] SpawnType _thisSpawnType = SpawnType.SingleItem;


    [Header("Single Item")]
    [Tooltip("The Item ID which will be spawned by this object")]
    [SerializeField] int _itemID = 0;

    [Header("Prefab Item")]
    [Tooltip("The Prefab which will be spawned by this object")]
    [SerializeField] private GameObject _itemPrefab = null;

    [Header("Random Item From Array")]
    [Tooltip("Array of Item IDs which could be spawned by this object")]
    [SerializeField] int[] _itemID_Array;

    [Header("Based On Chance")]
    [SerializeField][Range(0, 100)] int _spawnChance = 75;
    [SerializeField] bool _isSpawnBasedOnChance = false;

    [Header("Delay Spawn")]
    [SerializeField] private bool _isSpawnDelayed = false;
    /// <summary>
    /// Waited with WaitForSecondsRealtime, so the delay runs in real time and ignores
    /// Time.timeScale.
    /// </summary>
    [SerializeField] private float _delayDuration_Seconds = 0.5f;



    private void Start()
    {
        // ID-based spawns call into this singleton, so it must already exist when Start runs.
        _itemDatabase = ItemDatabaseManager.Instance;
        Transform thisTransform = this.transform;

        if (_isSpawnDelayed == false)
        {
            if (_isSpawnBasedOnChance == false)
            {
                switch (_thisSpawnType)
                {
                    case SpawnType.SingleItem:
                        // SetParent with worldPositionStays true keeps the item where Instantiate
                        // placed it while making it a child of this spawner.
                        Instantiate(_itemDatabase.GetPrefab_ByID(_itemID), thisTransform.position, thisTransform.rotation).transform.SetParent(thisTransform, true);
                        break;
                    case SpawnType.RandomArray:
                        // The max is exclusive, so every ID in the array can be chosen; with three
                        // IDs the index is 0, 1 or 2.
                        Instantiate(_itemDatabase.GetPrefab_ByID(_itemID_Array[UnityEngine.Random.Range(0, _itemID_Array.Length)]), thisTransform.position, thisTransform.rotation).transform.SetParent(thisTransform, true);
                        break;
                    case SpawnType.PrefabItem:
                        Instantiate(_itemPrefab, thisTransform.position, thisTransform.rotation).transform.SetParent(thisTransform, true);
                        break;
                    // Reached only if the enum field holds a value outside the three named cases.
                    default:
                        Debug.LogError("Spawn Type Not Given In Generic_ItemSpawn_OnStart");
                        break;
                }
            }
            else
            {
                // The roll is 0 to 99, and returning at or above the chance leaves exactly
                // _spawnChance outcomes in 100 that spawn; with 75, rolls 0 through 74 spawn.
                if (UnityEngine.Random.Range(0, 100) >= _spawnChance) { return; }

                switch (_thisSpawnType)
                {
                    case SpawnType.SingleItem:
                        Instantiate(_itemDatabase.GetPrefab_ByID(_itemID), thisTransform.position, thisTransform.rotation).transform.SetParent(thisTransform, true);
                        break;
                    case SpawnType.RandomArray:
                        Instantiate(_itemDatabase.GetPrefab_ByID(_itemID_Array[UnityEngine.Random.Range(0, _itemID_Array.Length)]), thisTransform.position, thisTransform.rotation).transform.SetParent(thisTransform, true);
                        break;
                    case SpawnType.PrefabItem:
                        Instantiate(_itemPrefab, thisTransform.position, thisTransform.rotation).transform.SetParent(thisTransform, true);
                        break;
                    default:
                        Debug.LogError("Spawn Type Not Given In Generic_ItemSpawn_OnStart");
                        break;
                }
            }
        }
        else
        { // Spawn Item With Delay
            // The delay and the chance roll both happen inside the coroutine, and Start returns at
            // once.
            StartCoroutine(SpawnItems(thisTransform));
        }
    }

    /// <summary>
    /// Repeats Start's spawn logic after the delay, so a change to one spawn path needs the same
    /// change in the others to keep both modes consistent.
    /// </summary>
    IEnumerator SpawnItems(Transform thisTransform)
    {
        yield return new WaitForSecondsRealtime(_delayDuration_Seconds);


        if (_isSpawnBasedOnChance == false)
        {
            switch (_thisSpawnType)
            {
                case SpawnType.SingleItem:
                    Instantiate(_itemDatabase.GetPrefab_ByID(_itemID), thisTransform.position, thisTransform.rotation).transform.SetParent(thisTransform, true);
                    break;
                case SpawnType.RandomArray:
                    Instantiate(_itemDatabase.GetPrefab_ByID(_itemID_Array[UnityEngine.Random.Range(0, _itemID_Array.Length)]), thisTransform.position, thisTransform.rotation).transform.SetParent(thisTransform, true);
                    break;
                case SpawnType.PrefabItem:
                    Instantiate(_itemPrefab, thisTransform.position, thisTransform.rotation).transform.SetParent(thisTransform, true);
                    break;
                default:
                    Debug.LogError("Spawn Type Not Given In Generic_ItemSpawn_OnStart");
                    break;
            }
        }
        else
        {
            // Same odds as the check in Start, written the other way round: it spawns when the
            // roll is below the chance.
            if (UnityEngine.Random.Range(0, 100) < _spawnChance)
            {
                switch (_thisSpawnType)
                {
                    case SpawnType.SingleItem:
                        Instantiate(_itemDatabase.GetPrefab_ByID(_itemID), thisTransform.position, thisTransform.rotation).transform.SetParent(thisTransform, true);
                        break;
                    case SpawnType.RandomArray:
                        Instantiate(_itemDatabase.GetPrefab_ByID(_itemID_Array[UnityEngine.Random.Range(0, _itemID_Array.Length)]), thisTransform.position, thisTransform.rotation).transform.SetParent(thisTransform, true);
                        break;
                    case SpawnType.PrefabItem:
                        Instantiate(_itemPrefab, thisTransform.position, thisTransform.rotation).transform.SetParent(thisTransform, true);
                        break;
                    default:
                        Debug.LogError("Spawn Type Not Given In Generic_ItemSpawn_OnStart");
                        break;
                }
            }
        }
    }
}
