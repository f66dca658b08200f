// The soldier: wander, react, attack, die; and the rules they rest on.
using MLSpace;
using UnityEngine;
using Xunit;

public class soldier_tests : scene_test {

	/// <summary>
	/// Reads the on-screen health text, so health checks compare strings such as "70" rather than
	/// numbers.
	/// </summary>
	string health => s.health_display.GetComponent<UnityEngine.UI.Text>().text;
	Vector3 position => s.soldier.transform.position;
	/// <summary>
	/// The soldier counts as attacking exactly when its enemy_attacking_1 component is enabled.
	/// </summary>
	bool attacking => s.soldier.GetComponent<enemy_attacking_1>().enabled;
	
	[Fact]
	public void spawn_id_picks_the_route_walked_in_order_idling_at_each_point_and_wrapping (){
		// Installs two routes, with index 0 the helicopter route and index 1 the soldier route, so
		// spawn id 1 must select s.route.
		GameObject.FindGameObjectWithTag("dest_wand").GetComponent<array_class_of_trans>().class_of_trans_array =
			new[] { new class_of_trans { trasn = s.heli_route }, new class_of_trans { trasn = s.route } };
		s.soldier.SendMessage("my_spawn_id", 1);
		// Visiting points 0, 1, 2 and then 0 again checks that the walk wraps back to the first
		// point after the third.
		foreach (int p in new[] { 0, 1, 2, 0 }) {
			Assert.True(s.run_until(s.idle));
			Vector3 at = position;
			// Each idle stop must lie within 0.2 units of the expected route point.
			Assert.InRange(Vector3.Distance(s.route[p].position, at), 0f, 0.2f);
			Assert.InRange(s.animator.GetFloat("rand_idle"), 0f, 2f);
			// Half a second of running with no change in position shows that the soldier really
			// stands still while idling.
			s.run(0.5f);
			Assert.Equal(at, position);
			s.pass("idle_state");
		}
	}
	
	[Fact]
	public void hit_on_a_walking_soldier_cuts_health_to_int_then_plays_hit_reaction_and_attacks (){
		s.damage.alert = true;
		s.damage.blood_prefab.tag = "blood";
		s.run(0.5f);
		// Health starts at 100 (two 10-point hits show "80" below), and a 30.9 hit must display
		// "70", not "69".
		s.damage.damage_is(30.9f);
		Assert.Equal("70", health);
		Assert.Single(tagged("blood"));
		s.pass("hit_state");
		Assert.True(s.animator.GetBool("being_react"));
		// Attacking stays off through the hit reaction and only turns on once first_reaction_state
		// has been passed.
		Assert.False(attacking);
		s.pass("first_reaction_state");
		Assert.True(attacking);
		Assert.False(s.soldier.GetComponent<enemy_movement2>().enabled);
	}
	
	[Fact]
	public void hit_idle_soldier_ignores_the_alarm_plays_hit_state_2_attacks_and_later_hits_play_on_the_attacker (){
		s.damage.alert = true;
		// Here alert is already true, yet hitting an idle soldier plays hit_state_2 with no
		// being_react.
		Assert.True(s.run_until(s.idle));
		s.damage.damage_is(10f);
		s.damage.start_shooting();
		Assert.False(attacking);
		s.pass("hit_state_2");
		Assert.True(attacking);
		Assert.False(s.animator.GetBool("being_react"));
		// Clearing being_hit first means the assertion below can only pass if the second hit sets
		// it again.
		s.animator.SetBool("being_hit", false);
		s.damage.damage_is(10f);
		Assert.True(s.animator.GetBool("being_hit"));
		Assert.Equal("80", health);
	}
	
	[Fact]
	public void first_reaction_plays_once (){
		s.damage.alert = true;
		s.run(0.5f);
		s.damage.start_shooting();
		Assert.True(s.animator.GetBool("being_react"));
		// With being_react cleared by hand, a later hit that sets it again would mean the first
		// reaction had replayed.
		s.animator.SetBool("being_react", false);
		s.damage.golden_shot_stop_navmesh_agent();
		EngineLoop.Frame(0.02f);
		s.damage.damage_is(10f);
		s.pass("hit_state");
		Assert.False(s.animator.GetBool("being_react"));
		Assert.False(attacking);
	}
	
