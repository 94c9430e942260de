/*
 * Sets the shared turn direction to the configured value while the first touch begins or rests on
 * this object's GUI texture.
 */
using UnityEngine;

public class ButtonWitchScript : MonoBehaviour {
	#region フィールド
	public int turnDefault = 0;
	#endregion

	void Update () {
		if(Input.touchCount > 0)
		{
			
			Touch t = Input.GetTouch(0); 
			switch(t.phase)
			{
			case TouchPhase.Began:
			case TouchPhase.Stationary:
				if(guiTexture.HitTest(t.position))
				{
					PlayerBehaviourScript.turnDirection = turnDefault;
				}
				break;
			// The reset happens wherever the touch ends, not only on the texture.
			case TouchPhase.Ended:
				PlayerBehaviourScript.turnDirection = 0;
				break;
			}
		}
	}
}
