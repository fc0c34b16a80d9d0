/*
 * Plays the attached AudioSource when a trigger contact begins while this body moves faster than
 * speed.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Collider))]

public class SoundBox : MonoBehaviour {
  public float speed = 10f;
  void OnTriggerEnter (Collider collider) {
    // Strictly faster is required, so moving at exactly speed stays silent.
    if (speed < rigidbody.velocity.magnitude)
    {
      audio.Play();
    }
  }
}
