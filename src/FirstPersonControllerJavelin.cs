using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
	/// <summary>
	/// The javelin run-up, the same runner as the hurdles'.
	/// </summary>
	public class FirstPersonControllerJavelin : FirstPersonController {
	}
}
