/*
 * Plays runs up to the weapon panel, the pause menu, the game-over screen and the exit dialog, and
 * checks what each button does to saved tokens and gold, to the run state in RunGameDatas, and to
 * time. RunToWeaponPanel seeds the random generator, starts from a fresh save and plays until the
 * panel opens at stage 0. It then overwrites "ggp" and "gp" so prices can be checked against known
 * sums. Click here only sends OnClick, so cases call Host.Step themselves when the effect needs a
 * frame.
 */
using UnityEngine;
using Xunit;

public class PauseTests
{
	/// <summary>The main scene of a fresh save, loaded.</summary>
	static void Build()
	{
		PlayerPrefs.DeleteAll();
		MainScene.Build();
		MainScene.Load();
	}

	/// <summary>Starts a run and plays it until the weapon panel opens at stage 0.</summary>
	static void RunToWeaponPanel(long lTokens, long lGold)
	{
		UnityEngine.Random.InitState(7);
		Build();
		MainScene.StartRun();
		MainScene.Play(30, () => GameObject.Find("ui_BuyWeapon(Clone)") != null);
		Assert.Equal(0, RunGameDatas.STAGE);
		RunGameDatas.SaveGameDatas("ggp", lTokens.ToString());
		RunGameDatas.SaveGameDatas("gp", lGold.ToString());
	}

	static void Click(string name) { GameObject.Find(name).SendMessage("OnClick"); }

