/*
 * Drives a physics projectile aimed at the hero. It is pushed once along +x, and it tilts toward
 * -90 degrees about z. It freezes while the game is paused. On hitting the hero it applies damage
 * and removes itself; on hitting water it spawns an explosion and removes itself.
 */
using UnityEngine;

public class PlaneBUlletLogic : MonoBehaviour {
    private float fRotateTime;
	// Use this for initialization
	void Start () {
        // Applied once in Start with the default force mode, so after this push gravity and drag
        // shape the path.
        GetComponent<Rigidbody>().AddForce(200, 0, 0);
	}
    private bool bReturn = false;
	
	// Update is called once per frame
    void Update()
    {
        // Making the body kinematic halts the physics simulation. bReturn remembers to restore it
        // on the first unpaused frame.
        if (RunGameDatas.B_GAMESTOP)
        {
            GetComponent<Rigidbody>().isKinematic = true;
            bReturn = true;
            return;
        }
        else
        {
            if (bReturn)
            {
                bReturn = false;
                GetComponent<Rigidbody>().isKinematic = false;
            }
        }
        // Time is not added during a pause. Lerp clamps its t at 1, so once fRotateTime passes 1
        // the angle stays at -90.
        fRotateTime += Time.deltaTime;
        transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(transform.localRotation.z, -90, fRotateTime));
    }

    void OnTriggerEnter(Collider other)
    {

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
            Destroy(this.GetComponent<BoxCollider>());
            Destroy(this.gameObject);
        }
        if (other.tag == "Waters")
        {
            GameObject objDead = Instantiate(Resources.Load("Prefabs/preEffects/Eff_EnemyDeadBomb"),
                       new Vector3(transform.position.x, transform.position.y,
            transform.position.z), Quaternion.identity) as GameObject;
            // The explosion effect is removed after one second.
            Destroy(objDead, 1);
            Destroy(this.gameObject);
        }
    }
}
