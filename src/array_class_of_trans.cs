using UnityEngine;

public class array_class_of_trans : MonoBehaviour {

	/// <summary>
	/// One entry a spawn id, each holding that soldier's wander points.
	/// </summary>
	public class_of_trans[] class_of_trans_array;

}
