using UnityEngine;

/// <summary>
/// Drives the main camera's twirl while boosting and a bloom flash; both share fEffTime
/// and strEffState, so a flash started during a boost alters the twirl's direction.
/// </summary>
public class SPeedUpCameraEff : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		strEffState="up";
		bShowEff=false;
		m_cfastEff = Camera.main.gameObject.GetComponent<FastBloom>();//主相机的效果
		m_cTwirEff = Camera.main.gameObject.GetComponent<TwirlEffect>();
		
	}
	
	private FastBloom m_cfastEff;
	private TwirlEffect m_cTwirEff;
	private bool bShowEff;
	private float fEffTime;
	public bool bGlowEff;
	private string strEffState="up";
	// Update is called once per frame
	void Update () {
		//加速状态时，屏幕一直风火轮效果
		if(RunGameDatas.B_FLY==true && RunGameDatas.B_ITEM_STARTSPEED==true)
		{
			if(bShowEff==false)
			{
				bShowEff=true;
				m_cfastEff.enabled=true;
				m_cTwirEff.enabled=true;
			}
			
			if(bShowEff==true)
			{
				fEffTime+=Time.deltaTime;
				// One degree per 0.05 s step, so the twirl swings between roughly -50 and 50
				// degrees at about 20 degrees per second.
				if(fEffTime>=0.05f)
				{
					fEffTime=0;
				if(m_cTwirEff.angle>=50)
					{
						strEffState="down";

					}
					if(m_cTwirEff.angle<=-50)
					{
						strEffState="up";

					}
					
					if(strEffState=="up")
					{
						m_cTwirEff.angle+=1;
					}
					else
					{
						m_cTwirEff.angle-=1;

					}
				}
				
			}
		}
		if(bGlowEff==true)//闪烁特效
		{
			fEffTime+=Time.deltaTime;
			if(fEffTime>=0.01f)
			{
				fEffTime=0;
				// The flash raises bloom until threshold reaches 0 and intensity 2.5, then fades
				// intensity and eases the angle toward 0 in steps of 2.
				if(strEffState=="up")
				{
					if(m_cfastEff.threshhold>0)
					{
						m_cfastEff.threshhold-=0.01f;
					}
					if(m_cfastEff.intensity<2.5)
					{
						m_cfastEff.intensity+=0.1f;
					}
					if(m_cfastEff.threshhold<=0 && m_cfastEff.intensity>=2.5f)
					{
						strEffState="down";
					}
					
					
				}
				if(strEffState=="down")
				{
					if(m_cfastEff.intensity>0)
					{
						m_cfastEff.intensity-=0.1f;
					}
					if(m_cTwirEff.angle>0)
					{
						m_cTwirEff.angle-=2;
					}
					if(m_cTwirEff.angle<0)
					{
						m_cTwirEff.angle+=2;
					}
					
					// Once intensity is spent both effects are switched off and the flash ends, so
					// ShowGlowEff can start another and the next boost switches them on again.
					if(m_cfastEff.intensity<=0)
					{
						m_cfastEff.enabled=false;
						m_cTwirEff.enabled=false;
						bGlowEff=false;
						bShowEff=false;
					}
					
				}
				
				
			}
			
		}
	}
	public void ShowGlowEff()
	{
		if(bGlowEff==false)//显示效果一次
		{
			strEffState="up";
			fEffTime=0;
			bGlowEff=true;
		}
	}
}
