/*
 * Timed hazard that damages the player each time the player's collider enters its trigger, and
 * removes itself after DestroyTime seconds.
 */
using UnityEngine;

public class GasTrap : MonoBehaviour
{
    public float DestroyTime = 3f;
    PlayerCombatManager _combatManager;
    private void Awake()
    {
        _combatManager = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerCombatManager>();
        Invoke("DestroyAfterTime", DestroyTime);
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            _combatManager.TakeDamage();
        }
    }

    private void DestroyAfterTime()
    {
        Destroy(gameObject);
    }
}
