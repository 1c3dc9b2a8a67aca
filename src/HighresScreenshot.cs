/*
 * Saves a screenshot at three times screen resolution when H is pressed, named with the current
 * file time so each capture gets its own file.
 */
using UnityEngine; 

public class HighresScreenshot : MonoBehaviour {	
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.H))
        {
            ScreenCapture.CaptureScreenshot("Blocky_Gate_" + System.DateTime.Now.ToFileTime() + ".png", 3);
        }
    }
}
