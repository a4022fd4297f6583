using UnityEngine;

public class AnmOveAndDelobj : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Called from animation events; the parent version needs a parent transform.
    /// </summary>
    void DelParentObj()
    {
        Destroy(transform.parent.gameObject);
    }

    void DelThisObj()
    {
        Destroy(gameObject);
    }
}
