using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part for the main scene: the objects that the scripts find, blank placeholder prefabs and art
/// for the paths they load (each with only the components the scripts read), and the contacts and
/// visibility that the engine would deliver.
/// </summary>
public static class MainScene
{
	static GameObject s_prefabs;

	public static GameObject Make(string name, GameObject parent, params Type[] types)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		foreach (Type t in types) go.AddComponent(t);
		return go;
	}

	static readonly Type[] s_button = { typeof(UILogic), typeof(UIButton), typeof(BoxCollider), typeof(UISprite) };

	/// <summary>An NGUI button that UILogic answers, with a label of the given name on it if one is given.</summary>
	static GameObject Button(string name, GameObject parent, string label = null)
	{
		GameObject btn = Make(name, parent, s_button);
		if (label != null) Make(label, btn, typeof(UILabel));
		return btn;
	}

	/// <summary>A prefab under an inactive holder, so nothing in it runs, loadable from the path.</summary>
	public static GameObject Prefab(string path, string tag, params Type[] types)
	{
		GameObject go = Make(path.Substring(path.LastIndexOf('/') + 1), s_prefabs, types);
		go.tag = tag;
		Resources.Register(path, go);
		return go;
	}

	/// <summary>Builds the scene of a fresh launch; the first frame then runs the scripts' Start.</summary>
	public static GameObject Build()
	{
		Host.Reset();
		s_prefabs = new GameObject("prefabs");
		s_prefabs.SetActive(false);
		UnityEngine.Object.DontDestroyOnLoad(s_prefabs);
		RegisterPrefabs();
		Host.Scenes["T2"] = () => Scene();
		return Scene();
	}

	/// <summary>The main scene's objects ("T2"), as a launch and Application.LoadLevel make them.</summary>
	static GameObject Scene()
	{
		GameObject cam = Make("Main Camera", null, typeof(Camera), typeof(BlurEffect), typeof(FastBloom), typeof(TwirlEffect), typeof(SPeedUpCameraEff), typeof(ExitGame), typeof(FingerGestures));
		cam.tag = "MainCamera";
		cam.GetComponent<BlurEffect>().enabled = false;
		cam.GetComponent<FastBloom>().enabled = false;
		cam.GetComponent<TwirlEffect>().enabled = false;
		UICamera.currentCamera = cam.GetComponent<Camera>();

		GameObject run = Make("_GameRunObj", null, typeof(RunGameDatas), typeof(CommonClass), typeof(GameWaterColor), typeof(UIDataSetLogic), typeof(PBItemsClass), typeof(AudioManagerClass), typeof(GameMain));
		// a distinct plain colour for each water and outline colour that GameMain reads
		FieldInfo[] colours = typeof(GameWaterColor).GetFields();
		for (int i = 0; i < colours.Length; i++) colours[i].SetValue(run.GetComponent<GameWaterColor>(), new Color(i / 21f, 1 - i / 21f, 1));

		GameObject root = new GameObject("UI Root");
		root.SetActive(false);
		myTool tool = root.AddComponent<myTool>();
		tool.mainCamera = cam.GetComponent<Camera>();
		tool.uiRoot = root;
		root.transform.localScale = Vector3.one * 0.003125f;	// as NGUI's UIRoot scales it for a screen 640 pixels high
		root.SetActive(true);
		Make("ui_TapGame", root);
		Make("ui_Shop", root);
		Make("ui_MissionPostion", root);
		Button("ui_btn_GameStart", root);
		GameObject exp = Make("ui_sld_Exp", root, typeof(UISlider), typeof(UIExpLogic));
		Make("ui_lbl_UserLevels", exp, typeof(UILabel));
		Make("ui_spr_LevelIcon", exp, typeof(UISprite));
		GameObject loading = Make("TestLoding", root, typeof(UITexture), typeof(TestLoding));
		loading.GetComponent<UITexture>().width = 1136;
		loading.GetComponent<UITexture>().height = 640;
		TestLoding load = loading.GetComponent<TestLoding>();
		load.WaitTime = 1;
		load.fMoveSpeed = 6.25f;
		load.fMinxposAndDelobj = -1136;
		Make("ui_lbl_Tip", loading, typeof(UILabel), typeof(UIShowTip)).GetComponent<UIShowTip>().nTipMax = 9;

		GameObject chuan = Make("chuan", null, typeof(SpriteRenderer), typeof(TransboatLogic));
		chuan.transform.position = new Vector3(-9, 0, 0);
		Make("tiaodan", chuan, typeof(SpriteRenderer), typeof(TweenRotation)).GetComponent<TweenRotation>().enabled = false;
		return run;
	}

	/// <summary>Plays frames until the loading picture has slid away and the scene's buttons answer.</summary>
	public static void Load()
	{
		for (float fEnd = Time.time + 30; GameObject.Find("TestLoding") != null && Time.time < fEnd; ) Host.Step(0.02f);
	}

	/// <summary>Plays frames, each with its contacts and visibility delivered, for the seconds or until done holds.</summary>
	public static void Play(float seconds, Func<bool> done = null)
	{
		for (float fEnd = Time.time + seconds - 1e-4f; (done == null || !done()) && Time.time < fEnd; Deliver()) Host.Step(0.02f);
	}

	/// <summary>
	/// Once the loading picture has gone, clicks start as NGUI would and plays frames until the ferry has
	/// landed and the run has begun.
	/// </summary>
	public static void StartRun()
	{
		Load();
		GameObject.Find("ui_btn_GameStart").SendMessage("OnClick");
		for (float fEnd = Time.time + 30; !RunGameDatas.B_GAMERUN && Time.time < fEnd; ) Host.Step(0.02f);
	}

	static void RegisterPrefabs()
	{
		GameObject gui = Prefab("Prefabs/perGUI/ui_playGUI", "Untagged", typeof(TweenPosition));
		gui.GetComponent<TweenPosition>().from = new Vector3(1000, 0, 0);
		gui.GetComponent<TweenPosition>().enabled = false;
		foreach (string name in new[] { "ui_goupaiNum", "ui_riceNum", "ui_zidanNum", "ui_lbl_findfish" })
			Make(name, gui, typeof(UILabel));
		foreach (string name in new[] { "ui_weaponmask", "ui_Hero_0", "ui_HP1", "ui_HP2", "ui_HP3", "ui_findDiamond" })
			Make(name, gui, typeof(UISprite));
		Make("ui_HeroHead_Icon", gui, typeof(UISprite), typeof(UIHeroHeadicoChange));
		Button("ui_gamepause", gui);
		Make("ui_spr_fishToHealt", gui, typeof(UISprite), typeof(TweenScale)).GetComponent<TweenScale>().enabled = false;
		foreach (string name in new[] { "ui_State_Hudun", "ui_State_Doublegoupai", "ui_State_Attspeenup", "ui_State_powerUp", "ui_State_chongci", "ui_State_citie" })
			Make("ui_lbl_StateTime", Make(name, gui, typeof(UISprite), typeof(UIAlpha)), typeof(UILabel));

		Prefab("Prefabs/preGameRun/gameStart", "Untagged");
		Prefab("Prefabs/perGUI/ui_lbl_TapGame", "Untagged", typeof(UILabel), typeof(GameStart));
		Prefab("Prefabs/perGUI/ui_btn_showshop", "Untagged", s_button);
		Prefab("Prefabs/perGUI/ui_btn_Mission", "Untagged", s_button);

		GameObject buy = Prefab("Prefabs/perGUI/ui_BuyWeapon", "Untagged", typeof(UILogic));
		foreach (string weapon in new[] { "ui_chongfengqiangLeve_", "ui_sandanqiangLevel_", "ui_penhuoqiLevel_", "ui_daodanLevel_" })
			for (int i = 0; i < 5; i++) Make(weapon + i, buy, typeof(UISprite));
		foreach (string name in new[] { "ui_btn_chongfengqiang", "ui_btn_sandanqiang", "ui_btn_daodan", "ui_btn_penhuoqi" })
			Button(name, buy);
		Make("ui_spr_SkillBar", buy, typeof(UISprite), typeof(SkillLogic));

		Background("Prefabs/preLevelBG/MainLevel");
		Background("Prefabs/preLevelBG/LevelCave");
		for (int i = 0; i < 8; i++) Background("Prefabs/preLevelBG/LevelBG_" + i);

		GameObject water = Prefab("Prefabs/preWaters/WaterStage_Start", "Waters", typeof(MeshRenderer), typeof(MeshFilter), typeof(WaveMesh), typeof(MeshCollider), typeof(autoUPCollider));
		water.GetComponent<MeshFilter>().mesh = new Mesh();
		water.GetComponent<MeshRenderer>().materials = new[] { new Material(), new Material() };
		water.GetComponent<WaveMesh>().waveCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.375f, 0.05f), new Keyframe(0.75f, 0.1f), new Keyframe(1.125f, 0.05f), new Keyframe(1.5f, 0));

		Prefab("Prefabs/preBoats/SetGroundState_Obj", "Untagged", typeof(BoxCollider), typeof(JumpInwaterCheck));
		for (int i = 0; i < 6; i++)
		{
			GameObject boat = Prefab("Prefabs/preBoats/Boat_" + i, "Untagged", typeof(BoatControllor));
			GameObject body = Make("obj_Boat", boat, typeof(SpriteRenderer), typeof(Animation), typeof(Animator), typeof(SphereCollider), typeof(CapsuleCollider), typeof(Rigidbody), typeof(BoatLogic), typeof(BoatClips));
			body.tag = "Player";
			body.GetComponent<Rigidbody>().isKinematic = true;
			body.GetComponent<CapsuleCollider>().center = new Vector3(0, -0.3f, 0);
			Make("obj_HeroPostion", body);
			GameObject hero = Make("Hero_" + i, Prefab("Prefabs/preHeros/Hero_" + i + "_" + i, "Untagged"), typeof(SpriteRenderer), typeof(Animator), typeof(HeroLogic));
			Make("FirePostion", hero).transform.localPosition = new Vector3(0.3f, 0.3f, 0);
			Resources.Register("Textrues/Heros/Hero_" + i, Sprites("Hero_" + i, 40));
			Resources.Register("Textrues/Boats/boat_" + i, Sprites("boat_" + i, 2));
		}

		foreach (string bullet in new[] { "Bullet_Hero_gun", "Bullet_Hero_1_gun", "Bullet_Hero_2_gun", "Bullet_Hero_3_gun", "Bullet_Hero_4_gun", "Bullet_Hero_5_gun", "Bullet_Hero_chongfengqiang" })
			Make("bullet", Prefab("Prefabs/perBullets/" + bullet, "Untagged", typeof(BulletParentLogic)), typeof(BulletLogic), typeof(BoxCollider)).tag = "HeroBullet";
		foreach (string bullet in new[] { "sandanqiang", "penhuoqi" })
			Make(bullet, Prefab("Prefabs/perBullets/Bullet_Hero_" + bullet, "Untagged", typeof(BulletParentLogic)), typeof(BulletLogic), typeof(BoxCollider), typeof(ClipMove)).tag = "HeroBullet";
		Make("daodan", Prefab("Prefabs/perBullets/Bullet_Hero_daodan", "Untagged", typeof(DaoDanBulletLogic)), typeof(BoxCollider)).tag = "HeroBullet";
		List<GameObject> shots = new List<GameObject>();
		foreach (string bullet in new[] { "EnemyBullet_fly_0", "EnemyBullet_fly_1" })
			shots.Add(Make("bullet", Prefab("Prefabs/perBullets/" + bullet, "EnemyBullet"), typeof(EnemyBulletLogic), typeof(BoxCollider)));
		for (int i = 0; i < 4; i++)
			shots.Add(Prefab("Prefabs/perBullets/EnemyBullet_plane_" + i, "EnemyBullet", typeof(PlaneBUlletLogic), typeof(Rigidbody), typeof(BoxCollider)));
		GameObject bottle = Make("Ranshaoping", Prefab("Prefabs/perBullets/EnemyBullet_Waterup_0", "EnemyBullet", typeof(WaterupBulletLogicSP)), typeof(EnemyBulletLogic), typeof(Rigidbody), typeof(BoxCollider));
		bottle.GetComponent<Rigidbody>().useGravity = false;
		shots.Add(bottle);
		shots.Add(Prefab("Prefabs/perBullets/EnemyBullet_Waterdown_0", "EnemyBullet", typeof(WaterDownBulletLogic), typeof(BoxCollider)));
		foreach (GameObject shot in shots)
		{
			shot.tag = "EnemyBullet";
			shot.GetComponent<Collider>().isTrigger = true;
		}

		for (int i = 0; i < 8; i++)
		{
			GameObject fly = Make("enemy_fly_" + i, Prefab("Prefabs/preEnemy/enemy_fly_" + i, "Enemy"), typeof(SpriteRenderer), typeof(CheckEnemyCansee), typeof(BoxCollider), typeof(FlyEnemyLogic));
			fly.tag = "Enemy";
			Make("obj_enemyfirePos", fly);
			for (int n = 0; n < 4; n++) Resources.Register("Textrues/Enemys/enemy_fly/enemy_fly_" + i + "_" + n, new Sprite { name = "enemy_fly_" + i + "_" + n });
		}
		for (int i = 0; i < 4; i++)
		{
			Make("plane", Prefab("Prefabs/preEnemy/enemy_plane_" + i, "Enemy"), typeof(SpriteRenderer), typeof(CheckEnemyCansee), typeof(BoxCollider), typeof(PlaneEnemyLogic)).tag = "Enemy";
			Prefab("Prefabs/preEnemy/enemy_waterup_" + i, "Enemy", typeof(SpriteRenderer), typeof(Animator), typeof(CheckEnemyCansee), typeof(BoxCollider), typeof(WaterupEnemyLogic));
			Prefab("Prefabs/preEnemy/enemy_waterItem_" + i, "EnemyBullet", typeof(SpriteRenderer), typeof(CheckEnemyCansee), typeof(CapsuleCollider), typeof(EnemyMineLogic));
			Prefab("Prefabs/preEnemy/enemy_waterdown_" + i, "Enemy", typeof(SpriteRenderer), typeof(WaterDownEnemyLogic)).transform.position = new Vector3(0, -4.4f, 0);
		}
		for (int i = 0; i < 6; i++)
			Make("fish", Prefab("Prefabs/preEnemy/enemy_fish_" + i, "Untagged"), typeof(SpriteRenderer), typeof(BoxCollider), typeof(FishLogic));

		Prefab("Prefabs/prePorps/prop_san", "Enemy", typeof(SpriteRenderer), typeof(CheckEnemyCansee), typeof(BoxCollider), typeof(ItemsLogic));
		Prefab("Prefabs/prePorps/prop_goupai", "Prop", typeof(SpriteRenderer), typeof(Rigidbody), typeof(CapsuleCollider), typeof(GoupaiLogic));
		Prefab("Prefabs/prePorps/porp_diamonds", "Prop", typeof(SpriteRenderer), typeof(Rigidbody), typeof(CapsuleCollider), typeof(ItemOutLogic), typeof(DiamondLogic));
		foreach (string prop in new[] { "prop_daodao", "prop_chongfengqiang", "prop_sandanqiang", "prop_penhuoqiang", "prop_xunzhang" })
			Prefab("Prefabs/prePorps/" + prop, "Prop", typeof(SpriteRenderer), typeof(Rigidbody), typeof(CapsuleCollider), typeof(ItemOutLogic));
		foreach (string icon in new[] { "ui_Bullet_Hero_chongfengqiang", "ui_Bullet_Hero_sandanqiang", "ui_Bullet_Hero_daodan", "ui_Bullet_Hero_penhuoqiang" })
			Prefab("Prefabs/perGUI/" + icon, "Untagged", typeof(UISprite));

		GameObject dun = Prefab("Prefabs/preEffects/Eff_HeroDun", "Untagged");
		Make("guangquan", dun, typeof(ParticleSystem));
		Make("xuanzhuan", dun, typeof(ParticleSystem));
		Make("burst", Prefab("Prefabs/preEffects/Eff_Gunburst", "Untagged"), typeof(Animator));
		foreach (string eff in new[] { "Eff_EnemyDeadBomb", "Eff_HeroSpeedUP", "Eff_Gold_Trail", "Eff_shuiwen", "Eff_EnemyBullet_Waterup_0" })
			Prefab("Prefabs/preEffects/" + eff, "Untagged");
		// The effects that the scripts leave remove themselves once their particles have ended.
		foreach (string eff in new[] { "Eff_HeroDun1", "Eff_HeroDanKe", "Eff_HeroDead", "Eff_HeroReLife", "Eff_WaterJump", "Eff_WaterSplash", "Eff_Gold_Collide", "Eff_FindFish", "Eff_XunzangGoupai", "Eff_NGUI_weaponUp" })
			Ends(Prefab("Prefabs/preEffects/" + eff, "Untagged", typeof(ParticleSystem), typeof(particleSingleClear)), 1);
		GameObject blood = Prefab("Prefabs/preEffects/Eff_FlyDeadBoold", "Untagged", typeof(particleClear));
		Ends(Make("blood", blood, typeof(ParticleSystem)), 1);
		Ends(Make("smoke", blood, typeof(ParticleSystem)), 2);
		// The wake loops until BoatControllor ends it, then goes.
		Make("trail", Prefab("Prefabs/preEffects/Eff_WaterTailing", "Untagged", typeof(particleClear)), typeof(ParticleSystem));
		Prefab("Prefabs/perGUI/ui_lbl_ByWpNoGold", "Untagged", typeof(UILabel));
		Prefab("Prefabs/perGUI/ui_tex_FingDiamond", "Untagged", typeof(UITexture));
		Prefab("Prefabs/PerGUI/ui_eff_beHitSence", "Untagged", typeof(UISprite), typeof(AnmOveAndDelobj), typeof(FlashClip));
		RegisterScreens();
	}

	/// <summary>The menus and screens that the scene's buttons, a death and the end of a run load.</summary>
	static void RegisterScreens()
	{
		GameObject shop = Prefab("Prefabs/PerGUI/ui_emnu_shop", "Untagged", typeof(UILogic));
		Make("ui_label_goldNum", shop, typeof(UILabel), typeof(UILogic));
		Make("ui_label_baoshiNum", shop, typeof(UILabel), typeof(UILogic));
		Make("ui_lbl_shopBIglevel", shop, typeof(UILabel));
		Make("ui_spr_ShopBigLevel", shop, typeof(UISprite), typeof(UILevelSpriteLogic), typeof(TweenScale));
		Make("ui_spr_SPHeroWeaponIco", shop, typeof(UISprite));
		foreach (string name in new[] { "ui_btn_ShopBack", "ui_heroTab", "ui_boatTab", "ui_Bullettab", "ui_PorpTab", "ui_Btn_goupaiShop", "ui_Btn_baoshiShop" })
			Button(name, shop);
		for (int i = 0; i < 10; i++)
		{
			int n = i < 4 ? i : i - 4;
			UILevelLockLogic slot = Make((i < 4 ? "ui_heroSlot_" : "ui_boatSlot_") + n, shop, typeof(UILevelLockLogic)).GetComponent<UILevelLockLogic>();
			slot.bIsHero = i < 4;
			slot.HeroOrBoatIndex = n;
			slot.nUnLockLevel = n * 3;
			Make((i < 4 ? "ui _btn_chooseHero_" : "ui _btn_chooseBoat_") + n, slot.gameObject);
		}
		foreach (string weapon in new[] { "gunShouqiang", "chongfengqiang", "sandanqiang", "penhuoqi", "daodan" })
		{
			for (int i = 0; i < 5; i++) Make((weapon == "chongfengqiang" ? "ui_chongfengqiangLeve_" : "ui_" + weapon + "Level_") + i, shop, typeof(UISprite));
			Button("ui_btn_" + weapon + "LevelUp", shop, "ui_Label_" + (weapon == "gunShouqiang" ? "gun" : weapon) + "LevelUpNum");
		}
		string[] props = { "ui_btn_buyDoubleGoupai", "ui_btn_buyChongci", "ui_btn_CiTie", "ui_btn_HuDun", "ui_btn_PowerUp", "ui_btn_AttSpeedUp" };
		string[] counts = { "ui_DoubleGoupaiNum", "ui_ChongCiNum", "ui_CiTieNum", "ui_HuDunNum", "ui_PowerUpNum", "ui_AttSpeedUpNum" };
		for (int i = 0; i < 6; i++)
		{
			Button(props[i], shop, "lbl").GetComponentInChildren<UILabel>().text = (100 * (i + 1)).ToString();
			Make(counts[i], shop, typeof(UILabel));
		}
		Button("ui_btn_EXPUp", shop, "ui_Label_EXPUpPrice");
		foreach (string slotButton in new[] { "ui_btn_useingHero", "ui_btn_haveHero", "ui_btn_buyHero" })
			Make("lbl", Prefab("Prefabs/perGUI/" + slotButton, "Untagged", s_button), typeof(UILabel));
		Prefab("Prefabs/perGUI/ui_WeaponUp_eff", "Untagged");
		GameObject lockBg = Make("ui_lockBg", Prefab("Prefabs/perGUI/ui_Lock", "Untagged"));
		Make("ui_UNLockLevelNum", lockBg, typeof(UILabel));
		Button("ui_Btn_UnLock", lockBg);

		GameObject goupai = Prefab("Prefabs/PerGUI/ui_goupaiShop", "Untagged");
		GameObject baoshi = Prefab("Prefabs/PerGUI/ui_baoshiShop", "Untagged");
		Make("ui_label_goldNum", goupai, typeof(UILabel), typeof(UILogic));
		foreach (GameObject sub in new[] { goupai, baoshi })
		{
			Make("ui_label_baoshiNum", sub, typeof(UILabel), typeof(UILogic));
			for (int i = 0; i < 4; i++) Button((sub == goupai ? "ui_btn_Buygoupai_" : "ui_btn_Buybaoshi_") + i, sub);
		}
		Button("ui_btn_GoupaiShopclose", goupai);
		Button("ui_btn_BaoshiShopclose", baoshi);

		GameObject pause = Prefab("Prefabs/PerGUI/ui_menu_Pause", "Untagged");
		for (int i = 1; i <= 3; i++) Make("ui_mission_" + i + "_Label", pause, typeof(UILabel));
		Button("ui_btn_continueGame", pause);
		Button("ui_btn_backBase", pause);
		GameObject exit = Make("ui_exitBg", Prefab("Prefabs/perGUI/ui_ExitGame", "Untagged"));
		Button("ui_exitgameClose", exit);
		Button("ui_btn_exitGame", exit);

		GameObject dead = Prefab("Prefabs/perGUI/ui_emnu_HeroDead", "Untagged");
		Button("ui_Btn_reLife", dead);
		Make("ui_lbl_NoDiamonds", dead, typeof(UILabel)).GetComponent<UILabel>().alpha = 0;
		Make("ui_lbl_ReLiveTime", dead, typeof(UILabel), typeof(UIReLiveTimeCount));
		GameObject over = Prefab("Prefabs/perGUI/ui_emnu_GameOver", "Untagged", typeof(UILogic), typeof(TweenPosition));
		foreach (string name in new[] { "ui_lbl_thismeters", "ui_lbl_allmeterscount", "ui_lbl_findgoupais", "ui_lbl_killenemys" })
			Make(name, over, typeof(UILabel), typeof(UILogic));
		Button("ui_btn_backMainSence", over);
		Button("ui_btn_BackMainMenu", over);
		Missions(Make("ui_menu_Mission", over, typeof(UILogic)));
		GameObject bar = Make("ui_sld_GameOverExp", over, typeof(UISlider), typeof(UIGameoverUplevelLogic));
		Make("ui_sld_LevelSpr", bar, typeof(UISprite), typeof(TweenScale)).GetComponent<TweenScale>().enabled = false;

		GameObject menu = Prefab("Prefabs/perGUI/ui_menu_Mission", "Untagged", typeof(UILogic));
		Missions(menu);
		foreach (string name in new[] { "ui_btn_missionClean_1", "ui_btn_missionClean_2", "ui_btn_missionClean_3", "ui_btn_MissionClose" })
			Button(name, menu);
		GameObject clean = Prefab("Prefabs/perGUI/ui_Btn_MissionClean", "Untagged");
		Button("ui_btn_MissionPay", clean);
		Button("ui_btn_MissionPayCancel", clean);
		Prefab("Prefabs/perGUI/ui_missionfinish_eff", "Untagged", typeof(UISprite), typeof(TweenScale), typeof(TweenAlpha), typeof(UIShowMissionFinishEff));
		Prefab("Prefabs/perGUI/ui_lbl_MisEndGold", "Untagged", typeof(UILabel));
	}

	static void Missions(GameObject parent)
	{
		for (int i = 1; i <= 3; i++)
		{
			GameObject mission = Make("Mission_" + i, parent);
			mission.transform.localPosition = new Vector3(0, 100 - 100 * i, 0);
			Make("ui_mission_" + i + "_Label", mission, typeof(UILabel));
			Make("ui_mission_" + i + "_Icon", mission, typeof(UISprite));
		}
	}

	/// <summary>The clip of the shotgun's and flamethrower's prefabs: the shot moves along its own right.</summary>
	class ClipMove : MonoBehaviour
	{
		void Update () { transform.Translate(Vector3.right * 15 * Time.deltaTime); }
	}

	/// <summary>
	/// The boat's clips on obj_Boat: the idle clip's SetBoatToWalk sets it on the water as it appears; "jump"
	/// lifts it and brings it back down to the water over the clip's length; "inWaterDown" takes it under the
	/// water, where the fish swim, and back up, with the clip's events SetBoatToInwater at the bottom and
	/// SetBoatToWalk back at the surface. A stopped jump comes down.
	/// </summary>
	class BoatClips : MonoBehaviour
	{
		bool m_bUnder;

		void Start () { SendMessage("SetBoatToWalk"); }

		void LateUpdate ()
		{
			Animation anim = GetComponent<Animation>();
			AnimationState jump = anim["jump"], dive = anim["inWaterDown"];
			float y = Math.Max(transform.localPosition.y - 5 * Time.deltaTime, 0);
			if (anim.IsPlaying("jump")) y = 1.5f * (float)Math.Sin(Math.PI * jump.time / jump.length);
			else if (anim.IsPlaying("inWaterDown"))
			{
				y = -1.9f * (float)Math.Sin(Math.PI * dive.time / dive.length);
				if (!m_bUnder && dive.time >= dive.length / 2)
				{
					m_bUnder = true;
					SendMessage("SetBoatToInwater");
				}
			}
			else if (m_bUnder)
			{
				m_bUnder = false;
				SendMessage("SetBoatToWalk");
			}
			transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
		}
	}

	/// <summary>The hit flash's clip: it plays once as the flash appears, and its event DelThisObj comes at its end.</summary>
	class FlashClip : MonoBehaviour
	{
		const float LENGTH = 0.5f;
		float m_fStart;

		void Start () { m_fStart = Time.time; }

		void Update ()
		{
			if (Time.time - m_fStart >= LENGTH) SendMessage("DelThisObj");
		}
	}

	static void Background(string path)
	{
		GameObject bg = Prefab(path, "Untagged");
		foreach (string layer in new[] { "BackLayer_0", "BackLayer_1", "Foreground" })
		{
			GameObject part = Make(layer, bg, typeof(SpriteRenderer), typeof(BackMove));
			part.GetComponent<SpriteRenderer>().sortingLayerName = layer;
			part.GetComponent<BackMove>().speed = 1;
			part.GetComponent<BackMove>().minPositionX = -20;
			part.GetComponent<BackMove>().terPositionX = 20;
		}
		Make("head", bg, typeof(SpriteRenderer), typeof(BGHeadSlow));
	}

	/// <summary>A particle system that plays once and has ended the given seconds after it starts.</summary>
	static void Ends(GameObject go, float seconds)
	{
		ParticleSystem ps = go.GetComponent<ParticleSystem>();
		ps.loop = false;
		ps.duration = ps.startLifetime = seconds / 2;
	}

	static Sprite[] Sprites(string name, int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++) sprites[i] = new Sprite { name = name + "_" + i };
		return sprites;
	}

	/// <summary>
	/// What the engine's renderer and physics would tell the scripts this frame: an object with a
	/// CheckEnemyCansee is seen while it is on screen, and a hero bullet, a pickup, a fish or an enemy shot
	/// whose collider comes within reach (in the plane of play) of an enemy's or of the boat's touches it: a
	/// trigger by OnTriggerEnter on both, an enemy's solid body (a mine) by OnCollisionEnter on the boat.
	/// Then the water's contacts.
	/// </summary>
	public static void Deliver()
	{
		foreach (CheckEnemyCansee seen in AllOf<CheckEnemyCansee>())
		{
			Vector3 p = seen.transform.position;
			bool bOnScreen = Mathf.Abs(p.x) < 7 && Mathf.Abs(p.y) < 4.5f;
			if (bOnScreen != seen.isRendering) seen.SendMessage(bOnScreen ? "OnBecameVisible" : "OnBecameInvisible");
		}
		List<Collider> colliders = AllOf<Collider>();
		foreach (Collider a in colliders)
		{
			if (!(a.tag == "HeroBullet" || a.tag == "Prop" || a.tag == "EnemyBullet" || a.GetComponent<FishLogic>() != null) || !a || !a.enabled) continue;
			foreach (Collider b in colliders)
			{
				bool bHit = a.tag == "HeroBullet" ? b.GetComponentInParent<CheckEnemyCansee>() != null : b.tag == "Player";
				Vector3 d = a.transform.position + a.center - b.transform.position - b.center;
				if (!bHit || !b || !a || new Vector3(d.x, d.y, 0).magnitude > 0.5f) continue;
				bool bSolid = a.tag == "EnemyBullet" && !a.isTrigger;
				if (!bSolid)
				{
					b.SendMessage("OnTriggerEnter", a);
					a.SendMessage("OnTriggerEnter", b);
				}
				if (a.tag == "Prop" || bSolid) b.SendMessage("OnCollisionEnter", new Collision(a));
				break;
			}
		}
		Water(colliders);
	}

	static Dictionary<GameObject, float> s_dictLastY = new Dictionary<GameObject, float>();

	/// <summary>
	/// The water's surface is at the water's height: a falling body (with gravity, not kinematic) that reaches
	/// it comes to rest on it, and what has come down to it or through it since the last delivery touches it
	/// once, by OnTriggerEnter and OnCollisionEnter with the contact point.
	/// </summary>
	static void Water(List<Collider> colliders)
	{
		Collider water = colliders.Find(c => c.tag == "Waters");
		Dictionary<GameObject, float> last = s_dictLastY;
		s_dictLastY = new Dictionary<GameObject, float>();
		if (water == null) return;
		float fSurface = water.transform.position.y;
		foreach (Collider c in colliders)
		{
			GameObject go = c.gameObject;
			if (c == water || s_dictLastY.ContainsKey(go)) continue;
			Vector3 p = go.transform.position;
			Rigidbody body = go.GetComponent<Rigidbody>();
			if (body != null && body.useGravity && !body.isKinematic && body.velocity.y <= 0 && p.y < fSurface)
			{
				go.transform.position = p = new Vector3(p.x, fSurface, p.z);
				body.velocity = Vector3.zero;
			}
			float fLastY;
			if (last.TryGetValue(go, out fLastY) && fLastY > fSurface && p.y <= fSurface)
			{
				go.SendMessage("OnTriggerEnter", water);
				go.SendMessage("OnCollisionEnter", new Collision(water, new ContactPoint(p)));
			}
			s_dictLastY[go] = p.y;
		}
	}

	static T GetComponentInParent<T>(this Component c) where T : Component
	{
		for (Transform t = c.transform; t != null; t = t.parent)
			if (t.GetComponent<T>() != null) return t.GetComponent<T>();
		return null;
	}

	public static List<T> AllOf<T>() where T : Component { return new List<T>(UnityEngine.Object.FindObjectsOfType<T>()); }

	/// <summary>How many active objects bear the name.</summary>
	public static int Count(string name) { return AllOf<Transform>().FindAll(t => t.name == name).Count; }
}
