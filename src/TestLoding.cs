/*
 * Shows a loading image that waits WaitTime seconds, then slides left until its local x drops
 * below fMinxposAndDelobj; there it starts the water background music, clears the in-shop flag set
 * on start, and destroys itself.
 */
using UnityEngine;

public class TestLoding : MonoBehaviour 
{
    public float WaitTime;
    private float fLoadTimeCount;
    private bool bmove = false;

    public float fMinxposAndDelobj;
    public float fMoveSpeed;

    void Start()
    {
        RunGameDatas.B_GAMERUN = false;
        RunGameDatas.B_ISINSHOP = true;
        UITexture temp = this.GetComponent<UITexture>();
        if (temp)
        {
            // For example, a new height of 1080 and an old height of 720 give a rate of 1.5, so a
            // 200-wide texture becomes 300.
            float rate = myTool.Instance.getNewHeight() / myTool.Instance.getOldHeight();
            temp.width = (int)(rate * temp.width);
            temp.height = (int)(rate * temp.height);
        }
    }

    // Update is called once per frame
    void Update ()
    {
        if (!bmove)
        {
            fLoadTimeCount += Time.deltaTime;
            if (fLoadTimeCount >= WaitTime)
            {
                fLoadTimeCount = 0.0f;
                bmove = true;
            }
        }
        else
        {
            // Moves along the object's local left axis, scaled by deltaTime so fMoveSpeed is units
            // per second.
            this.transform.Translate(Vector3.left * fMoveSpeed * Time.deltaTime);
            if (this.transform.localPosition.x < fMinxposAndDelobj)
            {
                AudioManagerClass temp = GameObject.Find("_GameRunObj").GetComponent<AudioManagerClass>();
                temp.PlayClipAtName(Camera.main.gameObject, true, "music_waterBG");
                RunGameDatas.B_ISINSHOP = false;
                GameObject.Destroy(this.gameObject);
            }
        }
    }
}
