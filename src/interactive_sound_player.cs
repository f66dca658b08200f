/*
 * Plays the fire, spotted or barrel-shot clip once through this object's AudioSource; PlayOneShot
 * lets several shots overlap instead of cutting each other off.
 */
using UnityEngine;

public class interactive_sound_player : MonoBehaviour {

	public AudioClip fire_sound;
	public AudioClip you_spotted_sound;
	public AudioClip barrel_shot_clip;
	
	public void play_fire_sound (){
		GetComponent<AudioSource>().PlayOneShot(fire_sound);
	}
	
	public void play_you_spotted (){
		GetComponent<AudioSource>().PlayOneShot(you_spotted_sound);
	}
	
	public void barrel_shot_sound (){
		GetComponent<AudioSource>().PlayOneShot(barrel_shot_clip);
	}

}
