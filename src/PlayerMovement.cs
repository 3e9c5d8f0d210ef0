using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A class to control the player movment variables, including jumping, focussing, WASD controls, and more.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    //Movement Variables
    public bool SpeedIsLocked = true;
    [Header("Movement")]
    public float MoveSpeed;
    public float AirDrag;
    public float GroundDrag;
    public float JumpForce;
    public float JumpCooldown;
    public float AirSpeedMultiplier;

    [Header("Focus")]
    public float MaxFocus = 5.0f;
    public float FocusCost = 1.5f;
    public float FocusRegen = 1.0f;
    private bool HasFocus = true;

    [Header("Ground Check")]
    public float PlayerHeight;
    public LayerMask GroundLayer;
    private bool _isGrounded;
    private bool _previouslyInAir;
    public Transform Orientation;
    private float _horizontalInput;
    private float _verticalInput;
    private Vector3 _moveDirection;
    private Rigidbody _playerRigidBody;
    private bool _readyToJump;


    //Reference script
    private PlayerDash _dashRef;

    public bool CanMove;

    private bool IsDashing;

    //Focus variables
    public Image FocusBar;
    private float _currentFocus;
    private bool _isFocused;
    private float _currentOpacity;
    private PauseMenu _pauseRef;

    /// <summary>
    /// Freezing rotation stops physics from tipping the player; turning is driven only by
    /// Orientation.
    /// </summary>
    void Start()
    {
        _playerRigidBody = GetComponent<Rigidbody>();
        _playerRigidBody.freezeRotation = true;
        _readyToJump = true;
        _dashRef = GetComponent<PlayerDash>();

        _pauseRef = GameObject.FindGameObjectWithTag("Canvas").GetComponent<PauseMenu>();

        _currentFocus = MaxFocus;

        _previouslyInAir = false;
    }

    void Update()
    {
        // Casts half the player's height plus 0.2 downward; for a height of 2 that is a ray 1.2
        // long from the centre.
        _isGrounded = Physics.Raycast(transform.position, Vector3.down, (PlayerHeight * 0.5f + 0.2f), GroundLayer);

        // Plays the landing sound only on the first grounded frame that follows a frame in the
        // air.
        if(_isGrounded && _previouslyInAir)
        {
            SoundManager.PlaySound(SoundManager.Sound.PlayerLanded, false);
        }

        _previouslyInAir = (!_isGrounded);

        //get all the necessary player inputs
        GetInputs();

        //sets drag values
        DragControl();

        //holds the flat speed at MoveSpeed unless a dash has unlocked it
        if (SpeedIsLocked)
        {
            SpeedControl();
        }

        //method to control the focus amount
        Focus();
    }

    //adding in a fixedupdate because we are using physics
    private void FixedUpdate()
    {
        // Forces are applied in FixedUpdate so that acceleration does not change with frame rate.
        MovePlayer();
    }

    /// <summary>
    /// Sets the horizontal and vertical input values when the player presses WSAD.
    /// </summary>
    private void GetInputs()
    {
        _horizontalInput = Input.GetAxisRaw("Horizontal");
        _verticalInput = Input.GetAxisRaw("Vertical");

        // Jump needs the key, the ground and the cooldown; JumpCooldown runs in scaled time, so it
        // stretches while focus is active.
        if(Input.GetKeyDown(KeyCode.Space) && _readyToJump && _isGrounded)
        {
            _readyToJump = false;
            Jump();
            Invoke(nameof(ResetJump), JumpCooldown);
        }
    }

    /// <summary>
    /// Logic controller for the focus function including GUI related elements.
    /// </summary>
    private void Focus() { 
        if(!_pauseRef.IsPaused)
        {
            //get amount focus has gone down and incremental regen
            if (_currentFocus < MaxFocus && !_isFocused)
            {
                // FocusRegen is a rate per second of scaled time.
                _currentFocus += Time.deltaTime * FocusRegen;
                _currentOpacity = 0;
            }

            //when the player presses the focus button, initiate focus (slow time to .3)
            if (Input.GetButtonDown("Fire2") && _currentFocus > 0)
            {
                Time.timeScale = .3f;

                SoundManager.PlaySound(SoundManager.Sound.SlowTime, false);

                HasFocus = true;
                _isFocused = true;
            }

            //when the player releases the focus button, set time back to normal
            if (Input.GetButtonUp("Fire2"))
            {
                Time.timeScale = 1;

                HasFocus = false;
                _isFocused = false;
            }

            //While focusing, reduce focus amount
            if (HasFocus && _currentFocus > 0 && _isFocused)
            {
                _currentFocus -= Time.deltaTime * FocusCost;
                _currentOpacity = 1;
            }
            //if player has focus, but focus has hit 0, go back to normal time
            else
            {
                Time.timeScale = 1;

                HasFocus = false;
                _isFocused = false;
            }


            //focus visual controller
            FocusBar.fillAmount = _currentFocus / MaxFocus;
            // The bar is fully visible only while draining, and hidden while regenerating or full.
            FocusBar.color = new Color(FocusBar.color.r, FocusBar.color.g, FocusBar.color.b, _currentOpacity);
        }
    }

    /// <summary>
    /// A vector3 direction that later is normalized to prevent faster diagonal movement.
    /// Add force to the player after normalization.
    /// </summary>
    private void MovePlayer()
    {
        _moveDirection = Orientation.forward * _verticalInput + Orientation.right * _horizontalInput;

        // Normalizing keeps diagonal movement at the same speed as straight movement; zero input
        // normalizes to zero, so no force is applied.
        _playerRigidBody.AddForce(_moveDirection.normalized * MoveSpeed * 10f, ForceMode.Force);
    }

    //all below is for keeping a steady max speed of the moving for the player (due to ground slope/steps etc.)
    private void SpeedControl()
    {
        Vector3 flatVelocity = new Vector3(_playerRigidBody.velocity.x, 0f, _playerRigidBody.velocity.z);

        if (flatVelocity.magnitude > MoveSpeed)
        {
            Vector3 limitedVelocity = flatVelocity.normalized * MoveSpeed;
            // Clamps only the horizontal speed and leaves the vertical velocity alone, so falls
            // and jumps are not capped.
            _playerRigidBody.velocity = new Vector3(limitedVelocity.x, _playerRigidBody.velocity.y, limitedVelocity.z);
        }
    }

    private void DragControl()
    {
        if (_isGrounded)
        {
            _playerRigidBody.drag = GroundDrag;
            // Touching the ground locks the speed again, which ends any dash unlock.
            SpeedIsLocked = true;
        }
        else
        {
            _playerRigidBody.drag = AirDrag;
        }
    }

    /// <summary>
    /// Add force to the player. Speed is reset on any jumps.
    /// </summary>
    private void Jump()
    {
        // Clearing the vertical speed first keeps jump height the same whether the player was
        // falling or rising.
        _playerRigidBody.velocity = new Vector3(_playerRigidBody.velocity.x, 0f, _playerRigidBody.velocity.z);
        _playerRigidBody.AddForce(transform.up * JumpForce, ForceMode.Impulse);
    }
    private void ResetJump()
    {
        _readyToJump = true;
    }


    // Draws the ground check ray in the editor.
    private void OnDrawGizmos()
    {
        Vector3 rayDirection = transform.TransformDirection(Vector3.down) * PlayerHeight * 0.5f;
        // Taking 0.2 more off the y direction gives the gizmo the real ray length.
        rayDirection.y -= .2f;
        Gizmos.color = Color.red;
        Gizmos.DrawRay(transform.position, rayDirection);
    }
}
