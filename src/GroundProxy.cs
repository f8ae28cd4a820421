/*
 * Pushes any colliding 2D rigidbody upward with a fixed force of 200 on contact.
 */
using UnityEngine;

public class GroundProxy : MonoBehaviour {
	private const float SPEED = 200;
	
	private void OnCollisionEnter2D(Collision2D collision) {
		Rigidbody2D rig = collision.gameObject.GetComponent<Rigidbody2D>();
		rig.AddForce(new Vector2(0, SPEED));
	}
}
