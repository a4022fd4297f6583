using UnityEngine;

public class BulletLogic : MonoBehaviour {
    private Vector3 vec_StartPos;
	// Use this for initialization
	void Start () {
        vec_StartPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {

        if (RunGameDatas.B_GAMESTOP)
        {
            return;
        }
        // Expires the bullet 20 units from where it spawned and destroys its parent, so the whole
        // bullet group goes with it.
        if (Vector3.Distance(vec_StartPos, transform.position) >= 20f)
        {
            Destroy(transform.parent.gameObject);
        }
	}

   
}
