/*
 * Button handler that stops the bat by setting its direction to idle.
 */
using UnityEngine;

public class BatIdle : MonoBehaviour
{
	
	private Bat bat;
	
	void Start ()
	{
		bat = GameObject.FindGameObjectWithTag ("bat").GetComponent<Bat> ();
	}
	
	public void Press ()
	{
		bat.direction = Bat.move.idle;
	}
}
