/*
 * Drives the main menu: each button handler hides and shows direct children of this object by
 * their exact GameObject name, writes mode flags to PlayerPrefs (IsCareer, IsChamp, IsRace,
 * ChampLevel, ChampRound, AccControl) and loads scenes. The game scenes read those flags back from
 * PlayerPrefs. Children whose names match nothing are left alone. Sign-in to Google Play Games
 * runs on start and again before the achievements and leaderboard screens. The banner ad exists
 * only in the non-3D menu, where Start looks it up.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class Menu3DScript : MonoBehaviour {

    /// <summary>
    /// Set true only by a successful sign-in callback and set back to false by ClickedSignOut;
    /// while it is true, AuthenticateGPG does nothing.
    /// </summary>
    bool authent = false;
    public bool is3D;
    /// <summary>
    /// Assigned only in Start and only when is3D is false.
    /// </summary>
    private AdsManager ads;

	// Use this for initialization
	void Start () {
        // Keeps the screen from dimming while the menu is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        AuthenticateGPG();

        if (!is3D)
        {
            ads = GameObject.Find("Ads").GetComponent<AdsManager>();
            ads.ShowMBanner();
        }

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ClickedAbout()
    {
        // Only direct children are searched, so each panel must sit directly under this object.
        foreach (Transform child in transform)
        {
            if (child.gameObject.name == "Options")
            {
                child.gameObject.SetActive(false);
            }
            else if (child.gameObject.name == "About")
            {
                child.gameObject.SetActive(true);
            }
        }
    }

    public void ClickedInstr()
    {
        foreach (Transform child in transform)
        {
            if (child.gameObject.name == "MainMenu")
            {
                child.gameObject.SetActive(false);
            }
            else if (child.gameObject.name == "Instructions")
            {
                child.gameObject.SetActive(true);
            }
        }
    }

    public void ClickedOptions()
    {
        foreach (Transform child in transform)
        {
            if (child.gameObject.name == "MainMenu")
            {
                child.gameObject.SetActive(false);
            }
            else if (child.gameObject.name == "Options")
            {
                child.gameObject.SetActive(true);
            }
        }

        // A missing key reads as 1, so tilt counts as on until the player turns it off. This runs
        // after Options is activated because GameObject.Find only finds active objects.
        if(PlayerPrefs.GetInt("AccControl", 1) == 1)
            GameObject.Find("TiltToggle").GetComponent<Toggle>().isOn = true;
        else
            GameObject.Find("TiltToggle").GetComponent<Toggle>().isOn = false;
    }

    /// <summary>
    /// where names the panel to hide, so one handler serves every "back to main menu" button.
    /// </summary>
    public void ClickedBackToMenu(String where)
    {
        foreach (Transform child in transform)
        {
            if (child.gameObject.name == where)
            {
                child.gameObject.SetActive(false);
            }
            else if (child.gameObject.name == "MainMenu")
            {
                child.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Undoes ClickedToElect: hides ElectMenu and brings back the panel named by to.
    /// </summary>
    public void ClickedBackFromElect(String to)
    {
        foreach (Transform child in transform)
        {
            if (child.gameObject.name == "ElectMenu")
            {
                child.gameObject.SetActive(false);
            }
            else if (child.gameObject.name == to)
            {
                child.gameObject.SetActive(true);
            }
        }
    }

    public void ClickedBackToOptions(String where)
    {
        foreach (Transform child in transform)
        {
            if (child.gameObject.name == where)
            {
                child.gameObject.SetActive(false);
            }
            else if (child.gameObject.name == "Options")
            {
                child.gameObject.SetActive(true);
            }
        }
    }
    public void ClickedBackToCareer()
    {
        foreach (Transform child in transform)
        {
            if (child.gameObject.name == "ChampMenu")
            {
                child.gameObject.SetActive(false);
            }
            else if (child.gameObject.name == "CareerMenu")
            {
                child.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Opens the player stats panel and fills its labels from the saved values. Keys that were
    /// never saved read as 0.
    /// </summary>
    public void ClickedGoToPlayer()
    {
        foreach (Transform child in transform)
        {
            GameObject childGameObject = child.gameObject;
            if (childGameObject.name == "CapacityMenu")
            {
                childGameObject.SetActive(true);

                foreach (Transform subChild in childGameObject.transform)
                {
                    GameObject subChildGameObject = subChild.gameObject;
                    if (subChildGameObject.name == "LText 1")
                    {
                        subChildGameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("Level") + "";
                    }
                    else if (subChildGameObject.name == "SText 1")
                    {
                        subChildGameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("Speed") + "";
                    }
                    else if (subChildGameObject.name == "aText 1")
                    {
                        subChildGameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("Acceleration") + "";
                    }
                    else if (subChildGameObject.name == "StText 1")
                    {
                        subChildGameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("Strenght") + "";
                    }
                    else if (subChildGameObject.name == "PText 1")
                    {
                        subChildGameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("Power") + "";
                    }
                    else if (subChildGameObject.name == "PoText")
                    {
                        subChildGameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("Points") + "";
                    }
                    else if (subChildGameObject.name == "ExpSlider")
                    {
                        // Experience needed grows with level: at Level 3 the bar fills at 150.
                        subChildGameObject.GetComponent<Slider>().maxValue = PlayerPrefs.GetInt("Level") * 50;
                        subChildGameObject.GetComponent<Slider>().value = PlayerPrefs.GetInt("Experience");
                    }
                    else if (subChildGameObject.name == "ConfirmPanel")
                    {
                        // Closes any confirmation left open from an earlier visit so the panel
                        // opens in its plain state.
                        subChildGameObject.SetActive(false);
                    }
                }
            }
            else if (childGameObject.name == "MainMenu")
            {
                childGameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Practice clears all three mode flags. The next two handlers leave IsCareer untouched, so it
    /// keeps the 1 written by ClickedCareerPlay.
    /// </summary>
    public void ClickedPracticePlay()
    {
        PlayerPrefs.SetInt("IsCareer", 0);
        PlayerPrefs.SetInt("IsChamp", 0);
        PlayerPrefs.SetInt("IsRace", 0);

        ClickedToElect("MainMenu");

    }
    /// <summary>
    /// Training: career mode without a race and outside a championship.
    /// </summary>
    public void ClickedTrainPlay()
    {
        PlayerPrefs.SetInt("IsRace", 0);
        PlayerPrefs.SetInt("IsChamp", 0);

        ClickedToElect("CareerMenu");

    }
    public void ClickedRacePlay()
    {
        PlayerPrefs.SetInt("IsRace", 1);
        PlayerPrefs.SetInt("IsChamp", 0);

        ClickedToElect("CareerMenu");        
    }

    public void ClickedCareerPlay()
    {
        PlayerPrefs.SetInt("IsCareer", 1);

        foreach (Transform child in transform)
        {
            if (child.gameObject.name == "CareerMenu")
            {
                child.gameObject.SetActive(true);
            }
            else if (child.gameObject.name == "MainMenu")
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// where names the panel to hide while ElectMenu is shown.
    /// </summary>
    public void ClickedToElect(String where)
    {
        foreach (Transform child in transform)
        {
            if (child.gameObject.name == "ElectMenu")
            {
                child.gameObject.SetActive(true);
            }
            else if (child.gameObject.name == where)
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    public void ClickedEvent(String scene)
    {
        // The banner is hidden before the scene changes because ads is only set up in the non-3D
        // menu.
        if (!is3D)
        {
            ads.HideMBanner();
        }
        Application.LoadLevel(scene);
    }

    public void ClickedChampPlay()
    {
        foreach (Transform child in transform)
        {
            if (child.gameObject.name == "ChampMenu")
            {
                child.gameObject.SetActive(true);
            }
            else if (child.gameObject.name == "CareerMenu")
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// ChampRound is reset only when the chosen level differs from the saved one, so re-entering
    /// the same championship resumes it. For example, with level 2 at round 3 saved, calling with 2
    /// keeps round 3, while calling with 1 stores level 1 and round 0. This uses the banner found
    /// in Start.
    /// </summary>
    public void ClickedChampionsip2D(int level)
    {
        PlayerPrefs.SetInt("IsRace", 1);
        PlayerPrefs.SetInt("IsChamp", 1);
        if (PlayerPrefs.GetInt("ChampLevel") != level)
        {
            PlayerPrefs.SetInt("ChampLevel", level);
            PlayerPrefs.SetInt("ChampRound", 0);
        }

        ads.HideMBanner();
        Application.LoadLevel("ChampScreen2D");
    }

    /// <summary>
    /// Same flag and round handling as the 2D version, but with no banner to hide.
    /// </summary>
    public void ClickedChampionsip3D(int level)
    {
        PlayerPrefs.SetInt("IsRace", 1);
        PlayerPrefs.SetInt("IsChamp", 1);
        if (PlayerPrefs.GetInt("ChampLevel") != level)
        {
            PlayerPrefs.SetInt("ChampLevel", level);
            PlayerPrefs.SetInt("ChampRound", 0);
        }

        Application.LoadLevel("ChampScreen3D");
    }

    /// <summary>
    /// Bound to the toggle's value, storing 1 for on and 0 for off.
    /// </summary>
    public void TiltMode(bool tiltOn)
    {
        if (tiltOn)
            PlayerPrefs.SetInt("AccControl", 1);
        else
            PlayerPrefs.SetInt("AccControl", 0);
    }

    /// <summary>
    /// Flips the saved setting and moves the toggle to match, with a missing key counting as on.
    /// </summary>
    public void TiltModeBut() {
        if (PlayerPrefs.GetInt("AccControl", 1) == 1) {
            PlayerPrefs.SetInt("AccControl", 0);
            GameObject.Find("TiltToggle").GetComponent<Toggle>().isOn = false;
        } else {
            PlayerPrefs.SetInt("AccControl", 1);
            GameObject.Find("TiltToggle").GetComponent<Toggle>().isOn = true;
        }
    }

    public void ClickedAchievements()
    {
        // Sign-in reports back through a callback, so the achievements screen is requested right
        // away without waiting for it.
        AuthenticateGPG();

        Social.ShowAchievementsUI();
    }

    public void ClickedHigh()
    {
        AuthenticateGPG();

        Social.ShowLeaderboardUI();
    }

    public void ClickedRate()
    {
        Application.OpenURL("market://details?id=com.example.ThreeDAthletics");
    }

    /// <summary>
    /// what is the store package id to open.
    /// </summary>
    public void ClickedDownload(String what)
    {
        Application.OpenURL("market://details?id=" + what);
    }

    public void ClickedMoreGames()
    {
        foreach (Transform child in transform)
        {
            if (child.gameObject.name == "MoreGamesMenu")
                child.gameObject.SetActive(true);
            else if (child.gameObject.name == "MainMenu")
                child.gameObject.SetActive(false);
        }
    }

    public void ClickedBrimerex()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }

    /// <summary>
    /// Clearing authent lets the next AuthenticateGPG call sign in again. The coroutine then shows
    /// SignOutText for 2 seconds.
    /// </summary>
    public void ClickedSignOut()
    {
        PlayGamesPlatform.Instance.SignOut();
        authent = false;

        StartCoroutine(ShowMessage(2f));
    }

    public void ClickedChangeMenu(String menu)
    {
        if(!is3D)
            ads.HideMBanner();

        Application.LoadLevel(menu);
    }

    public void AuthenticateGPG()
    {
        if (!authent) {
            // Makes Play Games the platform behind Social, so the Social calls below go through
            // it.
            PlayGamesPlatform.Activate();

            Social.localUser.Authenticate((bool success) =>
                {
                    if (success)
                    {
                        Debug.Log("Authentication successful");
                        string userInfo = "Username: " + Social.localUser.userName +
                           "\nUser ID: " + Social.localUser.id +
                           "\nIsUnderage: " + Social.localUser.underage;
                        Debug.Log(userInfo);
                        authent = true;
                    }
                    else
                    {
                        Debug.Log("Authentication failed");
                    }
                });
        }
    }

    /// <summary>
    /// Shows every direct child named SignOutText, waits delay seconds, then hides them again.
    /// </summary>
    IEnumerator ShowMessage(float delay)
    {
        foreach (Transform child in transform)
        {
            if (child.gameObject.name == "SignOutText")
            {
                child.gameObject.SetActive(true);
            }
        }

        yield return new WaitForSeconds(delay);

        foreach (Transform child in transform)
        {
            if (child.gameObject.name == "SignOutText")
            {
                child.gameObject.SetActive(false);
            }
        }
    }

}
