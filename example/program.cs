// Starts the example: the player's side, a few calls on the scene, one line after each.
using System;
using System.Linq;
using UnityEngine;

// Each construction resets the engine first, so a new scene replaces any earlier one rather than
// adding to it.
scene s = new scene();
AudioSource audio = s.sound.GetComponent<AudioSource>();
// Names of the clips played so far, in order; the list is cleared by hand before the sections that
// print sounds.
string played () => string.Join(" ", audio.played.Select(c => c.name));

// Frames run until mover_speed reads exactly 0.1, the soldier standing at a route point, for at
// most 10 s.
s.run_until(s.idle);
Console.WriteLine($"wander: soldier idles at {s.soldier.transform.position}, route point 0");
// Plays idle_state for one frame and then locomotion, as the controller asset would; the second
// idle is then expected at route point 1.
s.pass("idle_state");
s.run_until(s.idle);
Console.WriteLine($"wander: soldier idles at {s.soldier.transform.position}, route point 1");
s.pass("idle_state");
s.run(0.5f);

s.damage.damage_is(30.9f);
s.pass("first_reaction_state");
Console.WriteLine($"hit: health {s.health_display.GetComponent<UnityEngine.UI.Text>().text}, helicopter alert {s.heli_controller.alert}, tank alert {s.tank.GetComponent<MyTankController>().alert}, soldier attacking {s.soldier.GetComponent<enemy_attacking_1>().enabled}");

// The ray is set before the airstrike kill, and the ragdoll stub records the force it is handed.
s.damage.ray = new Ray { direction = new Vector3(0, 0, 1) };
s.damage.die_with_airstrike();
Console.WriteLine($"kill: tag {s.soldier.tag}, kills {s.hud.GetComponent<UnityEngine.UI.Text>().text}, ragdoll force {s.soldier.GetComponent<MLSpace.RagdollManagerHum>().ragdoll_force}, arrow shown {s.arrow.activeSelf}, sounds {played()}");
// 5.1 s lets delayed destroys come due; !s.soldier is true once the object is destroyed.
s.run(5.1f);
Console.WriteLine($"kill: soldier destroyed {!s.soldier}");

audio.played.Clear();
s.run(3f);
string targets = string.Join(" ", GameObject.FindGameObjectsWithTag("enemy_bullet").Select(b => b.GetComponent<enemy_bullet_mover>().target));
Console.WriteLine($"helicopter: at {s.heli.transform.position}, {audio.played.Count} shots, bullets flying to {targets}");

s.heli_controller.damage_is(85f);
Console.WriteLine($"helicopter hit: smoke {s.smoke.activeSelf}, fire {s.fire.activeSelf}");
s.heli_controller.die_with_airstrike();
s.heli_controller.damage_is(10f);
Console.WriteLine($"helicopter airstrike: gravity {s.heli.GetComponent<Rigidbody>().useGravity}, rotating {s.heli.GetComponent<rotate>().enabled}, firing {s.heli.GetComponent<enemy_heli_attacking>().enabled}, kills {s.hud.GetComponent<UnityEngine.UI.Text>().text}");
audio.played.Clear();
// The stub's SendMessage stands in for physics, calling OnCollisionEnter with a collision against
// the water's collider.
s.heli.SendMessage("OnCollisionEnter", new Collision { collider = s.water.GetComponent<Collider>() });
Console.WriteLine($"helicopter crash: destroyed {!s.heli}, shakes {EZCameraShake.CameraShaker.Instance.shakes.Count}, sounds {played()}");

s.effect.GetComponent<enemy_effect_controller>().start_the_effect(s.killer.GetComponent<Animation>());
Console.WriteLine($"kill effect: time scale {Time.timeScale}, mouse look {s.player.GetComponent<MouseLook>().enabled}, player turned to {s.player.transform.rotation.eulerAngles.y}");
// Runs until the killer's animation starts, for at most 10 s.
s.run_until(() => s.killer.GetComponent<Animation>().isPlaying);
Console.WriteLine($"kill effect: enemy animation playing {s.killer.GetComponent<Animation>().isPlaying}, gun shown {s.gun.activeSelf}");
