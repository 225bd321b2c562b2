/*
 * Copies the level, coins, and the player's health and stamina into this asset's fields, then logs
 * a readable summary of them together with the player's position.
 */
using System.Text;
using UnityEngine;

[CreateAssetMenu(fileName = "SaveSlotData", menuName = "ScriptableObjects/Saves", order = 1)]

public class SaveData : ScriptableObject
{
    [Header("Path To The Saved Files Folder")]
    [SerializeField] private string SAVED_FILES_PATH = "Assets/SaveFiles";


    // STATICS  :- 

    private int _level;

    // STATS    :- 

    private int _numOfCoins;

    private float _currentHealth;
    private float _maxHealth;

    private float _currentStamina;
    private float _maxStamina;

    // FUNCTIONS:-

    public void SaveDataToSO( int level, int noOfCoins, GameObject playerObj)
    {
        _level = level;

        _numOfCoins = noOfCoins;

        // Both calls write straight into the private fields through out parameters, so the player
        // object must carry both components.
        playerObj.GetComponent<PlayerScr_HealthController>().GetPlayerHealthStats(out _maxHealth, out _currentHealth);
        playerObj.GetComponent<FirstPersonPlayerMovement>().GetPlayerStaminaStats(out _maxStamina, out _currentStamina);

        StringBuilder outputFile = new StringBuilder();
        // Maximums are printed truncated to int while current values keep their decimals; each
        // "\n" line adds a break on top of AppendLine's own, leaving blank lines between groups.
        outputFile.AppendLine("Data Saved:")
            .AppendLine($"Level: {_level}")
            .AppendLine($"Coins: {_numOfCoins}")
            .AppendLine("\n")
            .AppendLine($"Current Health: {_currentHealth}")
            .AppendLine($"Maximum Health: {(int)_maxHealth}")
            .AppendLine("\n")
            .AppendLine($"Current Stamina: {_currentStamina}")
            .AppendLine($"Maximum Stamina: {(int)_maxStamina}")
            .AppendLine("\n")
            .AppendLine($"Player World Position: {playerObj.transform.position}");

        // The summary goes only to the Unity console.
        Debug.Log(outputFile);
    }
}
