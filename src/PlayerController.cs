/*
 * Drives the player: keyboard movement, jumping while a ground-check circle touches ground layers,
 * shooting a bullet prefab, losing health on enemy contact, and pickups that add time, health,
 * higher jumps or a slower enemy. Timed power-ups record the countdown of the UITimer on
 * timerGameObject when they are taken. Update undoes each effect once that countdown has fallen 10
 * seconds below the recorded value. Walking past x = 36 loads the story scene for the current
 * level, and losing all health reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PlayerController : MonoBehaviour
{

	public float Speed;
	public float jumpHeight;
	private Animator anim;
    private bool facingRight = true;
	private bool grounded = true;
	public Transform groundCheck;
	private float groundRadius = 0.2f;
	public LayerMask whatIsGround;
	public Transform shooterLocation;
	public GameObject regularBullet;
    public Text healthText;
	public float actualTimer;
	private GameObject timerGO;
	private GameObject enemyGO;
	public int startKills;
	public int currentKills;


	public int maxHealth = 3;
	public int currentHealth;

	/// <summary>
	/// Zero means the effect is off. Any other value is the timer's timeLeft when the power-up was
	/// last taken.
	/// </summary>
	public float highJumpStartTime = 0.0f;
	public float slowTimeStartTime = 0.0f;

	/// <summary>
	/// Indexed by SoundController: 0 jump, 1 enemy hit, 2 high jump, 3 oxygen, 4 health. At least
	/// five clips are needed.
	/// </summary>
	public AudioClip[] audioclips;

	// Use this for initialization
	void Start ()
	{
		// Both Find calls need objects with exactly these names. SlowTime affects only the one enemy
		// called blob1.
		timerGO = GameObject.Find ("timerGameObject");
		enemyGO = GameObject.Find ("blob1");


		currentKills = startKills;
		anim = GetComponent<Animator> ();

        currentHealth = maxHealth;
        healthText.text = maxHealth.ToString();
    }
    // Update is called once per frame
    void Update()
    {
        // Read every frame so the power-up checks below compare against the current countdown.
        actualTimer = timerGO.GetComponent<UITimer>().timeLeft;
		// Example: a boost taken at timeLeft 45 ends when timeLeft reaches 35. Oxygen pickups add
		// 10 seconds to the countdown and so push that end later.
		if (actualTimer <= (highJumpStartTime - 10) && highJumpStartTime != 0) {
			Debug.Log ("jump HALVED");
			highJumpStartTime = 0;
			jumpHeight = jumpHeight /2;
		}

		// Doubling undoes the halving done at pickup, restoring blob1's speed.
		if (actualTimer <= (slowTimeStartTime - 10) && slowTimeStartTime != 0) {
			Debug.Log ("time speed REINCREASED");
			slowTimeStartTime = 0;
			enemyGO.GetComponent<EnemyMovement> ().moveSpeed = enemyGO.GetComponent<EnemyMovement> ().moveSpeed * 2;
		}

		// At or left of x = -34 the player is pushed 1 unit right each frame, which works as a
		// left boundary.
		if (this.transform.position.x <= -34) {
			this.transform.position = new Vector3 (this.transform.position.x + 1, this.transform.position.y, this.transform.position.z);

		}

		// The three scene checks are independent, so in any other scene the only effect is the
		// 1-unit push back to the left.
		if (this.transform.position.x >= 36) {
			if (Application.loadedLevelName == "Level1") {
				Application.LoadLevel ("StoryAfterLevel1");
			}
			if (Application.loadedLevelName == "Level2") {
				Application.LoadLevel ("StoryAfterLevel2");
			}
			if (Application.loadedLevelName == "Level3") {
				Application.LoadLevel ("StoryAfterLevel3");
			}
			this.transform.position = new Vector3 (this.transform.position.x - 1, this.transform.position.y, this.transform.position.z);
		}

		// True when any collider on a whatIsGround layer lies within 0.2 units of groundCheck. A
		// jump needs this.
		grounded = Physics2D.OverlapCircle (groundCheck.position, groundRadius, whatIsGround);

		// The axis value only sets facing and the Speed animator parameter. Actual movement below
		// reads the A and D keys directly, at Speed units per second.
		float move = Input.GetAxis ("Horizontal");

		if (move > 0 && !facingRight) {
			Flip ();
		} else if (move < 0 && facingRight) {
			Flip ();
		}
		if (Input.GetKey (KeyCode.D)) {
			transform.position += new Vector3 (Speed * Time.deltaTime, 0, 0);
		}
		if (Input.GetKey (KeyCode.A)) {
			transform.position -= new Vector3 (Speed * Time.deltaTime, 0, 0);
		}  
		// An impulse changes velocity at once by jumpHeight divided by mass, so a doubled
		// jumpHeight doubles the upward kick.
		if (Input.GetKeyDown (KeyCode.Space) && grounded) {
			GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0, jumpHeight), ForceMode2D.Impulse);
			SoundController (0);
		}
		if (Input.GetKeyDown (KeyCode.Return)) {
			// bulletController picks the bullet's direction from the sign of this object's x
			// scale, which Flip sets.
			Instantiate (regularBullet, shooterLocation.position, shooterLocation.rotation);
		}
		anim.SetFloat("Speed", Mathf.Abs(move));
    }
    private void Flip ()
    {
        facingRight = !facingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }
	// Collision
	void OnCollisionEnter2D (Collision2D coll)
	{
        // Each enemy contact costs 1 health, reloads the scene below 1, and knocks the player 2
        // units away from the facing direction and 1 unit up.
        if(coll.gameObject.tag == "Enemy")
        {
			SoundController (1);
            currentHealth--;
            if(currentHealth < 1)
            {
                Death();
            }
            if (facingRight == true)
            {
				this.transform.position = new Vector3(transform.position.x-2, transform.position.y + 1, transform.position.z);
            }
            if (facingRight == false)
            {
				this.transform.position = new Vector3(transform.position.x+2, transform.position.y + 1, transform.position.z);
            }
            healthText.text = currentHealth.ToString();

        }
    }
	void OnTriggerEnter2D (Collider2D other)
	{
		Debug.Log ("Player-Object Collision");
		//oxygen
		if (other.tag == "Oxygen") {
			Debug.Log ("Player-Oxygen Collision");
			SoundController (3);
			timerGO.GetComponent<UITimer> ().timeLeft += 10;
			Debug.Log ("TIME INCREMENTED");

			Destroy (other.gameObject);
		}
		//health
		if (other.tag == "Health") {
			Debug.Log ("Player-Health Collision");
			// At 3 or more health the pickup is left in place, so it can still be collected later.
			if (currentHealth < 3) {
				SoundController (4);
				currentHealth++;
				healthText.text = currentHealth.ToString ();
				Debug.Log ("health INCREMENTED");

				Destroy (other.gameObject);
			} 
		}
		//highjump
		if (other.tag == "HighJump") {
			SoundController (2);
			Debug.Log ("Player-HighJump Collision");
			// A pickup while the effect is active only renews it.
			if (highJumpStartTime == 0) {
				jumpHeight = jumpHeight *2;
				Debug.Log ("jump DOUBLED");
			}

			Destroy (other.gameObject);

			// Example: a boost taken at 45 and taken again at 40 now ends at 30 instead of 35.
			highJumpStartTime = timerGO.GetComponent<UITimer>().timeLeft;
		}
		//slowtime
		if (other.tag == "SlowTime") {
			Debug.Log ("Player-SlowTime Collision");
			// This adds half of one frame's delta time once. The timer's countdown rate is not
			// changed.
			timerGO.GetComponent<UITimer> ().timeLeft += Time.deltaTime/2;
			Debug.Log ("time SLOWED");

			Destroy (other.gameObject);
			// Halves only blob1's speed, unless already halved. Update doubles it back 10 timer seconds later.
			if (slowTimeStartTime == 0) {
				enemyGO.GetComponent<EnemyMovement> ().moveSpeed = enemyGO.GetComponent<EnemyMovement> ().moveSpeed / 2;
			}
			slowTimeStartTime = timerGO.GetComponent<UITimer>().timeLeft;

		}
	}

    /// <summary>
    /// Reloading the current scene restarts the level, and Start sets health and kills again.
    /// </summary>
    private void Death()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
	/// <summary>
	/// Assigning the clip replaces any sound still playing on this object's AudioSource. An index
	/// outside audioclips throws.
	/// </summary>
	private void SoundController(int soundNum)
	{
		AudioSource audio = GetComponent<AudioSource>();
		audio.clip = audioclips[soundNum];
		audio.Play();
	}
}
