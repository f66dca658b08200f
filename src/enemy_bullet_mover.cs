/*
 * Moves a bullet straight to its target at 40 units a second and destroys it on arrival.
 */
using UnityEngine;

public class enemy_bullet_mover : MonoBehaviour {

	public Vector3 target;
	float speed = 40f;
	
	void Update (){
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		if (Vector3.Distance(transform.position, target) == 0f)
			Destroy(gameObject);
	}

}
