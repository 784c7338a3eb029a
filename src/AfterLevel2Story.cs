/*
 * Draws a Continue button below screen center on each GUI pass and loads the Level3 scene when it
 * is clicked.
 */
using UnityEngine;

public class AfterLevel2Story : MonoBehaviour
{

	public void OnGUI()
    {
        Debug.Log("Showing Level2 Story Screen");
        if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 100, 200, 50), "Continue..."))
        {
            Application.LoadLevel("Level3");
		}
    }
}
