using UnityEngine;

/// <summary>
/// The headset runner, the same as the phone's.
/// </summary>
public class FirstPersonController3D : FirstPersonController {
}
