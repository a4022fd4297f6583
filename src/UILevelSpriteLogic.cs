/*
 * Sets this sprite to the icon for the stored player level on the first Update after each enable.
 * It uses the same one-below naming and the same cap at LevelIco_17 as the other level displays.
 */
using UnityEngine;

public class UILevelSpriteLogic : MonoBehaviour 
{
    long lExp;
    long lLevel;
    public bool bShowLevel = true;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	    if(bShowLevel)
        {
            // The flag is cleared first, so the lookup runs once per enable.
            bShowLevel = false;
            lLevel = RunGameDatas.LoadGameLongDatas("uulpc");
            if(lLevel>=18)
            {
                GetComponent<UISprite>().spriteName = "LevelIco_17";
            }
            else
            {
                GetComponent<UISprite>().spriteName = "LevelIco_"+(lLevel-1);
            }
        }
	}

    void OnEnable()
    {
        bShowLevel = true;
    }
}
