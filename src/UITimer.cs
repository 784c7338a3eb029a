using UnityEngine;

using UnityEngine.UI;

public class UITimer : MonoBehaviour {

	public Text timerText;

	private int timerInt;
	public float timeLeft = 60;

	// Use this for initialization
	void Start () {

	}

	public void TimeIncrement() {
		timeLeft += 10f;
	}
	
	// Update is called once per frame
	void Update () {
		timeLeft -= Time.deltaTime;
		// The cast truncates, so 59.9 displays as 59.
		timerInt = (int)timeLeft;
		timerText.text = timerInt.ToString ();

		// Running out of time restarts the current level.
		if (timeLeft < 0) {
			Application.LoadLevel(Application.loadedLevel);
		}
	}
}
