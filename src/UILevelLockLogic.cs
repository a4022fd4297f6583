/*
 * Overlays a lock prefab on a hero or boat entry whose saved state, stored under "hh" or "hb" plus
 * index plus "ll", is "lock". The overlay is rebuilt on Start and on every enable. Its unlock
 * button is live only when the stored player level has reached nUnLockLevel; below that, its
 * collider and button are removed. GetBuyButtonLock reads the same state for any index, and
 * SetBuyButtonToOldPos re-enables a child button.
 */
using UnityEngine;

public class UILevelLockLogic : MonoBehaviour 
{
	public int nUnLockLevel;
	public bool bIsHero;
	public int HeroOrBoatIndex;

	GameObject obj_UiLock;
	Vector3 BuyHeroAndBoatPos;
	
	void Start () 
	{
		ShowLockState();
	}
	
	void Update () 
	{
	
	}
	

	void OnEnable()
	{
		ShowLockState();
	}

	void ShowLockState()
	{
		// The previous overlay is destroyed so repeated enables never stack copies.
		if(obj_UiLock != null)
		{
			Destroy(obj_UiLock);
		}

		string sValueLock = string.Empty;

		if(bIsHero)
		{
			sValueLock = RunGameDatas.LoadGameStringDatas("hh"+HeroOrBoatIndex+"ll");
		}
		else
		{
			sValueLock = RunGameDatas.LoadGameStringDatas("hb"+HeroOrBoatIndex+"ll");	
		}

		if(sValueLock == "lock")
		{
			obj_UiLock = Instantiate(Resources.Load("Prefabs/perGUI/ui_Lock")) as GameObject;
			// Parenting first, then resetting scale and position, centres the overlay on this
			// entry at its normal size.
			obj_UiLock.transform.parent = transform;
			obj_UiLock.transform.localScale = new Vector3(1f,1f,1f);
			obj_UiLock.transform.localPosition = new Vector3(0f, 0f, 0f);

			long lLocalLevel = RunGameDatas.LoadGameLongDatas("uulpc");

			// Once the level is reached, the button shows the pressable sprite in both its sprite
			// and its normal state.
			if(lLocalLevel >= nUnLockLevel)
			{
				foreach(Transform child in obj_UiLock.GetComponentsInChildren<Transform>())
				{
					if(child.gameObject.name == "ui_UNLockLevelNum"){child.gameObject.GetComponent<UILabel>().text = nUnLockLevel+"级解锁";}
					if(child.gameObject.name == "ui_Btn_UnLock")
					{
						child.gameObject.GetComponent<UISprite>().spriteName = "suo1";
						child.gameObject.GetComponent<UIButton>().normalSprite = "suo1";
					}
				}
			}
			else
			{
				foreach(Transform child in obj_UiLock.GetComponentsInChildren<Transform>())
				{
					if(child.gameObject.name == "ui_UNLockLevelNum"){child.gameObject.GetComponent<UILabel>().text = nUnLockLevel+"级解锁";}
					if(child.gameObject.name == "ui_Btn_UnLock")
					{
						child.gameObject.GetComponent<UISprite>().spriteName = "suo0";
						// Removing the collider and button leaves the locked sprite unable to
						// receive presses.
						Destroy(child.gameObject.GetComponent<BoxCollider>());
						Destroy(child.gameObject.GetComponent<UIButton>());
					}
				}
			}
		}
	}

	public bool GetBuyButtonLock(bool isHero, int nIndex)
	{
		bool bReturn = false;

		string sValueLock = string.Empty;
		
		if(isHero)
		{
			sValueLock = RunGameDatas.LoadGameStringDatas("hh"+nIndex+"ll");
		}
		else
		{
			sValueLock = RunGameDatas.LoadGameStringDatas("hb"+nIndex+"ll");
		}
		
		// Any other stored value, including an empty one, counts as unlocked.
		if(sValueLock == "lock")
		{
			bReturn = true;
		}

		return bReturn;
	}

	public void SetBuyButtonToOldPos()
	{
		foreach(Transform child in GetComponentsInChildren<Transform>())
		{
			// Only a name with '#' after its first character matches (IndexOf > 0), and only the
			// first such child is re-enabled.
			if(child.gameObject.name.IndexOf("#") > 0)
			{
				child.gameObject.GetComponent<BoxCollider>().enabled = true;
				child.gameObject.GetComponent<UIButton>().enabled = true;
				break;
			}
		}
	}
}
