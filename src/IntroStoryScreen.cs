/*
 * Draws a Continue button below screen center on each GUI pass and loads the Level1 scene when it
 * is clicked.
 */
using UnityEngine;

public class IntroStoryScreen : MonoBehaviour
{

	public void OnGUI()
    {
        Debug.Log("Showing Intro Story Screen");
        if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 100, 200, 50), "Continue..."))
        {
            Application.LoadLevel("Level1");
		}
    }
}
