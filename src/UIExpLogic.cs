/*
 * Shows the saved level and experience progress on a slider, and moves that widget left with the
 * background while the game runs. It destroys the widget once its local x passes -700. Start
 * registers the object in RunGameDatas and fills it once.
 */
using UnityEngine;

public class UIExpLogic : MonoBehaviour
{
	long lExp;
	long lLevel;
	float fNowExp;

	void Start ()
	{
		RunGameDatas.OBJ_UI_EXP = gameObject;
		ShowExps ();
	}

	void Update ()
	{
		if (RunGameDatas.B_GAMERUN && !RunGameDatas.B_GAMESTOP) 
		{
			transform.Translate (Vector3.left * 1.188f * Time.deltaTime * RunGameDatas.BACKGROUDMOVE_ADD_SPEED);
		}
		if(transform.localPosition.x < -700){ Destroy(gameObject);}
	}

	public void ShowExps()
	{
		lExp = RunGameDatas.LoadGameLongDatas("uuepc");
		lLevel = RunGameDatas.LoadGameLongDatas("uulpc");
		// At level 18 or above the bar is full and the icon is fixed at LevelIco_17.
		if(lLevel >= 18)
		{
			GetComponent<UISlider>().value = 1f;
			foreach(Transform child in GetComponentsInChildren<Transform>())
			{
				if(child.gameObject.name == "ui_lbl_UserLevels"){child.GetComponent<UILabel>().text = "18级";}
				if(child.gameObject.name == "ui_spr_LevelIcon"){child.GetComponent<UISprite>().spriteName = "LevelIco_17";}
			}
		}
		else
		{
			// Each level needs 200*(level+1) experience, so level 2 with 300 gives 300/600 = 0.5.
			// The float cast keeps the division from truncating.
			fNowExp = (float)lExp/(200*(lLevel+1));
			GetComponent<UISlider>().value = fNowExp;
			foreach(Transform child in GetComponentsInChildren<Transform>())
			{
				if(child.gameObject.name == "ui_lbl_UserLevels"){child.GetComponent<UILabel>().text = lLevel+"级";}
				// Icon names are one below the level, so level 5 shows LevelIco_4.
				if(child.gameObject.name == "ui_spr_LevelIcon"){child.GetComponent<UISprite>().spriteName = "LevelIco_"+(lLevel-1);}
			}
		}
	}
}
