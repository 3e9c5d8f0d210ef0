using UnityEngine;
using UnityEngine.UI;

public class CombatUI : MonoBehaviour
{
    private Slider _healthSlider;

    // Start is called before the first frame update
    void Start()
    {
        _healthSlider = GameObject.Find("Health Bar").GetComponent<Slider>();
        // Starts full at whatever maxValue the slider already has.
        _healthSlider.value = _healthSlider.maxValue;
    }

    /// <summary>
    /// Subtract one unit from the player's health.
    /// </summary>
    public void TakeDamage()
    {
        // The Slider clamps values to its own range, so repeated calls stop at minValue.
        _healthSlider.value -= 1;
    }
    /// <summary>
    /// Add one unit to the player's health.
    /// </summary>
    public void HealDamage()
    {
        _healthSlider.value += 1;
    }
}
