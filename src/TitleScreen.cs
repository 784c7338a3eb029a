/*
 * Draws a credits label as a button whose click is ignored, and below it a PLAY button that loads
 * the IntroStory scene when it is clicked.
 */
using UnityEngine;

public class TitleScreen : MonoBehaviour
{

	public void OnGUI()
    {
        Debug.Log("Showing Title Screen");
        GUI.Button(new Rect(Screen.width / 2 - 125, Screen.height / 2+50, 250, 40), "By Alex Carter and Jordan Reyes");
        if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 100, 200, 50), "PLAY"))
        {
            Application.LoadLevel("IntroStory");
		}
    }
}
