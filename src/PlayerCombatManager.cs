using UnityEngine;
using UnityEngine.UI;

public class PlayerCombatManager : MonoBehaviour
{ 
    public GameObject GameOverPanel;

    [SerializeField]
    private int MaxHealth = 3;
    [SerializeField]
    private int CurrentHealth = 3;

    [SerializeField]
    private float PlayerDamage = 1f;

    public Slider HealthBar;

    public LightningChargeManager LightningChargeManager;

    public HitEffect _hitEffect;

    /// <summary>
    /// A reference to the pause menu game object.
    /// </summary>
    private PauseMenu _pauseRef;
    /// <summary>
    /// A bool that forces the player to have a cooldown time between consecutive hits.
    /// </summary>
    private bool IsInvuln;
    public float HitInvulnTime = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        // Resets the time scale in case a previous scene ended while time was slowed or paused.
        Time.timeScale = 1.0f;

        CurrentHealth = MaxHealth;
        // Assumes the slider's max value equals MaxHealth, so that a full bar means full health.
        HealthBar.value = CurrentHealth;

        _pauseRef = GameObject.FindGameObjectWithTag("Canvas").GetComponent<PauseMenu>();
        SoundManager.PlayLooping(SoundManager.Sound.BattleMusic);

        GameOverPanel.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("LightningCharge"))
        {
            LightningChargeManager.AddLightningCharge();
        }
    }

    /// <summary>
    /// Damages the player every physics step while inside gas, but the invulnerability window
    /// limits this to one hit per HitInvulnTime.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("Gas"))
        {
            TakeDamage();
        }
    }

    /// <summary>
    /// When the player takes damage, subtract one from current health and update the health bar.
    /// If CurrentHealth reaches 0, the player dies.
    ///     Use an invuln period to apply cooldown time between consecutive hits.
    /// </summary>
    public void TakeDamage()
    {
        if(!IsInvuln)
        {
            // Health can only fall one step at a time and death is checked against exactly zero;
            // setting the value directly by another route could skip past zero.
            CurrentHealth--;
            HealthBar.value = CurrentHealth;

            _hitEffect.PlayHitEffect();

            SoundManager.PlaySound(SoundManager.Sound.PlayerHit, false);
            
            IsInvuln = true;
            // Scheduled with Invoke, which is scaled time, so slowing time also stretches the
            // invulnerability window.
            Invoke(nameof(MakePlayerVulnerable), HitInvulnTime);

            if (CurrentHealth == 0)
            {
                Die();
            }
        }
    }

    /// <summary>
    /// A method to invoke to make the player vulnerable again to taking damage.
    /// </summary>
    private void MakePlayerVulnerable()
    {
        IsInvuln = false;
    }

    /// <summary>
    /// When player heals, add to current health and update health bar.
    /// </summary>
    public void HealDamage()
    {
        // There is no upper limit here, so repeated heals can push health above MaxHealth.
        CurrentHealth++;
        HealthBar.value = CurrentHealth;
    }

    /// <summary>
    /// When the player dies, pause the game and show the game over panel.
    /// </summary>
    public void Die()
    {
        _pauseRef.Pause();
        // Escape no longer resumes the game once it is over.
        _pauseRef.enabled = false;

        GameOverPanel.SetActive(true);
    }

    public float GetMaxHealth()
    {
        return MaxHealth;
    }

    public void SetMaxHealth(int NewMaxHealth)
    {
        MaxHealth = NewMaxHealth;
    }

    public float GetCurrentHealth()
    {
        return CurrentHealth;
    }

    public void SetCurrentHealth(int NewCurrentHealth)
    {
        CurrentHealth = NewCurrentHealth;
    }
}
