/*
 * When a collider tagged Player enters this trigger, it plays a sound, adds one to the saved "dm"
 * counter, shows a popup prefab under ui_findDiamond for two seconds, and destroys this object.
 */
using UnityEngine;

public class DiamondLogic : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player") {
			//findDiamond
			 AudioManagerClass.PlayClip(AudioManagerClass.AUDIO_GAMEING_FINDDIAMOND,transform.position,false);
			
			//收集砖石
			long ldm = RunGameDatas.LoadGameLongDatas("dm");
			ldm++;
			RunGameDatas.SaveGameDatas("dm",ldm.ToString());
			
			GameObject go_fd = Instantiate(Resources.Load("Prefabs/perGUI/ui_tex_FingDiamond")) as GameObject;
			GameObject go_fingDiaParent = GameObject.Find("ui_findDiamond");
			// The popup is parented first, so the scale and position set next are local and put it
			// at the parent's origin at unit scale.
			go_fd.transform.parent = go_fingDiaParent.transform;
			go_fd.transform.localScale = new Vector3(1,1,1);
			go_fd.transform.localPosition = new Vector3(0,0,0);
			Destroy(go_fd,2);
			
			Destroy(gameObject);
		}
	}
}
