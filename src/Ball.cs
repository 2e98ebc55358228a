/*
 * Moves a ball over the x–z plane according to the game state it reads each frame from the
 * GameControl on "Camera". During startbat it sits 0.5 ahead of the bat. On the first playing
 * frame it gets its launch speed. Once it falls more than 1 behind the bat it is destroyed and a
 * life is lost. Trigger contacts steer it off the bat, reflect it off walls and bricks, and report
 * hits to bricks.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
	
	public float speed = 6f;
	/// <summary>
	/// set on the first playing frame so the launch velocity is applied once per ball, not every
	/// frame
	/// </summary>
	private bool launched;
	private GameObject batObj;
	private Rigidbody body;
	private GameControl Control;
	private Score ScoreInfo;
	
	void Start ()
	{
		Control = GameObject.Find ("Camera").GetComponent<GameControl> ();
		ScoreInfo = GameObject.Find ("Score").GetComponent<Score> ();
		batObj = GameObject.FindGameObjectWithTag ("bat");
		body = GetComponent<Rigidbody> ();
	}
	
	void Update ()
	{
		// rest on the bat until the game is launched
		if (Control.state == GameControl.gameState.startbat) {
			transform.position = batObj.transform.position + new Vector3 (0, 0, 0.5f);
		}
		if (Control.state == GameControl.gameState.playing && !launched) {
			launched = true;
			body.velocity = new Vector3 (0, 0, speed);
		}
		// lost past the bat
		if (transform.position.z < batObj.transform.position.z - 1f) {
			// Destroy takes effect at the end of the frame, so LoseLife below still runs
			Destroy (gameObject);
			ScoreInfo.LoseLife ();
		}
	}
	
	void OnTriggerEnter (Collider collision)
	{
		Bounds box = collision.bounds;
		Vector3 away = transform.position - box.center;
		if (collision.gameObject.tag == "bat") {
			// angled by where it meets the bat
			float x = Mathf.Clamp (away.x / box.extents.x, -1f, 1f) * speed * 0.7f;
			// z is chosen so the speed stays at speed; e.g. speed 6 at the bat's right edge clamps
			// to x 4.2, and z is the square root of 18.36, about 4.28
			body.velocity = new Vector3 (x, 0, Mathf.Sqrt (speed * speed - x * x));
		}
		if (collision.gameObject.tag == "wall" || collision.gameObject.tag == "indestructable" || collision.gameObject.tag == "brick") {
			// bounce off the side it meets
			if (Mathf.Abs (away.x) - box.extents.x > Mathf.Abs (away.z) - box.extents.z) {
				// taking the sign of away rather than negating keeps the component pointing away
				// from the box, even on a repeated contact
				body.velocity = new Vector3 (Mathf.Sign (away.x) * Mathf.Abs (body.velocity.x), 0, body.velocity.z);
			} else {
				body.velocity = new Vector3 (body.velocity.x, 0, Mathf.Sign (away.z) * Mathf.Abs (body.velocity.z));
			}
		}
		if (collision.gameObject.tag == "brick") {
			collision.gameObject.GetComponent<Brick> ().Hit (1, false);
		}
	}
}
