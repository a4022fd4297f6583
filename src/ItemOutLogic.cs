/*
 * Drives a dropped item. On its first collision with a Waters collider, it leaves one ripple
 * effect at the contact point and then drifts left. It shrinks while bScale is set and destroys
 * itself below y = -5. DelAndCreateUI adds the GUI prefab named by str_ShowUIName under
 * ui_weaponmask and destroys the item.
 */
using UnityEngine;

public class ItemOutLogic : MonoBehaviour {
	private bool bMove;
	public bool bScale;
	private float scaleTime;
	
	private bool bShowShuiwen = true;
	
	public string str_ShowUIName = string.Empty;
	
	// Use this for initialization
	void Start () {
		bShowShuiwen = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(RunGameDatas.B_GAMESTOP) {return;}
		if(bMove) {
			transform.Translate(Vector3.left * 0.8f * Time.deltaTime);
		}
		//缩放道具
		if(bScale) {
			scaleTime += Time.deltaTime;
			// Every 0.2 s, x and y each drop by 0.1 and z is left alone. A scale of 1 reaches 0
			// after ten steps, about two seconds.
			if(scaleTime >0.2f) {
				scaleTime = 0;
				transform.localScale = new Vector3(transform.localScale.x - 0.1f,transform.localScale.y - 0.1f,transform.localScale.z);
			}
		}
		
		if(transform.position.y <= -5) {
			Destroy(gameObject);
		}
	}
	
	void OnCollisionEnter(Collision collisionInfo) {
		if(collisionInfo.collider.tag == "Waters") 
		{
			// The flag limits the ripple to the first water contact, while later contacts still
			// set drifting.
			if(bShowShuiwen) {
				ShowEffShuiwen(collisionInfo);
				bShowShuiwen = false;
			}
			
			bMove = true;
		}
	}
	
	void ShowEffShuiwen(Collision colinfo) {
		ContactPoint contact = colinfo.contacts[0];
		GameObject go = Instantiate(Resources.Load("Prefabs/preEffects/Eff_shuiwen")) as GameObject;
		go.transform.position = new Vector3(contact.point.x, contact.point.y -0.03f, contact.point.z);
		Destroy(go,0.8f);
	}
	
	void DelAndCreateUI() {
		GameObject parentUI = GameObject.Find("ui_weaponmask");
		GameObject ui1 = Resources.Load("Prefabs/perGUI/" + str_ShowUIName) as GameObject;
		NGUITools.AddChild(parentUI, ui1);
		Destroy(gameObject);
	}
}
