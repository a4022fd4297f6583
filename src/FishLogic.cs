/*
 * Drives one fish that spawns at the left or right screen edge, swims across in one of four
 * randomly chosen movement styles, and is collected when a Player-tagged collider touches it.
 * Start picks the side, the depth and the style. Timed LRResetY calls and the per-frame movers
 * called from Update then steer the parent transform toward a drifting target depth, fY. Each exit
 * path, leaving past x ±7.5 or being collected, destroys the parent and lowers
 * RunGameDatas.N_CREATEFISH_COUNT. Collection also feeds the fish-to-health counter and its label.
 */
using UnityEngine;

public class FishLogic : MonoBehaviour {

    /// <summary>
    /// Movement style, chosen once in Start and dispatched every frame by Update.
    /// </summary>
    private int nMoveType0to3;
    /// <summary>
    /// Spawn position, on the parent. The sign of its x fixes the travel direction and the exit
    /// edge for the fish's whole life.
    /// </summary>
    private Vector3 vec_startPos;
    /// <summary>
    /// Current waypoint for styles 1 and 2. It is rebuilt from the parent position each time the
    /// fish gets close to it.
    /// </summary>
    private Vector3 vec_moveendPos;
    private float fY;

	private float fFlySpeed;

    /// <summary>
    /// Facing set in Start, which style 2 later restores or turns away from.
    /// </summary>
    private Quaternion qua_Old;
	void Start () {
        // Random.Range with ints excludes the upper bound, so this gives 0 to 3.
        nMoveType0to3 = Random.Range(0,4);
        fFlySpeed = Random.Range(0.07f, 0.2f);
        // An even chance of spawning at x -7 with the 180 rotation, or at x 7 with the zero
        // rotation. The parent is moved, not this object.
        if (Random.Range(0, 2) == 0)
        {
            fY = Random.Range(-1.491033f, -2.293755f);
            transform.parent.position = new Vector3(-7, fY, -0.4f);
            vec_startPos = transform.parent.position;
            transform.localRotation = new Quaternion(0, 180, 0, 0);
            qua_Old = transform.localRotation;
        }
        else{
            fY = Random.Range(-1.491033f, -2.293755f);
		    transform.parent.position = new Vector3(7,fY,-0.4f);
            vec_startPos = transform.parent.position;
            transform.localRotation = new Quaternion(0, 0, 0, 0);
            qua_Old = transform.localRotation;
        }
        

        if (nMoveType0to3 == 0)
        {
            // The interval is 0.5 minus the speed, so 0.3 to 0.43 seconds: faster fish change
            // depth more often.
            InvokeRepeating("LRResetY",0.0f, 0.5f - fFlySpeed);
        }
        if (nMoveType0to3 == 1)
        {
            // The waypoint styles overwrite the speed with a larger range, because here it scales
            // a lerp toward a nearby point, not toward x ±15.
            fFlySpeed = Random.Range(0.8f, 2.5f);
            LRResetY();
            if (vec_startPos.x > 0)
            {
                // Example: a fish starting at x 7 gets a first waypoint between x 6.5 and 5, ahead
                // in its travel direction.
                vec_moveendPos = new Vector3(Random.Range(vec_startPos.x - 0.5f, vec_startPos.x - 2), fY, -0.4f);
            }
            else
            {
                vec_moveendPos = new Vector3(Random.Range(vec_startPos.x + 0.5f, vec_startPos.x + 2), fY, -0.4f);
            }
        }
        if (nMoveType0to3 == 2)
        {
            fFlySpeed = Random.Range(1.0f, 2.5f);
            LRResetY();
            if (vec_startPos.x > 0)
            {
                vec_moveendPos = new Vector3(Random.Range(vec_startPos.x - 0.5f, vec_startPos.x - 3), fY, -0.4f);
            }
            else
            {
                vec_moveendPos = new Vector3(Random.Range(vec_startPos.x + 0.5f, vec_startPos.x + 3), fY, -0.4f);
            }

        }
        // Style 3 rerolls the depth every 0.2 s and the speed every frame, in CFSpeedAndMove.
        if (nMoveType0to3 == 3)
        {

            InvokeRepeating("LRResetY", 0.0f, 0.2f);
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (nMoveType0to3 == 0)
        { 
            LROut();
        }
        if (nMoveType0to3 == 1)
        {
            CFFish();
        }
        if (nMoveType0to3 == 2)
        {
            CFFlipFish();
        }

        if (nMoveType0to3 == 3)
        {
            CFSpeedAndMove();
        }
        // The exit edge is on the opposite side from the spawn, half a unit beyond the spawn x.
        if (vec_startPos.x > 0)
        {
            if(transform.position.x <= -7.5)
            {
                Destroy(transform.parent.gameObject);
                RunGameDatas.N_CREATEFISH_COUNT -= 1;
            }
        }else
        {
            if (transform.position.x >= 7.5)
            {
                Destroy(transform.parent.gameObject);
                RunGameDatas.N_CREATEFISH_COUNT -= 1;
            }
        }
	}

	void LROut()
	{
        if (vec_startPos.x > 0)
        {
            Vector3 destPos;
            // Lerp aims at -15, well past the exit edge, so the fish keeps moving. Example: at 60
            // fps with speed 0.1, each frame covers about 0.17% of the gap, roughly 0.037 units
            // from x 7.
            destPos.x = Mathf.Lerp(transform.parent.position.x, -15, Time.deltaTime * fFlySpeed);
            // Depth eases toward fY at rate 0.5, so a new fY from LRResetY gives a gentle bob
            // rather than a jump.
            destPos.y = Mathf.Lerp(transform.parent.position.y, fY, Time.deltaTime * 0.5f);
            destPos.z = -0.4f;
            transform.parent.position = destPos;
        }
        else
        {
            Vector3 destPos;
            destPos.x = Mathf.Lerp(transform.parent.position.x, 15, Time.deltaTime * fFlySpeed);
            destPos.y = Mathf.Lerp(transform.parent.position.y, fY, Time.deltaTime * 0.5f);
            destPos.z = -0.4f;
            transform.parent.position = destPos;
        }
	}

	void LRResetY()
	{
		// Both bounds are negative, so the fish stays in the band from y -2.29 to y -1.49.
		fY = Random.Range(-1.491033f, -2.293755f);
	}
    void CFFish()
    {
        // Within 0.3 units, the fish takes a fresh depth and a waypoint 0.5 to 2 units further on
        // from where it is now, giving a stop-and-go swim. Otherwise it keeps easing toward the
        // current waypoint.
        if (Vector3.Distance(transform.parent.position,vec_moveendPos) <= 0.3f)
        {
            LRResetY();
            if (vec_startPos.x > 0)
            {
                vec_moveendPos = new Vector3(Random.Range(transform.parent.position.x - 0.5f, transform.parent.position.x - 2), fY, -0.4f);
            }
            else
            {
                vec_moveendPos = new Vector3(Random.Range(transform.parent.position.x + 0.5f, transform.parent.position.x + 2), fY, -0.4f);
            }

        }else{
            transform.parent.position = Vector3.Lerp(transform.parent.position, vec_moveendPos, Time.deltaTime * fFlySpeed);
        }
    }

    void CFFlipFish()
    {
        if (Vector3.Distance(transform.parent.position, vec_moveendPos) <= 0.5f)
        {
            // On a roll under 25 of 100, the facing is set from qua_Old's y (a y of 1 gives the
            // zero rotation, anything else the 180 one), and the next waypoint lies 0.5 to 3 units
            // back toward the spawn side. Any other roll restores qua_Old and puts the waypoint
            // ahead.
            int nRightOrLeft = Random.Range(0, 100);
            if (nRightOrLeft < 25)
            {
                if (qua_Old.y == 1)
                {
                    transform.localRotation = new Quaternion(0, 0, 0, 0);
                }
                else
                {
                    transform.localRotation = new Quaternion(0, 180, 0, 0);
                }

            }else{
                transform.localRotation = qua_Old;
            }

            LRResetY();
            if (nRightOrLeft < 25)
            {
                if (vec_startPos.x > 0)
                {
                    vec_moveendPos = new Vector3(Random.Range(transform.parent.position.x + 0.5f, transform.parent.position.x + 3), fY, -0.4f);
                }
                else
                {
                    vec_moveendPos = new Vector3(Random.Range(transform.parent.position.x - 0.5f, transform.parent.position.x - 3), fY, -0.4f);
                }
            }else{
                if (vec_startPos.x > 0)
                {
                    vec_moveendPos = new Vector3(Random.Range(transform.parent.position.x - 0.5f, transform.parent.position.x - 3), fY, -0.4f);
                }
                else
                {
                    vec_moveendPos = new Vector3(Random.Range(transform.parent.position.x + 0.5f, transform.parent.position.x + 3), fY, -0.4f);
                }
            }

        }
        else
        {
            transform.parent.position = Vector3.Lerp(transform.parent.position, vec_moveendPos, Time.deltaTime * fFlySpeed);
        }
    }
    void CFSpeedAndMove()
    {
        // The speed is rerolled every frame between 0.02 and 0.2, so the horizontal pace jitters;
        // otherwise the motion matches LROut.
        fFlySpeed = Random.Range(0.02f, 0.2f);
        if (vec_startPos.x > 0)
        {
            Vector3 destPos;
            destPos.x = Mathf.Lerp(transform.parent.position.x, -15, Time.deltaTime * fFlySpeed);
            destPos.y = Mathf.Lerp(transform.parent.position.y, fY, Time.deltaTime * 0.5f);
            destPos.z = -0.4f;
            transform.parent.position = destPos;
        }
        else
        {
            Vector3 destPos;
            destPos.x = Mathf.Lerp(transform.parent.position.x, 15, Time.deltaTime * fFlySpeed);
            destPos.y = Mathf.Lerp(transform.parent.position.y, fY, Time.deltaTime * 0.5f);
            destPos.z = -0.4f;
            transform.parent.position = destPos;
        }
    }
	void OnTriggerEnter(Collider other) {
        if (other.tag == "Player")
        {
            RunGameDatas.FIND_FISH++;
            RunGameDatas.L_FISHTOHEALT++;
            // Every 20th fish resets the counter, plays each TweenScale on the ui_spr_fishToHealt
            // object, and adds one health, capped at 3.
            if (RunGameDatas.L_FISHTOHEALT >= 20)
            {
                RunGameDatas.L_FISHTOHEALT = 0;
                TweenScale[] tws= GameObject.Find("ui_spr_fishToHealt").GetComponents<TweenScale>();
                foreach (TweenScale tw in tws)
                {
                    tw.Play();
                }
                if (RunGameDatas.N_HERO_HEALT < 3 )
                {
                    RunGameDatas.N_HERO_HEALT += 1;
                }
            }
            // The label shows the count since the last health reward, not FIND_FISH.
            GameObject.Find("ui_lbl_findfish").GetComponent<UILabel>().text = "X " + RunGameDatas.L_FISHTOHEALT.ToString();
            RunGameDatas.N_CREATEFISH_COUNT -= 1;
            Instantiate(Resources.Load("Prefabs/preEffects/Eff_FindFish"), transform.parent.position, Quaternion.identity);
            Destroy(transform.parent.gameObject);
        }
    }

}
