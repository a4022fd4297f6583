/*
 * Drives a mine enemy that drifts left, loses health to hero bullet triggers, and leaves play when
 * it is cleared during a speed boost, killed, or past the left edge. Each exit removes it from
 * RunGameDatas.listAllEnemy and zeroes N_STAGE_WATERITEM_STAGEEMINES.
 */
using UnityEngine;


public class EnemyMineLogic : MonoBehaviour {
	public int nHealt=300;
	private PBItemsClass m_cPBitemsclass;
	// Use this for initialization
	void Start () {
		
		// Health grows by 20% per stage and is truncated to int: at STAGE 2, 300 + (int)(300*0.4)
		// = 420.
		nHealt+=(int)(nHealt*(RunGameDatas.STAGE*0.2f));
		m_cPBitemsclass=GameObject.Find("_GameRunObj").GetComponent<PBItemsClass>();
		
	}
	
	// Update is called once per frame
	void Update () {
		if(RunGameDatas.B_GAMESTOP==true)
		{
		  return;	
		}
		
		
		// While boosting, the mine counts as a kill but is cleared with no blast effect and no
		// drop.
		if(RunGameDatas.B_FLY==true && RunGameDatas.B_ITEM_STARTSPEED==true)
		{
			RunGameDatas.KILL_MINE_ENEMYS++;
			RunGameDatas.KILLENEMYS++;
			RunGameDatas.listAllEnemy.Remove(transform.gameObject);
			
			RunGameDatas.N_STAGE_WATERITEM_STAGEEMINES=0;
		    Destroy(gameObject);
			return;
		}
		
	    transform.Translate(Vector3.left*1*Time.deltaTime);
		if(nHealt<=0)
		{
			
			
			RunGameDatas.KILL_MINE_ENEMYS++;

			RunGameDatas.KILLENEMYS++;
		    GameObject coPreBomb=Instantiate(Resources.Load("Prefabs/preEffects/Eff_EnemyDeadBomb"),transform.position,Quaternion.identity) as GameObject;
			Destroy(coPreBomb,1);
			m_cPBitemsclass.ShowEffAndCreateGoupai(transform.position);
			RunGameDatas.listAllEnemy.Remove(transform.gameObject);
			RunGameDatas.N_STAGE_WATERITEM_STAGEEMINES=0;
		    Destroy(gameObject);
		}
		
		if(transform.position.x<=-6.15f)
		{
			
			RunGameDatas.listAllEnemy.Remove(transform.gameObject);
			RunGameDatas.N_STAGE_WATERITEM_STAGEEMINES=0;
		    Destroy(gameObject);			
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		//玩家子弹碰到
		if(other.tag=="HeroBullet")
		{
			nHealt-=RunGameDatas.N_GAMEING_BULLET_POWER;
			// These two bullets lose only their collider, so they stop hitting but stay; for any
			// other bullet the parent object is destroyed.
			if(other.name=="sandanqiang" || other.name=="penhuoqi")
			{
				Destroy(other.gameObject.GetComponent<BoxCollider>());
			}
			else
			{
				Destroy(other.transform.parent.gameObject);
			}
			GameObject preGunBurst=Instantiate(Resources.Load("Prefabs/preEffects/Eff_Gunburst"),transform.position,Quaternion.identity) as GameObject;
			Animator animatorGunBurst=preGunBurst.GetComponentInChildren<Animator>();
			animatorGunBurst.SetBool("ShowHitAnm",true);
			Destroy(preGunBurst,0.278f);
			
		}
	}
}
