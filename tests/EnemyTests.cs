using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The host's part for jobs 7 and 8: a run started on a fresh save, enemies, bullets and contacts.</summary>
static class Fight
{
	/// <summary>A fresh save with the given boat and stored values, a run started.</summary>
	public static void StartRun(string strBoat, params string[] prefs)
	{
		PlayerPrefs.DeleteAll();
		RunGameDatas.FirstInitGameData();
		RunGameDatas.SaveGameDatas("ubidx", strBoat);
		for (int i = 0; i + 1 < prefs.Length; i += 2) RunGameDatas.SaveGameDatas(prefs[i], prefs[i + 1]);
		MainScene.Build();
		MainScene.StartRun();
	}

	/// <summary>As GameMain spawns an enemy: the prefab, named, listed, its stage slot taken; the scripted part is returned.</summary>
	public static GameObject Spawn(string strName, Vector3 pos)
	{
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/preEnemy/" + strName));
		obj.name = strName;
		int n = strName[strName.Length - 1] - '0';
		if (obj.GetComponentInChildren<PlaneEnemyLogic>() != null) obj.GetComponentInChildren<PlaneEnemyLogic>().nThisEnemyIndex = n;
		if (obj.GetComponentInChildren<FlyEnemyLogic>() != null) obj.GetComponentInChildren<FlyEnemyLogic>().nThisEnemyIndex = n;
		obj.transform.position = pos;
		if (!strName.StartsWith("enemy_waterdown")) RunGameDatas.listAllEnemy.Add(obj);
		if (strName.StartsWith("enemy_waterdown")) RunGameDatas.N_STAGE_WATERDOWN_STAGEENEMYS++;
		if (strName.StartsWith("enemy_plane")) RunGameDatas.N_STAGE_PLANE_STAGEENEMYS++;
		if (strName.StartsWith("enemy_waterup")) RunGameDatas.N_STAGE_WATERUP_STAGEENEMYS++;
		if (strName.StartsWith("enemy_waterItem")) RunGameDatas.N_STAGE_WATERITEM_STAGEEMINES++;
		CheckEnemyCansee seen = obj.GetComponentInChildren<CheckEnemyCansee>();
		return seen != null ? seen.gameObject : obj;
	}

	/// <summary>The hero's shots: the casings now in the scene are added to those seen, each once, as an ended one removes itself.</summary>
	public static int Shots(List<GameObject> seen)
	{
		foreach (Transform t in MainScene.AllOf<Transform>())
			if (t.name == "Eff_HeroDanKe(Clone)" && !seen.Contains(t.gameObject)) seen.Add(t.gameObject);
		return seen.Count;
	}

	/// <summary>Hero bullets of the current weapon, as the hero fires them, each touching the enemy.</summary>
	public static void Shoot(GameObject enemy, int nBullets)
	{
		for (int i = 0; i < nBullets; i++)
		{
			GameObject bullet = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(RunGameDatas.STR_BULLET_PRE + RunGameDatas.STR_GAMEING_BULLET_NAME));
			enemy.SendMessage("OnTriggerEnter", bullet.GetComponentInChildren<Collider>());
		}
	}

	/// <summary>An enemy bullet of the given prefab reaches the boat and the contact is delivered; "enemy_waterItem_0" is a mine that floats into it at the water line.</summary>
	public static void Hit(string strPrefab)
	{
		Vector3 boat = GameObject.Find("obj_Boat").transform.position;
		bool bMine = strPrefab.StartsWith("enemy_waterItem");
		if (bMine) Spawn(strPrefab, new Vector3(boat.x + 0.6f, -0.64f, -0.4f));
		else UnityEngine.Object.Instantiate(Resources.Load("Prefabs/perBullets/" + strPrefab), boat, Quaternion.identity);
		MainScene.Play(bMine ? 0.4f : 0.02f);
	}
}

