/*
 * Scrolls a background object under two flags and skips all movement while the game is paused.
 * bMoveBack drifts it right at a fixed rate. bMoveGo moves it left at a speed that keeps rising,
 * and destroys it once it passes x = -1.5.
 */
using UnityEngine;

public class BGHeadSlow : MonoBehaviour {
    public bool bMoveBack = false, bMoveGo = false;
    float fGoTime = 0, fGoSpeed = 3.5f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (RunGameDatas.B_GAMESTOP)
            return;


        if(bMoveBack)
            transform.Translate(Vector3.right * 0.5f * Time.deltaTime * RunGameDatas.BACKGROUDMOVE_ADD_SPEED);
        if (bMoveGo)
        {
            fGoTime+=Time.deltaTime;
            // The leftover time is dropped on reset, so the speed gains 0.1 slightly less often
            // than every 0.1 s: about 3.5 to 4.5 after one second.
            if(fGoTime >0.1f)
            {
                fGoTime = 0;
                fGoSpeed+=0.1f;
            }
            transform.Translate(Vector3.left * fGoSpeed * RunGameDatas.BACKGROUDMOVE_ADD_SPEED * Time.deltaTime * RunGameDatas.BACKGROUDMOVE_ADD_SPEED);

            if (transform.position.x < -1.5f)
                Destroy(gameObject);

        }
	}
}
