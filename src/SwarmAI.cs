/*
 * Enemy that lunges toward the player with a physics impulse at a fixed random interval and drops
 * a GasEffect object on the same schedule. Update recomputes the direction to the player every
 * frame for the lunge to use.
 */
using UnityEngine;

public class SwarmAI : EnemyScript
{
    public float SwimForce;
    public float TimeBetweenSwims;

    public GameObject GasEffect;

    private GameObject _playerRef;
    private Transform _playerTransform;
    PlayerCombatManager _combatManager;

    private Vector3 vectorToPlayer;
    private Rigidbody _swarmRigidBody;
    private Animator _animator;


    void Start()
    {
        _playerRef = GameObject.FindGameObjectWithTag("Player");
        _playerTransform = _playerRef.transform;
        _swarmRigidBody = GetComponent<Rigidbody>();
        _animator = GetComponentInChildren<Animator>();
        _combatManager = _playerRef.GetComponent<PlayerCombatManager>();
        _waveManager = GameObject.FindGameObjectWithTag("WaveManager").GetComponent<WaveSpawner>();
        // Integer Random.Range excludes the maximum, so the interval is 3, 4 or 5 seconds,
        // replacing any value set in the Inspector.
        TimeBetweenSwims = Random.Range(3, 6);
        InvokeRepeating("SwimToPlayer", 1f, TimeBetweenSwims);
        // Traps begin one interval after the first swim. For example, with an interval of 4, swims
        // happen at 1, 5 and 9 s and traps at 5 and 9 s.
        InvokeRepeating("LayGasTrap", TimeBetweenSwims + 1f, TimeBetweenSwims);

    }

    // Update is called once per frame
    void Update()
    {
        vectorToPlayer = (_playerTransform.position - transform.position).normalized;


    }

    private void LayGasTrap()
    {
        Instantiate(GasEffect, transform.position, Quaternion.identity);
    }

    private void SwimToPlayer()
    {

        _swarmRigidBody.AddForce(vectorToPlayer * SwimForce, ForceMode.Impulse);        
    }    
}
