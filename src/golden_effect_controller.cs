/*
 * Holds a static golden-bullet flag shared across scripts; the scene clears it.
 */
using UnityEngine;

public class golden_effect_controller : MonoBehaviour {

	public static bool is_golden_bullet = false;

}
