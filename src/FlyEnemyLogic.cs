/*
 * Controls a flying enemy that moves its parent in one of three patterns, turns a four-frame
 * sprite toward the hero and fires at it periodically. It is removed when killed, when it crosses
 * the far edge, or when the speed item is active during flight. Start scales health by stage,
 * loads the sprites named after this object and picks the pattern; pattern 2 also moves the enemy
 * to a side edge and starts timed depth changes. While the game is not stopped, FixedUpdate aims
 * and fires only when CheckEnemyCansee reports the enemy visible, then moves the parent and checks
 * for death and exit.
 */
using UnityEngine;

public class FlyEnemyLogic : MonoBehaviour {
	
	/// <summary>
	/// Selects the bullet prefab. Fire reduces it to 0 for even values and to 1 otherwise.
	/// </summary>
	public int nThisEnemyIndex;
	public int nHealt = 300;
	private PBItemsClass m_cPBitemsclass;
	
	public bool isRendering;
	
	private GameObject obj_Hero;
	private Sprite[] sprEnemyRotate;
	private Texture2D texEnemyRotate;
	private Texture2D[] txtTest;
	
	private bool bFilp;
	private Quaternion vec_roate;
	private float fFireTime;
	private float fFireTimeCount;
	private Vector3 vec_oldPos;

    private Vector3 vec_StartPPos;
    
    
    private GameObject obj_firePos;
	
	void Start () {
        // Example: at STAGE 2 the base of 300 gains 300*0.4 = 120, giving 420; the int cast drops
        // any fraction.
        nHealt += (int)(nHealt * (RunGameDatas.STAGE * 0.2f));
		m_cPBitemsclass = GameObject.Find("_GameRunObj").GetComponent<PBItemsClass>();
        vec_oldPos = transform.position;
        vec_StartPPos = transform.parent.position;
        fY = transform.parent.position.y;
        
		initEnemySprites();
		// Rocks the parent's z rotation to 10 and back in an endless loop, separately from the
		// facing flips applied to this transform.
		iTween.RotateTo(transform.parent.gameObject,iTween.Hash("z",10,"time",1.0f,"looptype","pingPong","easetype","linear"));
        // GetComponentsInChildren includes this object itself. The first object named
        // obj_enemyfirePos becomes the muzzle that Fire uses.
        foreach (Transform child in GetComponentsInChildren<Transform>()) {
            if (child.gameObject.name == "obj_enemyfirePos")
            {
                obj_firePos = child.gameObject;
                break;
            }
        }
         fFlySpeed = Random.Range(0.07f, 0.1f);
         // Pattern 0 chases the hero. Pattern 1 flies across with its depth rerolled every 0.8 s.
         // Pattern 2 restarts from x ±7 at y 1.5 and rerolls its depth every second.
         nFlyType = Random.Range(0, 3);
         switch (nFlyType)
         {
             case 0:
                  break;
             case 1:
                 InvokeRepeating("ReSetY",0,0.8f);
                 break;
             case 2:
                 int nRightOrLeft = Random.Range(0, 2);
                 if (nRightOrLeft == 0)
                 {
                     transform.parent.position = new Vector3(-7, 1.5f, 0);
                     
                 }else{
                     transform.parent.position = new Vector3(7, 1.5f, 0);
                 }
                  // The start position and fY are captured again after the move, so the exit side
                  // and the target depth follow the new spawn.
                  vec_StartPPos = transform.parent.position;
                  fY = transform.parent.position.y;
                 InvokeRepeating("LRResetY", 0.0f, 1.0f);
                 break;
         }

	}
	
	void initEnemySprites()
	{
		// Random.Range on ints excludes 11, so the first shot comes after 3 to 10 seconds.
		fFireTimeCount = Random.Range(3,11);
		sprEnemyRotate = new Sprite[4];
		txtTest = new Texture2D[4];
		vec_roate = transform.localRotation;
		for (int nI = 0 ; nI < 4 ; nI++)
		{
			// Sprites are looked up by this object's name with the suffixes _0 to _3.
			sprEnemyRotate[nI] = Resources.Load<Sprite>("Textrues/Enemys/enemy_fly/" + name + "_" + nI.ToString());	
		}
	}
	
