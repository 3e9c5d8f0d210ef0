/*
 * Removes a swarm enemy by telling the wave spawner to drop it and destroying the parent object.
 */
using UnityEngine;

public class KillSwarm : EnemyScript
{
    WaveSpawner _waveSpawner;
    private void Start()
    {
        _waveSpawner = GameObject.FindGameObjectWithTag("WaveManager").GetComponent<WaveSpawner>();
    }

    public void DestroySwarmObject()
    {
        _waveSpawner.RemoveEnemy();
        Destroy(transform.parent.gameObject);
    }
}
