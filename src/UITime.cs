/*
 * Drives timer text from guistate: 0 shows BeginText, 1 hides both texts, 3 shows the instruction,
 * and 4 or more prints the static score. sumState steps or resets guistate, and count makes score
 * add up frame time.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITime : MonoBehaviour {
	private Text instruction, begin;
	public static float score=0;
	public static float reactionT;
	public bool count;
	public int				guistate;

	void Start () {
		instruction = GetComponent<Text>();
		begin = GameObject.Find ("BeginText").GetComponent<Text>();
	}

	void Update (){
		switch(guistate){
		case 0:
			begin.enabled=true;
			break;
		case 1:
			begin.enabled=false;
			instruction.enabled=false;
		break;
		case 2:
		break;
		case 3:
			instruction.enabled=true;
			break;
		default:
			// Seconds modulo 60, then hundredths: a score of 75.437 shows "15:43".
			instruction.text = string.Format("{0:00}:{1:00}",(Mathf.Floor(score) % 60),Mathf.Floor((score*100)%100));
			break;
		}
		if(count)
			score += Time.deltaTime;
	}

	public void setCount(bool b){
		count=b;
	}

	public void sumState(bool reinit){
		if (reinit) {
			guistate = 0;
		} else {
			guistate++;
		}
	}
}
