/*
 * Keeps three mission slots in RunGameDatas string storage under mis1, mis2 and mis3 keys (cont,
 * ty, enemytype, val, mater, epc, nvl, fin), and sometimes swaps a special mission into slot 1.
 * LoadMission fills each empty slot with a random entry from the Missions XML resource.
 * SaveMissionData adds a run's counters to a slot's progress and sets its fin flag, which
 * MisFinish reads. BigLeveAddExp pays a slot's epc into the player's exp and level, and
 * ClearMisSavedata empties a slot so the next LoadMission refills it.
 */
using UnityEngine;
using System.Security;
using Mono.Xml;

/// <summary>
/// 任务类方法
/// </summary>
public class MissionsManager {
	/// <summary>
	/// These values are written into each slot's epc key when the slot is filled, and BigLeveAddExp
	/// reads them back later.
	/// </summary>
	public static int N_Mission1FinishEXP = 0;
	public static int N_Mission2FinishEXP = 0;
	public static int N_Mission3FinishEXP = 0;
	
	public static int N_MissionSPFinishEXP = 0;

	public static string DCPXMLValue(string strValues) {
		return strValues;
	}
	
	/// <summary>
	/// 标题，目标完成量，完成任务的敌人类型，图片显示物资类型，奖励类型，奖励数量
	/// 
	/// 随机抽取任务00000--19999至index1;20000--59999至index2;60000--XXXX至index3;
	/// 随机抽取特殊任务index4;
	/// </summary>
	public static void LoadMission(){
		
		string strm1 = string.Empty;
		string strm2 = string.Empty;
		string strm3 = string.Empty;
		
		// ClearMisSavedata writes empty strings to these keys, and the empty check below is what
		// causes a slot to be refilled.
		strm1 = RunGameDatas.LoadGameStringDatas("mis1cont");
		strm2 = RunGameDatas.LoadGameStringDatas("mis2cont");
		strm3 = RunGameDatas.LoadGameStringDatas("mis3cont");
	if(strm1 == string.Empty) {
		// Mono's SecurityParser turns the Missions text asset into a SecurityElement tree, and
		// each slot block below parses it again.
		SecurityParser smpsar = new SecurityParser();
        smpsar.LoadXml(Resources.Load("Missions").ToString());
		SecurityElement sse = smpsar.ToXml();
		// With int arguments, Random.Range excludes the upper bound, so the tag chosen is m0 to
		// m18.
		int nRan = Random.Range(0, 19);
		foreach (SecurityElement xchild in sse.Children)
			{
				// Only children of easymission are searched. Every child whose tag equals the
				// chosen m name has its attributes copied, and if none matches, the slot stays
				// empty and is retried on the next call.
				if (xchild.Tag == "easymission")
	    		{
					foreach(SecurityElement childT in xchild.Children)
					{
					string strTags = "m" + nRan.ToString();
						if(childT.Tag == strTags)
					{
							RunGameDatas.SaveGameDatas("mis1cont",childT.Attribute("count"));
							RunGameDatas.SaveGameDatas("mis1enemytype",childT.Attribute("enemy"));
						// The epc value comes from the static field, not from the XML entry.
						RunGameDatas.SaveGameDatas("mis1epc",N_Mission1FinishEXP.ToString());
							RunGameDatas.SaveGameDatas("mis1mater",childT.Attribute("showmatter"));
							RunGameDatas.SaveGameDatas("mis1ty",childT.Attribute("type"));
							RunGameDatas.SaveGameDatas("mis1val",childT.Attribute("values"));
							// Progress starts at 0 and the slot starts unfinished.
							RunGameDatas.SaveGameDatas("mis1nvl","0");
							RunGameDatas.SaveGameDatas("mis1fin","false");
					}
				}
			}
		}
		}
		// Same steps as slot 1, using mediummission entries and mis2 keys.
		if(strm2 == string.Empty) {
		SecurityParser smpsar = new SecurityParser();
        smpsar.LoadXml(Resources.Load("Missions").ToString());
		SecurityElement sse = smpsar.ToXml();
		int nRan = Random.Range(0, 19);
		foreach (SecurityElement xchild in sse.Children)
			{
				if (xchild.Tag == "mediummission")
	    		{
					foreach(SecurityElement childT in xchild.Children)
					{
					string strTags = "m" + nRan.ToString();
						if(childT.Tag == strTags)
					{
							RunGameDatas.SaveGameDatas("mis2cont",childT.Attribute("count"));
							RunGameDatas.SaveGameDatas("mis2enemytype",childT.Attribute("enemy"));
						RunGameDatas.SaveGameDatas("mis2epc",N_Mission2FinishEXP.ToString());
							RunGameDatas.SaveGameDatas("mis2mater",childT.Attribute("showmatter"));
							RunGameDatas.SaveGameDatas("mis2ty",childT.Attribute("type"));
							RunGameDatas.SaveGameDatas("mis2val",childT.Attribute("values"));
							RunGameDatas.SaveGameDatas("mis2nvl","0");
							RunGameDatas.SaveGameDatas("mis2fin","false");
					}
				}
			}
		}
		}
		// Same steps again for hardmission entries and mis3 keys.
		if(strm3 == string.Empty) {
		SecurityParser smpsar = new SecurityParser();
        smpsar.LoadXml(Resources.Load("Missions").ToString());
		SecurityElement sse = smpsar.ToXml();
		int nRan = Random.Range(0, 19);
		foreach (SecurityElement xchild in sse.Children)
			{
				if (xchild.Tag == "hardmission")
	    		{
					foreach(SecurityElement childT in xchild.Children)
					{
					string strTags = "m" + nRan.ToString();
						if(childT.Tag == strTags)
					{
							RunGameDatas.SaveGameDatas("mis3cont",childT.Attribute("count"));
							RunGameDatas.SaveGameDatas("mis3enemytype",childT.Attribute("enemy"));
						RunGameDatas.SaveGameDatas("mis3epc",N_Mission3FinishEXP.ToString());
							RunGameDatas.SaveGameDatas("mis3mater",childT.Attribute("showmatter"));
							RunGameDatas.SaveGameDatas("mis3ty",childT.Attribute("type"));
							RunGameDatas.SaveGameDatas("mis3val",childT.Attribute("values"));
							RunGameDatas.SaveGameDatas("mis3nvl","0");
							RunGameDatas.SaveGameDatas("mis3fin","false");
					}
				}
			}
		}
		}
		
		//---------------特殊任务-----------------
		int nRan1 = 0; //用来生成特殊任务概率的随机数
		// Values run from 0 to 99 and only 41 to 59 pass the test below, which is 19 values, about
		// a 19% chance per call.
		nRan1 = Random.Range(0, 100);
		
		// Slot 1 can be overwritten only while its nvl progress is at most 0, even if it was just
		// filled above.
		long misSpFinish = RunGameDatas.LoadGameLongDatas("mis1nvl"); //用来判断特殊任务是否完成
		
		//40--60概率为特殊任务
		if((nRan1 < 60 && nRan1 > 40) && misSpFinish <= 0) { 
			SecurityParser smpsar = new SecurityParser();
	        smpsar.LoadXml(Resources.Load("Missions").ToString());
			SecurityElement sse = smpsar.ToXml();
			// Special entries are drawn from m0 to m11 and written over slot 1's keys.
			int nRan = Random.Range(0, 12);
			foreach (SecurityElement xchild in sse.Children)
				{
					if (xchild.Tag == "specialmission")
		    		{
						foreach(SecurityElement childT in xchild.Children)
						{
						string strTags = "m" + nRan.ToString();
							if(childT.Tag == strTags)
								{
								RunGameDatas.SaveGameDatas("mis1cont",childT.Attribute("count"));
								RunGameDatas.SaveGameDatas("mis1enemytype",childT.Attribute("enemy"));
								// The special mission pays N_MissionSPFinishEXP instead of
								// N_Mission1FinishEXP.
								RunGameDatas.SaveGameDatas("mis1epc",N_MissionSPFinishEXP.ToString());
								RunGameDatas.SaveGameDatas("mis1mater",childT.Attribute("showmatter"));
								RunGameDatas.SaveGameDatas("mis1ty",childT.Attribute("type"));
								RunGameDatas.SaveGameDatas("mis1val",childT.Attribute("values"));
								RunGameDatas.SaveGameDatas("mis1nvl","0");
								RunGameDatas.SaveGameDatas("mis1fin","false");
						}
					}
				}
			}
		}
		}
	
