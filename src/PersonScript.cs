/*
 * Counts collisions with cloned coin balls, logging every hit's object name.
 */
using UnityEngine;

public class PersonScript : MonoBehaviour {

	private int n;

	void OnCollisionEnter(Collision obj)
	{
		Debug.Log("hit : " + obj.gameObject.name);
		
		if (obj.gameObject.name == "ball_coin(Clone)") {
			n++;
				
		} 
	}

}
