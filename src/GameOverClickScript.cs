/*
 * Handles the game-over screen buttons. It picks the next scene and clears the javelin results
 * saved in PlayerPrefs. The restart handlers send championship players (IsChamp 1) to a
 * championship screen, with a round number that depends on the event and, for javelin, on how many
 * throws have been made; otherwise they reload the given scene. The menu and javelin-restart
 * handlers call reinitAll before loading so that the next scene starts from cleared throw values.
 * The 3D variants behave the same but do not hide the banner.
 */
using UnityEngine;

public class GameOverClickScript : MonoBehaviour {
	void Start () {

	}
	
	void Update () {

	}

	/// <summary>
	/// Javelin scenes reach ChampScreen only once NumLanzJab is 3 (ChampRound 2), while hurdle
	/// scenes go there at once (ChampRound 1). For example, Javelin3D with NumLanzJab 2 falls
	/// through and reloads Javelin3D. This does not call reinitAll, so saved throws carry over.
	/// </summary>
	public void ClickedRestart(string scene)
	{
        // The banner is hidden before any of the branches load a scene.
        GameObject.Find("Ads").GetComponent<AdsManager>().HideFBanner();

        if ((scene == "Javelin2D") && (PlayerPrefs.GetInt("NumLanzJab") == 3) && (PlayerPrefs.GetInt("IsChamp") == 1))
        {
            PlayerPrefs.SetInt("ChampRound", 2);
            Application.LoadLevel("ChampScreen2D");
        }
        else if ((scene == "Javelin3D") && (PlayerPrefs.GetInt("NumLanzJab") == 3) && (PlayerPrefs.GetInt("IsChamp") == 1))
        {
            PlayerPrefs.SetInt("ChampRound", 2);
            Application.LoadLevel("ChampScreen3D");
        }
        else if ((scene == "110h2D") && (PlayerPrefs.GetInt("IsChamp") == 1))
        {
            PlayerPrefs.SetInt("ChampRound", 1);
            Application.LoadLevel("ChampScreen2D");
        }
        else if ((scene == "110h3D") && (PlayerPrefs.GetInt("IsChamp") == 1))
        {
            PlayerPrefs.SetInt("ChampRound", 1);
            Application.LoadLevel("ChampScreen3D");
        }
        else
        {
            Application.LoadLevel(scene);
        }
    }

    public void ClickedMenu(string menu)
    {
        // Clearing runs before the load so the menu and later scenes see reset throw data.
        reinitAll();
        GameObject.Find("Ads").GetComponent<AdsManager>().HideFBanner();
        Application.LoadLevel(menu);
	}

	//Jabalina
	public void ClickedRestartJav(string scene)
	{
        reinitAll();
        GameObject.Find("Ads").GetComponent<AdsManager>().HideFBanner();
        Application.LoadLevel(scene);
	}

	/// <summary>
	/// The player's three throws and best are set to "00.00" and the count to 0. The enemy entries
	/// are reset only when IsRace is 1; otherwise they keep their earlier values.
	/// </summary>
	public void reinitAll()
	{
		PlayerPrefs.SetString("LanzJab1","00.00");
		PlayerPrefs.SetString("LanzJab2","00.00");
		PlayerPrefs.SetString("LanzJab3","00.00");
		PlayerPrefs.SetString("BLanzJab","00.00");
		// A count of 0 makes Javelin's switch take its default branch, so the next throw is
		// written to LanzJab1.
		PlayerPrefs.SetInt("NumLanzJab",0);

		if (PlayerPrefs.GetInt("IsRace") == 1)
		{
			PlayerPrefs.SetString("LanzJabEn1_1","00.00");
			PlayerPrefs.SetString("LanzJabEn2_1","00.00");
			PlayerPrefs.SetString("LanzJabEn3_1","00.00");
			PlayerPrefs.SetString("LanzJabEn1_2","00.00");
			PlayerPrefs.SetString("LanzJabEn2_2","00.00");
			PlayerPrefs.SetString("LanzJabEn3_2","00.00");
			PlayerPrefs.SetString("LanzJabEn1_3","00.00");
			PlayerPrefs.SetString("LanzJabEn2_3","00.00");
			PlayerPrefs.SetString("LanzJabEn3_3","00.00");

			PlayerPrefs.SetString("BLanzJabEn1","00.00");
			PlayerPrefs.SetString("BLanzJabEn2","00.00");
			PlayerPrefs.SetString("BLanzJabEn3","00.00");
		}
	}
 
	//3D
	public void ClickedRestart3D(string scene)
	{
        // Same routing as ClickedRestart, without hiding the banner.
        if ((scene == "Javelin2D") && (PlayerPrefs.GetInt("NumLanzJab") == 3) && (PlayerPrefs.GetInt("IsChamp") == 1))
        {
            PlayerPrefs.SetInt("ChampRound", 2);
            Application.LoadLevel("ChampScreen2D");
        }
        else if ((scene == "Javelin3D") && (PlayerPrefs.GetInt("NumLanzJab") == 3) && (PlayerPrefs.GetInt("IsChamp") == 1))
        {
            PlayerPrefs.SetInt("ChampRound", 2);
            Application.LoadLevel("ChampScreen3D");
        }
        else if ((scene == "110h2D") && (PlayerPrefs.GetInt("IsChamp") == 1))
        {
            PlayerPrefs.SetInt("ChampRound", 1);
            Application.LoadLevel("ChampScreen2D");
        }
        else if ((scene == "110h3D") && (PlayerPrefs.GetInt("IsChamp") == 1))
        {
            PlayerPrefs.SetInt("ChampRound", 1);
            Application.LoadLevel("ChampScreen3D");
        }
        else
        {
            Application.LoadLevel(scene);
        }
    }
	/// <summary>
	/// Like ClickedMenu, but without hiding the banner.
	/// </summary>
	public void ClickedMenu3D(string menu)
	{
		reinitAll();
		
		Application.LoadLevel(menu);
	}
	
	/// <summary>
	/// Like ClickedRestartJav, without the banner call.
	/// </summary>
	public void ClickedRestartJav3D(string scene)
	{
		reinitAll();
		
		Application.LoadLevel(scene);
	}
}
