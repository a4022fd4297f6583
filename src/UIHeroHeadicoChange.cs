/*
 * Each time this object is enabled, it sets the play GUI's head icon sprite to "heroIco_" plus the
 * current hero index, and ignores errors such as the play GUI not existing yet.
 */
using UnityEngine;

public class UIHeroHeadicoChange : MonoBehaviour 
{
	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	void OnEnable()
	{
		try
		{
			foreach(Transform child in RunGameDatas.OBJ_UI_PLAYGUI.GetComponentsInChildren<Transform>())
			{
				if(child.gameObject.name == "ui_HeroHead_Icon")
				{
					child.gameObject.GetComponent<UISprite>().spriteName = "heroIco_"+RunGameDatas.STR_HERO_INDEX;
				}
			}
		}
		catch(System.Exception)
		{
			
		}
	}
}
