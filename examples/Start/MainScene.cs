using System;
using System.Collections.Generic;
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
		RegisterPrefabs();

		GameObject cam = Make("Main Camera", null, typeof(Camera), typeof(BlurEffect), typeof(FastBloom), typeof(TwirlEffect), typeof(SPeedUpCameraEff), typeof(ExitGame), typeof(FingerGestures));
		cam.tag = "MainCamera";
		cam.GetComponent<BlurEffect>().enabled = false;
		cam.GetComponent<FastBloom>().enabled = false;
		cam.GetComponent<TwirlEffect>().enabled = false;
		UICamera.currentCamera = cam.GetComponent<Camera>();

		GameObject run = Make("_GameRunObj", null, typeof(RunGameDatas), typeof(CommonClass), typeof(GameWaterColor), typeof(UIDataSetLogic), typeof(PBItemsClass), typeof(AudioManagerClass), typeof(GameMain));

		GameObject root = new GameObject("UI Root");
		root.SetActive(false);
		myTool tool = root.AddComponent<myTool>();
		tool.mainCamera = cam.GetComponent<Camera>();
		tool.uiRoot = root;
		root.SetActive(true);
		Make("ui_TapGame", root);
		Make("ui_Shop", root);
		Make("ui_MissionPostion", root);
		Make("ui_btn_GameStart", root, typeof(UILogic), typeof(UIButton), typeof(BoxCollider));
		GameObject exp = Make("ui_sld_Exp", root, typeof(UISlider), typeof(UIExpLogic));
		Make("ui_lbl_UserLevels", exp, typeof(UILabel));
		Make("ui_spr_LevelIcon", exp, typeof(UISprite));

		GameObject chuan = Make("chuan", null, typeof(SpriteRenderer), typeof(TransboatLogic));
		chuan.transform.position = new Vector3(-9, 0, 0);
		Make("tiaodan", chuan, typeof(SpriteRenderer), typeof(TweenRotation)).GetComponent<TweenRotation>().enabled = false;
		return run;
	}

	/// <summary>
	/// Clicks start as NGUI would and plays frames until the ferry has landed and the run has begun, then
	/// delivers the boat's idle-clip event (SetBoatToWalk), which sets it on the water.
	/// </summary>
	public static void StartRun()
	{
		GameObject.Find("ui_btn_GameStart").SendMessage("OnClick");
		while (!RunGameDatas.B_GAMERUN && Time.time < 30) Host.Step(0.02f);
		GameObject.Find("obj_Boat").SendMessage("SetBoatToWalk");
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
		Make("ui_gamepause", gui, typeof(UILogic), typeof(UIButton), typeof(BoxCollider));
		Make("ui_spr_fishToHealt", gui, typeof(UISprite), typeof(TweenScale)).GetComponent<TweenScale>().enabled = false;
		foreach (string name in new[] { "ui_State_Hudun", "ui_State_Doublegoupai", "ui_State_Attspeenup", "ui_State_powerUp", "ui_State_chongci", "ui_State_citie" })
			Make("ui_lbl_StateTime", Make(name, gui, typeof(UISprite), typeof(UIAlpha)), typeof(UILabel));

		Prefab("Prefabs/preGameRun/gameStart", "Untagged");
		Prefab("Prefabs/perGUI/ui_lbl_TapGame", "Untagged", typeof(UILabel), typeof(GameStart));
		Prefab("Prefabs/perGUI/ui_btn_showshop", "Untagged", typeof(UILogic), typeof(UIButton), typeof(BoxCollider));
		Prefab("Prefabs/perGUI/ui_btn_Mission", "Untagged", typeof(UILogic), typeof(UIButton), typeof(BoxCollider));

		GameObject buy = Prefab("Prefabs/perGUI/ui_BuyWeapon", "Untagged", typeof(UILogic));
		foreach (string weapon in new[] { "ui_chongfengqiangLeve_", "ui_sandanqiangLevel_", "ui_penhuoqiLevel_", "ui_daodanLevel_" })
			for (int i = 0; i < 5; i++) Make(weapon + i, buy, typeof(UISprite));
		foreach (string name in new[] { "ui_btn_chongfengqiang", "ui_btn_sandanqiang", "ui_btn_daodan", "ui_btn_penhuoqi" })
			Make(name, buy, typeof(UILogic), typeof(UIButton), typeof(BoxCollider));
		Make("ui_spr_SkillBar", buy, typeof(UISprite), typeof(SkillLogic));

		Background("Prefabs/preLevelBG/MainLevel");
		Background("Prefabs/preLevelBG/LevelCave");
		for (int i = 0; i < 8; i++) Background("Prefabs/preLevelBG/LevelBG_" + i);

		GameObject water = Prefab("Prefabs/preWaters/WaterStage_Start", "Waters", typeof(MeshRenderer), typeof(MeshFilter), typeof(WaveMesh), typeof(BoxCollider));
		water.GetComponent<MeshRenderer>().materials = new[] { new Material(), new Material() };
		water.GetComponent<WaveMesh>().waveCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.375f, 0.05f), new Keyframe(0.75f, 0.1f), new Keyframe(1.125f, 0.05f), new Keyframe(1.5f, 0));

		Prefab("Prefabs/preBoats/SetGroundState_Obj", "Untagged", typeof(BoxCollider), typeof(JumpInwaterCheck));
		for (int i = 0; i < 6; i++)
		{
			GameObject boat = Prefab("Prefabs/preBoats/Boat_" + i, "Untagged", typeof(BoatControllor));
			GameObject body = Make("obj_Boat", boat, typeof(SpriteRenderer), typeof(Animation), typeof(Animator), typeof(SphereCollider), typeof(CapsuleCollider), typeof(Rigidbody), typeof(BoatLogic));
			body.tag = "Player";
			Make("obj_HeroPostion", body);
			GameObject hero = Make("Hero_" + i, Prefab("Prefabs/preHeros/Hero_" + i + "_" + i, "Untagged"), typeof(SpriteRenderer), typeof(Animator), typeof(HeroLogic));
			Make("FirePostion", hero).transform.localPosition = new Vector3(0.3f, 0.3f, 0);
			Resources.Register("Textrues/Heros/Hero_" + i, Sprites("Hero_" + i, 40));
			Resources.Register("Textrues/Boats/boat_" + i, Sprites("boat_" + i, 2));
		}

		foreach (string bullet in new[] { "Bullet_Hero_gun", "Bullet_Hero_1_gun", "Bullet_Hero_2_gun", "Bullet_Hero_3_gun", "Bullet_Hero_4_gun", "Bullet_Hero_5_gun", "Bullet_Hero_chongfengqiang", "Bullet_Hero_sandanqiang", "Bullet_Hero_penhuoqi" })
			Make("bullet", Prefab("Prefabs/perBullets/" + bullet, "Untagged", typeof(BulletParentLogic)), typeof(BulletLogic), typeof(BoxCollider)).tag = "HeroBullet";
		Make("daodan", Prefab("Prefabs/perBullets/Bullet_Hero_daodan", "Untagged", typeof(DaoDanBulletLogic)), typeof(BoxCollider)).tag = "HeroBullet";
		foreach (string bullet in new[] { "EnemyBullet_fly_0", "EnemyBullet_fly_1" })
			Make("bullet", Prefab("Prefabs/perBullets/" + bullet, "EnemyBullet"), typeof(EnemyBulletLogic), typeof(BoxCollider)).tag = "EnemyBullet";
		for (int i = 0; i < 4; i++)
			Prefab("Prefabs/perBullets/EnemyBullet_plane_" + i, "EnemyBullet", typeof(PlaneBUlletLogic), typeof(Rigidbody), typeof(BoxCollider));
		Make("Ranshaoping", Prefab("Prefabs/perBullets/EnemyBullet_Waterup_0", "EnemyBullet", typeof(WaterupBulletLogicSP)), typeof(EnemyBulletLogic), typeof(Rigidbody), typeof(BoxCollider)).tag = "EnemyBullet";
		Prefab("Prefabs/perBullets/EnemyBullet_Waterdown_0", "EnemyBullet", typeof(WaterDownBulletLogic), typeof(BoxCollider));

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
		foreach (string eff in new[] { "Eff_HeroDun1", "Eff_EnemyDeadBomb", "Eff_FlyDeadBoold", "Eff_HeroDanKe", "Eff_HeroDead", "Eff_HeroReLife", "Eff_HeroSpeedUP", "Eff_WaterJump", "Eff_WaterSplash", "Eff_Gold_Collide", "Eff_Gold_Trail", "Eff_FindFish", "Eff_XunzangGoupai", "Eff_shuiwen", "Eff_EnemyBullet_Waterup_0", "Eff_NGUI_weaponUp" })
			Prefab("Prefabs/preEffects/" + eff, "Untagged");
		Make("trail", Prefab("Prefabs/preEffects/Eff_WaterTailing", "Untagged"), typeof(ParticleSystem));
		Prefab("Prefabs/perGUI/ui_lbl_ByWpNoGold", "Untagged", typeof(UILabel));
		Prefab("Prefabs/perGUI/ui_tex_FingDiamond", "Untagged", typeof(UITexture));
		Prefab("Prefabs/PerGUI/ui_eff_beHitSence", "Untagged", typeof(UISprite));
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

	static Sprite[] Sprites(string name, int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++) sprites[i] = new Sprite { name = name + "_" + i };
		return sprites;
	}

	/// <summary>
	/// What the engine's renderer and physics would tell the scripts this frame: an object with a
	/// CheckEnemyCansee is seen while it is on screen, and a hero bullet or a pickup that comes within reach
	/// of an enemy or of the boat touches it.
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
			if (!(a.tag == "HeroBullet" || a.tag == "Prop") || !a || !a.enabled) continue;
			foreach (Collider b in colliders)
			{
				bool bHit = a.tag == "HeroBullet" ? b.GetComponentInParent<CheckEnemyCansee>() != null : b.tag == "Player";
				if (!bHit || !b || !a || Vector3.Distance(a.transform.position, b.transform.position) > 0.5f) continue;
				b.SendMessage("OnTriggerEnter", a);
				a.SendMessage("OnTriggerEnter", b);
				if (a.tag == "Prop") b.SendMessage("OnCollisionEnter", new Collision(a));
				break;
			}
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
