/*
 * Sets the shared turn direction to 1 while the first touch, anywhere on screen, is held still,
 * and clears it when that touch ends.
 */
using UnityEngine;

public class ButtonRightScript : MonoBehaviour {

	#region フィールド
	protected int turnDefault = 1;
	#endregion

	void Update () {
		if(Input.touchCount > 0)
		{
			Touch t = Input.GetTouch(0); 
			if (t.phase == TouchPhase.Stationary) { 
				//右
				PlayerBehaviourScript.turnDirection = turnDefault;
			}
			
			if (Input.GetTouch(0).phase == TouchPhase.Ended) {
				PlayerBehaviourScript.turnDirection = 0;
				
			}
		}
	}
}
