/*
 * Ground enemy whose NavMeshAgent plans a path to the player while the transform is moved
 * separately, eased each physics step toward the agent's nextPosition. When the player is within
 * _attackRange and an attack is armed, it disarms and sets the Stab Attack trigger. It stays
 * disarmed until _canAttack is set true again, as ResetAttack does. The hit itself is applied by
 * EnemyAttack as an overlap test around _attackPoint.
 */
using UnityEngine;
using UnityEngine.AI;

public class MetalonAI : EnemyScript
{
    [Header("References")]
    [SerializeField] private Transform _targetPos;

    [SerializeField] private float _currentSpeed;
    
    [SerializeField] private float _followRange;

    [Header("Enemy Variables")]
    [SerializeField] private float _attackRange = 3f;
    [SerializeField] private float _attackPointRange = 2f;

    [SerializeField] private Transform _attackPoint;

    GameObject _playerRef;

    private Vector3 _prevPosition;
  

    Vector3 velocity = Vector3.zero;

    private float _targetDistance;


    void Awake()
    {
        // Auto-find the player with the "Player" tag
        GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
        if (playerObj != null)
        {
            _targetPos = playerObj.transform;
        }
        else
        {
            Debug.LogError("Player not found!");
        }
        _waveManager = GameObject.FindGameObjectWithTag("WaveManager").GetComponent<WaveSpawner>();
        _playerRef = GameObject.FindGameObjectWithTag("Player");
        _enemyAnimator = GetComponentInChildren<Animator>();
        _enemyNavMesh = GetComponent<NavMeshAgent>();
        // With updatePosition off, the agent tracks its position internally and leaves the
        // transform to the SmoothDamp in FixedUpdate.
        _enemyNavMesh.updatePosition = false;
        _canAttack = true;
    }

    private void FixedUpdate()
    {
        _targetDistance = Vector3.Distance(transform.position, _targetPos.position);

        if (_targetDistance <= _attackRange && _canAttack)
        {
            _canAttack = false;
            _enemyAnimator.SetTrigger("Stab Attack");
        }

        // The destination height is set to zero, so the player's height does not affect the path.
        _enemyNavMesh.SetDestination(new Vector3(_targetPos.position.x, 0, _targetPos.position.z));
        // Uses a 0.1 s smoothing time; the velocity field carries the damping state from one step
        // to the next.
        transform.position = Vector3.SmoothDamp(transform.position, _enemyNavMesh.nextPosition, ref velocity, 0.1f);

    }

    void EnemyAttack()
    {
        Debug.Log("Attacking");
        Collider[] colliders = Physics.OverlapSphere(_attackPoint.position, _attackPointRange);
        // Damage is dealt once for each Player-tagged collider found in the sphere.
        foreach (Collider c in colliders)
        {
            if (c.CompareTag("Player"))
            {
                _playerRef.GetComponent<PlayerCombatManager>().TakeDamage();
            }
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(_attackPoint.position, _attackPointRange);
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, _attackRange);
    }
}
