public partial class PlayerScr_HealthController
{
    /// <summary>
    /// Called by ChangeHealth each time damage leaves health at 0; health stays at 0.
    /// </summary>
    private void IsDead()
    {
        if (_UI_Manager != null)
        {
            _UI_Manager.NotifyPlayer("You have died!");
        }
    }
}
