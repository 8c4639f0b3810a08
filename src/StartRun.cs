/*
 * Runs the 2D start as a tap-driven state machine. A tap in state 0 resets the clock and plays the
 * first animation; after more than 2 s a second one plays. After 2 s more the pistol sounds, the
 * clock starts and enemy AI is enabled. The next tap starts the player, stores the reaction time
 * and disables this component. A tap during either wait is a false start: the scene reloads, and
 * the static salFal flag survives the reload so Start shows a warning.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class StartRun : MonoBehaviour {

	private float time;
	private int state; //0 nothing, 1 first click
	/// <summary>
	/// Static, so it outlives Application.LoadLevel and is read by the new instance's Start.
	/// </summary>
	private static bool salFal = false;
	public AudioClip startPistol;
	private AudioSource m_AudioSource;
	
	void Start () {
		((FirstPersonController)gameObject.GetComponent ("FirstPersonController")).enabled = false;
		m_AudioSource = GetComponent<AudioSource> ();
		m_AudioSource.clip = startPistol;
		if (salFal) {
			StartCoroutine(ShowMessage(2f));
			salFal = false;
		}
	}

	void Update () {
		switch (state) {
		case 0:
			//st 0
			((Score)gameObject.GetComponent ("Score")).sumState (true);
			if ((Input.GetMouseButtonDown (0))) {
				Score.score = 0f;
				//action
				((Animation)gameObject.GetComponent ("Animation")).Play ("Salida");
				state = 1;
				((Score)gameObject.GetComponent ("Score")).sumState (false);
				time = Time.timeSinceLevelLoad;
			}
			break;
		//Get ready
		case 1:
			if (Time.timeSinceLevelLoad - time > 2) {
				//action
				((Animation)gameObject.GetComponent ("Animation")).Play ("Salida 1");
				state = 2;
				((Score)gameObject.GetComponent ("Score")).sumState (false);
				time = Time.timeSinceLevelLoad;
			} else if (Input.GetMouseButtonDown (0)) {
				salFal = true;
				Application.LoadLevel (Application.loadedLevelName);
			}
			break;
		//pistol shot
		case 2:
			if (Time.timeSinceLevelLoad - time > 2) {
				//st 1
				GameObject.Find ("InstructionsInit").SetActive (false);
				((Score)gameObject.GetComponent ("Score")).sumState (false);
				m_AudioSource.Play ();
				state = 3;
				((Score)gameObject.GetComponent ("Score")).count = true;
				foreach (GameObject en in GameObject.FindGameObjectsWithTag("Enemy")){
					((AICharacterControl)en.GetComponent("AICharacterControl")).enabled = true;
				}
			} else if (Input.GetMouseButtonDown (0)) {
				salFal = true;
				Application.LoadLevel (Application.loadedLevelName);
			}
			break;
		//enable player controller with time measuring
		case 3:
			if (Input.GetMouseButtonDown (0)) {
				((Animation)gameObject.GetComponent ("Animation")).Play ("Salida 2"); //animation to start
				((FirstPersonController)gameObject.GetComponent ("FirstPersonController")).enabled = true;
				state = 0;
				// The clock has run since the pistol, so this is the reaction time: a tap 0.3 s
				// after the shot stores 0.3. That time also stays inside the final score.
				Score.reactionT = Score.score;
				((Score)gameObject.GetComponent ("Score")).sumState (false);
				GameObject.Find ("PauseBut").GetComponent<Image>().enabled = true;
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
		GameObject canvas = GameObject.Find ("/TCanvas");
		m_AudioSource.PlayOneShot (startPistol, 0.5f);
		foreach (Transform child in canvas.transform) {
			if (child.gameObject.name == "FalseStartText"){
				child.gameObject.SetActive (true);
			}
		}
		// Hidden again after delay seconds; Start passes 2.
		yield return new WaitForSeconds(delay);
		foreach (Transform child in canvas.transform) {
			if (child.gameObject.name == "FalseStartText"){
				child.gameObject.SetActive (false);
			}
		}
	}

}
