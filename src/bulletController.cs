/*
 * Moves a bullet horizontally at speed, setting only the horizontal velocity each frame. The
 * direction is reversed when the player's x scale is negative at spawn, and the bullet is
 * destroyed on entering any trigger.
 */
using UnityEngine;

public class bulletController : MonoBehaviour {

    public float speed;
    public PlayerController player;

	// Use this for initialization
	void Start () {
        player = FindObjectOfType<PlayerController>();
        if (player.transform.localScale.x < 0)
        {
            speed = -speed;
        }
	}
	
	// Update is called once per frame
	void Update () {
        GetComponent<Rigidbody2D>().velocity = new Vector2(speed, GetComponent<Rigidbody2D>().velocity.y);
	}
    void OnTriggerEnter2D(Collider2D other) {
        Destroy(this.gameObject);
    }
}
