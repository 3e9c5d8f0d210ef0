/*
 * Poison zone that shows a shared warning text when it spawns. It enables its box hitbox after
 * HitboxDelayTime, hides the warning after WarningTimer and destroys itself after PoisonLifetime.
 * Its three timers run as independent coroutines. It also tells the wave spawner to remove an
 * enemy as soon as it appears.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class PoisonCircle : MonoBehaviour
{
    TextMeshProUGUI _warningText;
    public float HitboxDelayTime;
    public float PoisonLifetime;
    public float WarningTimer;

    BoxCollider _collider;
    WaveSpawner _waveManager;
    private void Awake()
    {
        _warningText = GameObject.FindGameObjectWithTag("WarningText").GetComponent<TextMeshProUGUI>();
        _waveManager = GameObject.FindGameObjectWithTag("WaveManager").GetComponent<WaveSpawner>();                
        _collider = GetComponent<BoxCollider>();
        // The hitbox starts off, so the zone does no harm during the delay.
        _collider.enabled = false;
        _warningText.enabled = true;
        StartCoroutine(HitboxSpawnDelay());
        StartCoroutine(DestroyPoison());
        StartCoroutine(DisableWarning());
        _waveManager.RemoveEnemy();
    }

    IEnumerator HitboxSpawnDelay ()
    {
        yield return new WaitForSeconds(HitboxDelayTime);
        _collider.enabled = true;
       
    }

    IEnumerator DestroyPoison()
    {
        yield return new WaitForSeconds(PoisonLifetime);
        Destroy(gameObject);
    }

    IEnumerator DisableWarning()
    {
        yield return new WaitForSeconds(WarningTimer);
        _warningText.enabled = false; 
    }
}
