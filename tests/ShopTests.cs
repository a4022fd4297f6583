/*
 * Exercises the shop by sending NGUI OnClick messages and stepping frames: unlocking, buying and
 * choosing heroes and boats, weapon upgrades, power-ups, level purchases, the token and diamond
 * shops, and the payment answer. Build clears the save, loads the scene and writes the given
 * values before opening the shop, so the shop opens on them. Results are checked both in the save
 * and on the labels.
 */
using System;
using UnityEngine;
using Xunit;

public class ShopTests : IDisposable
{
	/// <summary>
	/// The three arrays line up by index: a power-up's buy button, its count label and its save
	/// key.
	/// </summary>
	static readonly string[] s_props = { "ui_btn_buyDoubleGoupai", "ui_btn_buyChongci", "ui_btn_CiTie", "ui_btn_HuDun", "ui_btn_PowerUp", "ui_btn_AttSpeedUp" };
	static readonly string[] s_counts = { "ui_DoubleGoupaiNum", "ui_ChongCiNum", "ui_CiTieNum", "ui_HuDunNum", "ui_PowerUpNum", "ui_AttSpeedUpNum" };
	static readonly string[] s_keys = { "imsgp", "imsssp", "imsttsp", "imshhsdp", "imsppsusp", "imsffsusp" };

	/// <summary>
	/// xUnit disposes the class after each test, so a successful payment answer set by one test
	/// does not carry into the next.
	/// </summary>
	public void Dispose() { SDKManager.SetAnswer(PayStatus.Fail); }

	/// <summary>A fresh save with the given stored values, loaded, and the shop opened.</summary>
	static void Build(params string[] saved)
	{
		PlayerPrefs.DeleteAll();
		MainScene.Build();
		MainScene.Load();
		// The arguments come as key, value pairs and are saved after Load, so they are in place
		// when the shop opens.
		for (int i = 0; i < saved.Length; i += 2) RunGameDatas.SaveGameDatas(saved[i], saved[i + 1]);
		Click("ui_btn_showshop");
	}

	/// <summary>An NGUI click on the button of that name, and a frame.</summary>
	internal static void Click(string name)
	{
		GameObject.Find(name).SendMessage("OnClick");
		Host.Step(0.02f);
	}

	static string Text(string name) { return GameObject.Find(name).GetComponentInChildren<UILabel>().text; }

	static long Saved(string key) { return RunGameDatas.LoadGameLongDatas(key); }

	static GameObject Child(string parent, string name)
	{
		// Searches the parent's active descendants by exact name and returns null when none
		// matches, so a removed child reads as null.
		Transform child = Array.Find(GameObject.Find(parent).GetComponentsInChildren<Transform>(), t => t.name == name);
		return child == null ? null : child.gameObject;
	}

