/*
 * Draws a Main Menu button below screen center on each GUI pass and loads the MainMenu scene when
 * it is clicked.
 */
using UnityEngine;

public class AfterLevel3Story : MonoBehaviour
{

	public void OnGUI()
    {
        Debug.Log("Showing Level3 Story Screen");
        if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 100, 200, 50), "Main Menu"))
        {
            Application.LoadLevel("MainMenu");
		}
    }
}
