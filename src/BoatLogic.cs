/*
 * Runs a boat-mounted hero during play. Start looks up shared components, spawns the hero prefab
 * under the boat and sets the UI head icon. Each frame, Update reads the parent BoatControllor's
 * movement flags to keep or end the in-water state, and after a medal pickup it spawns a timed
 * burst of goupai items. OnCollisionEnter changes the same parent flags on water landings, takes
 * shield or hero health on enemy bullets, and swaps the hero's weapon through static RunGameDatas
 * fields on prop pickups. Update does nothing while RunGameDatas.B_GAMESTOP is true, but collision
 * handling does not check it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoatLogic : MonoBehaviour {

    private PBItemsClass m_cPBitemsclass;
    private CommonClass m_cCommonclass;
    private BoatControllor m_cBoatCol;
    private float f_timecount;
    private bool bGetCurve;
    /// <summary>
    /// Goupai items still to spawn in the current burst. It counts down from 12 and is put back to
    /// 12 when a burst ends.
    /// </summary>
    private int nGoldCount = 12;
    /// <summary>
    /// Set by a medal pickup and cleared by Update once the burst is spent. A second medal during a
    /// burst does not restart the count.
    /// </summary>
    private bool bCreateGold;
    /// <summary>
    /// Seconds since the last spawn in a burst, reset to zero on each spawn.
    /// </summary>
    private float fCreateGoldTime;

	// Use this for initialization
	void Start () {
        // GameObject.Find returns null when no object has this name, so the scene must contain
        // _GameRunObj or these lookups throw.
        m_cPBitemsclass = GameObject.Find("_GameRunObj").GetComponent<PBItemsClass>();
        m_cCommonclass = GameObject.Find("_GameRunObj").GetComponent<CommonClass>();
        m_cBoatCol = GameObject.Find("Boat_" + RunGameDatas.STR_BOAT_INDEX).GetComponent<BoatControllor>();
        // The hero is created here, so RunGameDatas.OBJ_HERO, which the bullet handler uses, is
        // set only after Start has run.
        InitHeroToBoat(RunGameDatas.STR_GAMEING_HERONAME);
 	}

    void Update()
    {
        if (RunGameDatas.B_GAMESTOP == true)
        {
            return;
        }
        // While the inWaterDown clip plays, the in-water flags are written again each frame. Once
        // it stops, the boat is set to walk.
        if(this.transform.parent.GetComponent<BoatControllor>().str_MoveState=="inwater" && this.transform.parent.GetComponent<BoatControllor>().m_bIsJumped == false  && this.transform.parent.GetComponent<BoatControllor>().m_bIsInWater == true)
        {
            if (this.GetComponent<Animation>().IsPlaying("inWaterDown"))
            {
                SetBoatToInwater();
            }
            else
            {
                SetBoatToWalk();
            }
        }
        if (bGetCurve == false)
        {
            f_timecount += Time.deltaTime;
            if (f_timecount > 0.1f)
            {
                f_timecount = 0;
                bGetCurve = true;
            }
        }
        if (bCreateGold == true)
        {
            fCreateGoldTime += Time.deltaTime;
            // With 12 spawns 0.3 s apart, a burst lasts about 3.6 s of unpaused time, because the
            // timer does not advance while the game is stopped.
            if (fCreateGoldTime >= 0.3f)
            {
                nGoldCount--;
                fCreateGoldTime = 0;
                // Each item gets a random X between -3.618073 and 4.188314, a random Y between the
                // two values given, and a fixed Z of -0.4. The effect is spawned at the same
                // point.
                float n_postionX = Random.Range(-3.618073f, 4.188314f);
                float n_postionY = Random.Range(1.735125f, -0.3098731f);
                m_cPBitemsclass.ShowEffAndCreateGoupai(new Vector3(n_postionX, n_postionY, -0.4f));
                Instantiate(Resources.Load("Prefabs/preEffects/Eff_XunzangGoupai"), new Vector3(n_postionX, n_postionY, -0.4f), Quaternion.identity);
                // Reaching zero ends the burst and restores the count, so the next medal starts a
                // full burst of 12.
                if (nGoldCount <= 0)
                {
                    bCreateGold = false;
                    nGoldCount = 12;
                }
            }
        }

	}

    void OnCollisionEnter(Collision collisionInfo)
    {
        // A landing counts only after a jump whose start phase is over. The assignments match
        // SetBoatToWalk.
        if (collisionInfo.collider.tag == "Waters" && this.transform.parent.GetComponent<BoatControllor>().m_bIsJumped == true && this.transform.parent.GetComponent<BoatControllor>().bStartJump==false)
        {
            this.transform.parent.GetComponent<BoatControllor>().m_bIsInWater = false;
            this.transform.parent.GetComponent<BoatControllor>().m_bIsJumped = false;
            this.transform.parent.GetComponent<BoatControllor>().m_bIsGound = true;
            this.transform.parent.GetComponent<BoatControllor>().str_MoveState = "walk";
            
        }
        if (collisionInfo.collider.tag == "EnemyBullet")
        {
            AudioManagerClass.PlayClip(AudioManagerClass.AUDIO_HERO_HIT, this.transform.position);
            //粘弹和地雷爆炸攻击 判读
            if (collisionInfo.collider.gameObject.name.IndexOf("waterItem") >= 0)
            {
                //水中地雷或粘弹
                Destroy(collisionInfo.collider.gameObject.GetComponent<CapsuleCollider>());
                // Besides destroying the item, this takes it out of the shared enemy list and sets
                // the stage's water-item counter to zero.
                RunGameDatas.listAllEnemy.Remove(collisionInfo.collider.gameObject);
                RunGameDatas.N_STAGE_WATERITEM_STAGEEMINES = 0;
                Destroy(collisionInfo.collider.gameObject);
            }

            // The shield absorbs the hit only while it is active and has health left. Otherwise
            // hero health drops by one. HeroIsHit is called in both cases.
            if (RunGameDatas.B_ISHUDUN == true && RunGameDatas.N_HUDUN_HEALT > 0)
            {
                RunGameDatas.N_HUDUN_HEALT--;
                RunGameDatas.OBJ_HERO.GetComponent<HeroLogic>().HeroIsHit();
            }
            else
            {
                RunGameDatas.N_HERO_HEALT--;
                RunGameDatas.OBJ_HERO.GetComponent<HeroLogic>().HeroIsHit();
            }
        }
        if (collisionInfo.collider.tag == "Prop")
        {
            //碰到道具后改变人物射击武器
            if (collisionInfo.collider.gameObject.name == "prop_goupai(Clone)")
            {
                
                // goupai props return early here, so touching them changes no weapon.
                return;
            }
            switch (collisionInfo.collider.gameObject.name)
            {
                case "prop_daodao(Clone)":
                    // Each weapon prop loses its capsule collider so it cannot collide again, and
                    // it stops falling. ITWMoveTo then sends it to a fixed point with
                    // DelAndCreateUI passed. The chongfengqiang case passes 10 where the others
                    // pass 5.
                    Destroy(collisionInfo.collider.gameObject.GetComponent<CapsuleCollider>());
                    collisionInfo.collider.gameObject.GetComponent<Rigidbody>().useGravity = false;
                    m_cCommonclass.ITWMoveTo(collisionInfo.collider.gameObject, new Vector3(-3.054529f, 2.445906f, 0f), 5, "DelAndCreateUI");
                    // Each weapon pickup sets 18 shots and replaces the current bullet name and
                    // power, so a new prop overrides the previous weapon.
                    RunGameDatas.N_WEAPON_BULLETS = 18;
                    collisionInfo.collider.gameObject.GetComponent<ItemOutLogic>().str_ShowUIName = "ui_Bullet_Hero_daodan";
                    collisionInfo.collider.gameObject.GetComponent<ItemOutLogic>().bScale = true;
                    RunGameDatas.STR_GAMEING_BULLET_NAME = "Bullet_Hero_daodan";
                    RunGameDatas.N_GAMEING_BULLET_POWER = RunGameDatas.N_HERO_BULLET_POWER_DAODAN;
                    break;
                case "prop_chongfengqiang(Clone)":
                    Destroy(collisionInfo.collider.gameObject.GetComponent<CapsuleCollider>());
                    collisionInfo.collider.gameObject.GetComponent<Rigidbody>().useGravity = false;
                    m_cCommonclass.ITWMoveTo(collisionInfo.collider.gameObject, new Vector3(-3.054529f, 2.445906f, 0f), 10, "DelAndCreateUI");
                    RunGameDatas.N_WEAPON_BULLETS = 18;
                    collisionInfo.collider.gameObject.GetComponent<ItemOutLogic>().str_ShowUIName = "ui_Bullet_Hero_chongfengqiang";
                    collisionInfo.collider.gameObject.GetComponent<ItemOutLogic>().bScale = true;
                    RunGameDatas.STR_GAMEING_BULLET_NAME = "Bullet_Hero_chongfengqiang";
                    RunGameDatas.N_GAMEING_BULLET_POWER = RunGameDatas.N_HERO_BULLET_POWER_CHONGFENGQIANG;
                    break;
                case "prop_sandanqiang(Clone)":
                    Destroy(collisionInfo.collider.gameObject.GetComponent<CapsuleCollider>());
                    collisionInfo.collider.gameObject.GetComponent<Rigidbody>().useGravity = false;
                    m_cCommonclass.ITWMoveTo(collisionInfo.collider.gameObject, new Vector3(-3.054529f, 2.445906f, 0f), 5, "DelAndCreateUI");
                    RunGameDatas.N_WEAPON_BULLETS = 18;
                    collisionInfo.collider.gameObject.GetComponent<ItemOutLogic>().str_ShowUIName = "ui_Bullet_Hero_sandanqiang";
                    collisionInfo.collider.gameObject.GetComponent<ItemOutLogic>().bScale = true;
                    RunGameDatas.STR_GAMEING_BULLET_NAME = "Bullet_Hero_sandanqiang";
                    RunGameDatas.N_GAMEING_BULLET_POWER = RunGameDatas.N_HERO_BULLET_POWER_SANDAN;
                    break;
                case "prop_penhuoqiang(Clone)":
                    Destroy(collisionInfo.collider.gameObject.GetComponent<CapsuleCollider>());
                    collisionInfo.collider.gameObject.GetComponent<Rigidbody>().useGravity = false;
                    m_cCommonclass.ITWMoveTo(collisionInfo.collider.gameObject, new Vector3(-3.054529f, 2.445906f, 0f), 5, "DelAndCreateUI");
                    RunGameDatas.N_WEAPON_BULLETS = 18;
                    collisionInfo.collider.gameObject.GetComponent<ItemOutLogic>().str_ShowUIName = "ui_Bullet_Hero_penhuoqiang";
                    collisionInfo.collider.gameObject.GetComponent<ItemOutLogic>().bScale = true;
                    RunGameDatas.STR_GAMEING_BULLET_NAME = "Bullet_Hero_penhuoqi";
                    RunGameDatas.N_GAMEING_BULLET_POWER = RunGameDatas.N_HERO_BULLET_POWER_HUOYANPENSHE;
                    break;
                //碰到勋章
                case "prop_xunzhang(Clone)":
                    // Starts the goupai burst in Update. The medal itself is destroyed at once.
                    bCreateGold = true;
                    AudioManagerClass.PlayClip(AudioManagerClass.AUDIO_GAMEING_FINDXUNZHANG, this.transform.position);
                    Destroy(collisionInfo.collider.gameObject.GetComponent<CapsuleCollider>());
                    Destroy(collisionInfo.collider.gameObject);
                    break;
                default:
                    break;
            }
        }
    }
    #region 初始化Hero到boat
    void InitHeroToBoat(string strHeroName)
    {
        // The prefab path repeats the hero index, so index 2 loads Prefabs/preHeros/Hero_2_2.
        GameObject m_cHeroObj = Instantiate(Resources.Load("Prefabs/preHeros/Hero_" + RunGameDatas.STR_HERO_INDEX + "_" + RunGameDatas.STR_HERO_INDEX)) as GameObject;
        // Enumerating a Transform visits only its direct children, so obj_HeroPostion must be an
        // immediate child. If it is missing, the hero stays unparented and the zero local position
        // below puts it at the world origin.
        foreach (Transform childT in this.GetComponent<Transform>())
        {
            if(childT.gameObject.name == "obj_HeroPostion")
            {
                m_cHeroObj.transform.parent = childT;
                break;
            }
        }
        m_cHeroObj.transform.localPosition = new Vector3(0, 0, 0);
        // GetComponentsInChildren includes the root and all descendants. If several match, the
        // last one wins; if none match, OBJ_HERO keeps its earlier value.
        foreach (Transform t_childT in m_cHeroObj.GetComponentsInChildren<Transform>())
        {
            if (t_childT.gameObject.name ==RunGameDatas.STR_GAMEING_HERONAME)
            {
                RunGameDatas.OBJ_HERO=t_childT.gameObject;
            }
        }
        #region 设置ui
        foreach (Transform t_childT in RunGameDatas.OBJ_UI_PLAYGUI.GetComponentsInChildren<Transform>())
        {
            if (t_childT.gameObject.name == "ui_HeroHead_Icon")
            {
                // The sprite name is built from the hero index, so index 3 gives heroIco_3.
                t_childT.gameObject.GetComponent<UISprite>().spriteName="heroIco_"+RunGameDatas.STR_HERO_INDEX;
            }
        }
        #endregion
    }


    #endregion

    #region 船状态
    /// <summary>
    /// These setters keep m_bIsInWater, m_bIsJumped and m_bIsGound mutually exclusive and write a
    /// matching str_MoveState, which Update compares against.
    /// </summary>
    void SetBoatToWalk()
    {
        this.transform.parent.GetComponent<BoatControllor>().m_bIsInWater = false;
        this.transform.parent.GetComponent<BoatControllor>().m_bIsJumped = false;
        this.transform.parent.GetComponent<BoatControllor>().m_bIsGound = true;
        this.transform.parent.GetComponent<BoatControllor>().str_MoveState = "walk";
    }
    void SetBoatToJump()
    {
        this.transform.parent.GetComponent<BoatControllor>().m_bIsInWater = false;
        this.transform.parent.GetComponent<BoatControllor>().m_bIsJumped = true;
        this.transform.parent.GetComponent<BoatControllor>().m_bIsGound = false;
        this.transform.parent.GetComponent<BoatControllor>().str_MoveState = "jump";
    }
    /// <summary>
    /// Update calls this every frame while inWaterDown plays. Repeated calls leave the same state.
    /// </summary>
    void SetBoatToInwater()
    {
        this.transform.parent.GetComponent<BoatControllor>().m_bIsInWater = true;
        this.transform.parent.GetComponent<BoatControllor>().m_bIsJumped = false;
        this.transform.parent.GetComponent<BoatControllor>().m_bIsGound = false;
        this.transform.parent.GetComponent<BoatControllor>().str_MoveState = "inwater";
    }
    #endregion
}
