/*
 * Decides what an uncharged thrown spear does when its trigger touches something. Player and
 * lightning charge colliders are ignored. Gas is also ignored. A basic enemy gets its Die trigger
 * and the spear flies on. Grey dragon, swarm and golden swarm targets lose one health or die, and
 * then the spear sticks to them. Environment hits pin the spear where it landed instead of
 * parenting it. Whenever it sticks, the glow object is shown and the rigidbody and box collider
 * are destroyed.
 */
using UnityEngine;

/// <summary>
/// A script to control the uncharged spear.
/// </summary>
public class ThrownUnchargedSpear : MonoBehaviour
{
    public GameObject GlowSpear;
    private Vector3 _newParentPosition;

    private Rigidbody _spearRigidBody;

    private Animator _animator;

    private void Awake()
    {
        // Cached in Awake so the rigidbody is already set before the first trigger event can use
        // it.
        _spearRigidBody = GetComponent<Rigidbody>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!other.transform.CompareTag("Player") && !other.transform.CompareTag("LightningCharge"))
        {
            if (other.tag == "BasicEnemy")
            {
                other.GetComponent<Animator>().SetTrigger("Die");
                // Returns before the sticking steps, so the spear keeps its rigidbody and carries
                // on flying.
                return;
            }

            if (other.transform.CompareTag("Gas"))
            {
                return;
            }

            if(other.transform.CompareTag("GreyDragon"))
            {
                // The tagged collider sits three levels below the object that holds GreyDragonAI
                // and the Animator.
                GameObject GreyDragon = other.transform.parent.parent.parent.gameObject;
                // At health 1 the Die trigger fires instead of damage. For example, health 2 takes
                // TakeDamage(1) down to 1, and the next hit plays Die.
                if(GreyDragon.GetComponent<GreyDragonAI>().CurrentHealth == 1)
                {
                    GreyDragon.GetComponent<Animator>().SetTrigger("Die");
                }
                else
                {
                    GreyDragon.GetComponent<GreyDragonAI>().TakeDamage(1);
                }

            }

            if(other.transform.CompareTag("Swarm"))
            {
                _animator = other.GetComponentInChildren<Animator>();

                if(other.GetComponent<SwarmAI>().CurrentHealth == 1)
                {
                    _animator.SetTrigger("Die");
                }
                else
                {
                    other.GetComponent<SwarmAI>().TakeDamage(1);
                }

                Debug.Log(other.GetComponent<SwarmAI>().CurrentHealth);

            }

            if (other.transform.CompareTag("GoldenSwarm"))
            {
                _animator = other.GetComponentInChildren<Animator>();

                if (other.GetComponent<GoldSwarmAI>().CurrentHealth == 1)
                {
                    _animator.SetTrigger("Die");
                }
                else
                {
                    other.GetComponent<GoldSwarmAI>().TakeDamage(1);
                }

            }

            else if (other.transform.CompareTag("Environment"))
            {
                // Returns before SetParent, so the spear is frozen in the world and not parented
                // to level geometry.
                _spearRigidBody.constraints = RigidbodyConstraints.FreezeAll;


                if (GlowSpear)
                {
                    // play effect
                    GlowSpear.SetActive(true);
                }


                // Destroy the rigidbody to stop the spear detaching

                Destroy(_spearRigidBody);
                Destroy(gameObject.GetComponent<BoxCollider>());

                return;
            }
            // Dragon, swarm and golden swarm hits fall through to here, so the spear then moves
            // with the object it hit.
            transform.SetParent(other.gameObject.transform);

            if (GlowSpear)
            {
                // play effect
                GlowSpear.SetActive(true);
            }

            // Destroy the rigidbody to stop the spear detaching

            Destroy(_spearRigidBody);
            Destroy(gameObject.GetComponent<BoxCollider>());
        }
    }
}
