/*
 * On start_firing, turns itself off and turns on enemy_attacking_1, if present.
 */
using UnityEngine;

public class enemy_movement1 : MonoBehaviour {

	public void start_firing (){
		this.enabled =false;
		if (GetComponent<enemy_attacking_1>() != null)
			GetComponent<enemy_attacking_1>().enabled =true;
	}

}
