/*
 * Runs a plane enemy that starts at a fixed upper-left spot, flies right at 2 units per second,
 * and drops a bullet every 1.5 s while visible. It is removed when shot down, when it reaches x
 * 7.1, or when the speed item is active in flight. Each removal path clears
 * RunGameDatas.N_STAGE_PLANE_STAGEENEMYS and removes the parent from listAllEnemy.
 */
using UnityEngine;

public class PlaneEnemyLogic : MonoBehaviour {
	
	public int nThisEnemyIndex;
	public int nHealt = 600;
    private CheckEnemyCansee m_cCheckEnemyCanSee;
	private float fFireTime;
	void Start () {
        // Health gains 20% per stage; for example, 600 becomes 840 at STAGE 2.
        nHealt += (int)(nHealt * (RunGameDatas.STAGE * 0.2f));
		transform.parent.transform.position = new Vector3(-7.071618f,2.631767f,0);
	}
	
	// Update is called once per frame
	void Update () {
        if (RunGameDatas.B_GAMESTOP)
        {
            return;
        }
        if (RunGameDatas.B_FLY && RunGameDatas.B_ITEM_STARTSPEED)
        {
            RunGameDatas.KILL_PLANE_ENEMYS += 1;
            RunGameDatas.KILLENEMYS += 1;
            RunGameDatas.listAllEnemy.Remove(transform.parent.gameObject);
            RunGameDatas.N_STAGE_PLANE_STAGEENEMYS = 0;
            Destroy(transform.parent.gameObject);
            return;
        }
        // Translate without a space argument moves along the parent's own right axis.
        transform.parent.transform.Translate(Vector3.right * Time.deltaTime * 2);
		m_cCheckEnemyCanSee = GetComponent<CheckEnemyCansee>();
		if (m_cCheckEnemyCanSee.isRendering)
		{
			// The timer advances only while the plane is visible, so shots pause off-screen.
			// Bullets spawn 0.4 units below the plane.
			fFireTime += Time.deltaTime;
			if (fFireTime >= 1.5f)
			{
				Instantiate(Resources.Load(RunGameDatas.STR_BULLET_PRE + "EnemyBullet_plane_" + nThisEnemyIndex.ToString()),
                    new Vector3(transform.position.x, transform.position.y - 0.4f, transform.position.z), Quaternion.identity);
				fFireTime = 0;
			}
		}
		if(nHealt <= 0)
		{
            RunGameDatas.KILL_PLANE_ENEMYS += 1;
            RunGameDatas.KILLENEMYS += 1;
			Instantiate(Resources.Load("Prefabs/preEffects/Eff_FlyDeadBoold"),transform.position,Quaternion.identity);		
			GameObject obj_Boom = Instantiate(Resources.Load("Prefabs/preEffects/Eff_EnemyDeadBomb"),transform.position,Quaternion.identity) as GameObject;
			Destroy(obj_Boom,1);
            RunGameDatas.listAllEnemy.Remove(transform.parent.gameObject);
            RunGameDatas.N_STAGE_PLANE_STAGEENEMYS = 0;
			Destroy(transform.parent.gameObject);
		}
        if (transform.parent.transform.position.x >= 7.1f)
        {
            RunGameDatas.listAllEnemy.Remove(transform.parent.gameObject);
            RunGameDatas.N_STAGE_PLANE_STAGEENEMYS = 0;
            Destroy(transform.parent.gameObject);
        }
	}
	void OnTriggerEnter(Collider other) {
		if(other.tag == "HeroBullet")
		{
            nHealt -= RunGameDatas.N_GAMEING_BULLET_POWER;
			// Bullets with these names lose only their BoxCollider; other bullets have their
			// parent destroyed.
			if (other.name == "sandanqiang" || other.name == "penhuoqi")
            {
                Destroy(other.gameObject.GetComponent<BoxCollider>());
            }else{
                Destroy(other.transform.parent.gameObject);
            }
            GameObject obj_burst = Instantiate(Resources.Load("Prefabs/preEffects/Eff_Gunburst"), transform.position, Quaternion.identity) as GameObject;
            Animator animator = obj_burst.GetComponentInChildren<Animator>();
            animator.SetBool("ShowHitAnm", true);
            Destroy(obj_burst, 0.278f);
		}
	}
}
