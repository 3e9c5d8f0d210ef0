using UnityEngine;

public class ExplosionLifetime : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Uses scaled time, so the explosion lasts longer while time is slowed.
        Invoke(nameof(DestroyExplosion), .5f);
    }

    private void DestroyExplosion()
    {
        Destroy(gameObject);
    }
    
}
