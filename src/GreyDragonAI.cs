/*
 * Flying enemy that uses its NavMeshAgent to travel to a random point taken from the wave
 * manager's first child, then fires a burst of shots before moving on. Each shot sets the Attack
 * trigger and waits until AnimationFinished is called before the next one. Attacks are held off
 * for SpawnAttackDelay seconds after spawning.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
public class GreyDragonAI : EnemyScript
{   
    public float SpawnAttackDelay = 1f;    
    public float AttackStoppingDistance = 0.1f;
      
    public GameObject WaveManager;
    public GameObject FireballPrefab;

    public Transform _fireballSpawnLocation;

    private bool _waitingToStart = true;
    private bool _animationFinished = true;
    private bool IsAttacking = false;
 
    private void Awake()
    {
        WaveManager = GameObject.FindGameObjectWithTag("WaveManager");
        _waveManager = WaveManager.GetComponent<WaveSpawner>();
        _enemyAnimator = GetComponent<Animator>();
        _enemyNavMesh = GetComponent<NavMeshAgent>();
        // Both bounds are equal, so the agent always hovers 40 units above the mesh.
        _enemyNavMesh.baseOffset = Random.Range(40f, 40f);
        _enemyNavMesh.stoppingDistance = 9f;
        _waitingToStart = true;
        StartCoroutine(SpawnDelay(SpawnAttackDelay));
        MoveToRandomPosition();
    }

    private void Update()
    {
        if(!_waitingToStart)
        {
            // A burst starts once the agent is within AttackStoppingDistance of its destination.
            // IsAttacking stops a second burst from starting while one is running.
            if (_enemyNavMesh.remainingDistance <= AttackStoppingDistance)
            {
                if(IsAttacking == false)
                {
                    // Integer Random.Range excludes the maximum, so a burst has 2 to 5 shots.
                    StartCoroutine(ShootFireball(Random.Range(2, 6)));
                }
            }
        }
    }

    private void MoveToRandomPosition()
    {
        // The candidate points are the children of the wave manager's first child.
        var randomIndex = Random.Range(0, WaveManager.transform.GetChild(0).childCount);
        // Keeps the chosen point's x and z but sets the height to 0, so the agent targets the
        // ground under the marker.
        _enemyNavMesh.SetDestination(new Vector3(WaveManager.transform.GetChild(0).GetChild(randomIndex).transform.position.x, 0.00f, WaveManager.transform.GetChild(0).GetChild(randomIndex).transform.position.z));
    }

    private IEnumerator ShootFireball(int numOfAttacks)
    {
        IsAttacking = true;
        for (int i = 0; i < numOfAttacks; i++)
        {
            _enemyAnimator.SetTrigger("Attack");
            _animationFinished = false;
            yield return new WaitUntil(IsAnimationFinished);
        }
        yield return new WaitForSeconds(1);
        // A new destination is chosen before IsAttacking is cleared, so the next burst waits for
        // the new target.
        MoveToRandomPosition();
        IsAttacking = false;
    }

    private IEnumerator SpawnDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        _waitingToStart = false;
    }

    /// <summary>
    /// Spawns a fireball at the spawn point's position and rotation; the projectile aims itself at
    /// the player in its Awake.
    /// </summary>
    public void SpawnFireballProjectile()
    {
        Instantiate(FireballPrefab, _fireballSpawnLocation.transform.position, _fireballSpawnLocation.transform.rotation);
    }

    public bool IsAnimationFinished()
    {
        if (_animationFinished)
            return true;
        else
            return false;
    }

    public void AnimationFinished()
    {
        _animationFinished = true;
    }
    
}
