/*
 * Drives the game's NGUI menus. One MonoBehaviour sits on many widgets, and each widget fills
 * itself from saved data in Start and reacts to clicks in OnClick by comparing its own GameObject
 * name against fixed strings. Persistent values go through RunGameDatas load and save calls under
 * short keys. Session-wide state (pause flags, cached panel objects, the chosen hero and boat
 * index) lives in RunGameDatas static fields shared with the rest of the game. Shop panels are
 * swapped by destroying one prefab clone and instantiating another, so each new panel's copy of
 * this script refills it on Start; helpers draw level pips, prices and ownership buttons, and
 * coroutines add delayed effects and rewards.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Every branch keys on the GameObject name, so renaming a widget or prefab disconnects its
/// behaviour without any error. Objects created with Instantiate carry the (Clone) suffix Unity
/// appends, and the branches match that suffix where they expect a clone.
/// </summary>
public class UILogic : MonoBehaviour {

	/// <summary>
	/// Accumulates frame time between blur steps in Update; it is reset to zero each time a step is
	/// taken.
	/// </summary>
	private float fBlurEffTime;	
	/// <summary>
	/// Set only when this script sits on the game-over menu clone. Update ramps the blur while it
	/// is true and clears it once iterations reach 20.
	/// </summary>
	private bool bGameOverShowEff;
	/// <summary>
	/// One-shot guard so the camera BlurEffect is enabled on the first ramp frame only.
	/// </summary>
	private bool bAddBlurEff = true;

	/// <summary>
	/// Both references come from the _GameRunObj object in Start. m_cCommonclass moves bought
	/// weapon props and m_cGameMain revives and reloads hero and boat.
	/// </summary>
	private GameMain m_cGameMain;
	private CommonClass m_cCommonclass;

	/// <summary>
	/// Store product keys passed to the payment SDK. Index i here pairs with storeValue[i], so the
	/// two arrays must keep the same length and order.
	/// </summary>
	private string[] storeID =  new string[]{
			"com.syveza.g1002.0",
			"com.syveza.g1002.1",
			"com.syveza.g1002.2",
			"com.syveza.g1002.3"

	};
	/// <summary>
	/// Diamond amounts credited by onBuyCallback for the matching storeID index. For example, a
	/// successful purchase of storeID[2] adds 300 to dm.
	/// </summary>
	private int[] storeValue = new int[]{30,100,300,1000};

	/// <summary>
	/// Start runs after Instantiate has already renamed clones, so LoadDatatoUI sees names such as
	/// ui_BuyWeapon(Clone).
	/// </summary>
	void Start () {
		// Requires an object named _GameRunObj carrying both components; if Find returns null,
		// Start throws here.
		m_cGameMain = GameObject.Find("_GameRunObj").GetComponent<GameMain>();
		m_cCommonclass = GameObject.Find("_GameRunObj").GetComponent<CommonClass>();
		LoadDatatoUI();
	}
	
	/// <summary>
	/// Ramps the camera blur on the game-over screen. Once bGameOverShowEff is set, the effect is
	/// enabled once, and then iterations rises by one whenever more than 0.01 s has built up. At 60
	/// frames per second each frame adds about 0.0167 s, so there is one step per frame and 20 is
	/// reached in roughly 20 frames. After that the ramp stops and the flag is cleared.
	/// </summary>
	private void Update(){
		if(bGameOverShowEff){
			if(bAddBlurEff){
				Camera.main.gameObject.GetComponent<BlurEffect>().enabled = true;
				bAddBlurEff = false;
			}
			// The ramp starts from whatever iteration count the effect already holds; a value
			// already at 20 or more ends the ramp at once.
			if(Camera.main.gameObject.GetComponent<BlurEffect>().iterations<20){
				fBlurEffTime += Time.deltaTime;
				if(fBlurEffTime>0.01f){
					fBlurEffTime = 0.0f;
					Camera.main.gameObject.GetComponent<BlurEffect>().iterations++;
				}
			}else{
				bGameOverShowEff = false;
			}
		}
	}

	/// <summary>
	/// Fills this widget from saved data, choosing the branch by its own name; a name that matches
	/// no branch does nothing. Several branches also write back to storage, so they must run once
	/// per shown screen: a second copy of the same counter would add the run's totals again.
	/// </summary>
	private void LoadDatatoUI(){

		// The buy-weapon panel is a fresh clone, so its pips start unlit and SetUILevel only has
		// to light the first nCurrLevel of each weapon.
		if(name == "ui_BuyWeapon(Clone)"){
			//chongfengqiang
			int nCurrLevel = RunGameDatas.LoadGameIntDatas("cfgl");
			SetUILevel("ui_chongfengqiangLeve_",nCurrLevel);
			//散弹枪
			nCurrLevel = RunGameDatas.LoadGameIntDatas("sdgl");
			SetUILevel("ui_sandanqiangLevel_",nCurrLevel);
			//喷火器
			nCurrLevel = RunGameDatas.LoadGameIntDatas("phgl");
			SetUILevel("ui_penhuoqiLevel_",nCurrLevel);
			//导弹
			nCurrLevel = RunGameDatas.LoadGameIntDatas("ddgl");
			SetUILevel("ui_daodanLevel_",nCurrLevel);
		}
		// Only sets the flag; Update performs the blur ramp.
		if(name == "ui_emnu_GameOver(Clone)"){
			bGameOverShowEff = true;
		}

		// Adds this run's distance to the running total in kilometres and saves it. The run
		// distance is REALMETERS if it lies within 15% of the stored gmt, otherwise gmt. Example:
		// gmt 1000 and REALMETERS 1100 differ by 100, which is within 150, so 1.1 is added.
		// REALMETERS 1300 differs by 300, so gmt is used and 1.0 is added.
		if(name == "ui_lbl_allmeterscount"){
			double nAllMeters = RunGameDatas.LoadGameDoubleDatas("arms");
			long nThisMeter = RunGameDatas.LoadGameLongDatas("gmt");
			// Mathf.Abs works on float here, so the long difference is converted. With gmt 0 the
			// tolerance is 0, and REALMETERS is chosen only if it is also 0.
			if(Mathf.Abs(nThisMeter - RunGameDatas.REALMETERS) <= nThisMeter*0.15f){
				nAllMeters += (RunGameDatas.REALMETERS) / 1000.0;
			}else{
				nAllMeters += nThisMeter / 1000.0;
			}
			// Storage keeps the sum rounded to two decimals while the label shows the unrounded
			// sum, so the next run starts from the rounded value.
			RunGameDatas.SaveGameDatas("arms",nAllMeters.ToString("0.00"));
			GetComponent<UILabel>().text = "累计" + nAllMeters.ToString() + "千米";
		}
		
		// Same 15% tolerance as the total above, but this branch only displays the chosen distance
		// in metres and saves nothing.
		if(name == "ui_lbl_thismeters"){
			long nThisMeter = RunGameDatas.LoadGameLongDatas("gmt");
			if(Mathf.Abs(nThisMeter - RunGameDatas.REALMETERS) <= nThisMeter*0.15f){
				GetComponent<UILabel>().text = "距离 " + (RunGameDatas.REALMETERS).ToString() + "米";
			}else{
				GetComponent<UILabel>().text = "距离 " + nThisMeter.ToString() + "米";
			}
		}
		
		// Shows this run's ggp count and banks it into gp. When F_GOLD_ADD is non-zero, a bonus of
		// (int)(ggp × F_GOLD_ADD) is added as well. Example: ggp 40 with F_GOLD_ADD 0.5 adds 40 +
		// 20 = 60. The cast truncates, so 0.3 on 5 adds 5 + 1. ggp itself is left unchanged.
		if(name == "ui_lbl_findgoupais"){
			long nThisFindGoupaiNums = RunGameDatas.LoadGameLongDatas("ggp");
			GetComponent<UILabel>().text = "军牌 " + nThisFindGoupaiNums.ToString();
			
			long nAllsGoupaiNums = RunGameDatas.LoadGameLongDatas("gp");
			if(RunGameDatas.F_GOLD_ADD != 0.0f){
				nAllsGoupaiNums += nThisFindGoupaiNums + (int)(nThisFindGoupaiNums * RunGameDatas.F_GOLD_ADD);
			}else{
				nAllsGoupaiNums += nThisFindGoupaiNums;
			}
			RunGameDatas.SaveGameDatas("gp",nAllsGoupaiNums.ToString());
		}
		
		if(name == "ui_lbl_killenemys"){
			GetComponent<UILabel>().text = "消除敌人 " + RunGameDatas.KILLENEMYS.ToString();
		}
		// These balance labels mirror stored gp and dm at start; the purchase branches in OnClick
		// rewrite the same labels directly after saving.
		if(name == "ui_label_goldNum"){
			LoadGouPaiNum();
		}
		if(name == "ui_label_baoshiNum"){
			LoadBaoshiNum();			
		}
		// The shop opens on the hero page, so the hero ownership buttons and the shop level label
		// are built right away.
		if(name == "ui_emnu_shop(Clone)"){
			LoadHeroState();
			LoadShopLevel();
		}
		#region 设置Mission的Tip
		// Game-over mission screen, placed in the scene and so without the Clone suffix. It loads
		// previous experience into the slider, shows the three mission texts, then saves and
		// checks each mission. Each finished mission gets an effect on its icon, experience
		// through BigLeveAddExp, its save cleared, a new mission loaded and a delayed gp reward.
		// The level-up display is invoked 1.3 s later, matching the reward coroutine delay.
		if(name == "ui_menu_Mission")
		{
			//处理经验
			GameObject.Find("ui_sld_GameOverExp").GetComponent<UIGameoverUplevelLogic>().LoadOldExp();

			//处理显示文字
			GameObject.Find("ui_mission_1_Label").GetComponent<UILabel>().text = RunGameDatas.LoadGameStringDatas("mis1mater");
			GameObject.Find("ui_mission_2_Label").GetComponent<UILabel>().text = RunGameDatas.LoadGameStringDatas("mis2mater");
			GameObject.Find("ui_mission_3_Label").GetComponent<UILabel>().text = RunGameDatas.LoadGameStringDatas("mis3mater");
			
			// Read before the missions are saved and cleared below. It decides mission 1's reward:
			// 150 when mis1cont holds use, otherwise 50.
			bool bMis1Used = false;//特别判断是不是第一个任务重来用过的
			if(RunGameDatas.LoadGameStringDatas("mis1cont")=="use")
				bMis1Used = true;
			
			//处理任务数据
			MissionsManager.SaveMissionData(1);
			// All three missions are saved before any MisFinish check runs.
			MissionsManager.SaveMissionData(2);
			MissionsManager.SaveMissionData(3);
			
			if(MissionsManager.MisFinish(1))
			{
				// The effect is parented to the mission icon and its scale and alpha tweens are
				// delayed 1.1 s, so it appears just before the 1.3 s reward coroutine fires.
				GameObject objUImisFinished = Instantiate(Resources.Load("Prefabs/perGUI/ui_missionfinish_eff")) as GameObject;
				objUImisFinished.name = "ui_missionfinish_eff1";
				objUImisFinished.transform.parent = GameObject.Find("ui_mission_1_Icon").transform;
				objUImisFinished.transform.localPosition = new Vector3(0,0,0);
				
				objUImisFinished.GetComponent<TweenScale>().delay = 1.1f;
				objUImisFinished.GetComponent<TweenAlpha>().delay = 1.1f;
				
				// Experience, clearing and reloading happen immediately; only the particle effect
				// and the gp credit wait for the coroutine.
				MissionsManager.BigLeveAddExp(1);
				MissionsManager.ClearMisSavedata(1);//清除数据,并且重新获取任务
				MissionsManager.LoadMission();
				
				// Each slot has a fixed reward passed as nGold: slot 1 gives 150 or 50, slot 2
				// gives 80 and slot 3 gives 120. ShowMissionFinishPariSYSEff adds it to gp.
				if(bMis1Used)
					StartCoroutine(ShowMissionFinishPariSYSEff(1.3f,objUImisFinished.transform,true,150));
				else
					StartCoroutine(ShowMissionFinishPariSYSEff(1.3f,objUImisFinished.transform,true,50));
			}
			if(MissionsManager.MisFinish(2))
			{
				GameObject objUImisFinished = Instantiate(Resources.Load("Prefabs/perGUI/ui_missionfinish_eff")) as GameObject;
				objUImisFinished.name = "ui_missionfinish_eff2";
				objUImisFinished.transform.parent = GameObject.Find("ui_mission_2_Icon").transform;
				objUImisFinished.transform.localPosition = new Vector3(0,0,0);
				
				objUImisFinished.GetComponent<TweenScale>().delay = 1.1f;
				objUImisFinished.GetComponent<TweenAlpha>().delay = 1.1f;
				
				MissionsManager.BigLeveAddExp(2);
				MissionsManager.ClearMisSavedata(2);//清除数据,并且重新获取任务
				MissionsManager.LoadMission();
				StartCoroutine(ShowMissionFinishPariSYSEff(1.3f,objUImisFinished.transform,true,80));
			}
			if(MissionsManager.MisFinish(3))
			{
				GameObject objUImisFinished = Instantiate(Resources.Load("Prefabs/perGUI/ui_missionfinish_eff")) as GameObject;
				objUImisFinished.name = "ui_missionfinish_eff3";
				objUImisFinished.transform.parent = GameObject.Find("ui_mission_3_Icon").transform;
				objUImisFinished.transform.localPosition = new Vector3(0,0,0);
				objUImisFinished.GetComponent<TweenScale>().delay = 1.1f;
				objUImisFinished.GetComponent<TweenAlpha>().delay = 1.1f;
				
				MissionsManager.BigLeveAddExp(3);
				MissionsManager.ClearMisSavedata(3);//清除数据,并且重新获取任务
				MissionsManager.LoadMission();
				StartCoroutine(ShowMissionFinishPariSYSEff(1.3f,objUImisFinished.transform,true,120));
			}
			// Invoke calls the method by its name string, so renaming GameOverWaiteTimeShowLevelUp
			// breaks this call without a compile error.
			Invoke("GameOverWaiteTimeShowLevelUp",1.3f);
		}

		// Mission menu opened from the main screen or re-created after paying, so it is a clone.
		// It only shows texts and plays finish effects; it never saves, rewards or clears
		// missions. When a finished mission's scale tween ends, MoveMisInfoN hands the mission
		// index to that effect one second later.
		if(name == "ui_menu_Mission(Clone)")
		{
			//处理显示文字
			GameObject.Find("ui_mission_1_Label").GetComponent<UILabel>().text = RunGameDatas.LoadGameStringDatas("mis1mater");
			GameObject.Find("ui_mission_2_Label").GetComponent<UILabel>().text = RunGameDatas.LoadGameStringDatas("mis2mater");
			GameObject.Find("ui_mission_3_Label").GetComponent<UILabel>().text = RunGameDatas.LoadGameStringDatas("mis3mater");

			if(MissionsManager.MisFinish(1)){
				GameObject objUImisFinished = Instantiate(Resources.Load("Prefabs/perGUI/ui_missionfinish_eff")) as GameObject;
				objUImisFinished.name = "ui_missionfinish_eff1";
				objUImisFinished.transform.parent = GameObject.Find("ui_mission_1_Icon").transform;
				objUImisFinished.transform.localPosition = new Vector3(0,0,0);
				TweenScale mScale = objUImisFinished.GetComponent<TweenScale>();
				// EventDelegate.Add registers MoveMisInfo1 on the tween's onFinished list, so it
				// runs when the scale tween completes.
				EventDelegate.Add(mScale.onFinished,MoveMisInfo1);
				// bAddGold false with 0 means only the particle effect and the camera shake play
				// here; this menu credits no gp.
				StartCoroutine(ShowMissionFinishPariSYSEff(0.2f,objUImisFinished.transform,false,0));

				//Btn关闭不可见
				foreach(Transform tran in GetComponentsInChildren<Transform>())
				{
					if(tran.gameObject.name == "ui_btn_missionClean_1" ||
					   tran.gameObject.name == "ui_btn_missionClean_2" ||
					   tran.gameObject.name == "ui_btn_missionClean_3" ||
					   tran.gameObject.name == "ui_btn_MissionClose")
					{
						tran.gameObject.GetComponent<BoxCollider>().enabled = false;
						tran.gameObject.GetComponent<UIButton>().enabled = false;
					}
				}
			}
			if(MissionsManager.MisFinish(2)){
				GameObject objUImisFinished = Instantiate(Resources.Load("Prefabs/perGUI/ui_missionfinish_eff")) as GameObject;
				objUImisFinished.name = "ui_missionfinish_eff2";
				objUImisFinished.transform.parent = GameObject.Find("ui_mission_2_Icon").transform;
				objUImisFinished.transform.localPosition = new Vector3(0,0,0);
				TweenScale mScale = objUImisFinished.GetComponent<TweenScale>();
				EventDelegate.Add(mScale.onFinished,MoveMisInfo2);
				StartCoroutine(ShowMissionFinishPariSYSEff(0.2f,objUImisFinished.transform,false,0));
				
				//Btn关闭不可见
				foreach(Transform tran in GetComponentsInChildren<Transform>())
				{
					if(tran.gameObject.name == "ui_btn_missionClean_1" ||
					   tran.gameObject.name == "ui_btn_missionClean_2" ||
					   tran.gameObject.name == "ui_btn_missionClean_3" ||
					   tran.gameObject.name == "ui_btn_MissionClose")
					{
						tran.gameObject.GetComponent<BoxCollider>().enabled = false;
						tran.gameObject.GetComponent<UIButton>().enabled = false;
					}
				}
			}
			if(MissionsManager.MisFinish(3)){
				GameObject objUImisFinished = Instantiate(Resources.Load("Prefabs/perGUI/ui_missionfinish_eff")) as GameObject;
				objUImisFinished.name = "ui_missionfinish_eff3";
				objUImisFinished.transform.parent = GameObject.Find("ui_mission_3_Icon").transform;
				objUImisFinished.transform.localPosition = new Vector3(0,0,0);
				TweenScale mScale = objUImisFinished.GetComponent<TweenScale>();
				EventDelegate.Add(mScale.onFinished,MoveMisInfo3);
				StartCoroutine(ShowMissionFinishPariSYSEff(0.2f,objUImisFinished.transform,false,0));

				//Btn关闭不可见
				foreach(Transform tran in GetComponentsInChildren<Transform>())
				{
					if(tran.gameObject.name == "ui_btn_missionClean_1" ||
					   tran.gameObject.name == "ui_btn_missionClean_2" ||
					   tran.gameObject.name == "ui_btn_missionClean_3" ||
					   tran.gameObject.name == "ui_btn_MissionClose")
					{
						tran.gameObject.GetComponent<BoxCollider>().enabled = false;
						tran.gameObject.GetComponent<UIButton>().enabled = false;
					}
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Called through Invoke 1.3 s after the game-over mission screen loads; ui_sld_GameOverExp
	/// must still exist at that moment.
	/// </summary>
	void GameOverWaiteTimeShowLevelUp(){
		GameObject.Find("ui_sld_GameOverExp").GetComponent<UIGameoverUplevelLogic>().ShowExpUP();
	}

	#region 对任务完成特效的操作，导致tween动画实际上有小时间差的处理
	/// <summary>
	/// Tween callback for slot 1. After one second WaitMis1 finds the effect by the name it was
	/// given at creation and passes it mission index 1 and bRe false. The lookup fails if that
	/// object was destroyed or renamed in between.
	/// </summary>
	void MoveMisInfo1(){
		StartCoroutine(WaitMis1(1));
	}
	public IEnumerator WaitMis1(float waitTime) {  
		yield return new WaitForSeconds(waitTime);  
		GameObject obj = GameObject.Find("ui_missionfinish_eff1");
		obj.GetComponent<UIShowMissionFinishEff>().nMisIndex = 1;
		obj.GetComponent<UIShowMissionFinishEff>().bRe = false;
    }
	/// <summary>
	/// Same hand-off for the second effect object, with index 2.
	/// </summary>
	void MoveMisInfo2(){
		StartCoroutine(WaitMis2(1));
	}
	public IEnumerator WaitMis2(float waitTime) {  
		yield return new WaitForSeconds(waitTime);  
		GameObject obj = GameObject.Find("ui_missionfinish_eff2");
		obj.GetComponent<UIShowMissionFinishEff>().nMisIndex = 2;
		obj.GetComponent<UIShowMissionFinishEff>().bRe = false;
    }
	/// <summary>
	/// Same hand-off for the third effect object, with index 3.
	/// </summary>
	void MoveMisInfo3(){
		StartCoroutine(WaitMis3(1));
	}
	public IEnumerator WaitMis3(float waitTime) {  
		yield return new WaitForSeconds(waitTime);  
		GameObject obj = GameObject.Find("ui_missionfinish_eff3");
		obj.GetComponent<UIShowMissionFinishEff>().nMisIndex = 3;
		obj.GetComponent<UIShowMissionFinishEff>().bRe = false;
    }
	#endregion

	/// <summary>
	/// Instantiate appends (Clone) to the name, which is the name LoadDatatoUI and DelBuyWeaponUI
	/// match.
	/// </summary>
	void LoadBuyWeaponUI(){
		Instantiate(Resources.Load("Prefabs/perGUI/ui_BuyWeapon"));
	}
	/// <summary>
	/// Removes the buy-weapon panel after any successful weapon purchase. If the panel is absent,
	/// Find returns null and this line throws.
	/// </summary>
	void DelBuyWeaponUI(){
		Destroy(GameObject.Find("ui_BuyWeapon(Clone)").gameObject);
	}
	
	/// <summary>
	/// NGUI sends OnClick to the clicked widget, and this handler runs the branch whose name
	/// matches it. Branches are separate ifs tested in order. Most persist a change through
	/// RunGameDatas before touching the UI, so a failing UI lookup afterwards leaves the saved
	/// value already changed.
	/// </summary>
	void OnClick()
	{

		// The click sound is optional: a widget without UIPlaySound still goes on to its branch.
		try{
			GetComponent<UIPlaySound>().Play();
		}catch(System.Exception e){
			
		}
		// Weapon purchase for 80, taken first from this run's ggp and the rest from gp. Example:
		// ggp 30 and gp 100 give 130 ≥ 80. Since 30 − 80 = −50, ggp becomes 0 and gp becomes 100 −
		// 50 = 50. With ggp 100, only ggp drops, to 20, and gp is untouched.
		if(name == "ui_btn_chongfengqiang"){

			long nCurrChoupaiNum = RunGameDatas.LoadGameLongDatas("ggp");
			long nGold = RunGameDatas.LoadGameLongDatas("gp");

			if((nCurrChoupaiNum+nGold) >= 80){
				if((nCurrChoupaiNum-80)>=0){
					RunGameDatas.SaveGameDatas("ggp",(nCurrChoupaiNum-80).ToString());			
					GameObject.Find("ui_goupaiNum").GetComponent<UILabel>().text = (nCurrChoupaiNum-80).ToString();
				}else{
					RunGameDatas.SaveGameDatas("ggp","0");			
					GameObject.Find("ui_goupaiNum").GetComponent<UILabel>().text = "0";
					RunGameDatas.SaveGameDatas("gp",(nGold+(nCurrChoupaiNum-80)).ToString());			
				}
	
				// The spawn x lies under this weapon's button. Each weapon branch uses its own x,
				// and all of them fly to the same target point.
				Vector3 tmpCreatePos = new Vector3(-3.590366f,
				                                                0.0f,
				                                                0.0f);
				
			
				// Gravity is turned off and the capsule collider removed so the prop neither falls
				// nor collides while ITWMoveTo carries it to the fixed target, with DelAndCreateUI
				// passed as the completion name.
				GameObject objProp = Instantiate(Resources.Load("Prefabs/prePorps/prop_chongfengqiang"),tmpCreatePos,Quaternion.identity) as GameObject;
				objProp.GetComponent<Rigidbody>().useGravity = false;
				Destroy(objProp.GetComponent<CapsuleCollider>());
				m_cCommonclass.ITWMoveTo(objProp,new Vector3(-3.054529f,2.445906f,0.0f),10.0f,"DelAndCreateUI");
			     
				// Sets the active weapon for the run. N_WEAPON_BULLETS is set to 18, the bullet
				// prefab name and power are copied into the in-run globals, and the prop's
				// ItemOutLogic is told which bullet UI to show and to scale.
				RunGameDatas.N_WEAPON_BULLETS = 18;
				objProp.GetComponent<ItemOutLogic>().str_ShowUIName = "ui_Bullet_Hero_chongfengqiang";
				objProp.GetComponent<ItemOutLogic>().bScale = true;
				RunGameDatas.STR_GAMEING_BULLET_NAME = "Bullet_Hero_chongfengqiang";
				RunGameDatas.N_GAMEING_BULLET_POWER = RunGameDatas.N_HERO_BULLET_POWER_CHONGFENGQIANG;
				// The panel is removed last, after all globals are set.
				DelBuyWeaponUI();
			}else{
				// Not enough ggp plus gp: a hint label is added under UI Root, found again by its
				// clone name, placed at y −107.73 and destroyed after one second.
				GameObject lblTmp = Resources.Load("Prefabs/perGUI/ui_lbl_ByWpNoGold") as GameObject;
				NGUITools.AddChild(GameObject.Find("UI Root"),lblTmp);
				lblTmp = GameObject.Find("ui_lbl_ByWpNoGold(Clone)");
				lblTmp.transform.localPosition = new Vector3(0,-107.73f,0);
				Destroy(lblTmp,1.0f);
			}
		}
		// Same flow as the first weapon: 80 taken from ggp and then gp, with a different spawn x,
		// prop prefab, bullet name and power.
		if(name == "ui_btn_sandanqiang"){
			
			long nCurrChoupaiNum = RunGameDatas.LoadGameLongDatas("ggp");
			long nGold = RunGameDatas.LoadGameLongDatas("gp");


			if((nCurrChoupaiNum+nGold) >= 80){
				if((nCurrChoupaiNum-80)>=0){
					RunGameDatas.SaveGameDatas("ggp",(nCurrChoupaiNum-80).ToString());			
					GameObject.Find("ui_goupaiNum").GetComponent<UILabel>().text = (nCurrChoupaiNum-80).ToString();
				}else{
					RunGameDatas.SaveGameDatas("ggp","0");			
					GameObject.Find("ui_goupaiNum").GetComponent<UILabel>().text = "0";
					RunGameDatas.SaveGameDatas("gp",(nGold+(nCurrChoupaiNum-80)).ToString());			
				}
				
				Vector3 tmpCreatePos = new Vector3(-1.01439f,
				                                   0.0f,
				                                   0.0f);
				
				GameObject objProp = Instantiate(Resources.Load("Prefabs/prePorps/prop_sandanqiang"),tmpCreatePos,Quaternion.identity) as GameObject;
				objProp.GetComponent<Rigidbody>().useGravity = false;
				Destroy(objProp.GetComponent<CapsuleCollider>());
				m_cCommonclass.ITWMoveTo(objProp,new Vector3(-3.054529f,2.445906f,0.0f),10.0f,"DelAndCreateUI");
				//通知增加
				RunGameDatas.N_WEAPON_BULLETS = 18;
				objProp.GetComponent<ItemOutLogic>().str_ShowUIName = "ui_Bullet_Hero_sandanqiang";
				objProp.GetComponent<ItemOutLogic>().bScale = true;
				RunGameDatas.STR_GAMEING_BULLET_NAME = "Bullet_Hero_sandanqiang";
				RunGameDatas.N_GAMEING_BULLET_POWER = RunGameDatas.N_HERO_BULLET_POWER_SANDAN;
				DelBuyWeaponUI();
			}else{
				GameObject lblTmp = Resources.Load("Prefabs/perGUI/ui_lbl_ByWpNoGold") as GameObject;
				NGUITools.AddChild(GameObject.Find("UI Root"),lblTmp);
				lblTmp = GameObject.Find("ui_lbl_ByWpNoGold(Clone)");
				lblTmp.transform.localPosition = new Vector3(0,-107.73f,0);
				Destroy(lblTmp,1.0f);
			}
		}
		
		// Same purchase flow again, with this branch's own spawn x, prefab and power constant.
		if(name == "ui_btn_daodan"){
			
			long nCurrChoupaiNum = RunGameDatas.LoadGameLongDatas("ggp");
			long nGold = RunGameDatas.LoadGameLongDatas("gp");

			if((nCurrChoupaiNum+nGold) >= 80){
				if((nCurrChoupaiNum-80)>=0){
					RunGameDatas.SaveGameDatas("ggp",(nCurrChoupaiNum-80).ToString());			
					GameObject.Find("ui_goupaiNum").GetComponent<UILabel>().text = (nCurrChoupaiNum-80).ToString();
				}else{
					RunGameDatas.SaveGameDatas("ggp","0");			
					GameObject.Find("ui_goupaiNum").GetComponent<UILabel>().text = "0";
					RunGameDatas.SaveGameDatas("gp",(nGold+(nCurrChoupaiNum-80)).ToString());	
				}
				
				Vector3 tmpCreatePos = new Vector3(1.623024f,
				                                   0.0f,
				                                   0.0f);
				
				GameObject objProp = Instantiate(Resources.Load("Prefabs/prePorps/prop_daodao"),tmpCreatePos,Quaternion.identity) as GameObject;
				objProp.GetComponent<Rigidbody>().useGravity = false;
				Destroy(objProp.GetComponent<CapsuleCollider>());
				m_cCommonclass.ITWMoveTo(objProp,new Vector3(-3.054529f,2.445906f,0.0f),10.0f,"DelAndCreateUI");
				//通知增加
				RunGameDatas.N_WEAPON_BULLETS = 18;
				objProp.GetComponent<ItemOutLogic>().str_ShowUIName = "ui_Bullet_Hero_daodan";
				objProp.GetComponent<ItemOutLogic>().bScale = true;
				RunGameDatas.STR_GAMEING_BULLET_NAME = "Bullet_Hero_daodan";
				RunGameDatas.N_GAMEING_BULLET_POWER = RunGameDatas.N_HERO_BULLET_POWER_DAODAN;
				DelBuyWeaponUI();
			}else{
				GameObject lblTmp = Resources.Load("Prefabs/perGUI/ui_lbl_ByWpNoGold") as GameObject;
				NGUITools.AddChild(GameObject.Find("UI Root"),lblTmp);
				lblTmp = GameObject.Find("ui_lbl_ByWpNoGold(Clone)");
				lblTmp.transform.localPosition = new Vector3(0,-107.73f,0);
				Destroy(lblTmp,1.0f);
			}
		}
		
		// Same purchase flow for the last weapon button.
		if(name == "ui_btn_penhuoqi"){		
			long nCurrChoupaiNum = RunGameDatas.LoadGameLongDatas("ggp");
			long nGold = RunGameDatas.LoadGameLongDatas("gp");

			if((nCurrChoupaiNum+nGold) >= 80){
				if((nCurrChoupaiNum-80)>=0){
					RunGameDatas.SaveGameDatas("ggp",(nCurrChoupaiNum-80).ToString());			
					GameObject.Find("ui_goupaiNum").GetComponent<UILabel>().text = (nCurrChoupaiNum-80).ToString();
				}else{
					RunGameDatas.SaveGameDatas("ggp","0");			
					GameObject.Find("ui_goupaiNum").GetComponent<UILabel>().text = "0";
					RunGameDatas.SaveGameDatas("gp",(nGold+(nCurrChoupaiNum-80)).ToString());			
				}
				
				Vector3 tmpCreatePos = new Vector3(4.260441f,
				                                   0.0f,
				                                   0.0f);
				
				GameObject objProp = Instantiate(Resources.Load("Prefabs/prePorps/prop_penhuoqiang"),tmpCreatePos,Quaternion.identity) as GameObject;
				objProp.GetComponent<Rigidbody>().useGravity = false;
				Destroy(objProp.GetComponent<CapsuleCollider>());
				m_cCommonclass.ITWMoveTo(objProp,new Vector3(-3.054529f,2.445906f,0.0f),10.0f,"DelAndCreateUI");
				//通知增加
				RunGameDatas.N_WEAPON_BULLETS = 18;
				objProp.GetComponent<ItemOutLogic>().str_ShowUIName = "ui_Bullet_Hero_penhuoqiang";
				objProp.GetComponent<ItemOutLogic>().bScale = true;
				RunGameDatas.STR_GAMEING_BULLET_NAME = "Bullet_Hero_penhuoqi";
				RunGameDatas.N_GAMEING_BULLET_POWER = RunGameDatas.N_HERO_BULLET_POWER_HUOYANPENSHE;
				DelBuyWeaponUI();
			}else{
				GameObject lblTmp = Resources.Load("Prefabs/perGUI/ui_lbl_ByWpNoGold") as GameObject;
				NGUITools.AddChild(GameObject.Find("UI Root"),lblTmp);
				lblTmp = GameObject.Find("ui_lbl_ByWpNoGold(Clone)");
				lblTmp.transform.localPosition = new Vector3(0,-107.73f,0);
				Destroy(lblTmp,1.0f);
			}
		}

		// Revive costs 5 dm. On success the run is unpaused and iTween resumed, the boat named
		// Boat_ plus STR_BOAT_INDEX gets bDeadUI set, the dialog's parent is destroyed and
		// GameMain.Relive is called. Otherwise the no-diamonds label is made fully opaque.
		if(name == "ui_Btn_reLife"){
			long lDiamonds = RunGameDatas.LoadGameLongDatas("dm");
			if(lDiamonds >= 5){
				lDiamonds -= 5;
				RunGameDatas.SaveGameDatas("dm",lDiamonds.ToString());

				RunGameDatas.B_GAMESTOP = false;
				iTween.Resume();
				GameObject.Find("Boat_" + RunGameDatas.STR_BOAT_INDEX).GetComponent<BoatControllor>().bDeadUI = true;
				Destroy(transform.parent.gameObject);
				m_cGameMain.Relive();				
			}else{
				GameObject.Find("ui_lbl_NoDiamonds").GetComponent<UILabel>().alpha = 1.0f;
			}
		}
		// The new gameStart object is marked DontDestroyOnLoad so it survives the load of scene
		// T2.
		if(name == "ui_btn_backMainSence"){
			GameObject objGameStartObj = Instantiate(Resources.Load("Prefabs/preGameRun/gameStart")) as GameObject;
			objGameStartObj.name = "gameStart";
			DontDestroyOnLoad(objGameStartObj);
			Application.LoadLevel("T2");
		}
		if(name == "ui_btn_BackMainMenu"){
			Application.LoadLevel("T2");
		}
		// Banks this run's ggp into gp before returning to T2; ggp itself is not reset here.
		if(name == "ui_btn_backBase"){
			long nAllgoupai = RunGameDatas.LoadGameLongDatas("gp");
			nAllgoupai += RunGameDatas.LoadGameLongDatas("ggp");
			RunGameDatas.SaveGameDatas("gp",nAllgoupai.ToString());
			Application.LoadLevel("T2");
		}
		// Pause stops game logic and iTween and sets B_ISINSHOP so the start and shop buttons
		// ignore clicks. It hides each cached panel that exists, fixes the blur at 10 iterations
		// and opens the pause menu. The mission labels can be filled right after instantiation
		// because GameObject.Find sees the new menu's children at once.
		if(name == "ui_gamepause"){			
			RunGameDatas.B_GAMESTOP = true;
			iTween.Pause();
			RunGameDatas.B_ISINSHOP = true;

			if(RunGameDatas.OBJ_UI_TAP != null)
				RunGameDatas.OBJ_UI_TAP.SetActive(false);
			if(RunGameDatas.OBJ_UI_SHOWSHOP != null)
				RunGameDatas.OBJ_UI_SHOWSHOP.SetActive(false);
			if(RunGameDatas.OBJ_UI_PLAYGUI != null)
				RunGameDatas.OBJ_UI_PLAYGUI.SetActive(false);
			if(RunGameDatas.OBJ_UI_BYWEAPON != null)
				RunGameDatas.OBJ_UI_BYWEAPON.SetActive(false);
			if(RunGameDatas.OBJ_UI_MISSION != null)
				RunGameDatas.OBJ_UI_MISSION.SetActive(false);
			
			Camera.main.gameObject.GetComponent<BlurEffect>().enabled = true;
			Camera.main.gameObject.GetComponent<BlurEffect>().iterations = 10;

			Instantiate(Resources.Load("Prefabs/PerGUI/ui_menu_Pause"));

			#region 改变暂停菜单的任务Tip文字
			//处理显示文字
			GameObject.Find("ui_mission_1_Label").GetComponent<UILabel>().text = RunGameDatas.LoadGameStringDatas("mis1mater");
			GameObject.Find("ui_mission_2_Label").GetComponent<UILabel>().text = RunGameDatas.LoadGameStringDatas("mis2mater");
			GameObject.Find("ui_mission_3_Label").GetComponent<UILabel>().text = RunGameDatas.LoadGameStringDatas("mis3mater");
			#endregion
		}
		// Exact reverse of the pause branch. The pause menu clone must exist, or the final Find
		// returns null and the Destroy line throws.
		if(name == "ui_btn_continueGame"){
			RunGameDatas.B_GAMESTOP = false;
			iTween.Resume();
			RunGameDatas.B_ISINSHOP = false;
			if(RunGameDatas.OBJ_UI_TAP != null)
				RunGameDatas.OBJ_UI_TAP.SetActive(true);
			if(RunGameDatas.OBJ_UI_SHOWSHOP != null)
				RunGameDatas.OBJ_UI_SHOWSHOP.SetActive(true);
			if(RunGameDatas.OBJ_UI_PLAYGUI != null)
				RunGameDatas.OBJ_UI_PLAYGUI.SetActive(true);
			if(RunGameDatas.OBJ_UI_BYWEAPON != null)
				RunGameDatas.OBJ_UI_BYWEAPON.SetActive(true);
			if(RunGameDatas.OBJ_UI_MISSION != null)
				RunGameDatas.OBJ_UI_MISSION.SetActive(true);
			
			Camera.main.gameObject.GetComponent<BlurEffect>().iterations = 0;
			Camera.main.gameObject.GetComponent<BlurEffect>().enabled = false;
			Destroy(GameObject.Find("ui_menu_Pause(Clone)").gameObject);
		}
		
		// Start is accepted only when no run is active, no menu is open and start was not already
		// clicked. B_UI_CLICKSTART is set first, so a second tap before this object is destroyed
		// is ignored. Then bMoveF is set on TransboatLogic of chuan, and the shop and mission
		// buttons are destroyed rather than hidden.
		if(name == "ui_btn_GameStart"){
			if(!RunGameDatas.B_GAMERUN && !RunGameDatas.B_ISINSHOP && !RunGameDatas.B_UI_CLICKSTART){
				RunGameDatas.B_UI_CLICKSTART = true;
				GameObject.Find("chuan").GetComponent<TransboatLogic>().bMoveF = true;

				if(GameObject.Find("ui_lbl_TapGame") != null)
					Destroy(GameObject.Find("ui_lbl_TapGame").gameObject);
			
				Destroy(RunGameDatas.OBJ_UI_SHOWSHOP);
				Destroy(RunGameDatas.OBJ_UI_MISSION);
				Destroy(gameObject);				
			}
		}
		// Opens the mission menu from the pre-run screen. STR_SHOWSHOPUINAME set to showmission
		// tells the diamond shop's close button to return here. Unlike the shop, this path also
		// pauses the game and iTween.
		if(name == "ui_btn_Mission"){
			if(!RunGameDatas.B_GAMERUN && !RunGameDatas.B_ISINSHOP){
				RunGameDatas.B_GAMESTOP = true;
				iTween.Pause();
				RunGameDatas.STR_SHOWSHOPUINAME = "showmission";
				RunGameDatas.B_ISINSHOP = true;
				if(RunGameDatas.OBJ_UI_TAP != null)
					RunGameDatas.OBJ_UI_TAP.SetActive(false);
				if(RunGameDatas.OBJ_UI_SHOWSHOP != null)
					RunGameDatas.OBJ_UI_SHOWSHOP.SetActive(false);
				if(RunGameDatas.OBJ_UI_PLAYGUI != null)
					RunGameDatas.OBJ_UI_PLAYGUI.SetActive(false);
				if(RunGameDatas.OBJ_UI_BYWEAPON != null)
					RunGameDatas.OBJ_UI_BYWEAPON.SetActive(false);
				if(RunGameDatas.OBJ_UI_MISSION != null)
					RunGameDatas.OBJ_UI_MISSION.SetActive(false);
				Camera.main.gameObject.GetComponent<BlurEffect>().enabled = true;
				Camera.main.gameObject.GetComponent<BlurEffect>().iterations = 10;

				// OBJ_UI_EXP is used without a null check here and in the close branch, so it must
				// be set before these buttons are clicked.
				RunGameDatas.OBJ_UI_EXP.SetActive(false);
				
				Instantiate(Resources.Load("Prefabs/PerGUI/ui_menu_Mission"));
			}
		}
		// Restores what ui_btn_Mission hid. The play GUI comes back only during a run, and the exp
		// panel is shown again and refreshed through ShowExps.
		if(name == "ui_btn_MissionClose"){
			RunGameDatas.B_GAMESTOP = false;
			iTween.Resume();
			RunGameDatas.B_ISINSHOP = false;
			if(RunGameDatas.OBJ_UI_TAP != null)
				RunGameDatas.OBJ_UI_TAP.SetActive(true);
			if(RunGameDatas.OBJ_UI_SHOWSHOP != null)
				RunGameDatas.OBJ_UI_SHOWSHOP.SetActive(true);
			if(RunGameDatas.OBJ_UI_PLAYGUI != null && RunGameDatas.B_GAMERUN)
				RunGameDatas.OBJ_UI_PLAYGUI.SetActive(true);
			if(RunGameDatas.OBJ_UI_BYWEAPON != null)
				RunGameDatas.OBJ_UI_BYWEAPON.SetActive(true);
			if(RunGameDatas.OBJ_UI_MISSION != null)
				RunGameDatas.OBJ_UI_MISSION.SetActive(true);
			
			Camera.main.gameObject.GetComponent<BlurEffect>().iterations = 0;
			Camera.main.gameObject.GetComponent<BlurEffect>().enabled = false;
			RunGameDatas.OBJ_UI_EXP.SetActive(true);
			RunGameDatas.OBJ_UI_EXP.GetComponent<UIExpLogic>().ShowExps();
			Destroy(GameObject.Find("ui_menu_Mission(Clone)").gameObject);
		}

		#region 处理商店显示的UI

		// Opens the shop only before a run and when no menu is open. The cached panels are used
		// here without null checks, so they must all exist.
		if(name == "ui_btn_showshop"){
			if(!RunGameDatas.B_GAMERUN && !RunGameDatas.B_ISINSHOP){
				RunGameDatas.STR_SHOWSHOPUINAME = "showshop";
				RunGameDatas.B_ISINSHOP = true;
				RunGameDatas.OBJ_UI_TAP.SetActive(false);
				RunGameDatas.OBJ_UI_SHOWSHOP.SetActive(false);
				RunGameDatas.OBJ_UI_MISSION.SetActive(false);
				Camera.main.gameObject.GetComponent<BlurEffect>().enabled = true;
				Camera.main.gameObject.GetComponent<BlurEffect>().iterations = 10;

				RunGameDatas.OBJ_UI_EXP.SetActive(false);
				
				Instantiate(Resources.Load("Prefabs/PerGUI/ui_emnu_shop"));

			}
		}
		// Closing the shop reloads hero and boat through GameMain so that a new selection takes
		// effect. It then restores the panels and the exp display and destroys the shop clone.
		if(name == "ui_btn_ShopBack"){
			RunGameDatas.OBJ_UI_TAP.SetActive(true);
			RunGameDatas.OBJ_UI_SHOWSHOP.SetActive(true);
			RunGameDatas.OBJ_UI_MISSION.SetActive(true);
			Camera.main.gameObject.GetComponent<BlurEffect>().iterations = 0;
			Camera.main.gameObject.GetComponent<BlurEffect>().enabled = false;
			RunGameDatas.B_ISINSHOP = false;
			GameObject.Find("_GameRunObj").GetComponent<GameMain>().ReloadHeroAndBoat();
			RunGameDatas.OBJ_UI_EXP.SetActive(true);
			RunGameDatas.OBJ_UI_EXP.GetComponent<UIExpLogic>().ShowExps();
			Destroy(GameObject.Find("ui_emnu_shop(Clone)").gameObject);
		}
		// Each clean button records its mission slot as a string and swaps the mission menu for
		// the confirmation dialog; ui_btn_MissionPay reads the slot back.
		if(name == "ui_btn_missionClean_1"){
			RunGameDatas.STR_BUYMISSIONINDEX = "1";
			Destroy(GameObject.Find("ui_menu_Mission(Clone)").gameObject);
			Instantiate(Resources.Load("Prefabs/PerGUI/ui_Btn_MissionClean"));
		}
		if(name == "ui_btn_missionClean_2"){
			RunGameDatas.STR_BUYMISSIONINDEX = "2";
			Destroy(GameObject.Find("ui_menu_Mission(Clone)").gameObject);
			Instantiate(Resources.Load("Prefabs/PerGUI/ui_Btn_MissionClean"));
		}
		if(name == "ui_btn_missionClean_3"){
			RunGameDatas.STR_BUYMISSIONINDEX = "3";
			Destroy(GameObject.Find("ui_menu_Mission(Clone)").gameObject);
			Instantiate(Resources.Load("Prefabs/PerGUI/ui_Btn_MissionClean"));
		}
		
		// Finishing a mission costs 6 dm. On success the recorded slot is marked finished and the
		// mission menu is re-created; its clone branch in LoadDatatoUI then plays the finish
		// effect. With too few diamonds, the diamond shop opens in place of the dialog.
		if(name == "ui_btn_MissionPay"){
			long lDiamonds = RunGameDatas.LoadGameLongDatas("dm");
			if(lDiamonds >= 6){
				lDiamonds -= 6;
				RunGameDatas.SaveGameDatas("dm",lDiamonds.ToString());
				switch(RunGameDatas.STR_BUYMISSIONINDEX){
					case "1":
						MissionsManager.SetMissFinished(1);
						Destroy(GameObject.Find("ui_Btn_MissionClean(Clone)").gameObject);
						Instantiate(Resources.Load("Prefabs/PerGUI/ui_menu_Mission"));
						break;
					case "2":
						MissionsManager.SetMissFinished(2);
						Destroy(GameObject.Find("ui_Btn_MissionClean(Clone)").gameObject);
						Instantiate(Resources.Load("Prefabs/PerGUI/ui_menu_Mission"));
						break;
					case "3":
						MissionsManager.SetMissFinished(3);
						Destroy(GameObject.Find("ui_Btn_MissionClean(Clone)").gameObject);
						Instantiate(Resources.Load("Prefabs/PerGUI/ui_menu_Mission"));
						break;
				}
			}else{
				Destroy(GameObject.Find("ui_Btn_MissionClean(Clone)").gameObject);
				Instantiate(Resources.Load("Prefabs/PerGUI/ui_baoshiShop"));
			}
		}
		if(name == "ui_btn_MissionPayCancel"){
			// Cancel returns to the mission menu without charging anything.
			Destroy(GameObject.Find("ui_Btn_MissionClean(Clone)").gameObject);
			Instantiate(Resources.Load("Prefabs/PerGUI/ui_menu_Mission"));
		}

		//////////////////购买军牌////////////////////////////////////////////
		if(name == "ui_Btn_goupaiShop"){			
			// Shop sub-panels replace each other: the current clone is destroyed and the next
			// prefab instantiated, so each one opens with freshly loaded values.
			Destroy(GameObject.Find("ui_emnu_shop(Clone)").gameObject);
			Instantiate(Resources.Load("Prefabs/PerGUI/ui_goupaiShop"));
		}
		if(name == "ui_btn_GoupaiShopclose"){			
			Destroy(GameObject.Find("ui_goupaiShop(Clone)").gameObject);
			Instantiate(Resources.Load("Prefabs/PerGUI/ui_emnu_shop"));
		}
		//宝石商店////////////////////
		if(name == "ui_Btn_baoshiShop"){			
			Destroy(GameObject.Find("ui_emnu_shop(Clone)").gameObject);
			Instantiate(Resources.Load("Prefabs/PerGUI/ui_baoshiShop"));
		}
		// Returns to whichever screen led to the diamond shop, as recorded in STR_SHOWSHOPUINAME
		// by ui_btn_showshop or ui_btn_Mission; any other value leaves the diamond shop open.
		if(name == "ui_btn_BaoshiShopclose"){			
			if(RunGameDatas.STR_SHOWSHOPUINAME == "showshop"){
				Destroy(GameObject.Find("ui_baoshiShop(Clone)").gameObject);
				Instantiate(Resources.Load("Prefabs/PerGUI/ui_emnu_shop"));
			}else if(RunGameDatas.STR_SHOWSHOPUINAME == "showmission"){
				Destroy(GameObject.Find("ui_baoshiShop(Clone)").gameObject);
				Instantiate(Resources.Load("Prefabs/PerGUI/ui_menu_Mission"));
			}
		}

		//////////////处理枪的升级/////////
		if(name == "ui_btn_gunShouqiangLevelUp"){
			// Main-gun upgrade for the current hero. The price is parsed from the button's child
			// label, which SetUIBuyWeaponupGold filled with (level + 1) × 500. The level is saved
			// under a per-hero key chosen from STR_HERO_INDEX. Example: level 2 shows 1500; with
			// gp 2000 the level becomes 3, gp becomes 500 and pip index 2 gets the effect.
			UILabel tmpLb = GetComponentInChildren<UILabel>();
			// A label reading Max returns here, before Convert.ToInt64 is reached.
			if(tmpLb.text == "Max"){ return;}

			string strSaveName = string.Empty;
			switch(RunGameDatas.STR_HERO_INDEX){
				case "0":
					strSaveName = "pgl";
					break;
				case "1":
					strSaveName = "pglhhs1";
					break;
				case "2":
					strSaveName = "pglhhs2";
					break;
				case "3":
					strSaveName = "pglhhs3";
					break;
				case "4":
					strSaveName = "pglhhs4";
					break;
				case "5":
					strSaveName = "pglhhs5";
					break;
			}
			int nCurrlevel = RunGameDatas.LoadGameIntDatas(strSaveName);
			long nGold = RunGameDatas.LoadGameLongDatas("gp");
			// Levels run from 0 to 5. At 5 the button is turned into the max look instead of
			// charging.
			if(nCurrlevel < 5){				
				if(nGold >= Convert.ToInt64(tmpLb.text)){
					nCurrlevel ++;
					nGold -= Convert.ToInt64(tmpLb.text);
					RunGameDatas.SaveGameDatas("gp",nGold.ToString());
					GameObject.Find("ui_label_goldNum").GetComponent<UILabel>().text = nGold.ToString();
					RunGameDatas.SaveGameDatas(strSaveName,nCurrlevel.ToString());
					GameObject objEff = Instantiate(Resources.Load("Prefabs/perGUI/ui_WeaponUp_eff")) as GameObject;
					// nCurrlevel has already been incremented, so nCurrlevel − 1 is the index of
					// the pip just earned.
					Transform tmpLevelPr = GameObject.Find("ui_gunShouqiangLevel_" + (nCurrlevel-1).ToString()).transform;
					objEff.transform.parent = tmpLevelPr;
					objEff.transform.localPosition = new Vector3(0,0,0);

					// The flash is removed after 0.2 s, the same delay after which
					// WaitAndShowWeaponUpEff adds the burst and shake on the same pip.
					Destroy(objEff,0.2f);
					StartCoroutine(WaitAndShowWeaponUpEff(0.2f,tmpLevelPr));
					// Refreshes the price label for the new level, or switches the button to the
					// max look if level 5 was just reached.
					SetUIBuyWeaponupGold("ui_Label_gunLevelUpNum",
					                     "ui_btn_gunShouqiangLevelUp",
					                     strSaveName);
				}else{
					// Too little gp opens the gp shop in place of the main shop.
					Destroy(GameObject.Find("ui_emnu_shop(Clone)").gameObject);
					Instantiate(Resources.Load("Prefabs/PerGUI/ui_goupaiShop"));
				}
			}else{
				GetComponent<BoxCollider>().enabled = false;
				GetComponent<UIButton>().enabled = false;
				GetComponent<UISprite>().spriteName = "maxBtn";
				// Child sprites other than the button's own are hidden; children without a
				// UISprite are passed over by the empty catch.
				foreach(Transform tran in GetComponentsInChildren<Transform>()){
					if(tran.gameObject.name != "ui_btn_gunShouqiangLevelUp"){
						try{
							tran.gameObject.GetComponent<UISprite>().enabled = false;
						}catch(System.Exception e){
							
						}
					}
				}
				tmpLb.text = string.Empty;
			}
			// Lights pips up to the current level; pips are never darkened here.
			SetUILevel("ui_gunShouqiangLevel_",nCurrlevel);
		}

		// Same upgrade flow with the fixed key cfgl. The remaining weapon branches differ only in
		// save key, pip prefix and label and button names.
		if(name == "ui_btn_chongfengqiangLevelUp"){
			UILabel tmpLb = GetComponentInChildren<UILabel>();
			if(tmpLb.text == "Max"){ return;}
			
			int nCurrlevel = RunGameDatas.LoadGameIntDatas("cfgl");
			long nGold = RunGameDatas.LoadGameLongDatas("gp");
			if(nCurrlevel < 5){				
				if(nGold >= Convert.ToInt64(tmpLb.text)){
					nCurrlevel ++;
					nGold -= Convert.ToInt64(tmpLb.text);
					RunGameDatas.SaveGameDatas("gp",nGold.ToString());
					GameObject.Find("ui_label_goldNum").GetComponent<UILabel>().text = nGold.ToString();
					RunGameDatas.SaveGameDatas("cfgl",nCurrlevel.ToString());
					//特效
					GameObject objEff = Instantiate(Resources.Load("Prefabs/perGUI/ui_WeaponUp_eff")) as GameObject;
					Transform tmpLevelPr = GameObject.Find("ui_chongfengqiangLeve_" + (nCurrlevel-1).ToString()).transform;
					objEff.transform.parent = tmpLevelPr;
					objEff.transform.localPosition = new Vector3(0,0,0);
					
					Destroy(objEff,0.2f);
					StartCoroutine(WaitAndShowWeaponUpEff(0.2f,tmpLevelPr));
					SetUIBuyWeaponupGold("ui_Label_chongfengqiangLevelUpNum",
					                     "ui_btn_chongfengqiangLevelUp",
					                     "cfgl");
				}else{
					Destroy(GameObject.Find("ui_emnu_shop(Clone)").gameObject);
					Instantiate(Resources.Load("Prefabs/PerGUI/ui_goupaiShop"));
				}
			}else{
				GetComponent<BoxCollider>().enabled = false;
				GetComponent<UIButton>().enabled = false;
				GetComponent<UISprite>().spriteName = "maxBtn";
				foreach(Transform tran in GetComponentsInChildren<Transform>()){
					if(tran.gameObject.name != "ui_btn_chongfengqiangLevelUp"){
						try{
							tran.gameObject.GetComponent<UISprite>().enabled = false;
						}catch(System.Exception e){
							
						}
					}
				}
				tmpLb.text = string.Empty;
			}
			SetUILevel("ui_chongfengqiangLeve_",nCurrlevel);
		}
		if(name == "ui_btn_sandanqiangLevelUp"){
			UILabel tmpLb = GetComponentInChildren<UILabel>();
			if(tmpLb.text == "Max"){ return;}
			
			int nCurrlevel = RunGameDatas.LoadGameIntDatas("sdgl");
			long nGold = RunGameDatas.LoadGameLongDatas("gp");
			if(nCurrlevel < 5){				
				if(nGold >= Convert.ToInt64(tmpLb.text)){
					nCurrlevel ++;
					nGold -= Convert.ToInt64(tmpLb.text);
					RunGameDatas.SaveGameDatas("gp",nGold.ToString());
					GameObject.Find("ui_label_goldNum").GetComponent<UILabel>().text = nGold.ToString();
					RunGameDatas.SaveGameDatas("sdgl",nCurrlevel.ToString());
					//特效
					GameObject objEff = Instantiate(Resources.Load("Prefabs/perGUI/ui_WeaponUp_eff")) as GameObject;
					Transform tmpLevelPr = GameObject.Find("ui_sandanqiangLevel_" + (nCurrlevel-1).ToString()).transform;
					objEff.transform.parent = tmpLevelPr;
					objEff.transform.localPosition = new Vector3(0,0,0);

					Destroy(objEff,0.2f);
					StartCoroutine(WaitAndShowWeaponUpEff(0.2f,tmpLevelPr));
					SetUIBuyWeaponupGold("ui_Label_sandanqiangLevelUpNum",
					                     "ui_btn_sandanqiangLevelUp",
					                     "sdgl");
				}else{
					Destroy(GameObject.Find("ui_emnu_shop(Clone)").gameObject);
					Instantiate(Resources.Load("Prefabs/PerGUI/ui_goupaiShop"));
				}
			}else{
				GetComponent<BoxCollider>().enabled = false;
				GetComponent<UIButton>().enabled = false;
				GetComponent<UISprite>().spriteName = "maxBtn";
				foreach(Transform tran in GetComponentsInChildren<Transform>()){
					if(tran.gameObject.name != "ui_btn_sandanqiangLevelUp"){
						try{
							tran.gameObject.GetComponent<UISprite>().enabled = false;
						}catch(System.Exception e){
							
						}
					}
				}
				tmpLb.text = string.Empty;
			}
			SetUILevel("ui_sandanqiangLevel_",nCurrlevel);
		}

		if(name == "ui_btn_penhuoqiLevelUp"){
			UILabel tmpLb = GetComponentInChildren<UILabel>();
			if(tmpLb.text == "Max"){ return;}
			
			int nCurrlevel = RunGameDatas.LoadGameIntDatas("phgl");
			long nGold = RunGameDatas.LoadGameLongDatas("gp");
			if(nCurrlevel < 5){				
				if(nGold >= Convert.ToInt64(tmpLb.text)){
					nCurrlevel ++;
					nGold -= Convert.ToInt64(tmpLb.text);
					RunGameDatas.SaveGameDatas("gp",nGold.ToString());
					GameObject.Find("ui_label_goldNum").GetComponent<UILabel>().text = nGold.ToString();
					RunGameDatas.SaveGameDatas("phgl",nCurrlevel.ToString());
					//特效
					GameObject objEff = Instantiate(Resources.Load("Prefabs/perGUI/ui_WeaponUp_eff")) as GameObject;
					Transform tmpLevelPr = GameObject.Find("ui_penhuoqiLevel_" + (nCurrlevel-1).ToString()).transform;
					objEff.transform.parent = tmpLevelPr;
					objEff.transform.localPosition = new Vector3(0,0,0);
					
					Destroy(objEff,0.2f);
					StartCoroutine(WaitAndShowWeaponUpEff(0.2f,tmpLevelPr));
					SetUIBuyWeaponupGold("ui_Label_penhuoqiLevelUpNum",
					                     "ui_btn_penhuoqiLevelUp",
					                     "phgl");
				}else{
					Destroy(GameObject.Find("ui_emnu_shop(Clone)").gameObject);
					Instantiate(Resources.Load("Prefabs/PerGUI/ui_goupaiShop"));
				}
			}else{
				GetComponent<BoxCollider>().enabled = false;
				GetComponent<UIButton>().enabled = false;
				GetComponent<UISprite>().spriteName = "maxBtn";
				foreach(Transform tran in GetComponentsInChildren<Transform>()){
					if(tran.gameObject.name != "ui_btn_penhuoqiLevelUp"){
						try{
							tran.gameObject.GetComponent<UISprite>().enabled = false;
						}catch(System.Exception e){
							
						}
					}
				}
				tmpLb.text = string.Empty;
			}
			SetUILevel("ui_penhuoqiLevel_",nCurrlevel);
		}

		if(name == "ui_btn_daodanLevelUp"){
			UILabel tmpLb = GetComponentInChildren<UILabel>();
			if(tmpLb.text == "Max"){ return;}
			
			int nCurrlevel = RunGameDatas.LoadGameIntDatas("ddgl");
			long nGold = RunGameDatas.LoadGameLongDatas("gp");
			if(nCurrlevel < 5){				
				if(nGold >= Convert.ToInt64(tmpLb.text)){
					nCurrlevel ++;
					nGold -= Convert.ToInt64(tmpLb.text);
					RunGameDatas.SaveGameDatas("gp",nGold.ToString());
					GameObject.Find("ui_label_goldNum").GetComponent<UILabel>().text = nGold.ToString();
					RunGameDatas.SaveGameDatas("ddgl",nCurrlevel.ToString());
					//特效
					GameObject objEff = Instantiate(Resources.Load("Prefabs/perGUI/ui_WeaponUp_eff")) as GameObject;
					Transform tmpLevelPr = GameObject.Find("ui_daodanLevel_" + (nCurrlevel-1).ToString()).transform;
					objEff.transform.parent = tmpLevelPr;
					objEff.transform.localPosition = new Vector3(0,0,0);
					
					Destroy(objEff,0.2f);
					StartCoroutine(WaitAndShowWeaponUpEff(0.2f,tmpLevelPr));
					SetUIBuyWeaponupGold("ui_Label_daodanLevelUpNum",
						                 "ui_btn_daodanLevelUp",
						                 "ddgl");
				}else{
					Destroy(GameObject.Find("ui_emnu_shop(Clone)").gameObject);
					Instantiate(Resources.Load("Prefabs/PerGUI/ui_goupaiShop"));
				}
			}else{
				GetComponent<BoxCollider>().enabled = false;
				GetComponent<UIButton>().enabled = false;
				GetComponent<UISprite>().spriteName = "maxBtn";
				foreach(Transform tran in GetComponentsInChildren<Transform>()){
					if(tran.gameObject.name != "ui_btn_daodanLevelUp"){
						try{
							tran.gameObject.GetComponent<UISprite>().enabled = false;
						}catch(System.Exception e){
							
						}
					}
				}
				tmpLb.text = string.Empty;
			}
			SetUILevel("ui_daodanLevel_",nCurrlevel);
		}

		//购买Gold
		if(name == "ui_btn_Buygoupai_0"){
			// Converts dm into gp at a fixed 1 to 10 rate in four packs: 10→100, 30→300, 80→800
			// and 200→2000. Both balances are saved and their labels updated. With too few dm, the
			// gp shop is replaced by the diamond shop.
			long lDiamonds = RunGameDatas.LoadGameLongDatas("dm");
			long lGold = RunGameDatas.LoadGameLongDatas("gp");
			if(lDiamonds >= 10){

				lDiamonds -= 10;
				RunGameDatas.SaveGameDatas("dm",lDiamonds.ToString());
				lGold += 100;
				RunGameDatas.SaveGameDatas("gp",lGold.ToString());
				GameObject.Find("ui_label_goldNum").GetComponent<UILabel>().text = lGold.ToString();
				GameObject.Find("ui_label_baoshiNum").GetComponent<UILabel>().text = lDiamonds.ToString();
				
			}else{
				Destroy(GameObject.Find("ui_goupaiShop(Clone)").gameObject);
				Instantiate(Resources.Load("Prefabs/PerGUI/ui_baoshiShop"));
			}
		}
		if(name == "ui_btn_Buygoupai_1"){			
			long lDiamonds = RunGameDatas.LoadGameLongDatas("dm");
			long lGold = RunGameDatas.LoadGameLongDatas("gp");
			if(lDiamonds >= 30){

				lDiamonds -= 30;
				RunGameDatas.SaveGameDatas("dm",lDiamonds.ToString());
				lGold += 300;
				RunGameDatas.SaveGameDatas("gp",lGold.ToString());
				
				GameObject.Find("ui_label_goldNum").GetComponent<UILabel>().text = lGold.ToString();
				GameObject.Find("ui_label_baoshiNum").GetComponent<UILabel>().text = lDiamonds.ToString();
			}else{
				Destroy(GameObject.Find("ui_goupaiShop(Clone)").gameObject);
				Instantiate(Resources.Load("Prefabs/PerGUI/ui_baoshiShop"));
			}
		}
		if(name == "ui_btn_Buygoupai_2"){
			long lDiamonds = RunGameDatas.LoadGameLongDatas("dm");
			long lGold = RunGameDatas.LoadGameLongDatas("gp");
			if(lDiamonds >= 80){

				lDiamonds -= 80;
				RunGameDatas.SaveGameDatas("dm",lDiamonds.ToString());
				lGold += 800;
				RunGameDatas.SaveGameDatas("gp",lGold.ToString());
				GameObject.Find("ui_label_goldNum").GetComponent<UILabel>().text = lGold.ToString();
				GameObject.Find("ui_label_baoshiNum").GetComponent<UILabel>().text = lDiamonds.ToString();
			}else{
				Destroy(GameObject.Find("ui_goupaiShop(Clone)").gameObject);
				Instantiate(Resources.Load("Prefabs/PerGUI/ui_baoshiShop"));
			}
		}
		if(name == "ui_btn_Buygoupai_3"){
			long lDiamonds = RunGameDatas.LoadGameLongDatas("dm");
			long lGold = RunGameDatas.LoadGameLongDatas("gp");
			if(lDiamonds >= 200){

				lDiamonds -= 200;
				RunGameDatas.SaveGameDatas("dm",lDiamonds.ToString());
				lGold += 2000;
				RunGameDatas.SaveGameDatas("gp",lGold.ToString());
				
				GameObject.Find("ui_label_goldNum").GetComponent<UILabel>().text = lGold.ToString();
				GameObject.Find("ui_label_baoshiNum").GetComponent<UILabel>().text = lDiamonds.ToString();
			}else{
				Destroy(GameObject.Find("ui_goupaiShop(Clone)").gameObject);
				Instantiate(Resources.Load("Prefabs/PerGUI/ui_baoshiShop"));
			}
		}

		//购买宝石
		if(name == "ui_btn_Buybaoshi_0"){
			// Starts a store payment for product index 0. The credit arrives later in
			// onBuyCallback, which matches the returned key back to storeID.
			SDKManager.getInstance().pay(storeID[0], new SDKManager.payCallBack(onBuyCallback), null);
		}
		if(name == "ui_btn_Buybaoshi_1"){
			SDKManager.getInstance().pay(storeID[1], new SDKManager.payCallBack(onBuyCallback), null);
		}
		if(name == "ui_btn_Buybaoshi_2"){
			SDKManager.getInstance().pay(storeID[2], new SDKManager.payCallBack(onBuyCallback), null);
		}
		if(name == "ui_btn_Buybaoshi_3"){
			SDKManager.getInstance().pay(storeID[3], new SDKManager.payCallBack(onBuyCallback), null);
		}

		#endregion

		#region 角色功能
		// Tab buttons rebuild their page from saved data each time they are clicked.
		if(name == "ui_heroTab"){
			LoadHeroState();
		}
		if(name == "ui_boatTab"){
			LoadBoatState();
		}
		if(name == "ui_Bullettab"){
			LoadGunLevel();
		}
		if(name == "ui_PorpTab"){
			LoadItemsDatas();
		}
		
		// Names of the form prefix#index come from the buttons that LoadBoatState and
		// LoadHeroState create. The part before # picks the action and the part after it is the
		// slot as a string. Example: ui_btn_buyBoatGold#3 gives action ui_btn_buyBoatGold and
		// index 3.
		if(name.IndexOf("#") >= 0){
			string strbtnName = name.Substring(0,name.IndexOf("#"));
			string strIndex = name.Substring(name.IndexOf("#")+1);
			
			// Diamond purchase of a boat. The price is parsed from the child label that
			// LoadBoatState set from SetBuyBoatDiamons. The ownership string hbnum has one
			// character per slot; the loop copies its first six characters and replaces the one at
			// strIndex with 1. Example: 100000 with index 5 becomes 100001. The string must hold
			// at least six characters, or Substring throws.
			if(strbtnName == "ui_btn_buyBoat"){
				long lDiamonds = RunGameDatas.LoadGameLongDatas("dm");
				UILabel tmpLB = GetComponentInChildren<UILabel>();
				if(Convert.ToInt64(tmpLB.text) > lDiamonds){
					Destroy(GameObject.Find("ui_emnu_shop(Clone)").gameObject);
					Instantiate(Resources.Load("Prefabs/PerGUI/ui_baoshiShop"));
				}else{
					lDiamonds -= Convert.ToInt64(tmpLB.text);					
					RunGameDatas.SaveGameDatas("dm",lDiamonds.ToString());
					GameObject.Find("ui_label_baoshiNum").GetComponent<UILabel>().text = lDiamonds.ToString();					
					string strTMPJsdatas = RunGameDatas.LoadGameStringDatas("hbnum");
					string strTmpString = string.Empty;
					string strTMPChangeData = string.Empty;
					for(int i = 0;i<6;i++){
						strTmpString = strTMPJsdatas.Substring(0,1);
						strTMPJsdatas = strTMPJsdatas.Substring(1);
						if(i.ToString() == strIndex){
							strTmpString = "1";
						}
						strTMPChangeData += strTmpString;
					}
					RunGameDatas.SaveGameDatas("hbnum",strTMPChangeData);
					// The slot buttons are rebuilt from the new ownership string, and this buy
					// button also destroys itself.
					LoadBoatState();
					Destroy (gameObject);
				}
			}

			// Same as the diamond purchase, but paid from gp, and a shortfall sends the player to
			// the gp shop.
			if(strbtnName == "ui_btn_buyBoatGold"){
				long lGold = RunGameDatas.LoadGameLongDatas("gp");
				UILabel tmpLB = GetComponentInChildren<UILabel>();
				if(Convert.ToInt64(tmpLB.text) > lGold){
					Destroy(GameObject.Find("ui_emnu_shop(Clone)").gameObject);
					Instantiate(Resources.Load("Prefabs/PerGUI/ui_goupaiShop"));
				}else{
					lGold -= Convert.ToInt64(tmpLB.text);					
					RunGameDatas.SaveGameDatas("gp",lGold.ToString());
					GameObject.Find("ui_label_goldNum").GetComponent<UILabel>().text = lGold.ToString();					
					string strTMPJsdatas = RunGameDatas.LoadGameStringDatas("hbnum");
					string strTmpString = string.Empty;
					string strTMPChangeData = string.Empty;
					for(int i = 0;i<6;i++){
						strTmpString = strTMPJsdatas.Substring(0,1);
						strTMPJsdatas = strTMPJsdatas.Substring(1);
						if(i.ToString() == strIndex){
							strTmpString = "1";
						}
						strTMPChangeData += strTmpString;
					}
					RunGameDatas.SaveGameDatas("hbnum",strTMPChangeData);
					LoadBoatState();
					Destroy (gameObject);
				}
			}
			
			// Selecting an owned boat saves its slot to ubidx and to STR_BOAT_INDEX, which the
			// revive branch uses to find Boat_ plus that index. The rebuild then shows the slot as
			// in use.
			if(strbtnName == "ui_btn_haveBoat"){
				RunGameDatas.SaveGameDatas("ubidx",strIndex);
				RunGameDatas.STR_BOAT_INDEX = strIndex;
				LoadBoatState();
			}

			// Hero purchase mirrors the boat purchase using hhnum; the loop still rewrites six
			// characters although LoadHeroState reads only four.
			if(strbtnName == "ui_btn_buyHero"){
				long lDiamonds = RunGameDatas.LoadGameLongDatas("dm");
				UILabel tmpLB = GetComponentInChildren<UILabel>();
				if(Convert.ToInt64(tmpLB.text) > lDiamonds){
					Destroy(GameObject.Find("ui_emnu_shop(Clone)").gameObject);
					Instantiate(Resources.Load("Prefabs/PerGUI/ui_baoshiShop"));
				}else{
					lDiamonds -= Convert.ToInt64(tmpLB.text);					
					RunGameDatas.SaveGameDatas("dm",lDiamonds.ToString());
					GameObject.Find("ui_label_baoshiNum").GetComponent<UILabel>().text = lDiamonds.ToString();					
					string strTMPJsdatas = RunGameDatas.LoadGameStringDatas("hhnum");
					string strTmpString = string.Empty;
					string strTMPChangeData = string.Empty;
					for(int i = 0;i<6;i++){
						strTmpString = strTMPJsdatas.Substring(0,1);
						strTMPJsdatas = strTMPJsdatas.Substring(1);
						if(i.ToString() == strIndex){
							strTmpString = "1";
						}
						strTMPChangeData += strTmpString;
					}
					RunGameDatas.SaveGameDatas("hhnum",strTMPChangeData);
					LoadHeroState();
					Destroy (gameObject);
				}
			}
			
			if(strbtnName == "ui_btn_buyHeroGold"){
				long lGold = RunGameDatas.LoadGameLongDatas("gp");
				UILabel tmpLB = GetComponentInChildren<UILabel>();
				if(Convert.ToInt64(tmpLB.text) > lGold){
					Destroy(GameObject.Find("ui_emnu_shop(Clone)").gameObject);
					Instantiate(Resources.Load("Prefabs/PerGUI/ui_goupaiShop"));
				}else{
					lGold -= Convert.ToInt64(tmpLB.text);					
					RunGameDatas.SaveGameDatas("gp",lGold.ToString());
					GameObject.Find("ui_label_goldNum").GetComponent<UILabel>().text = lGold.ToString();					
					string strTMPJsdatas = RunGameDatas.LoadGameStringDatas("hhnum");
					string strTmpString = string.Empty;
					string strTMPChangeData = string.Empty;
					for(int i = 0;i<6;i++){
						strTmpString = strTMPJsdatas.Substring(0,1);
						strTMPJsdatas = strTMPJsdatas.Substring(1);
						if(i.ToString() == strIndex){
							strTmpString = "1";
						}
						strTMPChangeData += strTmpString;
					}
					RunGameDatas.SaveGameDatas("hhnum",strTMPChangeData);
					LoadHeroState();
					Destroy (gameObject);
				}
			}
			
			// Selecting a hero updates the saved uhidx, STR_HERO_INDEX (which picks the main-gun
			// save key) and STR_GAMEING_HERONAME, built as Hero_ plus the index.
			if(strbtnName == "ui_btn_haveHero"){
				RunGameDatas.SaveGameDatas("uhidx",strIndex);
				RunGameDatas.STR_HERO_INDEX = strIndex;
				RunGameDatas.STR_GAMEING_HERONAME = "Hero_" + RunGameDatas.STR_HERO_INDEX;
				LoadHeroState();
			}
		}
	
		#endregion

		#region 道具商店的处理
		
		/////////////////////////////////////////双倍军牌/////////////////////
		if(name == "ui_btn_buyDoubleGoupai"){
			// Consumable purchases parse the price from the button's label, charge gp and raise
			// the item count under its own key by one. lMyGold is reused to hold that count once
			// gp has been saved.
			long lGold = Convert.ToInt64(GetComponentInChildren<UILabel>().text);
			long lMyGold = RunGameDatas.LoadGameLongDatas("gp");
			if(lMyGold >= lGold){
				lMyGold -= lGold;
				RunGameDatas.SaveGameDatas("gp",lMyGold.ToString());
				GameObject.Find("ui_label_goldNum").GetComponent<UILabel>().text = lMyGold.ToString();
				lMyGold = RunGameDatas.LoadGameLongDatas("imsgp");
				lMyGold += 1;
				RunGameDatas.SaveGameDatas("imsgp",lMyGold.ToString());
				GameObject.Find("ui_DoubleGoupaiNum").GetComponent<UILabel>().text = lMyGold.ToString();
			}else{
				Destroy(GameObject.Find("ui_emnu_shop(Clone)").gameObject);
				Instantiate(Resources.Load("Prefabs/PerGUI/ui_goupaiShop"));
			}
		}

		if(name == "ui_btn_buyChongci"){
			long lGold = Convert.ToInt64(GetComponentInChildren<UILabel>().text);
			long lMyGold = RunGameDatas.LoadGameLongDatas("gp");
			if(lMyGold >= lGold){
				lMyGold -= lGold;
				RunGameDatas.SaveGameDatas("gp",lMyGold.ToString());
				GameObject.Find("ui_label_goldNum").GetComponent<UILabel>().text = lMyGold.ToString();
				lMyGold = RunGameDatas.LoadGameLongDatas("imsssp");
				lMyGold += 1;
				RunGameDatas.SaveGameDatas("imsssp",lMyGold.ToString());
				GameObject.Find("ui_ChongCiNum").GetComponent<UILabel>().text = lMyGold.ToString();
			}else{
				Destroy(GameObject.Find("ui_emnu_shop(Clone)").gameObject);
				Instantiate(Resources.Load("Prefabs/PerGUI/ui_goupaiShop"));
			}
		}

		if(name == "ui_btn_CiTie"){
			long lGold = Convert.ToInt64(GetComponentInChildren<UILabel>().text);
			long lMyGold = RunGameDatas.LoadGameLongDatas("gp");
			if(lMyGold >= lGold){
				lMyGold -= lGold;
				RunGameDatas.SaveGameDatas("gp",lMyGold.ToString());
				GameObject.Find("ui_label_goldNum").GetComponent<UILabel>().text = lMyGold.ToString();
				lMyGold = RunGameDatas.LoadGameLongDatas("imsttsp");
				lMyGold += 1;
				RunGameDatas.SaveGameDatas("imsttsp",lMyGold.ToString());
				GameObject.Find("ui_CiTieNum").GetComponent<UILabel>().text = lMyGold.ToString();
			}else{
				Destroy(GameObject.Find("ui_emnu_shop(Clone)").gameObject);
				Instantiate(Resources.Load("Prefabs/PerGUI/ui_goupaiShop"));
			}
		}

		if(name == "ui_btn_HuDun"){
			long lGold = Convert.ToInt64(GetComponentInChildren<UILabel>().text);
			long lMyGold = RunGameDatas.LoadGameLongDatas("gp");
			if(lMyGold >= lGold){
				lMyGold -= lGold;
				RunGameDatas.SaveGameDatas("gp",lMyGold.ToString());
				GameObject.Find("ui_label_goldNum").GetComponent<UILabel>().text = lMyGold.ToString();
				lMyGold = RunGameDatas.LoadGameLongDatas("imshhsdp");
				lMyGold += 1;
				RunGameDatas.SaveGameDatas("imshhsdp",lMyGold.ToString());
				GameObject.Find("ui_HuDunNum").GetComponent<UILabel>().text = lMyGold.ToString();
			}else{
				Destroy(GameObject.Find("ui_emnu_shop(Clone)").gameObject);
				Instantiate(Resources.Load("Prefabs/PerGUI/ui_goupaiShop"));
			}
		}
		
		if(name == "ui_btn_PowerUp"){
			long lGold = Convert.ToInt64(GetComponentInChildren<UILabel>().text);
			long lMyGold = RunGameDatas.LoadGameLongDatas("gp");
			if(lMyGold >= lGold){
				lMyGold -= lGold;
				RunGameDatas.SaveGameDatas("gp",lMyGold.ToString());
				GameObject.Find("ui_label_goldNum").GetComponent<UILabel>().text = lMyGold.ToString();
				lMyGold = RunGameDatas.LoadGameLongDatas("imsppsusp");
				lMyGold += 1;
				RunGameDatas.SaveGameDatas("imsppsusp",lMyGold.ToString());
				GameObject.Find("ui_PowerUpNum").GetComponent<UILabel>().text = lMyGold.ToString();
			}else{
				Destroy(GameObject.Find("ui_emnu_shop(Clone)").gameObject);
				Instantiate(Resources.Load("Prefabs/PerGUI/ui_goupaiShop"));
			}
		}
		
		if(name == "ui_btn_AttSpeedUp"){
			long lGold = Convert.ToInt64(GetComponentInChildren<UILabel>().text);
			long lMyGold = RunGameDatas.LoadGameLongDatas("gp");
			if(lMyGold >= lGold){
				lMyGold -= lGold;
				RunGameDatas.SaveGameDatas("gp",lMyGold.ToString());
				GameObject.Find("ui_label_goldNum").GetComponent<UILabel>().text = lMyGold.ToString();
				lMyGold = RunGameDatas.LoadGameLongDatas("imsffsusp");
				lMyGold += 1;
				RunGameDatas.SaveGameDatas("imsffsusp",lMyGold.ToString());
				GameObject.Find("ui_AttSpeedUpNum").GetComponent<UILabel>().text = lMyGold.ToString();
			}else{
				Destroy(GameObject.Find("ui_emnu_shop(Clone)").gameObject);
				Instantiate(Resources.Load("Prefabs/PerGUI/ui_goupaiShop"));
			}
		}
		
		if(name == "ui_btn_EXPUp"){

			// Shop level uulpc is capped at 18. The label price follows 200 + (level − 1) × 50 as
			// written by LoadItemsDatas, and grows by 50 with each purchase here. Example: level 3
			// costs 300, and the label becomes 350 at level 4. Reaching 18 switches the button to
			// the max look; at 18 or above a click does nothing.
			long lExpLevel = RunGameDatas.LoadGameLongDatas("uulpc");
			long lDiamonds = RunGameDatas.LoadGameLongDatas("dm");
			if(lExpLevel < 18){
				long lExpPrice = Convert.ToInt64(GetComponentInChildren<UILabel>().text);
				if(lDiamonds >= lExpPrice){
					lDiamonds -= lExpPrice;
					RunGameDatas.SaveGameDatas("dm",lDiamonds.ToString());
					GameObject.Find("ui_label_baoshiNum").GetComponent<UILabel>().text = lDiamonds.ToString();
					lExpLevel += 1;
					if(lExpLevel >= 18){
						lExpLevel = 18;
						GameObject.Find("ui_lbl_shopBIglevel").GetComponent<UILabel>().text = "18级";
						GetComponentInChildren<UILabel>().text = string.Empty;
						GetComponent<BoxCollider>().enabled = false;
						GetComponent<UIButton>().enabled = false;
						GetComponentInChildren<UISprite>().spriteName = "maxBtn";
						foreach(Transform tmptran in GetComponentsInChildren<Transform>()){
							if(tmptran.gameObject.name != "ui_btn_EXPUp"){
								try{
									tmptran.gameObject.GetComponent<UISprite>().enabled = false;
								}catch(System.Exception e){
									
								}
							}
						}
					}else{
						GameObject.Find("ui_lbl_shopBIglevel").GetComponent<UILabel>().text = lExpLevel.ToString() + "级";
						GetComponentInChildren<UILabel>().text = (lExpPrice+50).ToString();
					}
					
					RunGameDatas.SaveGameDatas("uulpc",lExpLevel.ToString());
					// Each purchase sets bShowLevel and replays every TweenScale on the shop level
					// badge.
					GameObject.Find("ui_spr_ShopBigLevel").GetComponent<UILevelSpriteLogic>().bShowLevel = true;
					foreach(TweenScale tmpTween in GameObject.Find("ui_spr_ShopBigLevel").GetComponents<TweenScale>()){
						tmpTween.Play();
					}
				}else{
					Destroy(GameObject.Find("ui_emnu_shop(Clone)").gameObject);
					Instantiate(Resources.Load("Prefabs/PerGUI/ui_baoshiShop"));
				}
			}
		}
		
		#endregion

		// Unlocking acts only while the sprite is suo1. The UILevelLockLogic three levels up
		// supplies the slot index and whether the slot is a hero. The save key is hh or hb, then
		// the index, then ll; hero 2 gives hh2ll. The first ui_Lock(Clone) under that object is
		// removed after three seconds.
		if(name == "ui_Btn_UnLock"){
			if(GetComponent<UISprite>().spriteName == "suo1"){
				int hIndex = transform.parent.parent.parent.GetComponent<UILevelLockLogic>().HeroOrBoatIndex;
				bool bIsHero = transform.parent.parent.parent.GetComponent<UILevelLockLogic>().bIsHero;
				if(bIsHero)
				{
					RunGameDatas.SaveGameDatas("hh"+ hIndex + "ll","unlock");
				}else{
					RunGameDatas.SaveGameDatas("hb"+ hIndex + "ll","unlock");
				}
				transform.parent.parent.parent.GetComponent<UILevelLockLogic>().SetBuyButtonToOldPos();
				foreach(Transform tran in transform.parent.parent.parent.GetComponentsInChildren<Transform>())
				{
					if(tran.gameObject.name == "ui_Lock(Clone)"){
						Destroy(tran.gameObject,3);
						break;
					}
				}
			}
		}
		// Closes the exit dialog. It restores Time.timeScale from F_OLD_TIMES, shows every cached
		// panel that exists, removes the blur and destroys the dialog two levels up.
		if(name == "ui_exitgameClose"){
			Time.timeScale = RunGameDatas.F_OLD_TIMES;
			if(RunGameDatas.OBJ_UI_EXP != null)
				RunGameDatas.OBJ_UI_EXP.SetActive(true);
			if(RunGameDatas.OBJ_UI_TAP != null)
				RunGameDatas.OBJ_UI_TAP.SetActive(true);
			if(RunGameDatas.OBJ_UI_SHOWSHOP != null)
				RunGameDatas.OBJ_UI_SHOWSHOP.SetActive(true);
			if(RunGameDatas.OBJ_UI_PLAYGUI != null)
				RunGameDatas.OBJ_UI_PLAYGUI.SetActive(true);
			if(RunGameDatas.OBJ_UI_BYWEAPON != null)
				RunGameDatas.OBJ_UI_BYWEAPON.SetActive(true);
			if(RunGameDatas.OBJ_UI_MISSION != null)
				RunGameDatas.OBJ_UI_MISSION.SetActive(true);
			Camera.main.gameObject.GetComponent<BlurEffect>().iterations = 0;
			Camera.main.gameObject.GetComponent<BlurEffect>().enabled = false;
			Destroy(transform.parent.parent.gameObject);
		}
		if(name == "ui_btn_exitGame"){
			Application.Quit();
		}
	}

	//处理道具升级列表
	void LoadItemsDatas(){
		// Item counts are copied into the labels as stored strings. The EXP upgrade price is 200 +
		// (level − 1) × 50, which is 200 at level 1 and 1000 at level 17; at 18 the button becomes
		// the max look instead.
		GameObject.Find("ui_DoubleGoupaiNum").GetComponent<UILabel>().text = RunGameDatas.LoadGameStringDatas("imsgp");
		GameObject.Find("ui_ChongCiNum").GetComponent<UILabel>().text = RunGameDatas.LoadGameStringDatas("imsssp");
		GameObject.Find("ui_CiTieNum").GetComponent<UILabel>().text = RunGameDatas.LoadGameStringDatas("imsttsp");
		GameObject.Find("ui_HuDunNum").GetComponent<UILabel>().text = RunGameDatas.LoadGameStringDatas("imshhsdp");
		GameObject.Find("ui_PowerUpNum").GetComponent<UILabel>().text = RunGameDatas.LoadGameStringDatas("imsppsusp");
		GameObject.Find("ui_AttSpeedUpNum").GetComponent<UILabel>().text = RunGameDatas.LoadGameStringDatas("imsffsusp");
		long lExpLevel = RunGameDatas.LoadGameLongDatas("uulpc");
		if(lExpLevel >= 18){
			GameObject.Find("ui_Label_EXPUpPrice").GetComponent<UILabel>().text = string.Empty;
			GameObject.Find("ui_btn_EXPUp").GetComponent<UIButton>().enabled = false;
			GameObject.Find("ui_btn_EXPUp").GetComponent<BoxCollider>().enabled = false;
			GameObject.Find("ui_btn_EXPUp").GetComponent<UISprite>().spriteName = "maxBtn";
			foreach(Transform tmpTran in GameObject.Find("ui_btn_EXPUp").GetComponentsInChildren<Transform>()){
				if(tmpTran.gameObject.name != "ui_btn_EXPUp"){
					try{
						tmpTran.gameObject.GetComponent<UISprite>().enabled = false;
					}catch(System.Exception e){
						
					}
				}
			}
		}else{
			GameObject.Find("ui_Label_EXPUpPrice").GetComponent<UILabel>().text = (200+(lExpLevel-1)*50).ToString();
		}
	}

	//加载升级数据
	void LoadGunLevel(){
		// Pips are cleared first because this page is reused for different heroes and SetUILevel
		// only lights pips. The main gun's save key and icon follow STR_HERO_INDEX, while each of
		// the four other weapons has one key shared by all heroes.
		int nCurrlevel = 0;
		SetUILevelToZero();
		switch(RunGameDatas.STR_HERO_INDEX){
			case "0":
				nCurrlevel = RunGameDatas.LoadGameIntDatas("pgl");
				GameObject.Find("ui_spr_SPHeroWeaponIco").GetComponent<UISprite>().spriteName = "zidan_hero_0";
				SetUILevel("ui_gunShouqiangLevel_",nCurrlevel);
				SetUIBuyWeaponupGold("ui_Label_gunLevelUpNum",
				                     "ui_btn_gunShouqiangLevelUp",
				                     "pgl");
				break;
			case "1":
				nCurrlevel = RunGameDatas.LoadGameIntDatas("pglhhs1");
				GameObject.Find("ui_spr_SPHeroWeaponIco").GetComponent<UISprite>().spriteName = "zidan_hero_1";
				SetUILevel("ui_gunShouqiangLevel_",nCurrlevel);
				SetUIBuyWeaponupGold("ui_Label_gunLevelUpNum",
				                     "ui_btn_gunShouqiangLevelUp",
				                     "pglhhs1");
				break;
			case "2":
				nCurrlevel = RunGameDatas.LoadGameIntDatas("pglhhs2");
				GameObject.Find("ui_spr_SPHeroWeaponIco").GetComponent<UISprite>().spriteName = "zidan_hero_2";
				SetUILevel("ui_gunShouqiangLevel_",nCurrlevel);
				SetUIBuyWeaponupGold("ui_Label_gunLevelUpNum",
				                     "ui_btn_gunShouqiangLevelUp",
				                     "pglhhs2");
				break;
			case "3":
				nCurrlevel = RunGameDatas.LoadGameIntDatas("pglhhs3");
				GameObject.Find("ui_spr_SPHeroWeaponIco").GetComponent<UISprite>().spriteName = "zidan_hero_3";
				SetUILevel("ui_gunShouqiangLevel_",nCurrlevel);
				SetUIBuyWeaponupGold("ui_Label_gunLevelUpNum",
				                     "ui_btn_gunShouqiangLevelUp",
				                     "pglhhs3");
				break;
			case "4":
				nCurrlevel = RunGameDatas.LoadGameIntDatas("pglhhs4");
				GameObject.Find("ui_spr_SPHeroWeaponIco").GetComponent<UISprite>().spriteName = "zidan_hero_4";
				SetUILevel("ui_gunShouqiangLevel_",nCurrlevel);
				SetUIBuyWeaponupGold("ui_Label_gunLevelUpNum",
				                     "ui_btn_gunShouqiangLevelUp",
				                     "pglhhs4");
				break;
			case "5":
				nCurrlevel = RunGameDatas.LoadGameIntDatas("pglhhs5");
				GameObject.Find("ui_spr_SPHeroWeaponIco").GetComponent<UISprite>().spriteName = "zidan_hero_5";
				SetUILevel("ui_gunShouqiangLevel_",nCurrlevel);
				SetUIBuyWeaponupGold("ui_Label_gunLevelUpNum",
				                     "ui_btn_gunShouqiangLevelUp",
				                     "pglhhs5");
				break;
		}
		nCurrlevel = RunGameDatas.LoadGameIntDatas("cfgl");
		SetUILevel("ui_chongfengqiangLeve_",nCurrlevel);
		SetUIBuyWeaponupGold("ui_Label_chongfengqiangLevelUpNum",
		                     "ui_btn_chongfengqiangLevelUp",
		                     "cfgl");
		nCurrlevel = RunGameDatas.LoadGameIntDatas("sdgl");
		SetUILevel("ui_sandanqiangLevel_",nCurrlevel);
		SetUIBuyWeaponupGold("ui_Label_sandanqiangLevelUpNum",
		                     "ui_btn_sandanqiangLevelUp",
		                     "sdgl");
		nCurrlevel = RunGameDatas.LoadGameIntDatas("phgl");
		SetUILevel("ui_penhuoqiLevel_",nCurrlevel);
		SetUIBuyWeaponupGold("ui_Label_penhuoqiLevelUpNum",
		                     "ui_btn_penhuoqiLevelUp",
		                     "phgl");
		nCurrlevel = RunGameDatas.LoadGameIntDatas("ddgl");
		SetUILevel("ui_daodanLevel_",nCurrlevel);
		SetUIBuyWeaponupGold("ui_Label_daodanLevelUpNum",
		                     "ui_btn_daodanLevelUp",
		                     "ddgl");
	}

	/// <summary>
	/// Shows the next upgrade price, (level + 1) × 500, so level 0 gives 500 and level 4 gives
	/// 2500. At level 5 and above it clears the label and turns the button into the max look:
	/// button and collider disabled, sprite maxBtn, child sprites hidden. The level-up branches in
	/// OnClick parse this label as the charge.
	/// </summary>
	void SetUIBuyWeaponupGold(string strShowLablName,
	                          string strBtnName,
	                          string strWeaponName){
		int nCurrLevel = RunGameDatas.LoadGameIntDatas(strWeaponName);
		if(nCurrLevel >= 5){
			GameObject.Find(strShowLablName).GetComponent<UILabel>().text = string.Empty;
			GameObject.Find(strBtnName).GetComponent<UIButton>().enabled = false;
			GameObject.Find(strBtnName).GetComponent<BoxCollider>().enabled = false;
			GameObject.Find(strBtnName).GetComponent<UISprite>().spriteName = "maxBtn";
			foreach(Transform tmpTran in GameObject.Find(strBtnName).GetComponentsInChildren<Transform>()){				
				try{
					if(tmpTran.gameObject.name != strBtnName){
						tmpTran.gameObject.GetComponent<UISprite>().enabled = false;
					}
				}catch(System.Exception e){
					
				}
			}
		}else{
			GameObject.Find(strShowLablName).GetComponent<UILabel>().text = ((nCurrLevel+1)*500).ToString();
		}
	}

	//加载数据
	void LoadGouPaiNum(){
		// Each balance label reads its stored value once when the widget starts.
		long nThisTimesGoupaishu = RunGameDatas.LoadGameLongDatas("gp");
		GetComponent<UILabel>().text = nThisTimesGoupaishu.ToString();
	}
	void LoadBaoshiNum(){
		long nThisTimesBaoshishu = RunGameDatas.LoadGameLongDatas("dm");
		GetComponent<UILabel>().text = nThisTimesBaoshishu.ToString();
	}

	//对升级UI清0
	void SetUILevelToZero(){
		// Resets pips 0–4 of all five rows. All 25 of those objects must exist, or Find returns
		// null and the loop throws.
		for(int i = 0;i< 5;i++){
			UISprite tmpSpr = GameObject.Find("ui_gunShouqiangLevel_" + i).GetComponent<UISprite>();
			tmpSpr.spriteName = "img_HeroBulletLevelUp_0";
			
			tmpSpr = GameObject.Find("ui_chongfengqiangLeve_" + i).GetComponent<UISprite>();
			tmpSpr.spriteName = "img_HeroBulletLevelUp_0";

			tmpSpr = GameObject.Find("ui_sandanqiangLevel_" + i).GetComponent<UISprite>();
			tmpSpr.spriteName = "img_HeroBulletLevelUp_0";
			
			tmpSpr = GameObject.Find("ui_penhuoqiLevel_" + i).GetComponent<UISprite>();
			tmpSpr.spriteName = "img_HeroBulletLevelUp_0";
			
			tmpSpr = GameObject.Find("ui_daodanLevel_" + i).GetComponent<UISprite>();
			tmpSpr.spriteName = "img_HeroBulletLevelUp_0";
		}
	}

	/// <summary>
	/// Runs once the 0.2 s flash from the upgrade branch is gone. It shakes the NGUI camera that
	/// handled the click and adds a weapon-up particle effect at scale 1 under the pip.
	/// </summary>
	public IEnumerator WaitAndShowWeaponUpEff(float waitTime,Transform tranP) {  
		yield return new WaitForSeconds(waitTime);  
		//特效
		iTween.ShakePosition(UICamera.currentCamera.gameObject,new Vector3(0.3f,0.3f,0.0f),0.2f);
		GameObject obj_uimiseff = Instantiate(Resources.Load("Prefabs/preEffects/Eff_NGUI_weaponUp")) as GameObject;
		obj_uimiseff.transform.parent = tranP;	
		obj_uimiseff.transform.localPosition = new Vector3(0,0,0f);
		obj_uimiseff.transform.localScale = new Vector3(1,1,1);
    } 

	/// <summary>
	/// Shared by both mission screens and run after waitTime. It adds the particle effect under the
	/// icon. When bAddGold is set, it also shows a +nGold label at depth 100 and adds nGold to gp.
	/// Finally it shakes both the main camera and the UI camera. Example: slot 2 on the game-over
	/// screen adds 80 after 1.3 s.
	/// </summary>
	public IEnumerator ShowMissionFinishPariSYSEff(float waitTime,Transform tranP,bool bAddGold,long nGold) {  
		yield return new WaitForSeconds(waitTime);  
		//特效
		GameObject obj_uimiseff = Instantiate(Resources.Load("Prefabs/preEffects/Eff_NGUI_weaponUp")) as GameObject;
		obj_uimiseff.transform.parent = tranP;	
		obj_uimiseff.transform.localPosition = new Vector3(0,0,0f);
		obj_uimiseff.transform.localScale = new Vector3(1,1,1);
		if(bAddGold){
			GameObject ObjGold = Instantiate(Resources.Load("Prefabs/perGUI/ui_lbl_MisEndGold")) as GameObject;
			ObjGold.transform.parent = tranP;	
			ObjGold.transform.localPosition = new Vector3(0,0,0f);
			ObjGold.transform.localScale = new Vector3(1,1,1);
			ObjGold.GetComponent<UILabel>().text = "+"+nGold.ToString();
			ObjGold.GetComponent<UILabel>().depth = 100;
			long lGold = RunGameDatas.LoadGameLongDatas("gp");
			lGold += nGold;
			RunGameDatas.SaveGameDatas("gp",lGold.ToString());
		}
		iTween.ShakePosition(Camera.main.gameObject,new Vector3(0.1f,0.1f,0.0f),0.2f);
		iTween.ShakePosition(UICamera.currentCamera.gameObject,new Vector3(0.3f,0.3f,0.0f),0.2f);
    } 

	/// <summary>
	/// Lights pips 0 to level − 1 of the row named prefix plus index. Level 0 does nothing, and
	/// level 3 lights pips 0, 1 and 2.
	/// </summary>
	void SetUILevel(string strUInameRemoveLast,int level){
		for(int i=0;i<level;i++){
			UISprite tmpSpr = GameObject.Find(strUInameRemoveLast+i.ToString()).GetComponent<UISprite>();
			tmpSpr.spriteName = "img_HeroBulletLevelUp_1";
		}
	}

	//根据数据,加载船的状态
	void LoadBoatState(){
		// Rebuilds the six boat slots from hbnum, one character per slot, and the selected index
		// ubidx. Each slot's children are destroyed, then one button is created: an in-use button
		// for the selected slot, a have button for an owned slot, a gp buy button for unowned
		// slots 1–4 and a dm buy button for slot 5. Unowned slot 0 gets no button. Every name ends
		// in #index for OnClick.
		string strBoatCanUseNum = RunGameDatas.LoadGameStringDatas("hbnum");
		string strJieXiNum = string.Empty;
		int nCurrshipindex = RunGameDatas.LoadGameIntDatas("ubidx");
		for(int i = 0;i<6;i++){
			strJieXiNum = strBoatCanUseNum.Substring(0,1);
			strBoatCanUseNum = strBoatCanUseNum.Substring(1,strBoatCanUseNum.Length-1);
			// The lookup name has a space after ui, so the scene objects must be named exactly
			// that way.
			GameObject objChoseBoat = GameObject.Find("ui _btn_chooseBoat_" + i.ToString());
			// Destroy takes effect at the end of the frame, so childCount stays the same while
			// this loop runs.
			try{
				for(int j=0;j<objChoseBoat.transform.childCount;j++){
					Destroy (objChoseBoat.transform.GetChild(j).gameObject);
				}
			}catch(System.Exception e){			
			}	
			if(nCurrshipindex == i){
				GameObject objtmp = Instantiate(Resources.Load("Prefabs/PerGUI/ui_btn_useingHero")) as GameObject;
				objtmp.name = "ui_btn_useingBoat#"+i;
				objtmp.transform.parent = objChoseBoat.transform;
				objtmp.transform.localPosition = new Vector3(0,0,0);
				objtmp.transform.localScale = new Vector3(1,1,1);
			}else{
				if(strJieXiNum == "1"){
					GameObject objtmp = Instantiate(Resources.Load("Prefabs/PerGUI/ui_btn_haveHero")) as GameObject;
					objtmp.name = "ui_btn_haveBoat#"+i;
					objtmp.transform.parent = objChoseBoat.transform;
					objtmp.transform.localPosition = new Vector3(0,0,0);
					objtmp.transform.localScale = new Vector3(1,1,1);
				}else{
					// Slots 1–4 reuse the hero buy prefab restyled as goupaiPay and priced in gp.
					// UILevelLockLogic on the slot's parent can disable the button when
					// GetBuyButtonLock reports the slot as locked.
					if(i>0 && i<5){
						GameObject objtmp = Instantiate(Resources.Load("Prefabs/PerGUI/ui_btn_buyHero")) as GameObject;
						objtmp.GetComponent<UISprite>().spriteName = "goupaiPay";
						objtmp.GetComponent<UIButton>().normalSprite = "goupaiPay";
						objtmp.GetComponentInChildren<UILabel>().text = SetBuyBoatDiamons(i).ToString();
						objtmp.name = "ui_btn_buyBoatGold#"+i;
						objtmp.transform.parent = objChoseBoat.transform;
						objtmp.transform.localPosition = new Vector3(0,0,0);
						objtmp.transform.localScale = new Vector3(1,1,1);
						if(objChoseBoat.transform.parent.GetComponent<UILevelLockLogic>().GetBuyButtonLock(false,i)){						
							objtmp.gameObject.GetComponent<BoxCollider>().enabled = false;
							objtmp.gameObject.GetComponent<UIButton>().enabled = false;
						}
					}else if(i == 5){
						// Slot 5 keeps the prefab's default look and is bought with dm through the
						// ui_btn_buyBoat branch.
						GameObject objtmp = Instantiate(Resources.Load("Prefabs/PerGUI/ui_btn_buyHero")) as GameObject;							
						objtmp.GetComponentInChildren<UILabel>().text = SetBuyBoatDiamons(i).ToString();
						objtmp.name = "ui_btn_buyBoat#"+i;
						objtmp.transform.parent = objChoseBoat.transform;
						objtmp.transform.localPosition = new Vector3(0,0,0);
						objtmp.transform.localScale = new Vector3(1,1,1);
						if(objChoseBoat.transform.parent.GetComponent<UILevelLockLogic>().GetBuyButtonLock(false,i)){
							objtmp.gameObject.GetComponent<BoxCollider>().enabled = false;
							objtmp.gameObject.GetComponent<UIButton>().enabled = false;
						}
					}
				}
			}
		}
	}
	//加载商店等级
	void LoadShopLevel(){
		// Shows the stored shop level uulpc with its suffix; the EXP upgrade branch updates the
		// same label after each purchase.
		long lShopLevel = RunGameDatas.LoadGameLongDatas("uulpc");
		GameObject.Find("ui_lbl_shopBIglevel").GetComponent<UILabel>().text = lShopLevel.ToString() + "级";
	}

	//根据数据,加载角色的状态
	void LoadHeroState(){
		// Same scheme as LoadBoatState for four hero slots, using hhnum and uhidx. Unowned slots
		// 1–3 get a gp buy button, and unowned slot 0 gets none.
		string strHeroCanUseNum = RunGameDatas.LoadGameStringDatas("hhnum");
		string strJieXiNum = string.Empty;
		int nCurrHeroindex = RunGameDatas.LoadGameIntDatas("uhidx");
		for(int i = 0;i<4;i++){
			strJieXiNum = strHeroCanUseNum.Substring(0,1);
			strHeroCanUseNum = strHeroCanUseNum.Substring(1,strHeroCanUseNum.Length-1);
			GameObject objChoseHero = GameObject.Find("ui _btn_chooseHero_" + i.ToString());			
			try{
				for(int j=0;j<objChoseHero.transform.childCount;j++){
					Destroy (objChoseHero.transform.GetChild(j).gameObject);
				}
			}catch(System.Exception e){			
			}	
			if(nCurrHeroindex == i){
				GameObject objtmp = Instantiate(Resources.Load("Prefabs/perGUI/ui_btn_useingHero")) as GameObject;
				objtmp.name = "ui_btn_useingHero#"+i;
				objtmp.transform.parent = objChoseHero.transform;
				objtmp.transform.localPosition = new Vector3(0,0,0);
				objtmp.transform.localScale = new Vector3(1,1,1);
			}else{
				if(strJieXiNum == "1"){
					GameObject objtmp = Instantiate(Resources.Load("Prefabs/perGUI/ui_btn_haveHero")) as GameObject;
					objtmp.name = "ui_btn_haveHero#"+i;
					objtmp.transform.parent = objChoseHero.transform;
					objtmp.transform.localPosition = new Vector3(0,0,0);
					objtmp.transform.localScale = new Vector3(1,1,1);
				}else{
					if(i>0 && i<4){
						GameObject objtmp = Instantiate(Resources.Load("Prefabs/perGUI/ui_btn_buyHero")) as GameObject;
						objtmp.GetComponent<UISprite>().spriteName = "goupaiPay";
						objtmp.GetComponent<UIButton>().normalSprite = "goupaiPay";
						objtmp.GetComponentInChildren<UILabel>().text = SetBuyHeroDiamons(i).ToString();
						objtmp.name = "ui_btn_buyHeroGold#"+i;
						objtmp.transform.parent = objChoseHero.transform;
						objtmp.transform.localPosition = new Vector3(0,0,0);
						objtmp.transform.localScale = new Vector3(1,1,1);
						if(objChoseHero.transform.parent.GetComponent<UILevelLockLogic>().GetBuyButtonLock(true,i)){						
							objtmp.gameObject.GetComponent<BoxCollider>().enabled = false;
							objtmp.gameObject.GetComponent<UIButton>().enabled = false;
						}
					}
				}
			}
		}
	}

	//根据船的序号获得船的花费
	long SetBuyBoatDiamons(int nIndex){
		// Slot prices: 1500, 3500, 7500 and 12000 for slots 1–4, 500 for slot 5, 188 for slots
		// 6–8, and 0 for any other index. LoadBoatState shows the result on the buy button, and
		// the purchase branch parses it back from that label.
		long lNum = 0;
		switch(nIndex){
		case 1:
			lNum = 1500;
			break;
		case 2:
			lNum = 3500;
			break;
		case 3:
			lNum = 7500;
			break;
		case 4:
			lNum = 12000;
			break;
		case 5:
			lNum = 500;
			break;
		case 6:
			lNum = 188;
			break;
		case 7:
			lNum = 188;
			break;
		case 8:
			lNum = 188;
			break;
		}
		return lNum;
	}

	//根据角色序号获得角色的花费
	long SetBuyHeroDiamons(int nIndex){
		// Same table as the boat prices except 99 for slots 6–8; LoadHeroState only asks for slots
		// 1–3.
		long lNum = 0;
		switch(nIndex){
		case 1:
			lNum = 1500;
			break;
		case 2:
			lNum = 3500;
			break;
		case 3:
			lNum = 7500;
			break;
		case 4:
			lNum = 12000;
			break;
		case 5:
			lNum = 500;
			break;
		case 6:
			lNum = 99;
			break;
		case 7:
			lNum = 99;
			break;
		case 8:
			lNum = 99;
			break;
		}
		return lNum;
	}

	/// <summary>
	/// Payment callback. On PayStatus.Successful it finds the key in storeID, adds the storeValue
	/// at the same index to dm and updates the diamond label. An unknown key or any other status
	/// changes nothing. The label lookup needs the diamond label to exist when the callback
	/// arrives.
	/// </summary>
	private void onBuyCallback(string key, PayStatus status, object data) {
		if(status == PayStatus.Successful) {
			for(int i=0;i<storeID.Length;i++)
			{
				if(storeID[i]==key){
					long lDiamonds = RunGameDatas.LoadGameLongDatas("dm");
					lDiamonds += storeValue[i];
					RunGameDatas.SaveGameDatas("dm",lDiamonds.ToString());
					GameObject.Find("ui_label_baoshiNum").GetComponent<UILabel>().text = lDiamonds.ToString();
					return;
				}
			}
		}
	}

}
