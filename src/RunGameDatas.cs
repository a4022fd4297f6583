/*
 * Holds the game's shared state as static fields and stores player progress as encrypted strings
 * in PlayerPrefs. FirstInitGameData writes a default for every save key the first time, and it
 * detects that first time when the "firstgame" value fails to load. The Load*Datas helpers decrypt
 * stored strings and convert them back to numbers. Start resets the per-run statics.
 * ReloadBoatAndSX, ReloadHeroWeaponPower and GetItemAndSetGamestate then add boat, hero and item
 * bonuses on top. Bullet powers grow by a percentage of their current value, so the order and
 * number of these calls decide the final numbers.
 */
using UnityEngine;
using System.Collections.Generic;

public class RunGameDatas : MonoBehaviour
{
    //游戏开始
    public static bool B_UI_CLICKSTART = false;
    //生成鱼
    //影响有多少鱼读表难度的 例如50组 到50个的时候 再读下一组
    public static int N_CREATEFISH_COUNT = 0;
    /// <summary>
    /// Shop UI name and bought-mission index, both cleared to empty in Start.
    /// </summary>
    public static string STR_SHOWSHOPUINAME = "";
    public static string STR_BUYMISSIONINDEX = "";
    #region 游戏状态数据读取
    /// <summary>
    /// Pause flag, reset to false in Start.
    /// </summary>
    public static bool B_GAMESTOP = false;
    /// <summary>
    /// Consumes at most one of each of the six stored items for the current run. Each item block
    /// runs only while its flag is false, so a second call in the same run consumes nothing more.
    /// Start clears the flags for the next run.
    /// </summary>
    public static void GetItemAndSetGamestate()
    {
		// Works only after save data exists. If "firstgame" cannot be read or converted, the
		// method returns before touching any item, so FirstInitGameData has to have run first.
		try
		{
			LoadGameIntDatas("firstgame");
		}
		catch (System.Exception)
		{
			// Returning here leaves every item flag, stat and icon unchanged.
			return;
		}
        
        // Cleared first so the flight flag is false whichever items apply; the start-speed item
        // clears it again.
        B_FLY = false;
        long lItemCount = 0;
        if (!B_ITEM_DBGOUPAI)
        {
            // Reading an item count is not guarded. An exception here goes to the caller, and any
            // item handled earlier in this method stays consumed and saved.
            lItemCount = RunGameDatas.LoadGameLongDatas(RunGameDatas.USERDATA_ITEM_DBGOUPAI);
            if (lItemCount > 0)
            {
                // The count is decremented and saved before the bonus is applied, so the stored
                // count drops by one per run. With 3 stored, 2 is written back and the flag
                // becomes true.
                lItemCount--;
                RunGameDatas.SaveGameDatas(RunGameDatas.USERDATA_ITEM_DBGOUPAI, lItemCount.ToString());
                B_ITEM_DBGOUPAI = true;
                // GameObject.Find only sees active objects, so the named icon has to be active in
                // the scene or the GetComponent call throws on null.
                GameObject.Find("ui_State_Doublegoupai").GetComponent<UIAlpha>().bIsShow = false;
                GameObject.Find("ui_State_Doublegoupai").GetComponent<UIAlpha>().bIsCansee = true;
            }
        }
        // Same pattern as above for the fire-speed item: load the count, decrement and save it,
        // raise the flag, show the icon.
        if (!B_ITEM_FIRESPEED10)
        {
            lItemCount = 0;
            lItemCount = RunGameDatas.LoadGameLongDatas(RunGameDatas.USERDATA_ITEM_FIRESPEED10);
            if (lItemCount > 0)
            {
                lItemCount--;
                RunGameDatas.SaveGameDatas(RunGameDatas.USERDATA_ITEM_FIRESPEED10, lItemCount.ToString());
                B_ITEM_FIRESPEED10 = true;
                GameObject.Find("ui_State_Attspeenup").GetComponent<UIAlpha>().bIsShow = false;
                GameObject.Find("ui_State_Attspeenup").GetComponent<UIAlpha>().bIsCansee = true;
            }
        }
        // The shield item also changes health, not just a flag and an icon.
        if (!B_ITEM_HUDUN)
        {
            lItemCount = 0;
            lItemCount = RunGameDatas.LoadGameLongDatas(RunGameDatas.USERDATA_ITEM_HUDUN);
            if (lItemCount > 0)
            {
                lItemCount--;
                RunGameDatas.SaveGameDatas(RunGameDatas.USERDATA_ITEM_HUDUN, lItemCount.ToString());
                B_ITEM_HUDUN = true;
                // Both hero health and shield health become 3, overwriting whatever hero health
                // was set before this call.
                B_ISHUDUN = true;
                RunGameDatas.N_HERO_HEALT = 3;
                RunGameDatas.N_HUDUN_HEALT = 3;
                // This icon comes from the cached OBJ_UI_HUDUN field rather than a name lookup, so
                // that field has to be assigned before this runs.
                RunGameDatas.OBJ_UI_HUDUN.GetComponent<UIAlpha>().bIsShow = false;
                RunGameDatas.OBJ_UI_HUDUN.GetComponent<UIAlpha>().bIsCansee = true;
            }
        }
        // The power-up item raises every bullet damage value, including the current one.
        if (!B_ITEM_POWERUP10)
        {
            lItemCount = 0;
            lItemCount = RunGameDatas.LoadGameLongDatas(RunGameDatas.USERDATA_ITEM_POWDERUP10);
            if (lItemCount > 0)
            {
                lItemCount--;
                RunGameDatas.SaveGameDatas(RunGameDatas.USERDATA_ITEM_POWDERUP10, lItemCount.ToString());
                B_ITEM_POWERUP10 = true;
                // Each damage value grows by 20% of itself, truncated to an int: 100 becomes 120,
                // 500 becomes 600, 1000 becomes 1200, 300 becomes 360. If ReloadHeroWeaponPower
                // ran earlier, the 20% is taken of its already raised values.
                N_GAMEING_BULLET_POWER += (int)(N_GAMEING_BULLET_POWER * 0.2f);
                N_HERO_BULLET_POWER_PUTONG += (int)(N_HERO_BULLET_POWER_PUTONG * 0.2f);
                N_HERO_BULLET_POWER_CHONGFENGQIANG += (int)(N_HERO_BULLET_POWER_CHONGFENGQIANG * 0.2f);
                N_HERO_BULLET_POWER_DAODAN += (int)(N_HERO_BULLET_POWER_DAODAN * 0.2f);
                N_HERO_BULLET_POWER_HUOYANPENSHE += (int)(N_HERO_BULLET_POWER_HUOYANPENSHE * 0.2f);
                N_HERO_BULLET_POWER_SANDAN += (int)(N_HERO_BULLET_POWER_SANDAN * 0.2f);
                GameObject.Find("ui_State_powerUp").GetComponent<UIAlpha>().bIsShow = false;
                GameObject.Find("ui_State_powerUp").GetComponent<UIAlpha>().bIsCansee = true;
            }
        }
        // The start-speed item sets its flag and clears B_FLY; it does not change N_STARTSPEED_ADD
        // here.
        if (!B_ITEM_STARTSPEED)
        {
            lItemCount = 0;
            lItemCount = RunGameDatas.LoadGameLongDatas(RunGameDatas.USERDATA_ITEM_STARTSPEED);
            if (lItemCount > 0)
            {
                lItemCount--;
                RunGameDatas.SaveGameDatas(RunGameDatas.USERDATA_ITEM_STARTSPEED, lItemCount.ToString());
                B_ITEM_STARTSPEED = true;
                B_FLY = false;
                // Unlike the other items, this icon is set with bIsShow true.
                GameObject.Find("ui_State_chongci").GetComponent<UIAlpha>().bIsShow = true;
                GameObject.Find("ui_State_chongci").GetComponent<UIAlpha>().bIsCansee = true;
            }
        }
        // The last item block follows the same load, decrement, save, flag and icon steps.
        if (!B_ITEM_XITIESHI)
        {
            lItemCount = 0;
            lItemCount = RunGameDatas.LoadGameLongDatas(RunGameDatas.USERDATA_ITEM_XITIESHI);
            if (lItemCount > 0)
            {
                lItemCount--;
                RunGameDatas.SaveGameDatas(RunGameDatas.USERDATA_ITEM_XITIESHI, lItemCount.ToString());
                B_ITEM_XITIESHI = true;
                GameObject.Find("ui_State_citie").GetComponent<UIAlpha>().bIsShow = false;
                GameObject.Find("ui_State_citie").GetComponent<UIAlpha>().bIsCansee = true;
            }
        }
    }
    #endregion
    /// <summary>
    ///重装船属性
    /// </summary>
    /// <param name="strBoatIndex"></param>
    public static void ReloadBoatAndSX(string strBoatIndex)
    {
        //Boat_data_1(mingzhu) { "boat_energy_added":0.1,	"boat_exp_added":0.1 },
        if (strBoatIndex == "1")
        {
            // Each index from "1" to "5" sets the exp and gold multipliers. Any other string,
            // including the "0" default of STR_BOAT_INDEX, changes nothing. The method only
            // assigns and never clears, so values from an earlier call stay until Start resets
            // them.
            F_EXP_ADD = 0.1f;
            F_GOLD_ADD = 0.1f;
        }
        //Boat_data_2(lanbaoshi) { "boat_energy_added":0.2, "boat_exp_added":0.2 },
        if (strBoatIndex == "2")
        {
            F_EXP_ADD = 0.2f;
            F_GOLD_ADD = 0.2f;
        }
        //Boat_data_3(feicui) { "boat_energy_added":0.3, "boat_exp_added":0.3 },
        if (strBoatIndex == "3")
        {
            F_EXP_ADD = 0.3f;
            F_GOLD_ADD = 0.3f;
        }
        //Boat_data_4(lvbaoshi) { "boat_unshielded_time":90, "boat_energy_added":0.5, "boat_exp_added":0.4 },
        if (strBoatIndex == "4")
        {
            // Boats 4 and 5 also turn on the boat shield, storing 90 or 60 in
            // F_BOAT_HUDUNCREATETIME. Only boat 5 sets B_BOAT_RELIVE.
            B_BOAT_HUDUN = true;
            F_BOAT_HUDUNCREATETIME = 90f;
            F_EXP_ADD = 0.5f;
            F_GOLD_ADD = 0.4f;
        }
        //Boat_data_5(zuanshi) { "boat_unshielded_time":60, "boat_energy_added":0.5, "boat_exp_added":0.4, "boat_restored_energy":true },
        if (strBoatIndex == "5")
        {
            B_BOAT_HUDUN = true;
            F_BOAT_HUDUNCREATETIME = 60f;
            B_BOAT_RELIVE = true;
            F_EXP_ADD = 0.5f;
            F_GOLD_ADD = 0.4f;
        }
    }
    //英雄
    public static void ReloadHeroWeaponPower(string strHeroIndex)
    {
        // Hero indices "1" to "5" each read their own stored gun level as a double. Any other
        // index leaves every value unchanged. A stored level that cannot be converted throws out
        // of this method.
        float fPtGunLevel = 0;
        //1
        if (strHeroIndex == "1")
        {
            fPtGunLevel = (float)RunGameDatas.LoadGameDoubleDatas(RunGameDatas.USERDATA_HERO1_PTGUNLEVEL);
            // The gun level raises the basic bullet by 15% per level before any hero bonus. With
            // level 2 and a base of 100: 100 + (int)(100 * 2 * 0.15) = 130. Level 0 adds nothing.
            N_HERO_BULLET_POWER_PUTONG += (int)(N_HERO_BULLET_POWER_PUTONG * fPtGunLevel * 0.15f);
            // Switches the basic bullet to this hero's own bullet name; Start restores the default
            // name.
            STR_HERO_BULLET_PUTONG = "Bullet_Hero_1_gun";
            // The hero-wide 16% bonus is taken of the already raised value, so the two percentages
            // compound. Every int cast truncates toward zero.
            N_HERO_BULLET_POWER_PUTONG += (int)(N_HERO_BULLET_POWER_PUTONG * 0.16f);
            N_HERO_BULLET_POWER_CHONGFENGQIANG += (int)(N_HERO_BULLET_POWER_CHONGFENGQIANG * 0.16f);
            N_HERO_BULLET_POWER_DAODAN += (int)(N_HERO_BULLET_POWER_DAODAN * 0.16f);
            N_HERO_BULLET_POWER_HUOYANPENSHE += (int)(N_HERO_BULLET_POWER_HUOYANPENSHE * 0.16f);
            N_HERO_BULLET_POWER_SANDAN += (int)(N_HERO_BULLET_POWER_SANDAN * 0.16f);

        }
        //2
        if (strHeroIndex == "2")
        {
            fPtGunLevel = (float)RunGameDatas.LoadGameDoubleDatas(RunGameDatas.USERDATA_HERO2_PTGUNLEVEL);
            N_HERO_BULLET_POWER_PUTONG += (int)(N_HERO_BULLET_POWER_PUTONG * fPtGunLevel * 0.15f);
            STR_HERO_BULLET_PUTONG = "Bullet_Hero_2_gun";
            // Heroes 2 and 5 add 8% to every bullet type instead of 16%.
            N_HERO_BULLET_POWER_PUTONG += (int)(N_HERO_BULLET_POWER_PUTONG * 0.08f);
            N_HERO_BULLET_POWER_CHONGFENGQIANG += (int)(N_HERO_BULLET_POWER_CHONGFENGQIANG * 0.08f);
            N_HERO_BULLET_POWER_DAODAN += (int)(N_HERO_BULLET_POWER_DAODAN * 0.08f);
            N_HERO_BULLET_POWER_HUOYANPENSHE += (int)(N_HERO_BULLET_POWER_HUOYANPENSHE * 0.08f);
            N_HERO_BULLET_POWER_SANDAN += (int)(N_HERO_BULLET_POWER_SANDAN * 0.08f);
            // Hero 2 also sets the fire distance.
            F_FIRE_FIREDISTINCE = 0.08f;
        }
        //3
        if (strHeroIndex == "3")
        {
            fPtGunLevel = (float)RunGameDatas.LoadGameDoubleDatas(RunGameDatas.USERDATA_HERO3_PTGUNLEVEL);
            N_HERO_BULLET_POWER_PUTONG += (int)(N_HERO_BULLET_POWER_PUTONG * fPtGunLevel * 0.15f);
            STR_HERO_BULLET_PUTONG = "Bullet_Hero_3_gun";
            // Hero 3 gets only the gun-level bonus plus a fire-speed value. Its other bullet
            // damages stay at their current values.
            F_FIRE_SPEED = 0.1f;
        }
        //4
        if (strHeroIndex == "4")
        {
            fPtGunLevel = (float)RunGameDatas.LoadGameDoubleDatas(RunGameDatas.USERDATA_HERO4_PTGUNLEVEL);
            N_HERO_BULLET_POWER_PUTONG += (int)(N_HERO_BULLET_POWER_PUTONG * fPtGunLevel * 0.15f);
            STR_HERO_BULLET_PUTONG = "Bullet_Hero_4_gun";
            N_HERO_BULLET_POWER_PUTONG += (int)(N_HERO_BULLET_POWER_PUTONG * 0.16f);
            N_HERO_BULLET_POWER_CHONGFENGQIANG += (int)(N_HERO_BULLET_POWER_CHONGFENGQIANG * 0.16f);
            N_HERO_BULLET_POWER_DAODAN += (int)(N_HERO_BULLET_POWER_DAODAN * 0.16f);
            N_HERO_BULLET_POWER_HUOYANPENSHE += (int)(N_HERO_BULLET_POWER_HUOYANPENSHE * 0.16f);
            N_HERO_BULLET_POWER_SANDAN += (int)(N_HERO_BULLET_POWER_SANDAN * 0.16f);
        }
        //5
        if (strHeroIndex == "5")
        {
            // Hero 5 sets both fire speed and fire distance after its 8% bonus.
            fPtGunLevel = (float)RunGameDatas.LoadGameDoubleDatas(RunGameDatas.USERDATA_HERO5_PTGUNLEVEL);
            N_HERO_BULLET_POWER_PUTONG += (int)(N_HERO_BULLET_POWER_PUTONG * fPtGunLevel * 0.15f);
            STR_HERO_BULLET_PUTONG = "Bullet_Hero_5_gun";
            N_HERO_BULLET_POWER_PUTONG += (int)(N_HERO_BULLET_POWER_PUTONG * 0.08f);
            N_HERO_BULLET_POWER_CHONGFENGQIANG += (int)(N_HERO_BULLET_POWER_CHONGFENGQIANG * 0.08f);
            N_HERO_BULLET_POWER_DAODAN += (int)(N_HERO_BULLET_POWER_DAODAN * 0.08f);
            N_HERO_BULLET_POWER_HUOYANPENSHE += (int)(N_HERO_BULLET_POWER_HUOYANPENSHE * 0.08f);
            N_HERO_BULLET_POWER_SANDAN += (int)(N_HERO_BULLET_POWER_SANDAN * 0.08f);
            // F_FIRE_SPEED and F_FIRE_FIREDISTINCE are overwritten rather than added to, so only
            // the last hero applied counts for them.
            F_FIRE_SPEED = 0.08f;
            F_FIRE_FIREDISTINCE = 0.1f;
        }
    }
    #region 金额 米数 usedata系统 save and read
    //结算奖励钩牌
    public const string USERDATA_GOUPAI = "gp";
    //结算钻石
    public const string USERDATA_DIAMONDS = "dm";
    //本地存的普通枪等级数值
    public const string USERDATA_PTGUNLEVEL = "pgl";
    /// <summary>
    /// Per-hero gun level keys, read as doubles by ReloadHeroWeaponPower and set to "0" by
    /// FirstInitGameData.
    /// </summary>
    public const string USERDATA_HERO1_PTGUNLEVEL = "pglhhs1";
    public const string USERDATA_HERO2_PTGUNLEVEL = "pglhhs2";
    public const string USERDATA_HERO3_PTGUNLEVEL = "pglhhs3";
    public const string USERDATA_HERO4_PTGUNLEVEL = "pglhhs4";
    public const string USERDATA_HERO5_PTGUNLEVEL = "pglhhs5";
    //武器等级数据
    public const string USERDATA_CHONGFENGGUNLEVEL = "cfgl";
	/// <summary>
	/// Weapon level keys, each set to "0" on first run.
	/// </summary>
	public const string USERDATA_PENHUOQIGUNLEVEL = "phgl";
	public const string USERDATA_SANDANGUNLEVEL = "sdgl";
	public const string USERDATA_DAODANGUNLEVEL = "ddgl";
	//本地累计跑动距离
	public const string USERDATA_ALLRUNMETERSCOUNT = "arms";
	//当前金额 无对应值
	public const string USERDATA_GAMEING_GOUPAI = "ggp";
	//当前跑动米数 无相关对应
	public const string USERDATA_GAMEING_METERS = "gmt";
	//当前使用的船會
	public const string USERDATA_USEBOAT_INDEX = "ubidx";
	//已解锁船只数量
	public const string USERDATA_HAVEBOAT_NUM = "hbnum";
	//当前玩家使用的英雄
	public const string USERDATA_USEHERO_INDEX = "uhidx";
	//已解锁英雄数量
	public const string USERDATA_HAVEHERO_NUM = "hhnum";
    /// <summary>
    /// Each of the three mission slots uses the same eight keys with a different digit; all of them
    /// start as empty strings in FirstInitGameData.
    /// </summary>
    public const string USERDATA_MISSION1_TYPE = "mis1ty";
    public const string USERDATA_MISSION1_COUNT = "mis1cont";
    public const string USERDATA_MISSION1_ENEMYTYPE = "mis1enemytype";
    public const string USERDATA_MISSION1_VALUES = "mis1val";
    public const string USERDATA_MISSION1_SHOWMATTER = "mis1mater";
    public const string USERDATA_MISSION1_EXPERIENCE = "mis1epc";
    public const string USERDATA_MISSION1_NOW_VALUES = "mis1nvl";
	public const string USERDATA_MISSION1_FINISHI = "mis1fin";
	public const string USERDATA_MISSION2_TYPE = "mis2ty";
	public const string USERDATA_MISSION2_COUNT = "mis2cont";
	public const string USERDATA_MISSION2_ENEMYTYPE = "mis2enemytype";
	public const string USERDATA_MISSION2_VALUES = "mis2val";
	public const string USERDATA_MISSION2_SHOWMATTER = "mis2mater";
	public const string USERDATA_MISSION2_EXPERIENCE = "mis2epc";
	public const string USERDATA_MISSION2_NOW_VALUES = "mis2nvl";
	public const string USERDATA_MISSION2_FINISHI = "mis2fin";
	public const string USERDATA_MISSION3_TYPE = "mis3ty";
	public const string USERDATA_MISSION3_COUNT = "mis3cont";
	public const string USERDATA_MISSION3_ENEMYTYPE = "mis3enemytype";
	public const string USERDATA_MISSION3_VALUES = "mis3val";
	public const string USERDATA_MISSION3_SHOWMATTER = "mis3mater";
	public const string USERDATA_MISSION3_EXPERIENCE = "mis3epc";
	public const string USERDATA_MISSION3_NOW_VALUES = "mis3nvl";
	public const string USERDATA_MISSION3_FINISHI = "mis3fin";
	//玩家当前经验值
	public const string USERDATA_USEREXP = "uuepc";
	//玩家当前等级
	public const string USERDATA_USERLEVEL = "uulpc";
    /// <summary>
    /// Stored item counts, read as longs by GetItemAndSetGamestate and decremented once per run;
    /// each starts at "0".
    /// </summary>
    public const string USERDATA_ITEM_DBGOUPAI = "imsgp";
    public const string USERDATA_ITEM_STARTSPEED = "imsssp";
    public const string USERDATA_ITEM_XITIESHI = "imsttsp";
    public const string USERDATA_ITEM_HUDUN = "imshhsdp";
    public const string USERDATA_ITEM_POWDERUP10 = "imsppsusp";
    public const string USERDATA_ITEM_FIRESPEED10 = "imsffsusp";
    //游戏道具免费机遇
    public static bool B_ITEM_DBGOUPAI = false;
    /// <summary>
    /// Set when a start-speed item is consumed; reset to false in Start.
    /// </summary>
    public static bool B_ITEM_STARTSPEED = false;
    /// <summary>
    /// Reset to 1 in Start; nothing in this class changes it otherwise.
    /// </summary>
    public static int N_STARTSPEED_ADD = 1;
    //英雄加速的话把飞行删掉 并break
    public static bool B_FLY = false;
    /// <summary>
    /// Per-run item flags, each raised by GetItemAndSetGamestate when its item is consumed. While
    /// true, it keeps that item from being consumed again until Start clears it.
    /// </summary>
    public static bool B_ITEM_XITIESHI = false;
    public static bool B_ITEM_HUDUN = false;
    public static bool B_ITEM_POWERUP10 = false;
    public static bool B_ITEM_FIRESPEED10 = false;
    //英雄是否解锁标记
    public const string USERDATA_HEROLOCK_1 = "hh1ll";
    /// <summary>
    /// Unlock markers for each hero and boat, all written as "lock" on first run through the same
    /// encrypted save path.
    /// </summary>
    public const string USERDATA_HEROLOCK_2 = "hh2ll";
    public const string USERDATA_HEROLOCK_3 = "hh3ll";
    public const string USERDATA_HEROLOCK_4 = "hh4ll";
    public const string USERDATA_HEROLOCK_5 = "hh5ll";
    //船只是否解锁标记
    public const string USERDATA_BOATLOCK_1 = "hb1ll";
    public const string USERDATA_BOATLOCK_2 = "hb2ll";
    public const string USERDATA_BOATLOCK_3 = "hb3ll";
    public const string USERDATA_BOATLOCK_4 = "hb4ll";
    public const string USERDATA_BOATLOCK_5 = "hb5ll";
    //國王弹药公主射速增加
    public static float F_FIRE_SPEED = 0f;
    /// <summary>
    /// Written by ReloadHeroWeaponPower and zeroed in Start.
    /// </summary>
    public static float F_FIRE_FIREDISTINCE = 0f;
    /// <summary>
    /// Boat attributes written by ReloadBoatAndSX and cleared in Start.
    /// </summary>
    public static bool B_BOAT_HUDUN = false;
    public static float F_BOAT_HUDUNCREATETIME = 0f;
    public static bool B_BOAT_RELIVE = false;
    /// <summary>
    /// Exp and gold multipliers, 0 by default and between 0.1 and 0.5 for boats "1" to "5".
    /// </summary>
    public static float F_EXP_ADD = 0f;
    public static float F_GOLD_ADD = 0f;
    /// <summary>
    /// Every value is stored as a string after CommonClass.EncryptString, so each loader decrypts
    /// with CommonClass.DecryptString before converting.
    /// </summary>
    public static void SaveGameDatas(string strKey, string strValue)
    {
        PlayerPrefs.SetString(strKey, CommonClass.EncryptString(strValue));
    }
    public static int LoadGameIntDatas(string strKey)
    {
        // PlayerPrefs.GetString returns an empty string for a missing key. The decrypted text goes
        // to Convert.ToInt32, which throws FormatException for non-integer text and
        // OverflowException outside the int range. FirstInitGameData and GetItemAndSetGamestate
        // use this throw to detect missing save data.
        string strLoad = CommonClass.DecryptString(PlayerPrefs.GetString(strKey));
        return System.Convert.ToInt32(strLoad);
    }
    /// <summary>
    /// Same path as the int loader but with long range, used for item counts.
    /// </summary>
    public static long LoadGameLongDatas(string strKey)
    {
        string strLoad = CommonClass.DecryptString(PlayerPrefs.GetString(strKey));
        return System.Convert.ToInt64(strLoad);
    }
    public static double LoadGameDoubleDatas(string strKey)
    {
        string strLoad = CommonClass.DecryptString(PlayerPrefs.GetString(strKey));
        return System.Convert.ToDouble(strLoad);
    }
    /// <summary>
    /// The only loader that does no conversion, so non-numeric values such as "lock" or empty
    /// mission fields can be read through it without throwing.
    /// </summary>
    public static string LoadGameStringDatas(string strKey)
    {
        return CommonClass.DecryptString(PlayerPrefs.GetString(strKey));
    }
    /// <summary>
    /// Writes every save key once. If "firstgame" loads, nothing is written. If it throws, all
    /// defaults below are written, replacing any value those keys already held.
    /// </summary>
    public static void FirstInitGameData()
    {
		try
		{
			LoadGameIntDatas("firstgame");
		}
		catch (System.Exception)
		{
			// "firstgame" is written as "0", which converts to an int and makes later calls skip
			// this block.
			SaveGameDatas("firstgame", "0");
			//1
            SaveGameDatas(USERDATA_PTGUNLEVEL, "0");
			//2
			SaveGameDatas(USERDATA_HERO1_PTGUNLEVEL,"0");
			SaveGameDatas(USERDATA_HERO2_PTGUNLEVEL,"0");
			SaveGameDatas(USERDATA_HERO3_PTGUNLEVEL,"0");
			SaveGameDatas(USERDATA_HERO4_PTGUNLEVEL,"0");
			SaveGameDatas(USERDATA_HERO5_PTGUNLEVEL,"0");
			//3
			SaveGameDatas(USERDATA_CHONGFENGGUNLEVEL,"0");
			SaveGameDatas(USERDATA_SANDANGUNLEVEL,"0");
			SaveGameDatas(USERDATA_PENHUOQIGUNLEVEL,"0");
			SaveGameDatas(USERDATA_DAODANGUNLEVEL,"0");
			//4
			SaveGameDatas(USERDATA_GOUPAI, "0");
			//5
			SaveGameDatas(USERDATA_DIAMONDS, "0");
			//6
            SaveGameDatas(USERDATA_GAMEING_GOUPAI, "0");
			//7
            SaveGameDatas(USERDATA_GAMEING_METERS, "0");
            //8
            SaveGameDatas(USERDATA_ALLRUNMETERSCOUNT, "0");
			//9
			SaveGameDatas(USERDATA_USEBOAT_INDEX,"0");
			//10
			SaveGameDatas(USERDATA_HAVEBOAT_NUM,"100000");
			//11
			SaveGameDatas(USERDATA_USEHERO_INDEX,"0");
			//12
			SaveGameDatas(USERDATA_HAVEHERO_NUM,"100000");
            //13
            SaveGameDatas(USERDATA_MISSION1_TYPE, "");
            //14
            SaveGameDatas(USERDATA_MISSION1_COUNT, "");
            //15
            SaveGameDatas(USERDATA_MISSION1_ENEMYTYPE, "");
            //16
            SaveGameDatas(USERDATA_MISSION1_VALUES, "");
            //17
            SaveGameDatas(USERDATA_MISSION1_SHOWMATTER, "");
            //18
            SaveGameDatas(USERDATA_MISSION1_EXPERIENCE, "");
            //19
			SaveGameDatas(USERDATA_MISSION1_NOW_VALUES, "");	
			//20
			SaveGameDatas(USERDATA_MISSION1_FINISHI, "");
            //21
			SaveGameDatas(USERDATA_MISSION2_TYPE, "");
			//22
			SaveGameDatas(USERDATA_MISSION2_COUNT, "");
			//23
			SaveGameDatas(USERDATA_MISSION2_ENEMYTYPE, "");
			//24
			SaveGameDatas(USERDATA_MISSION2_VALUES, "");
			//25
			SaveGameDatas(USERDATA_MISSION2_SHOWMATTER, "");
			//26
			SaveGameDatas(USERDATA_MISSION2_EXPERIENCE, "");
			//27
			SaveGameDatas(USERDATA_MISSION2_NOW_VALUES, "");	
			//28
			SaveGameDatas(USERDATA_MISSION2_FINISHI, "");
			//29
			SaveGameDatas(USERDATA_MISSION3_TYPE, "");
			//30
			SaveGameDatas(USERDATA_MISSION3_COUNT, "");
			//31
			SaveGameDatas(USERDATA_MISSION3_ENEMYTYPE, "");
			//32
			SaveGameDatas(USERDATA_MISSION3_VALUES, "");
			//33
			SaveGameDatas(USERDATA_MISSION3_SHOWMATTER, "");
			//34
			SaveGameDatas(USERDATA_MISSION3_EXPERIENCE, "");
			//35
			SaveGameDatas(USERDATA_MISSION3_NOW_VALUES, "");	
			//36
			SaveGameDatas(USERDATA_MISSION3_FINISHI, "");
            // The player starts at level 1 with 0 experience. Each item count starts at 0, so
            // GetItemAndSetGamestate consumes nothing until a count is raised.
            SaveGameDatas(USERDATA_USEREXP, "0");
            SaveGameDatas(USERDATA_USERLEVEL, "1");
            SaveGameDatas(USERDATA_ITEM_DBGOUPAI, "0");
            SaveGameDatas(USERDATA_ITEM_STARTSPEED, "0");
            SaveGameDatas(USERDATA_ITEM_XITIESHI, "0");
            SaveGameDatas(USERDATA_ITEM_HUDUN, "0");
            SaveGameDatas(USERDATA_ITEM_POWDERUP10, "0");
            SaveGameDatas(USERDATA_ITEM_FIRESPEED10, "0");
            // All five heroes and all five boats start with the "lock" marker.
            SaveGameDatas(USERDATA_HEROLOCK_1, "lock");
            SaveGameDatas(USERDATA_HEROLOCK_2, "lock");
            SaveGameDatas(USERDATA_HEROLOCK_3, "lock");
            SaveGameDatas(USERDATA_HEROLOCK_4, "lock");
            SaveGameDatas(USERDATA_HEROLOCK_5, "lock");
            SaveGameDatas(USERDATA_BOATLOCK_1, "lock");
            SaveGameDatas(USERDATA_BOATLOCK_2, "lock");
            SaveGameDatas(USERDATA_BOATLOCK_3, "lock");
            SaveGameDatas(USERDATA_BOATLOCK_4, "lock");
            SaveGameDatas(USERDATA_BOATLOCK_5, "lock");
		}
        

	}
    #endregion
	#region 按键操作
	/// <summary>
	/// Selected boat and hero as strings. The Reload methods compare against "1" to "5", so the
	/// default "0" selects no bonus. Start does not reset these.
	/// </summary>
	public static string STR_BOAT_INDEX = "0";
	public static string STR_HERO_INDEX = "0";
	#endregion
	#region 游戏数据
	//击杀 数据记录
	public static long KILLENEMYS = 0;
	/// <summary>
	/// Per-run kill and action counters, all zeroed in Start.
	/// </summary>
	public static long KILL_FLY_ENEMYS = 0;
	public static long KILL_WATERUP_ENEMYS = 0;
	public static long KILL_MINE_ENEMYS = 0;
	public static long KILL_PLANE_ENEMYS = 0;
	public static long FIND_FISH = 0;
    public static long DIVE_COUNT = 0;
    public static long JUMP_COUNT = 0;
    public static long RELIVE_COUNT = 0;
    #endregion
    #region GameObj
    /// <summary>
    /// Cached scene objects; Start does not clear them.
    /// </summary>
    public static GameObject OBJ_UI_PLAYGUI = null;
    public static GameObject OBJ_UI_SHOWSHOP = null;
    public static GameObject OBJ_UI_TAP = null;
    public static GameObject OBJ_UI_BYWEAPON = null;
    public static GameObject OBJ_UI_MISSION = null;
    public static GameObject OBJ_UI_PAUSE = null;
    public static GameObject OBJ_UI_EXP = null;
    /// <summary>
    /// Read by GetItemAndSetGamestate for the shield icon.
    /// </summary>
    public static GameObject OBJ_UI_HUDUN = null;
    public static GameObject OBJ_UI_HUDUNTIME = null;
    public static GameObject OBJ_UI_DOUBLEGOUPAI = null;
    public static GameObject OBJ_UI_ACTSPEEDUP = null;
    public static GameObject OBJ_UI_POWERUP = null;
    public static GameObject OBJ_UI_CHONGCI = null;
    public static GameObject OBJ_UI_XITIESHI = null;
    public static GameObject OBJ_HERO = null;
    public static GameObject OBJ_PARENTBOAT = null;
    #endregion
    #region 游戏使用数据
    //序章旧建议 控制背景移动效果
    public static float F_OLD_TIMES = 0;
    //是否在出售界面
    public static bool B_ISINSHOP = false;
    /// <summary>
    /// Camera slow-down flags, reset to false in Start.
    /// </summary>
    public static bool B_ISSLOWCAMERA_1 = false;
    public static bool B_ISSLOWCAMERA_2 = false;