	[Fact]
	public void death_starts_the_ragdoll_counts_the_kill_once_and_removes_the_body_after_five_seconds (){
		s.run(0.1f);
		// With the ray pointing along +z, the expected ragdoll force (0, 0, 100) is that direction
		// scaled by 100.
		s.damage.ray = new Ray { direction = new Vector3(0, 0, 1) };
		s.damage.damage_is(100f);
		Assert.Equal(new Vector3(0, 0, 100), s.soldier.GetComponent<RagdollManagerHum>().ragdoll_force);
		Assert.False(s.arrow.activeSelf);
		Assert.Equal("dead_soldier", s.soldier.tag);
		Assert.Equal("1", kills);
		Assert.Equal(new[] { "you_spotted" }, played);
		// A hit on an already dead soldier must neither push the displayed health below "0" nor
		// count a second kill.
		s.damage.damage_is(50f);
		Assert.Equal("0", health);
		Assert.Equal("1", kills);
		// The destroyed soldier converts to false; 4.9 seconds after death it still exists, and by
		// 5.1 seconds it is gone.
		s.run(4.9f);
		Assert.True(s.soldier);
		s.run(0.2f);
		Assert.False(s.soldier);
	}
	
	[Fact]
	public void barrel_and_air_strike_kill_and_spawn_their_explosion_even_on_the_dead (){
		s.run(0.1f);
		s.damage.barrel_explosion.tag = "barrel";
		s.damage.explosion_prefeb.tag = "explosion";
		// Both deaths run back to back, so the second lands on a dead soldier, yet each still
		// spawns its own explosion while the kill counts once.
		s.damage.die_with_barrel_explosion();
		s.damage.die_with_air_strike();
		Assert.Single(tagged("barrel"));
		Assert.Single(tagged("explosion"));
		Assert.Equal("1", kills);
	}
	
	[Fact]
	public void first_hit_on_a_calm_soldier_alerts_helicopters_tanks_and_soldiers (){
		s.run(0.5f);
		s.damage.damage_is(10f);
		Assert.True(s.heli.GetComponent<enemy_heli_attacking>().enabled);
		Assert.True(s.heli_controller.alert);
		Assert.True(s.tank.GetComponent<enemy_tank_attacking>().enabled);
		Assert.True(s.tank.GetComponent<MyTankController>().alert);
		Assert.True(s.damage.alert);
		Assert.True(s.animator.GetBool("being_react"));
	}
	
	[Fact]
	public void start_shooting_raises_the_alarm_and_hands_every_kind_of_soldier_over_to_attacking (){
		enemy_attacking_1[] others = { soldier_with<enemy_movement1>(), soldier_with<enemy_movement_tower>() };
		Assert.True(s.run_until(s.idle));
		s.damage.start_shooting();
		Assert.True(s.heli_controller.alert);
		Assert.True(attacking);
		Assert.All(others, a => Assert.True(a.enabled));
		// The soldier using enemy_movement1 is additionally expected to set scared_run when the
		// alarm is raised.
		Assert.True(others[0].GetComponent<Animator>().GetBool("scared_run"));
	}
	
	enemy_attacking_1 soldier_with<T> () where T : Component, new() {
		GameObject go = new GameObject("soldier") { tag = "enemy_soldier" };
		go.AddComponent<Animator>();
		go.AddComponent<T>();
		go.AddComponent<enemy_damage>();
		enemy_attacking_1 attacker = go.AddComponent<enemy_attacking_1>();
		// Starting disabled lets the test see start_shooting enable it.
		attacker.enabled = false;
		return attacker;
	}
	
	[Fact]
	public void golden_shot_freezes_a_wandering_soldier_until_it_ends_and_stops_an_attacker (){
		s.run(0.5f);
		// is_golden_bullet is a static flag, so it is switched back off below before the soldier
		// can move again.
		golden_effect_controller.is_golden_bullet = true;
		s.damage.golden_shot_stop_navmesh_agent();
		Vector3 stopped = position;
		s.run(0.5f);
		Assert.Equal(stopped, position);
		golden_effect_controller.is_golden_bullet = false;
		s.run(0.1f);
		Assert.NotEqual(stopped, position);
		s.damage.start_shooting();
		s.pass("first_reaction_state");
		// Once the soldier is attacking, the golden shot must stop its NavMeshAgent.
		s.damage.golden_shot_stop_navmesh_agent();
		Assert.True(s.soldier.GetComponent<UnityEngine.AI.NavMeshAgent>().isStopped);
	}

}
