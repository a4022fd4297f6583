/*
 * Handles an enemy projectile that lives under a parent object. The whole parent is removed once
 * the bullet is 20 units from its start. On touching the hero, the bullet takes one point from the
 * shield or the hero, calls HeroIsHit and plays the hit sound. On touching the hero or water, it
 * removes the parent.
 */
using UnityEngine;

public class EnemyBulletLogic : MonoBehaviour {
    private GameObject obj_Hero;
    private Vector3 vec_heroPos;
    private Vector3 vec_thisPos;
    float speed;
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
        // Measured from this child's own start position, but the parent is destroyed, which takes
        // the whole bullet with it.
        if (Vector3.Distance(vec_StartPos, transform.position) >= 20)
        {
            Destroy(transform.parent.gameObject);
        }
	}

    void OnTriggerEnter(Collider other)
    {

        // The shield absorbs the hit only while its flag is set and it has health left. Otherwise
        // the hero's health drops by one.
        if (other.tag == "Player")
        {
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
            AudioManagerClass.PlayClip(AudioManagerClass.AUDIO_HERO_HIT, transform.position, false);
        }
        if (other.tag == "Player" || other.tag == "Waters")
        {
            Destroy(this.transform.parent.gameObject);
        }
        // A bullet named Ranshaoping also leaves a splash effect for 0.458 seconds. On the hero
        // the splash appears at the hero's position; on water it appears at the bullet's own
        // position.
        if (this.name == "Ranshaoping" && other.tag == "Player")
        {
            GameObject obj_ss_Paopao = Instantiate(Resources.Load("Prefabs/preEffects/Eff_EnemyBullet_Waterup_0"), new Vector3(other.transform.position.x, other.transform.position.y, other.transform.position.z), Quaternion.identity) as GameObject;
            Destroy(obj_ss_Paopao, 0.458f);
            Destroy(this.transform.parent.gameObject);
        }

        if (this.name == "Ranshaoping" && other.tag == "Waters")
        {
            GameObject obj_ss_Paopao = Instantiate(Resources.Load("Prefabs/preEffects/Eff_EnemyBullet_Waterup_0"), new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), Quaternion.identity) as GameObject;
            Destroy(obj_ss_Paopao, 0.458f);
            Destroy(this.transform.parent.gameObject);
        }
    }
}