    //英雄是否死亡
    public static bool B_HERO_ISDEAD = false;
    //护盾
    public static int N_HUDUN_HEALT = 0;
    /// <summary>
    /// Shield state: set true with 3 shield health when the shield item is consumed, cleared in
    /// Start.
    /// </summary>
    public static bool B_ISHUDUN = false;
    //英雄血量
    public static int N_HERO_HEALT = 3;
    //子弹剩余数量
    public static int N_WEAPON_BULLETS = 0;
	//单段关卡
    //FLY
	public static int N_STAGE_FLY_ENEMYS = 0;
	/// <summary>
	/// Each enemy kind has a pair of per-stage counters, all zeroed in Start.
	/// </summary>
	public static int N_STAGE_FLY_STAGEENEMYS = 0;
    //PLANE
    public static int N_STAGE_PLANE_ENEMYS = 0;
    public static int N_STAGE_PLANE_STAGEENEMYS = 0;
    //WATERUP
    public static int N_STAGE_WATERUP_ENEMYS = 0;
    public static int N_STAGE_WATERUP_STAGEENEMYS = 0;
    //WATERUPMINE
    public static int N_STAGE_WATERITEM_MINE = 0;
    public static int N_STAGE_WATERITEM_STAGEEMINES = 0;
    //WATERDOWN
    public static int N_STAGE_WATERDOWN_ENEMYS = 0;
    public static int N_STAGE_WATERDOWN_STAGEENEMYS = 0;

