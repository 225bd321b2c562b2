/*
 * Stores a mob's health, attack and detection settings as an asset and exposes them through
 * read-only properties.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MobEntityData", menuName = "ScriptableObjects/Entitys", order = 1)]
public class MobData : ScriptableObject
{
    //Health
    [SerializeField] private bool _currentHealthIsMaxHealth = true;
    [SerializeField] private float _maximumHealth = 1;
    [SerializeField] private float _currentHealth = 1;

    public float MaximumHealth { get { return _maximumHealth; } }
    /// <summary>
    /// When the flag is set, the stored current health is ignored and the maximum is returned, so
    /// the mob starts at full health.
    /// </summary>
    public float CurrentHealth { get { if (_currentHealthIsMaxHealth) { return MaximumHealth; } return _currentHealth; } }

    //Attack
    [SerializeField] private float _attackRange = 0.5f;
    [SerializeField] private float _attackHeight = 1f;
    [SerializeField] private float _attackSphereCircumference = 0.5f;
    [SerializeField] private float _attackDamage = 15;

    public float AttackRange { get { return _attackRange; } }
    public float AttackHeight { get { return _attackHeight; } }
    public float AttackSphereCircumfrence { get { return _attackSphereCircumference; } }

    //Detection
    [SerializeField] private LayerMask _enemyLayer;
    /// <summary>
    /// Returns the mask's bit pattern as a number, converted through int to float.
    /// </summary>
    public float EnemyLayer { get { return (int)_enemyLayer; } }


    public float AttackDamage { get { return _attackDamage; } }
}
