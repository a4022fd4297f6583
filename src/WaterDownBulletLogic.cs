/*
 * Moves a projectile up at one unit per second along its local axis, removing it after 20 units.
 * On touching the hero it plays the hit sound, takes one point from the shield or from the hero's
 * health, and removes itself.
 */
using UnityEngine;

public class WaterDownBulletLogic : MonoBehaviour {
    private Vector3 vec_old;
	// Use this for initialization
	void Start () {
        vec_old = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        if (RunGameDatas.B_GAMESTOP)
        {
            return;
        }
        transform.Translate(Vector3.up * 1 * Time.deltaTime);
        if (Vector3.Distance(transform.position, vec_old) >= 20)
        {
            Destroy(this.gameObject);
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            AudioManagerClass.PlayClip(AudioManagerClass.AUDIO_HERO_HIT, transform.position, false);
            // The shield takes the hit only while it is active with health left. HeroIsHit runs in
            // both cases.
            if (RunGameDatas.B_ISHUDUN && RunGameDatas.N_HUDUN_HEALT > 0)
            {
                RunGameDatas.N_HUDUN_HEALT -= 1;
                RunGameDatas.OBJ_HERO.GetComponent<HeroLogic>().HeroIsHit();
            }
            else
            {
                RunGameDatas.N_HERO_HEALT -= 1;
                RunGameDatas.OBJ_HERO.GetComponent<HeroLogic>().HeroIsHit();
            }
            Destroy(this.GetComponent<BoxCollider>());
            Destroy(this.gameObject);
        }
    }
}
