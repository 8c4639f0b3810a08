/*
 * Keeps the static race clock: Update adds frame time to score while count is true. OnGUI shows a
 * start prompt for guistate 0 to 3, and from 4 on writes the clock as seconds:hundredths into
 * TimeText. sumState(true) returns to step 0, otherwise it advances one step; StartRun drives
 * both.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour {

	//time measure
	public static float score = 0; 
	public static float reactionT;
	public bool count; 
	
	public int guistate;
	public GUISkin guiSkin;
	private Text instruction;

	// Use this for initialization
	void Start () {
		instruction = GameObject.Find ("TimeText").GetComponent<Text>();
		guistate = 0;
	}
	
	void OnGUI ()
	{
		GUI.skin = guiSkin;
		switch (guistate) {
		case 0:
			GUILayout.Label (" Touch Screen to Begin ");
			break;
		case 1:
			GUILayout.Label (" On Your Mark ");
			break;
		case 2:
			GUILayout.Label (" Get Set ");
			break;
		case 3:
			GUILayout.Label (" Go!! ");
			break;
		default:
			instruction.text = string.Format ("{0:00}:{1:00}", Mathf.Floor (score) % 60, Mathf.Floor (score * 100) % 100);
			break;
		}
	}

	void setCount(bool b){
		count = b;
	}

	public void sumState(bool reinit){
		if (reinit) {
			guistate = 0;
		} else {
			guistate++;
		}
	}

	// Update is called once per frame
	void Update () {
		if (count) {
			score += Time.deltaTime;
		}
	}
}
