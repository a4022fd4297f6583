/*
 * Looks up the scene object named "Boat_" plus the boat index, and retries every frame the game is
 * not stopped until it is found.
 */
using UnityEngine;

public class MainControllor : MonoBehaviour 
{
    private GameObject obj_Boat;

    void Start()
    {
        obj_Boat = GameObject.Find("Boat_" + RunGameDatas.STR_BOAT_INDEX);  
    }

    void Update() 
    {
        if (RunGameDatas.B_GAMESTOP)
        { return; }
        // GameObject.Find returns null while no matching active boat exists.
        if (obj_Boat==null)
        {
            obj_Boat = GameObject.Find("Boat_" + RunGameDatas.STR_BOAT_INDEX);   
        }
        else
        {}
    }
}
