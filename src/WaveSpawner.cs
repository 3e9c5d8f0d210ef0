using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Spawns waves in a loop: a new wave starts when the alive count hits zero or the countdown runs
/// out, whichever comes first.
/// </summary>
public class WaveSpawner : MonoBehaviour
{
    [SerializeField]
    private float _countdown;

    /// <summary>
    /// A class for single waves.
    /// </summary>
    [System.Serializable]
    public class Wave
    {
        //An array of enemy classes, held within a wave.
        [SerializeField]
        public Enemy[] _enemies;

    }

    /// <summary>
    /// This class holds the enemy prefab and their respective spawn locations.
    /// </summary>
    [System.Serializable]
    public class Enemy
    {
        public Transform SpawnLocation;
        public GameObject EnemyPrefab;
    }

    private int _currentWave;


    /// <summary>
    /// Replaced by _countdown in Start, so this starting value only matters if Start has not run
    /// yet.
    /// </summary>
    private float currentCountdownTime = 8;
    public int EnemiesAlive;
    [SerializeField]
    private Wave[] _waves;

    private void Start()
    {
        currentCountdownTime = _countdown;
    }

    private void Update()
    {
        currentCountdownTime -= Time.deltaTime;

        // Because EnemiesAlive starts at zero, the first wave spawns on the very first frame.
        if(EnemiesAlive == 0 || currentCountdownTime <= 0)
        {
            SpawnWave(_currentWave);

            // After the last wave the index wraps back to zero, so the waves repeat forever.
            if(_currentWave == _waves.Length - 1)
            {
                _currentWave = 0;
                currentCountdownTime = _countdown;

            }else
            {
                _currentWave++;
                currentCountdownTime = _countdown;

            }
        }
    }

    /// <summary>
    /// The number of enemies in the wave is derived from the "Wave" class and is instantiated using the
    /// integer _currentWave to index the wave in the "Waves[]". The enemies are then instantiated at their correlated spawn 
    /// and added to EnemiesAlive.
    /// </summary>
    /// <param name="_currentWave">The current wave the scene is at.</param>
    private void SpawnWave(int _currentWave)
    {
        for (int i = 0; i < _waves[_currentWave]._enemies.Length; i++)
        {
            GameObject spawnedEnemy = Instantiate(_waves[_currentWave]._enemies[i].EnemyPrefab, _waves[_currentWave]._enemies[i].SpawnLocation.position,
                _waves[_currentWave]._enemies[i].SpawnLocation.rotation);

            // If basic enemy, warp spawn
            if (spawnedEnemy.GetComponent<NavMeshAgent>() != null)
            {
                spawnedEnemy.GetComponent<NavMeshAgent>().Warp(_waves[_currentWave]._enemies[i].SpawnLocation.position);
            }
            else
            {
                // Other enemies
                spawnedEnemy.transform.position = _waves[_currentWave]._enemies[i].SpawnLocation.position;
            }
            
            
        }
        // Adds the whole wave count at once; each death is expected to call RemoveEnemy to bring
        // it back down.
        EnemiesAlive += _waves[_currentWave]._enemies.Length;
    }
    /// <summary>
    /// Subtract one number from "EnemiesAlive" when called.
    /// </summary>
    public void RemoveEnemy()
    {
        EnemiesAlive--;
    }
}
