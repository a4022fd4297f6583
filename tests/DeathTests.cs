/*
 * Drives runs frame by frame to check how the hero takes damage and dies: boat 5's and the item's
 * shields absorbing hits, hearts dropping with a red flash, the death effect and drift back, the
 * dead menu counting down to the game-over screen, and reviving either free on boat 5 or for
 * diamonds. Each case starts a run with Fight.StartRun, lands shots with Fight.Hit, then advances
 * time with Host.Step or Host.Run before reading RunGameDatas and named scene objects. Every case
 * ends by requiring Host.Errors to be empty, so any error logged during those frames counts
 * against it.
 */
using System;
using UnityEngine;
using Xunit;

public class DeathTests
{
	/// <summary>
	/// Presses the left mouse button at a fixed screen point for the given seconds of play, then
	/// releases it; one second of this carries boat 0 right of x = -4 before it is hit.
	/// </summary>
	static void Hold(float fSeconds)
	{
		Input.mousePosition = new Vector3(300, 200, 0);
		Input.SetMouseButton(0, true);
		Host.Run(fSeconds);
		Input.SetMouseButton(0, false);
	}

	[Fact]
	public void Boat5sShieldTakesAHitThenRechargesCountedDownOnItsIconWhileHitsTakeHearts()
	{
		Fight.StartRun("5");
		// Boat 5's shield is read only after 3.1 s of play, when it is up; the first hit, one
		// frame later, takes the shield and leaves all three hearts.
		Host.Run(3.1f);
		Assert.True(RunGameDatas.B_ISHUDUN);
		Assert.NotNull(GameObject.Find("Eff_HeroDun(Clone)"));
		Fight.Hit("EnemyBullet_fly_0");
		Host.Step(0.02f);
		Assert.Equal(3, RunGameDatas.N_HERO_HEALT);
		Assert.False(RunGameDatas.B_ISHUDUN);
		Assert.Null(GameObject.Find("Eff_HeroDun(Clone)"));
		Assert.NotNull(GameObject.Find("Eff_HeroDun1(Clone)"));
		UILabel time = GameObject.Find("ui_State_Hudun").GetComponentInChildren<UILabel>();
		// The shield icon's label starts at 60 and reads 50 ten seconds later, so it counts whole
		// seconds down.
		Assert.Equal("60", time.text);
		Assert.Equal(1, time.alpha);

		Fight.Hit("EnemyBullet_plane_0");
		Host.Run(0.1f);
		Assert.Equal(2, RunGameDatas.N_HERO_HEALT);
		Assert.Equal(Color.red, RunGameDatas.OBJ_HERO.GetComponent<SpriteRenderer>().color);
		Assert.NotNull(GameObject.Find("ui_eff_beHitSence(Clone)"));
		Host.Run(10);
		Assert.Equal("50", time.text);
		// 63.6 s after the first hit the shield is back with one point, its label faded to alpha 0
		// and the hero's red tint gone.
		Host.Run(53.5f);
		Assert.True(RunGameDatas.B_ISHUDUN);
		Assert.Equal(1, RunGameDatas.N_HUDUN_HEALT);
		Assert.NotNull(GameObject.Find("Eff_HeroDun(Clone)"));
		Assert.Equal(0, time.alpha);
		Assert.Equal(Color.white, RunGameDatas.OBJ_HERO.GetComponent<SpriteRenderer>().color);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheItemShieldTakesThreeHitsTurningThenBreakingBeforeAHeartIsLost()
	{
		Fight.StartRun("0", "imshhsdp", "1");
		Host.Run(3.1f);
		ParticleSystem ring = GameObject.Find("guangquan").GetComponent<ParticleSystem>();
		Fight.Hit("EnemyBullet_fly_1");
		// Each hit on the item shield lowers N_HUDUN_HEALT by one and recolours the guangquan
		// ring; the third breaks it with the hearts still at 3.
		Assert.Equal(2, RunGameDatas.N_HUDUN_HEALT);
		Assert.Equal(new Color(255, 100, 0), ring.startColor);
		Fight.Hit("EnemyBullet_Waterup_0");
		Assert.Equal(1, RunGameDatas.N_HUDUN_HEALT);
		Assert.Equal(new Color(255, 0, 0), ring.startColor);
		Fight.Hit("EnemyBullet_Waterdown_0");
		Host.Step(0.02f);
		Assert.False(RunGameDatas.B_ISHUDUN);
		Assert.Null(GameObject.Find("Eff_HeroDun(Clone)"));
		Assert.Equal(3, RunGameDatas.N_HERO_HEALT);
		// A water item costs a heart like a shot, yet it leaves the enemy list and the water-item
		// count at 0 without raising KILLENEMYS.
		Fight.Hit("enemy_waterItem_0");
		Host.Step(0.02f);
		Assert.Equal(2, RunGameDatas.N_HERO_HEALT);
		Assert.Empty(RunGameDatas.listAllEnemy);
		Assert.Equal(0, RunGameDatas.N_STAGE_WATERITEM_STAGEEMINES);
		Assert.Equal(0, RunGameDatas.KILLENEMYS);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AtNoHeartsTheHeroDiesTheBoatDriftsBackAndTheDeadMenuCountsDownToTheGameOverScreen()
	{
		Fight.StartRun("0");
		Hold(1);
		GameObject boat = GameObject.Find("Boat_0");
		Assert.True(boat.transform.position.x > -4);
		foreach (string strBullet in new[] { "EnemyBullet_fly_0", "EnemyBullet_plane_3", "EnemyBullet_Waterdown_0" })
			Fight.Hit(strBullet);
		// Three shots at three hearts kill the hero within one frame; the dead menu is absent at
		// first and is waited for, up to Time.time 20, while the boat drifts back to about x =
		// -4.58.
		Host.Step(0.02f);
		Assert.True(RunGameDatas.B_HERO_ISDEAD);
		Assert.Equal("Hero_0_19", RunGameDatas.OBJ_HERO.GetComponent<SpriteRenderer>().sprite.name);
		Assert.NotNull(GameObject.Find("Eff_HeroDead(Clone)"));
		Assert.Null(GameObject.Find("ui_emnu_HeroDead(Clone)"));
		while (GameObject.Find("ui_emnu_HeroDead(Clone)") == null && Time.time < 20) Host.Step(0.02f);
		Assert.InRange(boat.transform.position.x, -4.61f, -4.55f);
		Assert.True(RunGameDatas.B_GAMESTOP);
		UILabel count = GameObject.Find("ui_lbl_ReLiveTime").GetComponent<UILabel>();
		// 1.1 s after the menu appears its countdown reads 4; 4 s later the game-over screen has
		// replaced it and the play GUI is gone.
		Host.Run(1.1f);
		Assert.Equal("4", count.text);
		Host.Run(4);
		Assert.NotNull(GameObject.Find("ui_emnu_GameOver(Clone)"));
		Assert.Null(GameObject.Find("ui_emnu_HeroDead(Clone)"));
		Assert.Null(GameObject.Find("ui_playGUI"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheHeroDiesOnceAndBoat5RevivesForFreeOnlyTheFirstTime()
	{
		Fight.StartRun("5");
		Hold(0.5f);
		// Five shots against three hearts: the two extra shots land on a dead hero, and only one
		// death effect exists, so a death is handled once.
		for (int i = 0; i < 5; i++) Fight.Hit("EnemyBullet_fly_0");
		Assert.True(RunGameDatas.B_HERO_ISDEAD);
		Assert.Equal(1, MainScene.Count("Eff_HeroDead(Clone)"));
		// Boat 5's revive comes by itself within a second, with one heart and RELIVE_COUNT at 1;
		// the next death opens the dead menu, because the free revive is spent.
		Host.Run(1);
		Assert.False(RunGameDatas.B_HERO_ISDEAD);
		Assert.Equal(1, RunGameDatas.N_HERO_HEALT);
		Assert.Equal(1, RunGameDatas.RELIVE_COUNT);
		Assert.Null(GameObject.Find("ui_emnu_HeroDead(Clone)"));
		Fight.Hit("EnemyBullet_fly_0");
		Host.Run(0.5f);
		Assert.True(RunGameDatas.B_HERO_ISDEAD);
		Assert.Equal(1, MainScene.Count("ui_emnu_HeroDead(Clone)"));
		Assert.Equal(1, RunGameDatas.RELIVE_COUNT);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ReliveTakesFiveDiamondsAndWithFewerShowsNoDiamonds()
	{
		// The run starts with "dm" at 4, as the later read shows.
		Fight.StartRun("0", "dm", "4");
		for (int i = 0; i < 3; i++) Fight.Hit("EnemyBullet_fly_0");
		Host.Run(0.5f);
		GameObject menu = GameObject.Find("ui_emnu_HeroDead(Clone)");
		GameObject relive = GameObject.Find("ui_Btn_reLife");
		// With 4, the relive button only shows the no-diamonds label: nothing is taken, the hero
		// stays dead, and the menu stays, which Assert.True(menu) checks through Unity's
		// object-to-bool conversion.
		relive.SendMessage("OnClick");
		Host.Step(0.02f);
		Assert.Equal(1, GameObject.Find("ui_lbl_NoDiamonds").GetComponent<UILabel>().alpha);
		Assert.Equal(4, RunGameDatas.LoadGameLongDatas("dm"));
		Assert.True(RunGameDatas.B_HERO_ISDEAD);
		Assert.True(menu);

		RunGameDatas.SaveGameDatas("dm", "7");
		// With 7, a relive takes 5 and leaves 2, destroys the menu, resumes the run with one heart
		// shown by OBJ_HP1 alone, and stops the countdown, so no game-over screen appears in the
		// next 6 s.
		relive.SendMessage("OnClick");
		Host.Step(0.02f);
		Assert.Equal(2, RunGameDatas.LoadGameLongDatas("dm"));
		Assert.False(menu);
		Assert.False(RunGameDatas.B_HERO_ISDEAD);
		Assert.False(RunGameDatas.B_GAMESTOP);
		Assert.Equal(1, RunGameDatas.N_HERO_HEALT);
		Assert.Equal(1, RunGameDatas.RELIVE_COUNT);
		Assert.True(RunGameDatas.OBJ_HP1.activeSelf);
		Assert.False(RunGameDatas.OBJ_HP2.activeSelf);
		Host.Run(6);
		Assert.Null(GameObject.Find("ui_emnu_GameOver(Clone)"));
		Assert.Empty(Host.Errors);
	}
}
