/*
 * Keeps this object at the offset from the target it had at Start, moving with the target each
 * frame.
 */
using UnityEngine;

public class Pursuer : MonoBehaviour
{
    public Transform target;
    private Vector3 range;

    public
    void Start()
    {
        range = transform.position - target.position;
    }

    private
    void LateUpdate()
    {
        transform.position = target.position + range;
    }
}
