/*
 * Builds the scene, steps Host frames and checks what the title and play screens show: the
 * experience bar, level text and icon, the fading tap label, the shield icon, metres, ammo, hearts
 * and the hero head icon. Each test starts from a fresh save with its own level and experience.
 */
using UnityEngine;
using Xunit;

public class ScreenTests
{
	static string Label(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

	static string Icon(string name) { return GameObject.Find(name).GetComponent<UISprite>().spriteName; }

	/// <summary>
	/// uulpc and uuepc are written after FirstInitGameData, so the chosen level and experience
	/// replace the defaults.
	/// </summary>
	static void NewLaunch(string strLevel, string strExp)
	{
		PlayerPrefs.DeleteAll();
		RunGameDatas.FirstInitGameData();
		RunGameDatas.SaveGameDatas("uulpc", strLevel);
		RunGameDatas.SaveGameDatas("uuepc", strExp);
	}

	[Fact]
	public void PlayScreenShowsTheRunsLevelMetresAmmoHeartsAndIcons()
	{
		NewLaunch("2", "300");
		RunGameDatas.SaveGameDatas("ubidx", "4");
		MainScene.Build();
		Host.Step(0.02f);
		Assert.Equal(0.5f, GameObject.Find("ui_sld_Exp").GetComponent<UISlider>().value, 4);
		Assert.Equal("2级", Label("ui_lbl_UserLevels"));
		// Level 2 with 300 experience fills half the bar. The icon index is one below the level,
		// so level 2 shows LevelIco_1.
		Assert.Equal("LevelIco_1", Icon("ui_spr_LevelIcon"));
		UILabel tap = GameObject.Find("ui_lbl_TapGame").GetComponent<UILabel>();
		float fTap = tap.alpha;
		Host.Run(0.2f);
		// 0.2 s of frames lowers the tap label's alpha by exactly 0.2.
		Assert.Equal(fTap - 0.2f, tap.alpha, 3);

		MainScene.StartRun();
		UISprite shield = GameObject.Find("ui_State_Hudun").GetComponent<UISprite>();
		Assert.Equal(0f, shield.alpha);
		// Boat 4's own shield comes up 3 s into the run, and its status icon pulses from then on.
		float fMax = 0;
		// 225 frames of 0.02 s cover 4.5 s, past the 3 s mark, so the shield reaches full alpha
		// and is then caught mid-pulse.
		for (int i = 0; i < 225; i++)
		{
			Host.Step(0.02f);
			fMax = System.Math.Max(fMax, shield.alpha);
		}
		Assert.Equal(1f, fMax);
		Assert.InRange(shield.alpha, 0.05f, 0.95f);
		// the title's experience bar has slid away with the background and is removed
		Assert.Null(GameObject.Find("ui_sld_Exp"));
		Assert.Equal(0f, GameObject.Find("ui_State_citie").GetComponent<UISprite>().alpha);

		long lMeters = RunGameDatas.REALMETERS;
		RunGameDatas.N_WEAPON_BULLETS = 18;
		RunGameDatas.N_HERO_HEALT = 2;
		// One frame copies the run values into the labels and hearts. Health 2 hides only the
		// third heart.
		Host.Step(0.02f);
		Assert.True(lMeters > 0);
		Assert.Equal(lMeters + " M", Label("ui_riceNum"));
		Assert.Equal("X 18", Label("ui_zidanNum"));
		Assert.False(RunGameDatas.OBJ_HP3.activeSelf);
		Assert.True(RunGameDatas.OBJ_HP2.activeSelf && RunGameDatas.OBJ_HP1.activeSelf);

		// The hero chosen in the shop shows on the play screen when it comes back.
		RunGameDatas.STR_HERO_INDEX = "5";
		RunGameDatas.OBJ_UI_PLAYGUI.SetActive(false);
		RunGameDatas.OBJ_UI_PLAYGUI.SetActive(true);
		Assert.Equal("heroIco_5", Icon("ui_HeroHead_Icon"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HeartsFollowHealthAlsoWhileStoppedWhenMetresAndTapLabelWait()
	{
		NewLaunch("1", "0");
		MainScene.Build();
		Host.Step(0.02f);
		GameObject[] hearts = { RunGameDatas.OBJ_HP1, RunGameDatas.OBJ_HP2, RunGameDatas.OBJ_HP3 };
		// Health 4 matches no branch and leaves the hearts as they were.
		int nShown = 3;
		foreach (int nHealt in new[] { 2, 4, 3, 1, 4, -1, 3, 0 })
		{
			RunGameDatas.N_HERO_HEALT = nHealt;
			Host.Step(0.02f);
			// Health at or below zero hides every heart, for example -1 gives Max(-1, 0) = 0
			// hearts shown.
			if (nHealt != 4) nShown = System.Math.Max(nHealt, 0);
			for (int i = 0; i < 3; i++) Assert.Equal(i < nShown, hearts[i].activeSelf);
		}

		UILabel tap = GameObject.Find("ui_lbl_TapGame").GetComponent<UILabel>();
		// While B_GAMESTOP is set, the metres label and the tap fade hold still, but the hearts
		// still follow health 3.
		RunGameDatas.B_GAMESTOP = true;
		RunGameDatas.REALMETERS = 25;
		RunGameDatas.N_HERO_HEALT = 3;
		float fTap = tap.alpha;
		Host.Run(0.2f);
		RunGameDatas.B_GAMESTOP = false;
		Assert.Equal("0 M", Label("ui_riceNum"));
		Assert.Equal(fTap, tap.alpha);
		Assert.True(RunGameDatas.OBJ_HP3.activeSelf);

		// The tap label fades out over 50 frames and turns back at zero.
		float fMin = 1;
		for (int i = 0; i < 70; i++)
		{
			Host.Step(0.02f);
			fMin = System.Math.Min(fMin, tap.alpha);
		}
		// A dip below 0.03 followed by a value above 0.3 shows the fade turned back up within the
		// 70 frames.
		Assert.True(fMin < 0.03f && tap.alpha > 0.3f);
		Assert.Equal("25 M", Label("ui_riceNum"));
	}

	[Fact]
	public void LevelBarIsFullFromLevel18AndLevelIconsFollowTheLevelWhenShownAgain()
	{
		NewLaunch("18", "50");
		MainScene.Build();
		MainScene.Load();
		// From level 18 the bar is full whatever the experience, here 50.
		Assert.Equal(1f, GameObject.Find("ui_sld_Exp").GetComponent<UISlider>().value);
		Assert.Equal("18级", Label("ui_lbl_UserLevels"));
		Assert.Equal("LevelIco_17", Icon("ui_spr_LevelIcon"));
		ShopTests.Click("ui_btn_showshop");
		Assert.Equal("LevelIco_17", Icon("ui_spr_ShopBigLevel"));

		RunGameDatas.SaveGameDatas("uulpc", "17");
		RunGameDatas.SaveGameDatas("uuepc", "900");
		Host.Step(0.02f);
		// The open shop keeps its old icon after the save changes. Only reopening it reads level
		// 17 and shows LevelIco_16.
		Assert.Equal("LevelIco_17", Icon("ui_spr_ShopBigLevel"));
		ShopTests.Click("ui_btn_ShopBack");
		ShopTests.Click("ui_btn_showshop");
		Assert.Equal("LevelIco_16", Icon("ui_spr_ShopBigLevel"));

		// Rebuilding rereads the save: level 17 with 900 experience fills a quarter of the bar.
		MainScene.Build();
		Host.Step(0.02f);
		Assert.Equal(0.25f, GameObject.Find("ui_sld_Exp").GetComponent<UISlider>().value, 4);
		Assert.Equal("17级", Label("ui_lbl_UserLevels"));
		Assert.Equal("LevelIco_16", Icon("ui_spr_LevelIcon"));
	}
}
