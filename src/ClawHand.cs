/*
 * Moves the claw hand over its local X/Z plane while keeping Y at its starting height. The Move
 * calls only set a direction in _currentMovement, and Update applies it every frame, scaled by
 * animationSpeed and passed through ClampToLimits. The coroutines MoveToDropPosition and
 * MoveToBeginningPosition slide the hand to a fixed point, first along x and then along z.
 * ReleaseBox plays the attached Animation.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class ClawHand : MonoBehaviour
{
    public Vector2 xLimits;
    public Vector2 zLimits;
    public float xDeadZoneLimit;
    public float zDeadZoneLimit;

    public float animationSpeed = 1f;    
    /// <summary>
    /// The x component is the local x target and the y component is the local z target.
    /// </summary>
    public Vector2 dropBoxPosition;
    public float moveToDropPositionSeed = 100f;

    Transform _transform;
    Vector3 _currentMovement = Vector3.zero;
    Vector3 _originalPosition;
    Animation _animation;

    void Awake()
    {
        _transform = transform;
        _animation = GetComponent<Animation>();
        _originalPosition = _transform.localPosition;
    }


    public void Reset()
    {
        _currentMovement = Vector3.zero;
        _transform.localPosition = _originalPosition;
    }

    public void MoveDown()
    {
        // Down and up set only z, and left and right set only x, so a diagonal is kept until
        // StopMoving clears both.
        _currentMovement.z = -1f;
    }

    public void MoveUp()
    {
        _currentMovement.z = 1f;
    }

    public void MoveLeft()
    {
        _currentMovement.x = 1f;
    }

    public void MoveRight()
    {
        _currentMovement.x = -1f;
    }

    public void StopMoving()
    {
        _currentMovement = Vector3.zero;
    }

    public IEnumerator MoveToDropPosition()
    {
        yield return StartCoroutine(MoveToPosition(new Vector3(dropBoxPosition.x, _originalPosition.y, dropBoxPosition.y)));
    }

    public IEnumerator MoveToBeginningPosition()
    {
        yield return StartCoroutine(MoveToPosition(_originalPosition));
    }

    public IEnumerator ReleaseBox()
    {
        _animation.Play();
        yield return new WaitForSeconds(0.1f);
    }

    IEnumerator MoveToPosition(Vector3 position)
    {
        Vector3 pos = _transform.localPosition;

        // Mathf.MoveTowards lands exactly on its target, so this exact comparison ends the loop.
        while (_transform.localPosition.x != position.x)
        {
            pos.x = Mathf.MoveTowards(_transform.localPosition.x, position.x, Time.deltaTime * moveToDropPositionSeed);
            _transform.localPosition = pos;
            // Moves one step per frame. With a speed of 100 at 60 fps, each step is about 1.67
            // units.
            yield return 0;
        }

        while (_transform.localPosition.z != position.z)
        {
            pos.z = Mathf.MoveTowards(_transform.localPosition.z, position.z, Time.deltaTime * moveToDropPositionSeed);
            _transform.localPosition = pos;
            yield return 0;
        }

        yield return 0;
    }

    void Update()
    {
        if (_currentMovement != Vector3.zero)
        {
            // Does nothing while the direction is zero, so the clamp never snaps a resting hand.
            _transform.localPosition = ClampToLimits(_transform.localPosition + _currentMovement * Time.deltaTime * animationSpeed);
        }
    }

    Vector3 ClampToLimits(Vector3 position)
    {
        position.x = Mathf.Clamp(position.x, xLimits.x, xLimits.y);
        // Y is always forced back to the starting height, whatever the input.
        position.y = _originalPosition.y;
        position.z = Mathf.Clamp(position.z, zLimits.x, zLimits.y);

        // The two dead-zone checks together keep the hand out of the corner where x <
        // xDeadZoneLimit and z < zDeadZoneLimit. It can enter the z strip only while moving down
        // with x held fixed, and the x strip only while moving right with z held fixed.
        if (position.z < zDeadZoneLimit)
        {
            if (_currentMovement.z < 0f)
            {
                position.x = _transform.localPosition.x;
            }
            else
            {
                // Example with both dead-zone limits at 0: a hand at z = -1 whose z movement is
                // not negative is stopped at x = 0 when moving right.
                position.x = Mathf.Clamp(position.x, xDeadZoneLimit, xLimits.y);
            }
        }

        if (position.x < xDeadZoneLimit)
        {
            if (_currentMovement.x < 0f)
            {
                // Moving right into the x strip freezes z at its current value.
                position.z = _transform.localPosition.z;
            }
            else
            {
                position.z = Mathf.Clamp(position.z, zDeadZoneLimit, zLimits.y);
            }
        }

        return position;
    }
}
