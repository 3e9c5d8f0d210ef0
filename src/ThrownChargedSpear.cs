using UnityEngine;

/// <summary>
/// A script that controls the thrown charged spear.
/// </summary>
public class ThrownChargedSpear : MonoBehaviour
{
    [SerializeField]
    private GameObject _explosionEffect;

    public GameObject GlowSpear;

    public float ExplosionRadius = 10f;
    private Vector3 _newParentPosition;

    private Rigidbody _spearRigidBody;

    private Animator _animator;
    private void Awake()
    {
        _spearRigidBody = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// On collision with the environment, freeze the spear in place. On collision with anything else,
    /// set it's parent to what it's hit. In both cases the spear explodes and its rigidbody and collider are destroyed.
    /// </summary>
    /// <param name="other">The collider that was hit.</param>
    private void OnTriggerEnter(Collider other)
    {
        // The player and the lightning pickups are ignored so the spear does not stop at the
        // thrower or at a pickup.
        if (!other.transform.CompareTag("Player") && !other.transform.CompareTag("LightningCharge"))
        {
            if (other.transform.CompareTag("Gas"))
            {
                return;
            }

            if(other.transform.CompareTag("Environment"))
            {
                // The spear is frozen before its body is destroyed, so it cannot move during the
                // same step.
                _spearRigidBody.constraints = RigidbodyConstraints.FreezeAll;


                if (GlowSpear)
                {
                    // play effect
                    GlowSpear.SetActive(true);
                }


                // Destroy the rigidbody to stop the spear detaching

                Destroy(_spearRigidBody);
                Destroy(gameObject.GetComponent<BoxCollider>());


                ExplodeSpear();

                return;
            }
            // Parenting to the target lets the spear, and so the dash target, move with whatever
            // it hit.
            transform.SetParent(other.gameObject.transform);

            if (GlowSpear)
            {
                // play effect
                GlowSpear.SetActive(true);
            }

            ExplodeSpear();

            // Destroy the rigidbody to stop the spear detaching

            Destroy(_spearRigidBody);
            Destroy(gameObject.GetComponent<BoxCollider>());
        }
    }

    /// <summary>
    /// On explode, the explosion gameobject instantiates in the world.
    /// An overlapsphere is used to detect any game objects within a set radius and apply any effects to the GameObjects.
    /// </summary>
    private void ExplodeSpear()
    {
        SoundManager.PlaySound(SoundManager.Sound.LightningExplosion, false);


        Instantiate(_explosionEffect, transform.position, transform.rotation);
        // Catches every collider in the radius; one enemy with several colliders can be hit more
        // than once.
        Collider[] collidersHit = Physics.OverlapSphere(transform.position, ExplosionRadius);
        foreach (Collider hitCollider in collidersHit)
        {
            if(hitCollider.CompareTag("BasicEnemy"))
            {
                hitCollider.gameObject.GetComponent<Animator>().SetTrigger("Die");
            }

            if (hitCollider.transform.CompareTag("Swarm"))
            {
                _animator = hitCollider.GetComponentInChildren<Animator>();
                _animator.SetTrigger("Die");
            }

            if (hitCollider.transform.CompareTag("GoldenSwarm"))
            {
                _animator = hitCollider.GetComponentInChildren<Animator>();

                // At 1 health only the death animation is triggered; TakeDamage is called only
                // when health is above 1.
                if (hitCollider.GetComponent<GoldSwarmAI>().CurrentHealth == 1)
                {
                    _animator.SetTrigger("Die");
                }
                else
                {
                    hitCollider.GetComponent<GoldSwarmAI>().TakeDamage(1);
                }
            }

            if (hitCollider.CompareTag("GreyDragon"))
            {
                // Assumes the tagged collider sits three levels below the object that holds
                // GreyDragonAI.
                GameObject GreyDragon = hitCollider.transform.parent.parent.parent.gameObject;
                // Deals 3 damage and then checks for death, unlike the swarm, which is checked
                // before damage.
                GreyDragon.GetComponent<GreyDragonAI>().TakeDamage(3);
                if (GreyDragon.GetComponent<GreyDragonAI>().GetCurrentHealth() <= 0)
                {
                    GreyDragon.GetComponent<Animator>().SetTrigger("Die");

                }

            }
        }
    }

    /// <summary>
    /// A gizmo to visualise the explosion sphere so designers can set their own preferance to explosion size.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(transform.position, ExplosionRadius);
    }
}
