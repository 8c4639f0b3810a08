/*
 * Handles the confirm dialog for spending points on one stat. SetType must run first: it caches
 * the stat key, the current points and the cost, and fills the dialog's texts.
 * ClickedOkImprovement then spends those cached values and refreshes the stat labels beside the
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModalDialogManag : MonoBehaviour {

    string type;
    /// <summary>
    /// Both are cached by SetType and used unchanged by ClickedOkImprovement.
    /// </summary>
    int actPoints, cost;

    string question = "Are you sure you want to improve your ";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ClickedOkImprovement()
    {
        // Writing cost as the new stat value works because cost is the old value plus one. For
        // example, Speed 4 with 7 points becomes Speed 5 with 2 points.
        PlayerPrefs.SetInt("Points", actPoints - cost);

        PlayerPrefs.SetInt(type, cost);

        // Walks the dialog's siblings, which use the same names as the stats panel filled by
        // Menu3DScript.ClickedGoToPlayer.
        foreach (Transform child in transform.parent)
        {
            GameObject childGameObject = child.gameObject;
            if (childGameObject.name == "LText 1")
            {
                childGameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("Level") + "";
            }
            else if (childGameObject.name == "SText 1")
            {
                childGameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("Speed") + "";
            }
            else if (childGameObject.name == "aText 1")
            {
                childGameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("Acceleration") + "";
            }
            else if (childGameObject.name == "StText 1")
            {
                childGameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("Strenght") + "";
            }
            else if (childGameObject.name == "PText 1")
            {
                childGameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("Power") + "";
            }
            else if (childGameObject.name == "PoText")
            {
                childGameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("Points") + "";
            }
            else if (childGameObject.name == "ExpSlider")
            {
                childGameObject.GetComponent<Slider>().maxValue = PlayerPrefs.GetInt("Level") * 50;
                childGameObject.GetComponent<Slider>().value = PlayerPrefs.GetInt("Experience");
            }
            else if (childGameObject.name == "ConfirmPanel")
            {
                childGameObject.SetActive(false);
            }
        }
    }
    public void ClickedCancelImprovement()
    {
        gameObject.SetActive(false);
    }

    public void SetType(string ty)
    {
        type = ty;

        actPoints = PlayerPrefs.GetInt("Points");
        // The next level costs the current level plus one, so a missing stat costs 1.
        cost = PlayerPrefs.GetInt(type) + 1;

        // Upgrades are allowed while the cost is at most 10, so stats stop at 10.
        if (cost <= 10)
        {
            if (actPoints >= cost)
            {
                transform.GetChild(1).GetComponent<Text>().text = question + type + "?";
                transform.GetChild(2).GetComponent<Text>().text = cost + " Points";
                // Child 4 is shown only when the upgrade can go ahead. Child 1 holds the message
                // and child 2 the cost.
                transform.GetChild(4).gameObject.SetActive(true);
            }
            else
            {
                transform.GetChild(1).GetComponent<Text>().text = "You don't have enough Points";
                transform.GetChild(2).GetComponent<Text>().text = "";
                transform.GetChild(4).gameObject.SetActive(false);
            }
        }
        else
        {
            transform.GetChild(1).GetComponent<Text>().text = "You have the max " + type;
            transform.GetChild(2).GetComponent<Text>().text = "";
            transform.GetChild(4).gameObject.SetActive(false);
        }
    }
}
