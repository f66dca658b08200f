/*
 * Hides the assigned gun object; gun must be set before hide_gun runs.
 */
using UnityEngine;

public class gun_controller : MonoBehaviour {

	public GameObject gun;
	
	public void hide_gun (){
		gun.SetActive(false);
	}

}
