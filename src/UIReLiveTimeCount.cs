/*
 * Counts down once per real-time second on the attached UILabel, starting from 5. When the count
 * reaches zero, it destroys the play GUI and this object's parent, then spawns the game-over menu.
 * Update adds the frame time into fReLiveTime and drops nTimeCount each time a full second has
 * built up, so the label shows 4 after the first second and 0 after the fifth. ShowMissionSateLog
 * is a separate routine. It logs the stored fields of missions 1 to 3 around saving them, settles
 * finished missions, and logs the newly loaded ones.
 */
using UnityEngine;

public class UIReLiveTimeCount : MonoBehaviour
{
    /// <summary>
    /// Label on this same GameObject, set in Start. Its text is replaced with the remaining count
    /// on each tick.
    /// </summary>
    private UILabel ui_relivetime;
    /// <summary>
    /// Seconds built up since the last tick. It is reset to 0 rather than reduced by 1, so any time
    /// past a full second is dropped.
    /// </summary>
    private float fReLiveTime;
    /// <summary>
    /// Remaining ticks. Starting at 5, it reaches 0 on the fifth tick.
    /// </summary>
    private  int nTimeCount=5;
    // Use this for initialization
    void Start()
    {
        ui_relivetime= GetComponent<UILabel>();
    }
    // Update is called once per frame
    void Update()
    {
        // At 60 frames per second, about 60 frames add up to one second before a tick.
        fReLiveTime += RealTime.deltaTime;
        if (fReLiveTime >= 1f)
        {
            fReLiveTime = 0f;
            nTimeCount--;
            ui_relivetime.text = nTimeCount.ToString();

        }
       
        // This is checked every frame, not only on ticks. Destroying the parent also destroys this
        // object, so the game-over menu is spawned once.
        if (nTimeCount==0)
        {
            GameObject.Destroy(RunGameDatas.OBJ_UI_PLAYGUI);
            GameObject.Destroy(transform.parent.gameObject);
        
            GameObject gameOver =Instantiate(Resources.Load("Prefabs/perGUI/ui_emnu_GameOver")) as GameObject;
            // Shifts the menu's tween target up by half the height difference, less 20. Example: a
            // new height of 800 and an old height of 640 give 400 - 320 - 20 = 60, so the target
            // moves up 60 units.
            gameOver.GetComponent<TweenPosition>().to += ((myTool.Instance.getNewHeight() / 2) - (myTool.Instance.getOldHeight() / 2) - 20) * Vector3.up;
        }
    }
    /// <summary>
    /// Runs the mission bookkeeping in a fixed order, logging the stored strings at each stage. It
    /// logs missions 1 to 3, saves each, and logs them again with a "GameEnd:" prefix. For each
    /// finished mission, it adds experience and clears that mission's save data. Last, it calls
    /// LoadMission and logs the result with a "NewMission:" prefix.
    /// </summary>
    void ShowMissionSateLog()
    {
        // These eight locals are reused for every mission. For mission N, they hold the keys
        // misNty, misNcont, misNenemytype, misNval, misNmater, misNepc, misNnvl and misNfin, in
        // that order.
        string tmp = string.Empty;
        string tmp1 = string.Empty;
        string tmp2 = string.Empty;
        string tmp3 = string.Empty;
        string tmp4 = string.Empty;
        string tmp5 = string.Empty;
        string tmp6 = string.Empty;
        string tmp7 = string.Empty;
        tmp = RunGameDatas.LoadGameStringDatas("mis1ty");
        tmp1 = RunGameDatas.LoadGameStringDatas("mis1cont");
        tmp2 = RunGameDatas.LoadGameStringDatas("mis1enemytype");
        tmp3 = RunGameDatas.LoadGameStringDatas("mis1val");
        tmp4 = RunGameDatas.LoadGameStringDatas("mis1mater");
        tmp5 = RunGameDatas.LoadGameStringDatas("mis1epc");
        tmp6 = RunGameDatas.LoadGameStringDatas("mis1nvl");
        tmp7 = RunGameDatas.LoadGameStringDatas("mis1fin");
        
        Debug.Log(tmp + "  " + tmp1 + "  " + tmp2 + "  " + tmp3 + "  " + tmp4 + "  " + tmp5 + "  " + tmp6 + "  " + tmp7);
        tmp = RunGameDatas.LoadGameStringDatas("mis2ty");
        tmp1 = RunGameDatas.LoadGameStringDatas("mis2cont");
        tmp2 = RunGameDatas.LoadGameStringDatas("mis2enemytype");
        tmp3 = RunGameDatas.LoadGameStringDatas("mis2val");
        tmp4 = RunGameDatas.LoadGameStringDatas("mis2mater");
        tmp5 = RunGameDatas.LoadGameStringDatas("mis2epc");
        tmp6 = RunGameDatas.LoadGameStringDatas("mis2nvl");
        tmp7 = RunGameDatas.LoadGameStringDatas("mis2fin");
        Debug.Log(tmp + "  " + tmp1 + "  " + tmp2 + "  " + tmp3 + "  " + tmp4 + "  " + tmp5 + "  " + tmp6 + "  " + tmp7);
        tmp = RunGameDatas.LoadGameStringDatas("mis3ty");
        tmp1 = RunGameDatas.LoadGameStringDatas("mis3cont");
        tmp2 = RunGameDatas.LoadGameStringDatas("mis3enemytype");
        tmp3 = RunGameDatas.LoadGameStringDatas("mis3val");
        tmp4 = RunGameDatas.LoadGameStringDatas("mis3mater");
        tmp5 = RunGameDatas.LoadGameStringDatas("mis3epc");
        tmp6 = RunGameDatas.LoadGameStringDatas("mis3nvl");
        tmp7 = RunGameDatas.LoadGameStringDatas("mis3fin");
        Debug.Log(tmp + "  " + tmp1 + "  " + tmp2 + "  " + tmp3 + "  " + tmp4 + "  " + tmp5 + "  " + tmp6 + "  " + tmp7);
        // Saves all three missions before any finish check, so the "GameEnd:" logs that follow
        // show the saved strings.
        MissionsManager.SaveMissionData(1);
        MissionsManager.SaveMissionData(2);
        MissionsManager.SaveMissionData(3);
        tmp = RunGameDatas.LoadGameStringDatas("mis1ty");
        tmp1 = RunGameDatas.LoadGameStringDatas("mis1cont");
        tmp2 = RunGameDatas.LoadGameStringDatas("mis1enemytype");
        tmp3 = RunGameDatas.LoadGameStringDatas("mis1val");
        tmp4 = RunGameDatas.LoadGameStringDatas("mis1mater");
        tmp5 = RunGameDatas.LoadGameStringDatas("mis1epc");
        tmp6 = RunGameDatas.LoadGameStringDatas("mis1nvl");
        tmp7 = RunGameDatas.LoadGameStringDatas("mis1fin");
        Debug.Log("GameEnd:" + tmp + "  " + tmp1 + "  " + tmp2 + "  " + tmp3 + "  " + tmp4 + "  " + tmp5 + "  " + tmp6 + "  " + tmp7);
        tmp = RunGameDatas.LoadGameStringDatas("mis2ty");
        tmp1 = RunGameDatas.LoadGameStringDatas("mis2cont");
        tmp2 = RunGameDatas.LoadGameStringDatas("mis2enemytype");
        tmp3 = RunGameDatas.LoadGameStringDatas("mis2val");
        tmp4 = RunGameDatas.LoadGameStringDatas("mis2mater");
        tmp5 = RunGameDatas.LoadGameStringDatas("mis2epc");
        tmp6 = RunGameDatas.LoadGameStringDatas("mis2nvl");
        tmp7 = RunGameDatas.LoadGameStringDatas("mis2fin");
        Debug.Log("GameEnd:" + tmp + "  " + tmp1 + "  " + tmp2 + "  " + tmp3 + "  " + tmp4 + "  " + tmp5 + "  " + tmp6 + "  " + tmp7);
        tmp = RunGameDatas.LoadGameStringDatas("mis3ty");
        tmp1 = RunGameDatas.LoadGameStringDatas("mis3cont");
        tmp2 = RunGameDatas.LoadGameStringDatas("mis3enemytype");
        tmp3 = RunGameDatas.LoadGameStringDatas("mis3val");
        tmp4 = RunGameDatas.LoadGameStringDatas("mis3mater");
        tmp5 = RunGameDatas.LoadGameStringDatas("mis3epc");
        tmp6 = RunGameDatas.LoadGameStringDatas("mis3nvl");
        tmp7 = RunGameDatas.LoadGameStringDatas("mis3fin");
        Debug.Log("GameEnd:" + tmp + "  " + tmp1 + "  " + tmp2 + "  " + tmp3 + "  " + tmp4 + "  " + tmp5 + "  " + tmp6 + "  " + tmp7);
        // Each mission is settled on its own. A finished one gets experience and has its save data
        // cleared, while an unfinished one is left as saved.
        if (MissionsManager.MisFinish(1))
        {
            Debug.Log("Mission1Finish!");
            MissionsManager.BigLeveAddExp(1);
            MissionsManager.ClearMisSavedata(1);
            
        }
        else
        {
            Debug.Log("Mission1__NOT_Finish!");
        }
        if (MissionsManager.MisFinish(2))
        {
            Debug.Log("Mission2Finish!");
            MissionsManager.BigLeveAddExp(2);
            MissionsManager.ClearMisSavedata(2);
            
        }
        else
        {
            Debug.Log("Mission2__NOT_Finish!");
        }
        if (MissionsManager.MisFinish(3))
        {
            Debug.Log("Mission3Finish!");
            MissionsManager.BigLeveAddExp(3);
            MissionsManager.ClearMisSavedata(3);
            
        }
        else
        {
            Debug.Log("Mission3__NOT_Finish!");
        }
        // Reloads missions only after every finished one has been cleared. The logs that follow
        // show what was loaded in their place.
        MissionsManager.LoadMission();
        tmp = RunGameDatas.LoadGameStringDatas("mis1ty");
        tmp1 = RunGameDatas.LoadGameStringDatas("mis1cont");
        tmp2 = RunGameDatas.LoadGameStringDatas("mis1enemytype");
        tmp3 = RunGameDatas.LoadGameStringDatas("mis1val");
        tmp4 = RunGameDatas.LoadGameStringDatas("mis1mater");
        tmp5 = RunGameDatas.LoadGameStringDatas("mis1epc");
        tmp6 = RunGameDatas.LoadGameStringDatas("mis1nvl");
        tmp7 = RunGameDatas.LoadGameStringDatas("mis1fin");
        Debug.Log("NewMission:" + tmp + "  " + tmp1 + "  " + tmp2 + "  " + tmp3 + "  " + tmp4 + "  " + tmp5 + "  " + tmp6 + "  " + tmp7);
        tmp = RunGameDatas.LoadGameStringDatas("mis2ty");
        tmp1 = RunGameDatas.LoadGameStringDatas("mis2cont");
        tmp2 = RunGameDatas.LoadGameStringDatas("mis2enemytype");
        tmp3 = RunGameDatas.LoadGameStringDatas("mis2val");
        tmp4 = RunGameDatas.LoadGameStringDatas("mis2mater");
        tmp5 = RunGameDatas.LoadGameStringDatas("mis2epc");
        tmp6 = RunGameDatas.LoadGameStringDatas("mis2nvl");
        tmp7 = RunGameDatas.LoadGameStringDatas("mis2fin");
        Debug.Log("NewMission:" + tmp + "  " + tmp1 + "  " + tmp2 + "  " + tmp3 + "  " + tmp4 + "  " + tmp5 + "  " + tmp6 + "  " + tmp7);
        tmp = RunGameDatas.LoadGameStringDatas("mis3ty");
        tmp1 = RunGameDatas.LoadGameStringDatas("mis3cont");
        tmp2 = RunGameDatas.LoadGameStringDatas("mis3enemytype");
        tmp3 = RunGameDatas.LoadGameStringDatas("mis3val");
        tmp4 = RunGameDatas.LoadGameStringDatas("mis3mater");
        tmp5 = RunGameDatas.LoadGameStringDatas("mis3epc");
        tmp6 = RunGameDatas.LoadGameStringDatas("mis3nvl");
        tmp7 = RunGameDatas.LoadGameStringDatas("mis3fin");
        Debug.Log("NewMission:" + tmp + "  " + tmp1 + "  " + tmp2 + "  " + tmp3 + "  " + tmp4 + "  " + tmp5 + "  " + tmp6 + "  " + tmp7);
    }
}
