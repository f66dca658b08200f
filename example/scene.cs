// The engine's and the scene's part: one scene built in code, joined as the Unity editor would
// join it, and the frames that run it. The example and the tests both use it.
using EZCameraShake;
using MLSpace;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class scene {

	public GameObject player, gun, hud, sound, soldier, arrow, health_display, tank, heli, smoke, fire, water, killer, effect, fade;
	public Transform[] route, heli_route;
	public Animator animator;
	public enemy_damage damage;
	public Enemy_Heli_Controller heli_controller;
	
	public scene (){
		EngineLoop.Clear();
		// Statics outlive a scene, so the random seed, the kill count and the golden flag are
		// reset here too; seed 7 makes random draws repeat from run to run.
		Random.InitState(7);
		GameManager.soldier_killed = 0;
		golden_effect_controller.is_golden_bullet = false;
		
		player = make("player", "Player", new Vector3(0, 0, 0));
		player.AddComponent<MouseLook>();
		gun = make("gun", "Untagged", new Vector3(0.3f, 1.4f, 0.5f), player);
		player.AddComponent<gun_controller>().gun = gun;
		// The camera is tagged MainCamera, the tag Camera.main looks up; adding CameraShaker runs
		// its Awake, which sets CameraShaker.Instance.
		GameObject cam = make("camera", "MainCamera", new Vector3(0, 1.6f, 0), player);
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraShaker>();
		hud = make("hud", "ingamegui", new Vector3(0, 0, 0));
		hud.AddComponent<Text>();
		hud.AddComponent<InGameGUI>();
		sound = make("sound", "interactive_sound", new Vector3(0, 0, 0));
		sound.AddComponent<AudioSource>();
		interactive_sound_player sounds = sound.AddComponent<interactive_sound_player>();
		sounds.fire_sound = new AudioClip { name = "fire" };
		sounds.you_spotted_sound = new AudioClip { name = "you_spotted" };
		sounds.barrel_shot_clip = new AudioClip { name = "barrel_shot" };
		
		GameObject wand = make("dest_wand", "dest_wand", new Vector3(0, 0, 0));
		wand.AddComponent<position_distributor>();
		// Route points are children of the wand at the origin, so their world positions are the
		// numbers given here.
		route = new[] { point(0, 0, 12, wand), point(3, 0, 12, wand), point(3, 0, 15, wand) };
		// Entry 0 belongs to spawn id 0, the id sent to the soldier below.
		wand.AddComponent<array_class_of_trans>().class_of_trans_array = new[] { new class_of_trans { trasn = route } };
		
		soldier = make("soldier", "enemy_soldier", new Vector3(0, 0, 10));
		animator = soldier.AddComponent<Animator>();
		soldier.AddComponent<NavMeshAgent>();
		soldier.AddComponent<RagdollManagerHum>();
		soldier.AddComponent<enemy_properties>();
		// Positions passed to make are world positions: the arrow at (0,2,10) under the soldier at
		// (0,0,10) gets a local offset of (0,2,0).
		arrow = make("arrow", "Untagged", new Vector3(0, 2, 10), soldier);
		arrow.AddComponent<Arrow_disable>();
		health_display = make("health", "Untagged", new Vector3(0, 2, 10), soldier);
		health_display.AddComponent<Text>();
		health_display.AddComponent<health_display_controller>();
		damage = soldier.AddComponent<enemy_damage>();
		// Prefabs are taken out of the scene list, so they get no frames and no tag search finds
		// them; only their Instantiate copies appear.
		damage.blood_prefab = EngineLoop.Prefab("blood");
		damage.explosion_prefeb = EngineLoop.Prefab("explosion");
		damage.barrel_explosion = EngineLoop.Prefab("barrel_explosion");
		damage.health_dis_contrl = health_display;
		enemy_movement2 movement = soldier.AddComponent<enemy_movement2>();
		movement.anim_controller = animator;
		movement.speed = 2f;
		enemy_attacking_1 attacking = soldier.AddComponent<enemy_attacking_1>();
		attacking.anim_controller = animator;
		// Attacking starts disabled, so it gets no Start or Update until something enables it.
		attacking.enabled = false;
		// The game's spawner hands each soldier its spawn id.
		soldier.SendMessage("my_spawn_id", 0);
		
		tank = make("tank", "enemy_soldier", new Vector3(20, 0, 20));
		tank.AddComponent<enemy_tank_attacking>().enabled = false;
		tank.AddComponent<MyTankController>();
		
		heli = make("helicopter", "Enemy", new Vector3(0, 10, 30));
		// The heli way points have no parent, so they stay put while the helicopter moves; point 0
		// is its start.
		heli_route = new[] { point(0, 10, 30, null), point(10, 10, 30, null), point(10, 10, 40, null) };
		smoke = make("smoke", "Untagged", new Vector3(0, 10, 30), heli);
		fire = make("fire", "Untagged", new Vector3(0, 10, 30), heli);
		GameObject muzzle = make("muzzle", "Untagged", new Vector3(0, 9, 31), heli);
		// Smoke, fire and muzzle start inactive, and the tests expect hits and shots to turn them
		// on.
		smoke.SetActive(false);
		fire.SetActive(false);
		muzzle.SetActive(false);
		GameObject bullet = EngineLoop.Prefab("bullet");
		// Clones keep the prefab's tag, so every fired bullet can be found under enemy_bullet.
		bullet.tag = "enemy_bullet";
		bullet.AddComponent<enemy_bullet_mover>();
		heli_controller = heli.AddComponent<Enemy_Heli_Controller>();
		heli_controller.way_points = heli_route;
		heli_controller.heli_debris = EngineLoop.Prefab("heli_debris");
		// Both explosion fields get the same prefab, and the tests tag one or the other.
		heli_controller.explosion_prefeb = heli_controller.explosion_prefab = EngineLoop.Prefab("explosion");
		heli_controller.smoke_particle = smoke;
		heli_controller.fire_particle = fire;
		enemy_heli_attacking heli_attacking = heli.AddComponent<enemy_heli_attacking>();
		heli_attacking.bullet_prefab = bullet;
		heli_attacking.muzzle = muzzle;
		heli_attacking.bullet_fire_pos = make("bullet_fire_pos", "Untagged", new Vector3(0, 9, 31), heli).transform;
		heli.AddComponent<Rigidbody>();
		heli.AddComponent<rotate>().enabled = false;
		water = make("water", "water", new Vector3(0, 0, 40));
		water.AddComponent<Collider>();
		
		killer = make("enemy_killer", "Untagged", new Vector3(5, 0, 5));
		killer.AddComponent<Animation>();
		killer.AddComponent<enemy_kill_player>();
		effect = make("effect", "Untagged", new Vector3(0, 0, 0));
		fade = make("fade", "Untagged", new Vector3(0, 0, 0), effect);
		fade.AddComponent<curve_fadeout_image>();
		// The fade object starts inactive, so curve_fadeout_image gets no Update and incrementStep
		// stays at 0 until the object is shown.
		fade.SetActive(false);
		effect.AddComponent<enemy_effect_controller>().fade_in_object = fade;
	}
	
	static GameObject make (string name, string tag, Vector3 position, GameObject parent = null){
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.position = position;
		// The position is set before parenting, and the parent setter keeps the world position, so
		// the argument always means world coordinates.
		go.transform.parent = parent == null ? null : parent.transform;
		return go;
	}
	
	static Transform point (float x, float y, float z, GameObject parent){
		return make("point", "Untagged", new Vector3(x, y, z), parent).transform;
	}
	
	/// <summary>
	/// Runs frames of 0.02 s until done holds or the seconds are up; tells whether done holds.
	/// </summary>
	public bool run_until (System.Func<bool> done, float seconds = 10f){
		// At 50 frames a second, 0.5 s allows at most 25 frames; done is tested before each frame,
		// so no frame runs if it already holds.
		for (int f = 0; f < seconds * 50 && !done(); f++)
			EngineLoop.Frame(0.02f);
		return done();
	}
	
	public void run (float seconds){
		// With a predicate that never holds, exactly seconds times 50 frames run: 3 s gives 150.
		run_until(() => false, seconds);
	}
	
	/// <summary>
	/// As the controller asset would: the soldier's animator enters the state, then leaves it.
	/// </summary>
	public void pass (string state){
		// Each state holds for one frame, so a script that checks the state during Update sees
		// idle_state once.
		animator.Play(state);
		EngineLoop.Frame(0.02f);
		animator.Play("locomotion");
		EngineLoop.Frame(0.02f);
	}
	
	public bool idle (){
		// This is an exact float compare: mover_speed must have been set to exactly 0.1f, and an
		// unset parameter reads 0.
		return animator.GetFloat("mover_speed") == 0.1f;
	}

}
