/*
 * Saves the player's level, coin count and player object into a SaveData asset when the keypad
 * Enter key is released. A coroutine started in Start gets the level, coin and scene managers from
 * MasterManager, waits until a player object exists, then sets SettupCompleted; Update ignores
 * input until that flag is set.
 */
using System.Collections;
using UnityEngine;

public class SaveDataManager : MonoBehaviour
{
    private static SaveDataManager _instance;
    private MasterManager _masterManager;
    private LevelManager _levelManager;
    private PlayerCoinManager _playerCoinManager;
    private SceneManager_Scr _sceneloader;
    private GameObject _playerObj;

    private bool SettupCompleted = false;

    [SerializeField] private SaveData _saveData;

    public static SaveDataManager Instance {
        get {
            if(_instance == null) {
                _instance = FindObjectOfType<SaveDataManager>();

                if(_instance == null) {
                    // if could not find instance in scene, create a new one
                    GameObject newManager = new GameObject(typeof(SaveDataManager).Name);
                    _instance = newManager.AddComponent<SaveDataManager>();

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

    void Start()
    {
        StartCoroutine(WaitForCurrentData());
    }

    private IEnumerator WaitForCurrentData()
    {
        while(MasterManager.Instance == null) {
            yield return null;
        }

        _masterManager = MasterManager.Instance;
        // Each cast assumes the field holds that manager type; these references are read only
        // once, here.
        _levelManager = (LevelManager)_masterManager.GetManager(ManagerType.LevelManager);
        _playerCoinManager = (PlayerCoinManager)_masterManager.GetManager(ManagerType.CoinManager);
        _sceneloader = (SceneManager_Scr)_masterManager.GetManager(ManagerType.SceneManager);


        while (_sceneloader.GetPlayerObject() == null) {
            yield return null;
        }

        _playerObj = _sceneloader.GetPlayerObject();

        // Set last so that Update never acts before the coroutine has filled in every reference.
        SettupCompleted = true;

        yield return null;
    }

    void Update()
    {
        if (!SettupCompleted) {
            return;
        }

        CheckForSaveGameInput();
    }

    void CheckForSaveGameInput()
    {

        if (_saveData == null) {
            Debug.LogWarning("Trying to save, but no SaveData obj found", this.gameObject);
            return;
        }

        // The null checks come before the key test, so the save call only receives level, coin and
        // player references that are all non-null.
        if(_levelManager == null || _playerCoinManager == null || _playerObj == null) {
            Debug.LogWarning("One or more dependencies are null. Cannot save." +
                            $"Levelmanager: {(_levelManager != null ? _levelManager.name : "null")}" +
                            $"Coinmanager: {(_playerCoinManager != null ? _playerCoinManager.name : "null")}" +
                            $"Player Object: {(_playerObj != null ? _playerObj.name : "null")}" , this.gameObject);
            return;
        }


        // GetKeyUp is true only on the frame the key is released, so holding the key down saves
        // once.
        if(Input.GetKeyUp(KeyCode.KeypadEnter)) {
            _saveData.SaveDataToSO(_levelManager.GetPlayerLevel(),
                                   _playerCoinManager.GetCurrentCoins(),
                                   _playerObj);
        }
    }
}
