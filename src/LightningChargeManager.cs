/*
 * Counts up to three lightning charges, showing each as a ChargeSprite child of this object and
 * removing one child per charge used.
 */
using UnityEngine;

public class LightningChargeManager : MonoBehaviour
{

    private int _numCharges;
    public GameObject ChargeSprite;



    // Start is called before the first frame update
    void Start()
    {
        _numCharges = 0;
    }



    public void AddLightningCharge() {
        if (_numCharges < 3) {
            Instantiate(ChargeSprite, gameObject.transform);
            _numCharges += 1;
        }
    }

    public void UseLightningCharge() {
        if (_numCharges > 0) {
            
            // Takes the first child, so charge sprites must be this object's only children.
            Destroy(transform.GetChild(0).gameObject);
            _numCharges -= 1;
        }
    }

    public int GetNumOfCharges() {
        return _numCharges;
    }
}
