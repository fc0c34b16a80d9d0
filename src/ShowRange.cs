/*
 * Shows the target's distance from anchor along direction. Once the target is loose and stopped,
 * it plays the end animation, inserts the distance into the PlayerPrefs ranking and loads the
 * result scene.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
[RequireComponent (typeof (GUIText))]
public class ShowRange : MonoBehaviour {
    public Vector3 direction;
    public Transform anchor;
    public Transform target;
    public float fontSize;
    public string endAnimation;
    private bool stopped;

    private
    void Start() {
       direction.Normalize();
       fontSize = guiText.fontSize;
    }

    private
    void Update() {

        double length = Vector3.Dot(direction, target.position - anchor.position);
        guiText.text = string.Format("{0:0.00}M", length);
        guiText.fontSize = (int)fontSize;

        // The stop test runs only once the target carries no Joint.
        if (target.GetComponent(typeof(Joint)) == null) {
            // Speed under 0.01 counts as stopped; the round ends once.
            if (!stopped && Mathf.FloorToInt(target.rigidbody.velocity.magnitude * Mathf.Pow(10, 2)) <= 0) {
                stopped = true;
                animation.Play ();
                StartCoroutine(ShiftResult());
            }
        }
    }

    public
    IEnumerator ShiftResult() {
        yield return new WaitForSeconds(5);

        float rangeFloat = Vector3.Dot(direction, target.position - anchor.position);

        int rank = ResultManager.MAX_RANKING;
        bool first = true;
        for (int i = 0; i < ResultManager.MAX_RANKING; i++) {
            float before = PlayerPrefs.GetFloat("Player" + i);
            // Inserts into a descending list: from the first smaller slot, each slot takes the
            // carried value and passes its old one down. With 5, 3, 1 stored and 4 new, slots 1 to
            // 3 become 4, 3, 1 and rank is 1. Missing slots read as 0, so a distance of zero or
            // less never enters.
            if (before < rangeFloat) {
                if (first) {
                    rank = i;
                    first = false;
                }
                PlayerPrefs.SetFloat("Player" + i, rangeFloat);
                rangeFloat = before;
            }
        }
        PlayerPrefs.Save();

        PlayerPrefs.SetInt("NewScore", rank);

        Application.LoadLevel("result");
    }

}
