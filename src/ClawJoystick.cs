/*
 * Tilts a joystick model to match the current drag direction. Each Move call sets one Euler axis
 * of the target to the rest angle plus or minus rotationDelta and keeps the other axis, so up/down
 * and left/right combine into a diagonal tilt. StopMoving sets the target back to the rest
 * rotation, and Update eases toward the target at animationSpeed degrees per second.
 */
using UnityEngine;

public class ClawJoystick : MonoBehaviour
{
    public float rotationDelta = 20f;
    public float animationSpeed = 100f;

    Transform _transform;
    Quaternion _originalRotation;
    Quaternion _targetRotation;

    void Awake()
    {
        _transform = transform;
        _originalRotation = _transform.localRotation;
        _targetRotation = _originalRotation;
    }

    public void Reset()
    {
        _transform.localRotation = _originalRotation;
        _targetRotation = _originalRotation;
    }

    public void MoveDown()
    {
        // Offsets from _originalRotation rather than from the current target, so repeated calls
        // never tilt further than rotationDelta.
        _targetRotation = Quaternion.Euler(_originalRotation.eulerAngles.x + rotationDelta, _targetRotation.eulerAngles.y, _targetRotation.eulerAngles.z);
    }

    public void MoveUp()
    {
        _targetRotation = Quaternion.Euler(_originalRotation.eulerAngles.x - rotationDelta, _targetRotation.eulerAngles.y, _targetRotation.eulerAngles.z);
    }

    public void MoveLeft()
    {
        _targetRotation = Quaternion.Euler(_targetRotation.eulerAngles.x, _originalRotation.eulerAngles.y + rotationDelta, _targetRotation.eulerAngles.z);
    }

    public void MoveRight()
    {
        _targetRotation = Quaternion.Euler(_targetRotation.eulerAngles.x, _originalRotation.eulerAngles.y - rotationDelta, _targetRotation.eulerAngles.z);
    }

    public void StopMoving()
    {
        _targetRotation = _originalRotation;
    }

    void Update()
    {
        if (_transform.localRotation != _targetRotation)
        {
            // RotateTowards limits each frame's turn. At 100 degrees per second and 60 fps, that
            // is about 1.67 degrees per frame.
            _transform.localRotation = Quaternion.RotateTowards(_transform.localRotation, _targetRotation, Time.deltaTime * animationSpeed);
        }
    }
}
