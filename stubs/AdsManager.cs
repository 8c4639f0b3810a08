// Stand-in for the ad service's banners (AdsManager): it only keeps which banners show, M for the menu,
// F for the finish and P for the pause. The banners lie over the game and outlive a scene, as the service's do.
using System.Collections.Generic;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	internal static SortedSet<string> showing = new SortedSet<string>();
	public void ShowMBanner() { showing.Add("M"); }
	public void HideMBanner() { showing.Remove("M"); }
	public void ShowFBanner() { showing.Add("F"); }
	public void HideFBanner() { showing.Remove("F"); }
	public void ShowPBanner() { showing.Add("P"); }
	public void HidePBanner() { showing.Remove("P"); }
}
