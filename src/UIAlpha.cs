/*
 * Pulses a UISprite's alpha in 0.02 steps, turning back at 0 and 1, while bIsShow and
 * RunGameDatas.B_UI_CLICKSTART are set. Setting bIsCansee snaps the sprite fully visible once.
 * Start hides the sprite, and every sprite access ignores exceptions.
 */
using UnityEngine;

public class UIAlpha : MonoBehaviour {
	
	private float fAlphaTime;
	private string strAlphaState=string.Empty;
	private float fAlpha;
	public bool bIsShow;
	public bool bIsCansee;
	// Use this for initialization
	void Start () {
		try
		{
		    gameObject.GetComponent<UISprite>().alpha=0f;
		}
		catch(System.Exception)
		{
		}
		
		strAlphaState="show";
		
	
	}
	
	// Update is called once per frame
	void Update () {
		if(bIsCansee==true)
		{
			try
			{
			  gameObject.GetComponent<UISprite>().alpha=1f;
			}
			catch(System.Exception)
			{
			}
			bIsCansee=false;
		}
		
		if (bIsShow==true && RunGameDatas.B_UI_CLICKSTART==true)
		{
			try
			{
				fAlpha=gameObject.GetComponent<UISprite>().alpha;
				
				if(fAlpha>=1 && strAlphaState=="show")
				{
					strAlphaState="hid";
				}
				if(fAlpha<=0 && strAlphaState=="hid")
				{
					strAlphaState="show";
				}
				
				// fAlphaTime is never reset, so after the first 0.1 s alpha moves 0.02 on every
				// frame.
				fAlphaTime+=Time.deltaTime;
				if(fAlphaTime>=0.1f && strAlphaState=="hid")
				{
					fAlpha-=0.02f;
				}
				if(fAlphaTime>=0.1f && strAlphaState=="show")
				{
					fAlpha+=0.02f;
				}
			
			   gameObject.GetComponent<UISprite>().alpha=fAlpha;
			}
			catch(System.Exception)
			{
			}
		}
	}
}
