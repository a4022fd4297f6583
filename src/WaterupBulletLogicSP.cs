/*
 * Throws a projectile in an arc toward the current boat. On its first active frame it records the
 * start time, its own x and the boat's x. After that, each frame steps x toward the boat and
 * computes y from elapsed time as a parabola.
 */
using UnityEngine;

public class WaterupBulletLogicSP : MonoBehaviour {
    private GameObject target;
    private float startx;
    private float endx;
    private float starttime;
    private float x;

    private bool bResetTime;
    private float fSYTime;
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (RunGameDatas.B_GAMESTOP)
        {
            // Pausing freezes the child Rigidbody and flags that timing must be restored.
            this.GetComponentInChildren<Rigidbody>().isKinematic = true;
            bResetTime = true;
            return;
        }
        if (bResetTime)
        {
            bResetTime = false;
            this.GetComponentInChildren<Rigidbody>().isKinematic = false;
            // Moving starttime back by the elapsed time saved before the pause makes the arc
            // resume where it stopped, instead of jumping ahead by the paused duration.
            starttime = Time.time - fSYTime;
        }

        if (target == null)                 //听到目标船的位置
        {
            target = GameObject.Find("Boat_" + RunGameDatas.STR_BOAT_INDEX);

            starttime = Time.time;
            startx = transform.position.x;
            endx = target.transform.position.x;
        }
        else                 //开始向目标船运动  
        {
            float distance =Mathf.Abs(startx - endx);        //计算目标船与出生点的直线距离=X轴距离    
            // For example, a boat 10 units away gives a speed of 2. Multiplied by 3.5, x then
            // moves 7 units per second.
            float speed = distance / 5f;                 //计算速度
            //大于则+ 小于则-
   
                if (endx > startx)
                {
                    x = transform.position.x + (Time.deltaTime * speed * 3.5f);
                }
                else
                {
                    x = transform.position.x - (Time.deltaTime * speed * 3.5f);
                }
            
            //计算抛物线
           fSYTime = Time.time - starttime;
            // y = 4t - 3t² peaks at t = 2/3 with y = 4/3 and returns to 0 at t = 4/3. The
            // position's z is forced to 0.
            float y = 4 * (Time.time - starttime) - 3 * (Time.time - starttime) * (Time.time - starttime);
            transform.position = new Vector3(x, y, 0);
        }
         
	}

}
