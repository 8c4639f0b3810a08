using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The championship screen between the events: round 0 before the hurdles, 1 after them and 2 after the javelin,
/// when the championship ends with the player's place and medal.
/// </summary>
public class ChampScreenScript : MonoBehaviour {

	public bool is3D;
	public string[] names;
	public Text text;

	private string[] medals = { "No medal", "Bronze", "Silver", "Gold" };

	// Use this for initialization
	void Start () {
		int round = PlayerPrefs.GetInt ("ChampRound");
		int level = PlayerPrefs.GetInt ("ChampLevel");
		// A new championship starts with no points and three different rivals drawn from names.
		if (round == 0) {
			PlayerPrefs.SetInt ("ChampScore1", 0);
			PlayerPrefs.SetInt ("ChampEnScore1", 0);
			PlayerPrefs.SetInt ("ChampEnScore2", 0);
			PlayerPrefs.SetInt ("ChampEnScore3", 0);
			string en1 = string.Empty, en2 = string.Empty, en3 = string.Empty;
			while (en1.Equals (en2) || en1.Equals (en3) || en2.Equals (en3)) {
				en1 = names [Random.Range (0, names.Length)];
				en2 = names [Random.Range (0, names.Length)];
				en3 = names [Random.Range (0, names.Length)];
			}
			PlayerPrefs.SetString ("ChampEn1", en1);
			PlayerPrefs.SetString ("ChampEn2", en2);
			PlayerPrefs.SetString ("ChampEn3", en3);
		}

		int score = PlayerPrefs.GetInt ("ChampScore1");
		text.text = "Championship " + level + " - Round " + round + "\nYou " + score;
		for (int i = 1; i <= 3; i++) {
			text.text += "\n" + PlayerPrefs.GetString ("ChampEn" + i) + " " + PlayerPrefs.GetInt ("ChampEnScore" + i);
		}

		if (round == 2) {
			// Every rival with more points is ahead of the player. First to third win gold (3), silver (2)
			// and bronze (1), and only a better medal replaces the one saved for this level.
			int place = 1;
			for (int i = 1; i <= 3; i++) {
				if (PlayerPrefs.GetInt ("ChampEnScore" + i) > score) {
					place++;
				}
			}
			int medal = place <= 3 ? 4 - place : 0;
			if (medal > PlayerPrefs.GetInt ("Medal" + level)) {
				PlayerPrefs.SetInt ("Medal" + level, medal);
			}
			text.text += "\nYour place: " + place + "\n" + medals [medal];
		}
	}

	public void ClickedNext () {
		switch (PlayerPrefs.GetInt ("ChampRound")) {
		case 0:
			Application.LoadLevel (is3D ? "110h3D" : "110h2D");
			break;
		case 1:
			Application.LoadLevel (is3D ? "Javelin3D" : "Javelin2D");
			break;
		default:
			PlayerPrefs.SetInt ("ChampRound", 0);
			PlayerPrefs.SetInt ("IsChamp", 0);
			Application.LoadLevel (is3D ? "Menu3D" : "Menu2D");
			break;
		}
	}
}
