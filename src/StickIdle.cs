/*
 * Tilts the arcade stick model toward the pose asked for by stickMove: left 20 degrees, right -20,
 * idle 0. Each fixed step the angle moves 320 degrees per second toward that target and is clamped
 * to plus or minus 20.
 */
using UnityEngine;

public class StickIdle : MonoBehaviour
{
	
	public GameObject ArcadeStick;
	
	//stick animation
	public enum direction
	{
		idle,
		left,
		right
	}
	
	public float stickRotation = 0;
	private float stickAngle;
	private float stickDisplayAngle;
	public direction stickMove = direction.idle;

	
	void FixedUpdate ()
	{
		//process movement requests
		if (stickMove == direction.left) {
			stickRotation = 20;
		}
		if (stickMove == direction.right) {
			stickRotation = -20;
		}
		if (stickMove == direction.idle) {
			stickRotation = 0;
		}
		
		if (stickAngle < stickRotation) {
			stickAngle += Time.deltaTime * 320f;
			if (stickAngle > 20) {
				stickAngle = 20;
			}
		}
		
		if (stickAngle > stickRotation) {
			stickAngle -= Time.deltaTime * 320f;
			if (stickAngle < -20) {
				stickAngle = -20;
			}
		}
		
		// Angles within 3 degrees of centre show as 0. For example, at a step of 0.02 s the angle
		// returns 20, 13.6, 7.2, 0.8, and 0.8 is displayed upright.
		if ((stickAngle > -3) && (stickAngle < 3)) {
			stickDisplayAngle = 0;
		} else {
			stickDisplayAngle = stickAngle;
		}
		
		ArcadeStick.transform.localEulerAngles = new Vector3 (-45, -90, stickDisplayAngle);
	}
}
