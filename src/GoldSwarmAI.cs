/*
 * Enemy that lunges toward the player with a physics impulse every TimeBetweenSwims seconds and
 * drops a GasEffect object on the same interval. Update refreshes the direction to the player
 * every frame, and the repeating calls read that direction when they fire.
 */
using UnityEngine;

public class GoldSwarmAI : EnemyScript
{
    public float SwimForce;
    public float TimeBetweenSwims = 1f;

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
        // InvokeRepeating reads TimeBetweenSwims only once here, so later changes to it do not
        // alter the schedule.
        InvokeRepeating("SwimToPlayer", 1f, TimeBetweenSwims);
        // Traps start one interval after the first swim. For example, with an interval of 1, swims
        // happen at 1, 2 and 3 s and traps at 2 and 3 s.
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
