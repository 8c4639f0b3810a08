// Stand-in for the Cardboard headset SDK (a device): the viewer trigger (Cardboard.SDK.CardboardTriggered),
// the head tracking script (CardboardHead) and the magnet input (CardboardManager, CardboardEvent).
using UnityEngine;

public class Cardboard
{
	public static readonly Cardboard SDK = new Cardboard();
	/// <summary>True in the frame of a trigger.</summary>
	public bool CardboardTriggered { get { return Host.triggered; } }
}

/// <summary>Head tracking; here a script that can be turned off.</summary>
public class CardboardHead : MonoBehaviour { }

public class CardboardEvent { }

public delegate void CardboardAction(object sender, CardboardEvent cardboardEvent);

public class CardboardManager : MonoBehaviour
{
	public event CardboardAction OnMagnetDown, OnMagnetUp, OnMagnetClicked;

	public bool IsMagnetHeld() { return Host.magnetHeld; }

	internal void Raise(string kind)
	{
		CardboardAction action = kind == "down" ? OnMagnetDown : kind == "up" ? OnMagnetUp : OnMagnetClicked;
		try { if (action != null) action(this, new CardboardEvent()); }
		catch (System.Exception e) { System.Console.WriteLine("Exception in magnet " + kind + " handler: " + e); }
	}
}
