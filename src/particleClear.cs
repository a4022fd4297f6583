using UnityEngine;
using System.Collections.Generic;				

/// <summary>
/// Destroys this object once every child particle system has stopped; children are collected once
/// in Start, so later children are ignored.
/// </summary>
public class particleClear : MonoBehaviour {

	private List<GameObject> listParticles;
	private List<bool> listParticlesIsNotLive;
	private int nClearCount;
	// Use this for initialization
	void Start () {
		listParticles=new List<GameObject>();
		listParticlesIsNotLive=new List<bool>();
		listParticles.Clear();
		listParticlesIsNotLive.Clear();
		foreach(Transform thechild in transform)
		{
			listParticles.Add(thechild.gameObject);
			listParticlesIsNotLive.Add(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		for(int i=0; i<listParticles.Count;i++)
		{
			if(listParticles[i]==null || listParticles[i].GetComponent<ParticleSystem>()==null || !listParticles[i].GetComponent<ParticleSystem>().IsAlive())
			{
				// A child that is gone, has no particles or has stopped is marked dead for good and
				// never unmarked, even if it would emit again.
				listParticlesIsNotLive[i]=true;
			}
		}

		nClearCount=0;
		for(int i=0; i<listParticlesIsNotLive.Count;i++)
			if(listParticlesIsNotLive[i])
			  nClearCount++;
		
		// With no children both counts are 0, so the object is destroyed on its first Update.
		if(nClearCount==listParticlesIsNotLive.Count)
		{
			Destroy(gameObject);
			listParticles.Clear();
			listParticlesIsNotLive.Clear();
			
		}
	}
}
