using UnityEngine;

public class curve_fadeout_image : MonoBehaviour {

	/// <summary>
	/// Climbs from 0 to 1 while the fade object is active.
	/// </summary>
	public float incrementStep = 0f;
	
	void Update (){
		if (incrementStep < 1f)
			incrementStep += Time.deltaTime;
	}

}