	//背景图移动速度
	public static float BACKGROUDMOVE_ADD_SPEED = 1f;
	//当前出现的海域名字
	public static string STR_NOW_WATERNAME = "";
	/// <summary>
	/// Starts at -2 both here and in Start.
	/// </summary>
	public static int STAGE = -2;
    //前个海域米数
	public static double D_STAGEMATERS = 0;
	#endregion
	#region 游戏运作数据
	//游戏水中判断
	public static bool B_GAMERUN = false;
	//玩家总获得米数 for更改难度 速度
	public static long REALMETERS = 0;//真实米数
	/// <summary>
	/// METERS is a double for this run's distance while REALMETERS holds whole meters as a long;
	/// Start zeroes both.
	/// </summary>
	public static double METERS = 0;//记录本局游戏跑动距离
	#endregion
    //创建关卡位置
    public static Vector3 VEC_NEWSTAGEPOSTION = new Vector3(0, 0, 0);
    //刷新过渡背景位置
    public static Vector3 VEC_TRANSITIONPOSTION = new Vector3(0, 0, 0);
	#region 游戏读表数据
	#region 游戏特校前置
    public const string STR_Eff_WaterJump = "Prefabs/preEffects/Eff_WaterJump";
    public const string STR_Eff_WaterSplash = "Prefabs/preEffects/Eff_WaterSplash";
    public const string STR_Eff_WaterTailing = "Prefabs/preEffects/Eff_WaterTailing";
    #endregion
    #region 游戏场景前置

