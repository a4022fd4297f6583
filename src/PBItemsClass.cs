using UnityEngine;

public class PBItemsClass : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowEffAndCreateGoupai(Vector3 vecPos) {
		GameObject go = Instantiate(Resources.Load("Prefabs/prePorps/prop_goupai"), 
				                            new Vector3(vecPos.x, vecPos.y, -0.4f), Quaternion.identity) as GameObject;
		// Random sideways force of -100 to 100 and upward force of 200 to 400 scatter the tokens;
		// z is fixed at -0.4.
		go.GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(-100f,100f), Random.Range(200f,400f),0));
	}
}
