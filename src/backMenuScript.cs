/*
 * Touch-only panel switch: when the first touch ends, the parent's children named active are
 * enabled and those named notActive disabled, this object included if its name matches.
 */
using UnityEngine;

public class backMenuScript : MonoBehaviour {
	public string active, notActive;
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0) {
			Touch myTouch=Input.GetTouch(0);
			if(myTouch.phase==TouchPhase.Ended){
				foreach(Transform child in transform.parent) {
					Debug.Log(child.gameObject.name);
					if(child.gameObject.name==active){
						child.gameObject.SetActive(true);
					}
					if(child.gameObject.name==notActive){
						child.gameObject.SetActive(false);
					}
				}
			}
		}
	}
}
