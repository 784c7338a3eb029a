using UnityEngine;

public class Camera : MonoBehaviour {

	public Transform player;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Follows the player every frame, 3 units ahead and 1 up. A z of -10 keeps the camera in
        // front of the sprites.
        transform.position = new Vector3(player.position.x + 3, player.position.y + 1, -10);
	}
}
