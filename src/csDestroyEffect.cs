/*
 * Destroys this object when X, Z or C is pressed.
 */
using UnityEngine;


public class csDestroyEffect : MonoBehaviour
{
	void Update ()
	{
	    if (Input.GetKeyDown(KeyCode.X) || Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.C))
            Destroy(gameObject);

    }
}
