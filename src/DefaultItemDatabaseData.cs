/*
 * Serves a list of item prefabs as an array, and fills the list with one prefab loaded from
 * Resources when it is null or empty.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "DefaultItemDatabaseData", menuName = "ScriptableObjects/Debug Objects/DefaultItemDatabaseData", order = 1)]
public class DefaultItemDatabaseData : ScriptableObject
{
    [SerializeField] private List<GameObject> DefaultItemDatabase;

    public GameObject[] GetDatabaseValues()
    {
        if (DefaultItemDatabase == null || DefaultItemDatabase.Count <= 0)
        {
            // The fallback is stored in the list, so later calls return it without loading again;
            // if nothing loads, the array holds one null.
            DefaultItemDatabase = new List<GameObject>() { Resources.Load<GameObject>("The Prefabs Path") };
            return DefaultItemDatabase.ToArray();
        }

        return DefaultItemDatabase.ToArray();
    }
}
