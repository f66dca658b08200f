/*
 * Plays a slow-motion kill cue: start_the_effect shows the fade object, turns the player toward
 * the enemy, disables MouseLook and sets timeScale to 0.2, then a coroutine polls each frame until
 * the fade's incrementStep reaches 1 and messages the enemy's root to start killing the player and
 * the player to hide its gun.
 */
using UnityEngine;
using System.Collections;

public class enemy_effect_controller : MonoBehaviour {
	
	public GameObject fade_in_object;
	GameObject player_obj;
	MouseLook touch_script;
	curve_fadeout_image fade_inout_script;
	Animation enemy_anim;
	  
	void  Start (){
		player_obj = GameObject.FindGameObjectWithTag("Player");
		touch_script = player_obj.GetComponent<MouseLook>();
		fade_inout_script = fade_in_object.GetComponent<curve_fadeout_image>();
	}
	
	
	void  Update (){
	
	}
	
	/// <summary>
	/// Start must have run first, since player_obj and touch_script are filled there.
	/// </summary>
	public void  start_the_effect ( Animation anim_received  ){

		enemy_anim = anim_received;
		fade_in_object.SetActive(true);
		player_obj.transform.LookAt( enemy_anim.transform.position );
		touch_script.enabled = false;
		Time.timeScale = 0.2f;
		
		StartCoroutine(Wait_for_effect_disable());
	
	}
	
	IEnumerator  Wait_for_effect_disable (){
		
		while (fade_inout_script.incrementStep < 1)
		{
				yield return null;
		}
		
		enemy_anim.transform.root.gameObject.SendMessage("start_killing_player");
		player_obj.SendMessage("hide_gun");
	}
	
	void  OnDisable (){
		StopAllCoroutines();
	}
	
	void  OnDestroy (){
		StopAllCoroutines();
	}
	  
}
