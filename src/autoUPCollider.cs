using UnityEngine;

public class autoUPCollider : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
    void Update()
    {
        // Clearing first forces the collider to rebuild from the mesh each frame, even when the
        // same mesh is assigned.
        GetComponent< MeshCollider> ().sharedMesh = null;
        GetComponent< MeshCollider> ().sharedMesh = GetComponent< MeshFilter> ().mesh;
	}

    void LateUpdate()
    {

    }
}
