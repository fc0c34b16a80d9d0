/*
 * While front is held, adds torque along axis in local space each frame, and the reversed torque
 * while back is held; holding both cancels out.
 */
using UnityEngine;

[RequireComponent (typeof (HingeJoint))]
public class SpinController : MonoBehaviour
{
    public KeyCode front     = KeyCode.RightArrow;
    public KeyCode back      = KeyCode.LeftArrow;
    public Vector3 axis      = new Vector3(-30.0f, 0.0f, 0.0f);

    private
    void Update()
    {
        if (Input.GetKey (front)) {
            rigidbody.AddRelativeTorque(axis * 1.0f);
        }
        if (Input.GetKey (back)) {
            rigidbody.AddRelativeTorque(axis * -1.0f);
        }
    }
}
