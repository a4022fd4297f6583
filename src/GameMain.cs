/*
 * Runs one play session of a side-scrolling boat game from a single component. Start copies
 * mission settings into MissionsManager, then InitGamedatasAndSence builds the UI, background,
 * water, boat and item carrier and resets the shared static RunGameDatas state. After GameStarGo
 * sets RunGameDatas.B_GAMERUN, each FixedUpdate step spawns enemies, advances distance and stage,
 * slides in the next background and runs the slow-motion effect, unless B_GAMESTOP is set. Stage
 * changes alternate between a cave "curve" background and a numbered stage background, and
 * spawning stops between the two. Most state lives in RunGameDatas statics that other components
 * also read and write.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameMain : MonoBehaviour
{
	private GameWaterColor m_cWaterColr;
	private UIDataSetLogic m_cUIDataSet;
	private CommonClass m_cCommonclass;
	
	/// <summary>
	/// Collects step time; when it reaches 0.06 the distance counters advance once and it resets to
	/// zero.
	/// </summary>
	private float fMaterAddTime;

	/// <summary>
	/// Time spent waiting while bInStage is set; compared with fBuyWeaponUIWaitTime before the
	/// numbered stage background is created.
	/// </summary>
	private float fCreateNewStageSeconds;
	/// <summary>
	/// Delay before CreateNewStage: 5 seconds for stage 0 of a first game, 7 otherwise.
	/// </summary>
	private float fBuyWeaponUIWaitTime;

	public GameObject obj_Boat;
	/// <summary>
	/// Background now on screen; MoveNewStage replaces it with obj_newBG once the new one has slid
	/// into place.
	/// </summary>
	private GameObject obj_oldBG;
	/// <summary>
	/// Incoming background, created at x 22.75 and set back to null when its slide finishes.
	/// </summary>
	private GameObject obj_newBG;
	
	/// <summary>
	/// Water object whose two materials ChangeWaterColor recolours.
	/// </summary>
	private GameObject obj_oldWater;
	private GameObject obj_newWater;

	private GameObject obj_CheckJumpInwater;
	
	/// <summary>
	/// True while MoveNewStage slides obj_newBG in; the slide ends once its x is at or below -0.05.
	/// </summary>
	private bool bMoveNewBG;
	private bool bMoveWater;
	/// <summary>
	/// Set when the stage counter moves to -1 or above 0; CheckNextStage consumes it in the same
	/// step to build the cave background, and InitEnemy spawns nothing while it is set.
	/// </summary>
	private bool bInCurve;
	/// <summary>
	/// While set, CheckNextStage counts toward fBuyWeaponUIWaitTime and then builds the numbered
	/// stage background.
	/// </summary>
	private bool bInStage;

	private BoatControllor m_cBoatCtrl;
	
	/// <summary>
	/// Gate for all spawning in InitEnemy: cleared when the stage distance reaches its target, set
	/// again when a numbered stage background has nearly slid in.
	/// </summary>
	private bool bCreateEnemy;
	/// <summary>
	/// Stage-distance target, recomputed every step from the stage number in CheckNextStage.
	/// </summary>
	private double dMaxMaters;


	private GameObject obj_UITemp;
	
	private bool bCreateWeaponUI;
	
	
	/// <summary>
	/// Audio-tagged objects, fetched again on every slow-motion step so newly spawned sounds are
	/// included.
	/// </summary>
	private GameObject[] obj_Audios;

	/// <summary>
	/// One-shot flag so MoveNewStage recolours the water and retags the old background once per
	/// transition.
	/// </summary>
	private bool bChangeWaterColor;

	/// <summary>
	/// Prevents a second ui_BuyWeapon panel during the same curve transition; set again by each
	/// curve and by initialisation.
	/// </summary>
	private bool bCanCreateBuyWeaponUI;
	
	/// <summary>
	/// Cleared on the first stage change and not set again by the shown methods, so the 5-second
	/// weapon-panel path runs only once per component.
	/// </summary>
	private bool bFirstGame = true;

	/// <summary>
	/// Either "curve" or "stage"; MoveNewStage uses it to choose between the weapon panel and the
	/// spawn speed-up, and fish spawn only in "stage".
	/// </summary>
	private string strStageState  = "curve";

	/// <summary>
	/// Colour index passed to ChangeWaterColor: -1 for start or cave water, otherwise STAGE % 8.
	/// </summary>
	private int  nStageColor = -1;
	
	/// <summary>
	/// Game time spent in the "slow" phase; the phase ends at 0.5.
	/// </summary>
	private float fSlowCamera = 0;

	/// <summary>
	/// Empty when idle, "slow" while time runs at 0.3, "nomalspeed" while ramping back to 1.
	/// </summary>
	private string strSlowCameraState = string.Empty;

	private float fEnemyTimecount;		//刷怪物时间计时器
	private float fEnemyTIme;					//刷怪物时间（创建的时间间隔）

	private float fSaveMetersTime;

	/// <summary>
	/// Distance overshoot past the last target; it is added to the next stage's target and reset to
	/// 0 on initialisation.
	/// </summary>
	private double dLaterMaters;

	/// <summary>
	/// Inspector values copied into MissionsManager in Start.
	/// </summary>
	public int Mission1FinishEXP = 1;
	public int Mission2FinishEXP = 2;
	public int Mission3FinishEXP = 3;
	public int MissionSPFinishEXP = 5;

	/// <summary>
	/// Pitch ramp value for the return from slow motion; set back to 0.3 each time slow motion
	/// begins.
	/// </summary>
	private float fAudioPitch = 0.3f;

	//设置场景里面各种敌人生成的时间，及时间计数器

	//鱼
	private float fCreateFishTime;
	/// <summary>
	/// Seconds until the next fish; re-rolled between 0.5 and 5 after each fish.
	/// </summary>
	private float fCreateFishTimeCount = 0.5f;

	//道具
	private float fCreateItemTime;
	/// <summary>
	/// Seconds until the next item drop; the int overload of Random.Range re-rolls it to a whole
	/// number from 10 to 24.
	/// </summary>
	private float fCreateItemTimeCount = 2f;

	//水雷
	private float fCreateWaterDownTime;
	private float fCreateWaterDownTimeCount;

	//水波道具
	private float fCreateWaterItemsTime;
	private float fCreateWaterItemsTimeCount;

	//水海浪
	private float fCreateWaterUpTime;
	private float fCreateWaterUpTimeCount;

	//飞行物
	private float fCreateFlyEnemyTime;
	private float fCreateFlyEnemyTimeCount;

	//飞机
	private float fCreatePlaneTime;
	private float fCreatePlaneTimeCount;


	/// <summary>
	/// Grows by 0.3 each time a numbered stage background slides in and is subtracted from the
	/// spawn interval bounds; at 1.5, for example, the flying-enemy interval is drawn from 0.5 to
	/// 3.5 seconds. Start resets it, InitGamedatasAndSence does not.
	/// </summary>
	private float fCreateEnemyAddSPeed;
	//end

    /*
     * 初始化
     */
	void Start ()
	{
		//创建敌人加快
		fCreateEnemyAddSPeed = 0;

		//Init Mission EXP data
		MissionsManager.N_Mission1FinishEXP = Mission1FinishEXP;
		MissionsManager.N_Mission2FinishEXP = Mission2FinishEXP;
		MissionsManager.N_Mission3FinishEXP = Mission3FinishEXP;
		MissionsManager.N_MissionSPFinishEXP = MissionSPFinishEXP;
			
		//Init First Game 
		RunGameDatas.FirstInitGameData();

		// The components are fetched before InitGamedatasAndSence, which uses m_cUIDataSet and
		// m_cWaterColr.
		m_cUIDataSet = GetComponent<UIDataSetLogic>();

        m_cCommonclass = GetComponent<CommonClass>();

		m_cWaterColr = GetComponent<GameWaterColor>();
		
		fEnemyTimecount = UnityEngine.Random.Range( 0.5f, 6f );

		InitGamedatasAndSence();
		
		MissionsManager.LoadMission();
	}

	/// <summary>
	/// Time.deltaTime inside FixedUpdate is the fixed step length, so every timer in this class
	/// counts in fixed steps of game time.
	/// </summary>
	void FixedUpdate () 
	{
		//如果暂停
		if( RunGameDatas.B_GAMESTOP )
		{
			return;
		}

		if( RunGameDatas.B_GAMERUN )
		{
			InitEnemy();

			CheckNextStage();

			MoveNewStage();
	
			SlowCamera();
		}
	}
	
	private void SlowCamera()
	{
		
		// Slow motion starts only when both flags are set; clearing them at once keeps it from
		// restarting on every step.
		if( RunGameDatas.B_ISSLOWCAMERA_1 && RunGameDatas.B_ISSLOWCAMERA_2 )
		{
			fAudioPitch = 0.3f;
			strSlowCameraState = "slow";
			
			RunGameDatas.B_ISSLOWCAMERA_1 = false;
			RunGameDatas.B_ISSLOWCAMERA_2 = false;
		}

		if( strSlowCameraState == "slow" )
		{

			obj_Audios = GameObject.FindGameObjectsWithTag( "Audio" );
			
			for(int i = 0;i<obj_Audios.Length;i++)
			{
				if( obj_Audios[i] != null )
				{

					obj_Audios[i].GetComponent<AudioSource>().pitch = 0.3f;
				}
			}
			
			// Fixed steps follow game time, so at timeScale 0.3 the 0.5 seconds counted here take
			// about 1.7 real seconds.
			Time.timeScale = 0.3f;
			
			fSlowCamera += Time.deltaTime;
			
			if( fSlowCamera >= 0.5f )
			{
				fSlowCamera = 0;
				
				strSlowCameraState = "nomalspeed";
			}
			
		}
	
		if( strSlowCameraState == "nomalspeed" )
		{
			obj_Audios = GameObject.FindGameObjectsWithTag( "Audio" );
			for(int i = 0;i<obj_Audios.Length;i++)
			{
				if( obj_Audios[i] != null )
				{
					
					// fAudioPitch rises once per audio object per step, so with three Audio
					// objects it climbs three times as fast and each object gets a slightly
					// different pitch; each source is clamped at 1, but fAudioPitch keeps rising.
					fAudioPitch += 1f* Time.deltaTime;
					obj_Audios[i].GetComponent<AudioSource>().pitch = fAudioPitch;

                    if (obj_Audios[i].GetComponent<AudioSource>().pitch > 1)
                    {
                        obj_Audios[i].GetComponent<AudioSource>().pitch = 1;
                    }
				}
			}
			
			// With a 0.02-second fixed step, timeScale climbs from 0.3 to 1 in about 35 steps,
			// then is clamped and the effect ends.
			Time.timeScale += 1f * Time.deltaTime;
			
			if( Time.timeScale >= 1f )
			{
				Time.timeScale = 1f;
				
				strSlowCameraState = string.Empty;
				
				RunGameDatas.B_ISSLOWCAMERA_1 = false;
				RunGameDatas.B_ISSLOWCAMERA_2 = false;
			}
		}
	}

    /*
     * 初始化游戏数据和界面
     * Player界面 MAP界面 Meter界面 Weapon界面 Background界面 Water界面 Items道具
     */
    public void InitGamedatasAndSence()
	{
		// Resets a run: timers, lists, saved per-run values, UI, background, water, boat and item
		// carrier. Whether a gameStart object already exists selects first-launch setup or restart
		// setup.
		fBuyWeaponUIWaitTime = 7f;

		bCanCreateBuyWeaponUI = true;

		dLaterMaters = 0;

		//设置场景里面各种敌人生成的时间，及时间计数器
		//鱼的计时器 0.5f --- 5f
		fCreateFishTimeCount = UnityEngine.Random.Range(0.5f,5f);

		//道具的计时器 10--25
		fCreateItemTimeCount = UnityEngine.Random.Range(10,25);

		//水雷计时器
		fCreateWaterDownTimeCount = UnityEngine.Random.Range(8f - fCreateEnemyAddSPeed,25f - fCreateEnemyAddSPeed * 2);
		
		//水波道具计时器 3f --15f
		fCreateWaterItemsTimeCount = UnityEngine.Random.Range(3f,15f - fCreateEnemyAddSPeed);
		
		//水波计时器 3f --10f
		fCreateWaterUpTimeCount = UnityEngine.Random.Range(3f,10f - fCreateEnemyAddSPeed);
		
		//飞行物计时器 0.5f ---5f;
		fCreateFlyEnemyTimeCount = UnityEngine.Random.Range(0.5f,5f - fCreateEnemyAddSPeed);
		
		//飞机计时器
		fCreatePlaneTimeCount = UnityEngine.Random.Range(10f - fCreateEnemyAddSPeed,25f - fCreateEnemyAddSPeed * 2);
		//end
		
		RunGameDatas.listAllEnemy = new List<GameObject>();
		RunGameDatas.listItems = new List<GameObject>();
		
		///记录游戏的界面数据
		RunGameDatas.OBJ_UI_PLAYGUI = Resources.Load( "Prefabs/perGUI/ui_playGUI" ) as GameObject;
		// AddChild instantiates a copy under UI Root; that copy is found by its "(Clone)" name and
		// renamed, so a later search for "(Clone)" can only match a newly added copy.
		NGUITools.AddChild( GameObject.Find("UI Root"),RunGameDatas.OBJ_UI_PLAYGUI );
		RunGameDatas.OBJ_UI_PLAYGUI.transform.localPosition = new Vector3( 0,90,0 );
		RunGameDatas.OBJ_UI_PLAYGUI = GameObject.Find( "ui_playGUI(Clone)" );
		RunGameDatas.OBJ_UI_PLAYGUI.name = "ui_playGUI";
		// Parked at x 1000 until GameStarGo enables its TweenPosition.
		RunGameDatas.OBJ_UI_PLAYGUI.transform.localPosition = new Vector3( 1000,0,0 );
		m_cUIDataSet.initUIDatas();

		AudioManagerClass.InitAllAudio();

		RunGameDatas.KILLENEMYS = 0;
		// The per-run coin and distance keys are zeroed in saved data; SaveMeters writes "gmt"
		// again during play.
		RunGameDatas.SaveGameDatas( "ggp","0" );	//Save Gaming Coins
		RunGameDatas.SaveGameDatas( "gmt","0" );
		
		RunGameDatas.B_GAMERUN = false;
		
		// Hero and boat indexes come from saved data and build names such as Hero_2 and heroIco_2.
		RunGameDatas.STR_HERO_INDEX = RunGameDatas.LoadGameIntDatas( "uhidx" ).ToString();
		RunGameDatas.STR_GAMEING_HERONAME = "Hero_" + RunGameDatas.STR_HERO_INDEX;
		
		RunGameDatas.STR_BOAT_INDEX = RunGameDatas.LoadGameIntDatas( "ubidx" ).ToString();
		
		RunGameDatas.STR_GAMEING_BULLET_NAME = RunGameDatas.STR_HERO_BULLET_PUTONG;
		RunGameDatas.N_WEAPON_BULLETS = 0;
		
		RunGameDatas.N_GAMEING_BULLET_POWER = RunGameDatas.N_HERO_BULLET_POWER_PUTONG;
		
		RunGameDatas.N_HERO_HEALT = 3;
		RunGameDatas.B_HERO_ISDEAD = false;
		
		//TimeScale set 1
		Time.timeScale = 1;
		
		//Change Head Icon
		foreach( Transform t in RunGameDatas.OBJ_UI_PLAYGUI.GetComponentsInChildren<Transform>() )
		{
			if( t.gameObject.name == "ui_HeroHead_Icon") 
			{
				t.gameObject.GetComponent<UISprite>().spriteName = "heroIco_" + RunGameDatas.STR_HERO_INDEX;			
			}
		}
		
		// The start background is placed at z 1 with BackMove scrolling off until GameStarGo.
		obj_oldBG = Instantiate( Resources.Load("Prefabs/preLevelBG/MainLevel") , new Vector3(0,0,1) , Quaternion.identity ) as GameObject;
		foreach(BackMove bm in obj_oldBG.GetComponentsInChildren<BackMove>())
		{
			bm.bMove = false;
		}
		
		Camera.main.gameObject.GetComponent<BlurEffect>().enabled = false;
		Camera.main.gameObject.GetComponent<BlurEffect>().iterations = 0;
		
		if(RunGameDatas.listItems.Count>0)
		{
			for(int i = 0;i<RunGameDatas.listItems.Count;i++)
			{
				Destroy( RunGameDatas.listItems[i] );
			}
		}
		
		if( RunGameDatas.listAllEnemy.Count>0 )
		{
			for( int i = 0;i<RunGameDatas.listAllEnemy.Count;i++ )
			{
				Destroy( RunGameDatas.listAllEnemy[i] );
			}
		}
		
		RunGameDatas.listItems.Clear();
		
		RunGameDatas.listAllEnemy.Clear();
		
		//Add Game Items
		InitGameItems();

		// STAGE -2 and -1 each need only 5 units of distance: -2 to -1 builds the cave curve, and
		// -1 to 0 leads to the first numbered background.
		RunGameDatas.STAGE = -2;

		RunGameDatas.METERS = 0;

		RunGameDatas.REALMETERS = 0;

		//显示心
		RunGameDatas.OBJ_HP3.SetActive(true);
		RunGameDatas.OBJ_HP2.SetActive(true);
		RunGameDatas.OBJ_HP1.SetActive(true);
		//end

		//水面初始化
		obj_oldWater = Instantiate( Resources.Load("Prefabs/preWaters/WaterStage_Start") ) as GameObject;
		obj_oldWater.name = "WaterStage_Start";
		//end
		
		//船初始化：Boat_0  0,1,2；regular
		obj_Boat = Instantiate( Resources.Load("Prefabs/preBoats/Boat_"+ RunGameDatas.LoadGameIntDatas("ubidx") ) ) as GameObject;
		obj_Boat.name = "Boat_"+ RunGameDatas.STR_BOAT_INDEX;
		obj_Boat.GetComponentInChildren<Rigidbody>().useGravity = false;	//重力：false
		obj_Boat.transform.position = new Vector3(-8,0,-0.4f);
		
		m_cBoatCtrl = obj_Boat.GetComponentInChildren<BoatControllor>();
		obj_Boat.GetComponent<BoatControllor>().bAddBlurEff = true;		//加模糊
		//end

		obj_CheckJumpInwater = Instantiate( Resources.Load( RunGameDatas.STR_CHECKJUMPINWATER ) ) as GameObject;
		obj_CheckJumpInwater.name = RunGameDatas.STR_CHECKJUMPINWATER_NAME;

		//水的颜色
		ChangeWaterColor(nStageColor,true);
		bChangeWaterColor = true;
		//end

		if( GameObject.Find("gameStart") == null )
		{
			//创建启动游戏的GameObject
			GameObject obj_gameStart = Instantiate( Resources.Load("Prefabs/preGameRun/gameStart") ) as GameObject;
			obj_gameStart.name = "gameStart";
			//end

			//动画2D,开始的时候，手指动一动
			GameObject temp = GameObject.Find( "ui_TapGame" );
			RunGameDatas.OBJ_UI_TAP = Resources.Load( "Prefabs/perGUI/ui_lbl_TapGame" ) as GameObject;
			NGUITools.AddChild( temp,RunGameDatas.OBJ_UI_TAP );
			RunGameDatas.OBJ_UI_TAP = GameObject.Find( "ui_lbl_TapGame(Clone)" );
			RunGameDatas.OBJ_UI_TAP.name = "ui_lbl_TapGame";
			RunGameDatas.OBJ_UI_TAP.transform.localPosition = new Vector3( 0,47,0 );
			
			temp = GameObject.Find( "ui_Shop" );	//商店
			RunGameDatas.OBJ_UI_SHOWSHOP = Resources.Load( "Prefabs/perGUI/ui_btn_showshop" ) as GameObject;
			NGUITools.AddChild( temp,RunGameDatas.OBJ_UI_SHOWSHOP );
			RunGameDatas.OBJ_UI_SHOWSHOP = GameObject.Find( "ui_btn_showshop(Clone)" );
			RunGameDatas.OBJ_UI_SHOWSHOP.name = "ui_btn_showshop";
			//end
			
			temp = GameObject.Find( "ui_MissionPostion" );
			RunGameDatas.OBJ_UI_MISSION = Resources.Load( "Prefabs/perGUI/ui_btn_Mission" ) as GameObject;
			NGUITools.AddChild( temp, RunGameDatas.OBJ_UI_MISSION );
			RunGameDatas.OBJ_UI_MISSION = GameObject.Find( "ui_btn_Mission(Clone)" );
			RunGameDatas.OBJ_UI_MISSION.name = "ui_btn_Mission";
		}
		else
		{	
			//检测资源是否加载
			if( GameObject.Find( "TestLoding" ).gameObject != null )
			{
				GameObject.Find( "TestLoding" ).GetComponent<TestLoding>().WaitTime = 1 ;
			}
			
			//Play GUI Init
			RunGameDatas.OBJ_UI_PLAYGUI.SetActive(true);
			
			// On a restart outside the shop, the start click is flagged, the "chuan" object is set
			// moving and a clip plays on the camera.
			if( RunGameDatas.B_GAMERUN == false && RunGameDatas.B_ISINSHOP == false ) 
			{
				RunGameDatas.B_UI_CLICKSTART = true;
				GameObject.Find( "chuan" ).GetComponent<TransboatLogic>().bMoveF = true;

				//Play Channel Add
				AudioManagerClass aud = GameObject.Find( "_GameRunObj" ).GetComponent<AudioManagerClass>();
				aud.PlaySingleClip(Camera.main.gameObject,true);
			}
		}
	}
	
	/// <summary>
	/// Destroys the boat and rebuilds it from the saved boat index with the same position, gravity,
	/// name and blur setup used during initialisation, then refreshes m_cBoatCtrl.
	/// </summary>
	public void ReloadHeroAndBoat()
	{
		Destroy( obj_Boat );
		
		//Ship
		obj_Boat = Instantiate( Resources.Load("Prefabs/preBoats/Boat_"+ RunGameDatas.LoadGameIntDatas("ubidx") ) ) as GameObject;
		obj_Boat.transform.position = new Vector3(-8,0,-0.4f);
		obj_Boat.GetComponentInChildren<Rigidbody>().useGravity = false;
		obj_Boat.name = "Boat_"+RunGameDatas.STR_BOAT_INDEX;
		obj_Boat.GetComponent<BoatControllor>().bAddBlurEff = true;
		m_cBoatCtrl = obj_Boat.GetComponentInChildren<BoatControllor>();
		//end
	}
	
	/// <summary>
	/// Advances distance, decides when the stage number changes, and starts the curve or
	/// numbered-stage background in response.
	/// </summary>
	private void CheckNextStage()
	{
		fMaterAddTime += Time.deltaTime;

		if( fMaterAddTime >= 0.06f )
		{
			fMaterAddTime = 0;
			
			// With BACKGROUDMOVE_ADD_SPEED 1, each tick adds 1.15, about 19 units per second at
			// one tick every 0.06 s; METERS and the per-stage D_STAGEMATERS rise together.
			RunGameDatas.METERS += RunGameDatas.BACKGROUDMOVE_ADD_SPEED + 0.15f;
			
			RunGameDatas.REALMETERS = ( long )RunGameDatas.METERS;
			
			RunGameDatas.D_STAGEMATERS += RunGameDatas.BACKGROUDMOVE_ADD_SPEED + 0.15f;
			
			SaveMeters( ( long )RunGameDatas.METERS );
		}

		if( RunGameDatas.STAGE == -2)
		{
			dMaxMaters = 5;
		}

		else if( RunGameDatas.STAGE == -1)
		{
			dMaxMaters = 5;
		}
		else
		{
			// Stage n needs 1500*(n+1) plus the last overshoot: with no overshoot, stage 0 needs
			// 1500 and stage 1 needs 3000.
			dMaxMaters = 1500 * (RunGameDatas.STAGE + 1) + dLaterMaters;
		}

		// Reaching the target stops spawning at once; the overshoot is recomputed every step until
		// the stage can actually change.
		if( RunGameDatas.D_STAGEMATERS >= dMaxMaters )
		{
			bCreateEnemy = false;

			dLaterMaters = RunGameDatas.D_STAGEMATERS - dMaxMaters;
		}

		// The stage changes only when listAllEnemy is empty, so every entry in it holds back the
		// transition.
		if( RunGameDatas.D_STAGEMATERS >= dMaxMaters && RunGameDatas.listAllEnemy.Count == 0 )
		{
			RunGameDatas.D_STAGEMATERS = 0;
			
			RunGameDatas.STAGE ++;
			
			// The per-stage counters that block a second plane, wave, water item or mine are
			// cleared for the new stage.
			RunGameDatas.N_STAGE_PLANE_STAGEENEMYS = 0;
			RunGameDatas.N_STAGE_WATERDOWN_STAGEENEMYS = 0;
			RunGameDatas.N_STAGE_WATERITEM_STAGEEMINES = 0;
			RunGameDatas.N_STAGE_WATERUP_STAGEENEMYS = 0;

			// -1 and every positive stage go through the cave curve; stage 0 goes straight to the
			// wait for its numbered background and opens the weapon panel on a first game.
			if( RunGameDatas.STAGE == -1 )
			{
				bInCurve = true;
			}
			else if( RunGameDatas.STAGE > 0 ) 
			{
				bInCurve = true;
			}
			else 
			{
				if( bFirstGame )
				{
					fBuyWeaponUIWaitTime = 5f;
		
					RunGameDatas.OBJ_UI_BYWEAPON = Resources.Load( "Prefabs/perGUI/ui_BuyWeapon" ) as GameObject;
					
					NGUITools.AddChild( GameObject.Find("UI Root"),RunGameDatas.OBJ_UI_BYWEAPON );
				
					RunGameDatas.OBJ_UI_BYWEAPON = GameObject.Find( "ui_BuyWeapon(Clone)" );
				}
				
				bInStage = true;
			}
			
			bFirstGame = false;
		}

		// The curve is built in the same step the flag is set, and bInStage starts the countdown
		// to the numbered background.
		if( bInCurve )
		{
			strStageState = "curve";
			
			bInCurve = false;
			
			bInStage = true;
			
			bCanCreateBuyWeaponUI = true;
			
			CreateCurveStage();
			
		}
		
		if( bInStage )
		{
			fCreateNewStageSeconds += Time.deltaTime;
			
			// After a curve, the numbered background appears 7 seconds later; for stage 0 of a
			// first game the wait is 5.
			if( fCreateNewStageSeconds >= fBuyWeaponUIWaitTime )
			{
				strStageState = "stage";
				
				fCreateNewStageSeconds = 0;
				
				fBuyWeaponUIWaitTime = 7;
				
				bInStage = false;
				
				CreateNewStage();
			}
		}
		
		if( strStageState == "stage" )
		{
			RanCreateFish();
		}
		
		
	}

	/// <summary>
	/// Moves the old background's sprites, except "chuan" and "tiaodan", into the
	/// NextStageZero_ELNELOR sorting layer, with ReSetSortLayer keeping their relative order, then
	/// spawns the cave background at x 22.75 for MoveNewStage to slide in with the -1 water colour.
	/// </summary>
	private void CreateCurveStage()
	{
		foreach( SpriteRenderer sr in obj_oldBG.GetComponentsInChildren<SpriteRenderer>() )
		{
			if( sr.gameObject.name == "chuan" || sr.gameObject.name == "tiaodan" )
			{
				continue;
			}
			
			// sortingOrder is read from the old layer name before the layer is overwritten;
			// BackLayer_3, for example, becomes order -97.
			sr.sortingOrder = ReSetSortLayer( sr.sortingLayerName );			
			
			sr.sortingLayerName = "NextStageZero_ELNELOR";
			
			
		}

		obj_newBG = Instantiate( Resources.Load("Prefabs/preLevelBG/LevelCave") , new Vector3(22.75f,0,1) , Quaternion.identity ) as GameObject;
		
		foreach(BackMove bm in obj_newBG.GetComponentsInChildren<BackMove>())
		{
			bm.bMove = false;
		}
		
		bMoveNewBG = true;
		
		bMoveWater = true;
		
		nStageColor = -1;
		
		bChangeWaterColor = true;
	}
	
	
	/// <summary>
	/// Does the same sprite move as CreateCurveStage, then loads LevelBG_ for STAGE % 8, so
	/// backgrounds and water colours repeat every 8 stages: stage 9 reuses LevelBG_1 and colour 1.
	/// </summary>
	private void CreateNewStage()
	{
		if( obj_oldBG!=null )
		{
			foreach( SpriteRenderer sr in obj_oldBG.GetComponentsInChildren<SpriteRenderer>() )
			{
				if( sr.gameObject.name == "chuan" || sr.gameObject.name == "tiaodan" )
				{
					continue;
				}
				
				if( sr != null )
				{
					sr.sortingOrder = ReSetSortLayer( sr.sortingLayerName );			
					
					sr.sortingLayerName = "NextStageZero_ELNELOR";
				}
			}
		}
		//end
		
		int n = RunGameDatas.STAGE % 8;
		
		obj_newBG = Instantiate( Resources.Load("Prefabs/preLevelBG/LevelBG_" + n ) , new Vector3(22.75f,0,1) , Quaternion.identity ) as GameObject;

		foreach(BackMove bm in obj_newBG.GetComponentsInChildren<BackMove>())
		{
			bm.bMove = false;
		}
		
		bMoveNewBG = true;
		
		bMoveWater = true;
		
		nStageColor = RunGameDatas.STAGE % 8;
		
		bChangeWaterColor = true;
	}
	
	/// <summary>
	/// Slides obj_newBG left and fires its one-time effects as it crosses fixed x thresholds, then
	/// hands over to it as obj_oldBG.
	/// </summary>
	private void MoveNewStage()
	{
		
		if( bMoveNewBG )
		{
			if( obj_newBG.transform.position.x > -0.05f )
			{
				// Speed is 5 * BACKGROUDMOVE_ADD_SPEED units per second; at speed 1 the 22.8-unit
				// slide takes about 4.6 seconds.
				obj_newBG.transform.Translate( Vector3.left * 5 * RunGameDatas.BACKGROUDMOVE_ADD_SPEED * Time.deltaTime );
				
				// Below x 11, the water is recoloured once and the old background moves to the
				// NoMirror layer with its grass blur hidden.
				if( obj_newBG.transform.position.x < 11f && bChangeWaterColor )
				{
					bChangeWaterColor = false;
					
					ChangeWaterColor(nStageColor,false);
					
					foreach( Transform t in obj_oldBG.GetComponentsInChildren<Transform>() )
					{
						t.gameObject.layer = LayerMask.NameToLayer( "NoMirror" );
						
						if( t.gameObject.name == "grassBlurBack0" || t.gameObject.name == "grassBlurBack1" )
						{
							t.gameObject.SetActive( false );
						}
					}
					
				}
				
				// Destroy is deferred to the end of the frame, so obj_oldBG still compares
				// non-null for the rest of this step (the x < 6 check below still fires); from the
				// next step it equals null and this block does not run again.
				if( obj_newBG.transform.position.x < 0.2f && obj_oldBG != null )
				{
					foreach( BGHeadSlow bg in obj_newBG.GetComponentsInChildren<BGHeadSlow>() )
					{
						if( bg != null )
						{
							bg.bMoveGo = true;
						}
					}
					
					if( strStageState == "curve" )
					{
						if( bCanCreateBuyWeaponUI )
						{
							bCanCreateBuyWeaponUI = false;
							
							RunGameDatas.OBJ_UI_BYWEAPON = Resources.Load( "Prefabs/perGUI/ui_BuyWeapon" ) as GameObject;
							
							NGUITools.AddChild( GameObject.Find("UI Root"),RunGameDatas.OBJ_UI_BYWEAPON );
				
							RunGameDatas.OBJ_UI_BYWEAPON = GameObject.Find( "ui_BuyWeapon(Clone)" );
						}
					}
					
					Destroy( obj_oldBG );
					
					if( strStageState == "stage" )
					{
						// Each numbered stage raises the spawn speed-up by 0.3 and turns spawning
						// back on; curve backgrounds do neither.
						fCreateEnemyAddSPeed += 0.3f;
						bCreateEnemy = true;
					}
				}

				if( obj_newBG.transform.position.x < 6f && obj_oldBG != null )
				{
					foreach( BGHeadSlow bg in obj_newBG.GetComponentsInChildren<BGHeadSlow>() )
					{
						if( bg != null )
						{
							bg.bMoveBack = true;
						}
					}
				}
			}
			else
			{
				// Once x is at or below -0.05, the new background starts its own scrolling and
				// becomes obj_oldBG for the next transition.
				foreach( BackMove bm in obj_newBG.GetComponentsInChildren<BackMove>() )
				{
					bm.bMove = true;
				} 
				
				bMoveNewBG = false;
				
				obj_oldBG = null;
				
				obj_oldBG = obj_newBG;
				
				obj_newBG = null;
			}	
		}
	}
	
	/// Changes the color of the water.
	/// <param name="nStage">N stage.</param>
	private void ChangeWaterColor( int nStage,bool bstart )
	{
		
		// Material 0 gets the water colour as _RefrColor and material 1 gets the outline colour as
		// _LineColor; Renderer.materials returns this renderer's own material instances, so only
		// this water changes. bstart matters only for -1, and an index outside -1 to 8 falls back
		// to cave colours.
		Material m1 = obj_oldWater.GetComponent<MeshRenderer>().materials[1];
		Material m0 = obj_oldWater.GetComponent<MeshRenderer>().materials[0];
		Color c0,c1;
		if( nStage == -1 ) 
		{
			if(bstart == true)
			{
				c0 = m_cWaterColr.STAGESTART_WATERCOLOR;
				c1 = m_cWaterColr.STAGESTART_MIAOBIANCOLOR;
			}
			else
			{
				c0 = m_cWaterColr.STAGECAVE_WATERCOLOR;
				c1 = m_cWaterColr.STAGECAVE_MIAOBIANCOLOR;
			}
		}
		else
		{
			switch( nStage )
			{
			case 0:
				c0 = m_cWaterColr.STAGE0_WATERCOLOR;
				c1 = m_cWaterColr.STAGE0_MIAOBIANCOLOR;
				break;
			case 1:
				c0 = m_cWaterColr.STAGE1_WATERCOLOR;
				c1 = m_cWaterColr.STAGE1_MIAOBIANCOLOR;
				break;
			case 2:
				c0 = m_cWaterColr.STAGE2_WATERCOLOR;
				c1 = m_cWaterColr.STAGE2_MIAOBIANCOLOR;
				break;
			case 3:
				c0 = m_cWaterColr.STAGE3_WATERCOLOR;
				c1 = m_cWaterColr.STAGE3_MIAOBIANCOLOR;
				break;
			case 4:
				c0 = m_cWaterColr.STAGE4_WATERCOLOR;
				c1 = m_cWaterColr.STAGE4_MIAOBIANCOLOR;
				break;
			case 5:
				c0 = m_cWaterColr.STAGE5_WATERCOLOR;
				c1 = m_cWaterColr.STAGE5_MIAOBIANCOLOR;
				break;
			case 6:
				c0 = m_cWaterColr.STAGE6_WATERCOLOR;
				c1 = m_cWaterColr.STAGE6_MIAOBIANCOLOR;
				break;
			case 7:
				c0 = m_cWaterColr.STAGE7_WATERCOLOR;
				c1 = m_cWaterColr.STAGE7_MIAOBIANCOLOR;
				break;
			case 8:
				c0 = m_cWaterColr.STAGE8_WATERCOLOR;
				c1 = m_cWaterColr.STAGE8_MIAOBIANCOLOR;
				break;
			default:
				c0 = m_cWaterColr.STAGECAVE_WATERCOLOR;
				c1 = m_cWaterColr.STAGECAVE_MIAOBIANCOLOR;
				break;
			}
		}

		m1.SetColor( "_LineColor",c1 );
		m0.SetColor( "_RefrColor",c0 );
	}
	
	/// <summary>
	/// Maps BackLayer_0 through BackLayer_10 to orders -100 through -90 and Foreground to -89,
	/// keeping the old draw order once all sprites share one layer; any other name gives 0, which
	/// draws above them.
	/// </summary>
	private int ReSetSortLayer( string strLayerName )
	{
		//-100 -- -89
		int nSortlayer = 0;
		switch( strLayerName )
		{
		case "BackLayer_0":
			nSortlayer = -100;
			break;
		case "BackLayer_1":
			nSortlayer = -99;
			break;
		case "BackLayer_2":
			nSortlayer = -98;
			break;
		case "BackLayer_3":
			nSortlayer = -97;
			break;
		case "BackLayer_4":
			nSortlayer = -96;
			break;
		case "BackLayer_5":
			nSortlayer = -95;
			break;
		case "BackLayer_6":
			nSortlayer = -94;
			break;
		case "BackLayer_7":
			nSortlayer = -93;
			break;
		case "BackLayer_8":
			nSortlayer = -92;
			break;
		case "BackLayer_9":
			nSortlayer = -91;
			break;
		case "BackLayer_10":
			nSortlayer = -90;
			break;
		case "Foreground":
			nSortlayer = -89;
			break;
		}
		
		return nSortlayer;
	}
	
	

	/// <summary>
	/// 设置敌人创建的频率
	/// </summary>
	private void InitEnemy()
	{
		//飞机
		if( bCreateEnemy && !bInCurve && RunGameDatas.N_STAGE_PLANE_STAGEENEMYS <=0 && RunGameDatas.STAGE >= 3 )
		{
			// Each spawner's timer advances only while its condition holds; planes need STAGE 3 or
			// more and are blocked while the per-stage counter, cleared by CheckNextStage, is
			// above zero.
			fCreatePlaneTime += Time.deltaTime;
			
			if( fCreatePlaneTime >= fCreatePlaneTimeCount )
			{
				RunGameDatas.N_STAGE_PLANE_STAGEENEMYS ++;
				
				// With a speed-up of 3, for example, the next plane comes 7 to 19 seconds later.
				fCreatePlaneTimeCount = UnityEngine.Random.Range(10f - fCreateEnemyAddSPeed,25f - fCreateEnemyAddSPeed * 2);
				
				fCreatePlaneTime = 0;
				
				// Integer Random.Range excludes its maximum, so n is 0 to 3.
				int n = UnityEngine.Random.Range( 0,4 );
				
				GameObject obj = Instantiate( Resources.Load("Prefabs/preEnemy/enemy_plane_" + n ) ) as GameObject;
				
				obj.GetComponentInChildren<PlaneEnemyLogic>().nThisEnemyIndex = n;
				
				obj.name = "enemy_plane_" + n;
				
				RunGameDatas.listAllEnemy.Add( obj );
			}
		}
		
		//飞行物
		if( bCreateEnemy &&!bInCurve )
		{
			fCreateFlyEnemyTime += Time.deltaTime;
		
			if( fCreateFlyEnemyTime >= fCreateFlyEnemyTimeCount )
			{
				
				fCreateFlyEnemyTimeCount = UnityEngine.Random.Range(0.5f,5f - fCreateEnemyAddSPeed);
			
				fCreateFlyEnemyTime = 0;
				
				// n is 0 to 7; flying enemies have no per-stage counter gating them.
				int n = UnityEngine.Random.Range( 0,8 );
				
				GameObject obj = Instantiate( Resources.Load("Prefabs/preEnemy/enemy_fly_"+ n ) ) as GameObject;
				
				obj.GetComponentInChildren<FlyEnemyLogic>().nThisEnemyIndex = n;
				
				obj.name = "enemy_fly_"+n;
				
				/// 刷出来飞的东西,高度是4，，+-7是宽
				obj.transform.position = new Vector3( UnityEngine.Random.Range( -7,7 ),4,0 );
				
				RunGameDatas.listAllEnemy.Add( obj );
				
				RunGameDatas.N_STAGE_FLY_ENEMYS ++;
				
			}
		}

		//水海浪， 
		if( bCreateEnemy &&!bInCurve && RunGameDatas.N_STAGE_WATERUP_STAGEENEMYS <=0 )
		{
			fCreateWaterUpTime += Time.deltaTime;
			
			if( fCreateWaterUpTime >= fCreateWaterUpTimeCount )
			{
				
				RunGameDatas.N_STAGE_WATERUP_STAGEENEMYS ++;

				fCreateWaterUpTimeCount = UnityEngine.Random.Range(3f,10f - fCreateEnemyAddSPeed);
				
				fCreateWaterUpTime = 0;
				
				int n = UnityEngine.Random.Range( 0,4 );

				GameObject obj = Instantiate( Resources.Load("Prefabs/preEnemy/" + RunGameDatas.STR_ENEMY_WATERUP_NAME + n ) ) as GameObject;
				
				obj.transform.position = new Vector3(6.439413f,-0.6434937f,0);
				
				obj.name = RunGameDatas.STR_ENEMY_WATERUP_NAME + n;
				
				RunGameDatas.listAllEnemy.Add( obj );
			}
		}
		
		
		//水波道具
		if( bCreateEnemy &&!bInCurve && RunGameDatas.N_STAGE_WATERITEM_STAGEEMINES <=0 )
		{
			fCreateWaterItemsTime += Time.deltaTime;
			
			if( fCreateWaterItemsTime >= fCreateWaterItemsTimeCount )
			{
				
				RunGameDatas.N_STAGE_WATERITEM_STAGEEMINES ++;
				
				fCreateWaterItemsTimeCount = UnityEngine.Random.Range(3f,15f - fCreateEnemyAddSPeed);
				
				fCreateWaterItemsTime = 0;
				
				int n = UnityEngine.Random.Range( 0,4 );
				
				GameObject obj = Instantiate( Resources.Load("Prefabs/preEnemy/" + RunGameDatas.STR_ENEMY_WATERITEM_NAME + n ) ) as GameObject;
				
				obj.transform.position = new Vector3(6.439413f,-0.6434937f,-0.4f);
				
				obj.name = RunGameDatas.STR_ENEMY_WATERITEM_NAME + n;

				RunGameDatas.listAllEnemy.Add( obj );
			}
		}
		
		//水雷
		if( bCreateEnemy && !bInCurve && RunGameDatas.N_STAGE_WATERDOWN_STAGEENEMYS <=0 && RunGameDatas.STAGE >= 2 )
		{
			fCreateWaterDownTime += Time.deltaTime;
			
			if( fCreateWaterDownTime >= fCreateWaterDownTimeCount )
			{
				
				RunGameDatas.N_STAGE_WATERDOWN_STAGEENEMYS ++;
				
				fCreateWaterDownTimeCount = UnityEngine.Random.Range(8f - fCreateEnemyAddSPeed,25f - fCreateEnemyAddSPeed * 2);
				
				fCreateWaterDownTime = 0;
				
				int n = UnityEngine.Random.Range( 0,4 );

				GameObject obj;
				
				// Range(0,100) gives 0 to 99, so values 0 to 20 (21 in 100) spawn two mines at
				// separate random x positions.
				if( UnityEngine.Random.Range( 0,100 ) <= 20 )
				{
					obj = Instantiate( Resources.Load("Prefabs/preEnemy/" + RunGameDatas.STR_ENEMY_WATERDOWN_NAME + n) ) as GameObject;
					
					obj.transform.position = new Vector3( UnityEngine.Random.Range( -4.129323f,4.325955f ),-4.386279f,obj.transform.position.z );
					
					obj.name = RunGameDatas.STR_ENEMY_WATERDOWN_NAME + n;
					
					obj = Instantiate( Resources.Load("Prefabs/preEnemy/" + RunGameDatas.STR_ENEMY_WATERDOWN_NAME + n) ) as GameObject;
					
					obj.transform.position = new Vector3( UnityEngine.Random.Range( -4.129323f,4.325955f ),-4.386279f,obj.transform.position.z );
					
					obj.name = RunGameDatas.STR_ENEMY_WATERDOWN_NAME + n;
				}
				else
				{
					obj = Instantiate( Resources.Load("Prefabs/preEnemy/" + RunGameDatas.STR_ENEMY_WATERDOWN_NAME + n) ) as GameObject;
					
					obj.transform.position = new Vector3( UnityEngine.Random.Range( -4.129323f,4.325955f ),-4.386279f,obj.transform.position.z );
					
					obj.name = RunGameDatas.STR_ENEMY_WATERDOWN_NAME + n;
				}
			}
		}
		
		
		
		//Items
		if( bCreateEnemy && !bInCurve )
		{
			fCreateItemTime += Time.deltaTime;
			
			if( fCreateItemTime >= fCreateItemTimeCount )
			{
				fCreateItemTime = 0;
				
				fCreateItemTimeCount = UnityEngine.Random.Range(10,25);
				
				 // The same prop_san object is reused for every item drop; it is listed once, even
				 // when it is sent out again before it has gone.
				 RunGameDatas.OBJ_ITEMS.GetComponent<ItemsLogic>().SetMove();

				RunGameDatas.listAllEnemy.Remove( RunGameDatas.OBJ_ITEMS );
				RunGameDatas.listAllEnemy.Add( RunGameDatas.OBJ_ITEMS );
			}
		}
		
	}

	/// 复活方法
	public void Relive()
	{
		// GameObject.Find returns null when no death effect exists, so the .gameObject access
		// throws and the empty catch makes that case a no-op.
		try
		{
			if( GameObject.Find( "Eff_HeroDead(Clone)" ).gameObject != null )
			{
				Destroy( GameObject.Find( "Eff_HeroDead(Clone)" ).gameObject );
			}
		}
		catch( Exception )
		{
			
		}

		//复活后，只显示一颗心
		RunGameDatas.OBJ_HP3.SetActive(false);
		RunGameDatas.OBJ_HP2.SetActive(false);
		RunGameDatas.OBJ_HP1.SetActive(true);
		
		// Health is set to 1 to match the single heart shown above.
		RunGameDatas.RELIVE_COUNT ++;
		RunGameDatas.N_HERO_HEALT = 1;
		RunGameDatas.B_HERO_ISDEAD = false;
		
		
		GameObject.Find( RunGameDatas.STR_GAMEING_HERONAME ).GetComponent<HeroLogic>().HeroSpriteRelive();
		
		Camera.main.gameObject.GetComponent<BlurEffect>().enabled = false;
		Camera.main.gameObject.GetComponent<BlurEffect>().iterations = 0;
		
		obj_Boat.GetComponent<BoatControllor>().bAddBlurEff = true;
		
		// Blur and time scale return to the running state, as in InitGamedatasAndSence.
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Inits the game items.
	/// </summary>
	public void InitGameItems()
	{
		// prop_san carries all six item models; it waits at x 100 until InitEnemy calls its
		// ItemsLogic.SetMove.
		RunGameDatas.OBJ_ITEMS = Instantiate( Resources.Load( "Prefabs/prePorps/prop_san" ) ) as GameObject;
		RunGameDatas.OBJ_ITEMS.transform.position = new Vector3( 100,0,-0.4f );
		
		GameObject obj = Instantiate( Resources.Load( "Prefabs/prePorps/porp_diamonds" ) ) as GameObject;
		RunGameDatas.listItems.Add( obj );
		
		obj = Instantiate( Resources.Load( "Prefabs/prePorps/prop_daodao" ) ) as GameObject;
		RunGameDatas.listItems.Add( obj );
		
		obj = Instantiate( Resources.Load( "Prefabs/prePorps/prop_chongfengqiang" ) ) as GameObject;
		RunGameDatas.listItems.Add( obj );
		
		obj = Instantiate( Resources.Load( "Prefabs/prePorps/prop_sandanqiang" ) ) as GameObject;
		RunGameDatas.listItems.Add( obj );
		
		obj = Instantiate( Resources.Load( "Prefabs/prePorps/prop_penhuoqiang" ) ) as GameObject;
		RunGameDatas.listItems.Add( obj );
		
		obj = Instantiate( Resources.Load( "Prefabs/prePorps/prop_xunzhang" ) ) as GameObject;
		RunGameDatas.listItems.Add( obj );
		
		// Each prop is placed at the carrier's origin, hidden, and stripped of its Rigidbody,
		// CapsuleCollider and ItemOutLogic, so it moves only with prop_san; Instantiate names the
		// diamond copy "porp_diamonds(Clone)", and that name is how it is picked out for
		// DiamondLogic removal.
		for(int i = 0;i<RunGameDatas.listItems.Count;i++)
		{
			RunGameDatas.listItems[i].transform.parent = RunGameDatas.OBJ_ITEMS.transform;
			RunGameDatas.listItems[i].transform.localPosition = new Vector3( 0,0,0 );
			RunGameDatas.listItems[i].SetActive( false );
			Destroy( RunGameDatas.listItems[i].GetComponent<Rigidbody>() );
			Destroy( RunGameDatas.listItems[i].GetComponent<CapsuleCollider>() );
			Destroy( RunGameDatas.listItems[i].GetComponent<ItemOutLogic>() );
			if( RunGameDatas.listItems[i].name == "porp_diamonds(Clone)" )
			{
				Destroy( RunGameDatas.listItems[i].GetComponent<DiamondLogic>() );
			}
		}
	}
	
	/// <summary>
	/// Starts the run: background scrolling on, B_GAMERUN set so FixedUpdate begins its work, and
	/// the play GUI tweened in, 1.2 seconds later when the start-speed item is active. The hero
	/// shows ShowShieldEff when the shield item is held, otherwise ShowBoatBDShield.
	/// </summary>
	public void GameStarGo()
	{
		foreach( BackMove bm in obj_oldBG.GetComponentsInChildren<BackMove>() )
		{
			bm.bMove = true;
		}
		
		RunGameDatas.B_GAMERUN = true;
		
		RunGameDatas.ReloadHeroWeaponPower( RunGameDatas.STR_HERO_INDEX );	//重新换枪
		RunGameDatas.ReloadBoatAndSX( RunGameDatas.STR_BOAT_INDEX );	//刷新武器

		RunGameDatas.OBJ_UI_PLAYGUI.SetActive( true );
		
		RunGameDatas.OBJ_UI_HUDUN = GameObject.Find( "ui_State_Hudun" );
		
		RunGameDatas.GetItemAndSetGamestate();
		
		if( RunGameDatas.B_ITEM_STARTSPEED )
		{
			RunGameDatas.OBJ_UI_PLAYGUI.GetComponent<TweenPosition>().delay = 1.2f;
		}
		
		if( !RunGameDatas.B_ITEM_HUDUN )
		{
			RunGameDatas.OBJ_HERO.GetComponent<HeroLogic>().ShowBoatBDShield();
		}
		else
		{
			RunGameDatas.OBJ_HERO.GetComponent<HeroLogic>().ShowShieldEff();
		}
		
		RunGameDatas.OBJ_UI_PLAYGUI.GetComponent<TweenPosition>().enabled = true;
	}
	
	/// <summary>
	/// Called only on distance ticks, so the timer gains one step's delta per tick rather than
	/// 0.06; with a 0.02 step, "gmt" is saved about every 150 ticks, roughly 9 seconds.
	/// </summary>
	private void SaveMeters( long nMeters )
	{
		fSaveMetersTime += Time.deltaTime;
		
		if( fSaveMetersTime > 3 )
		{
			fSaveMetersTime = 0;
			
			RunGameDatas.SaveGameDatas( "gmt",nMeters.ToString() );
		}
	}

	//fish
	private void RanCreateFish()
	{
		// Fish spawn only in the "stage" state and while N_CREATEFISH_COUNT is below 3, and this
		// method only raises that count. They are not added to listAllEnemy, so they never hold
		// back a stage change; the prefab index is 0 to 5.
		if( RunGameDatas.N_CREATEFISH_COUNT < 3 )
		{
			fCreateFishTime += Time.deltaTime;

			if( fCreateFishTime >= fCreateFishTimeCount )
			{
				fCreateFishTimeCount = UnityEngine.Random.Range( 0.5f,5f );

				fCreateFishTime = 0;

				Instantiate( Resources.Load("Prefabs/preEnemy/enemy_fish_" + UnityEngine.Random.Range( 0,6 ) ) );

				RunGameDatas.N_CREATEFISH_COUNT ++;
			}
		}
	}
}
