/*
 * Keeps the in-game HUD labels and health icons in step with shared values held in RunGameDatas.
 * initUIDatas must run before the first FixedUpdate that reaches SetMeters, because the label
 * fields stay null until it looks them up by object name. It also publishes the HP and pause
 * objects into RunGameDatas for SetHeroHealt to use. Each physics step redraws health first, then
 * meters and bullets unless the game is stopped.
 */
using UnityEngine;

public class UIDataSetLogic : MonoBehaviour 
{
	UILabel ui_meters;
	UILabel ui_goupai;
	UISprite ui_heroImg;

	UILabel ui_bullets;
	UISprite ui_weaponImg;

	GameObject ui_HP3;
	GameObject ui_HP2;
	GameObject ui_HP1;
	
	void Start () 
	{
	
	}
	
	void FixedUpdate () 
	{
		// Health is refreshed before the stop check, so the icons still update while the game is
		// stopped.
		SetHeroHealt(RunGameDatas.N_HERO_HEALT);

		if(RunGameDatas.B_GAMESTOP)
		{
			return;
		}

		SetMeters(RunGameDatas.REALMETERS);
		SetBullets(RunGameDatas.N_WEAPON_BULLETS);
	}
	
	public void initUIDatas()
	{
		// The null check makes the scene lookups happen once; later calls only reset the three
		// texts to zero.
		if(ui_goupai == null)
		{
			ui_goupai = GameObject.Find("ui_goupaiNum").GetComponent<UILabel>();
			ui_meters = GameObject.Find("ui_riceNum").GetComponent<UILabel>();
			ui_bullets = GameObject.Find("ui_zidanNum").GetComponent<UILabel>();
			
			ui_weaponImg = GameObject.Find("ui_weaponmask").GetComponent<UISprite>();
			ui_heroImg = GameObject.Find("ui_Hero_0").GetComponent<UISprite>();

			RunGameDatas.OBJ_HP3 = GameObject.Find("ui_HP3");
			RunGameDatas.OBJ_HP2 = GameObject.Find("ui_HP2");
			RunGameDatas.OBJ_HP1 = GameObject.Find("ui_HP1");
			RunGameDatas.OBJ_UI_PAUSE = GameObject.Find("ui_gamepause");
		}
		ui_goupai.text = "0";
		ui_meters.text = "0";
		ui_bullets.text = "X 0";
	}

	public void SetHeroHealt(int nHeroHealt)
	{
		// Errors, such as HP objects not yet found, are swallowed.
		try
		{
			// Health above 3 matches no branch and leaves the icons as they were.
			if(nHeroHealt== 3)
			{
				RunGameDatas.OBJ_HP3.SetActive(true);				
				RunGameDatas.OBJ_HP2.SetActive(true);
				RunGameDatas.OBJ_HP1.SetActive(true);
			}
			else if(nHeroHealt == 2)
			{
				RunGameDatas.OBJ_HP3.SetActive(false);
				RunGameDatas.OBJ_HP2.SetActive(true);
				RunGameDatas.OBJ_HP1.SetActive(true);
			}
			else if(nHeroHealt == 1)
			{
				RunGameDatas.OBJ_HP3.SetActive(false);
				RunGameDatas.OBJ_HP2.SetActive(false);
				RunGameDatas.OBJ_HP1.SetActive(true);
			}
			else if(nHeroHealt <= 0)
			{
				RunGameDatas.OBJ_HP3.SetActive(false);
				RunGameDatas.OBJ_HP2.SetActive(false);
				RunGameDatas.OBJ_HP1.SetActive(false);
			}
		}
		catch(System.Exception)
		{
			
		}
	}
	
	public void SetMeters(long nMeters)
	{
		// For example, 120 is shown as "120 M".
		ui_meters.text = nMeters.ToString()+" M"; 
	}
	
	public void SetGoupai(int nGoupai)
	{
		ui_goupai.text = nGoupai.ToString();
	}	
	
	public void SetBullets(int nBullets)
	{
		ui_bullets.text = "X "+nBullets.ToString();
	}
}
