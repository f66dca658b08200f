/*
 * Spins its object about the vertical axis at 90 degrees per second of scaled time.
 */
using UnityEngine;

public class rotate : MonoBehaviour {

	float speed = 90f;
	
	void Update (){
		transform.Rotate(0f, speed * Time.deltaTime, 0f);
	}

}
