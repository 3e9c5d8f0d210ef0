/*
 * Draws a blue wire cube 2 units wide at this object's position in the Scene view.
 */
using UnityEngine;

public class LightningLocationVisualizer : MonoBehaviour
{
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireCube(transform.position, Vector3.one * 2f);
    }
}
