using UnityEngine;

public class CamDelITweenWithTimezero : MonoBehaviour {

	/// <summary>
	/// These fields are never read or written in the class as shown; Start and Update do nothing.
	/// </summary>
	private bool bGetStartTime = true;		// used to get time at start of frame
	private float _timeAtLastFrame;			// time at the end of the last frame
	private bool bDelCamItween = false;
	private float _deltaTime;				// used to calculate the delta time each frame
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
