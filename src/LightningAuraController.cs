using UnityEngine;

public class LightningAuraController : MonoBehaviour
{
    [SerializeField]
    private Transform[] Positions;

    [SerializeField]
    private Transform posHolder;

    public float MoveSpeed = 1f;

    private GameObject _auraLocations;

    // Start is called before the first frame update
    void Start()
    {
        // A placeholder target so the first Update has something to lerp toward before Start picks
        // a random one.
        posHolder = Positions[0];
        _auraLocations = GameObject.Find("LightningLocations");
        MoveToNewPosition();
    }

    // Update is called once per frame
    void Update()
    {
        AnimateMovement();
    }

    /// <summary>
    /// Animate the movement of the aura to lerp between the two positions.
    /// </summary>
    public void AnimateMovement() {

        // Moves a share of the remaining distance each frame, so the aura slows down as it nears
        // the target and never quite lands on it.
        this.transform.position = Vector3.Lerp(this.transform.position, posHolder.position, Time.deltaTime * MoveSpeed);
    }

    /// <summary>
    /// Pick a random child of the lightning locations object as the new target position.
    /// </summary>
    public void MoveToNewPosition() { 
        // The upper bound of Random.Range is exclusive for ints, so every child can be picked; the
        // new one may be the same as the current one.
        posHolder = _auraLocations.transform.GetChild(Random.Range(0, _auraLocations.transform.childCount));
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            MoveToNewPosition();
            SoundManager.PlaySound(SoundManager.Sound.LightningChargePickup, false);
        }

    }
}
