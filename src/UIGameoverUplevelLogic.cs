/*
 * Animates the experience bar on the game-over screen from the saved value before a run to the one
 * after it. LoadOldExp must be called while the old values are still stored, and ShowExpUP after
 * they are updated, because comparing lNewLevel with lLevel decides whether a level-up sweep
 * plays. ShowExpUP schedules ShowLevelUp every 0.01 seconds; each call moves the slider by 0.01
 * until it reaches the new fraction and cancels itself.
 */
using UnityEngine;

public class UIGameoverUplevelLogic : MonoBehaviour 
{
	long lExp;
	long lLevel;
	float fNowExp;

	long lNewExp;
	float fNewNowExp;
	long lNewLevel;

	bool bLevelUp;
	bool bShowLevelUp;

	GameObject obj_LevelSpr;

	void Start () 
	{
	
	}

	void Update (){}

	public void LoadOldExp()
	{
		lExp = RunGameDatas.LoadGameLongDatas("uuepc");
		lLevel = RunGameDatas.LoadGameLongDatas("uulpc");

		if(lLevel >= 18)
		{
			GetComponent<UISlider>().value = 1f;
			foreach(Transform child in GetComponentsInChildren<Transform>())
			{
				if(child.gameObject.name == "ui_sld_LevelSpr"){child.GetComponent<UISprite>().spriteName = "LevelIco_17";}
			}
		}
		else
		{
			fNowExp = (float)lExp/(200*(lLevel+1));
			GetComponent<UISlider>().value = fNowExp;
			foreach(Transform child in GetComponentsInChildren<Transform>())
			{
				if(child.gameObject.name == "ui_sld_LevelSpr"){child.GetComponent<UISprite>().spriteName = "LevelIco_"+(lLevel-1);}
			}
		}
	}

	public void ShowExpUP()
	{
		lNewExp = RunGameDatas.LoadGameLongDatas("uuepc");
		lNewLevel = RunGameDatas.LoadGameLongDatas("uulpc");
		// This uses the same 200*(level+1) rule as the old value, so level 3 with 400 gives 0.5.
		fNewNowExp = (float)lNewExp/((lNewLevel+1)*200);

		if(lNewLevel > lLevel)
		{
			bShowLevelUp = true;
			// Both branches use the same schedule; only bShowLevelUp differs.
			InvokeRepeating("ShowLevelUp", 0.0f, 0.01f);
		}
		else
		{
			bShowLevelUp = false;
			InvokeRepeating("ShowLevelUp", 0.0f, 0.01f);
		}
	}

	public void ShowLevelUp()
	{
		if(bShowLevelUp)
		{
			GetComponent<UISlider>().value += 0.01f;

			// The first time the bar fills, this plays the sound, resets the bar to zero, swaps
			// the icon to the new level and starts the scale tweens. bLevelUp keeps this from
			// repeating, so a gain of several levels still shows one fill.
			if(GetComponent<UISlider>().value >= 1f && !bLevelUp) 
			{	
				AudioManagerClass.PlayClip(AudioManagerClass.AUDIO_GAMEOVER_LEVELUP,transform.position, false);

				foreach(Transform child in GetComponentsInChildren<Transform>())
				{
					if(child.gameObject.name == "ui_sld_LevelSpr")
					{
						obj_LevelSpr = child.gameObject;
					}
				}
				GetComponent<UISlider>().value = 0;
				if(lNewLevel >=18)
				{
					obj_LevelSpr.GetComponent<UISprite>().spriteName = "LevelIco_17";
				}
				else
				{
					obj_LevelSpr.GetComponent<UISprite>().spriteName = "LevelIco_"+(lNewLevel-1);
				}

				foreach(TweenScale child in GetComponentsInChildren<TweenScale>()){child.enabled = true;}
				bLevelUp = true;
			}

			// After the wrap, the bar stops once it reaches the new fraction.
			if(GetComponent<UISlider>().value >= fNewNowExp &&  bLevelUp)
			{
				GetComponent<UISlider>().value = fNewNowExp;
				CancelInvoke("ShowLevelUp");
			}
		}
		else
		{
			// With no level change, a maxed level just fills the bar; otherwise the bar climbs
			// 0.01 per tick up to the new fraction.
			if(lNewLevel >=18)
			{
				GetComponent<UISlider>().value = 1f;
				CancelInvoke("ShowLevelUp");
			}
			else	
			{
				if(GetComponent<UISlider>().value >= fNewNowExp)
				{
					GetComponent<UISlider>().value = fNewNowExp;
					CancelInvoke("ShowLevelUp");
				}
				else
				{
					GetComponent<UISlider>().value += 0.01f;
				}
			}
		}
	}
}
