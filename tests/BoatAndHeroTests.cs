/*
 * xUnit tests that play the boat runner frame by frame on the stub host and check the game's own
 * counters, boat states and labels. StartRun resets the save, seeds Random, writes the hero, boat
 * and item keys, builds the scene and clicks start. Every test begins with it, because
 * RunGameDatas, PlayerPrefs and the host are static and shared. Input reaches the game through
 * Finger, enemies through Target or prefab copies, and contacts through MainScene.Deliver or
 * through OnTriggerEnter and OnCollisionEnter sent by hand. Shots and StepUntil follow the hero's
 * fire as frames pass, and most tests end by requiring Host.Errors to have stayed empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BoatAndHeroTests
{
	/// <summary>
	/// The six stored items; given two of each, a launch must leave one of each, as the start-speed
	/// test checks.
	/// </summary>
	static readonly string[] s_arrItems = { RunGameDatas.USERDATA_ITEM_DBGOUPAI, RunGameDatas.USERDATA_ITEM_FIRESPEED10, RunGameDatas.USERDATA_ITEM_HUDUN,
		RunGameDatas.USERDATA_ITEM_POWDERUP10, RunGameDatas.USERDATA_ITEM_STARTSPEED, RunGameDatas.USERDATA_ITEM_XITIESHI };

	/// <summary>
	/// Game time at the click on start, the zero point for the 80-second flight check.
	/// </summary>
	static float s_fRunStart;
	/// <summary>
	/// Handed to Fight.Shots on every call; each run gets a new list, so its shot count starts
	/// afresh.
	/// </summary>
	static List<GameObject> s_listCasings;

	/// <summary>A launch with the hero, boat and two of each stored item given; start is clicked and the boat set on the water.</summary>
	static BoatControllor StartRun(string strHero, string strBoat, params string[] items)
	{
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(7);
		// The defaults go in first, and the next lines overwrite the hero, boat and item keys; the
		// scene is built only after all of them are saved.
		RunGameDatas.FirstInitGameData();
		RunGameDatas.SaveGameDatas(RunGameDatas.USERDATA_USEHERO_INDEX, strHero);
		RunGameDatas.SaveGameDatas(RunGameDatas.USERDATA_USEBOAT_INDEX, strBoat);
		foreach (string key in items) RunGameDatas.SaveGameDatas(key, "2");
		MainScene.Build();
		Host.Step(0.02f);
		MainScene.StartRun();
		s_fRunStart = Time.time;
		s_listCasings = new List<GameObject>();
		Host.Run(0.2f);
		return GameObject.Find("Boat_" + strBoat).GetComponent<BoatControllor>();
	}

	/// <summary>An enemy listed as the spawner lists them, at an offset from the boat, seen by the camera.</summary>
	static GameObject Target(float x, float y)
	{
		GameObject go = MainScene.Make("target", null, typeof(CheckEnemyCansee), typeof(BoxCollider));
		go.transform.position = RunGameDatas.OBJ_PARENTBOAT.transform.position + new Vector3(x, y, 0);
		// Visibility is sent by hand here rather than through MainScene.Deliver; the firing test
		// later sends OnBecameInvisible the same way to take it back.
		go.SendMessage("OnBecameVisible");
		// Listed so the hero can choose it; unlisting a target is how the tests make the hero move
		// on to another one.
		RunGameDatas.listAllEnemy.Add(go);
		return go;
	}

	static GameObject Spawn(string path) { return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path)); }

	/// <summary>A prop where the boat is, which the boat meets in the frame's contacts.</summary>
	static void Meet(string strProp)
	{
		// Placed on obj_Boat's position and delivered at once, so the pick-up happens before any
		// frame passes, as the 18-round check right after Meet relies on.
		Spawn("Prefabs/prePorps/" + strProp).transform.position = GameObject.Find("obj_Boat").transform.position;
		MainScene.Deliver();
	}

	static int Shots() { return Fight.Shots(s_listCasings); }

	/// <summary>Plays frames until the condition holds, seeing the hero's shots as they come, failing after 20 s of game time.</summary>
	static void StepUntil(Func<bool> condition)
	{
		// The condition is tested before each frame, so nothing runs if it already holds; Shots is
		// called every frame even when the condition doesn't use it.
		for (float fEnd = Time.time + 20; !condition(); Host.Step(0.02f))
		{
			Shots();
			Assert.True(Time.time < fEnd);
		}
	}

	/// <summary>The finger at the given height, down or up, for one frame.</summary>
	internal static void Finger(float y, bool bDown)
	{
		// x stays at 300, so only height changes count. 200 then 240 without lifting is an upward
		// drag that jumps, 200 then 160 is a downward one that dives, and a finger held still at
		// 200 gives the speed-up.
		Input.mousePosition = new Vector3(300, y, 0);
		Input.SetMouseButton(0, bDown);
		Host.Step(0.02f);
	}

	/// <summary>Waits for the hero's next shot, then gives the mean time between the n shots after it.</summary>
	static float ShotInterval(int n)
	{
		int nShots = Shots();
		// The first wait lines the measurement up with a shot, so the timing never starts
		// mid-interval.
		StepUntil(() => Shots() > nShots);
		float fStart = Time.time;
		nShots = Shots();
		StepUntil(() => Shots() >= nShots + n);
		// Frames are 0.02 s long, so a 0.3 s interval can measure up to one frame longer, which is
		// why the firing test accepts 0.3 to 0.321.
		return (Time.time - fStart) / n;
	}

	static bool AimsAt(GameObject target)
	{
		// Takes the last BulletParentLogic that MainScene.AllOf returns and requires its right
		// axis to point within 1 degree of the target.
		Transform bullet = MainScene.AllOf<BulletParentLogic>().FindLast(b => true).transform;
		return Vector3.Angle(bullet.right, target.transform.position - bullet.position) < 1;
	}

	[Fact]
	public void HoldingSpeedsUpASwipeUpJumpsAndLandsOnTheWaterAgainAndASwipeDownDivesUnderIt()
	{
		BoatControllor boat = StartRun("0", "0");
		GameObject body = GameObject.Find("obj_Boat");
		Animation anim = body.GetComponent<Animation>();

		Finger(200, true);
		// Two seconds of holding must bring the speed bonus to about 1.8 and lower the collider's
		// centre to about -0.31, with the state reading move.
		Host.Run(2);
		Assert.Equal("move", boat.str_MoveState);
		Assert.InRange(RunGameDatas.BACKGROUDMOVE_ADD_SPEED, 1.79f, 1.81f);
		Assert.InRange(body.GetComponent<SphereCollider>().center.y, -0.33f, -0.29f);
		Finger(200, false);
		Assert.Equal("walk", boat.str_MoveState);

		Finger(200, true);
		Finger(240, true);
		Assert.Equal(1, RunGameDatas.JUMP_COUNT);
		Assert.True(anim.IsPlaying("jump"));
		Finger(240, false);
		MainScene.Play(0.5f);
		Assert.Equal("jump", boat.str_MoveState);
		Assert.True(body.transform.position.y > 1);
		MainScene.Play(0.6f);
		// 1.1 s after the swipe the jump is over, and the body is back at exactly y 0.
		Assert.True(boat.m_bIsGound && !boat.m_bIsJumped && boat.str_MoveState == "walk");
		Assert.Equal(0, body.transform.position.y);

		// a swipe down in the air stops the jump, and the boat comes down and lands
		Finger(200, true);
		Finger(240, true);
		Assert.Equal(2, RunGameDatas.JUMP_COUNT);
		MainScene.Play(0.3f);
		// Moving from 240 back to 200 without lifting is a downward drag in mid-air. The jump
		// animation stops, yet m_bIsJumped stays set until the boat lands.
		Finger(200, true);
		Assert.False(anim.IsPlaying("jump"));
		Assert.True(boat.m_bIsJumped);
		MainScene.Play(0.4f);
		Assert.True(boat.m_bIsGound && !boat.m_bIsJumped);
		Assert.Equal(0, body.transform.position.y);
		Finger(200, false);

		Finger(200, true);
		Finger(160, true);
		Assert.Equal(1, RunGameDatas.DIVE_COUNT);
		Assert.True(anim.IsPlaying("inWaterDown"));
		Finger(160, false);
		MainScene.Play(0.6f);
		Assert.True(boat.m_bIsInWater && boat.str_MoveState == "inwater");
		Assert.True(body.transform.position.y < -1.5f);
		MainScene.Play(0.5f);
		Assert.Equal("walk", boat.str_MoveState);
		Assert.Equal(0, body.transform.position.y);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheHeroFiresAtASeenEnemyInRangeWhileOutOfTheWaterAndBulletsExpireAfter20Units()
	{
		BoatControllor boat = StartRun("0", "0");
		GameObject target = Target(4.1f, 0);
		Host.Run(1);
		// At 4.1 units ahead the target drew no shot in the first second. It now moves to (3.1,
		// 1), about 3.26 units away, but is reported unseen, and the count must still be zero
		// after both seconds.
		target.transform.position += new Vector3(-1, 1, 0);
		target.SendMessage("OnBecameInvisible");
		Host.Run(1);
		Assert.Equal(0, Shots());
		target.SendMessage("OnBecameVisible");
		Assert.InRange(ShotInterval(5), 0.3f, 0.321f);
		Assert.True(AimsAt(target));

		Finger(200, true);
		Finger(160, true);
		Finger(160, false);
		StepUntil(() => boat.m_bIsInWater);
		// While the boat is under water, the count must not move for 0.4 s.
		int nShots = Shots();
		Host.Run(0.4f);
		Assert.Equal(nShots, Shots());

		// Waits for the first shot after surfacing, so the bullet taken next is a fresh one.
		ShotInterval(1);
		BulletLogic bullet = MainScene.AllOf<BulletLogic>().FindLast(b => true);
		Vector3 vecStart = bullet.transform.position;
		float fFlown = 0;
		// The loop ends once the bullet is destroyed, since a destroyed object compares equal to
		// null; fFlown keeps the last distance seen, which must be about 20 units.
		for (; bullet != null; Host.Step(0.02f)) fFlown = Vector3.Distance(vecStart, bullet.transform.position);
		Assert.InRange(fFlown, 19.7f, 20.3f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheHeroTakesTheNearestListedEnemyAndReachesFurtherWithHisRangeBonusAndHero0ThenFiresHisOwnGun()
	{
		StartRun("5", "0");
		// The far target is about 4.33 units away and the near one about 2.55. Hero 5 aims at the
		// near one first and, once it is unlisted, at the far one.
		GameObject far = Target(4.3f, 0.5f);
		GameObject near = Target(2.5f, -0.5f);
		ShotInterval(1);
		Assert.True(AimsAt(near));
		Assert.NotNull(GameObject.Find("Bullet_Hero_5_gun(Clone)"));
		RunGameDatas.listAllEnemy.Remove(near);
		ShotInterval(1);
		Assert.True(AimsAt(far));

		// A second run in the same test; StartRun resets everything, and hero 0 must fire the
		// plain gun, not hero 5's.
		StartRun("0", "0");
		Target(3, 0);
		ShotInterval(1);
		Assert.NotNull(GameObject.Find("Bullet_Hero_gun(Clone)"));
		Assert.Null(GameObject.Find("Bullet_Hero_5_gun(Clone)"));
	}

	[Fact]
	public void TheHerosFireSpeedAndTheFireSpeedItemEachTakeTenPercentOffTheInterval()
	{
		StartRun("3", "0", RunGameDatas.USERDATA_ITEM_FIRESPEED10);
		Target(3, 0);
		// 0.3 s less hero 3's 10 %, less the item's 10 %: 0.243 s, in frames of 0.02 s
		Assert.InRange(ShotInterval(5), 0.243f, 0.261f);
	}

	// the SMG waits 0.2 s, then fires a burst of three 0.05 s apart, for one round
	[Theory]
	[InlineData("prop_chongfengqiang", "ui_Bullet_Hero_chongfengqiang", "Bullet_Hero_chongfengqiang", 0.35f, 3)]
	[InlineData("prop_daodao", "ui_Bullet_Hero_daodan", "Bullet_Hero_daodan", 0.4f, 1)]
	[InlineData("prop_penhuoqiang", "ui_Bullet_Hero_penhuoqiang", "Bullet_Hero_penhuoqi", 0.3f, 1)]
	[InlineData("prop_sandanqiang", "ui_Bullet_Hero_sandanqiang", "Bullet_Hero_sandanqiang", 0.4f, 1)]
	public void AWeaponPropGives18RoundsAndItsIconAndFiresAtItsOwnRate(string strProp, string strIcon, string strBullet, float fRate, int nPerRound)
	{
		StartRun("0", "0");
		Meet(strProp);
		Assert.Equal(18, RunGameDatas.N_WEAPON_BULLETS);
		Assert.Equal(strBullet, RunGameDatas.STR_GAMEING_BULLET_NAME);
		Host.Run(1.5f);
		Assert.Equal(strIcon + "(Clone)", GameObject.Find("ui_weaponmask").transform.GetChild(0).name);

		Target(3, 0);
		// Timing runs from the first round spent (17 left) to 13 left, which is four intervals,
		// hence the division by 4.
		StepUntil(() => RunGameDatas.N_WEAPON_BULLETS < 18);
		float fStart = Time.time;
		StepUntil(() => RunGameDatas.N_WEAPON_BULLETS == 13);
		Assert.InRange((Time.time - fStart) / 4, fRate - 0.01f, fRate + 0.0501f);
		Host.Run(0.2f);
		// After 0.2 s more, all five rounds spent, 18 down to 13, must have been fired: 15 shots
		// for the SMG's bursts of three, 5 for the other weapons.
		Assert.Equal(5 * nPerRound, Shots());
		Assert.NotNull(GameObject.Find(strBullet + "(Clone)"));
		// the last round is fired in full before the normal gun comes back
		StepUntil(() => RunGameDatas.STR_GAMEING_BULLET_NAME != strBullet);
		Assert.Equal(18 * nPerRound, Shots());
	}

	[Fact]
	public void WhenThe18RoundsAreSpentTheNormalGunComesBackAndMissilesExpireAfter20Units()
	{
		StartRun("0", "0");
		Meet("prop_daodao");
		GameObject target = Target(3, 1);
		StepUntil(() => RunGameDatas.N_WEAPON_BULLETS == 0);
		// All 18 missiles are still alive at once, and the first one is within 0.1 units of the
		// target.
		Assert.Equal(18, MainScene.AllOf<DaoDanBulletLogic>().Count);
		Assert.True(Vector3.Distance(MainScene.AllOf<DaoDanBulletLogic>()[0].transform.position, target.transform.position) < 0.1f);
		Assert.Equal(0, GameObject.Find("ui_weaponmask").transform.childCount);
		ShotInterval(1);
		Assert.Equal("Bullet_Hero_gun", RunGameDatas.STR_GAMEING_BULLET_NAME);
		Assert.Equal(RunGameDatas.N_HERO_BULLET_POWER_PUTONG, RunGameDatas.N_GAMEING_BULLET_POWER);
		Assert.NotNull(GameObject.Find("Bullet_Hero_gun(Clone)"));

		RunGameDatas.listAllEnemy.Remove(target);
		// With the target unlisted and destroyed, no missile may remain after 4 s of frames.
		UnityEngine.Object.Destroy(target);
		Host.Run(4);
		Assert.Empty(MainScene.AllOf<DaoDanBulletLogic>());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TokensDiamondsFishAndTheMedalAreCountedAndTheItemBoxDropsTheItemItShows()
	{
		StartRun("0", "0");
		GameObject body = GameObject.Find("obj_Boat");
		Collider boat = body.GetComponent<SphereCollider>();
		// With no magnet, a shot mine's token falls to the water, drifts left and is counted when the boat reaches it.
		Fight.Spawn("enemy_waterItem_0", new Vector3(1, -0.64f, -0.4f));
		float fLastX = 10;
		bool bDrifts = false;
		// Up to 10 s of frames, with contacts delivered each frame. bDrifts turns true once the
		// token is seen at y 0 with a smaller x than on the frame before.
		for (float fEnd = Time.time + 10; RunGameDatas.LoadGameLongDatas("ggp") == 0 && Time.time < fEnd; )
		{
			Host.Step(0.02f);
			MainScene.Deliver();
			GameObject token = GameObject.Find("prop_goupai(Clone)");
			if (token == null) continue;
			bDrifts |= token.transform.position.y == 0 && token.transform.position.x < fLastX;
			fLastX = token.transform.position.x;
		}
		// One more frame before the label and the token's removal are checked.
		Host.Step(0.02f);
		Assert.True(bDrifts);
		Assert.Equal(1, RunGameDatas.LoadGameLongDatas("ggp"));
		Assert.Equal("1", GameObject.Find("ui_goupaiNum").GetComponent<UILabel>().text);
		Assert.Null(GameObject.Find("prop_goupai(Clone)"));

		Spawn("Prefabs/prePorps/porp_diamonds").SendMessage("OnTriggerEnter", boat);
		Spawn("Prefabs/prePorps/porp_diamonds").SendMessage("OnTriggerEnter", boat);
		Assert.Equal(2, RunGameDatas.LoadGameLongDatas("dm"));

		// A single hit from an enemy water bullet must leave 2 hearts.
		body.SendMessage("OnCollisionEnter", new Collision(Spawn("Prefabs/perBullets/EnemyBullet_Waterdown_0").GetComponent<Collider>()));
		Assert.Equal(2, RunGameDatas.N_HERO_HEALT);
		// a dive under a fish takes it; every 20th gives a heart
		GameObject fish = Spawn("Prefabs/preEnemy/enemy_fish_0");
		// Waits until the fish is within 0.3 units of the boat along x, then dives with a downward
		// drag.
		StepUntil(() => Math.Abs(fish.transform.position.x - body.transform.position.x) < 0.3f);
		Finger(200, true);
		Finger(160, true);
		Finger(160, false);
		MainScene.Play(1);
		// A destroyed object reads false through Object's bool conversion.
		Assert.False(fish);
		Assert.Equal(1, RunGameDatas.FIND_FISH);
		Assert.Equal("X 1", GameObject.Find("ui_lbl_findfish").GetComponent<UILabel>().text);
		for (int i = 2; i <= 40; i++)
		{
			Spawn("Prefabs/preEnemy/enemy_fish_0").transform.GetChild(0).SendMessage("OnTriggerEnter", boat);
			// Fish 2 to 19 leave the hearts at 2; from the 20th through the 40th they must read 3.
			Assert.Equal(i < 20 ? 2 : 3, RunGameDatas.N_HERO_HEALT);
		}
		Assert.Equal(40, RunGameDatas.FIND_FISH);

		Meet("prop_xunzhang");
		Host.Run(3.3f);
		// 3.3 s after the medal, 10 or 11 tokens must be out, and 12 after one more second.
		Assert.InRange(MainScene.Count("prop_goupai(Clone)"), 10, 11);
		Host.Run(1);
		Assert.Equal(12, MainScene.Count("prop_goupai(Clone)"));

		// the item box as GameMain sends it out; hits of power 2 and 1 break it
		RunGameDatas.OBJ_ITEMS.GetComponent<ItemsLogic>().SetMove();
		// It is put in listAllEnemy here, and breaking it must take it out again, as the last
		// check requires.
		RunGameDatas.listAllEnemy.Add(RunGameDatas.OBJ_ITEMS);
		Host.Run(0.4f);
		// The one active entry in listItems is the item the box shows, and its name is what the
		// drop counts look for.
		string strShown = RunGameDatas.listItems.Find(item => item.activeSelf).name;
		// Each hit comes from a copy of the plain gun bullet, with its power set through
		// N_GAMEING_BULLET_POWER just before.
		RunGameDatas.N_GAMEING_BULLET_POWER = 2;
		RunGameDatas.OBJ_ITEMS.SendMessage("OnTriggerEnter", Spawn("Prefabs/perBullets/Bullet_Hero_gun").GetComponentInChildren<Collider>());
		Host.Step(0.02f);
		Assert.Equal(1, MainScene.Count(strShown));
		RunGameDatas.N_GAMEING_BULLET_POWER = 1;
		RunGameDatas.OBJ_ITEMS.SendMessage("OnTriggerEnter", Spawn("Prefabs/perBullets/Bullet_Hero_gun").GetComponentInChildren<Collider>());
		Host.Step(0.02f);
		Assert.Equal(2, MainScene.Count(strShown));
		Assert.DoesNotContain(RunGameDatas.OBJ_ITEMS, RunGameDatas.listAllEnemy);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StoredPowerUpsAreUsedOnceAtTheStartAndTheStartSpeedFliesFor80SecondsAnd1510Metres()
	{
		StartRun("1", "4", s_arrItems);
		foreach (string key in s_arrItems) Assert.Equal(1, RunGameDatas.LoadGameLongDatas(key));
		Assert.True(RunGameDatas.B_ITEM_DBGOUPAI && RunGameDatas.B_ITEM_FIRESPEED10 && RunGameDatas.B_ITEM_HUDUN && RunGameDatas.B_ITEM_POWERUP10 && RunGameDatas.B_ITEM_XITIESHI);
		foreach (string name in new[] { "ui_State_Hudun", "ui_State_Doublegoupai", "ui_State_Attspeenup", "ui_State_powerUp", "ui_State_citie" })
			Assert.Equal(1, GameObject.Find(name).GetComponent<UISprite>().alpha);
		Assert.True(GameObject.Find("ui_State_chongci").GetComponent<UIAlpha>().bIsShow);
		// hero 1's 16 %, then the power-up's 20 %
		Assert.Equal(139, RunGameDatas.N_HERO_BULLET_POWER_PUTONG);
		// The same two steps on the missile's power: 696 is 580 after the 20 %, and 580 is 500
		// after hero 1's 16 %.
		Assert.Equal(696, RunGameDatas.N_HERO_BULLET_POWER_DAODAN);
		Assert.Equal(3, RunGameDatas.N_HUDUN_HEALT);
		Assert.True(RunGameDatas.B_BOAT_HUDUN);
		Assert.Equal(0.4f, RunGameDatas.F_GOLD_ADD);

		Assert.True(RunGameDatas.B_ITEM_STARTSPEED && RunGameDatas.B_FLY);
		// The start speed runs the game at five times speed while it lasts.
		Assert.Equal(5, Time.timeScale);
		TwirlEffect twirl = Camera.main.GetComponent<TwirlEffect>();
		FastBloom bloom = Camera.main.GetComponent<FastBloom>();
		float fTwirl = 0;
		List<GameObject> listSeen = new List<GameObject>();
		while (RunGameDatas.B_ITEM_STARTSPEED && Time.time < s_fRunStart + 100)
		{
			Host.Step(0.02f);
			// No enemy may stay listed across two frames in a row during the flight, so each
			// listed one must be gone by the next frame.
			Assert.Empty(RunGameDatas.listAllEnemy.FindAll(listSeen.Contains));
			listSeen = new List<GameObject>(RunGameDatas.listAllEnemy);
			// Keeps the largest twirl angle seen while the effect is on; it must reach exactly 50.
			fTwirl = Math.Max(fTwirl, twirl.enabled ? Math.Abs(twirl.angle) : 0);
		}
		// The flight must end between 80 and 80.2 s after the click, past 1510 m, with at least
		// one kill.
		Assert.InRange(Time.time - s_fRunStart, 80, 80.2f);
		Assert.True(RunGameDatas.METERS > 1510);
		Assert.True(RunGameDatas.KILLENEMYS > 0);
		Assert.Equal(50, fTwirl);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("ui_State_chongci"));
		Assert.NotNull(GameObject.Find("Eff_HeroDun(Clone)"));
		float fBloom = 0;
		// Over 100 more frames, the bloom must peak above 2.4, and both effects must end up off.
		for (int i = 0; i < 100; i++, Host.Step(0.02f)) fBloom = Math.Max(fBloom, bloom.enabled ? bloom.intensity : 0);
		Assert.True(fBloom > 2.4f && !bloom.enabled && !twirl.enabled);

		// the magnet pulls a token to the hero, and it counts double
		long lTokens = RunGameDatas.LoadGameLongDatas("ggp");
		// Made at (2, 1, 0), away from the boat; 2 s of frames must be enough for it to arrive and
		// be counted.
		GameObject.Find("_GameRunObj").GetComponent<PBItemsClass>().ShowEffAndCreateGoupai(new Vector3(2, 1, 0));
		MainScene.Play(2);
		Assert.Equal(lTokens + 2, RunGameDatas.LoadGameLongDatas("ggp"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ASecondGetItemAndSetGamestateInTheSameRunTakesNoSecondCharge()
	{
		StartRun("0", "0", RunGameDatas.USERDATA_ITEM_POWDERUP10, RunGameDatas.USERDATA_ITEM_HUDUN);
		// Setting the shield to 2 first shows whether the second call would refill it.
		RunGameDatas.N_HUDUN_HEALT = 2;
		RunGameDatas.GetItemAndSetGamestate();
		Assert.Equal(1, RunGameDatas.LoadGameLongDatas(RunGameDatas.USERDATA_ITEM_POWDERUP10));
		Assert.Equal(1, RunGameDatas.LoadGameLongDatas(RunGameDatas.USERDATA_ITEM_HUDUN));
		// 120 is one 20 % step on 100; a second charge would have made it 144.
		Assert.Equal(120, RunGameDatas.N_HERO_BULLET_POWER_PUTONG);
		Assert.Equal(2, RunGameDatas.N_HUDUN_HEALT);
	}
}
