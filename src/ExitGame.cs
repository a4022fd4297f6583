/*
 * Pauses the game on Escape outside the shop: it hides the HUD panels, adds an exit dialog under
 * UI Root, blurs the camera and stops time.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour {
    /// <summary>
    /// Holds the spawned dialog; while it is set, Escape is ignored, so only one dialog opens.
    /// </summary>
    private GameObject obj;

	void Start () {
	
	}
	

	void Update () {
        if ((Input.GetKey(KeyCode.Escape)) && (obj == null) && (!RunGameDatas.B_ISINSHOP))
        {
            // Saved before zeroing so the old speed can be restored.
            RunGameDatas.F_OLD_TIMES = Time.timeScale;

            if (RunGameDatas.OBJ_UI_EXP != null) RunGameDatas.OBJ_UI_EXP.SetActive(false);
            if (RunGameDatas.OBJ_UI_TAP != null) RunGameDatas.OBJ_UI_TAP.SetActive(false);
            if (RunGameDatas.OBJ_UI_SHOWSHOP != null) RunGameDatas.OBJ_UI_SHOWSHOP.SetActive(false);
            if (RunGameDatas.OBJ_UI_PLAYGUI != null) RunGameDatas.OBJ_UI_PLAYGUI.SetActive(false);
            if (RunGameDatas.OBJ_UI_BYWEAPON != null) RunGameDatas.OBJ_UI_BYWEAPON.SetActive(false);
            if (RunGameDatas.OBJ_UI_MISSION != null) RunGameDatas.OBJ_UI_MISSION.SetActive(false);

             obj = Resources.Load("Prefabs/perGUI/ui_ExitGame")as GameObject;

            NGUITools.AddChild(GameObject.Find("UI Root"), obj);
            // Swaps the prefab for the live clone found by name.
            obj = GameObject.Find("ui_ExitGame(Clone)");
            Camera.main.gameObject.GetComponent<BlurEffect>().enabled = true;
            Camera.main.gameObject.GetComponent<BlurEffect>().iterations = 10;
            Time.timeScale = 0;
        }

        
	}
}
