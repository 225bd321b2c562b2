/*
 * Holds a theme name and a set of collection prefabs as an asset, and hands out one of those
 * prefabs chosen at random on each request.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "CollectionThemesData", menuName = "ScriptableObjects/CollectionThemesData", order = 3)]
public class CollectionThemesData : ScriptableObject
{
    [Header("Objects Collection")]
    [SerializeField] private GameObject[] _collections;
    [SerializeField] private RoomThemeName ThemeName;
    
    // Accessor for themed object Name
    public RoomThemeName GetThemeName()
    {
        return ThemeName;
    }

    // Accessor for Themed object Collection
    public GameObject GetRandomThemedCollection()
    {   
        // The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
        // Length - 1; an empty array throws here.
        GameObject _theCollection = _collections[Random.Range(0,_collections.Length)];

        // A slot left empty in the Inspector gives null, which is logged and still returned.
        if (_theCollection == null)
        {
            Debug.LogError("Themed collection in " + name + " not assigned");
        }


        return _theCollection;
    }
}
