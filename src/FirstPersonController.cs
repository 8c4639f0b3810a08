using UnityEngine;

/// <summary>
/// The player's runner: while enabled it speeds up to its top speed and moves along its forward axis.
/// </summary>
public class FirstPersonController : MonoBehaviour {
	public float m_Speed;
	[SerializeField] private float m_TopSpeed = 30f;
	[SerializeField] private float m_Acceleration = 10f;

	// Use this for initialization
	void Start () {
		// In a career the athlete's Speed and Acceleration, bought on the capacity screen, raise both limits.
		if (PlayerPrefs.GetInt ("IsCareer") == 1) {
			m_TopSpeed += 1.5f * PlayerPrefs.GetInt ("Speed");
			m_Acceleration += PlayerPrefs.GetInt ("Acceleration");
		}
	}

	// Update is called once per frame
	void Update () {
		m_Speed = Mathf.Min (m_Speed + m_Acceleration, m_TopSpeed);
		transform.Translate (Vector3.forward * m_Speed * Time.deltaTime);
	}

	//sent by HeadCollider when the runner breaks a hurdle
	void HurdleHitted () {
		m_Speed = m_Speed / 2;
	}
}
