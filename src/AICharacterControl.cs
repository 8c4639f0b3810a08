using UnityEngine;

/// <summary>
/// A rival runner: while enabled it runs forward at its own speed.
/// </summary>
public class AICharacterControl : MonoBehaviour {
	public float speed;

	// Update is called once per frame
	void Update () {
		transform.Translate (Vector3.forward * speed * Time.deltaTime);
	}
}
