/*
 * Checks the save layer: first-launch defaults are written once and stored encrypted, the typed
 * loaders read them back, and the numeric loaders throw on keys whose stored text is not a number.
 */
using System;
using UnityEngine;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveDataTests
{
	[Fact]
	public void FirstLaunchWritesTheDefaultsOnceEncryptedAndTyped()
	{
		// Clearing PlayerPrefs makes the following FirstInitGameData run on an empty save.
		PlayerPrefs.DeleteAll();
		RunGameDatas.FirstInitGameData();

		// The raw stored text differs from what it decrypts to, so the default is saved encrypted.
		Assert.NotEqual("0", PlayerPrefs.GetString("gp"));
		Assert.Equal("0", CommonClass.DecryptString(PlayerPrefs.GetString("gp")));
		Assert.Equal(0, RunGameDatas.LoadGameLongDatas("gp"));
		Assert.Equal(0, RunGameDatas.LoadGameLongDatas("dm"));
		Assert.Equal(1, RunGameDatas.LoadGameLongDatas("uulpc"));
		Assert.Equal(0, RunGameDatas.LoadGameIntDatas("ubidx"));
		Assert.Equal(0, RunGameDatas.LoadGameIntDatas("uhidx"));
		Assert.Equal(0.0, RunGameDatas.LoadGameDoubleDatas("arms"));
		Assert.Equal("100000", RunGameDatas.LoadGameStringDatas("hhnum"));
		for (int i = 1; i <= 5; i++)
		{
			Assert.Equal("lock", RunGameDatas.LoadGameStringDatas("hh" + i + "ll"));
			Assert.Equal("lock", RunGameDatas.LoadGameStringDatas("hb" + i + "ll"));
		}

		// The second init keeps the 500 saved here, so the defaults are written only once.
		RunGameDatas.SaveGameDatas("gp", "500");
		RunGameDatas.FirstInitGameData();
		Assert.Equal(500, RunGameDatas.LoadGameLongDatas("gp"));
	}

	[Fact]
	public void LoadingAKeyThatHoldsNoNumberThrows()
	{
		PlayerPrefs.DeleteAll();
		// Nothing has been saved yet, so there is no number to parse.
		Assert.ThrowsAny<Exception>(() => RunGameDatas.LoadGameIntDatas("firstgame"));
		RunGameDatas.FirstInitGameData();
		Assert.ThrowsAny<Exception>(() => RunGameDatas.LoadGameLongDatas("mis1val"));
		Assert.Equal(string.Empty, RunGameDatas.LoadGameStringDatas("mis1val"));
	}
}
