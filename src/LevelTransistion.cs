/*
 * Shows the story text in a large button at screen center, with a PLAY button below center that
 * loads the Level1 scene when it is clicked.
 */
using UnityEngine;

public class LevelTransistion : MonoBehaviour
{

	public void OnGUI()
    {
        Debug.Log("Showing Title Screen");
        // The click result of this button is ignored, so pressing the story text does nothing. Its
        // 500 by 1000 rect starts at screen center and extends right and down from there.
        GUI.Button(new Rect(Screen.width / 2, Screen.height / 2, 500, 1000),"Henry O’Hulahan is an astronaut from the planet Scribblez. His planet is in dire need of resources. On his way back from gathering resources he is hit by an asteroid and crash lands on a nearby planet, Bledger.  He ejected from his ship last minute and now is many miles away from it. Looking ahead he sees aliens and weird space gems. He knows because of his Space Training to kill the aliens and collect weird glowin objects. He also has to hurry and make it back to his ship before all his oxygen runs out. That was one of the most important parts of Space Training. Hustle Henry!!!!!!");
		if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 100, 200, 50), "PLAY"))
        {
            Application.LoadLevel("Level1");
		}
    }
}
