// The helicopter: patrol, fire, hits and drop, crash; and the rules they rest on.
using System.Linq;
using UnityEngine;
using Xunit;

public class helicopter_tests : scene_test {

	Vector3 position => s.heli.transform.position;
	enemy_heli_attacking attacking => s.heli.GetComponent<enemy_heli_attacking>();
	/// <summary>
	/// Targets of all active enemy_bullet objects; the bullet prefab itself is out of the scene
	/// list, so only fired copies count.
	/// </summary>
	Vector3[] targets => tagged("enemy_bullet").Select(b => b.GetComponent<enemy_bullet_mover>().target).ToArray();
	
	[Fact]
	public void patrol_faces_the_player_and_flies_the_way_points_from_1_wrapping_to_0_then_a_new_route (){
		// One frame runs Start; from (0,10,30) to the player at the origin, d is (0,-10,-30), and
		// atan2(0,-30) gives the yaw of 180.
		EngineLoop.Frame(0.02f);
		Assert.Equal(180f, s.heli.transform.rotation.eulerAngles.y);
		// Starting at point 0, the route is reached as 1, 2, then back to 0, each within 1 unit
		// and 10 s.
		foreach (int p in new[] { 1, 2, 0 })
			Assert.True(s.run_until(() => Vector3.Distance(position, s.heli_route[p].position) <= 1f));
		EngineLoop.Frame(0.02f);
		s.heli_controller.assign_way_points(s.route);
		Assert.True(s.run_until(() => Vector3.Distance(position, s.route[1].position) <= 1f));
	}
	
	[Fact]
	public void with_fewer_than_two_way_points_it_hovers (){
		s.heli_controller.assign_way_points(new[] { s.heli_route[1] });
		s.run(1f);
		Assert.Equal(s.heli_route[0].position, position);
	}
	
	[Fact]
	public void alarm_starts_fire_every_half_to_one_second_near_the_camera (){
		s.run(2f);
		Assert.Empty(played);
		s.damage.enable_attacking();
		// No shot by 0.45 s after the alarm but one by 1.05 s brackets the first delay of half to
		// one second.
		s.run(0.45f);
		Assert.Empty(played);
		s.run(0.6f);
		Assert.Equal(new[] { "fire" }, played);
		Assert.True(attacking.muzzle.activeSelf);
		Vector3 target = targets.Single();
		// The camera sits at (0,1.6,0), and the target must land close to it with z exactly 0.
		Assert.InRange(target.x, -2f, 1f);
		Assert.InRange(target.y, 0.1f, 2.1f);
		Assert.Equal(0f, target.z);
		GameObject bullet = tagged("enemy_bullet")[0];
		Assert.True(s.run_until(() => !bullet, 1f));
	}
	
	[Fact]
	public void every_fifth_bullet_goes_straight_at_the_player (){
		s.damage.enable_attacking();
		// One frame so that Start runs before heli_Attack is called directly five times.
		EngineLoop.Frame(0.02f);
		for (int shot = 0; shot < 5; shot++)
			attacking.heli_Attack();
		Assert.DoesNotContain(s.player.transform.position, targets.Take(4));
		Assert.Equal(s.player.transform.position, targets[4]);
	}
	
	[Fact]
	public void hits_raise_the_alarm_smoke_below_21_fire_below_11_and_drop_below_0_counting_the_kill_once (){
		s.run(0.1f);
		// Cumulative damage of 79, 80, 90, 100 and 101 fits thresholds 21, 11 and 0 from a start
		// of 100: 21 left, no smoke; 20, smoke; 10, fire in place of smoke; 0, no drop yet; -1,
		// drop.
		s.heli_controller.damage_is(79f);
		Assert.True(s.tank.GetComponent<MyTankController>().alert);
		Assert.False(s.smoke.activeSelf);
		s.heli_controller.damage_is(1f);
		Assert.True(s.smoke.activeSelf);
		s.heli_controller.damage_is(10f);
		Assert.True(s.fire.activeSelf);
		Assert.False(s.smoke.activeSelf);
		s.heli_controller.damage_is(10f);
		Assert.False(s.heli.GetComponent<Rigidbody>().useGravity);
		s.heli_controller.damage_is(1f);
		Assert.True(s.heli.GetComponent<Rigidbody>().useGravity);
		Assert.True(s.heli.GetComponent<rotate>().enabled);
		Assert.False(attacking.enabled);
		Assert.Equal("1", kills);
		Vector3 dropped = position;
		s.run(0.5f);
		Assert.Equal(dropped, position);
		s.heli_controller.damage_is(50f);
		Assert.Equal("1", kills);
	}
	
	[Fact]
	public void airstrike_leaves_debris_and_an_explosion_and_kills (){
		// The tag is set on the prefab so the clone carries it; tagged finds only active scene
		// objects.
		s.heli_controller.heli_debris.tag = "debris";
		s.heli_controller.explosion_prefeb.tag = "explosion";
		s.heli_controller.die_with_airstrike();
		Assert.Single(tagged("debris"));
		Assert.Single(tagged("explosion"));
		Assert.True(s.heli.GetComponent<Rigidbody>().useGravity);
		Assert.Equal("1", kills);
	}
	
	[Fact]
	public void crash_on_water_leaves_debris_an_explosion_at_the_gun_a_sound_a_shake_and_destroys_it (){
		s.heli_controller.heli_debris.tag = "debris";
		s.heli_controller.explosion_prefab.tag = "explosion";
		s.heli.SendMessage("OnCollisionEnter", new Collision { collider = s.water.GetComponent<Collider>() });
		Assert.Single(tagged("debris"));
		Assert.Equal(attacking.bullet_fire_pos.position, tagged("explosion").Single().transform.position);
		Assert.Equal(new[] { "barrel_shot" }, played);
		Assert.Single(EZCameraShake.CameraShaker.Instance.shakes);
		Assert.False(s.heli);
	}
	
	[Fact]
	public void sand_destroys_it_too_and_another_tag_does_nothing (){
		// Rock matches neither water nor sand, so nothing happens and no sound plays.
		s.water.tag = "rock";
		s.heli.SendMessage("OnCollisionEnter", new Collision { collider = s.water.GetComponent<Collider>() });
		Assert.True(s.heli);
		Assert.Empty(played);
		s.water.tag = "sand";
		s.heli.SendMessage("OnCollisionEnter", new Collision { collider = s.water.GetComponent<Collider>() });
		Assert.False(s.heli);
	}

}
