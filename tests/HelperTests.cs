using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HelperTests
{
	[Fact]
	public void AtlasSpriteIsCutOutByTheXYWidthAndHeightOfItsEntry()
	{
		Host.Reset();
		Texture2D atlas = new Texture2D(8, 8);
		for (int x = 0; x < 8; x++)
			for (int y = 0; y < 8; y++) atlas.SetPixel(x, y, new Color(x / 8f, y / 8f, 0));
		Resources.Register("Textrues/Atlas/ui", atlas, new TextAsset("<TextureAtlas><sprite n=\"a\" x=\"0\" y=\"0\" w=\"2\" h=\"2\"/><sprite n=\"b\" x=\"4\" y=\"2\" w=\"3\" h=\"3\"/></TextureAtlas>"));
		LoadClipSprite clip = MainScene.Make("clip", null, typeof(LoadClipSprite)).GetComponent<LoadClipSprite>();
		Sprite spr = clip.LoadClipSpr("b", "Textrues/Atlas/ui");
		Assert.Equal(3, spr.texture.width);
		Assert.Equal(3, spr.texture.height);
		Assert.Equal(3f, spr.rect.height);
		// Entry y counts rows from the atlas's top: its first row is texture row 8 - 1 - 2 = 5.
		for (int k = 0; k < 3; k++)
			for (int c = 0; c < 3; c++) Assert.Equal(atlas.GetPixel(4 + c, 5 - k), spr.texture.GetPixel(c, 2 - k));
		Assert.Null(clip.LoadClipSpr("c", "Textrues/Atlas/ui").texture);
	}

	[Fact]
	public void EndedEffectsAndAnimationEventsRemoveTheirObjectsAndTheWaterColliderFollowsItsMesh()
	{
		// In a played run the hero's casings go once their particles have ended (at 1 s), and a shot-down
		// flyer's blood once both of its systems have (at 1 s and 2 s).
		Fight.StartRun("0");
		Fight.Spawn("enemy_fly_0", new Vector3(-4, 2, 0));
		GameObject blood = null;
		MainScene.Play(20, () => (blood = GameObject.Find("Eff_FlyDeadBoold(Clone)")) != null);
		List<Transform> casings = MainScene.AllOf<Transform>().FindAll(t => t.name == "Eff_HeroDanKe(Clone)");
		Assert.NotEmpty(casings);
		Host.Run(1.1f);
		Assert.True(blood);
		Assert.All(casings, casing => Assert.False(casing));
		Host.Run(1);
		Assert.False(blood);

		// A hold's wake loops while the finger stays, and goes once the release has ended it.
		BoatAndHeroTests.Finger(200, true);
		MainScene.Play(1);
		GameObject wake = GameObject.Find("Eff_WaterTailing(Clone)");
		MainScene.Play(5);
		Assert.True(wake);
		BoatAndHeroTests.Finger(200, false);
		MainScene.Play(0.1f);
		Assert.False(wake);

		// A hit's full-screen flash goes at the end of its clip, by the clip's event.
		Fight.Hit("EnemyBullet_fly_0");
		GameObject flash = null;
		MainScene.Play(0.2f, () => (flash = GameObject.Find("ui_eff_beHitSence(Clone)")) != null);
		MainScene.Play(0.4f);
		Assert.True(flash);
		MainScene.Play(0.2f);
		Assert.False(flash);

		// The scene's water collider holds the water's mesh.
		GameObject water = GameObject.Find("WaterStage_Start");
		Assert.Same(water.GetComponent<MeshFilter>().mesh, water.GetComponent<MeshCollider>().sharedMesh);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LoadingPictureFitsTheScreenWaitsSlidesAwayAndLeavesTheShopState()
	{
		PlayerPrefs.DeleteAll();
		MainScene.Build();
		Camera cam = Camera.main;
		cam.aspect = 1136f / 960f;
		// The UI root, scaled for a 640-pixel-high screen, gives the camera its field of 7.3.
		Assert.Equal(7.3f, cam.fieldOfView, 4);

		// The scene's 1136 by 640 picture waits 1 s, then slides away at 2000 a second until past -1136.
		GameObject loading = GameObject.Find("TestLoding");
		UITexture tex = loading.GetComponent<UITexture>();
		Host.Step(0.02f);
		Assert.Equal(1704, tex.width);
		Assert.Equal(960, tex.height);
		GameObject.Find("ui_btn_GameStart").SendMessage("OnClick");
		Assert.False(RunGameDatas.B_UI_CLICKSTART);

		Host.Run(0.9f);
		Assert.Equal(0f, loading.transform.localPosition.x);
		Host.Run(0.5f);
		Assert.InRange(loading.transform.localPosition.x, -900f, -700f);
		Assert.True(RunGameDatas.B_ISINSHOP);
		Host.Run(0.3f);
		Assert.False(loading);
		Assert.False(RunGameDatas.B_ISINSHOP);
		Assert.True(cam.GetComponent<AudioSource>().loop);
		GameObject.Find("ui_btn_GameStart").SendMessage("OnClick");
		Assert.True(RunGameDatas.B_UI_CLICKSTART);
		Assert.Empty(Host.Errors);
	}
}
