/*
 * Slides one mission panel off to the left and back into place, swapping in the next mission at
 * the turning point. Update first finds the panel named for nMisIndex and records its resting
 * position. While bRe is false, it eases the panel toward x = -675. Once past -670, the panel
 * jumps to x = 670, this object is moved far offscreen, and the finished mission is settled and
 * replaced. bShowNewMis then eases the panel back, re-enables the menu's clean and close buttons,
 * and destroys this object. bRe starts true, so the slide-out waits until it is set to false.
 */
using UnityEngine;

public class UIShowMissionFinishEff : MonoBehaviour
{
    /// <summary>
    /// Set to true at the turning point; it drives the return slide.
    /// </summary>
    public bool bShowNewMis=false;
    public int nMisIndex;
    private bool bGetStartTime = true;
    private float _deltaTime;
    /// <summary>
    /// Setting this to false starts the slide-out. It goes back to true at the turning point, so
    /// the slide-out runs only once.
    /// </summary>
    public bool bRe =true;
    /// <summary>
    /// The panel's resting local position and the target of the return slide.
    /// </summary>
    private Vector3 oldVec;
    /// <summary>
    /// Same y and z as the resting spot, but x = 670, where the panel restarts before sliding back
    /// in.
    /// </summary>
    private Vector3 newstartVec;
    private GameObject obj_uiMission;
    // Use this for initialization
    void Start()
    {
           
    }

    // Update is called once per frame
    void Update()
    {
        // The lookup is retried every frame until it succeeds. An nMisIndex other than 1, 2 or 3
        // leaves the panel null, so nothing animates.
        if (obj_uiMission == null)
        {
		    switch (nMisIndex)
		    {
		        case 1:
		            obj_uiMission = GameObject.Find("Mission_1");
		            break;
		        case 2:
		            obj_uiMission = GameObject.Find("Mission_2");
		            break;
		        case 3:
		            obj_uiMission = GameObject.Find("Mission_3");
		            break;
		    }
            if (obj_uiMission!=null)
            {
                oldVec = obj_uiMission.transform.localPosition;
                newstartVec= new Vector3(670, oldVec.y, oldVec.z);
            }
		 
        }
        if (bRe==false&& obj_uiMission != null)
        {
           
            // The panel eases toward -675, which is past the -670 threshold, so the threshold is
            // crossed in a finite number of frames. At 60 frames per second, t is about 0.17, so
            // each frame covers about a sixth of the remaining distance.
            obj_uiMission.transform.localPosition = new Vector3(Mathf.Lerp(obj_uiMission.transform.localPosition.x, -675, Time.deltaTime * 10), obj_uiMission.transform.localPosition.y,
                obj_uiMission.transform.localPosition.z);
            if (obj_uiMission.transform.localPosition.x <= -670)
            {
                bRe = true;
                obj_uiMission.transform.localPosition = newstartVec;
                bShowNewMis = true;
                this.transform.localPosition = new Vector3(-1800, 0, 0);
                switch (nMisIndex)
                {
                    case 1:
                        FinishMissionEffEndAndNewMission1();
                        break;
                    case 2:
                        FinishMissionEffEndAndNewMission2();
                        break;
                    case 3:
                        FinishMissionEffEndAndNewMission3();
                        break;
                }
            }
        }
        if (bShowNewMis==true&& obj_uiMission!=null)
        {
            obj_uiMission.transform.localPosition = Vector3.Lerp(obj_uiMission.transform.localPosition, oldVec, Time.deltaTime*10);
            // The end check compares x with 0.5, not with oldVec. The return slide finishes only
            // for a panel resting at x = 0.5 or less.
            if (obj_uiMission.transform.localPosition.x <=0.5f)
            {
                foreach (Transform ChildTran in GameObject.Find("ui_menu_Mission(Clone)").GetComponentsInChildren<Transform>())
                {
                    if (ChildTran.gameObject.name == "ui_btn_missionClean_1" || ChildTran.gameObject.name == "ui_btn_missionClean_2" ||
                        ChildTran.gameObject.name == "ui_btn_missionClean_3"||ChildTran.gameObject.name == "ui_btn_MissionClose")
                    {
                        ChildTran.gameObject.GetComponent<BoxCollider>().enabled = true;
                        ChildTran.gameObject.GetComponent<UIButton>().enabled = true;
                    }

                }


                bShowNewMis = false;
                // Destroying this object ends the effect; each animation needs a new instance.
                Destroy(this.gameObject);
            }

        }
    }
    /// <summary>
    /// Adds experience for mission 1, clears its save data and reloads missions. Only then does it
    /// read mis1mater, so the label shows the new mission's text.
    /// </summary>
    private void FinishMissionEffEndAndNewMission1()
    {
        MissionsManager.BigLeveAddExp(1);
        MissionsManager.ClearMisSavedata(1);
        MissionsManager.LoadMission();
        GameObject.Find("ui_mission_1_Label").GetComponent<UILabel>().text = RunGameDatas.LoadGameStringDatas("mis1mater");
}

    /// <summary>
    /// Same steps as mission 1, for mission 2 and its label.
    /// </summary>
    private void FinishMissionEffEndAndNewMission2()
    {
        MissionsManager.BigLeveAddExp(2);
        MissionsManager.ClearMisSavedata(2);
        MissionsManager.LoadMission();
        GameObject.Find("ui_mission_2_Label").GetComponent<UILabel>().text = RunGameDatas.LoadGameStringDatas("mis2mater");
    }

    /// <summary>
    /// Same steps as mission 1, for mission 3 and its label.
    /// </summary>
    private void FinishMissionEffEndAndNewMission3()
    {
        MissionsManager.BigLeveAddExp(3);
        MissionsManager.ClearMisSavedata(3);
        MissionsManager.LoadMission();
        GameObject.Find("ui_mission_3_Label").GetComponent<UILabel>().text = RunGameDatas.LoadGameStringDatas("mis3mater");
    }
}