	void FixedUpdate ()
	{
        if (RunGameDatas.B_GAMESTOP)
        {
            return;
        }
        // The hero is looked up by name again on each step until the lookup succeeds.
        if (obj_Hero == null)
        {
            obj_Hero = GameObject.Find(RunGameDatas.STR_GAMEING_HERONAME);
        }
        // While the speed item is active in flight, enemies are removed and still counted as
        // kills.
        if (RunGameDatas.B_FLY && RunGameDatas.B_ITEM_STARTSPEED)
        {
            RunGameDatas.KILL_FLY_ENEMYS += 1;
            RunGameDatas.KILLENEMYS += 1;
            RunGameDatas.listAllEnemy.Remove(transform.parent.gameObject);
            Destroy(transform.parent.gameObject);
            return;
        }

        if (obj_Hero != null && GetComponent<CheckEnemyCansee>().isRendering)
        {
            // The sign of this cross product's z tells which side the hero is on. The ±0.1 dead
            // zone below stops flipping when the hero is almost straight above or below.
            Vector3 vec_FlipLeftOrRight = Vector3.Cross(transform.up, transform.parent.position - obj_Hero.transform.position);
            float nAngle = Vector3.Angle(new Vector3(0, -1, 0), transform.parent.position - obj_Hero.transform.position);
            // Angle from straight down, 0 to 180, is split into 22.5 degree sectors; only angles
            // of 90 or more map to indexes 0 to 3, e.g. 135 degrees gives 6-4=2, and exactly 180
            // stays in the last sector, 3.
            int nPicIndex = Mathf.Min((int)(nAngle / 22.5f) - 4, 3);
            // A negative index means the hero is above the enemy, and the current sprite is kept.
            if (nPicIndex >= 0)
            {
                GetComponent<SpriteRenderer>().sprite = sprEnemyRotate[nPicIndex];
                GetComponent<SpriteRenderer>().sprite.name = sprEnemyRotate[nPicIndex].name;
            }
            if (vec_FlipLeftOrRight.z > 0.1f)
            {
                FlipLeft();
            }
            if (vec_FlipLeftOrRight.z < -0.1f)
            {
                FilpRight();
            }
            Fire(obj_Hero);
        }
        
        switch (nFlyType)
        {
            case 0:
                FlyTypeGenZong();
                break;
            case 1:
                FlyOut();
                break;
            case 2:
                FlyOut();
                break;
        }

        // Death adds to the kill counters, spawns a blood effect and calls ShowEffAndCreateGoupai
        // at this position, then removes the parent from listAllEnemy before destroying it.
        if (nHealt <= 0)
        {
            RunGameDatas.KILL_FLY_ENEMYS += 1; 
            RunGameDatas.KILLENEMYS += 1;
            Instantiate(Resources.Load("Prefabs/preEffects/Eff_FlyDeadBoold"), transform.position, Quaternion.identity);
            m_cPBitemsclass.ShowEffAndCreateGoupai(transform.position);
            RunGameDatas.listAllEnemy.Remove(transform.parent.gameObject);
            Destroy(transform.parent.gameObject);
        }

        // Exit is judged on the side opposite the recorded start, half a unit past the ±7 spawn
        // edge.
        if (vec_StartPPos.x > 0)
        {
            if (transform.position.x <= -7.5)
            {
                RunGameDatas.listAllEnemy.Remove(transform.parent.gameObject);
                Destroy(transform.parent.gameObject);
            }
        }
        else
        {
            if (transform.position.x >= 7.5)
            {
                RunGameDatas.listAllEnemy.Remove(transform.parent.gameObject);
                Destroy(transform.parent.gameObject);
            }
        }

    }
	
	void FlipLeft()
	{
		transform.localRotation = new Quaternion(transform.localRotation.x,180,transform.localRotation.z,transform.localRotation.w);
	}
	
	void FilpRight()
	{	
		transform.localRotation = new Quaternion(transform.localRotation.x,0,transform.localRotation.z,transform.localRotation.w);
	}
	
	void Fire(GameObject objTarget)
	{
        // fFireTime only builds up in frames where the hero is found and the enemy is visible,
        // because Fire is called only then.
        fFireTime += Time.deltaTime;
        if (fFireTime >= fFireTimeCount)
        {
            fFireTimeCount = Random.Range(3, 11);
            fFireTime = 0;
            if (nThisEnemyIndex % 2 == 0)
            {
                nThisEnemyIndex = 0;
            }
            else
            {
                nThisEnemyIndex = 1;
            }
            GameObject obj_bullet = Instantiate(Resources.Load(RunGameDatas.STR_BULLET_PRE + "EnemyBullet_fly_" + nThisEnemyIndex.ToString()),
                new Vector3(obj_firePos.transform.position.x, obj_firePos.transform.position.y + 0.4f, obj_firePos.transform.position.z), Quaternion.identity) as GameObject;
            // Vector3.Angle is unsigned (0 to 180), so the cross product's components decide the
            // sign. The result becomes the bullet's z rotation.
            float fBulletAngle = Vector3.Angle(obj_bullet.transform.right, objTarget.transform.position - obj_bullet.transform.position);
            Vector3 direc = Vector3.Cross(obj_bullet.transform.right, objTarget.transform.position - obj_bullet.transform.position);
            if (direc.y > 0 && direc.z < 0)
            {
                fBulletAngle = -fBulletAngle;
            }
            obj_bullet.transform.localEulerAngles = new Vector3(0, 0, fBulletAngle);
            // iTween then moves the bullet 30 units on x at speed 0.2.
            iTween.MoveBy(obj_bullet, iTween.Hash("x", 30, "speed", 0.2f));
        }
	}
	
