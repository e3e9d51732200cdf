/*
 * Draws a "+" crosshair at the centre of the screen with IMGUI. Disabling the component on pause
 * stops OnGUI from running, which hides the crosshair.
 */
using UnityEngine;

public class GameGUI : MonoBehaviour 
{

    void OnResume() {
        enabled = true;
    }

    void OnPause() {
        enabled = false;
    }

    void OnGUI()
    {
        Vector2 size = GUI.skin.label.CalcSize(new GUIContent("+"));
        // Setting center moves the rect but keeps the measured label size.
        GUI.Label(new Rect(0f, 0f, size.x, size.y)
        {
            center = new Vector2(Screen.width, Screen.height) / 2f
        }, "+");
    }
}
