/*
 * Brick that loses hits for each damage dealt; below one, or when forced, it adds its points to
 * the score and is removed.
 */
using UnityEngine;

public class Brick : MonoBehaviour
{
	
	public int hits = 1;
	public int points = 100;
	private Score ScoreInfo;
	
	void Start ()
	{
		ScoreInfo = GameObject.Find ("Score").GetComponent<Score> ();
	}
	
	// the hits dealt, or broken at once
	public void Hit (int damage, bool destroy)
	{
		hits -= damage;
		if (hits < 1 || destroy) {
			ScoreInfo.score += points;
			Destroy (gameObject);
		}
	}
}
