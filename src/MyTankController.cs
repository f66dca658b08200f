/*
 * Holds only a public alert flag, false until something sets it.
 */
using UnityEngine;

public class MyTankController : MonoBehaviour {

	public bool alert = false;

}
