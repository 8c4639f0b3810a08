/*
 * Runs the same start state machine as StartRun for the 3D scene, using the Cardboard trigger as
 * input, FirstPersonController3D as the controller and a child UITime as prompt and clock. Enemy
 * AI and the UITime count start at the pistol, and the next trigger records UITime.reactionT and
 * disables this component. A trigger during a wait reloads the scene. This class's own static
 * salFal flag then shows the false-start message on the object named Canvas.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class StartRun3D : MonoBehaviour {

	private float time;
	private int state; //0 nothing, 1 first click
	private static bool salFal = false;
	public AudioClip startPistol;
	private AudioSource m_AudioSource;
	private UITime uiT;
	
	void Start () {
		((FirstPersonController3D)gameObject.GetComponent ("FirstPersonController3D")).enabled = false;
		m_AudioSource = GetComponent<AudioSource> ();
		m_AudioSource.clip = startPistol;
		// Found once here; every state change and the clock start go through this child UITime
		// instance.
		uiT = gameObject.GetComponentInChildren<UITime> ();
		if (salFal) {
			StartCoroutine(ShowMessage(2f));
			// Cleared right after the message starts, so a later normal reload shows nothing.
			salFal = false;
		}
	}

	void Update () {
		switch (state) {
		case 0:
			//st 0
			uiT.sumState (true);
			if (Cardboard.SDK.CardboardTriggered) {
				UITime.score = 0f;
				//action
				((Animation)gameObject.GetComponent ("Animation")).Play ("Salida");
				state = 1;
				uiT.sumState (false);
				time = Time.timeSinceLevelLoad;
			}
			break;
		//Get ready
		case 1:
			if (Time.timeSinceLevelLoad - time > 2) {
				//action
				((Animation)gameObject.GetComponent ("Animation")).Play ("Salida 1");
				state = 2;
				uiT.sumState (false);
				time = Time.timeSinceLevelLoad;
			} else if (Cardboard.SDK.CardboardTriggered) {
				salFal = true;
				Application.LoadLevel (Application.loadedLevelName);
			}
			break;
		//pistol shot
		case 2:
			if (Time.timeSinceLevelLoad - time > 2) {
				//st 1
				GameObject.Find ("InstructionsInit").SetActive (false);
				uiT.sumState (false);
				m_AudioSource.Play ();
				state = 3;
				foreach (GameObject en in GameObject.FindGameObjectsWithTag("Enemy")){
					((AICharacterControl)en.GetComponent("AICharacterControl")).enabled = true;
				}
				uiT.count = true;
			} else if (Cardboard.SDK.CardboardTriggered) {
				salFal = true;
				Application.LoadLevel (Application.loadedLevelName);
			}
			break;
		//enable player controller with time measuring
		case 3:
			if (Cardboard.SDK.CardboardTriggered) {
				((Animation)gameObject.GetComponent ("Animation")).Play ("Salida 2"); //animation to start
				((FirstPersonController3D)gameObject.GetComponent ("FirstPersonController3D")).enabled = true;
				state = 0;
				UITime.reactionT = UITime.score;
				uiT.sumState (false);
				this.enabled = false;
			}
			break;
		default:
			break;
		}
	}

	public int getState(){
		return state;
	}
	
	//False start message
	IEnumerator ShowMessage (float delay){
		// The message stays visible for delay seconds, which is 2 from Start, then is hidden.
		GameObject canvas = GameObject.Find ("Canvas");
		m_AudioSource.PlayOneShot (startPistol, 0.5f);
		foreach (Transform child in canvas.transform) {
			if (child.gameObject.name == "FalseStartText"){
				child.gameObject.SetActive (true);
			}
		}
		yield return new WaitForSeconds(delay);
		foreach (Transform child in canvas.transform) {
			if (child.gameObject.name == "FalseStartText"){
				child.gameObject.SetActive (false);
			}
		}
	}
	
}
