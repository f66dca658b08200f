/*
 * An empty component; the scene adds it to the tank, disabled.
 */
using UnityEngine;

public class enemy_tank_attacking : MonoBehaviour {

}
