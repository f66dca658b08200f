/*
 * Wraps one Transform array so that arrays of it serialize; the scene stores a wander route in it.
 */
using UnityEngine;

[System.Serializable]
public class class_of_trans {

	public Transform[] trasn;

}
