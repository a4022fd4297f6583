using UnityEngine;

/// <summary>
/// isRendering is true while this object's renderer is seen by a camera.
/// </summary>
public class CheckEnemyCansee : MonoBehaviour
{
	public bool isRendering;

	void OnBecameVisible()
	{
		isRendering = true;
	}

	void OnBecameInvisible()
	{
		isRendering = false;
	}
}
