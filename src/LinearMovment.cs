/*
 * Moves this object by the part of the target's per-frame displacement that lies along axis, so it
 * follows the target on that one line only.
 */
using UnityEngine;

public class LinearMovment : MonoBehaviour
{
    public Transform target;
    public Vector3 axis;
    private Vector3 before;

    private
    void Start()
    {
        before = target.position;
    }

    private
    void LateUpdate()
    {
        Vector3 diff = axis.normalized * Vector3.Dot(axis.normalized, target.position - before);
        // NaN fails both comparisons, so a non-finite step is skipped.
        if (float.MinValue < diff.magnitude && diff.magnitude < float.MaxValue) {
            transform.position += diff;
        }
        before = target.position;
    }
}
