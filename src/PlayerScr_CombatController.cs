using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Melee attack that damages each enemy at most once per swing, inside a sphere in front of the
/// player.
/// </summary>
public class PlayerScr_CombatController : MonoBehaviour
{
    [Header("Debug Settings")]
    [SerializeField] private bool _debugOn = false;

    [Header("Animation Settings")]
    [SerializeField] PlayerScr_AnimController _AnimController;
    
    
    [SerializeField] private float _attackRange = 2f;          
    [SerializeField] private float _attackSphereCircumference = 0.5f;
    [SerializeField] private float _attackDamage = 10f;
    [SerializeField] private bool _isDealingDamage = false;
    [SerializeField] private LayerMask _enemyLayer;

    private HashSet<IHasHealth> damagedEnemies = new HashSet<IHasHealth>();

    public void SetDealingDamage(bool isDealingDamage) { _isDealingDamage = isDealingDamage; }

    private void Update()
    {
        AnimatorStateInfo stateInfo = _AnimController.GetStateInfo();
        // The attack counts as active only while the animator's layer 0 is in the state named
        // "AttackAnim1".
        bool isAttacking = stateInfo.IsName("AttackAnim1");

        // Start attack only if not already attacking
        if (Input.GetKeyDown(KeyCode.Mouse0) && !isAttacking)
        {
            _AnimController.SetTrigger("Attack");
            // Clears the set of hit enemies so the new swing can damage them again.
            damagedEnemies.Clear();
        }

        // Check if currently attacking and the right time in the animation to hit
        if (isAttacking)
        {
            float animProgress = stateInfo.normalizedTime;
            // Hits only between 30% and 42% of the animation. This window lasts several frames,
            // and the HashSet stops repeat hits.
            if (animProgress >= 0.3f && animProgress <= 0.42f)
            {
                DealDamageInArea();
            }
        }
    }

    private void DealDamageInArea()
    {
        // Position the hitbox slightly in front of the player
        Vector3 hitboxPosition = transform.position + transform.forward * _attackRange;

        // Detect all colliders in the area
        Collider[] hitColliders = Physics.OverlapSphere(hitboxPosition, _attackSphereCircumference, _enemyLayer);

        // Apply damage to each unique IHasHealth component found
        foreach (var collider in hitColliders)
        {
            if (collider.TryGetComponent(out IHasHealth target) && !damagedEnemies.Contains(target))
            {
                // Uses the default isDamage value. For the player controller shown, that default
                // is damage.
                target.ChangeHealth(_attackDamage);
                damagedEnemies.Add(target); // Track this enemy as damaged
                if (_debugOn) Debug.Log("Dealt damage to " + collider.gameObject.name);
            }
        }
    }

    private void OnDrawGizmosSelected()
    {
        // Visualize the hitbox in the Scene view
        Gizmos.color = Color.red;
        Vector3 hitboxPosition = transform.position + transform.forward * _attackRange;
        Gizmos.DrawWireSphere(hitboxPosition, _attackSphereCircumference);
    }
}
