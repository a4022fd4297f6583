/*
 * Plays runs from the ferry landing onwards. It checks when a run starts and with which hero and
 * boat values, and how stages advance by distance and wait for enemies. It also covers how the
 * item box is sent out and cleared, how water colour and backgrounds follow the stage, the
 * slow-motion jump, and which enemies appear at which stage. StartRun seeds the random generator
 * after building the scene so every case meets the same enemies. RunUntil steps frames until a
 * condition holds or a time limit passes, without asserting, so each case checks the outcome
 * itself.
 */
using System;
using UnityEngine;
using Xunit;

public class RunTests
{
	static GameObject StartRun()
	{
		GameObject run = MainScene.Build();
		UnityEngine.Random.InitState(3);
		Host.Step(0.02f);
		MainScene.StartRun();
		return run;
	}

	static void RunUntil(Func<bool> done, float seconds)
	{
		for (float end = Time.time + seconds; !done() && Time.time < end; ) Host.Step(0.02f);
	}

	[Fact]
	public void TheRunStartsOnceTheFerryLandsWithTheHerosAndBoatsValues()
	{
		PlayerPrefs.DeleteAll();
		RunGameDatas.FirstInitGameData();
		// Hero 1 and boat 4 are saved before the scene is built; their values, gun power 116, gold
		// bonus 0.4 and a boat shield, are in place once the run starts.
		RunGameDatas.SaveGameDatas("uhidx", "1");
		RunGameDatas.SaveGameDatas("ubidx", "4");
		MainScene.Build();
		MainScene.Load();
		GameObject.Find("ui_btn_GameStart").SendMessage("OnClick");
		// Two seconds after start, the ferry chuan is still left of x = -5.14 and the run has not
		// begun; it begins only once the ferry reaches that point.
		Host.Run(2);
		Assert.False(RunGameDatas.B_GAMERUN);
		Assert.True(GameObject.Find("chuan").transform.position.x < -5.14f);
		Assert.Null(GameObject.Find("ui_btn_GameStart"));

		RunUntil(() => RunGameDatas.B_GAMERUN, 10);
		Assert.True(GameObject.Find("chuan").transform.position.x >= -5.14f);
		Assert.NotNull(GameObject.Find("Boat_4"));
		Assert.NotNull(GameObject.Find("Hero_1"));
		Assert.Equal(116, RunGameDatas.N_HERO_BULLET_POWER_PUTONG);
		Assert.Equal(0.4f, RunGameDatas.F_GOLD_ADD);
		Assert.True(RunGameDatas.B_BOAT_HUDUN);
		Assert.True(RunGameDatas.OBJ_UI_PLAYGUI.GetComponent<TweenPosition>().enabled);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StagesAdvanceByDistanceCarryTheOvershootAndWaitForTheEnemies()
	{
		PlayerPrefs.DeleteAll();
		StartRun();
		// A run begins at stage -2, then moves to -1 and then to 0, each step after 5 to 6.2 m.
		Assert.Equal(-2, RunGameDatas.STAGE);
		RunUntil(() => RunGameDatas.STAGE != -2, 5);
		Assert.InRange(RunGameDatas.METERS, 5, 6.2);
		double dStart = RunGameDatas.METERS;
		RunUntil(() => RunGameDatas.STAGE != -1, 5);
		Assert.Equal(0, RunGameDatas.STAGE);
		Assert.InRange(RunGameDatas.METERS - dStart, 5, 6.2);

		// Setting D_STAGEMATERS jumps the distance; 1510 is enough for stage 1.
		RunGameDatas.D_STAGEMATERS = 1510;
		Host.Run(0.1f);
		Assert.Equal(1, RunGameDatas.STAGE);

		// Stage 1 needs 3000 m plus the 11.15 m carried over from stage 0.
		RunGameDatas.D_STAGEMATERS = 3005;
		Host.Run(0.1f);
		Assert.Equal(1, RunGameDatas.STAGE);
		GameObject enemy = new GameObject("enemy");
		RunGameDatas.listAllEnemy.Add(enemy);
		// 3011.5 is past the 3011.15 that stage 1 needs, but one listed enemy holds the stage at 1
		// until it is removed.
		RunGameDatas.D_STAGEMATERS = 3011.5;
		Host.Run(0.1f);
		Assert.Equal(1, RunGameDatas.STAGE);
		RunGameDatas.listAllEnemy.Remove(enemy);
		Host.Run(0.1f);
		Assert.Equal(2, RunGameDatas.STAGE);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheItemBoxSentOutAgainBeforeItHasGoneIsListedOnceAndTheStageAdvancesWhenItHasGone()
	{
		PlayerPrefs.DeleteAll();
		RunGameDatas.FirstInitGameData();
		// The 100 in "dm" pays for the revives in the second loop.
		RunGameDatas.SaveGameDatas("dm", "100");
		StartRun();
		// Unseen, the box crosses unbroken, and the item timer sends it out again before it has gone.
		ItemsLogic box = RunGameDatas.OBJ_ITEMS.GetComponent<ItemsLogic>();
		float fLastX = 100;
		// fLastX starts at 100 so the first frame cannot count; a jump right of more than 1 to a
		// point below x = 50 means the box was sent out again while still moving, and it must then
		// be listed only once.
		RunUntil(() => { float x = box.transform.position.x; bool bAgain = x > fLastX + 1 && x < 50; fLastX = x; return bAgain; }, 150);
		Assert.True(box.bMove);
		Assert.Single(RunGameDatas.listAllEnemy.FindAll(e => e == box.gameObject));
		RunUntil(() => !box.bMove, 30);
		Assert.DoesNotContain(box.gameObject, RunGameDatas.listAllEnemy);

		// Seen and touched from now on, the hero clears the enemies (revived for diamonds), and the stage advances.
		for (float end = Time.time + 60; RunGameDatas.STAGE == 0 && Time.time < end; MainScene.Deliver())
		{
			// MainScene.Deliver runs after every frame as the loop's step; when the relive button
			// shows, one more frame passes before it is clicked.
			Host.Step(0.02f);
			if (GameObject.Find("ui_Btn_reLife") == null) continue;
			Host.Step(0.02f);
			GameObject.Find("ui_Btn_reLife").SendMessage("OnClick");
		}
		Assert.Equal(1, RunGameDatas.STAGE);
	}

	[Fact]
	public void TheWaterColourFollowsTheStageTheBackgroundsScrollAndTheCurveOpensTheWeaponPanel()
	{
		PlayerPrefs.DeleteAll();
		GameWaterColor colors = StartRun().GetComponent<GameWaterColor>();
		Material water = GameObject.Find("WaterStage_Start").GetComponent<MeshRenderer>().materials[0];
		Assert.Equal(colors.STAGESTART_WATERCOLOR, water.GetColor("_RefrColor"));
		// Each water colour is read 3 s after its stage begins, and each differs from the one
		// before, so every change is visible.
		RunUntil(() => RunGameDatas.STAGE == -1, 5);
		Host.Run(3);
		Assert.Equal(colors.STAGECAVE_WATERCOLOR, water.GetColor("_RefrColor"));
		Assert.NotEqual(colors.STAGESTART_WATERCOLOR, colors.STAGECAVE_WATERCOLOR);
		// 1.6 s later, still at stage -1, the weapon panel is open.
		Host.Run(1.6f);
		Assert.NotNull(GameObject.Find("ui_BuyWeapon(Clone)"));
		RunUntil(() => RunGameDatas.STAGE == 0, 5);
		GameObject stage0 = null;
		RunUntil(() => (stage0 = GameObject.Find("LevelBG_0(Clone)")) != null, 10);
		Host.Run(3);
		Assert.Equal(colors.STAGE0_WATERCOLOR, water.GetColor("_RefrColor"));
		Assert.NotEqual(colors.STAGECAVE_WATERCOLOR, colors.STAGE0_WATERCOLOR);
		// The stage 0 background's BackMove moves left over 3 s.
		Vector3 before = stage0.GetComponentInChildren<BackMove>().transform.position;
		Host.Run(3);
		Assert.True(stage0.GetComponentInChildren<BackMove>().transform.position.x < before.x);
	}

	[Fact]
	public void AJumpWhileFiringSlowsTimeOnce()
	{
		PlayerPrefs.DeleteAll();
		StartRun();
		// With both slow-camera flags set, the next frame drops timeScale to 0.3, and within 4 s
		// it is back at 1.
		RunGameDatas.B_ISSLOWCAMERA_1 = true;
		RunGameDatas.B_ISSLOWCAMERA_2 = true;
		Host.Step(0.02f);
		Assert.Equal(0.3f, Time.timeScale);
		Host.Run(4);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PlanesComeFromStageThreeAndDiversFromStageTwo()
	{
		PlayerPrefs.DeleteAll();
		StartRun();
		RunUntil(() => RunGameDatas.listAllEnemy.Count > 0, 60);
		Assert.Equal(0, RunGameDatas.STAGE);
		// At stage 0 neither enemy kind appears in 60 s; stage 2 brings only divers, and stage 3
		// brings both.
		Assert.Equal(0, Spawned(60));
		RunGameDatas.STAGE = 2;
		Assert.Equal(1, Spawned(40));
		RunGameDatas.STAGE = 3;
		Assert.Equal(3, Spawned(40));
	}

	/// <summary>Plays on at one stage: 1 when a diver came, 2 for a plane, 3 for both.</summary>
	static int Spawned(float seconds)
	{
		int nFound = 0;
		for (float end = Time.time + seconds; Time.time < end; )
		{
			// D_STAGEMATERS is reset every frame so the distance never moves the stage away from
			// the one the caller set.
			RunGameDatas.D_STAGEMATERS = 0;
			Host.Step(0.02f);
			for (int i = 0; i < 4; i++)
			{
				// Names with suffixes 0 to 3 are looked up every frame, and a bit stays set once
				// found.
				if (GameObject.Find("enemy_waterdown_" + i) != null) nFound |= 1;
				if (GameObject.Find("enemy_plane_" + i) != null) nFound |= 2;
			}
		}
		return nFound;
	}
}
