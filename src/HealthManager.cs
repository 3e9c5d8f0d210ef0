using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A manager to control the players health.
/// </summary>
public class HealthManager : MonoBehaviour
{
    public GameObject HealthSprite;

    private int _health;

    private void Start()
    {
        // Both the starting count and the cap are fixed at 4.
        _health = 4;

        for(int i = 0; i < _health; i++)
        {
            Instantiate(HealthSprite, this.gameObject.transform);
        }
    }

    /// <summary>
    /// If the player is lower than the maximum health and just healed the player, recreate a new play health sprite.
    /// </summary>
    public void AddHealthSprite()
    {
        if(_health < 4)
        {
            Instantiate(HealthSprite, this.gameObject.transform);
            _health++;
        }
    }

    /// <summary>
    /// Destroys the first health sprite in the list, as long as any health is left.
    /// </summary>
    public void RemoveHealth()
    {
        if(_health > 0)
        {
            // Destroy takes effect at the end of the frame, so sprites removed earlier in this frame
            // are still the first children and are skipped.
            Destroy(this.transform.GetChild(this.transform.childCount - _health).gameObject);
            _health--;
        }
    }
}