	[Fact]
	public void WeaponPanelSellsAWeaponForTokensThenGoldThatFliesToTheWeaponSlot()
	{
		RunToWeaponPanel(50, 100);
		// The daodan costs 80 here: the 50 in "ggp" go first and 30 comes from "gp", leaving 70;
		// the bullets, name and power are set at once, before any frame runs.
		Click("ui_btn_daodan");
		Assert.Equal(0, RunGameDatas.LoadGameLongDatas("ggp"));
		Assert.Equal(70, RunGameDatas.LoadGameLongDatas("gp"));
		Assert.Equal(18, RunGameDatas.N_WEAPON_BULLETS);
		Assert.Equal("Bullet_Hero_daodan", RunGameDatas.STR_GAMEING_BULLET_NAME);
		Assert.Equal(RunGameDatas.N_HERO_BULLET_POWER_DAODAN, RunGameDatas.N_GAMEING_BULLET_POWER);
		Host.Step(0.02f);
		Assert.Null(GameObject.Find("ui_BuyWeapon(Clone)"));
		Assert.NotNull(GameObject.Find("prop_daodao(Clone)"));

		// The prop_daodao effect is gone within 0.6 s, and the weapon's icon now sits under
		// ui_weaponmask.
		Host.Run(0.6f);
		Assert.Null(GameObject.Find("prop_daodao(Clone)"));
		Assert.Equal("ui_weaponmask", GameObject.Find("ui_Bullet_Hero_daodan(Clone)").transform.parent.name);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void WeaponPanelRefusesTooFewTokensAndClosesWhenItsBarRunsOut()
	{
		RunToWeaponPanel(40, 39);
		// With 40 and 39 the chongfengqiang is refused: nothing is taken, and a not-enough label
		// appears under UI Root for less than a second.
		Click("ui_btn_chongfengqiang");
		Host.Step(0.02f);
		Assert.Equal("UI Root", GameObject.Find("ui_lbl_ByWpNoGold(Clone)").transform.parent.name);
		Assert.Equal(40, RunGameDatas.LoadGameLongDatas("ggp"));
		Assert.Equal(39, RunGameDatas.LoadGameLongDatas("gp"));
		Host.Run(1);
		Assert.Null(GameObject.Find("ui_lbl_ByWpNoGold(Clone)"));

		// The unbought panel is still open 4.5 s after the refusal and closes within the next
		// second as its bar runs out.
		Host.Run(3.5f);
		Assert.NotNull(GameObject.Find("ui_BuyWeapon(Clone)"));
		Host.Run(1);
		Assert.Null(GameObject.Find("ui_BuyWeapon(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PauseStopsTheRunAndItsTweensUntilContinue()
	{
		RunToWeaponPanel(80, 0);
		// Slot 1's text is saved before pausing so the pause menu's mission label can be compared
		// with it.
		RunGameDatas.SaveGameDatas("mis1mater", "mission one");
		Click("ui_btn_sandanqiang");
		Host.Step(0.02f);
		Click("ui_gamepause");
		Assert.True(RunGameDatas.B_GAMESTOP);
		Assert.False(RunGameDatas.OBJ_UI_PLAYGUI.activeSelf);
		Assert.Equal("mission one", GameObject.Find("ui_mission_1_Label").GetComponent<UILabel>().text);
		long lMeters = RunGameDatas.REALMETERS;
		Vector3 vecProp = GameObject.Find("prop_sandanqiang(Clone)").transform.position;
		// Holding Escape for 1 s while paused opens no exit dialog, and neither the metres nor the
		// bought prop move.
		Input.SetKey(KeyCode.Escape, true);
		Host.Run(1);
		Input.SetKey(KeyCode.Escape, false);
		Assert.Equal(lMeters, RunGameDatas.REALMETERS);
		Assert.Equal(vecProp, GameObject.Find("prop_sandanqiang(Clone)").transform.position);
		Assert.Equal(0, MainScene.Count("ui_ExitGame(Clone)"));

		// After continue, one second of play raises REALMETERS and shows the sandanqiang's icon.
		Click("ui_btn_continueGame");
		Host.Run(1);
		Assert.False(RunGameDatas.B_GAMESTOP);
		Assert.False(RunGameDatas.B_ISINSHOP);
		Assert.Null(GameObject.Find("ui_menu_Pause(Clone)"));
		Assert.True(RunGameDatas.OBJ_UI_PLAYGUI.activeSelf);
		Assert.True(RunGameDatas.REALMETERS > lMeters);
		Assert.NotNull(GameObject.Find("ui_Bullet_Hero_sandanqiang(Clone)"));
		Assert.Empty(Host.Errors);
	}

	/// <summary>Three enemy shots take the hero's hearts; plays frames until the game-over screen shows.</summary>
	static void Die()
	{
		for (int i = 0; i < 3; i++) Fight.Hit("EnemyBullet_fly_0");
		// Steps for up to 30 s of Time.time from now, then one frame more so the game-over
		// screen's own first frame has run.
		for (float fEnd = Time.time + 30; GameObject.Find("ui_emnu_GameOver(Clone)") == null && Time.time < fEnd; ) Host.Step(0.02f);
		Host.Step(0.02f);
	}

	[Fact]
	public void BackToBaseKeepsTheRunsTokensAndTheGameOverScreenPlaysAgainOrGoesBackToTheMainMenu()
	{
		UnityEngine.Random.InitState(7);
		Build();
		RunGameDatas.SaveGameDatas(RunGameDatas.USERDATA_USEHERO_INDEX, "1");
		MainScene.StartRun();
		// Hero 1 is in use, and play goes on for up to 60 s until the run has earned some "ggp".
		MainScene.Play(60, () => RunGameDatas.LoadGameLongDatas("ggp") > 0);
		long lTokens = RunGameDatas.LoadGameLongDatas("ggp");
		Assert.True(lTokens > 0);
		Click("ui_gamepause");
		// Back to base moves the run's tokens into "gp", ends the run and returns to the start
		// button.
		Click("ui_btn_backBase");
		Host.Step(0.02f);
		Assert.Equal(lTokens, RunGameDatas.LoadGameLongDatas("gp"));
		Assert.False(RunGameDatas.B_GAMERUN);
		Assert.NotNull(GameObject.Find("ui_btn_GameStart"));
		MainScene.StartRun();
		Assert.True(RunGameDatas.B_GAMERUN);
		// nGunPower holds a fresh run's gun power so a later start can show that it is not raised
		// again.
		int nGunPower = RunGameDatas.N_HERO_BULLET_POWER_PUTONG;

		Die();
		long lGold = RunGameDatas.LoadGameLongDatas("gp");
		Click("ui_btn_backMainSence");
		Host.Step(0.02f);
		Assert.False(RunGameDatas.B_GAMERUN);
		// a tap on start while the ferry waits at the quay does not start the run a second time
		MainScene.Play(30, () => GameObject.Find("tiaodan").GetComponent<TweenRotation>().enabled);
		// The start tap comes once the tiaodan tween runs; the run then starts once, and after 2 s
		// the gun power and the gold are unchanged.
		Click("ui_btn_GameStart");
		for (float fEnd = Time.time + 30; !RunGameDatas.B_GAMERUN && Time.time < fEnd; ) Host.Step(0.02f);
		Assert.True(RunGameDatas.B_GAMERUN);
		Host.Run(2);
		Assert.Equal(nGunPower, RunGameDatas.N_HERO_BULLET_POWER_PUTONG);
		Assert.Equal(lGold, RunGameDatas.LoadGameLongDatas("gp"));

		Die();
		lGold = RunGameDatas.LoadGameLongDatas("gp");
		Click("ui_btn_BackMainMenu");
		// Back to main menu is followed by Load to play the menu's start-up frames, and the gold
		// from the run stays saved.
		MainScene.Load();
		Assert.NotNull(GameObject.Find("ui_btn_GameStart"));
		Assert.False(RunGameDatas.B_GAMERUN);
		Assert.Equal(lGold, RunGameDatas.LoadGameLongDatas("gp"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void EscapeOpensOneExitDialogThatStopsTimeUntilClosedOrQuits()
	{
		Build();
		// Escape stays held across several frames, yet only one dialog opens; it sets timeScale to
		// 0, hides the shop panel and turns on the camera's BlurEffect, and closing it undoes all
		// three.
		Input.SetKey(KeyCode.Escape, true);
		Host.Run(0.1f);
		Assert.Equal(1, MainScene.Count("ui_ExitGame(Clone)"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(RunGameDatas.OBJ_UI_SHOWSHOP.activeSelf);
		Assert.True(Camera.main.GetComponent<BlurEffect>().enabled);
		Input.SetKey(KeyCode.Escape, false);

		Click("ui_exitgameClose");
		Host.Step(0.02f);
		Assert.Equal(0, MainScene.Count("ui_ExitGame(Clone)"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(RunGameDatas.OBJ_UI_SHOWSHOP.activeSelf);
		Assert.False(Camera.main.GetComponent<BlurEffect>().enabled);

		Input.SetKey(KeyCode.Escape, true);
		Host.Step(0.02f);
		// With the dialog open again, the exit button asks the application to quit.
		Click("ui_btn_exitGame");
		Assert.True(Application.quitRequested);
		Assert.Empty(Host.Errors);
	}
}
