/*
 * Fetches the object's Animation component and calls Play on it every frame.
 */
using UnityEngine;


public class csAnimationSpin : MonoBehaviour
{
    Animation an;

    void Update()
    {
        an = gameObject.GetComponent<Animation>();

        an.Play();
    }
}
