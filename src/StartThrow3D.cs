/*
 * Runs the same javelin throw as StartThrow for a Cardboard headset, using the magnet button
 * instead of touch. Start hooks CardboardDown, CardboardUp and CardboardClick to the
 * CardboardManager found by name. Update starts the run on a click or Cardboard trigger and turns
 * AngleRect while the magnet is held in state 2. CardboardDown acts only in state 1 and
 * CardboardUp only in state 2, so each acts once per throw. Head tracking is switched off during
 * each throw animation and restored later, and StartMic spawns the javelin after a one-second
 * shout window.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class StartThrow3D : MonoBehaviour {
	private int state;
	public AudioClip startPistol;
	public AudioClip readyS;
	public AudioClip goS;
	private AudioSource m_AudioSource;
	public GameObject javelin;
	public GameObject anglePanel;
	private int holdGrade, releaseGrade;
	public static bool nulo=false;

	[SerializeField] private float m_Power;
	[SerializeField] private float m_Strenght;

	private float forceX, forceY;

	/// <summary>
	/// Static and set in Start, so every instance shares it; Update polls IsMagnetHeld on it each
	/// frame in state 2.
	/// </summary>
	private static CardboardManager cardboard;

	// Use this for initialization
	void Start () {
		((MonoBehaviour)gameObject.GetComponent("FirstPersonControllerJavelin")).enabled=false;
		m_AudioSource = GetComponent<AudioSource>();
		m_AudioSource.clip = startPistol;
		// nulo is static in both versions; clearing both starts this run with no foul in either.
		if (nulo) {
			nulo = false;
		}
		StartThrow.nulo = false;
		if (PlayerPrefs.GetInt("IsCareer") == 1) {
			Debug.Log("iAthlete");
			// For example, career Power 45 gives m_Power 1 + 45/20 = 3 by integer division.
			m_Power = 1+PlayerPrefs.GetInt("Power")/20;
			m_Strenght = 32+PlayerPrefs.GetInt("Strenght")*2.4f;
		} else {
			Debug.Log("Practice");
		}
		forceX=m_Strenght;
		forceY=m_Strenght*2.0f/3.0f;

		cardboard = GameObject.Find("CardboardInputManager").GetComponent<CardboardManager>();
		cardboard.OnMagnetDown += CardboardDown;
		cardboard.OnMagnetUp += CardboardUp;
		cardboard.OnMagnetClicked += CardboardClick;
	}
	
	// Update is called once per frame
	void Update () {
		switch (state) {
		case 0:
			// Either input starts the run and hides both the start text and the instructions.
			if(Input.GetMouseButtonDown (0) || Cardboard.SDK.CardboardTriggered){
				state=6;
				//Start here
				GameObject.Find("StartInsText").SetActive(false);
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
		// The angle turns only while the magnet is held and only in state 2, not in state 3 as
		// with touch.
		if (state == 2) {
			if(cardboard.IsMagnetHeld())
				GameObject.Find("AngleRect").transform.Rotate(Vector3.back*25.7186f*Time.deltaTime);
		}
	}

	public int getState() {
		return this.state;
	}
	
	private IEnumerator ShowMessage(float delay){
		// Found by name rather than by root path; FalseStartText among its direct children shows
		// for delay seconds.
		GameObject tCanvas = GameObject.Find("TCanvas");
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
		
		// Zeroed before the window and read back after it, so only a value stored during the
		// second raises the forces, both by the same factor.
		PlayerPrefs.SetFloat("MaxShout",0);
		GameObject.Find("MicControl").GetComponent<MicrophoneInput>().shouting=true;
		
		yield return new WaitForSeconds(1.0f);
		
		ins.enabled=false;
		
		GameObject.Find("MicControl").GetComponent<MicrophoneInput>().shouting=false;
		
		//Desactivar control micrófono
		GameObject.Find("MicControl").GetComponent<MicrophoneInput>().enabled=false;
		GameObject newJavelin = (GameObject)Instantiate(javelin,transform.position+Vector3.up*5,javelin.transform.rotation);
		newJavelin.GetComponent<Javelin>().SetForces(forceX+PlayerPrefs.GetFloat("MaxShout")/30,forceY+PlayerPrefs.GetFloat("MaxShout")/30*forceY/forceX);
		newJavelin.GetComponent<Javelin>().launch=true;
	}

	/// <summary>
	/// Waits the clip length plus three seconds before turning CardboardHead back on; callers pass
	/// the clip they just started.
	/// </summary>
	IEnumerator RestoreHeadTracking(float time){
		yield return new WaitForSeconds(time+3.0f);

		gameObject.GetComponentInChildren<CardboardHead>().enabled = true;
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
			// NumLanzJab 1 writes LanzJab2, 2 writes LanzJab3 and anything else writes LanzJab1;
			// each stores 00.00 and advances the count.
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

	/// <summary>
	/// Freezes head tracking while Jabalina1 plays, moves to 2 and grades the hold. The grade uses
	/// the same x-distance bands to ChangeLine: under 0.5, 5 and 10 give 3, 2 and 1, otherwise 0.
	/// </summary>
	public void CardboardDown(object sender, CardboardEvent cardboardEvent) {
		if (state == 1) {
			gameObject.GetComponentInChildren<CardboardHead>().enabled = false;

			gameObject.GetComponentInChildren<Animation>().Play ("Jabalina1");
			StartCoroutine(RestoreHeadTracking(gameObject.GetComponentInChildren<Animation>().GetClip("Jabalina1").length));

			state=2;
			
			anglePanel.SetActive(true);
			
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
		}
	}
	/// <summary>
	/// A release outside state 2 is ignored, so it cannot grade without a graded hold. From here
	/// the release grades against ThrowLine and goes straight to 4.
	/// </summary>
	public void CardboardUp(object sender, CardboardEvent cardboardEvent) {
		if (state == 2) {
			state=3;
			
			
			float d = Mathf.Abs((transform.position-GameObject.Find("ThrowLine").transform.position).x);
			Color c;
			string m;
			if(d<0.5f){
				c = Color.green;
				m = "Perfect";
				releaseGrade=3;
			}
			else if(d<5f){
				c = new Color(0.2f,0.8f,0f);
				m = "Awesome";
				releaseGrade=2;
			}
			else if(d<10f){
				c = new Color(0.6f,0.4f,0f);
				m = "Good";
				releaseGrade=1;
			}
			else{
				c = Color.red;
				m = "Bad";
				releaseGrade=0;
			}
			StartCoroutine(ShowHow(1.0f,c,m));
			
			((MonoBehaviour)gameObject.GetComponent("FirstPersonControllerJavelin")).enabled=false;
			state=4;
			float speed = ((FirstPersonControllerJavelin)gameObject.GetComponent("FirstPersonControllerJavelin")).m_Speed;
			int angle = 0;
			if(GameObject.Find("AngleRect")!=null){
				// Quaternion z, not degrees: 30 degrees gives about 29. Without AngleRect, angle
				// stays 0 and forceY becomes 0.
				angle = (int)( -100*GameObject.Find("AngleRect").transform.localRotation.z+4);
			}
			// Grades 3 and 3 with m_Power 2 give multFuerza 12. With speed 80, forceX gains 12 + 2
			// = 14 and forceY gains 14 × 2/3 ≈ 9.33 before the angle rule.
			float multFuerza = (holdGrade+releaseGrade)*m_Power;
			
			forceX += multFuerza+speed/40;
			forceY += (multFuerza+speed/40)*2/3;
			// Below 33, forceY is recomputed from forceX, and above it forceX from forceY; at
			// exactly 33 both sums stand.
			if(angle>33){
				forceX=forceY/Mathf.Tan (Mathf.Deg2Rad*(angle));
			} else if(angle<33){
				forceY=forceX*Mathf.Tan (Mathf.Deg2Rad*(angle));
			}
			// Tracking stays off for the chosen clip plus three seconds. A sum of 4 or more picks
			// Jabalina3, and 6 also reports the achievement.
			gameObject.GetComponentInChildren<CardboardHead>().enabled = false;
			if ((holdGrade + releaseGrade) >= 4) {
				gameObject.GetComponentInChildren<Animation>().Play ("Jabalina3");
				StartCoroutine(RestoreHeadTracking(gameObject.GetComponentInChildren<Animation>().GetClip("Jabalina3").length));
				
				if ((holdGrade + releaseGrade) == 6) {
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_PERFECT_THROW", 100.0, (bool success) => {
					});
				}
			}
			else {
				gameObject.GetComponentInChildren<Animation>().Play ("Jabalina2");
				StartCoroutine(RestoreHeadTracking(gameObject.GetComponentInChildren<Animation>().GetClip("Jabalina2").length));
			}
			// The animation is already chosen here, so StartMic only runs the shout window and the
			// launch.
			StartCoroutine(StartMic(forceX,forceY));
		}
	}
	/// <summary>
	/// Each click adds a single frame's step, 25.7186 × deltaTime degrees, in any state except 1.
	/// </summary>
	public void CardboardClick(object sender, CardboardEvent cardboardEvent) {
		if(state != 1)
			GameObject.Find("AngleRect").transform.Rotate(Vector3.back*25.7186f*Time.deltaTime);
	}
}
