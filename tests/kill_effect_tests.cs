// The kill effect and its one branch.
using UnityEngine;
using Xunit;

public class kill_effect_tests : scene_test {

	Animation enemy_animation => s.killer.GetComponent<Animation>();
	
	void start_effect (){
		// 0.1 s of frames first lets every component run Start before the effect begins.
		s.run(0.1f);
		s.effect.GetComponent<enemy_effect_controller>().start_the_effect(enemy_animation);
	}
	
	[Fact]
	public void effect_slows_time_turns_the_player_and_once_faded_plays_the_kill_and_hides_the_gun (){
		start_effect();
		Assert.True(s.fade.activeSelf);
		// The player at the origin turns toward the killer at (5,0,5), and atan2(5,5) is 45
		// degrees.
		Assert.Equal(45f, s.player.transform.rotation.eulerAngles.y, 3);
		Assert.False(s.player.GetComponent<MouseLook>().enabled);
		Assert.Equal(0.2f, Time.timeScale);
		// While the time scale stays 0.2, 4 s of frames advance Time.time by only 0.8 s.
		s.run(4f);
		Assert.False(enemy_animation.isPlaying);
		Assert.True(s.run_until(() => enemy_animation.isPlaying, 1.1f));
		Assert.False(s.gun.activeSelf);
	}
	
	[Fact]
	public void disabling_the_controller_before_the_fade_ends_stops_it (){
		start_effect();
		s.run(1f);
		s.effect.GetComponent<enemy_effect_controller>().enabled = false;
		s.run(10f);
		Assert.False(enemy_animation.isPlaying);
		Assert.True(s.gun.activeSelf);
	}

}
