/*
 * Exercises the managers of the example scene: the cheat key's coins, the coin display, buying
 * levels with coins, health and stamina raised at milestone levels, saving with the keypad key,
 * and the master manager's lookup and its check for unassigned managers. Most tests start the full
 * scene, hold keys or an axis for a number of frames through Run, and check getters or the printed
 * screen and log lines.
 */
using UnityEngine;
using Xunit;

public class ManagerTests : SceneTest
{
    [Theory]
    [InlineData(true, 10000)]
    [InlineData(false, 0)]
    public void CheatKeyAddsCoinsOnlyWithCheats(bool cheats, int coins)
    {
        StartGame(cheats);
        Run(1, null, 0, KeyCode.Mouse4);
        Run(1, null, 0, KeyCode.Mouse4); // held, not pressed again
        // Coins are added once per press. Two frames of the key give exactly 10000 with cheats on,
        // and none with cheats off.
        Assert.Equal(coins, PlayerCoinManager.Instance.GetCurrentCoins());
        Assert.Equal(cheats, Output.ToString().Contains("[screen] Coins: 10000"));
    }

    [Fact]
    public void EnableCoinUIShowsTheCoinCount()
    {
        StartGame();
        var coins = PlayerCoinManager.Instance;
        Serialized<Canvas>(coins, "_player_UI_Canvas").enabled = false;
        Serialized<GameObject>(coins, "_coin_UI").SetActive(false);
        coins.AddCoins(5);
        Run(1);
        // With the canvas disabled and the coin object inactive, the changed text is not printed.
        // After EnableCoinUI, the next frame prints the 5 coins added while the display was
        // hidden.
        Assert.DoesNotContain("[screen] Coins: 5", Output.ToString());
        coins.EnableCoinUI();
        Run(1);
        Assert.Contains("[screen] Coins: 5", Output.ToString());
    }

    /// <summary>
    /// Each row gives the level before buying, the cost expected for the following level, and the
    /// maximum health and stamina afterwards. Reaching level 5 raises health by 5, reaching 10
    /// raises both, and reaching 4 or 11 raises neither.
    /// </summary>
    [Theory]
    [InlineData(3, 32, 100, 100)]
    [InlineData(4, 39, 105, 100)]
    [InlineData(9, 105, 105, 105)]
    [InlineData(10, 114, 100, 100)]
    public void BuyingALevelSetsTheNextTargetAndMilestoneRaises(int level, int nextTarget, float maxHealth, float maxStamina)
    {
        StartGame();
        var coins = PlayerCoinManager.Instance;
        Engine.SetSerialized(LevelManager.Instance, "_playerLevel", level);
        // One coin short of the cost, buying fails. Four more coins put the total 3 above the
        // cost, which is the 3 left once the level is bought.
        coins.AddCoins(coins.GetCoinsForNextlevel() - 1);
        Assert.False(coins.LevelPlayerWithCoins());
        coins.AddCoins(4);
        Assert.True(coins.LevelPlayerWithCoins());
        Run(150); // notices are shown one after the other

        Assert.Equal(3, coins.GetCurrentCoins());
        Assert.Equal(nextTarget, coins.GetCoinsForNextlevel());
        Assert.Contains($"[screen] Level: {level + 1}", Output.ToString());
        Player.GetComponent<PlayerScr_HealthController>().GetPlayerHealthStats(out float health, out _);
        Player.GetComponent<FirstPersonPlayerMovement>().GetPlayerStaminaStats(out float stamina, out _);
        Assert.Equal((maxHealth, maxStamina), (health, stamina));
        // A milestone raise shows a notice on screen only for the stat that actually rose.
        Assert.Equal(maxHealth > 100, Output.ToString().Contains("[screen] Notice: Health has increased by 5!"));
        Assert.Equal(maxStamina > 100, Output.ToString().Contains("[screen] Notice: Stamina has increased by 5!"));
    }

    [Fact]
    public void IncrimentPlayerLevelRaisesAtEachPassedMilestone()
    {
        StartGame();
        // Rising from 0 to 6 passes the milestone at 5, so health goes to 105. The next 4 levels
        // reach 10 and add 5 more, so a milestone passed inside a multi-level jump still counts.
        LevelManager.Instance.IncrimentPlayerLevel(6);
        Assert.Equal(6, LevelManager.Instance.GetPlayerLevel());
        Assert.Equal(105f, Health(Player));
        LevelManager.Instance.IncrimentPlayerLevel(4);
        Assert.Equal(110f, Health(Player));
    }

    [Fact]
    public void KeypadEnterSavesAndLogsTheState()
    {
        StartGame();
        PlayerCoinManager.Instance.AddCoins(7);
        Run(10, "Vertical", 1);
        Run(1, null, 0, KeyCode.KeypadEnter);
        // Nothing is saved while the key is down.
        Assert.DoesNotContain("Data Saved:", Output.ToString());
        Run(1); // saves on release
        string log = Output.ToString();
        Assert.Contains("[Log] Data Saved:", log);
        Assert.Contains("Coins: 7", log);
        Assert.Contains("Current Health: 100", log);
        Assert.Contains("Maximum Stamina: 100", log);
        // Ten walking frames at 6 units a second over 0.02 s frames move the player 1.2 forward. A
        // y of 1 is where the controller rests on the ground.
        Assert.Contains("Player World Position: (0.00, 1.00, 1.20)", log);
    }

    [Fact]
    public void MasterManagerHandsOutManagersAndWarnsOfUnassignedOnes()
    {
        StartGame();
        var master = MasterManager.Instance;
        Assert.Same(UI_Manager.Instance, master.GetManager(ManagerType.UIManager));
        Assert.Same(LevelManager.Instance, master.GetManager(ManagerType.LevelManager));
        Assert.Null(master.GetManager((ManagerType)99));
        // An unlisted manager type gives null and logs an error.
        Assert.Contains("[Error] Manager type not listed", Output.ToString());
        Assert.Equal(3.14f, master.RoundTo2DP(3.14159f));
        // The value 2.499 rounds to two decimals as 2.50, which equals 2.5f.
        Assert.Equal(2.5f, master.RoundTo2DP(2.499f));

        Run(300);
        Assert.DoesNotContain("Managers Unassigned", Output.ToString());
        Engine.Clear();
        new GameObject("Master").AddComponent<MasterManager>();
        Engine.SetSerialized(MasterManager.Instance, "_uiManager", new GameObject("UI").AddComponent<UI_Manager>());
        // The check for unassigned managers first reports after 300 frames, which is 6 s at 0.02 s
        // each. So 299 frames stay quiet, and two more cross that point.
        Run(299);
        Assert.DoesNotContain("Managers Unassigned", Output.ToString());
        Run(2);
        // Only managers left unset are reported. The UI manager assigned above is not.
        Assert.Contains("Coin Manager Not Found", Output.ToString());
        Assert.DoesNotContain("UI Manager Not Found", Output.ToString());
        Assert.Same(PlayerCoinManager.Instance, MasterManager.Instance.GetManager(ManagerType.CoinManager));
    }
}
