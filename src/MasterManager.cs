/*
 * Keeps one reference to each of five manager components and hands them out by ManagerType. After
 * Start, a coroutine waits up to 300 frames for all five Inspector fields to be set, logs which
 * are still missing, and fills those from each manager's Instance getter. Until that coroutine
 * finishes, GetManager can return null for an unassigned field. The class also offers a
 * two-decimal rounding helper.
 */
using System.Collections;
using System.Text;
using UnityEngine;

/// <summary>
/// Each value selects one serialized field in GetManager; a value added here also needs its own
/// case there, or it falls to the default branch and yields null.
/// </summary>
public enum ManagerType
{
    CoinManager,
    UIManager,
    SceneManager,
    EditorManager,
    LevelManager
}

public class MasterManager : MonoBehaviour
{
    #region Singleton
    private static MasterManager _instance;
    public static MasterManager Instance {
        get {
            if(_instance == null) {
                _instance = FindObjectOfType<MasterManager>();

                if(_instance == null) {
                    // if could not find instance in scene, create a new one
                    GameObject newManager = new GameObject(typeof(MasterManager).Name);
                    _instance = newManager.AddComponent<MasterManager>();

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

    [SerializeField] private PlayerCoinManager _coinManager;
    [SerializeField] private UI_Manager _uiManager;
    [SerializeField] private SceneManager_Scr _sceneManager;
    [SerializeField] private EditorManager _editorManager;
    [SerializeField] private LevelManager _playerLevelManager;

    void Start()
    {
        StartCoroutine(FindManagers());
    }

    /// <summary>
    /// Waits up to 300 frames for the serialized references to be filled, then reports whichever
    /// are still null and fills them from the managers' instances.
    /// </summary>
    IEnumerator FindManagers()
    {
        int attempts = 0;
        int maxAttempts = 300;

        // Ends early as soon as all five fields are non-null; otherwise it gives up after 300
        // frames, about five seconds at 60 frames per second.
        while((_coinManager == null
            || _uiManager == null
            || _sceneManager == null
            || _editorManager == null
            || _playerLevelManager == null)
            && attempts < maxAttempts)
        {
            attempts++;
            yield return null;
        }

        if(_coinManager == null
        || _uiManager == null
        || _sceneManager == null
        || _editorManager == null
        || _playerLevelManager == null) {

            // The report names only the fields still null, in the order coin, UI, scene, level,
            // editor.
            StringBuilder warningBuilder = new StringBuilder();

            warningBuilder.Append("Not all managers were found after maximum attempts."); 
            warningBuilder.Append("\nManagers Unassigned:");

            if (_coinManager == null) {
                warningBuilder.AppendLine("Coin Manager Not Found");
            }
            if (_uiManager == null) {
                warningBuilder.AppendLine("UI Manager Not Found");
            }
            if (_sceneManager == null) {
                warningBuilder.AppendLine("Scene Manager Not Found");
            }
            if (_playerLevelManager == null) {
                warningBuilder.AppendLine("Player Level Manager Not Found");
            }
            if (_editorManager == null) {
                warningBuilder.AppendLine("Editor Manager Not Found");
            }

            Debug.LogWarning(warningBuilder.ToString());

            // Falls back to the instance of each manager left unassigned.
            if (_coinManager == null) _coinManager = PlayerCoinManager.Instance;
            // Like the line above, each getter creates a new GameObject for its manager when none
            // exists in the scene, so after this block every field holds a reference.
            if (_uiManager == null) _uiManager = UI_Manager.Instance;
            if (_sceneManager == null) _sceneManager = SceneManager_Scr.Instance;
            if (_editorManager == null) _editorManager = EditorManager.Instance;
            if (_playerLevelManager == null) _playerLevelManager = LevelManager.Instance;
        }
    }

    /// <summary>
    /// Returns the field typed as MonoBehaviour, so callers cast it to the concrete type, for
    /// example (LevelManager)GetManager(ManagerType.LevelManager).
    /// </summary>
    public MonoBehaviour GetManager(ManagerType type)
    {
        switch (type)
        {
            case ManagerType.CoinManager:
                return _coinManager;
            case ManagerType.UIManager:
                return _uiManager;
            case ManagerType.SceneManager:
                return _sceneManager;
            case ManagerType.EditorManager:
                return _editorManager;
            case ManagerType.LevelManager:
                return _playerLevelManager;
            default:
                Debug.LogError("Manager type not listed in ManagerScript_Manager");
                return null;
        }
    }

    public float RoundTo2DP(float num)
    {
        // Scales by 100, rounds to a whole number and scales back: 3.14159 becomes 314.159, then
        // 314, then 3.14. Mathf.Round sends an exact .5 to the even neighbour.
        return Mathf.Round(num * 100) / 100f;
    }
}
