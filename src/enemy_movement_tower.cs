/*
 * start_action disables this component and enables enemy_attacking_1 on the same object, if
 * present.
 */
using UnityEngine;

public class enemy_movement_tower : MonoBehaviour {

	public void start_action (){
		this.enabled =false;
		if (GetComponent<enemy_attacking_1>() != null)
			GetComponent<enemy_attacking_1>().enabled =true;
	}

}
