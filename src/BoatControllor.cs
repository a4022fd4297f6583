/*
 * Drives the player's boat from touch gestures and the shared RunGameDatas flags. The finger
 * callbacks only record positions and set str_MoveState to "move", "jump", "inwater" or "walk".
 * Update reads that state, together with m_bIsGound, m_bIsJumped, m_bIsInWater and m_bIsMove, to
 * move this object, shift the sphere collider of the object found as obj_Boat, play animations and
 * effects, and reshape the shared wave curve. Each frame Update handles the start-speed flight
 * first, then death (a slide back, then relive or the dead UI), and only then the normal states.
 * Start must run before Update, because it builds the effect list and caches the curve keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoatControllor : MonoBehaviour
{

	/// <summary>
	/// Holds every tailing effect spawned by ShowTailingEffect, so KillTailingEffect can fade them
	/// and a downward drag can move them onto obj_Boat.
	/// </summary>
	List<GameObject> listTailingEfxObj;

    private float jumpSpeed = 5f;
    public bool m_bIsGound = false;
    public bool m_bResetZ = false;
    public bool m_bIsJumped = false;

    public bool m_bIsInWater=false;
    public bool m_bRotate = false;

    /// <summary>
    /// Current y of obj_Boat's sphere collider center. The first Update resets it from the
    /// collider; moving lowers it by up to 0.3 and idling raises it back.
    /// </summary>
    private float m_fUpHead = -0.15f;
    public bool m_bShowEff_Splash = false;
    private bool m_bShowEff_Tailing = false;

	/// <summary>
	/// Screen position from the last finger-down or drag event. While its y is 0 (the default),
	/// drags are ignored.
	/// </summary>
	Vector2 vec_FingerOldPos;
	float m_fFingerOldMoveTime;

	bool m_bShowInwaterEff_tailing = false;
   

    GameObject obj_Boat;
	GameObject obj_Efx_Tailing;
    GameObject obj_eff_Fly;

    /// <summary>
    /// Gesture state set by the finger callbacks and read each Update: "walk", "move", "jump" or
    /// "inwater".
    /// </summary>
    public string str_MoveState = "walk";
    /// <summary>
    /// Collider y restored on jumping or diving; after the first Update it equals the collider's
    /// starting y.
    /// </summary>
    private float m_fOldUpHead = -0.15f;

    private bool m_bIsMove = false;
    /// <summary>
    /// Per-frame translation amounts, not per second; each ramps up from 0 and is reset to 0 when
    /// its motion ends.
    /// </summary>
    private float m_fMoveSpeed = 0f;
    private float m_fMoveBackSpeed = 0f;

    /// <summary>
    /// Sphere collider center captured on the first Update. All later writes to the center keep x
    /// at this value and z at 0.
    /// </summary>
    private float m_fStartCollY;
    private float m_fStartCollX;

    public AnimationCurve m_anmcWave;

    /// <summary>
    /// Current values of wave curve keys 1 to 3, stepped each frame toward the moving or idle
    /// targets.
    /// </summary>
    private float m_fWaveSpeedP1 = 1.5f;
    private float m_fWaveSpeedP2 = 1.5f;
    private float m_fWaveSpeedP3 = 1.5f;

    /// <summary>
    /// Copies of the original keys 1 to 3, so rebuilt keys can reuse their times and tangents.
    /// </summary>
    Keyframe m_keyframe1;
    Keyframe m_keyframe2;
    Keyframe m_keyframe3;

    public bool bAddBlurEff = true;
    float fBlurEffTime = 0f;

    float m_fX;
    public bool bDeadUI = true;
    /// <summary>
    /// Fixed start x; the dead slide and the idle slide stop once the boat is at or left of it.
    /// </summary>
    Vector3 vec_HeroBoat_StartPostion;
    Vector3 vec_HeroBoat_CollPostion;

    bool bCreateFlyEff = true;
    float fFlyTime = 0;

    /// <summary>
    /// True for 0.15 seconds after a jump starts, so a downward drag in that window does not stop
    /// the jump animation.
    /// </summary>
    public bool bStartJump;
    float fJumpAndInwaterTime;



    /// <summary>
    /// Registers this object as RunGameDatas.OBJ_PARENTBOAT and snapshots the curve of
    /// "WaterStage_Start". The curve needs at least four keys, because keys 1 to 3 are read here.
    /// AnimationCurve is a reference type, so the later RemoveKey and AddKey calls change the very
    /// curve that WaveMesh holds.
    /// </summary>
    void Start()
    {
        RunGameDatas.OBJ_PARENTBOAT = this.gameObject;
        m_bShowInwaterEff_tailing = false;
        // Matches the x that TransboatLogic.GameRun tweens the boat to.
        vec_HeroBoat_StartPostion = new Vector3(-4.556994f, this.transform.position.y, this.transform.position.z);
        listTailingEfxObj = new List<GameObject>();

        m_anmcWave = GameObject.Find("WaterStage_Start").GetComponent<WaveMesh>().waveCurve;
        m_fWaveSpeedP1 = m_anmcWave.keys[1].value;
        m_fWaveSpeedP2 = m_anmcWave.keys[2].value;
        m_fWaveSpeedP3 = m_anmcWave.keys[3].value;

        m_keyframe1 = m_anmcWave.keys[1];
        m_keyframe2 = m_anmcWave.keys[2];
        m_keyframe3 = m_anmcWave.keys[3];
    }



    void Update()
    {
        // obj_Boat is looked up on the first Update and then cached. It must exist by then, or the
        // GetComponent call throws. This runs before the pause check, so the collider baseline is
        // set even while paused.
        if (obj_Boat == null) {
            obj_Boat = GameObject.Find("obj_Boat");
            m_fStartCollY = obj_Boat.GetComponent<SphereCollider>().center.y;
            m_fStartCollX = obj_Boat.GetComponent<SphereCollider>().center.x;
            m_fX = obj_Boat.transform.position.x;
            m_fUpHead = m_fStartCollY;
            m_fOldUpHead = m_fUpHead;
        }
        if (RunGameDatas.B_GAMESTOP) { return; }


        // While the start-speed item is active, every other state is skipped. For the first second
        // of fFlyTime the boat moves right at 2 units per second. fFlyTime counts scaled time, so
        // with GameRun's timeScale of 5 the 80 is about 16 real seconds. Flight ends only once
        // METERS also passes 1510, and ending it restores timeScale 1.
        if (RunGameDatas.B_ITEM_STARTSPEED)
        {
            if (RunGameDatas.B_FLY)
            {
                fFlyTime += Time.deltaTime;
                // bCreateFlyEff is never set back to true, so the fly effect spawns once per
                // component lifetime.
                if (bCreateFlyEff)
                {
                    ShowFlyEff();
                    bCreateFlyEff = false;
                }
                if (fFlyTime <= 1f)
                {
                    this.transform.Translate( 2f * Vector3.right * Time.deltaTime);
                }
                if (fFlyTime > 80f && RunGameDatas.METERS > 1510)
                {
                    Destroy(obj_eff_Fly);
                    RunGameDatas.B_ITEM_STARTSPEED = false;
                    RunGameDatas.B_FLY = false;
                    Time.timeScale = 1f;
                    Destroy(GameObject.Find("ui_State_chongci").gameObject);
                    Camera.main.gameObject.GetComponent<SPeedUpCameraEff>().ShowGlowEff();
                }

            }
            
            return; }
        


        // While dead and grounded, jumping or moving, the boat slides left to the start x. It then
        // either resumes a pending relive or opens the dead UI once, guarded by bDeadUI. If none
        // of the three flags is set, death falls through to the normal state handling.
        if (RunGameDatas.B_HERO_ISDEAD)
        {
            if (m_bIsGound || m_bIsJumped|| m_bIsMove)
            {
                if (vec_HeroBoat_StartPostion.x < this.transform.position.x)
                {
                    // The slide grows by deltaTime/8 per frame up to about 0.05 units per frame,
                    // so it reaches full speed after about 0.4 seconds of accumulated time.
                    if (m_fMoveBackSpeed < 0.05f)
                    {
                        m_fMoveBackSpeed += Time.deltaTime / 8f;
                    }
                    this.transform.Translate(Vector3.left * m_fMoveBackSpeed);
                }
                else
                {
                    // Reached only on a frame where B_GAMESTOP is already false, because Update
                    // returns early above while it is set.
                    if (RunGameDatas.B_BOAT_RELIVE)
                    {
                        RunGameDatas.B_BOAT_RELIVE = false;
                        RunGameDatas.B_GAMESTOP = false;
                        iTween.Resume();
                        GameObject.Find("_GameRunObj").GetComponent<GameMain>().Relive();
                        return;
                    }
                    if (bDeadUI)
                    {
                        RunGameDatas.B_GAMESTOP = true;
                        iTween.Pause();
                        bDeadUI = false;
                        LoadHeroDeadUI();
                    }


                }
                return;
            }


        }
        if ("move" == str_MoveState)
        {

            if (m_bIsGound && !m_bIsJumped && !m_bIsInWater)
            {
                m_fMoveBackSpeed = 0f;
                m_bIsMove = true;
                if (RunGameDatas.BACKGROUDMOVE_ADD_SPEED < 1.8f)
                {
                    RunGameDatas.BACKGROUDMOVE_ADD_SPEED += 0.01f;
                }
                if (this.transform.position.x < 4.5f)
                {
                    // Speed grows by deltaTime/10 per frame up to about 0.08 units per frame,
                    // reached after about 0.8 seconds. The Translate is applied per frame and is
                    // not scaled by deltaTime.
                    if (m_fMoveSpeed < 0.08f)
                    {
                        m_fMoveSpeed += Time.deltaTime / 10f;
                    }
                    this.transform.Translate(m_fMoveSpeed * Vector3.right);
                }
                // Mathf.Lerp clamps its t, so once Time.time reaches 1 this snaps local x straight
                // to 0.
                obj_Boat.transform.localPosition = new Vector3(Mathf.Lerp(obj_Boat.transform.localPosition.x, 0, Time.time), obj_Boat.transform.localPosition.y, obj_Boat.transform.localPosition.z);
                // A key is replaced by removing index 1 and adding a new key at the same time.
                // AddKey inserts by time, so the new key lands back at index 1 while key times
                // stay in order. Key 1 climbs 0.001 per frame to 0.15, and key 2 falls 0.002 per
                // frame to 0.
                if (m_fWaveSpeedP1 < 0.15f)
                {
                    m_fWaveSpeedP1 += 0.001f;
                    Keyframe k1 = new Keyframe(m_keyframe1.time, m_fWaveSpeedP1);
                    k1.inTangent = m_keyframe1.inTangent;
                    k1.outTangent = m_keyframe1.outTangent;
                    m_anmcWave.RemoveKey(1);
                    m_anmcWave.AddKey(k1);

                }
                if (m_fWaveSpeedP2 > 0f)
                {
                    m_fWaveSpeedP2 -= 0.002f;
                    Keyframe k2 = new Keyframe(m_keyframe2.time, m_fWaveSpeedP2);
                    k2.inTangent = m_keyframe2.inTangent;
                    k2.outTangent = m_keyframe2.outTangent;
                    m_anmcWave.RemoveKey(2);
                    m_anmcWave.AddKey(k2);
                }
                if (m_fWaveSpeedP1 < 0.15f)
                {
                    m_fWaveSpeedP3 += 0.001f;
                    Keyframe k3 = new Keyframe(m_keyframe3.time, m_fWaveSpeedP3);
                    k3.inTangent = m_keyframe3.inTangent;
                    k3.outTangent = m_keyframe3.outTangent;
                    m_anmcWave.RemoveKey(3);
                    m_anmcWave.AddKey(k3);
                }

                // The collider center drops by 1 unit per second until it is 0.3 below its start,
                // e.g. from 0.2 down to about -0.1. The last frame's step may overshoot slightly.
                if (m_fUpHead > (m_fStartCollY-0.3f))
                {
                    m_fUpHead -= Time.deltaTime * 1f;
                }
                obj_Boat.GetComponent<SphereCollider>().center = new Vector3(m_fStartCollX, m_fUpHead, 0);

            }


        }
        else if ("jump" == str_MoveState)
        {
            // Every frame in the "jump" state restores the collider, fades the tailing effects and
            // stops any slide. The jump itself fires only while grounded and clears m_bIsGound,
            // which this class never sets back to true, so it does not repeat here.
            m_fUpHead = m_fOldUpHead;
            obj_Boat.GetComponent<SphereCollider>().center = new Vector3(m_fStartCollX, m_fOldUpHead, 0);
            m_bShowEff_Tailing = false;
            KillTailingEffect();
            m_fMoveBackSpeed = 0f;
            if (m_bIsInWater&&!m_bIsGound)
            {
                obj_Boat.GetComponent<Animation>()["inWaterDown"].speed = 1.5f;
            }
            else if (m_bIsGound)
            {

                bStartJump = true;
                // Random.Range with ints returns 0 to 99, so the values 0 to 20 give a 21 percent
                // chance of setting the slow-camera flag.
                if (UnityEngine.Random.Range(0, 100) <= 20)
                {
                    RunGameDatas.B_ISSLOWCAMERA_1 = true;
                }

               

                ShowJumpEffect();
                m_bShowEff_Splash = true;
                obj_Boat.GetComponent<CapsuleCollider>().isTrigger = false;
                // Removes any iTween on obj_Boat, such as the RotateTo started by a dive mid-jump,
                // before the jump animation plays.
                Destroy(obj_Boat.GetComponent<iTween>());
                obj_Boat.GetComponent<Animation>()["jump"].wrapMode = WrapMode.Once;
                obj_Boat.GetComponent<Animation>().Play("jump",PlayMode.StopAll);
                m_bIsJumped = true;
                m_bIsGound = false;
                RunGameDatas.JUMP_COUNT++;
                fJumpAndInwaterTime = Time.time;
                // Invoke runs on scaled time, so the 0.15 seconds shrink when timeScale is raised.
                Invoke("EndStartJump", 0.15f);


            }

        }
        else if ("inwater" == str_MoveState)
        {

            // A dive mid-jump (after bStartJump clears) stops the jump animation and tweens
            // obj_Boat's rotation back to zero over 1.7 seconds. A dive from the ground plays the
            // dive sound and animation and counts a dive.
            m_fUpHead = m_fOldUpHead;
            obj_Boat.GetComponent<SphereCollider>().center = new Vector3(m_fStartCollX, m_fOldUpHead, 0);
            m_fMoveBackSpeed = 0f;
            if (m_bIsJumped && !bStartJump)
            {
                obj_Boat.GetComponent<Animation>().Stop("jump");
                iTween.RotateTo(obj_Boat, new Vector3(0, 0, 0), 1.7f);
                obj_Boat.transform.localPosition = new Vector3(Mathf.Lerp(obj_Boat.transform.localPosition.x, 0, Time.time), obj_Boat.transform.localPosition.y, obj_Boat.transform.localPosition.z);
                m_bIsJumped = true;
            }
            else if (m_bIsGound&&!m_bIsJumped)
            {
                AudioManagerClass.PlayClip(AudioManagerClass.AUDIO_HERO_WATERDOWN, transform.position, false);
                m_bShowEff_Splash = true;
                obj_Boat.GetComponent<Animation>()["inWaterDown"].wrapMode = WrapMode.Once;
				obj_Boat.GetComponent<Animation>()["inWaterDown"].speed = 1f;
                obj_Boat.GetComponent<Animation>().Play("inWaterDown",PlayMode.StopAll);
                RunGameDatas.DIVE_COUNT++;
                
            }
        }


        // Grounded idle reverses the move branch. It eases the background speed down toward 1,
        // raises the collider back to its start y and returns keys 1 and 2 toward 0.05 and 0.1.
        // Rebuilt keys use the fixed times 0.375, 0.75 and 1.125.
        if (m_bIsGound && !m_bIsJumped && !m_bIsInWater && !m_bIsMove)
        {
            RunGameDatas.B_ISSLOWCAMERA_1 = false;
            if (RunGameDatas.BACKGROUDMOVE_ADD_SPEED > 1f)
            {
                RunGameDatas.BACKGROUDMOVE_ADD_SPEED -= 0.01f;
            }
            if (m_fUpHead < m_fStartCollY)
            {
                m_fUpHead += Time.deltaTime * 1f;
            }
            obj_Boat.GetComponent<SphereCollider>().center = new Vector3(m_fStartCollX, m_fUpHead, 0);
            if (obj_Boat.transform.localPosition.x != 0)
            {
                obj_Boat.transform.localPosition = new Vector3(0, obj_Boat.transform.localPosition.y, obj_Boat.transform.localPosition.z);
            }
            if (m_fWaveSpeedP1 > 0.05f)
            {
                m_fWaveSpeedP1 -= 0.001f;
                Keyframe k1 = new Keyframe(0.375f, m_fWaveSpeedP1);
                k1.inTangent = m_keyframe1.inTangent;
                k1.outTangent = m_keyframe1.outTangent;
                m_anmcWave.RemoveKey(1);
                m_anmcWave.AddKey(k1);

            }
            if (m_fWaveSpeedP2 < 0.1f)
            {
                m_fWaveSpeedP2 += 0.002f;
                Keyframe k2 = new Keyframe(0.75f, m_fWaveSpeedP2);
                k2.inTangent = m_keyframe2.inTangent;
                k2.outTangent = m_keyframe2.outTangent;
                m_anmcWave.RemoveKey(2);
                m_anmcWave.AddKey(k2);
            }
            if (m_fWaveSpeedP1 > 0.05f)
            {
                m_fWaveSpeedP3 -= 0.001f;
                Keyframe k3 = new Keyframe(1.125f, m_fWaveSpeedP3);
                k3.inTangent = m_keyframe3.inTangent;
                k3.outTangent = m_keyframe3.outTangent;
                m_anmcWave.RemoveKey(3);
                m_anmcWave.AddKey(k3);
            }

        }

        if (m_bIsGound)
        {
            // Idle and ahead of the start x, the boat drifts back with the same ramp as the death
            // slide. ShowSplashEffect spawns a splash only once for each time a jump or dive sets
            // m_bShowEff_Splash.
            if (vec_HeroBoat_StartPostion.x < this.transform.position.x && !m_bIsJumped && !m_bIsInWater && !m_bIsMove)
            {
                ShowSplashEffect();
                if (m_fMoveBackSpeed < 0.05f)
                {
                    m_fMoveBackSpeed += Time.deltaTime / 8f;
                }
                this.transform.Translate(Vector3.left * m_fMoveBackSpeed);
            }
        }
        // While jumping or in water, the boat moves right at 2.4 units per second up to x 4.5, and
        // the background speed rises by 0.02 per frame, stopping once it reaches about 1.8.
        if (m_bIsJumped || m_bIsInWater)
        {
            if (this.transform.position.x <= 4.5f)
            {
                this.transform.Translate(Vector3.right * Time.deltaTime * 2.4f);
                if (RunGameDatas.BACKGROUDMOVE_ADD_SPEED < 1.8f)
                {
                    RunGameDatas.BACKGROUDMOVE_ADD_SPEED += 0.02f;
                }
            }
        }



        // Nothing changes while mouse button 0 is held. On release while grounded and not jumping
        // or in water, the state resets to "walk" and the tailing effects fade.
        if (Input.GetMouseButton(0))
        {

		}
		else if (m_bIsGound && !m_bIsInWater && !m_bIsJumped)
        {
            m_bShowEff_Tailing = false;
            str_MoveState = "walk";
			KillTailingEffect ();
            m_bIsMove = false;
            m_fMoveSpeed = 0f;
        }
    }
    /// <summary>
    /// Called by name through Invoke from the jump start.
    /// </summary>
    void EndStartJump()
    {
        bStartJump = false;
    }
    /// <summary>
    /// Any exception from the lookup or from Stop is swallowed, so a missing obj_Boat or Animation
    /// makes this a no-op.
    /// </summary>
    void StopInWaterANM()
    {
        try {
            obj_Boat.GetComponent<Animation>().Stop("inWaterDown");
        }catch (System.Exception)
        {
            
        }
    }

    /// <summary>
    /// Subscriptions are paired with OnDisable, so a disabled boat gets no gesture callbacks.
    /// </summary>
    void OnEnable ()
    {
		FingerGestures.OnFingerDown += OnFingerDown;
		FingerGestures.OnFingerUp += OnFingerUp;
		FingerGestures.OnFingerDragMove += OnFingerDragMove;
		FingerGestures.OnFingerStationary += OnOnFingerStationary;
	}

	void OnDisable ()
    {
		FingerGestures.OnFingerDown -= OnFingerDown;
		FingerGestures.OnFingerUp -= OnFingerUp;
		FingerGestures.OnFingerDragMove -= OnFingerDragMove;
		FingerGestures.OnFingerStationary -= OnOnFingerStationary;
	}

	/// <summary>
	/// Only finger 0 on the ground switches to "move". m_bShowEff_Tailing keeps repeated stationary
	/// events from spawning more than one tailing effect until the flag is cleared.
	/// </summary>
	void OnOnFingerStationary( int fingerIndex, Vector2 fingerPos, float elapsedTime )
    {
		if (RunGameDatas.B_GAMERUN && fingerIndex == 0 && m_bIsGound)
        {
            str_MoveState = "move";
            if (!m_bShowEff_Tailing) {
                m_bShowEff_Tailing = true; ShowTailingEffect();
            }

		}
	}

	/// <summary>
	/// Compares each drag sample with the previous one, not with the touch start. For example, a
	/// step from y 100 to y 130 in one event gives "jump", but 100 to 115 to 130 over two events
	/// gives neither. Moves of more than 26 pixels down give "inwater" and move the live tailing
	/// effects under obj_Boat.
	/// </summary>
	void OnFingerDragMove( int fingerIndex, Vector2 fingerPos, Vector2 delta )
    {
		if (RunGameDatas.B_GAMERUN)
        {
            if (fingerPos.y - vec_FingerOldPos.y > 26 && vec_FingerOldPos.y > 0)
            {
                str_MoveState = "jump";
            }
            else if (fingerPos.y - vec_FingerOldPos.y < -26 && vec_FingerOldPos.y > 0&&fingerPos.y!=vec_FingerOldPos.y)
            {
                str_MoveState = "inwater";	

				for (int i = 0; i < listTailingEfxObj.Count; i++) {
					if (listTailingEfxObj[i] != null) {
						listTailingEfxObj [i].transform.parent = obj_Boat.transform;
					}
				}
            }
            vec_FingerOldPos = fingerPos;
		}
	}

	void InMoveShowEff()
    {
        m_bShowEff_Tailing = false;
	}


    /// <summary>
    /// Records where the touch starts, so the first drag event has a baseline.
    /// </summary>
    void OnFingerDown( int fingerIndex, Vector2 fingerPos )
    {
		if (RunGameDatas.B_GAMERUN)
        {
            vec_FingerOldPos = fingerPos;
		}

	}

	/// <summary>
	/// Only finger 0 on the ground ends "move". It fades the tailing effects and zeroes the forward
	/// ramp.
	/// </summary>
	void OnFingerUp( int fingerIndex, Vector2 fingerPos, float timeHeldDown )
    {
		if (RunGameDatas.B_GAMERUN&&m_bIsGound&&fingerIndex==0)
        {
            str_MoveState = "walk";
			KillTailingEffect ();
            m_bIsMove = false;
            m_fMoveSpeed = 0f;


        }

	}

    /// <summary>
    /// Converts a screen point to world space at a depth equal to this object's z distance from the
    /// main camera.
    /// </summary>
    Vector3 GetWorldPos( Vector2 screenPos )
    {
        Camera thisCam = Camera.main;
        return thisCam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, Mathf.Abs(transform.position.z - thisCam.transform.position.z)));
    }

    /// <summary>
    /// The fly effect is parented to this object at its local origin, and the fly branch of Update
    /// destroys it.
    /// </summary>
    void ShowFlyEff()
    {
        obj_eff_Fly =  Instantiate(Resources.Load("Prefabs/preEffects/Eff_HeroSpeedUP")) as GameObject;
        obj_eff_Fly.transform.parent = transform;
        obj_eff_Fly.transform.localPosition = new Vector3(0f, 0f, 0f);
    }

	void ShowJumpEffect()
    {
		Instantiate (Resources.Load ("Prefabs/preEffects/Eff_WaterJump"), transform.position, Quaternion.identity);
	}

	public void ShowSplashEffect()
    {
		if (m_bShowEff_Splash) {
            m_bShowEff_Splash = false;
            Instantiate(Resources.Load("Prefabs/preEffects/Eff_WaterSplash"), transform.position, Quaternion.identity);
		}
	}

    /// <summary>
    /// The effect is spawned at the world origin, then parented and zeroed locally so it follows
    /// the boat. It is tracked in listTailingEfxObj.
    /// </summary>
    void ShowTailingEffect()
    {
			obj_Efx_Tailing = Instantiate (Resources.Load ("Prefabs/preEffects/Eff_WaterTailing"), new Vector3(0f,0f,0f), Quaternion.identity) as GameObject;
            obj_Efx_Tailing.transform.parent = transform;
            obj_Efx_Tailing.transform.localPosition = new Vector3(0f, 0f, 0f);
			listTailingEfxObj.Add (obj_Efx_Tailing);
    }


    /// <summary>
    /// Effects are faded by turning off looping and setting the start lifetime to 0, not destroyed.
    /// Entries already destroyed elsewhere compare equal to null and are removed. Each live effect
    /// needs a ParticleSystem in its children.
    /// </summary>
    public void KillTailingEffect()
    {
		for (int i = 0; i < listTailingEfxObj.Count; i++) {
			if (listTailingEfxObj [i] != null) {
				listTailingEfxObj [i].GetComponentInChildren<ParticleSystem> ().loop = false;
				listTailingEfxObj [i].GetComponentInChildren<ParticleSystem> ().startLifetime = 0;
			} else {
				listTailingEfxObj.RemoveAt (i);
			}
		}
    }

    /// <summary>
    /// Called once per death from Update, guarded by bDeadUI.
    /// </summary>
    void LoadHeroDeadUI()
    {
        Instantiate( Resources.Load("Prefabs/perGUI/ui_emnu_HeroDead") );
    }

}
