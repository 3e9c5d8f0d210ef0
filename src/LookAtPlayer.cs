/*
 * Turns the object toward the player every frame, closing part of the remaining angle each time.
 */
using UnityEngine;

public class LookAtPlayer : MonoBehaviour
{
    public float RotationSpeed = 1f;

    private Transform _playerPos;
    Quaternion _lookRotation;
    private Vector3 _direction;
    void Awake()
    {
        _playerPos = GameObject.FindGameObjectWithTag("Player").transform;
    }

    private void Update()
    {
        _direction = (_playerPos.position - transform.position).normalized;
        _lookRotation = Quaternion.LookRotation(_direction);
        // The Slerp factor is RotationSpeed times frame time. At 1 and 60 fps, about 1/60 of the
        // gap closes per frame.
        transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, RotationSpeed * Time.deltaTime);
    }

}
