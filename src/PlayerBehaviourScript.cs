/*
 * Drives the player: it turns by the shared turn direction, moves forward each frame, and tracks
 * elapsed time in the static timer that the ball spawner reads. It also counts coin hits, and
 * after 30 seconds it stores the scores and loads the game over scene.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class PlayerBehaviourScript : MonoBehaviour {
	
	public static float timer;
	private float 	   startTime;
	private int score;
	public static int turnDirection;

	public GUIStyle style;
	public GUIStyle style_num;
	
	public Transform target;
	public Transform particle; 

	public AudioClip audioClip;

	// Use this for initialization
	void Start () 
	{
		turnDirection = 0;
		timer = 0;
		startTime = Time.time;
	}

	// Update is called once per frame
	void Update()
	{	
		// A value of 1 turns 5 degrees per frame one way and 2 turns the other way; any other
		// value, including 0, keeps the heading.
		switch (turnDirection) {
			case 1 :
				transform.Rotate(0f,5f,0f);
				break;
			case 2 :
				transform.Rotate(0f,-5f,0f);
				break;
			
		}

		//前進
		transform.Translate (0,0,0.4f,Space.Self);


		if(Input.touchCount > 0)
		{
			Touch t = Input.GetTouch(0); 
			
			if (t.phase == TouchPhase.Moved) { 
				target.position = camera.ScreenToWorldPoint(t.position);
			}
		}

		// The timer is reset only in Start, so it measures time since this object started.
		timer = Time.time - startTime;
		if (Time.frameCount%60 == 0) {
		}

		if (timer > 30) {
			//一定時間たったらとっととおわる
			DoGameOver();
		}
	}
	
	void OnCollisionEnter(Collision obj)
	{
		Debug.Log("hit : " + obj.gameObject.name);

		if (obj.gameObject.name == "Plane") {
			
		} else if (obj.gameObject.name == "ball_coin(Clone)") {
			score++;
			audio.PlayOneShot(audioClip);
		} 
	}

	private void DoGameOver()
	{
		string highScoreKey = "highScore";
		string lastScoreKey = "lastScore";
		int highScore = PlayerPrefs.GetInt(highScoreKey, 0);
		// The high score is only raised, never lowered; the last score is always written.
		if (highScore < score) {
			PlayerPrefs.SetInt(highScoreKey, score);
		}

		PlayerPrefs.SetInt(lastScoreKey, score);
		
		Application.LoadLevel("GameOverScene");
	}

	void OnGUI() {

		GUI.Label(new Rect(0, 6, Screen.width/4, 64), "Timer", style);
		// The timer is shown to one decimal place.
		GUI.Label(new Rect(Screen.width/4, 10, Screen.width/4, 64), timer.ToString("f1"), style_num);
		GUI.Label(new Rect(Screen.width/2, 6, Screen.width/4, 64), "Score", style);
		GUI.Label(new Rect(Screen.width * 3/4, 10, Screen.width/4, 64), score.ToString(), style_num);
	}

}
