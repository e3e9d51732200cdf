/*
 * Handles pause and cursor state for the scene. The instance is found lazily with FindObjectOfType
 * and cached. Pause is not stored anywhere: it is worked out from Time.timeScale. Escape sends
 * OnPause or OnResume to every component on this GameObject, including this one. Tab frees the
 * cursor.
 */
using ControlFreak2;
using UnityEngine;

public class GUIManager : MonoBehaviour {
    
    private static GUIManager _guiManager;
    public static GUIManager guimanager
    {
        get {
            if (_guiManager == null)
            {
                _guiManager = (GUIManager)FindObjectOfType(typeof(GUIManager));
            }
            
            return _guiManager;
        }
    }

    public static bool IsPause {
        get {
            // OnPause sets the scale to 0.0001 rather than 0, and this 0.1 threshold still counts
            // that as paused.
            return Time.timeScale <= 0.1f;
        }
    }
    
    public static bool IsPlaying {
        get {
            return !IsPause;
        }
    }

    // Use this for initialization
    void Start () {
        CFCursor.visible = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (CF2Input.GetKeyDown(KeyCode.Tab))
        {
            CFCursor.visible = true;
            CFScreen.lockCursor = false;
        }
        if (CF2Input.GetKeyDown(KeyCode.Escape))
        {
            if (IsPause)
            {
                // DontRequireReceiver keeps the call from failing when a component on this
                // GameObject has no handler.
                SendMessage("OnResume", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                SendMessage("OnPause", SendMessageOptions.DontRequireReceiver);
            }

        }
        // While the cursor is hidden it is locked again every frame, so an unlock only lasts as
        // long as the cursor stays visible.
        if (!CFCursor.visible)
        {
            CFScreen.lockCursor = true;
        }
    }

    void OnResume()
    {
        CFCursor.visible = false;
        CFScreen.lockCursor = true;
        Time.timeScale = 1;
    }

    void OnPause()
    {
        CFCursor.visible = true;
        CFScreen.lockCursor = false;
        Time.timeScale = 0.0001f;
    }
}