	void MoveToLeft() 
	{
		// Sends this object 30 units left through iTween at a random speed between 0.1 and 0.2.
		isRendering = true;
		iTween.MoveBy(gameObject,iTween.Hash("x",-30,"speed",Random.Range(0.1f,0.2f)));
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.tag == "HeroBullet")
		{
            nHealt -= RunGameDatas.N_GAMEING_BULLET_POWER;
            // Bullets with these two names lose only their BoxCollider, so the bullet object
            // remains but cannot hit through it again. Other bullets have their parent destroyed.
            if (other.name == "sandanqiang" || other.name == "penhuoqi")
            {
                Destroy(other.gameObject.GetComponent<BoxCollider>());
            }else{
                Destroy(other.transform.parent.gameObject);
            }
            GameObject obj_burst = Instantiate(Resources.Load("Prefabs/preEffects/Eff_Gunburst"), transform.position, Quaternion.identity) as GameObject;
            Animator animator = obj_burst.GetComponentInChildren<Animator>();
            animator.SetBool("ShowHitAnm", true);
            // The hit burst is removed after 0.278 s.
            Destroy(obj_burst, 0.278f);
		}
	}
    void FlyTypeGenZong()
    {
        // Lerp moves a fixed fraction of the gap each step, so the chase toward the point 0.25
        // below the hero is fastest when the enemy is far away.
        transform.parent.position = Vector3.Lerp(transform.parent.position,new Vector3(RunGameDatas.OBJ_HERO.transform.position.x,RunGameDatas.OBJ_HERO.transform.position.y-0.25f,0),Time.deltaTime * (fFlySpeed + 0.03f));
    }

    /// <summary>
    /// Target depth, pattern and speed are set in Start. Depending on the pattern, fY is then
    /// rerolled by ReSetY or by LRResetY.
    /// </summary>
    private float fY;
    private int nFlyType;
    private float fFlySpeed;
    void FlyOut()
    {
        if (vec_StartPPos.x > 0)
        {
            Vector3 destPos;
            destPos.x = Mathf.Lerp(transform.parent.position.x, -15, Time.deltaTime * fFlySpeed);
            // LerpAngle treats the values as degrees, which for these small heights behaves like
            // Lerp. Above y 2 the depth eases five times faster (rate 1 against 0.2).
            if (transform.parent.position.y > 2)
            {
                destPos.y = Mathf.LerpAngle(transform.parent.position.y, fY, Time.deltaTime * 1);
            }
            else
            {
                destPos.y = Mathf.LerpAngle(transform.parent.position.y, fY, Time.deltaTime * 0.2f);
            }
            destPos.z = 0;
            transform.parent.position = destPos;
        }
        else
        {
            Vector3 destPos;
            destPos.x = Mathf.Lerp(transform.parent.position.x, 15, Time.deltaTime * fFlySpeed);
            if (transform.parent.position.y > 2)
            {
                destPos.y = Mathf.LerpAngle(transform.parent.position.y, fY, Time.deltaTime * 1);
            }
            else
            {
                destPos.y = Mathf.LerpAngle(transform.parent.position.y, fY, Time.deltaTime * 0.2f);
            }
            destPos.z = 0;
            transform.parent.position = destPos;
        }
    }

    void ReSetY()
    {
        // Keeps the enemy in its current band: above y 2 the new target is 1.5 to 3, otherwise 0
        // to 2.
        if (transform.parent.position.y > 2)
        {
            fY = Random.Range(1.5f, 3.0f);
        }
        else
        {
            fY = Random.Range(0.0f, 2.0f);
        }
    }
    void LROut()
    {
        if (vec_StartPPos.x > 0)
        {
            Vector3 destPos;
            destPos.x = Mathf.Lerp(transform.parent.position.x, -15, Time.deltaTime * fFlySpeed);
            destPos.y = Mathf.Lerp(transform.parent.position.y, fY, Time.deltaTime * 0.5f);
            destPos.z = 0;
            transform.parent.position = destPos;
        }
        else
        {
            Vector3 destPos;
            destPos.x = Mathf.Lerp(transform.parent.position.x, 15, Time.deltaTime * fFlySpeed);
            destPos.y = Mathf.Lerp(transform.parent.position.y, fY, Time.deltaTime * 0.5f);
            destPos.z = 0;
            transform.parent.position = destPos;
        }
    }

    void LRResetY()
    {
        // Depth target for pattern 2, between 0.5 and 2.5.
        fY = Random.Range(0.5f, 2.5f);
    }
}
