using UnityEngine;


/// <summary>
/// Lets the player dash toward the most recently thrown spear and then consumes it.
/// </summary>
public class PlayerDash : MonoBehaviour
{
    [Header("References")]
    public Transform Orientation;
    public Transform PlayerCam;

    public Transform DashTarget;

    public SpearScript SpearScriptRef;

    private Rigidbody _playerRigidBody;

    private PlayerMovement _playerMoveRef;

    private Vector3 _dashHeading;

    public float BasicDashForce;
    public float DashForce;

    public bool IsDashing;

    // Start is called before the first frame update
    void Start()
    {
        _playerRigidBody = GetComponent<Rigidbody>();

        _playerMoveRef = GetComponent<PlayerMovement>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.LeftShift) && SpearScriptRef.GetSpearIsThrown())
        {
            SpearDash();

            // Cleared after the dash so that one throw gives only one dash.
            SpearScriptRef.SetSpearIsThrown(false);
        }
    }

    /// <summary>
    /// Calculates a normalized direction vector of where the player is and where the spear is. Scales that
    /// direction by the dash force and adds that as force to the player.
    /// </summary>
    private void SpearDash()
    {
        SoundManager.PlaySound(SoundManager.Sound.PlayerDash, false);

        if (DashTarget == null)
        { 
            // The dash sound has already played before this point, even when no target exists.
            return;
        }

        // Must come before the impulse, or the speed lock in PlayerMovement would treat the dash
        // as over-speed.
        UnlockSpeedLimit();

        Vector3 _dashHeading = DashTarget.position - this.transform.position;
        Vector3 _dashForceVector = _dashHeading.normalized * DashForce;
        // Zeroing the velocity first means the dash speed does not depend on how the player was
        // moving before.
        _playerRigidBody.velocity = Vector3.zero;
        _playerRigidBody.AddForce(_dashForceVector, ForceMode.Impulse);

        Debug.DrawRay(_playerRigidBody.position, _dashHeading);

        // Destroys the spear the player dashed to, so it can't stay behind as a target.
        Destroy(SpearScriptRef.GetCurrentActiveSpear());
    }

    /// <summary>
    /// Remove the speed lock from the player movement.
    /// </summary>
    private void UnlockSpeedLimit()
    {
        _playerMoveRef.SpeedIsLocked = false;
    }

    /// <summary>
    /// Lock the speed to keep it under the intended speed.
    /// </summary>
    private void LockSpeedLimit() { 
        _playerMoveRef.SpeedIsLocked = true;
    }

    /// <summary>
    /// Resets the dash.
    /// </summary>
    private void ResetDash()
    {

    }

    public void SetDashTarget(Transform NewDashTarget)
    {
        DashTarget = NewDashTarget;
    }

}
