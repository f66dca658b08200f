/*
 * Keeps a soldier's health and drives what happens when it is hit. The first hit or start_shooting
 * call sets alert and runs enable_attacking, which switches on helicopter and tank attack scripts
 * and calls start_shooting on every soldier tagged enemy_soldier. Each hit while alive subtracts
 * damage, spawns blood, sends the new health to health_dis_contrl and plays a hit animation on
 * whichever movement or attacking component is active. At zero or below, died_actions hands the
 * body to the ragdoll, counts the kill and schedules destruction.
 */
using UnityEngine;
using MLSpace;

public class enemy_damage : MonoBehaviour {

	
	int health_value = 100;
		
	bool state_is=false;
	
	[HideInInspector]
	public bool is_dead =false;
	UnityEngine.AI.NavMeshAgent navmesh;
	int spawn_id_is =-1;
	public GameObject blood_prefab;
	public GameObject explosion_prefeb;
	public GameObject health_dis_contrl;
	public GameObject barrel_explosion;
	public Animator  animator;
	[HideInInspector]
	public	Ray ray;
	[HideInInspector]
	public int[] parts;
	[HideInInspector]
	public int text_no = 0;
	public float ragdoll_force_value =20f;
	RagdollManagerHum ragdoll_hum_script;
	

	public bool alert = false;
	
	void  Start (){
		animator = GetComponentInChildren<Animator>();
		navmesh = GetComponent<UnityEngine.AI.NavMeshAgent>(); 
		ragdoll_hum_script = gameObject.GetComponent<RagdollManagerHum>();
	}
	
	
	void  Update (){

	
	}
	
	/// <summary>
	/// Scene-wide wake-up: alert is set on each soldier before its start_shooting call, so that
	/// call's own alert check skips a second broadcast and the chain stops after one pass.
	/// </summary>
	public void  enable_attacking (){

		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

		foreach(GameObject go in enemies)
		{ 
			if(go.GetComponent<enemy_heli_attacking>())
			{
				go.GetComponent<enemy_heli_attacking>().enabled =true;
				go.GetComponent<Enemy_Heli_Controller>().alert =true;

			}
			
		}

		GameObject[] enemy_soldiers = GameObject.FindGameObjectsWithTag("enemy_soldier");
		
		foreach(GameObject go in enemy_soldiers)
		{ 

			if(go.GetComponent<enemy_tank_attacking>())
			{
				go.GetComponent<enemy_tank_attacking>().enabled =true;
				go.GetComponent<MyTankController>().alert = true;
			}

			if(go.GetComponent<enemy_damage>())
			{
				  go.GetComponent<enemy_damage>().alert = true;
				  go.GetComponent<enemy_damage>().start_shooting();
			}
		}


	}


	/// <summary>
	/// Example: at 100 health, 30 damage leaves 70 and plays a hit reaction; 15000 drops it below
	/// zero and runs the death path once, since is_dead then blocks further hits.
	/// </summary>
	public void  damage_is ( float damage_done  ){
	
		// alert is set before enable_attacking so the start_shooting this soldier receives from
		// the broadcast does not broadcast again.
		if (alert == false) {
			alert =true;
			enable_attacking ();
				}

		if (!is_dead) {
				health_value -= (int)damage_done;
				Instantiate (blood_prefab, transform.position, Quaternion.identity);		
				health_dis_contrl.SendMessage ("change_health", health_value); 	

				// Unlike the helicopter, exactly zero health already kills here.
				if (health_value <= 0)
				{
					is_dead=true;
					gameObject.GetComponentInChildren<Arrow_disable>().SendMessage ("disable_arrow");
					died_actions();
					
				
				}
				else {
						if (GetComponent<enemy_movement2>() != null)
							if (GetComponent<enemy_movement2>().isActiveAndEnabled) 
								GetComponent<enemy_movement2>().hit_play_2();
						if (GetComponent<enemy_attacking_1>() != null)
								if (GetComponent<enemy_attacking_1>().isActiveAndEnabled) 
										GetComponent<enemy_attacking_1>().play_hit_2();
					
				}
			}

		}
	
	public void  die_with_airstrike (){

			damage_is (15000f);
	}
	
	public void  died_actions (){
		if (GetComponent<enemy_movement2>() != null)
			if (GetComponent<enemy_movement2>().isActiveAndEnabled) 
				GetComponent<enemy_movement2>().release_position();
		
		if (GetComponent<enemy_attacking_1>() != null)
			if (GetComponent<enemy_attacking_1>().isActiveAndEnabled)
				GetComponent<enemy_attacking_1>().release_position();


		// Initialize runs before StartRagdoll; the force is fixed at 100, overriding the inspector
		// value, and pushes along ray.direction, which this class never assigns, so it uses
		// whatever a caller last stored.
		ragdoll_hum_script.Initialize();
		ragdoll_force_value = 100f;
		ragdoll_hum_script.StartRagdoll(parts,ray.direction * ragdoll_force_value );

		// Retagging drops the body from the enemy_soldier lookups done by enable_attacking.
		gameObject.tag ="dead_soldier";
		GameManager.soldier_killed++;
		InGameGUI control_in = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
		control_in.update_soldier_killed();

		if(GameObject.FindGameObjectWithTag("interactive_sound") != null)
			{
			   GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_you_spotted");
			}
		destroy_me();
	
	}
	
	/// <summary>
	/// Removal waits 5 seconds, leaving the ragdoll in the scene meanwhile.
	/// </summary>
	public void  destroy_me (){
		Destroy(this.gameObject, 5);
	}
	
	public void  die_with_barrel_explosion (){
	
			damage_is (1000f);
			Instantiate(barrel_explosion , transform.position  ,  Quaternion.identity );
	}
	
	public void  die_with_air_strike (){

			damage_is (1000f);
	  		Instantiate(explosion_prefeb , transform.position ,  Quaternion.identity );
	}
	
	/// <summary>
	/// Each movement variant present is told to act; alert and the broadcast follow only if this
	/// soldier was still unalerted.
	/// </summary>
	public void  start_shooting (){
		
		if (GetComponent<enemy_movement1>() != null) {
			GetComponent<enemy_movement1>().start_firing ();
			animator.SetBool("scared_run", true);
		}

		if (GetComponent<enemy_movement2>() != null) 
			if (GetComponent<enemy_movement2>().isActiveAndEnabled) 
				GetComponent<enemy_movement2>().start_action ();

		
		if (GetComponent<enemy_movement_tower>() != null) 		
			if (GetComponent<enemy_movement_tower>().isActiveAndEnabled)
				GetComponent<enemy_movement_tower>().start_action ();


		if (alert == false) {
			alert =true;
			enable_attacking ();
		}
		
	
	}
	
	public void  my_spawn_id (){
	}
	
	public void  golden_shot_stop_navmesh_agent (){
		if (GetComponent<enemy_movement2>() != null) 
			if (GetComponent<enemy_movement2>().isActiveAndEnabled) 
				GetComponent<enemy_movement2>().stop_movement ();
		
		if (GetComponent<enemy_attacking_1>() != null)
			if (GetComponent<enemy_attacking_1>().isActiveAndEnabled)
				GetComponent<enemy_attacking_1>().stop_movement ();
	}
	
	
}
