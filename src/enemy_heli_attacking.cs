/*
 * Fires at the player from a helicopter once enabled. Awake disables the component, so nothing
 * fires until enable_attacking turns it on; then Update keeps one Shoot coroutine in flight, each
 * waiting 0.5 to 1 second before spawning a bullet aimed near the camera.
 */
using UnityEngine;
using System.Collections;

public class enemy_heli_attacking : MonoBehaviour {
	
	public GameObject bullet_prefab;
	public GameObject muzzle;
	public Transform bullet_fire_pos;
	Transform cam_transform;
	bool can_shoot= true;
	int bullet_count =0;
	Transform target_transform;
	Transform player_transform;
	interactive_sound_player sound_manager;
	
	void Awake (){
		enabled =false;
	}
	
	
	void  Start (){
		player_transform = GameObject.FindGameObjectWithTag("Player").transform;
		cam_transform = Camera.main.transform;
		
		sound_manager = GameObject.FindGameObjectWithTag("interactive_sound").GetComponent<interactive_sound_player>();
	}
	
	
	void  Update (){
		// can_shoot stays false until Shoot finishes, so only one wait-and-fire cycle runs at a
		// time.
		if (can_shoot) {
			can_shoot = false;
			StartCoroutine("Shoot");
		}
	}
	
	IEnumerator  Shoot (){
		
		float random_wait_time = Random.RandomRange(0.5f,1f);
		
		yield return new WaitForSeconds(random_wait_time);
		
		muzzle.SetActive(true);
		find_player_and_camera ();
		heli_Attack ();
		can_shoot = true;
		
	}
		
	
	void  find_player_and_camera (){
		player_transform = GameObject.FindGameObjectWithTag("Player").transform;
		cam_transform = Camera.main.transform;
	}
	
	public void  heli_Attack (){
		
		GameObject bullet = Instantiate (bullet_prefab, bullet_fire_pos.position, Quaternion.identity);
		enemy_bullet_mover bullet_mover_scr = bullet.GetComponent<enemy_bullet_mover>();
	
		sound_manager.play_fire_sound();
		// The int overload of Random.Range excludes its max, so x is offset by -2 to 1; y by -1.5
		// to 0.5.
		bullet_mover_scr.target = new Vector3( (cam_transform.position.x + Random.Range(-2,2)),( cam_transform.position.y +Random.Range(-1.5f,0.5f)), cam_transform.position.z );
		bullet_count++;
		
		// Every fifth bullet (counts 5, 10, ...) aims at the player's position instead.
		if (bullet_count % 5 == 0) {
			bullet_mover_scr.target   = player_transform.position;
		}	
	}

}
