/*
 * Drives one scripted run on a cleared save through the stub host and prints what the game itself
 * reports. Main builds the scene, lets one frame pass, reads the saved defaults and clicks start.
 * It then loops one 0.02 s frame at a time, calling MainScene.Deliver after every Host.Step so
 * each frame's contacts and visibility reach the scripts before anything is read. Swipe is called
 * from inside that loop and plays frames itself until the boat is back on the water, while Status
 * formats the counters kept in RunGameDatas.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays a run on a fresh save, doing the host's part: builds the main scene, steps frames, clicks start as
/// NGUI would, swipes up once, delivers contacts and visibility, and prints the game's own state, the jump's
/// landing, the first token taken, and the game-over screen when the hero dies.
/// </summary>
public static class Program
{
	public static void Main()
	{
		PlayerPrefs.DeleteAll();
		// A fixed seed makes the spawns, and so the printed stages and times, repeat from run to
		// run.
		UnityEngine.Random.InitState(7);
		MainScene.Build();
		Host.Step(0.02f);
		Console.WriteLine("Defaults written: gold " + RunGameDatas.LoadGameLongDatas("gp") + ", level " + RunGameDatas.LoadGameLongDatas("uulpc"));
		for (int i = 1; i <= 3; i++) Console.WriteLine("Mission " + i + ": " + RunGameDatas.LoadGameStringDatas("mis" + i + "mater"));

		MainScene.StartRun();
		Console.WriteLine("Start clicked: the ferry sailed and landed at x " + GameObject.Find("chuan").transform.position.x.ToString("F2") + "; run started at " + Time.time.ToString("F1")
			+ " s with hero " + RunGameDatas.STR_HERO_INDEX + " (gun power " + RunGameDatas.N_HERO_BULLET_POWER_PUTONG + ") on boat " + RunGameDatas.STR_BOAT_INDEX);

		// Starts below any stage number, so the first stage is printed on the first pass.
		int nLastStage = int.MinValue;
		bool bSwiped = false;
		bool bToken = false;
		HashSet<string> seen = new HashSet<string>();
		// The run stops at 600 s of game time, at the hero's death, or on the first frame a
		// waterdown enemy is seen. fNext starts at the current time, so a status line is printed
		// on the first pass and then every 30 s.
		for (float fNext = Time.time; Time.time < 600 && !RunGameDatas.B_HERO_ISDEAD && !seen.Contains("enemy_waterdown"); )
		{
			Host.Step(0.02f);
			MainScene.Deliver();
			if (RunGameDatas.STAGE != nLastStage)
			{
				nLastStage = RunGameDatas.STAGE;
				Console.WriteLine("Stage " + nLastStage + " at " + RunGameDatas.REALMETERS + " m");
			}
			List<GameObject> spawned = new List<GameObject>(RunGameDatas.listAllEnemy);
			for (int i = 0; i < 4; i++)
				if (GameObject.Find("enemy_waterdown_" + i) != null) spawned.Add(GameObject.Find("enemy_waterdown_" + i));
			foreach (GameObject enemy in spawned)
				if (seen.Add(enemy.name.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '_')))
					Console.WriteLine("First " + enemy.name + " spawned at stage " + RunGameDatas.STAGE + ", " + Time.time.ToString("F1") + " s");
			if (!bToken && RunGameDatas.LoadGameLongDatas("ggp") > 0)
			{
				bToken = true;
				Console.WriteLine("First token fell to the water, drifted to the boat and was counted at " + Time.time.ToString("F1") + " s: "
					+ RunGameDatas.LoadGameLongDatas("ggp") + " on the label " + GameObject.Find("ui_goupaiNum").GetComponent<UILabel>().text + ", kills " + RunGameDatas.KILLENEMYS);
			}
			if (!bSwiped && RunGameDatas.STAGE == 0)
			{
				bSwiped = true;
				Swipe();
			}
			if (Time.time >= fNext)
			{
				fNext += 30;
				Console.WriteLine(Status());
			}
		}
		Console.WriteLine(Status());
		while (RunGameDatas.B_HERO_ISDEAD && GameObject.Find("ui_lbl_thismeters") == null && Time.time < 700) Host.Step(0.02f);
		Host.Step(0.02f);
		if (GameObject.Find("ui_lbl_thismeters") != null)
			Console.WriteLine("Game over: " + GameObject.Find("ui_lbl_thismeters").GetComponent<UILabel>().text + ", " + GameObject.Find("ui_lbl_killenemys").GetComponent<UILabel>().text + ", gold " + RunGameDatas.LoadGameLongDatas("gp"));
	}

	static void Swipe()
	{
		// Press at y 200, move to 300 on the next frame, then release: a 100-pixel upward drag
		// spread over three frames.
		Input.mousePosition = new Vector3(300, 200, 0);
		Input.SetMouseButton(0, true);
		Host.Step(0.02f);
		Input.mousePosition = new Vector3(300, 300, 0);
		Host.Step(0.02f);
		Input.SetMouseButton(0, false);
		Host.Step(0.02f);
		BoatControllor boat = GameObject.Find("Boat_" + RunGameDatas.STR_BOAT_INDEX).GetComponent<BoatControllor>();
		Console.WriteLine("Swiped up: jumps " + RunGameDatas.JUMP_COUNT + ", boat state " + boat.str_MoveState);
		MainScene.Play(5, () => !boat.m_bIsJumped);
		Console.WriteLine("Came down on the water at " + Time.time.ToString("F1") + " s: boat state " + boat.str_MoveState);
	}

	static string Status()
	{
		return "t " + Time.time.ToString("F0") + " s: " + RunGameDatas.REALMETERS + " m, stage " + RunGameDatas.STAGE
			+ ", tokens " + RunGameDatas.LoadGameLongDatas("ggp") + ", kills " + RunGameDatas.KILLENEMYS + ", hearts " + RunGameDatas.N_HERO_HEALT
			+ ", ammo " + RunGameDatas.N_WEAPON_BULLETS + ", enemies " + RunGameDatas.listAllEnemy.Count;
	}
}
