/*
 * Plays the example scene as the player: looking, walking, falling, sprinting and its stamina, the
 * arms animation speed, swinging at the target, health changes and death, and highlighting and
 * picking up an item. Each Run call holds one input setting for all its frames. Results are read
 * from transforms, the stats getters and the printed screen lines.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
    private FirstPersonPlayerMovement Movement => Player.GetComponent<FirstPersonPlayerMovement>();

    /// <summary>
    /// The maximum is the first out value and is discarded here, so this returns current stamina
    /// only.
    /// </summary>
    private float Stamina()
    {
        Movement.GetPlayerStaminaStats(out _, out float current);
        return current;
    }

    [Fact]
    public void LooksWalksAndFalls()
    {
        StartGame();
        // The scene's first frame has already locked and hidden the cursor.
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        var camera = Serialized<Transform>(Movement, "_playerCamera");

        Run(25, "Vertical", 1);
        // Twenty-five frames of 0.02 s at a walking speed of 6 give 3 units forward.
        Assert.Equal(3f, Player.transform.position.z, 2);
        Assert.NotEqual(0.6f, camera.localPosition.y); // head bob

        Run(60, "Mouse Y", 1000); // pitch is clamped at 80 degrees up
        Assert.Equal(Mathf.Sin(80 * System.MathF.PI / 180), camera.forward.y, 3);
        Run(1, "Mouse X", 45); // 45 * 100 * 0.02 = 90 degrees of yaw
        // A yaw of 90 degrees turns forward from +z to +x.
        Assert.Equal(1f, Player.transform.forward.x, 3);

        Player.transform.position = new Vector3(0, 5, 0);
        Run(10);
        // After 0.2 s the player is falling but has not landed. By 2.2 s it rests at y = 1 on the
        // ground.
        Assert.InRange(Player.transform.position.y, 1.01f, 4.99f);
        Run(100);
        Assert.Equal(1f, Player.transform.position.y);
    }

    [Fact]
    public void SprintDrainsStaminaShownOnTheScreen()
    {
        StartGame();
        Run(10, "Vertical", 1, KeyCode.LeftShift);
        Assert.Equal(1.8f, Player.transform.position.z, 2); // 6 * 1.5 for 0.2 s
        // Sprinting drains 20 a second, so 0.2 s leaves 96 of 100.
        Assert.Equal(96f, Stamina());
        Assert.Contains("[screen] Stamina: 96 / 100", Output.ToString());

        Movement.ChangeMaxStamina(5);
        Run(1);
        // Raising the maximum leaves current stamina at 96, and the screen shows the new maximum
        // of 105.
        Assert.Contains("[screen] Stamina: 96 / 105", Output.ToString());
    }

    [Fact]
    public void ExhaustedSprintWaitsForCooldownAndTenPercent()
    {
        StartGame();
        Run(255, null, 0, KeyCode.LeftShift); // 100 stamina at 20 a second
        Assert.False(Movement.IsSprinting);
        Assert.Equal(0f, Stamina());
        Run(125, null, 0, KeyCode.LeftShift); // 2 s cooldown, then 0.5 s of regeneration
        Assert.False(Movement.IsSprinting);
        // Stamina is below 10, a tenth of the 100 maximum, so sprinting stays off even with the
        // key held.
        Assert.InRange(Stamina(), 1f, 10f);
        Run(45, null, 0, KeyCode.LeftShift);
        // Another 0.9 s of regeneration lifts stamina to at least 10, and the still-held key
        // starts the sprint again.
        Assert.True(Movement.IsSprinting);
    }

    [Fact]
    public void ArmsSpeedFollowsMovementAndTriggersEnterStates()
    {
        StartGame();
        var anim = Player.GetComponent<PlayerScr_AnimController>();
        var arms = Serialized<Animator>(anim, "_armsAnimator");
        Run(20, "Vertical", 1);
        // The arms' PlayerSpead parameter settles within 20 frames at 0.5 when walking, 1 when
        // sprinting and 0 at rest.
        Assert.Equal(0.5f, arms.GetFloat("PlayerSpead"), 2);
        Run(20, "Vertical", 1, KeyCode.LeftShift);
        Assert.Equal(1f, arms.GetFloat("PlayerSpead"), 2);
        Run(20);
        Assert.Equal(0f, arms.GetFloat("PlayerSpead"), 2);

        anim.DoorBargeAnimPlay();
        Run(1);
        // The triggered state is entered on the next frame.
        Assert.True(anim.GetStateInfo().IsName("DoorBarge"));
    }

    [Fact]
    public void SwingDamagesEachEnemyOncePerSwing()
    {
        StartGame();
        Run(1, null, 0, KeyCode.Mouse0);
        Run(30);
        // One swing takes 10 from the target's health, even though the swing lasts many frames.
        // The count of damage lines below confirms one hit per swing.
        Assert.Equal(20f, Health(Target));
        Run(1, null, 0, KeyCode.Mouse0);
        Run(30);
        Assert.Equal(10f, Health(Target));
        Assert.Equal(2, Output.ToString().Split("Dealt damage to Target").Length - 1);

        Target.layer = 0; // off the enemy layer
        Run(1, null, 0, KeyCode.Mouse0);
        Run(30);
        Assert.Equal(10f, Health(Target));
    }

    [Fact]
    public void HealthClampsRaisesAndDies()
    {
        StartGame();
        var health = Player.GetComponent<PlayerScr_HealthController>();
        health.ChangeHealth(20.456f);
        // Taking 20.456 from 100 gives 79.544, which is kept to two decimals as 79.54.
        Assert.Equal(79.54f, Health(Player));
        // With false the amount heals instead, and healing stops at the maximum of 100.
        health.ChangeHealth(500, false);
        Assert.Equal(100f, Health(Player));
        health.ChangeHealth(20);
        // The third argument raises the maximum by 5 and heals 5 as well, so 80 of 100 becomes 85
        // of 105.
        health.ChangeHealth(5, false, true);
        health.GetPlayerHealthStats(out float max, out float current);
        Assert.Equal((105f, 85f), (max, current));

        health.ChangeHealth(200);
        health.ChangeHealth(10);
        Run(1);
        // Health stops at 0 and does not go below it. Reaching 0 shows the death notice.
        Assert.Equal(0f, Health(Player));
        Assert.Contains("[screen] Health: 0 / 105", Output.ToString());
        Assert.Contains("[screen] Notice: You have died!", Output.ToString());

        health.Resethealth();
        // A reset fills health back to the raised maximum of 105.
        Assert.Equal(105f, Health(Player));
    }

    [Fact]
    public void LookingHighlightsTheItemAndFPicksItUp()
    {
        StartGame();
        var item = Object.FindObjectOfType<ItemClass>();
        Assert.True(item.GetComponent<Outline>().enabled);
        Run(1, "Mouse X", 45); // look away
        Assert.False(item.GetComponent<Outline>().enabled);
        Run(1, "Mouse X", -45);
        // The outline follows what the camera looks at each frame. Turning 90 degrees away clears
        // it, and turning back restores it.
        Assert.True(item.GetComponent<Outline>().enabled);

        Run(1, null, 0, KeyCode.F);
        Run(1); // interacts on release
        Assert.Contains("[screen] Notice: Picked up Coin Pouch", Output.ToString());
        // Picking the item up shows a notice and removes the item from the scene.
        Assert.Null(Object.FindObjectOfType<ItemClass>());
    }
}
