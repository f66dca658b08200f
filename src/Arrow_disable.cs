/*
 * Hides the whole object this component sits on when disable_arrow is called.
 */
using UnityEngine;

public class Arrow_disable : MonoBehaviour {

	public void disable_arrow (){
		gameObject.SetActive(false);
	}

}
