using UnityEngine;

/// <summary>
/// A Sway controller for the players spear, including the animation.
/// </summary>
public class SpearSway : MonoBehaviour
{
    /// <summary>
    /// The higher the number, the more it will sway.
    /// </summary>
    public float Intensity;

    /// <summary>
    /// The speed the sway interpolation should occur.
    /// </summary>
    public float Smoothing;

    private float _xMouseInput;
    private float _yMouseInput;

    private Quaternion _xAdjust;
    private Quaternion _yAdjust;


    private Quaternion _originRotation;

    private Quaternion _targetRotation;

    private float _mouseSensitivity;

    // Start is called before the first frame update
    void Start()
    {
        // Sway is measured against the starting local rotation, so the spear settles back there
        // when the mouse stops.
        _originRotation = this.transform.localRotation;
        // The sensitivity is read once here, so later changes to PlayerCam.sensitivity do not
        // reach the sway.
        _mouseSensitivity = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<PlayerCam>().sensitivity;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateSway();
    }

    /// <summary>
    /// This caluclates the X and Y mouse input and retrieves the adjustment. The target rotation is adjusting
    /// the original rotation multiplied by the x and y adjust. The local rotation of the 3D model is then set by
    /// lerping from the local rotation to the target rotation, dependent on the time of the game to be frame-rate related.
    /// </summary>
    private void UpdateSway()
    {
        _xMouseInput = Input.GetAxis("Mouse X") * _mouseSensitivity;
        _yMouseInput = Input.GetAxis("Mouse Y") * _mouseSensitivity;

        // The sign is reversed so the spear lags behind the horizontal mouse motion.
        _xAdjust = Quaternion.AngleAxis(-Intensity * _xMouseInput, Vector3.up);
        _yAdjust = Quaternion.AngleAxis(Intensity * _yMouseInput, Vector3.right);

        _targetRotation = _originRotation * _xAdjust * _yAdjust;

        // Moves a Smoothing-scaled share of the way each frame; with timeScale lowered, deltaTime
        // shrinks and the sway slows too.
        this.transform.localRotation = Quaternion.Lerp(this.transform.localRotation, _targetRotation, Time.deltaTime * Smoothing);
    }
}
