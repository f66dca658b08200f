/*
 * Flies an enemy helicopter and handles its damage. While can_look holds, Update faces the player
 * and moves toward the current waypoint, and on arrival a coroutine advances the index a frame
 * later. Each hit broadcasts the alert and lowers health, showing smoke under 21 and fire under
 * 11; below zero, drop_sequence stops attacking and steering, turns on gravity and the rotate
 * script, and a kill is counted. Touching water or sand spawns debris and an explosion, shakes the
 * camera and destroys the helicopter.
 */
using System.Collections;
using UnityEngine;
using MLSpace;

public class Enemy_Heli_Controller : MonoBehaviour {
	
	public GameObject heli_debris;
	public GameObject explosion_prefeb;
	public Transform[] way_points;
	public bool exclude_for_way_points= true;
	
	public float speed = 5f;
	private int way_point_index=1;
	private int health = 100;
	public  GameObject fire_particle;
	public  GameObject smoke_particle;
	private bool can_look =true;
	private bool stop_for_seconds;
	public GameObject explosion_prefab; 
	GameObject player;
  	[SerializeField]
	public bool alert = false;
	
	/// <summary>
	/// Awake forces exclude_for_way_points on, so Start keeps the assigned way_points unless
	/// something clears the flag between Awake and Start.
	/// </summary>
	void Awake (){
		exclude_for_way_points= true;
	}
	
	void  Start (){
		player = GameObject.FindGameObjectWithTag("Player");
		
		if (!exclude_for_way_points)
			way_points = this.GetComponentsInChildren<Transform>();
	}
	
	/// <summary>
	/// Hands waypoints in from outside; the route starts from index 1 on first use.
	/// </summary>
	public void assign_way_points(Transform[] pts){
		way_points = pts;
	}
	
	/// <summary>
	/// The broadcast is skipped once this helicopter's alert is set; the loop sets it for every
	/// Enemy-tagged helicopter with an enemy_heli_attacking, including this one when it carries
	/// both.
	/// </summary>
	public void enable_attacking(){
		
		if (alert == false) {		
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
			
			foreach (GameObject go in enemies) { 
				if (go.GetComponent<enemy_heli_attacking>()) {
					go.GetComponent<enemy_heli_attacking>().enabled =true;
					go.GetComponent<Enemy_Heli_Controller>().alert =true;
				}
			}
			
			GameObject[] enemy_soldiers = GameObject.FindGameObjectsWithTag("enemy_soldier");
			
			foreach (GameObject go in enemy_soldiers) { 
				if (go.GetComponent<enemy_tank_attacking>()) {
					go.GetComponent<enemy_tank_attacking>().enabled =true;
					go.GetComponent<MyTankController>().alert =true;
				}
				
				if (go.GetComponent<enemy_damage>())
					go.GetComponent<enemy_damage>().start_shooting();
				
				
			}
		}
	}
	
	public void damage_is(float _damage){
		
		enable_attacking ();
		
		// Once dropped, further hits change nothing, so the kill counts once.
		if (health < 0)
			return;
		
		health = health - (int)_damage;
		
		// Kill needs health below zero, so exactly 0 survives.
		if (health < 0) {
			drop_sequence ();
			GameManager.soldier_killed++;
			InGameGUI control_in = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
			control_in.update_soldier_killed();
		}
		else if (health < 11) {
			// Example: 100 minus 85 leaves 15, showing smoke; a further 5 leaves 10, which swaps
			// smoke for fire.
			fire_particle.SetActive (true);
			smoke_particle.SetActive(false);
		}
		else if (health < 21)
			smoke_particle.SetActive (true);
	}
	
	public void die_with_airstrike(){
		Instantiate(heli_debris, transform.position, transform.rotation);
		Instantiate(explosion_prefeb, transform.position, Quaternion.identity);
		// 95 leaves 5 from full health, lighting the fire, before 15000 takes health below zero.
		damage_is(95);
		damage_is(15000f);	
	}
	
	
	void OnCollisionEnter (Collision collision){
		if (collision.collider.CompareTag("water") || collision.collider.CompareTag("sand")) {
			Transform fire_pos = GetComponent<enemy_heli_attacking>().bullet_fire_pos;
			Instantiate(heli_debris, transform.position, transform.rotation);
			Instantiate(explosion_prefab, fire_pos.position, fire_pos.rotation);
			
			if(GameObject.FindGameObjectWithTag("interactive_sound")!=null)
				GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("barrel_shot_sound");
			
			EZCameraShake.CameraShaker.Instance.ShakeOnce (4f, 4f, 0.1f, 1f);
			Destroy(this.gameObject);
		}
	}
	
	void drop_sequence (){
		
		GetComponent<enemy_heli_attacking>().enabled=false;
		can_look =false;
		this.gameObject.GetComponent<Rigidbody>().useGravity=true;
		this.gameObject.GetComponent<rotate>().enabled = true;
	}
	
	void Update (){
		if (can_look ) {
			this.transform.LookAt(player.transform);

			// Needs at least two waypoints; the waypoint index starts at 1 and wraps to 0.
			if (!stop_for_seconds && way_points.Length > 1) {
				float step = speed * Time.deltaTime;
				transform.position = Vector3.MoveTowards(transform.position, way_points[way_point_index].transform.position, step);	
				float distance_is = Vector3.Distance(transform.position, way_points[way_point_index].transform.position );
				
				
				
				// stop_for_seconds blocks re-entry until the coroutine has advanced the index.
				if ( distance_is  <= 1 ) {
					StartCoroutine(wait_and_assign());
					stop_for_seconds = true;
				} 
			} 
		}
		
	}
	
	IEnumerator wait_and_assign () {
		
		yield return null;
		way_point_index++;
		
		// With three waypoints the index runs 1, 2, 0, 1.
		if (way_point_index >= way_points.Length)
			way_point_index = 0;
		
		stop_for_seconds = false;
	}
}
