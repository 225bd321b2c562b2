using UnityEngine;

/// <summary>
/// Persistent singleton holding the editor and debug switches.
/// </summary>
public class EditorManager : MonoBehaviour
{
    #region Singleton
    private static EditorManager _instance;
    public static EditorManager Instance {
        get {
            // The static field is empty until first use, so an instance already placed in the
            // scene is preferred over creating one.
            if(_instance == null) {
                _instance = FindObjectOfType<EditorManager>();

                if(_instance == null) {
                    // if could not find instance in scene, create a new one
                    GameObject newManager = new GameObject(typeof(EditorManager).Name);
                    _instance = newManager.AddComponent<EditorManager>();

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
            // Any later copy destroys itself, so the first instance stays the only one.
            if(_instance != this) {
                Destroy(this.gameObject);
            }
        }
    }
    #endregion

    [Header("Debug Settings")]
    [SerializeField] private bool _cheatsEnabled = false;

    public bool Cheats_Enabled { get { return _cheatsEnabled; } }
}
