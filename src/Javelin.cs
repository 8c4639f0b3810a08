/*
 * Flies and scores a javelin. SetForces stores an impulse, and setting launch applies it on the
 * next physics step. In flight the javelin points along its velocity and stretches in z. On
 * hitting Mesh1 it freezes, saves its distance score into the next throw slot and shows the
 * results, while Update keeps ScoreDistance.score current every frame.
 */
using UnityEngine;

public class Javelin : MonoBehaviour {
	public bool launch;
	public bool hit;

	private Rigidbody rb;
	public float forcex;
	public float forcey;

	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody>();
	}

	public void SetForces(float forceX, float forceY)
	{
		forcey = forceY;
		forcex = forceX;
	}

	void FixedUpdate () {
		if (launch)
		{
			rb.AddForce( new Vector3(forcex,forcey,0), ForceMode.Impulse);
			// Clearing launch means the impulse is applied only once.
			launch=false;
		}
		//rotate directed by velocity
		transform.up = Vector3.Slerp (transform.up, rb.velocity.normalized,Time.deltaTime*15f);

		if (!hit)
		{
			transform.localScale+=new Vector3(0f,0f,0.003f);
		}
		
	}

	void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.name =="Mesh1" && !hit)
		{
			transform.Translate(Vector3.up);//levantar visualmente el mesh y el cubo

			// Kinematic freezes it in place, and hit stops both rescoring and stretching.
			rb.isKinematic = true;
			hit=true;
			// Scoring is skipped when either nulo flag is set.
			if (!StartThrow.nulo && !StartThrow3D.nulo)
			{
				// For example, if NullLine is 50 away and ThrowLine is 40 away, then 10 > 8, so
				// the score becomes -10.
				ScoreDistance.score = Vector3.Distance(transform.position,GameObject.Find("NullLine").transform.position)/5;
				if (ScoreDistance.score > (Vector3.Distance(transform.position,GameObject.Find("ThrowLine").transform.position)/5))
				{
					ScoreDistance.score = -ScoreDistance.score; 
				}

				// 1 goes to slot 2 and 2 goes to slot 3. Any other value, including 3, overwrites
				// slot 1 and resets the count to 1.
				switch (PlayerPrefs.GetInt("NumLanzJab"))
				{
				case 1:
					PlayerPrefs.SetString("LanzJab2",ScoreDistance.score.ToString("F2"));
					PlayerPrefs.SetInt("NumLanzJab",2);
					break;
				case 2:
					PlayerPrefs.SetString("LanzJab3",ScoreDistance.score.ToString("F2"));
					PlayerPrefs.SetInt("NumLanzJab",3);
					break;
				default:
					PlayerPrefs.SetString("LanzJab1",ScoreDistance.score.ToString("F2"));
					PlayerPrefs.SetInt("NumLanzJab",1);
					break;
				}
				
				GameObject.Find("TCanvas").GetComponent<JavelinResults>().ShowResults(false);
			}
		}
	}

	void Update()
	{
		ScoreDistance.score = Vector3.Distance(transform.position,GameObject.Find("NullLine").transform.position)/5;
		if (ScoreDistance.score > (Vector3.Distance(transform.position,GameObject.Find("ThrowLine").transform.position)/5))
		{
			ScoreDistance.score = -ScoreDistance.score; 
		}
	}
}
