using UnityEngine;

/// <summary>
/// Holds no behaviour; the ground is matched by the name "Plane" elsewhere.
/// </summary>
public class PlaneScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
