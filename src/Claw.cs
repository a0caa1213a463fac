/*
 * Grabs the nearest box on the "MysteryBox" layer inside the claw's sphere collider and later puts
 * it back. Pick searches the overlap sphere, and AttachBox makes the chosen box kinematic, parents
 * it to the claw and snaps it to the claw's origin. Reset undoes this by moving the box to
 * spawnPoint under originalParent and turning its physics back on. AttachedBox holds the box
 * between these calls and is read by other code.
 */
using UnityEngine;

[RequireComponent (typeof(SphereCollider))]
public class Claw : MonoBehaviour
{
    public Transform AttachedBox { get; set; }

    public Transform originalParent;
    public Transform spawnPoint;

    SphereCollider _collider;

    void Awake()
    {
        _collider = GetComponent<SphereCollider>();
    }

    public void Reset()
    {
        // Does nothing when no box is attached, so calling it twice is harmless.
        if (AttachedBox != null)
        {
            AttachedBox.position = spawnPoint.position;
            AttachedBox.parent = originalParent;
            AttachedBox.localRotation = Quaternion.identity;
            AttachedBox.localScale = Vector3.one;

            // A box without a Rigidbody is still moved and detached; only the physics step is
            // skipped.
            Rigidbody rigidbody = AttachedBox.GetComponent<Rigidbody>();

            if (rigidbody != null)
            {
                rigidbody.isKinematic = false;
            }

            AttachedBox = null;
        }
    }

    public void Pick()
    {
        Transform closestBox = GetClosestBox();
        AttachBox(closestBox);
    }

    void AttachBox(Transform box)
    {
        if (box != null)
        {
            Rigidbody rigidbody = box.GetComponent<Rigidbody>();

            if (rigidbody != null)
            {
                // Makes the box kinematic so physics cannot pull it away while it is parented to
                // the claw.
                rigidbody.isKinematic = true;
            }

            box.parent = transform;
            box.localPosition = Vector3.zero;
            box.localRotation = Quaternion.identity;

            AttachedBox = box;
        }
    }

    Transform GetClosestBox()
    {
        Vector3 center = _collider.transform.position + _collider.center;
        Collider[] colliders = Physics.OverlapSphere(center, _collider.radius);
        int boxLayer = LayerMask.NameToLayer("MysteryBox");
        Transform closestBox = null;
        float closestDistance = float.MaxValue;
        float distance;

        foreach (Collider col in colliders)
        {
            // Measures to each collider's transform origin, not to its nearest surface point.
            distance = Vector3.Distance(center, col.transform.position);

            // Colliders on other layers are skipped. With equal distances the first box found
            // wins, because the test is strictly less-than.
            if (col.gameObject.layer == boxLayer && distance < closestDistance)
            {
                closestDistance = distance;
                closestBox = col.transform;
            }
        }

        return closestBox;
    }
}
