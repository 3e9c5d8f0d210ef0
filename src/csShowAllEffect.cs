/*
 * Steps through effect prefabs with keys: Z goes back, X goes forward and C spawns the current one
 * again. Each spawns at the origin, and the label shows its one-based number and name.
 */
using UnityEngine;
using UnityEngine.UI;


public class csShowAllEffect : MonoBehaviour
{
    public string[] EffectName;
    public Transform[] Effect;
    public Text Text1;
    public int i;

	void Start ()
	{
	    Instantiate(Effect[i], new Vector3(0, 0, 0), Quaternion.identity);
	}

    void Update()
    {
        Text1.text = (i + 1) + ":" + EffectName[i];
        if (Input.GetKeyDown(KeyCode.Z))
        {
            // The index wraps between 0 and 51, so both arrays need 52 entries.
            if (i <= 0)
                i = 51;
            else i -= 1;
            Instantiate(Effect[i], new Vector3(0, 0, 0), Quaternion.identity);
        }

        if (Input.GetKeyDown(KeyCode.X))
        {
            if (i < 51)
                i += 1;

            else i = 0;
            Instantiate(Effect[i], new Vector3(0, 0, 0), Quaternion.identity);
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            Instantiate(Effect[i], new Vector3(0, 0, 0), Quaternion.identity);
        }
    }
}
