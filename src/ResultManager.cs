/*
 * Draws the ten-slot ranking board from PlayerPrefs, marks the entry ShowRange just recorded in
 * red, and offers a button back to the title scene.
 */
using UnityEngine;

public class ResultManager : MonoBehaviour
{
    public Rect back;
    public GUISkin skin;
    public int x;
    public int y;
    public int width;
    public int height;
    public static readonly int MAX_RANKING = 10;

    private int newScore;

    private
    void Start()
    {
        // The default of MAX_RANKING lies outside the 0 to 9 rows, so with no new score no row
        // turns red. Deleting the key stops later visits from highlighting again.
        newScore = PlayerPrefs.GetInt("NewScore", MAX_RANKING);
        PlayerPrefs.DeleteKey("NewScore");

        Debug.Log("Rank:" + newScore);
    }

    void OnGUI()
    {
        // Ready GUI
        GUI.skin = skin;
        // Scales a 1024x768 layout to the current screen size.
        GUI.matrix = Matrix4x4.TRS(
            Vector3.zero, 
            Quaternion.identity, 
            new Vector3(Screen.width / 1024f, Screen.height / 768f, 1)
            );

        // Write list
        Rect rect = new Rect(x, y, width, height);
        for(int i = 0; i < MAX_RANKING; i++) {
            GUIStyle style = new GUIStyle(skin.label);
            if (i == newScore) {
                style.normal.textColor = Color.red;
            }
            GUI.Label(rect, string.Format("Rank{0:0}:{1:0.00}M", i + 1, PlayerPrefs.GetFloat("Player" + i)), style);
            rect.y += rect.height;
        }

        // Back title
        if (GUI.Button(back, "Back to Title")) {
            Application.LoadLevel("title");
        }
    }
}