	[Fact]
	public void ShopShowsHeroesUnlocksBuysAndChoosesOneAndBackReloadsTheBoatWhoseNewHeroFires()
	{
		Build("gp", "1500", "uulpc", "3");

		Assert.True(RunGameDatas.B_ISINSHOP);
		Assert.False(RunGameDatas.OBJ_UI_SHOWSHOP.activeSelf);
		Assert.Equal("3级", Text("ui_lbl_shopBIglevel"));
		Assert.NotNull(GameObject.Find("ui_btn_useingHero#0"));
		GameObject buy = GameObject.Find("ui_btn_buyHeroGold#1");
		Assert.Equal("1500", buy.GetComponentInChildren<UILabel>().text);
		Assert.False(buy.GetComponent<BoxCollider>().enabled);

		// Unlocking slot 1 writes hh1ll and enables the buy button, which stays disabled while the
		// slot is locked.
		Child("ui_heroSlot_1", "ui_Btn_UnLock").SendMessage("OnClick");
		Assert.Equal("unlock", RunGameDatas.LoadGameStringDatas("hh1ll"));
		Assert.True(buy.GetComponent<BoxCollider>().enabled);
		// After 3.1 s the lock overlay clone is gone from the slot.
		Host.Run(3.1f);
		Assert.Null(Child("ui_heroSlot_1", "ui_Lock(Clone)"));

		Click("ui_btn_buyHeroGold#1");
		// Hero 1 costs 1500, which leaves gp at 0. The purchase sets the second character of
		// hhnum, so 100000 becomes 110000.
		Assert.Equal(0, Saved("gp"));
		Assert.Equal("0", Text("ui_label_goldNum"));
		Assert.Equal("110000", RunGameDatas.LoadGameStringDatas("hhnum"));
		Click("ui_btn_haveHero#1");
		Assert.Equal(1, Saved("uhidx"));
		Assert.NotNull(GameObject.Find("ui_btn_useingHero#1"));

		Click("ui_btn_ShopBack");
		Assert.False(RunGameDatas.B_ISINSHOP);
		Assert.Null(GameObject.Find("ui_emnu_shop(Clone)"));
		Assert.True(RunGameDatas.OBJ_UI_SHOWSHOP.activeSelf);
		// Back reloads the boat with the chosen hero, so Hero_1 replaces Hero_0.
		Assert.NotNull(GameObject.Find("Hero_1"));
		Assert.Null(GameObject.Find("Hero_0"));

		MainScene.StartRun();
		MainScene.Play(90, () => MainScene.Count("Bullet_Hero_1_gun(Clone)") > 0);
		Assert.NotEqual(0, MainScene.Count("Bullet_Hero_1_gun(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void UpgradesCostRisingGoldUpToTheLastLevel()
	{
		Build("gp", "5000", "cfgl", "3");
		Click("ui_Bullettab");
		// With cfgl at 3 the next step costs 2000. Each level adds 500, as the pistol's price goes
		// from 500 to 1000.
		Assert.Equal("500", Text("ui_btn_gunShouqiangLevelUp"));
		Assert.Equal("2000", Text("ui_btn_chongfengqiangLevelUp"));

		Click("ui_btn_gunShouqiangLevelUp");
		Assert.Equal(1, Saved("pgl"));
		Assert.Equal(4500, Saved("gp"));
		Assert.Equal("1000", Text("ui_btn_gunShouqiangLevelUp"));
		Click("ui_btn_chongfengqiangLevelUp");
		Assert.Equal("2500", Text("ui_btn_chongfengqiangLevelUp"));
		// 5000 − 500 − 2000 − 2500 = 0. Level 5 is the last, so the button loses its text and its
		// collider and takes the maxBtn sprite.
		Click("ui_btn_chongfengqiangLevelUp");
		Assert.Equal(5, Saved("cfgl"));
		Assert.Equal("0", Text("ui_label_goldNum"));
		Assert.Equal("img_HeroBulletLevelUp_1", GameObject.Find("ui_chongfengqiangLeve_4").GetComponent<UISprite>().spriteName);
		GameObject max = GameObject.Find("ui_btn_chongfengqiangLevelUp");
		Assert.Equal(string.Empty, Text(max.name));
		Assert.False(max.GetComponent<BoxCollider>().enabled);
		Assert.Equal("maxBtn", max.GetComponent<UISprite>().spriteName);
		Host.Run(0.3f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PowerUpsAddOneForTheirPriceAndLevelsAreBoughtForDiamondsUpTo18()
	{
		Build("gp", "2100", "dm", "2000", "uulpc", "16");
		Click("ui_PorpTab");
		for (int i = 0; i < 6; i++)
		{
			Click(s_props[i]);
			// Each power-up adds one to its key. The six prices together use up the 2100 given, so
			// gp ends at 0.
			Assert.Equal(1, Saved(s_keys[i]));
			Assert.Equal("1", Text(s_counts[i]));
		}
		Assert.Equal(0, Saved("gp"));

		Assert.Equal("950", Text("ui_btn_EXPUp"));
		// Level 16 to 17 costs 950 diamonds (2000 down to 1050) and 17 to 18 costs 1000 (down to
		// 50). At 18 the button is disabled.
		Click("ui_btn_EXPUp");
		Assert.Equal(17, Saved("uulpc"));
		Assert.Equal(1050, Saved("dm"));
		Assert.Equal("1000", Text("ui_btn_EXPUp"));
		Assert.Equal("17级", Text("ui_lbl_shopBIglevel"));
		Assert.Equal("LevelIco_16", GameObject.Find("ui_spr_ShopBigLevel").GetComponent<UISprite>().spriteName);
		Click("ui_btn_EXPUp");
		Assert.Equal(18, Saved("uulpc"));
		Assert.Equal(50, Saved("dm"));
		Assert.Equal("18级", Text("ui_lbl_shopBIglevel"));
		Assert.False(GameObject.Find("ui_btn_EXPUp").GetComponent<BoxCollider>().enabled);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void DiamondsBuyGoldAndABoatAndThePaymentAddsDiamondsOnlyWhenPaid()
	{
		Build("dm", "320", "hb5ll", "unlock");
		Click("ui_Btn_goupaiShop");
		// Four token packs spend all 320 diamonds for 3200 gp.
		for (int i = 0; i < 4; i++) Click("ui_btn_Buygoupai_" + i);
		Assert.Equal(0, Saved("dm"));
		Assert.Equal(3200, Saved("gp"));
		Click("ui_btn_GoupaiShopclose");
		Click("ui_Btn_baoshiShop");
		// While the payment answer is failed, the diamond packs add nothing. After
		// SetAnswer(Successful) the same four add 1430.
		for (int i = 0; i < 4; i++) Click("ui_btn_Buybaoshi_" + i);
		Assert.Equal(0, Saved("dm"));
		SDKManager.SetAnswer(PayStatus.Successful);
		for (int i = 0; i < 4; i++) Click("ui_btn_Buybaoshi_" + i);
		Assert.Equal(1430, Saved("dm"));
		Assert.Equal("1430", Text("ui_label_baoshiNum"));

		Click("ui_btn_BaoshiShopclose");
		Click("ui_boatTab");
		Assert.Equal("500", Text("ui_btn_buyBoat#5"));
		Assert.False(GameObject.Find("ui_btn_buyBoatGold#1").GetComponent<BoxCollider>().enabled);
		// Boat 5 costs 500 diamonds (1430 down to 930) and sets the last character of hbnum.
		Click("ui_btn_buyBoat#5");
		Assert.Equal(930, Saved("dm"));
		Assert.Equal("100001", RunGameDatas.LoadGameStringDatas("hbnum"));
		Click("ui_btn_haveBoat#5");
		Assert.Equal(5, Saved("ubidx"));
		Assert.NotNull(GameObject.Find("ui_btn_useingBoat#5"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TooLittleGoldOpensTheTokenShopAndTooFewDiamondsTheDiamondShop()
	{
		Build("gp", "99", "dm", "9", "uulpc", "3", "hh1ll", "unlock");
		GameObject unlock = Child("ui_heroSlot_2", "ui_Btn_UnLock");
		// Slot 2's unlock button shows suo0 and has no collider, so it cannot be clicked.
		Assert.Equal("suo0", unlock.GetComponent<UISprite>().spriteName);
		Assert.Null(unlock.GetComponent<BoxCollider>());
		foreach (string button in new[] { "ui_btn_gunShouqiangLevelUp", "ui_btn_buyDoubleGoupai", "ui_btn_buyHeroGold#1" })
		{
			// Each click with only 99 gp opens the token shop in place of the purchase, and the
			// shop menu cannot be found until that shop closes.
			Click("ui_Bullettab");
			Click(button);
			Assert.Null(GameObject.Find("ui_emnu_shop(Clone)"));
			Click("ui_btn_GoupaiShopclose");
			Assert.Null(GameObject.Find("ui_goupaiShop(Clone)"));
		}
		Assert.Equal(0, Saved("pgl"));
		Assert.Equal(0, Saved("imsgp"));
		Assert.Equal("100000", RunGameDatas.LoadGameStringDatas("hhnum"));

		Click("ui_Btn_goupaiShop");
		// With 9 diamonds a token pack is refused too. The token shop closes and the diamond shop
		// opens, and the close button then shuts it.
		Click("ui_btn_Buygoupai_0");
		Assert.Null(GameObject.Find("ui_goupaiShop(Clone)"));
		Click("ui_btn_BaoshiShopclose");
		Click("ui_PorpTab");
		Click("ui_btn_EXPUp");
		Assert.NotNull(GameObject.Find("ui_baoshiShop(Clone)"));
		// None of the refused purchases changed gp, dm or the level.
		Assert.Equal(99, Saved("gp"));
		Assert.Equal(9, Saved("dm"));
		Assert.Equal(3, Saved("uulpc"));
		Assert.Empty(Host.Errors);
	}
}
