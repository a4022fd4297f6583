using UnityEngine;

/// <summary>
/// Has no behaviour of its own, since both callbacks are empty.
/// </summary>
public class SanTexClass : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
