/*
 * Walks a soldier along its own wander route and runs its hit and reaction animations until it
 * hands control to enemy_attacking_1. Route points come from array_class_of_trans on the dest_wand
 * object, indexed by the spawn id set through my_spawn_id. Animations are tracked by name: after a
 * trigger, Update waits for the animator to enter the named state and then to leave it, and
 * check_end_state picks the next step, either a new route point or a hand-off that disables this
 * component.
 */
using UnityEngine;

public class enemy_movement2 : MonoBehaviour {

	public float speed = 15;
	int mover_pos_number=-1;
	
	public Animator  anim_controller;
	position_distributor normal_pos_distributor;
	Transform  target_transform;
	bool is_normal_moving;
	string[] states =  {"idle_state", "hit_state", "first_reaction_state", "hit_state_2"} ;
	string current_state_name = string.Empty ;
	array_class_of_trans wandering_class_trans;
	int wander_point_index = -1;
	bool waiting_end_state;
	int my_spawn_id_is =-1;
	bool wait_for_anim_start;
	bool has_reacted;
	bool is_hitted;
	int counter;
	bool golden_bullet_start;
	
	void  Awake (){
	}
	
	
	void  Start (){
		normal_pos_distributor = GameObject.FindGameObjectWithTag("dest_wand").GetComponent<position_distributor>();
		wandering_class_trans = GameObject.FindGameObjectWithTag("dest_wand").GetComponent<array_class_of_trans>();
		
		// The first request indexes the route by my_spawn_id_is, which starts at -1, so
		// my_spawn_id has to run before this delayed call fires.
		Invoke("request_for_next_pos",Random.Range(0.01f,0.3f));

	}
	
	
	void  Update (){

		// While the shared golden-bullet flag is set every soldier freezes; after stop_movement,
		// the first free frame resumes walking.
		if (golden_effect_controller.is_golden_bullet) {
			return;
		}

		if (golden_bullet_start) {
			golden_bullet_start = false;
			start_movement();
		}

		
		if (is_normal_moving) {
			float step = speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, target_transform.position, step);	
			
			transform.LookAt(target_transform);
			counter ++;
			// Distance is checked only every fifth frame; within 0.2 units the soldier stops and
			// idles.
			if(counter>=5)
				{
					counter =0;	
					float distance_is = Vector3.Distance(transform.position,target_transform.position);
					if (distance_is <= 0.2f)
					{
						is_normal_moving = false;
						play_idle_anim();
					}

				}
		}
		
