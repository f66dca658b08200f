// Stand-ins for three store assets, which are not on these machines; each records what it is
// asked: MLSpace.RagdollManagerHum (Ragdoll and Transitions), EZCameraShake.CameraShaker (EZ
// Camera Shake) and MouseLook (Unity Standard Assets). Not their code.
using System.Collections.Generic;
using UnityEngine;

namespace MLSpace {
public class RagdollManagerHum : MonoBehaviour {
	public bool initialized;
	public Vector3? ragdoll_force;
	public void Initialize () { initialized = true; }
	public void StartRagdoll (int[] parts, Vector3 force) { ragdoll_force = force; }
}
}

namespace EZCameraShake {
public class CameraShaker : MonoBehaviour {
	public static CameraShaker Instance;
	public readonly List<float[]> shakes = new List<float[]>();
	void Awake () { Instance = this; }
	public void ShakeOnce (float magnitude, float roughness, float fade_in_time, float fade_out_time) {
		shakes.Add(new[] { magnitude, roughness, fade_in_time, fade_out_time });
	}
}
}

public class MouseLook : MonoBehaviour {}
