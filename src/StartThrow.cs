/*
 * Runs one touch-driven javelin throw as a state machine held in state. In state 0 a primary mouse
 * press enables the run-up controller and moves to 6. The FirstLine trigger arms the throw (1), a
 * touch beginning grades the hold against ChangeLine (2), and the touch ending grades the release
 * against ThrowLine. The release then turns both grades, run speed and the AngleRect tilt into
 * forces and moves to 4, and StartMic spawns the javelin after the shout window. Crossing NullLine
 * instead records a foul, and setting nulo lets that happen at most once until the next Start
 * clears it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class StartThrow : MonoBehaviour {
	private int state;
	public AudioClip startPistol;
	public AudioClip readyS;
	public AudioClip goS;
	private AudioSource m_AudioSource;
	public GameObject javelin;
	public GameObject anglePanel;
	/// <summary>
	/// Each is 0 to 3 from the distance bands; their sum, 0 to 6, scales the added force and picks
	/// the animation in StartMic.
	/// </summary>
	private int holdGrade, releaseGrade;
	/// <summary>
	/// Static, so one value is shared by every instance and kept across scene loads; NullLine sets
	/// it and both Start methods clear it.
	/// </summary>
	public static bool nulo=false;

	[SerializeField] private float m_Power;
	[SerializeField] private float m_Strenght;

	private float forceX, forceY;

	// Use this for initialization
	void Start () {
		((MonoBehaviour)gameObject.GetComponent("FirstPersonControllerJavelin")).enabled=false;
		m_AudioSource = GetComponent<AudioSource>();
		m_AudioSource.clip = startPistol;
		if (nulo) {
			nulo = false;
		}
		StartThrow3D.nulo = false;
		// Career mode reads stats from PlayerPrefs, otherwise the inspector values stand. Power
		// uses integer division, so Power 45 gives 45/20 = 2 and m_Power 3. Strenght 10 gives 32 +
		// 24 = 56.
		if (PlayerPrefs.GetInt("IsCareer") == 1) {
			Debug.Log("iAthlete");
			m_Power = 1+PlayerPrefs.GetInt("Power")/20;
			m_Strenght = 32+PlayerPrefs.GetInt("Strenght")*2.4f;
		} else {
			Debug.Log("Practice");
		}
		forceX=m_Strenght;
		forceY=m_Strenght*2.0f/3.0f;
	}
	
	// Update is called once per frame
	void Update () {
		switch (state) {
		case 0:
			if(Input.GetMouseButtonDown (0)){
				state=6;
				//Start here
				((MonoBehaviour)gameObject.GetComponent("FirstPersonControllerJavelin")).enabled=true;
				GameObject.Find ("InstructionsInit").SetActive(false);
				((ScoreDistance)gameObject.GetComponent("ScoreDistance")).sumState(false);
			}
			break;
		case 1:
			break;
		case 2:
			break;
		case 3:
			break;
		default:
			break;
		}
		// Ended is not checked against state, so a touch begun before FirstLine and lifted after
		// it still counts as a release, with holdGrade left at its earlier value.
		if (state == 1 || state == 2 || state == 3) {
			int touchCount = Input.touchCount;
			if (touchCount > 0) {
				//Comprobar la velocidad constante
				if(state != 1)
					GameObject.Find("AngleRect").transform.Rotate(Vector3.back*25.7186f*Time.deltaTime);
				for (int i = 0; i < touchCount; i++) {
					Touch t = Input.GetTouch (i);
					switch(t.phase) {
					case TouchPhase.Began: //Change animation starting the throw
						gameObject.GetComponentInChildren<Animation>().Play ("Jabalina1");
						state=2;
						
						anglePanel.SetActive(true);

						// Only the x offset counts: under 0.5 is Perfect (3), under 5 Awesome (2),
						// under 10 Good (1), otherwise Bad (0). For example, d = 3.2 gives Awesome
						// and holdGrade 2.
						float d = Mathf.Abs((transform.position-GameObject.Find("ChangeLine").transform.position).x);
						Color c;
						string m;
						if(d<0.5f){
							c = Color.green;
							m = "Perfect";
							holdGrade=3;
						}
						else if(d<5.0f){
							c = new Color(0.2f,0.8f,0f);
							m = "Awesome";
							holdGrade=2;
						}
						else if(d<10.0f){
							c = new Color(0.6f,0.4f,0f);
							m = "Good";
							holdGrade=1;
						}
						else{
							c = Color.red;
							m = "Bad";
							holdGrade=0;
						}

						StartCoroutine(ShowHow(1.0f,c,m));
						break;
					case TouchPhase.Moved:
						break;
					case TouchPhase.Stationary:
						break;
					case TouchPhase.Ended: //Start launching animation & Start microphone after shout
						state=3;
						// Same bands as the hold grade, measured to ThrowLine into releaseGrade.
						float d2 = Mathf.Abs((transform.position-GameObject.Find("ThrowLine").transform.position).x);
						Color c2;
						string m2;
						if(d2<0.5f){
							c2 = Color.green;
							m2 = "Perfect";
							releaseGrade=3;
						}
						else if(d2<5f){
							c2 = new Color(0.2f,0.8f,0f);
							m2 = "Awesome";
							releaseGrade=2;
						}
						else if(d2<10f){
							c2 = new Color(0.6f,0.4f,0f);
							m2 = "Good";
							releaseGrade=1;
						}
						else{
							c2 = Color.red;
							m2 = "Bad";
							releaseGrade=0;
						}
						StartCoroutine(ShowHow(1.0f,c2,m2));
						
						
						
						
						((MonoBehaviour)gameObject.GetComponent("FirstPersonControllerJavelin")).enabled=false;
						state=4;
						float speed = ((FirstPersonControllerJavelin)gameObject.GetComponent("FirstPersonControllerJavelin")).m_Speed;
						int angle = 0;
						if(GameObject.Find("AngleRect")!=null){
							// localRotation.z is a quaternion component, not degrees. A 30 degree
							// turn gives 100 × sin 15° ≈ 25.9, plus 4, truncated to 29. Without
							// AngleRect, angle stays 0, which sets forceY to 0 below.
							angle = (int)( -100*GameObject.Find("AngleRect").transform.localRotation.z+4);
						}
						// Take m_Strenght 32, m_Power 1, grades 2 and 3 and speed 40. Then
						// multFuerza is 5, forceX becomes 32 + 5 + 1 = 38 and forceY becomes 21.33
						// + 4 = 25.33.
						float multFuerza = (holdGrade+releaseGrade)*m_Power;
						
						forceX += multFuerza+speed/40;
						forceY += (multFuerza+speed/40)*2/3;
						// The angle rule rebuilds one force from the other so the vector points
						// along the angle. Angle 29 is under 33, so forceY becomes 38 × tan 29° ≈
						// 21.06. At exactly 33, both forces keep their summed values.
						if(angle>33){
							forceX=forceY/Mathf.Tan (Mathf.Deg2Rad*(angle));
						} else if(angle<33){
							forceY=forceX*Mathf.Tan (Mathf.Deg2Rad*(angle));
						}
						StartCoroutine(StartMic(forceX,forceY));
						break;
					default: //Cancelled
						break;
					}
				}
			}
		}
	}
	
	public int getState() {
		return this.state;
	}

	private IEnumerator ShowMessage(float delay){
		GameObject tCanvas = GameObject.Find("/TCanvas");
		m_AudioSource.PlayOneShot(startPistol,0.5f);
		foreach(Transform child in tCanvas.transform) {
			if(child.gameObject.name=="FalseStartText")
				child.gameObject.SetActive(true);
		}
		yield return new WaitForSeconds(delay);
		foreach(Transform child in tCanvas.transform) {
			if(child.gameObject.name=="FalseStartText")
				child.gameObject.SetActive(false);
		}
	}

	private IEnumerator ShowHow(float delay, Color c,string m){
		Text note = GameObject.Find("HowText").GetComponent<Text>();
		note.color=c;
		note.text=m;
		note.enabled=true;
		yield return new WaitForSeconds(delay);
		note.enabled=false;
	}

	private IEnumerator ShowIns(float delay, string m){
		Text ins = GameObject.Find("InsText").GetComponent<Text>();
		ins.text=m;
		ins.enabled=true;
		yield return new WaitForSeconds(delay);
		ins.enabled=false;
	}

	private IEnumerator Sound(AudioClip ac){
		m_AudioSource.PlayOneShot(ac,3.0f);
		yield return new WaitForSeconds(0.0f);
	}

	private IEnumerator StartMic(float forceX,float forceY){
		Text ins = GameObject.Find("InsText").GetComponent<Text>();
		ins.text="Shout!";
		ins.enabled=true;

		// MaxShout is zeroed before shouting starts and read back after the wait, so only a value
		// stored during this half second affects the launch.
		PlayerPrefs.SetFloat("MaxShout",0);
		GameObject.Find("MicControl").GetComponent<MicrophoneInput>().shouting=true;

		// A grade sum of 4 or more plays Jabalina3, and a sum of 6 (both Perfect) also reports the
		// achievement; lower sums play Jabalina2.
		if((holdGrade+releaseGrade) >= 4) {
			gameObject.GetComponentInChildren<Animation>().Play ("Jabalina3");

			if ((holdGrade + releaseGrade) == 6) {
				Social.ReportProgress("YOUR_ACHIEVEMENT_ID_PERFECT_THROW", 100.0, (bool success) => {
				});
			}
		}
		else {
			gameObject.GetComponentInChildren<Animation>().Play ("Jabalina2");
		}
		yield return new WaitForSeconds(0.5f);

		ins.enabled=false;

		GameObject.Find("MicControl").GetComponent<MicrophoneInput>().shouting=false;

		//Desactivar control micrófono
		GameObject.Find("MicControl").GetComponent<MicrophoneInput>().enabled=false;
		GameObject newJavelin = (GameObject)Instantiate(javelin,transform.position+Vector3.up*5,javelin.transform.rotation);
		// Both forces grow by the same factor, so the direction holds. With forceX 38 and MaxShout
		// 60, forceX becomes 40 and forceY is multiplied by 40/38.
		newJavelin.GetComponent<Javelin>().SetForces(forceX+PlayerPrefs.GetFloat("MaxShout")/30,forceY+PlayerPrefs.GetFloat("MaxShout")/30*forceY/forceX);
		newJavelin.GetComponent<Javelin>().launch=true;
	}

	void OnTriggerEnter(Collider collisions){
		if(collisions.gameObject.name == "ChangeLine") {
			if(state==1){
				StartCoroutine(Sound(readyS));
				StartCoroutine(ShowIns(0.5f,"Hold"));
			}
		}
		else if(collisions.gameObject.name == "ThrowLine") {
			if(state==2){
				StartCoroutine(Sound(goS));
				StartCoroutine(ShowIns(0.5f,"Release"));
			}
		}
		else if(collisions.gameObject.name == "NullLine" && !nulo) {
			state=4;
			((MonoBehaviour)gameObject.GetComponent("FirstPersonControllerJavelin")).enabled=false;
			nulo=true;
			StartCoroutine(ShowMessage(2f));
			// A foul fills the next of three slots with 00.00. NumLanzJab 1 writes LanzJab2 and
			// becomes 2, and 2 writes LanzJab3 and becomes 3. Any other value, including 0 or 3,
			// writes LanzJab1 and becomes 1.
			switch(PlayerPrefs.GetInt("NumLanzJab")){
			case 1:
				PlayerPrefs.SetString("LanzJab2","00.00");
				PlayerPrefs.SetInt("NumLanzJab",2);
				break;
			case 2:
				PlayerPrefs.SetString("LanzJab3","00.00");
				PlayerPrefs.SetInt("NumLanzJab",3);
				break;
			default:
				PlayerPrefs.SetString("LanzJab1","00.00");
				PlayerPrefs.SetInt("NumLanzJab",1);
				break;
			}
			
			GameObject.Find("TCanvas").GetComponent<JavelinResults>().ShowResults(false);
		}
		else if (collisions.gameObject.name == "FirstLine") {
			state=1;
		}
	}
}
