/*
 * Switches between sibling panels. When the first touch ends, or on a Cardboard trigger with no
 * touches, the parent's children named active are enabled and those named notActive disabled. If
 * one child matches both names, it ends disabled because the disable check runs second.
 */
using UnityEngine;

public class backMenu3DScript : MonoBehaviour {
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
		else {
			if(Cardboard.SDK.CardboardTriggered) {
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
