/*
 * Pauses and resumes a game by setting Time.timeScale to 0 or 1, and shows or hides the pause
 * banner through the AdsManager on the object named Ads. The J variants also show or hide results
 * through the JavelinResults on TCanvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ClickedPause()
    {
        Time.timeScale = 0;

        GameObject.Find("Ads").GetComponent<AdsManager>().ShowPBanner();

        // In a championship the restart button's Button component is disabled. GameObject.Find
        // only finds the button while it is active.
        if (PlayerPrefs.GetInt("IsChamp") == 1)
        {
            GameObject.Find("RestartButP").GetComponent<Button>().enabled = false;
        }
    }

    public void ClickedResume()
    {
        // The banner is hidden before time resumes, and ClickedResumeJ keeps the same order.
        GameObject.Find("Ads").GetComponent<AdsManager>().HidePBanner();
        Time.timeScale = 1;
    }

    public void ClickedPauseJ()
    {
        // Results are shown before time stops, and the banner goes up after.
        GameObject.Find("TCanvas").GetComponent<JavelinResults>().ShowResults(true);
        Time.timeScale = 0;
        GameObject.Find("Ads").GetComponent<AdsManager>().ShowPBanner();
    }

    public void ClickedResumeJ()
    {
        GameObject.Find("TCanvas").GetComponent<JavelinResults>().HideResults();
        GameObject.Find("Ads").GetComponent<AdsManager>().HidePBanner();
        Time.timeScale = 1;
    }

}
