/*
 * Checks the three mission slots kept in saved data under the "mis1" to "mis3" keys. It covers how
 * a launch fills them from the Missions resource's easy or special, medium and hard groups, how a
 * run's counts move their progress, and how the game-over screen pays out gold and experience and
 * raises the level. It also covers how the missions menu skips a slot for diamonds and how the
 * loading picture picks its tip. Slot writes a mission straight into saved data so a case can
 * start near a goal, and InGroup reads the same resource to tell which group a picked mission came
 * from. Most cases clear PlayerPrefs first, because every value lives there between cases.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Jobs 12, 13, 14 and 18: missions, the game-over screen, the missions menu and tips.
public class MissionTests
{
	/// <summary>A launch: the first frames run GameMain.Start, and the loading picture slides away.</summary>
	static void Launch()
	{
		// Build makes the main scene and Load plays its start-up frames; calling both again acts
		// as a second launch that reads what the first one saved.
		MainScene.Build();
		MainScene.Load();
	}

	/// <summary>Writes a slot as a saved game holds it.</summary>
	static void Slot(int n, string cont, string type, string enemy, long target, long progress, long exp)
	{
		// Every key of slot n starts with "mis" and n; "mater" is the shown text, built here as
		// content, type and target joined by spaces, which is what the labels are compared with
		// later, and "fin" starts as false.
		string s = "mis" + n;
		RunGameDatas.SaveGameDatas(s + "cont", cont);
		RunGameDatas.SaveGameDatas(s + "ty", type);
		RunGameDatas.SaveGameDatas(s + "enemytype", enemy);
		RunGameDatas.SaveGameDatas(s + "val", target.ToString());
		RunGameDatas.SaveGameDatas(s + "nvl", progress.ToString());
		RunGameDatas.SaveGameDatas(s + "epc", exp.ToString());
		RunGameDatas.SaveGameDatas(s + "mater", cont + " " + type + " " + target);
		RunGameDatas.SaveGameDatas(s + "fin", "false");
	}

	static string Str(string key) { return RunGameDatas.LoadGameStringDatas(key); }
	static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }
	static bool Shown(string name) { return GameObject.Find(name) != null; }
	/// <summary>
	/// Click sends OnClick and then plays one 0.02 s frame, so the handler's effects are visible to
	/// the next assertion.
	/// </summary>
	static void Click(string name) { GameObject.Find(name).SendMessage("OnClick"); Host.Step(0.02f); }

	/// <summary>Whether the text is a showmatter of the Missions data's group.</summary>
	static bool InGroup(string group, string mater)
	{
		// Takes the text between the group's opening and closing tags and looks for the exact
		// showmatter attribute; the opening tag must be in the resource, since without it IndexOf
		// gives -1 and Substring throws.
		string xml = Resources.Load("Missions").ToString();
		int from = xml.IndexOf("<" + group + ">");
		return xml.Substring(from, xml.IndexOf("</" + group + ">") - from).Contains("showmatter=\"" + mater + "\"");
	}

	[Fact]
	public void ALaunchPicksAMissionOfEachDifficulty()
	{
		PlayerPrefs.DeleteAll();
		Launch();

		// Slot 1 may hold a special mission worth 5 experience or an easy one worth 1; slot 2 is
		// medium and slot 3 hard, worth 3, and every slot starts at progress 0 and unfinished.
		bool bSpecial = InGroup("specialmission", Str("mis1mater"));
		Assert.True(bSpecial ? Str("mis1epc") == "5" : InGroup("easymission", Str("mis1mater")) && Str("mis1epc") == "1");
		Assert.True(InGroup("mediummission", Str("mis2mater")));
		Assert.True(InGroup("hardmission", Str("mis3mater")));
		Assert.Equal("3", Str("mis3epc"));
		for (int i = 1; i <= 3; i++)
		{
			Assert.Equal("0", Str("mis" + i + "nvl"));
			Assert.False(MissionsManager.MisFinish(i));
		}
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ANextLaunchRefillsAnEmptySlotAndKeepsTheFilledOnes()
	{
		PlayerPrefs.DeleteAll();
		Launch();
		Slot(1, "total", "kill", "fly", 20, 5, 100);
		Slot(3, "single", "relive", "", 2, 0, 100);
		// Emptying slot 2 blanks its content key; the next launch refills only that slot, with a
		// medium mission worth 2, and keeps slot 1's progress of 5 and slot 3's text.
		MissionsManager.ClearMisSavedata(2);
		Assert.Equal(string.Empty, Str("mis2cont"));

		Launch();
		Assert.True(InGroup("mediummission", Str("mis2mater")));
		Assert.Equal("2", Str("mis2epc"));
		Assert.Equal("total kill 20", Str("mis1mater"));
		Assert.Equal("5", Str("mis1nvl"));
		Assert.Equal("single relive 2", Str("mis3mater"));
	}

	[Fact]
	public void TheGameOverScreenShowsTheRunAndRewardsAFinishedMission()
	{
		PlayerPrefs.DeleteAll();
		Launch();
		// Boat 2, with 20% more gold and experience, is the one in use on the next launch, and the
		// last run's distance is still saved.
		RunGameDatas.SaveGameDatas("ubidx", "2");
		RunGameDatas.SaveGameDatas("gmt", "1389");
		Launch();
		Slot(1, "total", "kill", "fly", 20, 5, 100);
		Slot(2, "total", "jump", "", 3, 1, 100);
		Slot(3, "single", "relive", "", 2, 0, 100);
		RunGameDatas.SaveGameDatas("uuepc", "150");
		// This run ends before its first save of metres.
		MainScene.StartRun();
		// Three shots end the run; the kill and jump counts are set while the dead menu shows,
		// before the game-over screen reads them.
		for (int i = 0; i < 3; i++) Fight.Hit("EnemyBullet_fly_0");
		while (!Shown("ui_emnu_HeroDead(Clone)") && Time.time < 30) Host.Step(0.02f);
		// The 40 in "ggp" shows as 48 in "gp" on the game-over screen: 40 plus boat 2's 20%.
		RunGameDatas.SaveGameDatas("ggp", "40");
		RunGameDatas.KILLENEMYS = 7;
		RunGameDatas.KILL_FLY_ENEMYS = 3;
		RunGameDatas.JUMP_COUNT = 2;
		while (!Shown("ui_emnu_GameOver(Clone)") && Time.time < 30) Host.Step(0.02f);
		Host.Step(0.02f);

		Assert.False(Shown("ui_emnu_HeroDead(Clone)"));
		Assert.False(Shown("ui_playGUI"));
		Assert.Equal("距离 0米", Text("ui_lbl_thismeters"));
		Assert.Equal("累计0千米", Text("ui_lbl_allmeterscount"));
		Assert.Equal("军牌 40", Text("ui_lbl_findgoupais"));
		Assert.Equal("消除敌人 7", Text("ui_lbl_killenemys"));
		// Slot 2 reaches 3 jumps, 1 saved plus 2 from this run; the screen still shows its text
		// while the saved slot already holds a new medium mission and none is left marked
		// finished. Slot 1 rises from 5 to 8 with the 3 fly kills.
		Assert.Equal("total jump 3", Text("ui_mission_2_Label"));
		Assert.Equal(48, RunGameDatas.LoadGameLongDatas("gp"));
		// Right after the screen opens, the experience bar still shows 0.375, before the reward is
		// counted in.
		Assert.Equal(0.375f, GameObject.Find("ui_sld_GameOverExp").GetComponent<UISlider>().value, 3);
		// 100 exp and the boat's 20% on 150 pass the 200 of level 1, and 70 are left.
		Assert.Equal(2, RunGameDatas.LoadGameLongDatas("uulpc"));
		Assert.Equal(70, RunGameDatas.LoadGameLongDatas("uuepc"));
		Assert.True(InGroup("mediummission", Str("mis2mater")));
		Assert.Equal("8", Str("mis1nvl"));
		Assert.False(MissionsManager.MisFinish(1) || MissionsManager.MisFinish(2) || MissionsManager.MisFinish(3));

		// About 1.3 s in, the mission's gold lands: the +80 label appears and "gp" goes from 48 to
		// 128; 3 s later the bar shows 70 of 600 and the level sprite is LevelIco_1.
		Host.Run(1.3f);
		Assert.Equal(128, RunGameDatas.LoadGameLongDatas("gp"));
		Assert.Equal("+80", GameObject.Find("ui_lbl_MisEndGold(Clone)").GetComponent<UILabel>().text);
		Host.Run(3);
		Assert.Equal(70f / 600, GameObject.Find("ui_sld_GameOverExp").GetComponent<UISlider>().value, 3);
		Assert.Equal("LevelIco_1", GameObject.Find("ui_sld_LevelSpr").GetComponent<UISprite>().spriteName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheMissionsMenuSkipsAMissionForSixDiamondsAndSlidesInANewOne()
	{
		PlayerPrefs.DeleteAll();
		Launch();
		Slot(1, "total", "kill", "fly", 20, 5, 100);
		Slot(2, "total", "jump", "", 3, 1, 100);
		RunGameDatas.SaveGameDatas("dm", "10");
		// Opening the missions menu sets B_ISINSHOP and shows the slot texts from saved data.
		Click("ui_btn_Mission");
		Assert.True(RunGameDatas.B_ISINSHOP);
		Assert.Equal("total jump 3", Text("ui_mission_2_Label"));

		// The skip button hides the missions menu behind a pay prompt; paying takes 6 of the 10 in
		// "dm", plays the eff2 effect, and disables the close button's collider until the effect
		// ends.
		Click("ui_btn_missionClean_2");
		Assert.False(Shown("ui_menu_Mission(Clone)"));
		Click("ui_btn_MissionPay");
		Assert.Equal(4, RunGameDatas.LoadGameLongDatas("dm"));
		Assert.True(Shown("ui_missionfinish_eff2"));
		Assert.False(GameObject.Find("ui_btn_MissionClose").GetComponent<BoxCollider>().enabled);
		// bSlidOut records whether Mission_2 ever passed x = -600 while the effect played, because
		// afterwards the card is back in place with its new text.
		bool bSlidOut = false;
		while (Shown("ui_missionfinish_eff2") && Time.time < 30)
		{
			Host.Step(0.02f);
			bSlidOut |= GameObject.Find("Mission_2").transform.localPosition.x < -600;
		}
		Host.Step(0.02f);

		Assert.True(bSlidOut);
		Assert.Equal(100, RunGameDatas.LoadGameLongDatas("uuepc"));
		Assert.True(InGroup("mediummission", Str("mis2mater")));
		Assert.Equal(Str("mis2mater"), Text("ui_mission_2_Label"));
		Assert.False(MissionsManager.MisFinish(2));
		// Once the effect ends, the close button and slot 1's skip button work again, and "uuepc"
		// reads 100.
		Assert.True(GameObject.Find("ui_btn_MissionClose").GetComponent<BoxCollider>().enabled);
		Assert.True(GameObject.Find("ui_btn_missionClean_1").GetComponent<UIButton>().enabled);

		// Closing clears B_ISINSHOP and brings back the main menu's experience slider.
		Click("ui_btn_MissionClose");
		Assert.False(Shown("ui_menu_Mission(Clone)"));
		Assert.False(RunGameDatas.B_ISINSHOP);
		Assert.True(Shown("ui_sld_Exp"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void WithTooFewDiamondsTheShopOpensAndCancelGoesBack()
	{
		PlayerPrefs.DeleteAll();
		Launch();
		RunGameDatas.SaveGameDatas("dm", "5");
		Click("ui_btn_Mission");
		Click("ui_btn_missionClean_1");
		// With 5 of the 6 needed, paying opens the diamond shop showing 5 instead of skipping, and
		// slot 1 stays unfinished; cancelling a later pay prompt returns to the missions menu with
		// nothing spent.
		Click("ui_btn_MissionPay");
		Assert.False(Shown("ui_Btn_MissionClean(Clone)"));
		Assert.Equal("5", Text("ui_label_baoshiNum"));
		Assert.False(MissionsManager.MisFinish(1));

		Click("ui_btn_BaoshiShopclose");
		Assert.False(Shown("ui_baoshiShop(Clone)"));
		Click("ui_btn_missionClean_1");
		Click("ui_btn_MissionPayCancel");
		Assert.True(Shown("ui_menu_Mission(Clone)"));
		Assert.False(Shown("ui_missionfinish_eff1"));
		Assert.Equal(5, RunGameDatas.LoadGameLongDatas("dm"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ARunCountsTowardsTotalAndSingleAndUseMissions()
	{
		PlayerPrefs.DeleteAll();
		// Only saved data is set up here, with no scene, and SaveMissionData is called directly
		// for each slot.
		RunGameDatas.FirstInitGameData();
		Slot(1, "single", "kill", "fly", 5, 0, 1);
		Slot(2, "total", "kill", "fly", 20, 5, 1);
		Slot(3, "use", "hero", "", 1, 0, 1);
		RunGameDatas.KILL_FLY_ENEMYS = 3;
		RunGameDatas.STR_HERO_INDEX = "0";
		// With 3 fly kills, the single mission needing 5 keeps progress 0 and the total one goes
		// from 5 to 8; with 12, the single one finishes, the total reaches 8 + 12 = 20, and the
		// use mission finishes once STR_HERO_INDEX is "1".
		for (int i = 1; i <= 3; i++) MissionsManager.SaveMissionData(i);
		Assert.Equal("0", Str("mis1nvl"));
		Assert.Equal("8", Str("mis2nvl"));
		Assert.False(MissionsManager.MisFinish(1) || MissionsManager.MisFinish(2) || MissionsManager.MisFinish(3));

		RunGameDatas.KILL_FLY_ENEMYS = 12;
		RunGameDatas.STR_HERO_INDEX = "1";
		for (int i = 1; i <= 3; i++) MissionsManager.SaveMissionData(i);
		Assert.Equal("20", Str("mis2nvl"));
		Assert.True(MissionsManager.MisFinish(1) && MissionsManager.MisFinish(2) && MissionsManager.MisFinish(3));
		// KILL_FLY_ENEMYS is static and read by later cases, so it is set back to 0.
		RunGameDatas.KILL_FLY_ENEMYS = 0;
	}

	[Fact]
	public void TheLevelStopsAt18()
	{
		PlayerPrefs.DeleteAll();
		RunGameDatas.FirstInitGameData();
		// F_EXP_ADD at 0 adds slot 1's 300 with no bonus: 3500 + 300 = 3800 at level 17 gives
		// level 18 with 400 left, and a second award at 18 leaves the level at 18.
		RunGameDatas.F_EXP_ADD = 0;
		Slot(1, "total", "jump", "", 1, 1, 300);
		RunGameDatas.SaveGameDatas("uulpc", "17");
		RunGameDatas.SaveGameDatas("uuepc", "3500");
		MissionsManager.BigLeveAddExp(1);
		Assert.Equal(18, RunGameDatas.LoadGameLongDatas("uulpc"));
		Assert.Equal(400, RunGameDatas.LoadGameLongDatas("uuepc"));

		RunGameDatas.SaveGameDatas("uuepc", "3500");
		MissionsManager.BigLeveAddExp(1);
		Assert.Equal(18, RunGameDatas.LoadGameLongDatas("uulpc"));
	}

	[Fact]
	public void TheLoadingPicturesTipLabelShowsATipFromTheTipData()
	{
		// The seed makes the 100 rebuilt loading pictures repeat the same choices on each run; the
		// shown set must equal the ten showmatter values of the Tip resource, so every tip appears
		// and nothing else does.
		UnityEngine.Random.InitState(3);
		HashSet<string> shown = new HashSet<string>();
		for (int i = 0; i < 100; i++)
		{
			MainScene.Build();
			Host.Step(0.02f);
			shown.Add(GameObject.Find("ui_lbl_Tip").GetComponent<UILabel>().text);
		}

		HashSet<string> tips = new HashSet<string>();
		foreach (Match m in Regex.Matches(Resources.Load("Tip").ToString(), "showmatter=\"([^\"]*)\"")) tips.Add(m.Groups[1].Value);
		Assert.Equal(10, tips.Count);
		Assert.True(shown.SetEquals(tips));
		Assert.Empty(Host.Errors);
	}
}
