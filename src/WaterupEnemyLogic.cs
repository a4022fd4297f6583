/*
 * Drives one enemy through a simple life cycle. It slides left to a fixed x, then fires three
 * delayed bullets at random intervals, then backs off right and destroys itself once it is off
 * screen. Hero bullets lower its health, and at zero it spawns effects and drops before it is
 * destroyed. Every removal path takes it out of RunGameDatas.listAllEnemy and sets
 * N_STAGE_WATERUP_STAGEENEMYS to 0.
 */
using UnityEngine;
using System.Collections;

public class WaterupEnemyLogic : MonoBehaviour {

    public int nHealt=500;
    int nFireCount=3;
    PBItemsClass m_cPBitemsclass;
    float distanceToTarget;
    float fFireTime = 0;
    float fFireTimeCount;
    bool bFire=false;
    bool bMoveBack = false;

    void  Start() {
        // Health grows by 20% per stage and the fraction is truncated: 500 at STAGE 2 gives 500 +
        // (int)200 = 700.
        nHealt = nHealt + (int)(nHealt * (RunGameDatas.STAGE * 0.2f));
        m_cPBitemsclass = GameObject.Find("_GameRunObj").GetComponent<PBItemsClass>();
    }//start
 
    void Update()
    {
        if (RunGameDatas.B_GAMESTOP)
            return;
        //kil monsert whit imobit hanman
        if (RunGameDatas.B_FLY && RunGameDatas.B_ITEM_STARTSPEED)
        {
            // While B_FLY and B_ITEM_STARTSPEED are both set, the enemy counts as killed at once,
            // with no effects or drops.
            RunGameDatas.KILL_WATERUP_ENEMYS++;
            RunGameDatas.KILLENEMYS++;
            RunGameDatas.listAllEnemy.Remove(gameObject);
            RunGameDatas.N_STAGE_WATERUP_STAGEENEMYS = 0;
            Destroy(gameObject);
            return;
        }

        // Retreat mode returns early, so the approach, firing and health checks below no longer
        // run.
        if (bMoveBack)
        {
            transform.Translate(Vector3.right * 1 * Time.deltaTime);
            if (!GetComponent<CheckEnemyCansee>().isRendering)
            {
                RunGameDatas.listAllEnemy.Remove(gameObject);
                RunGameDatas.N_STAGE_WATERUP_STAGEENEMYS = 0;
                Destroy(gameObject);
            }
           
            return;
        }
        // The enemy walks left one unit per second until it reaches this x, then it starts firing.
        if (transform.position.x > 4.546519f) {
            transform.Translate(Vector3.left * 1 * Time.deltaTime);
        }
        else
        {
            bFire = true;
        }

        if (bFire)
        {
            Fire();
        }
        
        if (nHealt <= 0)
        {
            RunGameDatas.KILL_WATERUP_ENEMYS++;
            RunGameDatas.KILLENEMYS++;
            GameObject go = Instantiate(Resources.Load("Prefabs/preEffects/Eff_EnemyDeadBomb"), transform.position, Quaternion.identity) as GameObject;
            Destroy(go, 1f);
            m_cPBitemsclass.ShowEffAndCreateGoupai(transform.position); m_cPBitemsclass.ShowEffAndCreateGoupai(transform.position);
            RunGameDatas.listAllEnemy.Remove(gameObject);
            RunGameDatas.N_STAGE_WATERUP_STAGEENEMYS = 0;
            Destroy(gameObject);
        }
    }//update

    void Fire()
    {
        fFireTime += Time.deltaTime;
        // fFireTimeCount starts at 0, so the first call fires at once. The int overload of
        // Random.Range then picks a gap of 5, 6 or 7 seconds.
        if (fFireTime >= fFireTimeCount)
        {
            fFireTimeCount = Random.Range(5, 8);
            fFireTime = 0;
            GetComponent<Animator>().SetBool("Fire", true);
            // The bullet comes 0.8 s after the Fire animation flag is set.
            StartCoroutine(WaitAndFire(0.8f));
        }



    }//fire

    IEnumerator WaitAndFire(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        GetComponent<Animator>().SetBool("Fire", false);
        Instantiate(Resources.Load(RunGameDatas.STR_BULLET_PRE + "EnemyBullet_Waterup_0"), new Vector3(transform.position.x-0.5f, transform.position.y+0.5f, transform.position.z), Quaternion.identity);
        // After the third bullet the enemy stops firing and switches to retreat.
        nFireCount--;
        if (nFireCount <= 0)
        {
            bFire = false;
            bMoveBack = true;
        }
    }//firebullet delay


    /// <summary>
    /// Zeroing the interval makes the next Fire call shoot at once.
    /// </summary>
    void SetFireState()
    {
        bFire = true;
        fFireTimeCount = 0;
    }//when fly anmation fly to garder setfire true



    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "HeroBullet")
        {
            nHealt -= RunGameDatas.N_GAMEING_BULLET_POWER;
                // These two named bullets only lose their BoxCollider and keep existing. Any other
                // hero bullet has its parent object destroyed.
                if (other.name == "sandanqiang" || other.name == "penhuoqi")
            {
                Destroy(other.gameObject.GetComponent<BoxCollider>());

            }
            else
            {
                Destroy(other.transform.parent.gameObject);
            }
            GameObject obj_burst = Instantiate(Resources.Load("Prefabs/preEffects/Eff_Gunburst"), transform.position, Quaternion.identity) as GameObject;
            Animator animator = obj_burst.GetComponentInChildren<Animator>();
            animator.SetBool("ShowHitAnm", true);
            Destroy(obj_burst, 0.278f);
        }
    }//ontritge
}//claz
