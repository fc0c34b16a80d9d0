/*
 * Swaps this physics object for an instance of the replace prefab when the jump key is pressed,
 * and hands the scene over to it. The copy spawns at this object's pose. Every LinearMovment,
 * LinearRotation and Pursuer, and one ShowRange, are then pointed at it. Its rigidbodies take this
 * body's physics settings and motion, and its transforms copy local rotations. This object then
 * destroys itself, so the followers go on tracking the copy.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Jumper : MonoBehaviour
{
    public KeyCode jump;
    public GameObject replace;

    private
    void Update()
    {
        // GetKey is true on every frame the key is held, but Destroy at the end removes this
        // object after the current frame, so the swap runs once.
        if (Input.GetKey (jump)) {
            // generate
            GameObject target = Instantiate(replace, transform.position, transform.rotation) as GameObject;

            // reconstruct
            LinearMovment[] movment = (LinearMovment[])FindObjectsOfType(typeof(LinearMovment));
            foreach (LinearMovment m in movment) {
                m.target = target.transform;
            }

            LinearRotation[] rotation = (LinearRotation[])FindObjectsOfType(typeof(LinearRotation));
            foreach (LinearRotation r in rotation) {
                r.target = target.transform;
            }

            Pursuer[] pursuer = (Pursuer[])FindObjectsOfType(typeof(Pursuer));
            foreach (Pursuer pur in pursuer) {
                pur.target = target.transform;
            }

            // Only one ShowRange is retargeted, the first one the lookup finds.
            ShowRange range = FindObjectOfType(typeof(ShowRange)) as ShowRange;
            range.target = target.transform;

            // re-set status
            Rigidbody[] bodys = target.GetComponentsInChildren<Rigidbody>();
            // Every rigidbody in the replacement, children included, receives the same values, so
            // each starts with this body's velocity and mass.
            foreach (Rigidbody body in bodys) {
                body.angularDrag = rigidbody.angularDrag;
                body.angularVelocity = rigidbody.angularVelocity;
                body.centerOfMass = rigidbody.centerOfMass;
                body.collisionDetectionMode = rigidbody.collisionDetectionMode;
                body.constraints = rigidbody.constraints;
                body.detectCollisions = rigidbody.detectCollisions;
                body.drag = rigidbody.drag;
                body.freezeRotation = rigidbody.freezeRotation;
                body.inertiaTensor = rigidbody.inertiaTensor;
                body.inertiaTensorRotation = rigidbody.inertiaTensorRotation;
                body.interpolation = rigidbody.interpolation;
                body.isKinematic = rigidbody.isKinematic;
                body.mass = rigidbody.mass;
                body.maxAngularVelocity = rigidbody.maxAngularVelocity;
                body.rotation = rigidbody.rotation;
                body.sleepAngularVelocity = rigidbody.sleepAngularVelocity;
                body.sleepVelocity = rigidbody.sleepVelocity;
                body.solverIterationCount = rigidbody.solverIterationCount;
                body.useConeFriction = rigidbody.useConeFriction;
                body.useGravity = rigidbody.useGravity;
                body.velocity = rigidbody.velocity;
            }

            // set rotation
            Transform[] origin = GetComponentsInChildren<Transform>();
            Transform[] copied = target.GetComponentsInChildren<Transform>();
            // Transforms are paired by their order in each hierarchy, root first, so the
            // replacement needs at least as many transforms laid out in the same order.
            for(int i = 0; i < origin.Length; i++) {
                copied[i].localRotation = origin[i].localRotation;
            }

            // destroy myself
            Destroy(gameObject);
        }
    }
}
