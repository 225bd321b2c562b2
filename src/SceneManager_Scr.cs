using UnityEngine;

/// <summary>
/// Persistent singleton holding the scene's player object.
/// </summary>
public class SceneManager_Scr : MonoBehaviour
{
    #region Singleton
    private static SceneManager_Scr _instance;
    public static SceneManager_Scr Instance {
        get {
            if(_instance == null) {
                _instance = FindObjectOfType<SceneManager_Scr>();

                if(_instance == null) {
                    // if could not find instance in scene, create a new one
                    GameObject newManager = new GameObject(typeof(SceneManager_Scr).Name);
                    _instance = newManager.AddComponent<SceneManager_Scr>();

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
            if(_instance != this) {
                Destroy(this.gameObject);
            }
        }
    }
    #endregion

    [Header("Player")]
    [SerializeField] private GameObject _player;

    /// <summary> Null until the player is assigned; callers poll for it. </summary>
    public GameObject GetPlayerObject()
    {
        return _player;
    }

    public FirstPersonPlayerMovement GetPlayerRef()
    {
        return _player.GetComponent<FirstPersonPlayerMovement>();
    }
}
