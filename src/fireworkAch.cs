using UnityEngine;

public class fireworkAch : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Reports the achievement as complete each time this starts. The callback result is
		// ignored.
		Social.ReportProgress("YOUR_ACHIEVEMENT_ID_FIREWORK", 100.0, (bool success) => {
		});
	}

	// Update is called once per frame
	void Update () {
	
	}
}