    public const string STR_TRANSITION_CENTER = "Prefabs/preLevelBG/LevelCave";
    /// <summary>
    /// Both the path and the name end in an underscore, so they act as prefixes rather than
    /// complete values.
    /// </summary>
    public const string STR_STAGE_BG = "Prefabs/preLevelBG/LevelBG_";
    public const string STR_STAGE_BG_NAME = "LevelBG_";
    public const string STR_STAGE_WATER = "Prefabs/preWaters/WaterStage_";
    public const string STR_STAGE_WATER_NAME = "WaterStage_";
    public const string STR_STAGESTART_WATER = "Prefabs/preWaters/WaterStage_Start";
    public const string STR_STAGESTART_WATER_NAME = "WaterStage_Start";
    #endregion
    #region 游戏角色前置
    /// <summary>
    /// Folder and name prefixes for boat and hero prefabs and textures.
    /// </summary>
    public const string STR_BOAT = "Prefabs/preBoats/";
    public const string STR_BOAT_NAME = "Boat_";
    public const string STR_BOAT_TEXTURE = "Textrues/Boats/boat_";
    public const string STR_CHECKJUMPINWATER = "Prefabs/preBoats/SetGroundState_Obj";
    public const string STR_CHECKJUMPINWATER_NAME = "SetGroundState_Obj";
	public const string STR_HERO_PRE = "Prefabs/preHeros/";
	public const string STR_HERO_NAME = "Hero_";
	public const string STR_HERO_TEXTURE = "Textrues/Heros/Hero_";
    #endregion
    #region 游戏敌人
    //全部敌人构造
    //该表用来调用敌人脚本 正在进行碰撞以及碰撞计算的敌人会存在该表内
    //激活 也使用该计算激活
    public static List<GameObject> listAllEnemy = new List<GameObject>();
	//敌人前置路径
	public const string STR_ENEMY_PRE = "Prefabs/preEnemy/";
	//所有飞敌human check name ---man:Prefabs/preEnemy/enemy_fly_ +index
	public const string STR_ENEMY_FLY_NAME = "enemy_fly_";
	/// <summary>
	/// Texture folder path ending in a slash, unlike the name prefixes above it.
	/// </summary>
	public const string STR_ENEMY_FLY_TEXTURE = "Textrues/Enemys/enemy_fly/";
	//所有水中敌需human check name ---
	public static string STR_ENEMY_WATERUP_PRE = "Prefabs/preEnemy/";
	/// <summary>
	/// These water-enemy name prefixes are static fields rather than constants, so they can be
	/// reassigned at run time.
	/// </summary>
	public static string STR_ENEMY_WATERUP_NAME = "enemy_waterup_";
	public static string STR_ENEMY_WATERITEM_NAME = "enemy_waterItem_";
	public static string STR_ENEMY_WATERDOWN_NAME = "enemy_waterdown_";
    public const string STR_ENEMY_PLANE_NAME = "enemy_plane_";
    public const string STR_BULLET_WATERDOWN_0_NAME = "EnemyBullet_Waterdown_0";
	#endregion
	#region 游戏英雄
    //英雄预制件 
	public static string STR_GAMEING_HERONAME = "Hero_0";
	//英雄子弹
	public static string STR_BULLET_PRE = "Prefabs/perBullets/";
	/// <summary>
	/// Default bullet names. STR_HERO_BULLET_PUTONG is replaced per hero by ReloadHeroWeaponPower
	/// and restored in Start, while STR_GAMEING_BULLET_NAME is not reset there.
	/// </summary>
	public static string STR_GAMEING_BULLET_NAME = "Bullet_Hero_gun";//默认
	public static string STR_HERO_BULLET_PUTONG = "Bullet_Hero_gun";//默认
    public const string STR_HERO_BULLET_CHONGFENGQIANG = "Bullet_Hero_chongfengqiang";//冲锋枪
    public const string STR_HERO_BULLET_DAODAN = "Bullet_Hero_daodan";//导弹
    public const string STR_HERO_BULLET_HUOYANPENSHE = "Bullet_Hero_penhuoqi";//火焰喷射枪
    public const string STR_HERO_BULLET_SANDAN = "Bullet_Hero_sandanqiang";//散弹枪
    //当前子弹伤害
    public static int N_GAMEING_BULLET_POWER = 100;
    /// <summary>
    /// Base damage values. Start restores these same numbers, and the hero and item bonuses are
    /// percentages applied on top of them.
    /// </summary>
    public static int N_HERO_BULLET_POWER_PUTONG = 100;
    public static int N_HERO_BULLET_POWER_CHONGFENGQIANG = 100;
    public static int N_HERO_BULLET_POWER_DAODAN = 500;
    public static int N_HERO_BULLET_POWER_HUOYANPENSHE = 1000;
    public static int N_HERO_BULLET_POWER_SANDAN = 300;
    #endregion
    #region 游戏道具
    //道具父物体
    public static GameObject OBJ_ITEMS = null;
    /// <summary>
    /// Static item list; Start does not clear it, nor listAllEnemy.
    /// </summary>
    public static List<GameObject> listItems = new List<GameObject>();
    //生命值 表记录
    public static GameObject OBJ_HP1 = null;
    public static GameObject OBJ_HP2 = null;
    public static GameObject OBJ_HP3 = null;
    #endregion
    #endregion
    #region 玩家吃到的鱼值
    /// <summary>
    /// Fish-to-health counter, zeroed first in Start.
    /// </summary>
    public static long L_FISHTOHEALT = 0;
    #endregion
    // Use this for initialization
    void Start()
    {
        // Resets the per-run statics to their defaults. Because every field is static, Start on
        // any instance resets them for the whole game, and bonus methods called before it are
        // undone. Start leaves some statics alone: B_FLY, the boat and hero index strings, cached
        // objects, both lists, F_OLD_TIMES, B_ISINSHOP and STR_GAMEING_BULLET_NAME.
        L_FISHTOHEALT = 0;
        N_HUDUN_HEALT = 0;
        B_ISHUDUN = false;
        //船只属性
        B_BOAT_HUDUN = false;
        F_BOAT_HUDUNCREATETIME = 0f;
        B_BOAT_RELIVE = false;
        F_EXP_ADD = 0f;
        F_GOLD_ADD = 0f;
        //英雄武器属性
        F_FIRE_SPEED = 0f;
        F_FIRE_FIREDISTINCE = 0f;
        //开始计时
    	B_UI_CLICKSTART = false;
    	N_CREATEFISH_COUNT = 0;
    	//子弹威力计算
    	N_GAMEING_BULLET_POWER = 100;
        // Restoring the base name and powers removes earlier hero and item bonuses, so percentages
        // do not compound from run to run.
        STR_HERO_BULLET_PUTONG = "Bullet_Hero_gun";
        N_HERO_BULLET_POWER_PUTONG = 100;
        N_HERO_BULLET_POWER_CHONGFENGQIANG = 100;
        N_HERO_BULLET_POWER_DAODAN = 500;
        N_HERO_BULLET_POWER_HUOYANPENSHE = 1000;
        N_HERO_BULLET_POWER_SANDAN = 300;
     	//道具表
    	B_ITEM_DBGOUPAI = false;
        // Clearing the item flags lets GetItemAndSetGamestate consume one of each item again in
        // the new run.
        B_ITEM_STARTSPEED = false;
        N_STARTSPEED_ADD = 1;
        B_ITEM_XITIESHI = false;
        B_ITEM_HUDUN = false;
        B_ITEM_POWERUP10 = false;
        B_ITEM_FIRESPEED10 = false;
    	//游戏状态
    	B_GAMESTOP = false;
    	//UI前置
    	STR_SHOWSHOPUINAME = string.Empty;
    	STR_BUYMISSIONINDEX = "";
        //判断游戏数据
        KILLENEMYS = 0;
        KILL_FLY_ENEMYS = 0;
        KILL_WATERUP_ENEMYS = 0;
        KILL_MINE_ENEMYS = 0;
        KILL_PLANE_ENEMYS = 0;
        FIND_FISH = 0;
        DIVE_COUNT = 0;
        JUMP_COUNT = 0;
        RELIVE_COUNT = 0;
        //创建关卡前置
        VEC_NEWSTAGEPOSTION = new Vector3(24.57233f, 0f, 0f);
        VEC_TRANSITIONPOSTION = new Vector3(10.43394f, 0f, 0f);
        B_ISSLOWCAMERA_1 = false;
        B_ISSLOWCAMERA_2 = false;
        //英雄是否死亡
        B_HERO_ISDEAD = false;
        //英雄血量
        N_HERO_HEALT = 3;
        //子弹数量
        N_WEAPON_BULLETS = 0;
		//单段关卡清空数据
        N_STAGE_FLY_ENEMYS = 0;
        N_STAGE_FLY_STAGEENEMYS = 0;
        N_STAGE_PLANE_ENEMYS = 0;
        N_STAGE_PLANE_STAGEENEMYS = 0;
        N_STAGE_WATERUP_ENEMYS = 0;
        N_STAGE_WATERUP_STAGEENEMYS = 0;
        N_STAGE_WATERITEM_MINE = 0;
        N_STAGE_WATERITEM_STAGEEMINES = 0;
        N_STAGE_WATERDOWN_ENEMYS = 0;
        N_STAGE_WATERDOWN_STAGEENEMYS = 0;

        // The float literal 0f is widened to double for this field.
        D_STAGEMATERS = 0f;
		//背景图移动速度
		BACKGROUDMOVE_ADD_SPEED = 1f;
		//当前是什么海域
		STR_NOW_WATERNAME = "";
		//游戏关卡 海域检测
		B_GAMERUN = false;
		// Matches the field initializer of -2.
		STAGE = -2;
		//米数计算
        //真实米数计算
        REALMETERS = 0;
		//游戏米数计算 因为创建关卡的时候我需要本地数据来判断上阵关卡
		METERS = 0;
    }
}
