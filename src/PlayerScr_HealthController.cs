/*
 * Tracks player health, sets it to the maximum on Start and pushes every change to the UI
 * singleton. ChangeHealth subtracts on damage, clamping at zero and calling IsDead, or adds on
 * healing, optionally raising the maximum by the same amount before capping.
 */
using UnityEngine;

public partial class PlayerScr_HealthController : MonoBehaviour, IHasHealth
{
    private MasterManager _masterManager;
    private UI_Manager _UI_Manager;

    [SerializeField] private float _maximumHealth = 100;
    [SerializeField] private float _currentHealth = 1;

    public void GetPlayerHealthStats(out float maxHealth, out float currentHealth)
    {
        maxHealth = _maximumHealth;
        currentHealth = _masterManager.RoundTo2DP(_currentHealth);
    }

    private void Start()
    {
        _masterManager = MasterManager.Instance;
        _UI_Manager = UI_Manager.Instance;
        
        Resethealth();
    }


    public void Resethealth()
    {
        _currentHealth = _maximumHealth;
        // Values are truncated to int for display, so 99.6 health shows as 99.
        _UI_Manager.SetHealth((int)_currentHealth, (int)_maximumHealth);
    }

    public void ChangeHealth(float amount, bool isDamage = true, bool increaseMaxHealth = false)
    {
        if (isDamage)
        {
            _currentHealth -= amount;
            if (_currentHealth <= 0)
            {
                _currentHealth = 0;
                IsDead();
            }
        }
        else
        {
            _currentHealth += amount;
            // Raising the maximum by the same amount turns 80/100 healed by 20 into 100/120
            // instead of capping at 100.
            if (increaseMaxHealth) _maximumHealth += amount;

            // Without the raise, healing 30 at 80/100 is capped to 100.
            if (_currentHealth > _maximumHealth) _currentHealth = _maximumHealth;
        }

        UpdateUI();
    }

    private void UpdateUI()
    {
        if (_UI_Manager != null)
        {
            _UI_Manager.SetHealth((int)_currentHealth, (int)_maximumHealth);
        }
    }
}
