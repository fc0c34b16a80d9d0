/*
 * Turns this object toward the target but drops any offset along axis, so it only rotates within
 * the plane perpendicular to axis.
 */
using UnityEngine;

public class LinearRotation : MonoBehaviour
{
    public Transform target;
    public Vector3 axis;

    private
    void LateUpdate()
    {
        Vector3 from = target.position - transform.position;
        from -= axis.normalized * Vector3.Dot(axis.normalized, from);
        transform.LookAt(transform.position + from);
    }
}
