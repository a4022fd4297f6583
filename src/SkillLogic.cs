using UnityEngine;

public class SkillLogic : MonoBehaviour {
	private UISprite sprite;
	// Use this for initialization
	void Awake () {
		sprite = GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(RunGameDatas.B_GAMESTOP) {return;}
		// Runs at a fixed step: 250 steps empty the bar, which is 5 s at a 0.02 s timestep.
		sprite.fillAmount -= 0.004f;
		// When empty, the weapon UI is destroyed and the bar refills.
		if(sprite.fillAmount == 0) {
			Destroy(RunGameDatas.OBJ_UI_BYWEAPON);
			sprite.fillAmount = 1;
		}
	}
}
