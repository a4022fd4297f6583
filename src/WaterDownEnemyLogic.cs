/*
 * Runs an enemy that moves down to y -2.2, fires one bullet, then moves back to its starting spot
 * and removes itself. CommonClass.ITWMoveTo is given the names Fire and Del. Fire starts Update's
 * one-second wait before the shot and the return move. Del clears
 * RunGameDatas.N_STAGE_WATERDOWN_STAGEENEMYS and destroys the object.
 */
using UnityEngine;

public class WaterDownEnemyLogic : MonoBehaviour {
	
	private CommonClass m_cCommonclass;
	
	private Vector3 vec_oldPos;
	private float fireTime;
	private bool bFire;
	void Start () {
		m_cCommonclass = GameObject.Find("_GameRunObj").GetComponent<CommonClass>();
		vec_oldPos = transform.position;
		m_cCommonclass.ITWMoveTo(gameObject,new Vector3(vec_oldPos.x,-2.2f,vec_oldPos.z),4f,"Fire");
	}
	
	// Update is called once per frame
	void Update () {
        if (RunGameDatas.B_GAMESTOP)
        {
            return;
        }
        if (RunGameDatas.B_FLY && RunGameDatas.B_ITEM_STARTSPEED)
        {
            RunGameDatas.N_STAGE_WATERDOWN_STAGEENEMYS = 0;
            Destroy(gameObject);
        }
		// bFire is cleared on firing, so the shot and the return move happen only once.
		if (bFire)
		{
			fireTime += Time.deltaTime;
			if (fireTime >= 1f)
			{
				bFire = false;
				fireTime = 0;
				Instantiate(Resources.Load(RunGameDatas.STR_BULLET_PRE + "EnemyBullet_Waterdown_0"),new Vector3(transform.position.x,transform.position.y + 0.4f,transform.position.z),Quaternion.identity);
				m_cCommonclass.ITWMoveTo(gameObject,new Vector3(vec_oldPos.x,vec_oldPos.y,vec_oldPos.z),4f,"Del");
			}
		}
	}
	
	void Del()
	{
		RunGameDatas.N_STAGE_WATERDOWN_STAGEENEMYS = 0;
		Destroy(gameObject);
	}
	void Fire()
	{
		bFire = true;
	}
}
