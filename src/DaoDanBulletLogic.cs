/*
 * Steers a homing missile each LateUpdate. If SetTatger gave it a target, it follows that target.
 * Otherwise it follows the enemy in RunGameDatas.listAllEnemy closest to the current boat, and it
 * flies straight ahead when that list is empty. It honours the shared pause flag and destroys
 * itself once it is 20 units from where it started.
 */
using UnityEngine;

public class DaoDanBulletLogic : MonoBehaviour {
    private Vector3 vec_StartPos;
    private GameObject obj_Target;//目标点
    private GameObject obj_enemy;

    private GameObject obj_Boat;//船
    float fDistance;        //距离
    private Quaternion qua_old;
    // Use this for initialization
	void Start () {
        qua_old = transform.localRotation;

        vec_StartPos = transform.position;
        // The boat is found by name from the shared boat index. Enemy distances are measured from
        // the boat, not from the missile.
        obj_Boat = GameObject.Find("Boat_" + RunGameDatas.STR_BOAT_INDEX);
        
	}

    void LateUpdate()
    {
        if (RunGameDatas.B_GAMESTOP)
        {
            return;
        }
        if (obj_Target != null)
        {
            transform.LookAt(obj_Target.transform.position);
            // MoveUpdate with a time of 1 moves the missile part of the way toward the position
            // every frame, so the missile keeps homing while the target moves.
            iTween.MoveUpdate(this.gameObject, obj_Target.transform.position, 1);

        }
        else
        {
            // This branch reselects the nearest enemy every frame, so the chosen enemy can change
            // mid-flight.
            if (RunGameDatas.listAllEnemy.Count > 0)
            {
                if (RunGameDatas.listAllEnemy.Count == 1)
                {
                    fDistance = Vector3.Distance(obj_Boat.transform.position, RunGameDatas.listAllEnemy[0].transform.position);
                    obj_enemy = RunGameDatas.listAllEnemy[0];
                }
                else
                {
                    fDistance = Vector3.Distance(obj_Boat.transform.position, RunGameDatas.listAllEnemy[0].transform.position);
                    obj_enemy = RunGameDatas.listAllEnemy[0];
                    for (int i = 1; i < RunGameDatas.listAllEnemy.Count; i++)
                    {

                        // The comparison is strictly greater than, so when two enemies are the
                        // same distance away the earlier one in the list is kept.
                        if (fDistance > (Vector3.Distance(obj_Boat.transform.position, RunGameDatas.listAllEnemy[i].transform.position)))
                        {
                            fDistance = (Vector3.Distance(obj_Boat.transform.position, RunGameDatas.listAllEnemy[i].transform.position));
                            obj_enemy = RunGameDatas.listAllEnemy[i];
                        }
                    }
                }
                if (obj_enemy != null)
                {
                    transform.LookAt(obj_enemy.transform.position);
                    iTween.MoveUpdate(this.gameObject, obj_enemy.transform.position, 1);


                }

            }
            else
            {
                // With no enemies left, the missile flies straight ahead at 6 units per second
                // along its local forward axis.
                transform.Translate(Vector3.forward * 6 * Time.deltaTime);
            }
        }

        // Both the homing and the straight-flight paths reach this range check, so every missile
        // is removed after travelling 20 units.
        if (Vector3.Distance(vec_StartPos, transform.position) >= 20f)
        {
            Destroy(gameObject);
        }
    }

    public void SetTatger( GameObject objTarget)
    {
        obj_Target = objTarget;
    }
   
}
