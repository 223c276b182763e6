/*
 * Contract for objects with integer health that take damage, optionally per body part, and die.
 */
using UnityEngine;

public interface IDamageable
{
    int max_health { get; set; }
    int current_health { get; set; }

    void Damage(int damage_amount);

    void Damage(int damage_amount, string body_part_ref);

    void Die();
    
    void Die(string weapon = null);
}