	/// <summary>
	/// Loads the slot's kind (cont), type, target (val), stored progress (nvl) and enemy type. An
	/// index outside 1 to 3 leaves strM empty, so no branch below runs and nothing is saved.
	/// </summary>
	public static void SaveMissionData(int nMisIndex) {
		string strM = string.Empty;
		string strTy = string.Empty;
		string strk = string.Empty;
		string strEnemyType = string.Empty;
		long ll = 0;
		long llv = 0;
		
		switch(nMisIndex) {
		case 1:
			strM = RunGameDatas.LoadGameStringDatas("mis1cont");
			strTy = RunGameDatas.LoadGameStringDatas("mis1ty");
			ll = RunGameDatas.LoadGameLongDatas("mis1val");
		llv = RunGameDatas.LoadGameLongDatas("mis1nvl");
			strEnemyType = RunGameDatas.LoadGameStringDatas("mis1enemytype");
			break;
		case 2:
			strM = RunGameDatas.LoadGameStringDatas("mis2cont");
			strTy = RunGameDatas.LoadGameStringDatas("mis2ty");
			ll = RunGameDatas.LoadGameLongDatas("mis2val");
		llv = RunGameDatas.LoadGameLongDatas("mis2nvl");
			strEnemyType = RunGameDatas.LoadGameStringDatas("mis2enemytype");
			break;
		case 3:
			strM = RunGameDatas.LoadGameStringDatas("mis3cont");
			strTy = RunGameDatas.LoadGameStringDatas("mis3ty");
			ll = RunGameDatas.LoadGameLongDatas("mis3val");
		llv = RunGameDatas.LoadGameLongDatas("mis3nvl");
			strEnemyType = RunGameDatas.LoadGameStringDatas("mis3enemytype");
			break;
		}
		
		//总体任务p
		if(strM == "total") {
			// Total missions build up across runs: this run's counter is added to the stored
			// progress, and the sum is saved either way. With a target of 50, a stored 30 and 25
			// fly kills this run, the sum is 55, so nvl becomes 55 and fin becomes true.
			switch(strTy) {
				case "kill":
				switch(strEnemyType) {
				case "fly":
					// The kill counters come from RunGameDatas fields, and an enemy type not
					// listed adds nothing.
					llv += RunGameDatas.KILL_FLY_ENEMYS;
				break;
				
				case "waterup":
					llv += RunGameDatas.KILL_WATERUP_ENEMYS;
				break;
				
				case "plane":
					llv += RunGameDatas.KILL_PLANE_ENEMYS;
				break;
				
				case "mine":
					llv += RunGameDatas.KILL_MINE_ENEMYS;
				break;
				}
				
				break;
			case "meter":
				// Meter and gold goals add the saved gmt and ggp values rather than a per-run
				// field.
				llv += RunGameDatas.LoadGameLongDatas("gmt");
				
				break;
			case "find":
				switch(strEnemyType) {
				case "gold":
					llv += RunGameDatas.LoadGameLongDatas("ggp");
				break;
				
				case "fish":
					llv += RunGameDatas.FIND_FISH;
				break;
				}
				
				break;
			case "dive":
				llv += RunGameDatas.DIVE_COUNT;
				break;
				
			case "jump":
				llv += RunGameDatas.JUMP_COUNT;
				break;
				
			case "relive":
				llv += RunGameDatas.RELIVE_COUNT;
				break;
			}
			
			if(llv >= ll) {
			switch(nMisIndex) {
			case 1:
				RunGameDatas.SaveGameDatas("mis1nvl",llv.ToString());
				RunGameDatas.SaveGameDatas("mis1fin","true");
				break;
			case 2:
				RunGameDatas.SaveGameDatas("mis2nvl",llv.ToString());
				RunGameDatas.SaveGameDatas("mis2fin","true");
				break;
			case 3:
				RunGameDatas.SaveGameDatas("mis3nvl",llv.ToString());
				RunGameDatas.SaveGameDatas("mis3fin","true");
				break;
				}
			}else {
			switch(nMisIndex) {
			case 1:
				RunGameDatas.SaveGameDatas("mis1nvl",llv.ToString());
				RunGameDatas.SaveGameDatas("mis1fin","false");
				break;
			case 2:
				RunGameDatas.SaveGameDatas("mis2nvl",llv.ToString());
				RunGameDatas.SaveGameDatas("mis2fin","false");
				break;
			case 3:
				RunGameDatas.SaveGameDatas("mis3nvl",llv.ToString());
				RunGameDatas.SaveGameDatas("mis3fin","false");
				break;
				}
			}
		}
		
		//一局完成p
		if(strM == "single") {
			// Single missions compare the stored nvl plus this run's counter against the target,
			// then reset nvl to 0 whether or not they pass. With a target of 50 and 30 kills, fin
			// stays false and the next run starts from 0.
			switch(strTy) {
				case "kill":
				switch(strEnemyType) {
				case "fly":
					llv += RunGameDatas.KILL_FLY_ENEMYS;
				break;
				
				case "waterup":
					llv += RunGameDatas.KILL_WATERUP_ENEMYS;
				break;
				
				case "plane":
					llv += RunGameDatas.KILL_PLANE_ENEMYS;
				break;
				
				case "mine":
					llv += RunGameDatas.KILL_MINE_ENEMYS;
				break;
				}
				
				break;
			case "meter":
				llv += RunGameDatas.LoadGameLongDatas("gmt");
				
				break;
			case "find":
				switch(strEnemyType) {
				case "gold":
					llv += RunGameDatas.LoadGameLongDatas("ggp");
				break;
				
				case "fish":
					llv += RunGameDatas.FIND_FISH;
				break;
				}
				
				break;
			case "dive":
				llv += RunGameDatas.DIVE_COUNT;
				break;
				
			case "jump":
				llv += RunGameDatas.JUMP_COUNT;
				break;
				
			case "relive":
				llv += RunGameDatas.RELIVE_COUNT;
				break;
			}
			
			
			
			
			if(llv >= ll) {
			switch(nMisIndex) {
			case 1:
				RunGameDatas.SaveGameDatas("mis1nvl","0");
				RunGameDatas.SaveGameDatas("mis1fin","true");
				break;
			case 2:
				RunGameDatas.SaveGameDatas("mis2nvl","0");
				RunGameDatas.SaveGameDatas("mis2fin","true");
				break;
			case 3:
				RunGameDatas.SaveGameDatas("mis3nvl","0");
				RunGameDatas.SaveGameDatas("mis3fin","true");
				break;
				}
			}else {
			switch(nMisIndex) {
			case 1:
				RunGameDatas.SaveGameDatas("mis1nvl","0");
				RunGameDatas.SaveGameDatas("mis1fin","false");
				break;
			case 2:
				RunGameDatas.SaveGameDatas("mis2nvl","0");
				RunGameDatas.SaveGameDatas("mis2fin","false");
				break;
			case 3:
				RunGameDatas.SaveGameDatas("mis3nvl","0");
				RunGameDatas.SaveGameDatas("mis3fin","false");
				break;
				}
			}
		}
		
		//使用p
		if(strM == "use") {
			// Use missions finish when the target value as text equals the current hero or boat
			// index, and they never set fin back to false.
			if(strTy == "hero" && ll.ToString() == RunGameDatas.STR_HERO_INDEX) {
				switch(nMisIndex) {
				case 1:
					RunGameDatas.SaveGameDatas("mis1fin","true");
					break;
				case 2:
					RunGameDatas.SaveGameDatas("mis2fin","true");
					break;
				case 3:
					RunGameDatas.SaveGameDatas("mis3fin","true");
					break;
				}
			}
			
			if(strTy == "boat" && ll.ToString() == RunGameDatas.STR_BOAT_INDEX) {
				switch(nMisIndex) {
				case 1:
					RunGameDatas.SaveGameDatas("mis1fin","true");
					break;
				case 2:
					RunGameDatas.SaveGameDatas("mis2fin","true");
					break;
				case 3:
					RunGameDatas.SaveGameDatas("mis3fin","true");
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Marks a slot finished without checking its progress, and an index outside 1 to 3 does
	/// nothing.
	/// </summary>
	public static void SetMissFinished(int nMisIndex) {
	switch(nMisIndex) {
		case 1:
			RunGameDatas.SaveGameDatas("mis1fin","true");
			break;
		case 2:
			RunGameDatas.SaveGameDatas("mis2fin","true");
			break;
		case 3:
			RunGameDatas.SaveGameDatas("mis3fin","true");
			break;
		}
	}
	
	/// <summary>
	/// An index outside 1 to 3 leaves strUu empty, so the method returns true. Any stored value
	/// other than exactly "false" also counts as finished.
	/// </summary>
	public static bool MisFinish(int nMisIndex) {
		string strUu = string.Empty;
		switch(nMisIndex) {
		case 1:
			strUu = RunGameDatas.LoadGameStringDatas("mis1fin");
			break;
		case 2:
			strUu = RunGameDatas.LoadGameStringDatas("mis2fin");
			break;
		case 3:
			strUu = RunGameDatas.LoadGameStringDatas("mis3fin");
			break;
		}
		
		return strUu != "false";
	}
	
	/// <summary>
	/// Blanks all eight keys of the slot, and the empty cont key is what makes LoadMission pick a
	/// new mission for it.
	/// </summary>
	public static void ClearMisSavedata(int nMisIndex) {
		switch(nMisIndex) {
		case 1:
			RunGameDatas.SaveGameDatas("mis1ty",string.Empty);
			RunGameDatas.SaveGameDatas("mis1cont",string.Empty);
			RunGameDatas.SaveGameDatas("mis1enemytype",string.Empty);
			RunGameDatas.SaveGameDatas("mis1val",string.Empty);
			RunGameDatas.SaveGameDatas("mis1mater",string.Empty);
			RunGameDatas.SaveGameDatas("mis1epc",string.Empty);
			RunGameDatas.SaveGameDatas("mis1nvl",string.Empty);
			RunGameDatas.SaveGameDatas("mis1fin",string.Empty);
			break;
		case 2:
			RunGameDatas.SaveGameDatas("mis2ty",string.Empty);
			RunGameDatas.SaveGameDatas("mis2cont",string.Empty);
			RunGameDatas.SaveGameDatas("mis2enemytype",string.Empty);
			RunGameDatas.SaveGameDatas("mis2val",string.Empty);
			RunGameDatas.SaveGameDatas("mis2mater",string.Empty);
			RunGameDatas.SaveGameDatas("mis2epc",string.Empty);
			RunGameDatas.SaveGameDatas("mis2nvl",string.Empty);
			RunGameDatas.SaveGameDatas("mis2fin",string.Empty);
			break;
		case 3:
			RunGameDatas.SaveGameDatas("mis3ty",string.Empty);
			RunGameDatas.SaveGameDatas("mis3cont",string.Empty);
			RunGameDatas.SaveGameDatas("mis3enemytype",string.Empty);
			RunGameDatas.SaveGameDatas("mis3val",string.Empty);
			RunGameDatas.SaveGameDatas("mis3mater",string.Empty);
			RunGameDatas.SaveGameDatas("mis3epc",string.Empty);
			RunGameDatas.SaveGameDatas("mis3nvl",string.Empty);
			RunGameDatas.SaveGameDatas("mis3fin",string.Empty);
			break;
		}
	}
	
	/// <summary>
	/// Adds the slot's epc, scaled up by F_EXP_ADD, to the stored uuepc, then derives the level at
	/// 200 exp per level.
	/// </summary>
	public static long BigLeveAddExp(int nMisIndex) {
		Debug.LogError("+++++++++++" + nMisIndex);
		long luuepc = RunGameDatas.LoadGameLongDatas("uuepc");
		long luulpc = RunGameDatas.LoadGameLongDatas("uulpc");
		long lmisepc = 0;
		switch(nMisIndex) {
		case 1:
			lmisepc = RunGameDatas.LoadGameLongDatas("mis1" + "epc");
			break;
			
		case 2:
			lmisepc = RunGameDatas.LoadGameLongDatas("mis2" + "epc");
			break;
			
		case 3:
			lmisepc = RunGameDatas.LoadGameLongDatas("mis3" + "epc");
			break;
		}
		
		if(RunGameDatas.F_EXP_ADD != 0) {
			// With F_EXP_ADD at 0.5, an epc of 100 becomes 150, and the cast drops any fraction.
			lmisepc += (long)(lmisepc * RunGameDatas.F_EXP_ADD);
		}
		
		luuepc += lmisepc;
		RunGameDatas.SaveGameDatas("uuepc",luuepc.ToString());
		
		// For example, 450 exp gives level 3. On a level-up the stored exp becomes what is left
		// past the new level's threshold, 450 - 2*200 = 50.
		long llv = luuepc / 200 + 1;
		// The level is saved only when it rises above uulpc, and the cap of 18 is applied before
		// the exp is trimmed. For example, 4000 exp gives level 21, which is capped at 18, and the
		// stored exp becomes 4000 - 17*200 = 600.
		if(llv > luulpc) {
			if(llv >= 18) {
				llv = 18;
			}
			RunGameDatas.SaveGameDatas("uulpc",llv.ToString());
			RunGameDatas.SaveGameDatas("uuepc",(luuepc - (llv - 1) * 200).ToString());
		}
		
		// Returns the computed level whether or not it was saved.
		return llv;
	}
}
