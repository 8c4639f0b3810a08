/*
 * Same clock as Score, but score is reset to zero in Start. After guistate 0 it is shown with two
 * decimals and a metre suffix, so 7.456 shows as "7.46 m". In 3D no start prompt is drawn.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreDistance : MonoBehaviour {

	//time measure
	public static float score = 0; 
	public static float reactionT;
	public bool count; //when start counting
	public bool is3D;
	
	public int guistate;
	public GUISkin guiSkin;
	private Text instruction;

	// Use this for initialization
	void Start () {
		instruction = GameObject.Find ("TimeText").GetComponent<Text>();
		score = 0f;
		guistate = 0;
	}
	
	void OnGUI ()
	{
		GUI.skin = guiSkin;
		switch (guistate) {
		case 0:
			if (!is3D){
				GUILayout.Label (" Touch Screen to Begin ");
			}
			break;
		default:
			instruction.text = score.ToString ("F2") + " m";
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
