/*
 * Drives a gold pickup. While B_ITEM_XITIESHI is set, the pickup is made kinematic and pulled
 * toward OBJ_HERO. Otherwise it drifts left once it has touched a Waters trigger. On a Player
 * touch it loses its capsule collider, spawns burst and trail effects, and is handed to
 * CommonClass.ITWMoveTo with "Del". Del adds one, or two with B_ITEM_DBGOUPAI, to the saved "ggp"
 * count, shows the count on ui_goupaiNum and destroys the object.
 */
using UnityEngine;

public class GoupaiLogic : MonoBehaviour {
	private CommonClass m_cCommonclass;
	private bool bMove;
	private float fStartTime;
	private bool bIsGet;
	
	// Use this for initialization
	void Start () {
		if(RunGameDatas.B_ITEM_XITIESHI) {
			GetComponent<Rigidbody>().isKinematic = true;
			fStartTime = Time.time;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(RunGameDatas.B_GAMESTOP) {
			// Moving the start time forward during a pause makes the pull factor restart near zero
			// when play resumes.
			fStartTime = Time.time;return;}
		
		if(RunGameDatas.B_ITEM_XITIESHI) {
			if(!bIsGet) {
				// The factor is the number of seconds since the start, and Lerp clamps it at 1, so
				// after one second the pickup sits on the hero.
				transform.position = Vector3.Lerp(transform.position,RunGameDatas.OBJ_HERO.transform.position,Time.time - fStartTime);
			}
		}else {
			if(bMove) {
				transform.Translate(Vector3.left * 0.8f * Time.deltaTime);
			}
		}
	}

	void OnTriggerEnter(Collider other) {
		if(other.tag == "Waters") 
		{
			bMove = true;
		}
		
		if(other.tag == "Player") {
			bIsGet = true;
			Destroy(GetComponent<CapsuleCollider>());
			Instantiate(Resources.Load("Prefabs/preEffects/Eff_Gold_Collide"), 
				            new Vector3(transform.position.x, transform.position.y, 
				           transform.position.z), Quaternion.identity);
			if(gameObject != null) {
				GameObject go = Instantiate(Resources.Load("Prefabs/preEffects/Eff_Gold_Trail")) as GameObject;
				go.transform.parent = transform;
				go.transform.localPosition = new Vector3(0,0,0);
				GameObject.Find("_GameRunObj").GetComponent<CommonClass>().ITWMoveTo(gameObject,new Vector3(-1.480365f, 2.858686f, 0),8,"Del");
			}
			
		}
	}
	void Del() {
		long lgp = RunGameDatas.LoadGameLongDatas("ggp");
		if(RunGameDatas.B_ITEM_DBGOUPAI) {
			lgp += 2;
		}else {
			lgp++;
		}
		
		RunGameDatas.SaveGameDatas("ggp",lgp.ToString());
		GameObject.Find("ui_goupaiNum").GetComponent<UILabel>().text = lgp.ToString();
		Destroy(gameObject);
	}
}
