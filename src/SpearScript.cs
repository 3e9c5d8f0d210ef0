using UnityEngine;

public class SpearScript : MonoBehaviour
{
    [Header("References")]
    public GameObject UnchargedSpearPrefab;
    public GameObject ChargedSpearPrefab;
    public Camera CamRef;

    public LightningChargeManager LightningChargeManager;

    public bool IsCharging;

    private Animator _spearAnimator;

    public float ChargeAnimationDelay = 0.25f;
    public float CooldownTime = 1f;
    public float ChargeTime = 2f;

    /// <summary>
    /// Starting at 1 blocks throwing for about the first second.
    /// </summary>
    private float _spearCooldown = 1f;

    private MeshRenderer _spearMeshRenderer;

    private PlayerDash _dashScriptRef;

    private GameObject _currentActiveSpear;

    private PauseMenu _pauseRef;

    [Header("Spear Properties")]
    public float ThrowForce;
    private bool SpearIsThrown;

    private float _currentChargeTime;

    private bool SpearIsCharged;

    /// <summary>
    /// A bool to prevent multiple plays of the charge sound when the spear is charged.
    /// </summary>
    private bool ChargeSoundHasPlayed;

    private void Start()
    {
        //get dash script
        _dashScriptRef = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerDash>();
        SpearIsThrown = false;
        _pauseRef = GameObject.FindGameObjectWithTag("Canvas").GetComponent<PauseMenu>();

        _spearAnimator = GetComponent<Animator>();
        _spearMeshRenderer = GetComponent<MeshRenderer>();
    }

    private void Update()
    {
        if(!_pauseRef.IsPaused)
        {

            if (_spearCooldown > 0)
            {
                _spearCooldown -= Time.deltaTime;
            }

            // Charged is set as soon as the hold time reaches ChargeTime, even with no charges;
            // the throw below checks the charges again.
            if (_currentChargeTime >= ChargeTime)
            {
                SpearIsCharged = true;
                if (LightningChargeManager.GetNumOfCharges() > 0 && !ChargeSoundHasPlayed)
                {
                    SoundManager.PlaySound(SoundManager.Sound.SpearCharged, false);

                    ChargeSoundHasPlayed = true;
                }
            }

            if (Input.GetButton("Fire1"))
            {
                _currentChargeTime += Time.deltaTime;

                // The charging animation starts a little before the cooldown mark, by
                // ChargeAnimationDelay.
                if (_currentChargeTime > CooldownTime - ChargeAnimationDelay)
                {
                    _spearAnimator.SetBool("IsCharging", true);
                }
            }

            // A release during the cooldown is ignored but _currentChargeTime is kept, so the next
            // hold carries on from the earlier time.
            if (Input.GetButtonUp("Fire1") && _spearCooldown <= 0)
            {
                _spearAnimator.SetBool("IsCharging", false);
                _spearMeshRenderer.enabled = false;
                // Hides the held spear for CooldownTime; Invoke uses scaled time, so this lasts
                // longer while time is slowed.
                Invoke(nameof(EnableSpearRender), CooldownTime);
                if (SpearIsCharged && LightningChargeManager.GetNumOfCharges() > 0)
                {
                    _currentChargeTime = 0;
                    _spearCooldown = CooldownTime;

                    ThrowSpear(ChargedSpearPrefab);

                    // A charge is used only on a charged throw; an uncharged throw never uses one.
                    LightningChargeManager.UseLightningCharge();
                    ChargeSoundHasPlayed = false;
                }
                else
                {
                    _currentChargeTime = 0;
                    _spearCooldown = CooldownTime;

                    ThrowSpear(UnchargedSpearPrefab);
                }

                SpearIsCharged = false;
            }
        }
    }

    /// <summary>
    /// The private throw spear method destroys the current active spear that was thrown before,
    /// creates a new spear of the given type, adds a force to it and assigns it to _currentActiveSpear.
    /// The new spear becomes the dash target.
    /// </summary>
    /// <param name="SpearType">The generic variable for the game object.</param>
    private void ThrowSpear(GameObject SpearType)
    {
        // If there is no previous spear, a throwaway copy is made just so the Destroy below has
        // something to remove.
        if(_currentActiveSpear == null)
        {
            _currentActiveSpear = Instantiate(SpearType, transform.position, transform.rotation);
        }

        Destroy(_currentActiveSpear);

        GameObject newSpear = Instantiate(SpearType, transform.position, transform.rotation);
        _currentActiveSpear = newSpear;
        // VelocityChange ignores mass, so every spear prefab leaves at the same speed for a given
        // ThrowForce.
        newSpear.GetComponent<Rigidbody>().AddForce(CamRef.transform.forward * ThrowForce, ForceMode.VelocityChange);



        //Track the Position
        _dashScriptRef.SetDashTarget(newSpear.transform);

        SpearIsThrown = true;

        SoundManager.PlaySound(SoundManager.Sound.SpearThrow, false);
    }

    /// <summary>
    /// Spear thrown bool controller.
    /// </summary>
    /// <returns>A true/false bool reliant on spearIsThrown. </returns>
    public bool GetSpearIsThrown()
    {
        return SpearIsThrown;
    }

    /// <summary>
    /// Setter for SpearIsThrown.
    /// </summary>
    /// <param name="val">Bool control to set the value of SpearIsThrown</param>
    public void SetSpearIsThrown(bool val)
    {
        SpearIsThrown = val;
    }

    /// <summary>
    /// A getter method to get a reference to the current spear game object within the game.
    /// </summary>
    /// <returns>The current spear game object's instance.</returns>
    public GameObject GetCurrentActiveSpear()
    {
        return _currentActiveSpear;
    }

    /// <summary>
    /// Method to re-enable the spear only when the cooldown ends.
    /// </summary>
    private void EnableSpearRender()
    {
        _spearMeshRenderer.enabled = true;
    }
}
