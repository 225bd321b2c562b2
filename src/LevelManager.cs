/*
 * Tracks the player's level and, at level milestones, raises the player's health and stamina and
 * tells the player through UI_Manager. Start fetches the UI and scene managers, then a coroutine
 * waits until the scene manager reports a player object and caches its health and movement
 * components. Levels gained before that point still count, but their raises are skipped.
 */
using System.Collections;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    private static LevelManager _instance;
    private UI_Manager _UI_Manager;
    private SceneManager_Scr _sceneLoader;


    #region Singleton
    public static LevelManager Instance
    {
        get
        {
            if(_instance == null) {
                _instance = FindObjectOfType<LevelManager>();

                if(_instance == null) {
                    // if could not find instance in scene, create a new one
                    GameObject newManager = new GameObject(typeof(LevelManager).Name);
                    _instance = newManager.AddComponent<LevelManager>();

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

    #region Player Level
    [Header("Player Level")]
    [SerializeField]
    private int _playerLevel;
    public int GetPlayerLevel()
    {
        return _playerLevel;
    }

    [SerializeField] private const int _HEALTH_INCREMENT = 5;
    [SerializeField] private const int _STAMINA_INCREMENT = 5;
    #endregion

    private GameObject _player;
    private PlayerScr_HealthController _playerHealth;
    private FirstPersonPlayerMovement _playerMovement;

    void Start()
    {
        _UI_Manager = UI_Manager.Instance;
        _sceneLoader = SceneManager_Scr.Instance;

        // Started as a coroutine because the player object can still be null when Start runs.
        StartCoroutine(WaitForPlayerObj());
        
    }

    private IEnumerator WaitForPlayerObj()
    {
        // Polls once per frame; yield return null resumes on the next frame, so this waits however
        // many frames the player takes to appear.
        while (_sceneLoader.GetPlayerObject() == null) {
            yield return null;
        }

        _player = _sceneLoader.GetPlayerObject();
        _playerHealth = _player.GetComponent<PlayerScr_HealthController>();
        _playerMovement = _sceneLoader.GetPlayerRef();

        Debug.Log("Player setup completed.");
    }

    /// <summary>
    /// Adds one level and then checks that exact level for milestones, which is why the multi-level
    /// overload loops over this method.
    /// </summary>
    public void IncrimentPlayerLevel()
    {
        _playerLevel++;
        CheckLevelIncreases();
    }

    /// <summary>
    /// Each level passed is checked, so jumping from 4 to 6 still gives level 5's health raise.
    /// </summary>
    public void IncrimentPlayerLevel(int amount)
    {
        // Zero or a negative amount does nothing.
        for (int i = 0; i < amount; i++) {
            IncrimentPlayerLevel();
        }
    }

    /// <summary> Check if stats need to increase </summary>
    private void CheckLevelIncreases()
    {
        // A missing reference is logged and the raises are skipped.
        if(_player == null) {
            Debug.LogError("Player Obj reference missing", this.gameObject);
            return;
        }

        if(_playerMovement == null) {
            Debug.LogError("Player movement script reference missing", this.gameObject);
            return;
        }

        // Every fifth level raises health and every tenth raises stamina, so reaching level 10
        // gives both: health +5 and stamina +5, with two notifications.
        if(_playerLevel % 5 == 0) {
            _playerHealth.ChangeHealth(_HEALTH_INCREMENT, false, true);
            _UI_Manager.NotifyPlayer($"Health has increased by {_HEALTH_INCREMENT}!");
        }

        if(_playerLevel % 10 == 0) {
            _playerMovement.ChangeMaxStamina(_STAMINA_INCREMENT, false);
            _UI_Manager.NotifyPlayer($"Stamina has increased by {_STAMINA_INCREMENT}!");
        }
    }
}