		if (waiting_end_state) {
			// The first phase waits for the animator to reach the state, so the old state is not
			// mistaken for the end of the new one.
			if (wait_for_anim_start) {
				if (anim_controller.GetCurrentAnimatorStateInfo(0).IsName(current_state_name)) 
					wait_for_anim_start = false;
					
			}
			else
				check_end_state();
		}
			
	}
	
	public void  check_end_state (){
		
		if (!anim_controller.GetCurrentAnimatorStateInfo(0).IsName(current_state_name))	{
			
			waiting_end_state = false;
			
			if (current_state_name == states[0]) {
				
				anim_controller.SetFloat("mover_speed",0.2f);
				request_for_next_pos();
			}
			
			else if (current_state_name == states[1]) {
				anim_controller.SetBool("being_hit",false);
				// A soldier reacts only once; a later hit_state ending leaves it standing with no
				// state pending.
				if (!has_reacted) {
					has_reacted = true;
					anim_controller.SetBool("being_react",true);
					
					if (Random.Range(0,3) == 1)
						anim_controller.SetFloat("rand_reaction",1);
					else 
						anim_controller.SetFloat("rand_reaction",0);
					
					
					waiting_end_state = true;
					wait_for_anim_start = true;
					current_state_name = states[2];
				}
				
			}
			
			else if (current_state_name == states[2]) {
				
				anim_controller.SetBool("being_react",false);
				
				this.enabled =false;
				if (GetComponent<enemy_attacking_1>() != null) {
					GetComponent<enemy_attacking_1>().enabled =true;
					GetComponent<enemy_attacking_1>().my_spawn_id(my_spawn_id_is);
				}
				
			}
			
			else if (current_state_name == states[3]) {
				
				anim_controller.SetFloat("mover_speed",0.2f);
				anim_controller.SetBool("being_hit",false);
				
				this.enabled =false;
				if (GetComponent<enemy_attacking_1>() != null) {
					GetComponent<enemy_attacking_1>().enabled =true;
					GetComponent<enemy_attacking_1>().my_spawn_id(my_spawn_id_is);
				}
				
			}
		}
	}
	
	/// <summary>
	/// mover_speed 0.1 marks idling and 0.2 moving; hit_play_2 and start_action test below 0.11 to
	/// tell them apart.
	/// </summary>
	public void  play_idle_anim (){
		
		int i = Random.Range(0,3);
		anim_controller.SetFloat("rand_idle",i);
		anim_controller.SetFloat("mover_speed",0.1f);
		
		waiting_end_state = true;
		wait_for_anim_start = true;
		current_state_name = states[0];
	}
	
	public void  move_to_next_pos (){
		
		anim_controller.SetFloat("mover_speed",0.2f);
		is_normal_moving = true;
	}
	
	public void  request_for_next_pos (){
		
		// wander_point_index starts at -1, so with three points the sequence is 0, 1, 2, 0.
		int last_index = wandering_class_trans.class_of_trans_array[my_spawn_id_is].trasn.Length - 1;
		
		if (wander_point_index == last_index)
			wander_point_index = 0;
		
		else
			wander_point_index ++;
		
		
		Transform pos_received = 	wandering_class_trans.class_of_trans_array[my_spawn_id_is].trasn[wander_point_index];
		
		next_pos_is(pos_received ,wander_point_index);
		
	}
	
	public void  next_pos_is ( Transform target_transform_is ,   int next_pos_number  ){
		
		target_transform = target_transform_is;
		
		anim_controller.SetFloat("mover_speed",0.2f);
		is_normal_moving = true;
			
	}
	
	/// <summary>
	/// A moving soldier plays hit_state and may react; an idle one plays hit_state_2 and then hands
	/// over.
	/// </summary>
	public void  hit_play_2 (){
		if (!is_hitted) {
				is_hitted = true;
			}
		
		if (is_normal_moving) {
			is_normal_moving = false;
			anim_controller.SetBool("being_hit",true);
			
			
			waiting_end_state = true;
			wait_for_anim_start =true;
			current_state_name = states[1];
		}
		else if (anim_controller.GetFloat("mover_speed") < 0.11f) {
			anim_controller.SetBool("being_hit",true);
			
			waiting_end_state = true;
			wait_for_anim_start =true;
			current_state_name = states[3];
		}		
		
	}
	
	public void  start_action (){
		
		// Once hit, alert calls are ignored and the hit animations decide when to hand over.
		if (is_hitted)
			return;

		if (is_normal_moving) {
			is_normal_moving = false;
			
			if (!has_reacted) {
				has_reacted = true;
				anim_controller.SetBool("being_react",true);
				
				if (Random.Range(0,3) == 1)
					anim_controller.SetFloat("rand_reaction",1);
				else 
					anim_controller.SetFloat("rand_reaction",0);
				
				
				waiting_end_state = true;
				wait_for_anim_start = true;
				
				current_state_name = states[2];
				
			}
				
		}
		else if (anim_controller.GetFloat("mover_speed") < 0.11f) {
			// An idle soldier (mover_speed below 0.11) skips the reaction and hands over at once.
			anim_controller.SetFloat("mover_speed",0.2f);
			anim_controller.SetBool("running",true);
			anim_controller.SetBool("being_hit",false);
			
			this.enabled =false;
			if (GetComponent<enemy_attacking_1>() != null) {
				GetComponent<enemy_attacking_1>().enabled =true;
				
				GetComponent<enemy_attacking_1>().my_spawn_id(my_spawn_id_is);
			}
		}
		
	}
	
	public void  stop_movement (){

		is_normal_moving = false;
		golden_bullet_start = true;

	}
	
	public void  start_movement (){
		is_normal_moving = true;
	}
	
	public void  release_position (){
	}
	
	public void  my_spawn_id ( int id  ){
		my_spawn_id_is = id;
	}

}
