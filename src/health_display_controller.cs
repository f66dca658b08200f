/*
 * Writes the given health number as text into this object's Text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class health_display_controller : MonoBehaviour {

	public void change_health ( int health ){
		GetComponent<Text>().text = health.ToString();
	}

}
