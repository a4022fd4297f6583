/*
 * Publishes the most recently awakened instance through Instance. On Awake it sets the main
 * camera's field of view to 7.3 × 0.003125 divided by uiRoot's y scale, and two getters return a
 * fixed 640 and 1136 divided by the camera's aspect.
 */
using UnityEngine;

public class myTool : MonoBehaviour
{
	public Camera mainCamera;
	public GameObject uiRoot;
	
	private static  myTool _instance;
	
	public static myTool Instance
	{
		get
		{
			return _instance;
		}
	}
	
	void Awake()
	{
		_instance  =  this;
		//设定屏幕显示比例.触发摄像机的调整
        float unitiesHeight =7.3f;
        float perUnitaryPixelSize = 0.003125f;
		mainCamera.fieldOfView = unitiesHeight*perUnitaryPixelSize/uiRoot.transform.localScale.y;
	}
	// Use this for initialization
	void Start()
	{
		
	}
	
	public float getOldHeight()
	{
		return 640f ;
	}
	public float getNewHeight()
	{
				return 1136f/mainCamera.aspect;
	}
	
	
	
}
