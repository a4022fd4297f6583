/*
 * Slides this object and the selected "Boat_" object right until this object reaches x -5.14, then
 * starts the run 1.5 seconds later. The movement runs only while other code has set bMoveF, and it
 * clears the flag itself.
 */
using UnityEngine;


public class TransboatLogic : MonoBehaviour
{

	public bool bMoveF = false;
	public bool bMoveB = false;

	GameObject objBoat;



	void Start()
	{

	}




	void Update()
	{

		if (RunGameDatas.B_GAMESTOP) { return;}

		if (bMoveF)
        {
            if (this.transform.position.x < -5.14f) {
                this.transform.Translate(Vector3.right * 1.5f * Time.deltaTime);
                if (objBoat == null)
                {
                    // The boat is found on the first frame and only moves from the next frame on.
                    objBoat = GameObject.Find("Boat_" + RunGameDatas.STR_BOAT_INDEX);
                }
                else { objBoat.transform.Translate(Vector3.right * 1f * Time.deltaTime); }
            }
            else
            {
                TweenRotation tweenR = GameObject.Find("tiaodan").GetComponent<TweenRotation>();
                tweenR.enabled = true;

                Invoke("GameRun", 1.5f);
                bMoveF = false;
            }
        }

	}


    /// <summary>
    /// Hands the boat over to play: gravity goes on, x is tweened to BoatControllor's start x, and
    /// the start-speed item sets timeScale to 5.
    /// </summary>
    void GameRun()
    {
        Invoke("PlayBackMusic", 0.2f);
        objBoat.GetComponentInChildren<Rigidbody>().useGravity = true;
        iTween.MoveTo(objBoat, iTween.Hash("x", -4.556994f, "time", 0.1f));
        GameObject.Find("_GameRunObj").GetComponent<GameMain>().GameStarGo();
        Destroy(GameObject.Find("gameStart"));

        if (RunGameDatas.B_ITEM_STARTSPEED)
        {
            RunGameDatas.B_FLY = true;
            Time.timeScale = 5f;
        }
    }

    void PlayBackMusic()
    {
        AudioManagerClass thisAudio = GameObject.Find("_GameRunObj").GetComponent<AudioManagerClass>();
        thisAudio.PlayClipAtName(Camera.main.gameObject, true, "music_BackGround");
    }
}
