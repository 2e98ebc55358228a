/*
 * Button handler that moves the bat left while pressed and back to idle on release.
 */
using UnityEngine;

public class BatLeft : MonoBehaviour
{
	
	private Bat bat;
	
	void Start ()
	{
		bat = GameObject.FindGameObjectWithTag ("bat").GetComponent<Bat> ();
	}
	
	public void Press ()
	{
		bat.direction = Bat.move.left;
	}
	public void PressExit ()
	{
		bat.direction = Bat.move.idle;
	}
}
