/*
 * Soldier attack hooks: they set the animator's being_hit flag, stop the NavMeshAgent, and keep
 * the spawn id the soldier is sent.
 */
using UnityEngine;

public class enemy_attacking_1 : MonoBehaviour {

	public Animator  anim_controller;
	int my_spawn_id_is =-1;
	
	public void  play_hit_2 (){
		anim_controller.SetBool("being_hit",true);
	}
	
	public void  stop_movement (){
		GetComponent<UnityEngine.AI.NavMeshAgent>().isStopped = true;
	}
	
	public void  release_position (){
	}
	
	public void  my_spawn_id ( int id  ){
		my_spawn_id_is = id;
	}

}
