/*
 * Draws the title menu on a 1024x768 layout scaled to the screen. Its buttons load the play or
 * ranking scene, and outside the web players a button quits.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TitleManager : MonoBehaviour
{
    public GUISkin skin;
    public Rect start;
    public Rect quit;
    public Rect load;
    public Rect ranking;

    private bool loading;

    private
    void OnGUI()
    {
        GUI.skin = skin;
        GUI.matrix = Matrix4x4.TRS(
            Vector3.zero, 
            Quaternion.identity, 
            new Vector3(Screen.width / 1024f, Screen.height / 768f, 1)
            );

        // After either load button is clicked, later GUI passes draw only the Loading label, so
        // the buttons can't be pressed again.
        if (loading) {
            GUI.Label(load, "Loading");
        }
        else {
        if (GUI.Button(start, "Start")) {
                loading = true;
                Application.LoadLevel("swing");
            }
            if (GUI.Button(ranking, "Ranking")) {
                loading = true;
                Application.LoadLevel("result");
            }
            if (Application.platform != RuntimePlatform.OSXWebPlayer && Application.platform != RuntimePlatform.WindowsWebPlayer) {
                if( GUI.Button(quit, "Quit")) {
                    Application.Quit();
                }
            }
        }
    }
}
