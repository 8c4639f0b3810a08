using UnityEngine;

public class dangerController : MonoBehaviour {
	public float zMove;
	private float length;
	// Use this for initialization
	void Start () {
		length = GetComponent<Renderer>().bounds.size.z*2;
	}
	// Update is called once per frame
	void FixedUpdate () {
		// Velocity is reset every physics step, so only z motion remains. The object is destroyed
		// once its z passes minus twice its depth.
		GetComponent<Rigidbody>().velocity = new Vector3(0.0f,0.0f, zMove);

		//Destroy danger objects
		if(GetComponent<Rigidbody>().position.z < -length) {
			Destroy (gameObject);
		}
	}
}
