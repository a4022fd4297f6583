// Stand-ins for the camera image effects (blur, twirl, bloom): the renderer's part is not rebuilt, so each
// only holds the values the game scripts set.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
	public int iterations;
}

public class TwirlEffect : MonoBehaviour
{
	public float angle;
}

public class FastBloom : MonoBehaviour
{
	public float threshhold;
	public float intensity;
}
