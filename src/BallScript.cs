/*
 * Removes a ball when it hits the Player, or two seconds after it first touches the Plane.
 */
using UnityEngine;

public class BallScript : MonoBehaviour {

	float landingTime = 0;

	void OnCollisionEnter(Collision obj)
	{
		if (obj.gameObject.name == "Player") {
			
			Destroy(gameObject);
			
			
		} else if (obj.gameObject.name == "Plane") {
			// Only the first landing counts.
			if (landingTime == 0) {
				landingTime = Time.time;
			}
		}

	}
	// Update is called once per frame
	void Update () {
		
		if (landingTime > 0f) {
			if (Time.time - landingTime > 2f) 
			{
				Destroy(gameObject);
			}
		}
		
	}

}
