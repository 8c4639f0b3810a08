/*
 * Builds and shows the end-of-event results table, with the player's marks and, in race mode,
 * three rivals' names and marks, keeping all of it in PlayerPrefs between calls. ShowResults reads
 * IsRace and NumLanzJab to pick the round. It draws rival marks with setMark for a championship or
 * RandomMark otherwise, saves them with the running bests under the LanzJab keys, and writes a
 * three-column text table. After the third round, unless pause is set, FinishCompetition reports
 * achievements. In career mode it also places the player against the rival bests, awards
 * experience through LevelUp and championship points through CalculateEnemyPos.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs an AudioSource on the same GameObject, fetched in Start, to play the applause and lose
/// clips.
/// </summary>
public class JavelinResults : MonoBehaviour {

	/// <summary>
	/// Panel whose first Text child receives the whole table; ShowResults activates it and
	/// HideResults deactivates it.
	/// </summary>
	public GameObject text;

	/// <summary>
	/// False shows a banner through the AdsManager on the object named Ads, true hides TimeText
	/// instead; FinishCompetition also reports one extra achievement when true.
	/// </summary>
	public bool is3D;

	//Results
	public static int pos = 1;

	//Enemy
	public string[] names;
	/// <summary>
	/// Rival names, loaded in Start from the ChampEn keys and replaced by draws from names until
	/// all three differ.
	/// </summary>
	public string enName1;
	public string enName2;
	public string enName3;


	public AudioClip applause;
	public AudioClip lose;
	private AudioSource m_AudioSource;

	/// <summary>
	/// A missing key gives an empty string rather than null, so the Equals checks in ShowResults
	/// cannot throw on these names.
	/// </summary>
	void Start(){
		
		m_AudioSource = GetComponent<AudioSource>();
		enName1 = PlayerPrefs.GetString ("ChampEn1", string.Empty);
		enName2 = PlayerPrefs.GetString ("ChampEn2", string.Empty);
		enName3 = PlayerPrefs.GetString ("ChampEn3", string.Empty);
	}

	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// With pause true the same table is rebuilt from stored values. Rival marks are still drawn
	/// but thrown away, the finish canvas is left alone and FinishCompetition is not called, though
	/// the non-race branch still raises the player's best.
	/// </summary>
	public void ShowResults(bool pause){

		text.SetActive (true);

		if (!is3D) {
			GameObject.Find ("Ads").GetComponent<AdsManager> ().ShowFBanner ();
		} else {
			GameObject.Find ("TimeText").SetActive (false);
		}

		if (! pause) {
			// Every child of the FinishCanvas object is activated. NextBut is then adjusted only
			// when NumLanzJab is 3: relabelled Next Event in a championship, hidden otherwise.
			foreach(Transform child in GameObject.FindWithTag("FinishCanvas").transform){
				child.gameObject.SetActive(true);

				if (child.gameObject.name == "NextBut") {
					if (PlayerPrefs.GetInt ("NumLanzJab") == 3) {
						if (PlayerPrefs.GetInt ("IsChamp") == 1) {
							child.gameObject.GetComponentInChildren<Text> ().text = "Next Event";
						} else {
							child.gameObject.SetActive (false);
						}
					}
				}
			}
		}

		string mark1;
		string mark2;
		string mark3;

		string yourMark;
		string yourSecondMark;
		string yourLastMark;
		// IsRace 1 adds three rivals to the table; any other value shows only the player's row.
		switch (PlayerPrefs.GetInt ("IsRace")) {
		case 1:
			// Championship rivals all use ChampLevel through setMark; others use RandomMark, which
			// follows JavEnemyLevel.
			if (PlayerPrefs.GetInt("IsChamp") == 1){
				mark1 = setMark (PlayerPrefs.GetInt ("ChampLevel"));
				mark2 = setMark (PlayerPrefs.GetInt ("ChampLevel"));
				mark3 = setMark (PlayerPrefs.GetInt ("ChampLevel"));
			} else {
				mark1 = RandomMark ();
				mark2 = RandomMark ();
				mark3 = RandomMark ();
			}

			yourMark = "";
			yourSecondMark = "";
			yourLastMark = "";

			// NumLanzJab picks how many columns are filled; the unfilled ones are drawn as --.--.
			switch (PlayerPrefs.GetInt ("NumLanzJab")) {
			case 1:

				if (!pause) {
					// Redraws all three rivals until no two names match. Names saved by a
					// championship that already differ are kept as they are. The empty defaults
					// from Start always match each other, so they always force a draw.
					while (enName1.Equals (enName2) || enName1.Equals (enName3) || enName2.Equals (enName3)) {
						enName1 = names [Random.Range (0, names.Length)];
						enName2 = names [Random.Range (0, names.Length)];
						enName3 = names [Random.Range (0, names.Length)];
					}

					// Round one seeds each rival's first mark and running best, and seeds the
					// player's best BLanzJab from LanzJab1, so rounds two and three have values to
					// compare against.
					PlayerPrefs.SetString ("LanzJabEn1", enName1);
					PlayerPrefs.SetString ("LanzJabEn2", enName2);
					PlayerPrefs.SetString ("LanzJabEn3", enName3);

					PlayerPrefs.SetString ("LanzJabEn1_1", mark1);
					PlayerPrefs.SetString ("LanzJabEn2_1", mark2);
					PlayerPrefs.SetString ("LanzJabEn3_1", mark3);

					PlayerPrefs.SetString ("BLanzJabEn1", mark1);
					PlayerPrefs.SetString ("BLanzJabEn2", mark2);
					PlayerPrefs.SetString ("BLanzJabEn3", mark3);

					PlayerPrefs.SetString ("BLanzJab", PlayerPrefs.GetString ("LanzJab1"));
				}

				// A stored mark of exactly 00.00 is shown as XX.XX; any other text is shown
				// unchanged.
				if (PlayerPrefs.GetString ("LanzJab1") == "00.00") {
					yourMark = "XX.XX";
				} else {
					yourMark = PlayerPrefs.GetString ("LanzJab1");
				}

				text.GetComponentInChildren<Text> ().text = 
					"You\n" +
					yourMark + " --.-- --.--\n";
				text.GetComponentInChildren<Text> ().text +=
					PlayerPrefs.GetString ("LanzJabEn1") + "\n" + 
					PlayerPrefs.GetString ("LanzJabEn1_1") + " --.-- --.--\n";
				text.GetComponentInChildren<Text> ().text +=
					PlayerPrefs.GetString ("LanzJabEn2") + "\n" + 
					PlayerPrefs.GetString ("LanzJabEn2_1") + " --.-- --.--\n";
				text.GetComponentInChildren<Text> ().text +=
					PlayerPrefs.GetString ("LanzJabEn3") + "\n" + 
					PlayerPrefs.GetString ("LanzJabEn3_1") + " --.-- --.--";
				break;

			case 2:

				if (!pause) {
					PlayerPrefs.SetString ("LanzJabEn1_2", mark1);
					PlayerPrefs.SetString ("LanzJabEn2_2", mark2);
					PlayerPrefs.SetString ("LanzJabEn3_2", mark3);

					// Bests rise only on a strict float increase. For example, a best of 61.20 and
					// a second mark of 63.05 play applause and store 63.05; a mark of 00.00 parses
					// as 0 and cannot replace a positive best.
					if (float.Parse (PlayerPrefs.GetString ("BLanzJab")) < float.Parse (PlayerPrefs.GetString ("LanzJab2"))) {
						m_AudioSource.PlayOneShot (applause);
						PlayerPrefs.SetString ("BLanzJab", PlayerPrefs.GetString ("LanzJab2"));
					}
						
					// Each rival's best follows the same rule, so BLanzJabEn1 ends as the largest
					// of that rival's marks so far.
					if (float.Parse (PlayerPrefs.GetString ("BLanzJabEn1")) < float.Parse (PlayerPrefs.GetString ("LanzJabEn1_2"))) {
						PlayerPrefs.SetString ("BLanzJabEn1", PlayerPrefs.GetString ("LanzJabEn1_2"));
					}
					if (float.Parse (PlayerPrefs.GetString ("BLanzJabEn2")) < float.Parse (PlayerPrefs.GetString ("LanzJabEn2_2"))) {
						PlayerPrefs.SetString ("BLanzJabEn2", PlayerPrefs.GetString ("LanzJabEn2_2"));
					}
					if (float.Parse (PlayerPrefs.GetString ("BLanzJabEn3")) < float.Parse (PlayerPrefs.GetString ("LanzJabEn3_2"))) {
						PlayerPrefs.SetString ("BLanzJabEn3", PlayerPrefs.GetString ("LanzJabEn3_2"));
					}
				}
					
				if (PlayerPrefs.GetString ("LanzJab1") == "00.00") {
					yourMark = "XX.XX";
				} else {
					yourMark = PlayerPrefs.GetString ("LanzJab1");
				}
					
				if (PlayerPrefs.GetString ("LanzJab2") == "00.00") {
					yourSecondMark = "XX.XX";
				} else {
					yourSecondMark = PlayerPrefs.GetString ("LanzJab2");
				}

				text.GetComponentInChildren<Text> ().text = "You\n" + yourMark + " " + yourSecondMark + " --.--\n";
				text.GetComponentInChildren<Text> ().text +=
					PlayerPrefs.GetString ("LanzJabEn1") + "\n" + 
					PlayerPrefs.GetString ("LanzJabEn1_1") + " " + PlayerPrefs.GetString ("LanzJabEn1_2") + " --.--\n"; 
				text.GetComponentInChildren<Text> ().text +=
					PlayerPrefs.GetString ("LanzJabEn2") + "\n" + 
					PlayerPrefs.GetString ("LanzJabEn2_1") + " " + PlayerPrefs.GetString ("LanzJabEn2_2") + " --.--\n";
				text.GetComponentInChildren<Text> ().text +=
					PlayerPrefs.GetString ("LanzJabEn3") + "\n" + 
					PlayerPrefs.GetString ("LanzJabEn3_1") + " " + PlayerPrefs.GetString ("LanzJabEn3_2") + " --.--";
				break;

			case 3:

				if (!pause) {
					PlayerPrefs.SetString ("LanzJabEn1_3", mark1);
					PlayerPrefs.SetString ("LanzJabEn2_3", mark2);
					PlayerPrefs.SetString ("LanzJabEn3_3", mark3);

					if (float.Parse (PlayerPrefs.GetString ("BLanzJab")) < float.Parse (PlayerPrefs.GetString ("LanzJab3"))) {
						m_AudioSource.PlayOneShot (applause);
						PlayerPrefs.SetString ("BLanzJab", PlayerPrefs.GetString ("LanzJab3"));	
					}

					if (float.Parse (PlayerPrefs.GetString ("BLanzJabEn1")) < float.Parse (PlayerPrefs.GetString ("LanzJabEn1_3"))) {
						PlayerPrefs.SetString ("BLanzJabEn1", PlayerPrefs.GetString ("LanzJabEn1_3"));
					}
					if (float.Parse (PlayerPrefs.GetString ("BLanzJabEn2")) < float.Parse (PlayerPrefs.GetString ("LanzJabEn2_3"))) {
						PlayerPrefs.SetString ("BLanzJabEn2", PlayerPrefs.GetString ("LanzJabEn2_3"));
					}
					if (float.Parse (PlayerPrefs.GetString ("BLanzJabEn3")) < float.Parse (PlayerPrefs.GetString ("LanzJabEn3_3"))) {
						PlayerPrefs.SetString ("BLanzJabEn3", PlayerPrefs.GetString ("LanzJabEn3_3"));
					}
					// Comes after all three rounds' bests are saved, because FinishCompetition
					// reads the BLanzJab and BLanzJabEn keys.
					FinishCompetition (true);
				}

				if (PlayerPrefs.GetString ("LanzJab1") == "00.00") {
					yourMark = "XX.XX";
				} else {
					yourMark = PlayerPrefs.GetString ("LanzJab1");
				}

				if (PlayerPrefs.GetString ("LanzJab2") == "00.00") {
					yourSecondMark = "XX.XX";
				} else {
					yourSecondMark = PlayerPrefs.GetString ("LanzJab2");
				}

				if (PlayerPrefs.GetString ("LanzJab3") == "00.00") {
					yourLastMark = "XX.XX";
				} else {
					yourLastMark = PlayerPrefs.GetString ("LanzJab3");
				}

				text.GetComponentInChildren<Text> ().text = 
					   "You\n" +
					   yourMark + " " + yourSecondMark + " " + yourLastMark + "\n";
				text.GetComponentInChildren<Text> ().text +=
					PlayerPrefs.GetString ("LanzJabEn1") + "\n" +
					PlayerPrefs.GetString ("LanzJabEn1_1") + " " + PlayerPrefs.GetString ("LanzJabEn1_2") + " " + PlayerPrefs.GetString ("LanzJabEn1_3") + "\n";
				text.GetComponentInChildren<Text> ().text +=
					PlayerPrefs.GetString ("LanzJabEn2") + "\n" +
					PlayerPrefs.GetString ("LanzJabEn2_1") + " " + PlayerPrefs.GetString ("LanzJabEn2_2") + " " + PlayerPrefs.GetString ("LanzJabEn2_3") + "\n";
				text.GetComponentInChildren<Text> ().text +=
					PlayerPrefs.GetString ("LanzJabEn3") + "\n" +
					PlayerPrefs.GetString ("LanzJabEn3_1") + " " + PlayerPrefs.GetString ("LanzJabEn3_2") + " " + PlayerPrefs.GetString ("LanzJabEn3_3");
				break;
			// Any NumLanzJab other than 1, 2 or 3 repeats the round-one setup, but shows LanzJab1
			// as stored, without the XX.XX substitution.
			default:
				if (!pause) {
					while (enName1.Equals (enName2) || enName1.Equals (enName3) || enName2.Equals (enName3)) {
						enName1 = names [Random.Range (0, names.Length)];
						enName2 = names [Random.Range (0, names.Length)];
						enName3 = names [Random.Range (0, names.Length)];
					}

					PlayerPrefs.SetString ("LanzJabEn1", enName1);
					PlayerPrefs.SetString ("LanzJabEn2", enName2);
					PlayerPrefs.SetString ("LanzJabEn3", enName3);

					PlayerPrefs.SetString ("LanzJabEn1_1", mark1);
					PlayerPrefs.SetString ("LanzJabEn2_1", mark2);
					PlayerPrefs.SetString ("LanzJabEn3_1", mark3);

					PlayerPrefs.SetString ("BLanzJabEn1", mark1);
					PlayerPrefs.SetString ("BLanzJabEn2", mark2);
					PlayerPrefs.SetString ("BLanzJabEn3", mark3);

					PlayerPrefs.SetString ("BLanzJab", PlayerPrefs.GetString ("LanzJab1"));
				}

				text.GetComponentInChildren<Text> ().text = 
					"You\n" + 
					PlayerPrefs.GetString ("LanzJab1") + " --.-- --.--\n";
				text.GetComponentInChildren<Text> ().text +=
					PlayerPrefs.GetString ("LanzJabEn1") + "\n" +
					PlayerPrefs.GetString ("LanzJabEn1_1") + " --.-- --.--\n";
				text.GetComponentInChildren<Text> ().text +=
					PlayerPrefs.GetString ("LanzJabEn2") + "\n" +
					PlayerPrefs.GetString ("LanzJabEn2_1") + " --.-- --.--\n";
				text.GetComponentInChildren<Text> ().text +=
					PlayerPrefs.GetString ("LanzJabEn3") + "\n" +
					PlayerPrefs.GetString ("LanzJabEn3_1") + " --.-- --.--";
				break;
			}
			break;
		// Without rivals, BLanzJab is updated whatever pause is; only the FinishCompetition call
		// is guarded.
		default:
			string yourMark2 = "";
			string yourMark3 = "";
			switch (PlayerPrefs.GetInt ("NumLanzJab")) {
			case 1:
				if (PlayerPrefs.GetString ("LanzJab1") == "00.00") {
					yourMark = "XX.XX";
				} else {
					yourMark = PlayerPrefs.GetString ("LanzJab1");
				}
				text.GetComponentInChildren<Text> ().text = 
					"You\n" +
					yourMark + " --.-- --.--\n";
				// Round one resets the best to the first mark, discarding any earlier best.
				PlayerPrefs.SetString ("BLanzJab", PlayerPrefs.GetString ("LanzJab1"));
				break;
			case 2:
				if (PlayerPrefs.GetString ("LanzJab1") == "00.00") {
					yourMark = "XX.XX";
				} else {
					yourMark = PlayerPrefs.GetString ("LanzJab1");
				}

				if (PlayerPrefs.GetString ("LanzJab2") == "00.00") {
					yourMark2 = "XX.XX";
				} else {
					yourMark2 = PlayerPrefs.GetString ("LanzJab2");
				}
				text.GetComponentInChildren<Text> ().text =
					"You\n" +
					yourMark + " " + yourMark2 + " --.--\n";
				if (float.Parse (PlayerPrefs.GetString ("BLanzJab")) < float.Parse (PlayerPrefs.GetString ("LanzJab2"))) {
					PlayerPrefs.SetString ("BLanzJab", PlayerPrefs.GetString ("LanzJab2"));
				}
				break;
			case 3:
				if (PlayerPrefs.GetString ("LanzJab1") == "00.00") {
					yourMark = "XX.XX";
				} else {
					yourMark = PlayerPrefs.GetString ("LanzJab1");
				}

				if (PlayerPrefs.GetString ("LanzJab2") == "00.00") {
					yourMark2 = "XX.XX";
				} else {
					yourMark2 = PlayerPrefs.GetString ("LanzJab2");
				}

				if (PlayerPrefs.GetString ("LanzJab3") == "00.00") {
					yourMark3 = "XX.XX";
				} else {
					yourMark3 = PlayerPrefs.GetString ("LanzJab3");
				}
				
				text.GetComponentInChildren<Text> ().text =
					"You\n" +
					yourMark + " " + yourMark2 + " " + yourMark3 + "\n";
				if (float.Parse (PlayerPrefs.GetString ("BLanzJab")) < float.Parse (PlayerPrefs.GetString ("LanzJab3"))) {
					PlayerPrefs.SetString ("BLanzJab", PlayerPrefs.GetString ("LanzJab3"));
				}
				if (!pause) {
					// Passing false makes FinishCompetition skip placement and award experience at
					// multiplier 1.0.
					FinishCompetition (false);
				}
				break;
			default:
				text.GetComponentInChildren<Text> ().text = 
					"You\n" +
					PlayerPrefs.GetString ("LanzJab1") + " --.-- --.--";
				PlayerPrefs.SetString ("BLanzJab", PlayerPrefs.GetString ("LanzJab1"));
				break;
			}
			break;
		}

	}

	/// <summary>
	/// Hides only the table panel; the FinishCanvas children activated by ShowResults stay active.
	/// </summary>
	public void HideResults(){
		text.SetActive (false);
	}

	/// <summary>
	/// Draws a rival mark from a window 10 wide ending at a ceiling set by JavEnemyLevel. At level
	/// 0 the ceiling is 34, so marks fall from 24.00 to 34.00; at level 75 it is 76, giving 66.00
	/// to 76.00. The result is two-decimal text, the same form the LanzJab keys store.
	/// </summary>
	string RandomMark(){
		float mark = 0;
		// Because FinishCompetition sets this level from the player's best, the ceiling sits one
		// above the whole part of that best.
		int j = PlayerPrefs.GetInt ("JavEnemyLevel", 0);
		if (j == 0) {
			mark = 34 + Random.Range (-10f, 0f);
		} else {
			mark = (j+1) + Random.Range (-10f, 0f);
		}
		return mark.ToString ("F2");
	}

	/// <summary>
	/// Maps a championship level to a fixed range: level 1 gives 27.00 to 32.00, 2 gives 35.54 to
	/// 45.54, 3 gives 55.54 to 65.54, 4 gives 80.00 to 88.00, and 5 or any other value gives 93.54
	/// to 98.54.
	/// </summary>
	string setMark(int level){
		float mark = 0;
		switch (level) {
		case 1: 
			mark = 32 + Random.Range (-5f, 0f);
			break;
		case 2: 
			mark = 45.54f + Random.Range (-10f, 0f);
			break;
		case 3: 
			mark = 65.54f + Random.Range (-10f, 0f);
			break;
		case 4: 
			mark = 88 + Random.Range (-8f, 0f);
			break;
		case 5: 
			mark = 98.54f + Random.Range (-5f, 0f);
			break;
		default:
			mark = 98.54f + Random.Range (-5f, 0f);
			break;
		}
		return mark.ToString("F2");
	}

	/// <summary>
	/// Outside career mode only the achievements are reported. In career mode it also submits the
	/// best to the leaderboard and updates JavEnemyLevel. It awards experience and, when
	/// competition is true, sets a place and championship points.
	/// </summary>
	void FinishCompetition(bool competition){
		if (is3D) {
			Social.ReportProgress ("ACHIEVEMENT_ID_PLACEHOLDER_1", 100d, (bool success) => {
			});
		}
		Social.ReportProgress ("ACHIEVEMENT_ID_PLACEHOLDER_2", 100d, (bool success) => {
		});

		if (PlayerPrefs.GetInt ("IsCareer") == 1) {
			Debug.Log (float.Parse(PlayerPrefs.GetString ("BLanzJab")) * 100);
			// The leaderboard takes the best times 100 as a whole number; for example 75.25 is
			// sent as 7525.
			Social.ReportScore ((long)(float.Parse(PlayerPrefs.GetString ("BLanzJab")) * 100), "LEADERBOARD_ID_PLACEHOLDER", (bool success) => {
			});
			// In career mode the rival level becomes the whole metres of the best throw, and it
			// only ever rises. For example, a best of 75.30 is stored as 75.
			if (PlayerPrefs.GetInt ("JavEnemyLevel") < float.Parse (PlayerPrefs.GetString ("BLanzJab"))) {
				PlayerPrefs.SetInt ("JavEnemyLevel", (int)(float.Parse (PlayerPrefs.GetString ("BLanzJab"))));
			}
			// The place is one plus the number of rivals whose best is strictly higher, since
			// every test uses >=, so a tie goes to the player. For example, beating BLanzJabEn1
			// and BLanzJabEn3 but not BLanzJabEn2 gives Second.
			if (competition) {
				if (float.Parse (PlayerPrefs.GetString ("BLanzJab")) >= float.Parse (PlayerPrefs.GetString ("BLanzJabEn1"))) {
					if (float.Parse (PlayerPrefs.GetString ("BLanzJab")) >= float.Parse (PlayerPrefs.GetString ("BLanzJabEn2"))) {
						if (float.Parse (PlayerPrefs.GetString ("BLanzJab")) >= float.Parse (PlayerPrefs.GetString ("BLanzJabEn3"))) {
							GameObject.Find ("PosText").GetComponent<Text> ().text = "Winner";
							m_AudioSource.PlayOneShot (applause);
							// Winning adds 3 championship points with experience multiplier 2.0;
							// Second, Third and Last give 2, 1 and 0 points with 1.5, 1.0 and 0.5.
							LevelUp (float.Parse (PlayerPrefs.GetString ("BLanzJab")), 2.0f);
							if (PlayerPrefs.GetInt ("IsChamp") == 1) {
								PlayerPrefs.SetInt ("ChampScore1", PlayerPrefs.GetInt ("ChampScore1") + 3);
								CalculateEnemyPos (1);
							}
						} else {
							GameObject.Find ("PosText").GetComponent<Text> ().text = "Second";
							LevelUp (float.Parse (PlayerPrefs.GetString ("BLanzJab")), 1.5f);
							if (PlayerPrefs.GetInt ("IsChamp") == 1) {
								PlayerPrefs.SetInt ("ChampScore1", PlayerPrefs.GetInt ("ChampScore1") + 2);
								CalculateEnemyPos (2);
							}
						}
					} else if (float.Parse (PlayerPrefs.GetString ("BLanzJab")) >= float.Parse (PlayerPrefs.GetString ("BLanzJabEn3"))) {
						GameObject.Find ("PosText").GetComponent<Text> ().text = "Second";
						LevelUp (float.Parse (PlayerPrefs.GetString ("BLanzJab")), 1.5f);
						if (PlayerPrefs.GetInt ("IsChamp") == 1) {
							PlayerPrefs.SetInt ("ChampScore1", PlayerPrefs.GetInt ("ChampScore1") + 2);
							CalculateEnemyPos (2);
						}
					} else {
						GameObject.Find ("PosText").GetComponent<Text> ().text = "Third";
						LevelUp (float.Parse (PlayerPrefs.GetString ("BLanzJab")), 1.0f);
						if (PlayerPrefs.GetInt ("IsChamp") == 1) {
							PlayerPrefs.SetInt ("ChampScore1", PlayerPrefs.GetInt ("ChampScore1") + 1);
							CalculateEnemyPos (3);
						}
					}
				} else if (float.Parse (PlayerPrefs.GetString ("BLanzJab")) >= float.Parse (PlayerPrefs.GetString ("BLanzJabEn2"))) {
					if (float.Parse (PlayerPrefs.GetString ("BLanzJab")) >= float.Parse (PlayerPrefs.GetString ("BLanzJabEn3"))) {
						GameObject.Find ("PosText").GetComponent<Text> ().text = "Second";
						LevelUp (float.Parse (PlayerPrefs.GetString ("BLanzJab")), 1.5f);
						if (PlayerPrefs.GetInt ("IsChamp") == 1) {
							PlayerPrefs.SetInt ("ChampScore1", PlayerPrefs.GetInt ("ChampScore1") + 2);
							CalculateEnemyPos (2);
						}
					} else {
						GameObject.Find ("PosText").GetComponent<Text> ().text = "Third";
						LevelUp (float.Parse (PlayerPrefs.GetString ("BLanzJab")), 1.0f);
						if (PlayerPrefs.GetInt ("IsChamp") == 1) {
							PlayerPrefs.SetInt ("ChampScore1", PlayerPrefs.GetInt ("ChampScore1") + 1);
							CalculateEnemyPos (3);
						}
					}
				} else if (float.Parse (PlayerPrefs.GetString ("BLanzJab")) >= float.Parse (PlayerPrefs.GetString ("BLanzJabEn3"))) {
					GameObject.Find ("PosText").GetComponent<Text> ().text = "Third";
					LevelUp (float.Parse (PlayerPrefs.GetString ("BLanzJab")), 1.0f);
					if (PlayerPrefs.GetInt ("IsChamp") == 1) {
						PlayerPrefs.SetInt ("ChampScore1", PlayerPrefs.GetInt ("ChampScore1") + 1);
						CalculateEnemyPos (3);
					}
				} else {
					// Only Last plays the lose clip, and the player's championship score is left
					// unchanged.
					GameObject.Find ("PosText").GetComponent<Text> ().text = "Last";
					m_AudioSource.PlayOneShot (lose);
					LevelUp (float.Parse (PlayerPrefs.GetString ("BLanzJab")), 0.5f);
					if (PlayerPrefs.GetInt ("IsChamp") == 1) {
						CalculateEnemyPos (4);
					}
				}
			} else {
				// Outside a competition PosText is not set first, so a level-up message from
				// LevelUp is appended to whatever it already shows.
				LevelUp (float.Parse (PlayerPrefs.GetString ("BLanzJab")), 1.0f);
			}

			// These two achievements depend on the best alone, checked after placement: above
			// 98.48 or below 10.
			if (float.Parse (PlayerPrefs.GetString ("BLanzJab")) > 98.48f) {
				Social.ReportProgress ("ACHIEVEMENT_ID_PLACEHOLDER_3", 100d, (bool success) => {
				});
			}
			if (float.Parse (PlayerPrefs.GetString ("BLanzJab")) < 10f) {
				Social.ReportProgress ("ACHIEVEMENT_ID_PLACEHOLDER_4", 100d, (bool success) => {
				});
			}
		}
	}

	/// <summary>
	/// Adds a tenth of the score times mult to Experience and levels up when the total passes 50
	/// times the current level. For example, at level 4 with 190 experience, a best of 75.30 and
	/// mult 2.0 gives 190 + 15.06 = 205.06. That passes 200, so the level becomes 5, experience is
	/// stored as 5 after truncation, and Points rise by 5.
	/// </summary>
	void LevelUp(float scoreAct, float mult){
		int lvAct = PlayerPrefs.GetInt ("Level");
		int expAct = PlayerPrefs.GetInt ("Experience");
		float newExp = expAct + (scoreAct / 10) * mult;

		// At most one level is gained per call, and any surplus beyond the next threshold stays in
		// Experience. At level 0 the threshold is 0, so any positive gain levels up.
		if (newExp > 50 * lvAct) {
			newExp -= (50 * lvAct);
			PlayerPrefs.SetInt ("Level", (lvAct + 1));
			// Integer division steps the bonus every five levels: 5 points up to level 4, 7 from 5
			// to 9, 9 from 10 to 14.
			PlayerPrefs.SetInt ("Points", PlayerPrefs.GetInt ("Points") + 5 + (2 * (lvAct / 5)));
			// Appends to PosText, so the place text must already be set; FinishCompetition sets it
			// before calling here.
			GameObject.Find ("PosText").GetComponent<Text> ().text += "\n Level Up! Go to improve your athlete.";
		}
		PlayerPrefs.SetInt ("Experience", (int)newExp);
	}

	/// <summary>
	/// Ranks the rivals by best mark and adds championship points to the ChampEnScore keys by rank,
	/// given the player's place. Counting the player's own 3, 2, 1 or 0, each place hands out 6 in
	/// total. A first leaves 2 and 1 to the top two rivals, second gives 3 and 1, third 3 and 2,
	/// last 3, 2 and 1.
	/// </summary>
	void CalculateEnemyPos(int userPos){
		float enScore1 = float.Parse (PlayerPrefs.GetString ("BLanzJabEn1"));
		float enScore2 = float.Parse (PlayerPrefs.GetString ("BLanzJabEn2"));
		float enScore3 = float.Parse (PlayerPrefs.GetString ("BLanzJabEn3"));

		string max = string.Empty;
		string med = string.Empty;
		string min = string.Empty;

		// Comparisons are strict, so on a tie the later rival ranks higher; for example, equal
		// bests for rivals 1 and 2 always put rival 2 above rival 1.
		if (enScore1 > enScore2) {
			if (enScore1 > enScore3) {
				if (enScore2 > enScore3) {
					max = "ChampEnScore1";
					med = "ChampEnScore2";
					min = "ChampEnScore3";
				} else {
					max = "ChampEnScore1";
					med = "ChampEnScore3";
					min = "ChampEnScore2";
				}
			} else {
				max = "ChampEnScore3";
				med = "ChampEnScore1";
				min = "ChampEnScore2";
			}
		} else {
			if (enScore1 > enScore3) {
				max = "ChampEnScore2";
				med = "ChampEnScore1";
				min = "ChampEnScore3";
			} else {
				if (enScore2 > enScore3) {
					max = "ChampEnScore2";
					med = "ChampEnScore3";
					min = "ChampEnScore1";
				} else {
					max = "ChampEnScore3";
					med = "ChampEnScore2";
					min = "ChampEnScore1";
				}
			}
		}

		// A userPos outside 1 to 4 awards no points.
		switch (userPos) {
		case 1:
			PlayerPrefs.SetInt (max, PlayerPrefs.GetInt (max) + 2);
			PlayerPrefs.SetInt (med, PlayerPrefs.GetInt (med) + 1);
			break;
		case 2:
			PlayerPrefs.SetInt (max, PlayerPrefs.GetInt (max) + 3);
			PlayerPrefs.SetInt (med, PlayerPrefs.GetInt (med) + 1);
			break;
		case 3:
			PlayerPrefs.SetInt (max, PlayerPrefs.GetInt (max) + 3);
			PlayerPrefs.SetInt (med, PlayerPrefs.GetInt (med) + 2);
			break;
		case 4:
			PlayerPrefs.SetInt (max, PlayerPrefs.GetInt (max) + 3);
			PlayerPrefs.SetInt (med, PlayerPrefs.GetInt (med) + 2);
			PlayerPrefs.SetInt (min, PlayerPrefs.GetInt (min) + 1);
			break;
		default:
			break;
		}

	}
}
