/*
 * Shows which medal was earned in one championship, chosen by the number stored under "Medal" plus
 * champ: 1, 2 and 3 pick bronce, plata and oro and make the image fully white. Any other value,
 * including the default 0 when nothing is saved, leaves the RawImage as authored.
 */
using UnityEngine;
using UnityEngine.UI;

public class MedalCheck : MonoBehaviour {

    /// <summary>
    /// Suffix of the PlayerPrefs key, so champ 2 reads "Medal2".
    /// </summary>
    public int champ;
    public Texture bronce, plata, oro;
    
	// Use this for initialization
	void Start () {
        switch (PlayerPrefs.GetInt("Medal" + champ, 0)) {
            case 1:
                // For example, a stored 1 swaps in the bronce texture, and the color below is set
                // to white so the texture shows untinted.
                GetComponent<RawImage>().texture = bronce;
                GetComponent<RawImage>().color = Color.white;
                break;
            case 2:
                GetComponent<RawImage>().texture = plata;
                GetComponent<RawImage>().color = Color.white;
                break;
            case 3:
                GetComponent<RawImage>().texture = oro;
                GetComponent<RawImage>().color = Color.white;
                break;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
