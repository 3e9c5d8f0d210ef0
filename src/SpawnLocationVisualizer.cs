using UnityEngine;

/// <summary>
/// Draws a magenta wire sphere of radius 2 at this object's position in the Scene view.
/// </summary>
public class SpawnLocationVisualizer : MonoBehaviour
{
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.magenta;
        Gizmos.DrawWireSphere(transform.position, 2f);
    }
}
