/*
 * Spawns ball prefabs above the field at a rate that rises with the shared game timer, keeping a
 * running count n so each frame only tops up to the current target.
 */
using UnityEngine;

public class BallBoxScript : MonoBehaviour {
	public Transform ball;
	protected int n = 0;
	protected int n_max = 1;

	// Use this for initialization
	void Start () {
		n = 0;
	}
	
	// Update is called once per frame
	void Update () {

		int width = 10;
		if (PlayerBehaviourScript.timer >= 20) {
			var margin = (int)PlayerBehaviourScript.timer - 20;
			n_max = margin * 10 + 111;
			width = 40;

		} else if (PlayerBehaviourScript.timer >= 10) {
			var margin = (int)PlayerBehaviourScript.timer - 10;
			// Example: timer 12.7 gives margin 2, so the total target becomes 47 balls, spread
			// over a 30-unit-wide area.
			n_max = margin * 8 + 31;
			width = 30;
			
		} else if (PlayerBehaviourScript.timer >= 5) {
			var margin = (int)PlayerBehaviourScript.timer - 5;
			n_max = margin * 4 + 11;
			width = 20;
			
		} else {	
			n_max = (int)PlayerBehaviourScript.timer * 2 + 1;
		}


		if (PlayerBehaviourScript.timer < 29) {
			while (n < n_max) {
				Instantiate(ball, new Vector3(Random.Range(-1 * width, width), Random.Range(40, 60), Random.Range(-1 * width, width)), transform.rotation);
				n++;
			}
		}

	}

}
