/*
 * Base component shared by the enemy types. It holds health, damage and attack-ready state, plus
 * the animator, navigation agent and wave spawner references that subclasses fill in. KillEnemy
 * lowers the spawner's live-enemy count before destroying the object.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyScript : MonoBehaviour
{
    public Animator _enemyAnimator;
    public WaveSpawner _waveManager;

    public NavMeshAgent _enemyNavMesh;
    
    public int MaxHealth = 3;
    public int CurrentHealth = 3;
    public int Damage = 1;

    public bool _canAttack = true;

    void ResetAttack()
    {
        // Re-arms the attack and clears the stab trigger, so a trigger that was set but never
        // consumed does not fire later.
        _canAttack = true;
        _enemyAnimator.ResetTrigger("Stab Attack");
    }
    public void KillEnemy()
    {
        _waveManager.EnemiesAlive--;
        Destroy(gameObject);
    }
    void StopChase()
    {
        _enemyNavMesh.velocity = Vector3.zero;
        _enemyNavMesh.isStopped = true;
    }

    public void TakeDamage(int amount)
    {
        // Health is not clamped and no death check runs here, so it can go below zero.
        CurrentHealth = CurrentHealth - amount;
    }

    public float GetCurrentHealth()
    {
        return CurrentHealth;
    }

    public void SetCurrentHealth (int NewCurrentHealth)
    {
        CurrentHealth = NewCurrentHealth;
    }

    public void SetMaxHealth(int amount)
    {
        MaxHealth = amount;
    }
}
