/*
 * Runs a reused item carrier. SetMove puts it at a fixed start point with 3 health. While it
 * moves, it drifts left and every 0.3 s shows one random entry of RunGameDatas.listItems, hiding
 * the rest. Each hero bullet takes N_GAMEING_BULLET_POWER health. When it stops, it is parked at x
 * = 100 and OBJ_ITEMS is removed from listAllEnemy. It stops when flying with B_ITEM_STARTSPEED,
 * when it passes x = -10, or when it runs out of health, which also spawns the shown prop through
 * CreateItem.
 */
using UnityEngine;

public class ItemsLogic : MonoBehaviour {
	public bool bMove;
	private int nHealt = 3;
	
	//道具背景change时间
	private float fchangeTime;
	private float fchangeTimecount;
	private int nIndex;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(RunGameDatas.B_GAMESTOP) {return;}
		
		//飞行状态获得神青蚨，道具消除
		if(RunGameDatas.B_FLY && RunGameDatas.B_ITEM_STARTSPEED) {
			if(bMove) {
				bMove = false;
				transform.position = new Vector3(100,0,-0.4f);
				RunGameDatas.listAllEnemy.Remove(RunGameDatas.OBJ_ITEMS);
			}
		}
		//一般状态跑道左边，道具消除
		if(bMove) {
			transform.Translate(Vector3.left * 0.8f * Time.deltaTime);
			if(transform.position.x < -10) {
				bMove = false;
				transform.position = new Vector3(100,0,-0.4f);
				RunGameDatas.listAllEnemy.Remove(RunGameDatas.OBJ_ITEMS);
			}
			
			fchangeTime += Time.deltaTime;
			if(fchangeTime > 0.3f) {
				fchangeTime = 0;
				
				for(int i = 0; i < RunGameDatas.listItems.Count; i++) {
					RunGameDatas.listItems[i].SetActive(false);
				}
				nIndex = Random.Range(0,RunGameDatas.listItems.Count);
				RunGameDatas.listItems[nIndex].SetActive(true);
			}
			
			//生命值为0时，道具消除
			if(nHealt <= 0) {
				bMove = false;
				// CreateItem runs before parking, so the prop appears where the carrier was shot
				// down.
				CreateItem();
				transform.position = new Vector3(100,0,-0.4f);
				RunGameDatas.listAllEnemy.Remove(RunGameDatas.OBJ_ITEMS);
			}
		}
	}
	
	public void SetMove() {
		nIndex = 0;
		nHealt = 3;
		transform.position = new Vector3(6.357166f,1.502269f,-0.4f);
		bMove = true;
	}
	
	
	
	void OnTriggerEnter(Collider other) {
		if(other.tag == "HeroBullet") 
		{
			nHealt -= RunGameDatas.N_GAMEING_BULLET_POWER;
			// A sandanqiang hit only strips that bullet's BoxCollider so it cannot hit again,
			// while other bullets have their parent object destroyed.
			if(other.name == "sandanqiang") {
				Destroy(other.gameObject.GetComponent<BoxCollider>());
			}else {
				Destroy(other.transform.parent.gameObject);
			}
			
			GameObject go = Instantiate(Resources.Load("Prefabs/preEffects/Eff_Gunburst"), 
				                 transform.position, Quaternion.identity) as GameObject;
			Animator t_ainm = go.GetComponentInChildren<Animator>();
			t_ainm.SetBool("ShowHitAnm",true);
			
			Destroy(go, 0.278f);
			
		}
	}
	
	void CreateItem() {
		string str = RunGameDatas.listItems[nIndex].name;
		// Removing "(Clone)" turns an instance name such as "x(Clone)" into the resource name
		// loaded from Prefabs/prePorps.
		str = str.Replace("(Clone)",string.Empty);
		GameObject go = Instantiate(Resources.Load("Prefabs/prePorps/" + str), 
		                            new Vector3(transform.position.x, transform.position.y, -0.4f), Quaternion.identity) as GameObject;
		
		go.GetComponent<Rigidbody>().AddForce(new Vector3(0, 200, 0));
	}
}
