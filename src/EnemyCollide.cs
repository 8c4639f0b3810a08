using UnityEngine;

/// <summary>
/// A rival's name. In a championship the rival takes the name saved for its number.
/// </summary>
public class EnemyCollide : MonoBehaviour {
	public string enName;
	public int enNum;

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("IsChamp") == 1) {
			enName = PlayerPrefs.GetString ("ChampEn" + enNum, enName);
		}
	}
}
