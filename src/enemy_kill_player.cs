/*
 * Starts the first Animation found on this object or its children.
 */
using UnityEngine;

public class enemy_kill_player : MonoBehaviour {

	public void start_killing_player (){
		GetComponentInChildren<Animation>().Play();
	}

}
