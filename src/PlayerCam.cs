using UnityEngine;

public class PlayerCam : MonoBehaviour
{
    public float sensitivity;

    public Transform Orientation;

    public float MaxTiltAngle;
    public float TiltSpeed;

    private float _currentTiltAngle;
    private float _horizontalMovement;

    private float _minLookAngle = -90f;
    private float _maxLookAngle = 90f;

    private float _xRotation, _yRotation;
    private PauseMenu _pauseRef;
    // Start is called before the first frame update
    void Start()
    {
        // Locks and hides the cursor so mouse deltas drive the camera.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        _pauseRef = GameObject.FindGameObjectWithTag("Canvas").GetComponent<PauseMenu>();
    }

    // Update is called once per frame
    void Update()
    {
        // While paused, input is ignored and the camera keeps its last rotation.
        if(!_pauseRef.IsPaused)
        {
            //horizontal input from the player

            _horizontalMovement = Input.GetAxisRaw("Horizontal");


            //amount the mouse has moved

            _yRotation += Input.GetAxisRaw("Mouse X") * sensitivity;
            // Subtracted so that moving the mouse up lowers the X angle, which tilts the view
            // upward.
            _xRotation -= Input.GetAxisRaw("Mouse Y") * sensitivity;

            //confines the angle of the cam to be within the min/max angle

            _xRotation = Mathf.Clamp(_xRotation, _minLookAngle, _maxLookAngle);

            //calculate desired tilt angle based on the horizontal input
            //if horizontal input is greater than 0, rotate cam by -MaxTiltAngle amount. If negative, rotate by MaxTiltAngle. Else, desired tilt = 0
            if (_horizontalMovement != 0)
            {
                // Strafing right (input 1) with a MaxTiltAngle of 5 gives a target roll of -5,
                // leaning the camera away from the input direction.
                float desiredTilt = -_horizontalMovement * MaxTiltAngle;
                _currentTiltAngle = Mathf.Lerp(_currentTiltAngle, desiredTilt, Time.deltaTime * TiltSpeed);
            }
            else
            {
                _currentTiltAngle = Mathf.Lerp(_currentTiltAngle, 0f, Time.deltaTime * TiltSpeed);
            }


            //apply rotations
            transform.rotation = Quaternion.Euler(_xRotation, _yRotation, _currentTiltAngle);
            //rotate the player's orientation to align to the camera's yaw (y rotation)
            Orientation.rotation = Quaternion.Euler(0, _yRotation, 0);
        }
    }
}
