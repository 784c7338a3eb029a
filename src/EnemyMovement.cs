/*
 * Patrols an enemy back and forth by counting frames, keeping the body's vertical velocity and
 * setting only the horizontal part each frame. It moves at moveSpeed while the counter is at most
 * 200, then at -moveSpeed, and mirrors its sprite at each turn.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour {

    public float moveSpeed;
    public float initialX;
    private float counter;
    private bool facingRight;
    // Use this for initialization
    void Start () {
        initialX = transform.position.x;
    }

	// Update is called once per frame
	void Update () {
        GetComponent<Rigidbody2D>().velocity = new Vector2(moveSpeed, GetComponent<Rigidbody2D>().velocity.y);
        // Trace: after the reset to 0 the counter is incremented to 1, so each later cycle runs
        // frames 1 to 200 forward and 201 to 400 back. The distance covered depends on frame rate,
        // not time.
        if(counter > 200)
        {
            if(counter == 201)
            {
                Flip();
            }
            GetComponent<Rigidbody2D>().velocity = new Vector2(-moveSpeed, GetComponent<Rigidbody2D>().velocity.y);
            if(counter == 400)
            {
                Flip();
                counter = 0;
            }
		}
        counter++;
    }
    private void Flip()
    {
        facingRight = !facingRight;
        Vector3 theScale = transform.localScale;
        // Negating the x scale mirrors the sprite without changing its size.
        theScale.x *= -1;
        transform.localScale = theScale;
    }
}