public class EnemyTests
{
	[Fact]
	public void APlaneCrossesBombsWhileSeenAndDiesOfHeroBulletsCountedAsAKill()
	{
		Fight.StartRun("0");
		RunGameDatas.STAGE = 3;
		GameObject plane = Fight.Spawn("enemy_plane_1", Vector3.zero);
		Host.Step(0.02f);
		Assert.InRange(plane.transform.position.x, -7.07f, -7f);
		Host.Run(2);
		Assert.InRange(plane.transform.position.x, -3.07f, -3f);
		Assert.Null(GameObject.Find("EnemyBullet_plane_1(Clone)"));

		// Seen from now on: it bombs, and the player holds to keep the boat where its bombs come down while
		// the hero's bullets reach it. Planes come from stage 3, where their 600 are raised by 60% to 960: ten
		// bullets of 100.
		GameObject boat = GameObject.Find("Boat_0");
		List<GameObject> casings = new List<GameObject>();
		Input.mousePosition = new Vector3(300, 200, 0);
		while (plane && Time.time < 30)
		{
			Input.SetMouseButton(0, boat.transform.position.x < plane.transform.position.x + 1.4f);
			Host.Step(0.02f);
			MainScene.Deliver();
			Fight.Shots(casings);
		}
		Input.SetMouseButton(0, false);
		Assert.Equal(2, RunGameDatas.N_HERO_HEALT);
		Assert.InRange(casings.Count, 10, 11);
		Assert.Equal(1, RunGameDatas.KILL_PLANE_ENEMYS);
		Assert.Equal(1, RunGameDatas.KILLENEMYS);
		Assert.Empty(RunGameDatas.listAllEnemy);
		Assert.Equal(0, RunGameDatas.N_STAGE_PLANE_STAGEENEMYS);
		Assert.Equal(1, MainScene.Count("Eff_EnemyDeadBomb(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AFlyerSeenByTheCameraFiresAtTheHeroWithinTenSeconds()
	{
		Fight.StartRun("0");
		GameObject fly = Fight.Spawn("enemy_fly_3", new Vector3(-7, 4, 0));
		Host.Step(0.02f);
		fly.SendMessage("OnBecameVisible");
		Host.Run(10.1f);
		Assert.True(fly);
		Assert.NotEqual(0, MainScene.Count("EnemyBullet_fly_1(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Theory]
	[InlineData("enemy_fly_3", 5, 1)]
	[InlineData("enemy_waterup_2", 7, 2)]
	[InlineData("enemy_waterItem_1", 5, 1)]
	public void AtStage2EachEnemyTakesItsRaisedHealthThenCountsItsKillDropsTokensAndFreesItsSlot(string strName, int nBullets, int nTokens)
	{
		Fight.StartRun("0");
		RunGameDatas.STAGE = 2;
		GameObject enemy = Fight.Spawn(strName, new Vector3(3, 1, 0));
		Host.Step(0.02f);
		Fight.Shoot(enemy, nBullets - 1);
		Host.Step(0.02f);
		Assert.True(enemy);
		Assert.Equal(0, RunGameDatas.KILLENEMYS);
		Fight.Shoot(enemy, 1);
		Host.Step(0.02f);
		Assert.False(enemy);
		Assert.Equal(1, strName.Contains("fly") ? RunGameDatas.KILL_FLY_ENEMYS : strName.Contains("waterup") ? RunGameDatas.KILL_WATERUP_ENEMYS : RunGameDatas.KILL_MINE_ENEMYS);
		Assert.Equal(1, RunGameDatas.KILLENEMYS);
		Assert.Equal(nTokens, MainScene.AllOf<GoupaiLogic>().Count);
		Assert.Empty(RunGameDatas.listAllEnemy);
		Assert.Equal(0, RunGameDatas.N_STAGE_WATERUP_STAGEENEMYS + RunGameDatas.N_STAGE_WATERITEM_STAGEEMINES);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void EnemiesThatMoveOffOrGoBackAreRemovedWithoutAKill()
	{
		Fight.StartRun("0");
		GameObject plane = Fight.Spawn("enemy_plane_0", Vector3.zero);
		GameObject mine = Fight.Spawn("enemy_waterItem_0", new Vector3(6.44f, -0.64f, -0.4f));
		GameObject waterup = Fight.Spawn("enemy_waterup_0", new Vector3(6.44f, -0.64f, 0));
		GameObject diver = Fight.Spawn("enemy_waterdown_0", new Vector3(1, -4.4f, 0));
		Host.Step(0.02f);
		waterup.SendMessage("OnBecameVisible");
		Host.Run(3);
		Assert.Equal(1, MainScene.Count("EnemyBullet_Waterdown_0(Clone)"));
		Assert.Equal(1, MainScene.Count("EnemyBullet_Waterup_0(Clone)"));
		Assert.False(diver);
		Assert.Equal(0, RunGameDatas.N_STAGE_WATERDOWN_STAGEENEMYS);
		Host.Run(4.4f);
		Assert.False(plane);
		Assert.Equal(0, RunGameDatas.N_STAGE_PLANE_STAGEENEMYS);
		Host.Run(5.4f);
		Assert.False(mine);
		Assert.Equal(0, RunGameDatas.N_STAGE_WATERITEM_STAGEEMINES);
		// Three bottles 5 to 7 s apart, then it backs off to the right until it is out of sight.
		Host.Run(4.5f);
		Assert.True(waterup.transform.position.x > 4.6f);
		waterup.SendMessage("OnBecameInvisible");
		Host.Step(0.02f);
		Assert.False(waterup);
		Assert.Equal(0, RunGameDatas.N_STAGE_WATERUP_STAGEENEMYS);
		Assert.Empty(RunGameDatas.listAllEnemy);
		Assert.Equal(0, RunGameDatas.KILLENEMYS);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheStartSpeedFlyModeRemovesEveryEnemy()
	{
		Fight.StartRun("0", "imsssp", "1");
		Assert.True(RunGameDatas.B_FLY);
		foreach (string strName in new[] { "enemy_fly_0", "enemy_plane_0", "enemy_waterup_0", "enemy_waterItem_0", "enemy_waterdown_0" })
			Fight.Spawn(strName, new Vector3(3, 1, 0));
		Host.Step(0.02f);
		Assert.Empty(RunGameDatas.listAllEnemy);
		Assert.Equal(0, MainScene.Count("enemy_waterdown_0"));
		Assert.Equal(0, RunGameDatas.N_STAGE_PLANE_STAGEENEMYS + RunGameDatas.N_STAGE_WATERUP_STAGEENEMYS + RunGameDatas.N_STAGE_WATERITEM_STAGEEMINES + RunGameDatas.N_STAGE_WATERDOWN_STAGEENEMYS);
		// The flyer dies in FixedUpdate, once for each fixed step before its end-of-frame removal (5 at 5x time).
		Assert.True(RunGameDatas.KILL_FLY_ENEMYS > 0);
		Assert.Equal(3, RunGameDatas.KILL_PLANE_ENEMYS + RunGameDatas.KILL_WATERUP_ENEMYS + RunGameDatas.KILL_MINE_ENEMYS);
		Assert.Equal(RunGameDatas.KILL_FLY_ENEMYS + 3, RunGameDatas.KILLENEMYS);
		Assert.Empty(Host.Errors);
	}
}
