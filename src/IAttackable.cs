/*
 * Contract for objects that take damage from an attacker, die, and expose their GameObject.
 */
using UnityEngine;

public interface IAttackable
{
    void VTakeDamage(IAttackable rAttacker, float fDamage);
    void Death();
    GameObject GetGameobject();

}
