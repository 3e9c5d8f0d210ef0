using UnityEngine;

/// <summary>
/// Copies only the position of FollowPosition every frame; rotation is left to other scripts.
/// </summary>
public class AttachCam : MonoBehaviour
{
    public GameObject FollowPosition;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.position = FollowPosition.transform.position;
    }
}
