/*
 * Handles the finish-line trigger and turns crossings into results. In a race, each runner
 * entering the trigger is stopped from entering again by disabling its capsule collider, then
 * placed in the first free of four time and name slots. The player's crossing goes through
 * CollidePlayer, which freezes the controller, shows the final time, awards experience and
 * championship points and reports achievements and a leaderboard score. After four crossings the
 * finish canvas opens and, in a championship, enemy points are added once. Outside a race any
 * trigger entry opens the finish canvas and calls CollidePlayer, whose finishPast flag makes later
 * calls do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultsShow : MonoBehaviour {

	/// <summary>
	/// Results panel: activated on each race crossing, with its child Text rewritten every time.
	/// </summary>
	public GameObject text;
	/// <summary>
	/// Chooses the timer (UITime or Score) and the controller type (FirstPersonController3D or
	/// FirstPersonController) used throughout.
	/// </summary>
	public bool is3D;
	/// <summary>
	/// Set at the end of CollidePlayer, so the finish work runs once per scene even if the trigger
	/// fires again.
	/// </summary>
	private bool finishPast = false;
	private Text finalTime;
	/// <summary>
	/// Finish times and names for places 1 to 4. An empty time string marks a free slot, so slots
	/// fill in crossing order.
	/// </summary>
	public string prim = "", seg = "", terc = "", cuart = "", primS = "", segS = "", tercS = "", cuartS = "";
	public AudioClip applause, lose;
	/// <summary>
	/// Static, so shared by every instance and not reset by Start. pos is the player's place;
	/// posEn1 to posEn3 are the places of the enemies named in ChampEn1 to ChampEn3, and an enemy
	/// only writes here when its name matches.
	/// </summary>
	public static int pos = 1, posEn1 = 2, posEn2 = 3, posEn3 = 4;
	private AudioSource m_AudioSource;
	public float newScore;
	/// <summary>
	/// Counts race crossings; at 4 the race is treated as over.
	/// </summary>
	private int numCol;
	/// <summary>
	/// Keeps CalculateEnemyPos to one run: a later trigger entry by a collider that is neither the
	/// player nor an enemy leaves numCol at 4 and would otherwise add enemy points again.
	/// </summary>
	private bool positionsCalc;

	// Use this for initialization
	void Start () {
		m_AudioSource = GetComponent<AudioSource> ();
		finishPast = false;
		numCol = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider collisions){
		//Races (4 runners)
		if (PlayerPrefs.GetInt ("IsRace") == 1) {
			text.SetActive (true);
			float raceTime;
			if (is3D) {
				raceTime = UITime.score;
			} else {
				raceTime = Score.score;
			}
			// Seconds modulo 60, then hundredths. For example, 12.345 gives Floor 12 and
			// Floor(1234.5) % 100 = 34, so "12:34". Whole minutes are dropped: 65.25 becomes
			// "05:25".
			string time = string.Format ("{0:00}:{1:00}", Mathf.Floor (raceTime) % 60, Mathf.Floor (raceTime * 100) % 100);
			//get 4 first positions
			//if its the player then 1
			if (collisions.name == "Head") {
				numCol++;
				if (Application.loadedLevelName == "110h2D") {
					GameObject.Find ("Ads").GetComponent<AdsManager> ().ShowFBanner ();
				}
				// With the collider disabled, the runner no longer enters the trigger, so it fills
				// one slot and adds to numCol once.
				collisions.GetComponent<CapsuleCollider> ().enabled = false;
				// The first empty slot wins. Once the first three are taken, the fourth slot is
				// assigned no matter what it held.
				if (prim == string.Empty) {
					prim = time;
					pos = 1;
					primS = collisions.GetComponent<HeadCollider>().playerName;
				} else if (seg == string.Empty) {
					seg = time;
					pos = 2;
					segS = collisions.GetComponent<HeadCollider>().playerName;
				} else if (terc == string.Empty) {
					terc = time;
					pos = 3;
					tercS = collisions.GetComponent<HeadCollider>().playerName;
				} else {
					cuart = time;
					pos = 4;
					cuartS = collisions.GetComponent<HeadCollider>().playerName;
				}
				// pos must be set before this call, since CollidePlayer picks the placement
				// message, sound, XP multiplier and championship points from it.
				CollidePlayer ();
			//if not stop the racer
			} else if (collisions.tag == "Enemy") {
				numCol++;
				collisions.GetComponent<CapsuleCollider> ().enabled = false;
				if (prim == string.Empty) {
					prim = time;
					primS = collisions.GetComponent<EnemyCollide> ().enName;
					// Only enemies whose name matches a stored championship name get a position;
					// the others just fill the slot.
					if (primS == PlayerPrefs.GetString("ChampEn1")){
						posEn1 = 1;
					} else if (primS == PlayerPrefs.GetString("ChampEn2")){
						posEn2 = 1;
					} else if (primS == PlayerPrefs.GetString("ChampEn3")){
						posEn3 = 1;
					}
				} else if (seg == string.Empty) {
					seg = time;
					segS = collisions.GetComponent<EnemyCollide> ().enName;
					if (segS == PlayerPrefs.GetString("ChampEn1")){
						posEn1 = 2;
					} else if (segS == PlayerPrefs.GetString("ChampEn2")){
						posEn2 = 2;
					} else if (segS == PlayerPrefs.GetString("ChampEn3")){
						posEn3 = 2;
					}
				} else if (terc == string.Empty) {
					terc = time;
					tercS = collisions.GetComponent<EnemyCollide> ().enName;
					if (tercS == PlayerPrefs.GetString("ChampEn1")){
						posEn1 = 3;
					} else if (tercS == PlayerPrefs.GetString("ChampEn2")){
						posEn2 = 3;
					} else if (tercS == PlayerPrefs.GetString("ChampEn3")){
						posEn3 = 3;
					}
				} else {
					cuart = time;
					cuartS = collisions.GetComponent<EnemyCollide> ().enName;
					if (cuartS == PlayerPrefs.GetString("ChampEn1")){
						posEn1 = 4;
					} else if (cuartS == PlayerPrefs.GetString("ChampEn2")){
						posEn2 = 4;
					} else if (cuartS == PlayerPrefs.GetString("ChampEn3")){
						posEn3 = 4;
					}
				}
			}
			// Rebuilt from all four slots on every crossing, so slots not yet filled show as blank
			// entries.
			text.GetComponentInChildren<Text> ().text = "Results:\n 1." + primS + " " + prim + "\n 2." + segS + " " + seg + "\n 3." + tercS + " " + terc + "\n 4." + cuartS + "\t" + cuart;

			//if all runners have finished finish the game showing the results
			if (numCol == 4) {
				if (is3D) {
					// Stops the 3D timer; the 2D Score timer is not stopped here.
					GameObject.Find ("TimeText").GetComponent<UITime> ().setCount (false);
				}
				foreach (Transform child in GameObject.FindWithTag ("FinishCanvas").transform) {
					child.gameObject.SetActive (true);
					// In a championship the restart button is relabelled to lead to the next
					// event.
					if (child.gameObject.name == "RestartBut" && PlayerPrefs.GetInt("IsChamp") == 1) {
						child.gameObject.GetComponentInChildren<Text>().text = "Next Event";
					}
				}
				if (PlayerPrefs.GetInt ("IsChamp") == 1) {
					if (!positionsCalc){
						positionsCalc = true;
						CalculateEnemyPos();
					}
				}
			}
		// Run to mark
		} else {
			// Not a race: any collider entering opens the finish canvas, with no name or tag
			// check.
			if (Application.loadedLevelName == "110h2D") {
				GameObject.Find ("Ads").GetComponent<AdsManager> ().ShowFBanner ();
			}
			foreach (Transform child in GameObject.FindWithTag ("FinishCanvas").transform) {
				child.gameObject.SetActive (true);
				if (child.gameObject.name == "RestartBut" && PlayerPrefs.GetInt("IsChamp") == 1) {
					child.gameObject.GetComponentInChildren<Text>().text = "Next Event";
				}
			}
			CollidePlayer();
		}
	}

	//finish the game
	void CollidePlayer(){
		// The finish sequence runs once: the live timer text is hidden, TimeFText is shown and
		// filled, the controller is stopped, then rewards and online reports follow.
		if (!finishPast) {
			GameObject.Find ("TimeText").GetComponent<Text> ().enabled = false;
			foreach (Transform child in GameObject.FindWithTag ("FinishCanvas").transform) {
				if (child.gameObject.name == "TimeFText"){
					child.gameObject.SetActive (true);
				}
			}
			// Found only after the loop above activated it, because GameObject.Find does not
			// return inactive objects.
			finalTime = GameObject.Find ("TimeFText").GetComponent<Text> ();
			if (!is3D) {
				GameObject.Find ("PauseBut").SetActive (false);
			}

			//get results
			if (is3D) {
				newScore = UITime.score;
				GameObject cardboardMain = GameObject.Find ("CardboardMain");
				// A kinematic body plus a disabled controller holds the 3D player at the line.
				cardboardMain.GetComponent<Rigidbody> ().isKinematic = true;
				cardboardMain.GetComponent<FirstPersonController3D> ().enabled = false;
				finalTime.text = "Time: " + string.Format ("{0:00}:{1:00}", Mathf.Floor (newScore) % 60, Mathf.Floor (newScore * 100) % 100);
				// The second line is the reaction time stored by StartRun3D, in the same
				// seconds:hundredths format.
				finalTime.text += "\n(" + string.Format ("{0:00}:{1:00}", Mathf.Floor (UITime.reactionT) % 60, Mathf.Floor (UITime.reactionT * 100) % 100) + ")";
				Social.ReportProgress ("ACHIEVEMENT_ID_FINISH_3D", 100.0, (bool success) => {
					// Respond to completion
				});
			} else {
				newScore = Score.score;
				GameObject cardboardMain = GameObject.Find ("CardboardMain");
				cardboardMain.GetComponent<FirstPersonController> ().enabled = false;
				finalTime.text = "Time: " + string.Format ("{0:00}:{1:00}", Mathf.Floor (newScore) % 60, Mathf.Floor (newScore * 100) % 100);
				finalTime.text += "\n(" + string.Format ("{0:00}:{1:00}", Mathf.Floor (Score.reactionT) % 60, Mathf.Floor (Score.reactionT * 100) % 100) + ")";
			}
			if (PlayerPrefs.GetInt ("IsCareer") == 1) {
				//record the best time as the new level of the enemies
				if (PlayerPrefs.GetInt ("EnemyLevel") > (int)Mathf.Floor (newScore) % 60) {
					PlayerPrefs.SetInt ("EnemyLevel", (int)Mathf.Floor (newScore) % 60);
				}
				//if its a race depending on the pos give more or less XP
				if (PlayerPrefs.GetInt ("IsRace") == 1) {
					// The placement message replaces the time text (assignment, not append).
					// Places 1 to 3 earn 3, 2 and 1 championship points; fourth earns none.
					switch (pos) {
					case 1:
						finalTime.text = "\n Winner!";
						m_AudioSource.PlayOneShot (applause);
						LevelUp (newScore, 2f);
						if (PlayerPrefs.GetInt ("IsChamp") == 1) {
							PlayerPrefs.SetInt ("ChampScore1", PlayerPrefs.GetInt ("ChampScore1") + 3);
						}
						break;
					case 2:
						finalTime.text = "\n Second Place!";
						m_AudioSource.PlayOneShot (applause);
						LevelUp (newScore, 1.5f);
						if (PlayerPrefs.GetInt ("IsChamp") == 1) {
							PlayerPrefs.SetInt ("ChampScore1", PlayerPrefs.GetInt ("ChampScore1") + 2);
						}
						break;
					case 3:
						finalTime.text = "\n Third Place!";
						m_AudioSource.PlayOneShot (applause);
						LevelUp (newScore, 1f);
						if (PlayerPrefs.GetInt ("IsChamp") == 1) {
							PlayerPrefs.SetInt ("ChampScore1", PlayerPrefs.GetInt ("ChampScore1") + 1);
						}
						break;
					case 4:
						finalTime.text = "\n Last Place!";
						m_AudioSource.PlayOneShot (lose);
						LevelUp (newScore, 0.5f);
						break;
					default:
						break;
					}
					//not a race give full XP
				} else {
					// Outside a race the multiplier is 1.
					LevelUp (newScore, 1);
				}
			}

			//ranked score achievements
			if (newScore < 12.8) {
				Social.ReportProgress ("ACHIEVEMENT_ID_UNDER_12_8", 100.0, (bool success) => {
						// Respond to completion
						});
			}
			if (newScore > 20) {
				Social.ReportProgress ("ACHIEVEMENT_ID_OVER_20", 100.0, (bool success) => {
						// Respond to completion
						});
			}
			// The finish achievement is reported on every run, followed by the leaderboard score
			// in milliseconds, truncated: 12.3456 s gives 12345.
			Social.ReportProgress ("ACHIEVEMENT_ID_FINISH", 100.0, (bool success) => {
					// Respond to completion
					});
			//leaderboards ranked
			Social.ReportScore ((long)(newScore*1000), "LEADERBOARD_ID", (bool success) => {
					// Handle success or failure
			});
			// Set only after all rewards, so the guard at the top blocks every later call.
			finishPast = true;
		}
	}

	//XP: experience normal - time -> (30 - time) * multiplier.
	//When level up remove the level * 50 amount. For example new level 2 -> level * 50 = 100.
	//The rest is new experience for the next levels
	private void LevelUp(float scoreAct, float mult){
		int levPl = PlayerPrefs.GetInt ("Level");
		int expPl = PlayerPrefs.GetInt ("Experience");
		// For example, level 2, 90 XP, a time of 12 s and multiplier 2 give 90 + 18 * 2 = 126.
		// That exceeds 100, so 26 XP remains and the level becomes 3. A time over 30 s makes the
		// gain negative.
		float newExp = expPl + (30 - scoreAct) * mult;
		// Strictly greater, and at most one level per call, even if the remainder passes the next
		// threshold.
		if (newExp > 50 * levPl) {
			newExp -= 50 * levPl;
			PlayerPrefs.SetInt ("Level", levPl + 1);
			//give points on player level up
			PlayerPrefs.SetInt ("Points", PlayerPrefs.GetInt ("Points") + 5 + 2*(levPl/5));
			finalTime.text += "\n Level Up! Go to improve your athlete.";
		}
		// The cast truncates toward zero, so 26.9 is stored as 26.
		PlayerPrefs.SetInt ("Experience", (int)newExp);
	}

	/// <summary>
	/// Adds championship points to each tracked enemy on the player's scale: 3 for first, 2 for
	/// second, 1 for third, and none for fourth or any other value.
	/// </summary>
	private void CalculateEnemyPos(){
		//enemy 1
		switch (posEn1) {
		case 1:
			PlayerPrefs.SetInt("ChampEnScore1", PlayerPrefs.GetInt("ChampEnScore1") + 3);
			break;
		case 2:
			PlayerPrefs.SetInt("ChampEnScore1", PlayerPrefs.GetInt("ChampEnScore1") + 2);
			break;
		case 3:
			PlayerPrefs.SetInt("ChampEnScore1", PlayerPrefs.GetInt("ChampEnScore1") + 1);
			break;
		default:
			break;
		}
		//enemy 2
		switch (posEn2) {
		case 1:
			PlayerPrefs.SetInt("ChampEnScore2", PlayerPrefs.GetInt("ChampEnScore2") + 3);
			break;
		case 2:
			PlayerPrefs.SetInt("ChampEnScore2", PlayerPrefs.GetInt("ChampEnScore2") + 2);
			break;
		case 3:
			PlayerPrefs.SetInt("ChampEnScore2", PlayerPrefs.GetInt("ChampEnScore2") + 1);
			break;
		default:
			break;
		}
		//enemy 3
		switch (posEn3) {
		case 1:
			PlayerPrefs.SetInt("ChampEnScore3", PlayerPrefs.GetInt("ChampEnScore3") + 3);
			break;
		case 2:
			PlayerPrefs.SetInt("ChampEnScore3", PlayerPrefs.GetInt("ChampEnScore3") + 2);
			break;
		case 3:
			PlayerPrefs.SetInt("ChampEnScore3", PlayerPrefs.GetInt("ChampEnScore3") + 1);
			break;
		default:
			break;
		}
	}

}
