/*
 * Projectile launched at the player with one impulse when it spawns. It explodes when its trigger
 * touches the environment, the player or anything on the Spear layer. The explosion plays a sound,
 * spawns an effect and damages the player if the player is within ExplosionRadius of the impact
 * point.
 */
using UnityEngine;

public class FireballProjectile : MonoBehaviour
{
    public float ProjectileForce = 1f;
    public float ExplosionRadius = 1f;
    public GameObject _explosionEffect;
    public Rigidbody _fireballRigidBody;

    private Transform _playerPosition;
    private GameObject _playerRef;
    private void Awake()
    {
        _playerRef = GameObject.FindGameObjectWithTag("Player");
        _playerPosition = _playerRef.transform;
        _fireballRigidBody = GetComponent<Rigidbody>();
        // The direction is taken once at spawn, so the fireball flies straight and does not home
        // in.
        Vector3 dir = (_playerPosition.position - transform.position).normalized;
        _fireballRigidBody.AddForce(dir * ProjectileForce, ForceMode.Impulse);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Environment") || other.CompareTag("Player") || other.gameObject.layer == LayerMask.NameToLayer("Spear"))
        {
            SoundManager.PlaySound(SoundManager.Sound.GreyDragonFireball, false);
            Destroy(gameObject);
            Instantiate(_explosionEffect, transform.position, transform.rotation);
            // Destroy only takes effect at the end of the frame, so transform.position is still
            // usable here for the effect and the overlap test.
            Collider[] colliders = Physics.OverlapSphere(transform.position, ExplosionRadius);
            foreach (Collider c in colliders)
            {
                if (c.CompareTag("Player"))
                {
                    _playerRef.GetComponent<PlayerCombatManager>().TakeDamage();
                }
            }
        }
    }
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, ExplosionRadius);
    }
}
