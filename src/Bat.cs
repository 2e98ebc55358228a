/*
 * Slides the bat along x, clamped to ±limit, while the state is startbat or playing, following the
 * direction set by the button handlers. On resetbat it returns to its start, shows itself, drops
 * the laser and spawns a fresh ball. A caught capsule enables Shoot until the next reset.
 */
using UnityEngine;

public class Bat : MonoBehaviour
{
	
	public enum move
	{
		idle,
		left,
		right
	}
	
	public move direction = move.idle;
	public GameObject BallAsset;
	public GameObject LaserAsset;
	public float speed = 8f;
	public float limit = 3.5f;
	public bool laserBat;
	private Vector3 startPosition;
	private GameControl Control;
	
	void Start ()
	{
		Control = GameObject.Find ("Camera").GetComponent<GameControl> ();
		startPosition = transform.position;
	}
	
	void Update ()
	{
		if (Control.state == GameControl.gameState.resetbat) {
			transform.position = startPosition;
			GetComponent<Renderer> ().enabled = true;
			laserBat = false;
			Instantiate (BallAsset, transform.position + new Vector3 (0, 0, 0.5f), Quaternion.identity);
			// moving on to startbat makes the reset block run only once and lets the new ball
			// follow the bat
			Control.state = GameControl.gameState.startbat;
		}
		if (Control.state == GameControl.gameState.startbat || Control.state == GameControl.gameState.playing) {
			float step = 0f;
			if (direction == move.left) {
				step = -speed * Time.deltaTime;
			}
			if (direction == move.right) {
				step = speed * Time.deltaTime;
			}
			// e.g. speed 8 at 60 frames a second gives a step of about 0.13, and from x 3.4 a
			// right step clamps to 3.5
			transform.position = new Vector3 (Mathf.Clamp (transform.position.x + step, -limit, limit), transform.position.y, transform.position.z);
		}
	}
	
	public void Shoot ()
	{
		if (laserBat && Control.state == GameControl.gameState.playing) {
			Instantiate (LaserAsset, transform.position, Quaternion.identity);
		}
	}
	
	void OnTriggerEnter (Collider collision)
	{
		// a caught capsule makes a laser bat until the next reset
		if (collision.gameObject.tag == "capsule") {
			Destroy (collision.gameObject);
			laserBat = true;
		}
	}
}
