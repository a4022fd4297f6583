using UnityEngine;

/// <summary>
/// The water's wave shape; BoatControllor reshapes keys 1 to 3 of the curve set in the scene.
/// </summary>
public class WaveMesh : MonoBehaviour
{
	public AnimationCurve waveCurve;
}
