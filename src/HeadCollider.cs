/*
 * Knocks over a hurdle the runner's head trigger touches. It tells the parent CharacterController
 * through SendMessage("HurdleHitted") and plays the hurdleFall clip, which is the only clip
 * assigned to the AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadCollider : MonoBehaviour {
	public AudioClip hurdleFall;
	public AudioClip applause;
	public AudioClip lose;
	private AudioSource m_AudioSource;
	public bool is3D;
	bool finishPast;
	public float newScore;
	public string playerName;
	// Use this for initialization
	void Start () {
		m_AudioSource = GetComponent<AudioSource>();
		m_AudioSource.clip = hurdleFall;
		finishPast = false;
		playerName = "You";
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter (Collider collisions)
	{
		if (collisions.gameObject.name == "FinishLine" && !finishPast)
		{
		}

		else if (collisions.gameObject.tag == "dangerCube")//si rompe la barrera
		{
			// Rotating -90 about z and shifting one unit along local right shows the hurdle lying
			// down.
			collisions.gameObject.transform.Rotate(0.0f,0.0f,-90.0f);
			collisions.gameObject.transform.Translate(Vector3.right);
			transform.parent.GetComponent<CharacterController>().SendMessage("HurdleHitted");
			m_AudioSource.Play(); 
		}
	}
}
