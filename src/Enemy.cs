/*
 * Shows the kill count in a UI text and, when a trigger collider named Bullet(Clone) enters,
 * destroys this enemy and adds one to the kills kept on the object named Player.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour {

	public Text killText;
	private GameObject playerGO;

	// Use this for initialization
	void Start () {
		playerGO = GameObject.Find ("Player");
		killText.text = playerGO.GetComponent<PlayerController>().startKills.ToString();
	}


	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D (Collider2D other) {

		Debug.Log ("Enemy Collision");
		// Matching is by object name, so only an instantiated copy of a prefab named Bullet counts
		// as a hit.
		if(other.name == "Bullet(Clone)") {
			Debug.Log ("Enemy-Bullet Collision");
			Destroy (this.gameObject);
			playerGO.GetComponent<PlayerController> ().currentKills++;
			killText.text = playerGO.GetComponent<PlayerController>().currentKills.ToString();
		}
	}
}
