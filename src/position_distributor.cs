/*
 * An empty marker component; the scene puts it on the object holding routes.
 */
using UnityEngine;

public class position_distributor : MonoBehaviour {

}
