/*
 * Copies the shared soldier kill count into this object's Text on each call.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameGUI : MonoBehaviour {

	public void update_soldier_killed (){
		GetComponent<Text>().text = GameManager.soldier_killed.ToString();
	}

}
