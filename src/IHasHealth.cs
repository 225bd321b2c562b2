/// <summary>
/// Anything that can take damage or be healed; melee attacks find it on the colliders they hit.
/// </summary>
public interface IHasHealth
{
    void ChangeHealth(float amount, bool isDamage = true, bool increaseMaxHealth = false);
}
