using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Persistent singleton that shows the player's health, stamina, level, coins and notices.
/// </summary>
public class UI_Manager : MonoBehaviour
{
    #region Singleton
    private static UI_Manager _instance;
    public static UI_Manager Instance {
        get {
            if(_instance == null) {
                _instance = FindObjectOfType<UI_Manager>();

                if(_instance == null) {
                    // if could not find instance in scene, create a new one
                    GameObject newManager = new GameObject(typeof(UI_Manager).Name);
                    _instance = newManager.AddComponent<UI_Manager>();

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
            // Subscribed here, before PlayerCoinManager.Start pushes the starting balance.
            PlayerCoinManager.OnCoinCountChanged += SetCoins;
        } else {
            if(_instance != this) {
                Destroy(this.gameObject);
            }
        }
    }
    #endregion

    private void OnDestroy()
    {
        PlayerCoinManager.OnCoinCountChanged -= SetCoins;
    }

    [Header("Player Stats")]
    [SerializeField] private Text _healthText;
    [SerializeField] private Text _staminaText;
    [SerializeField] private Text _levelText;
    [SerializeField] private Text _coinText;

    [Header("Notifications")]
    [SerializeField] private Text _notificationText;
    [SerializeField] private float _notificationDuration = 2f;
    private Queue<string> _notifications = new Queue<string>();
    private bool _isNotifying = false;

    public void SetHealth(int currentHealth, int maxHealth)
    {
        _healthText.text = $"{currentHealth} / {maxHealth}";
    }

    /// <summary> Shown as a whole number, like health. </summary>
    public void SetStamina(float currentStamina, int maxStamina)
    {
        _staminaText.text = $"{(int)currentStamina} / {maxStamina}";
    }

    public void UpdatePlayerLevel(int level)
    {
        _levelText.text = $"{level}";
    }

    private void SetCoins(int coinCount)
    {
        _coinText.text = $"{coinCount}";
    }

    /// <summary>
    /// Notices are queued and shown one at a time for _notificationDuration seconds each, so two sent
    /// in the same frame are both seen.
    /// </summary>
    public void NotifyPlayer(string message)
    {
        _notifications.Enqueue(message);
        if (!_isNotifying) {
            StartCoroutine(ShowNotifications());
        }
    }

    private IEnumerator ShowNotifications()
    {
        _isNotifying = true;
        while (_notifications.Count > 0) {
            _notificationText.text = _notifications.Dequeue();
            yield return new WaitForSecondsRealtime(_notificationDuration);
        }
        _notificationText.text = "";
        _isNotifying = false;
    }
}
