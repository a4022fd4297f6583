using UnityEngine;

public class particleSingleClear : MonoBehaviour {
	private ParticleSystem psThis;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The first Update only caches the ParticleSystem, so the liveness check starts one frame
		// later.
		if(psThis == null)
		{
			psThis=GetComponent<ParticleSystem>();
		}
		else
		{
		  if(!psThis.IsAlive())
		  {
			Destroy(gameObject);

		  }
		}
	}
}
