/*
 * Moves a laser shot at a fixed velocity of (-0.5, 0, 12) set once at start and removes it on
 * reaching a brick, an indestructable brick or a wall; brick hits call Hit(0, true), and both
 * brick kinds spawn a copy of the sound source at the shot's position.
 */
using UnityEngine;

public class Laser : MonoBehaviour {
	public AudioSource sfxBrix;

	void Start () {
		GetComponent<Rigidbody>().velocity = new Vector3(-0.5f,0f,12f);
	}

	void OnTriggerEnter(Collider collision) {
		if(collision.gameObject.tag == "brick"){
			Instantiate(sfxBrix, transform.position, Quaternion.identity);
			if(collision.gameObject != null) {
				collision.gameObject.GetComponent<Brick>().Hit(0,true);
				Destroy(gameObject);
			}
		}
		if(collision.gameObject.tag == "indestructable") {
			Instantiate(sfxBrix, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
		if(collision.gameObject.tag == "wall"){
			Destroy(gameObject);
		}
	}
}
