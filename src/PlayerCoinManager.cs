/*
 * Owns the player's coin count and spends coins to buy player levels, with each next level's cost
 * computed from the level just reached. Every change to the count is broadcast through the static
 * OnCoinCountChanged event, and Start sends the starting count plus the current level to the UI.
 * Manager references are fetched in Start, so the level and cheat methods need Start to have run
 * first. With cheats enabled, pressing KeyCode.Mouse4 grants 10000 coins.
 */
using UnityEngine;

public class PlayerCoinManager : MonoBehaviour
{
    private static PlayerCoinManager _instance;
    public static PlayerCoinManager Instance {
        get {
            if(_instance == null) {
                _instance = FindObjectOfType<PlayerCoinManager>();

                if(_instance == null) {
                    // if could not find instance in scene, create a new one
                    GameObject newManager = new GameObject(typeof(PlayerCoinManager).Name);
                    _instance = newManager.AddComponent<PlayerCoinManager>();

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

    private EditorManager _debug_Settings;
    private UI_Manager _UIManager;
    private LevelManager _LevelManager;

    [Header("Player level")]
    [SerializeField] private int _base_coins_for_level = 8;
    /// <summary>
    /// Cost of the first level bought; after each purchase it is replaced by the value from
    /// GetNewCoinTargetNumber.
    /// </summary>
    [SerializeField] private int _coinsForNextLevel = 10;


    [Header("Coin UI")]
    [SerializeField] private Canvas _player_UI_Canvas;
    [SerializeField] private GameObject _coin_UI;


    [Space]
    [Header("Player Coins")]
    [SerializeField] private int _playerCurrentCoins = 0;

    public delegate void CoinCountChanged(int newCoinCount);
    /// <summary>
    /// Static, so handlers can subscribe before any instance exists and stay attached across
    /// instances; the ?.Invoke calls skip it when nobody listens.
    /// </summary>
    public static event CoinCountChanged OnCoinCountChanged;

    #region UI Methods
    public void EnableCoinUI()
    {
        if(_player_UI_Canvas.isActiveAndEnabled == false) {
            Debug.Log("Enabling UI");
            _player_UI_Canvas.enabled = true;
        }

        if(_coin_UI.activeInHierarchy == false) {
            _coin_UI.SetActive(true);
        }
    }
    #endregion

    // Start is called before the first frame update
    void Start()
    {
        _debug_Settings = EditorManager.Instance;
        _UIManager = UI_Manager.Instance;
        _LevelManager = LevelManager.Instance;

        OnCoinCountChanged?.Invoke(_playerCurrentCoins);
        _UIManager.UpdatePlayerLevel(_LevelManager.GetPlayerLevel());
    }

    void Update()
    {
        if(!_debug_Settings.Cheats_Enabled) {
            return;
        }

        if(Input.GetKeyDown(KeyCode.Mouse4)) {
            AddCoins(10000);
        }

    }

    /// <summary> Add to the current amount of gold </summary> 
    public void AddCoins(int coinsAmount)
    {
        _playerCurrentCoins += coinsAmount;
        OnCoinCountChanged?.Invoke(_playerCurrentCoins);
    }

    /// <summary> Returns the current coins the player has </summary> 
    public int GetCurrentCoins()
    {
        return _playerCurrentCoins;
    }

    /// <summary> Returns the number of coins for next level </summary> 
    public int GetCoinsForNextlevel()
    {
        return _coinsForNextLevel;
    }

    /// <summary> If enough coins exit, remove them and increase level by 1. Returns if the level was increased </summary> 
    public bool LevelPlayerWithCoins()
    {
        // Buys at most one level per call, and leftover coins carry over: with 25 coins and a cost
        // of 10, the level rises and 15 coins remain.
        if(_playerCurrentCoins >= _coinsForNextLevel) {

            _LevelManager.IncrimentPlayerLevel();
            _UIManager.UpdatePlayerLevel(_LevelManager.GetPlayerLevel());

            _playerCurrentCoins -= _coinsForNextLevel;
            OnCoinCountChanged?.Invoke(_playerCurrentCoins);
            // Runs after the increment, so the new cost is computed from the level just reached.
            _coinsForNextLevel = GetNewCoinTargetNumber();

            return true;
        }
        // else dont do anything
        return false;
    }

    private int GetNewCoinTargetNumber()
    {
        float linearModifier = 0f;
        float constantModifier = 0f;

        int level = _LevelManager.GetPlayerLevel();

        // Three bands share one formula, ceil(base × level² × linear + constant); with base 8,
        // level 4 gives ceil(31.09) = 32, level 5 gives ceil(38.96) = 39 and level 11 gives
        // ceil(113.36) = 114.
        if (level <= 4)
        {
            linearModifier = 0.2429f;
            constantModifier = 0f;
        }
        else if (level <= 10)
        {
            linearModifier = 0.11f;
            constantModifier = 16.96f;
        }
        else
        {
            linearModifier = 0.05f;
            constantModifier = 64.96f;
        }

        return Mathf.CeilToInt(
            _base_coins_for_level * Mathf.Pow(level, 2) * linearModifier + constantModifier
        );
    }
}
