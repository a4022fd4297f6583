using UnityEngine;

public class BulletParentLogic : MonoBehaviour {
    private GameObject obj_Hero = null;
    private HeroLogic m_cHero;
	// Use this for initialization
	void Start () 
    {
        if (obj_Hero == null)
        {
            obj_Hero = GameObject.Find(RunGameDatas.STR_GAMEING_HERONAME);
            if (obj_Hero != null) m_cHero = obj_Hero.GetComponent<HeroLogic>();
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (RunGameDatas.B_GAMESTOP)
        {
            return;
        }
        // Looks the hero up again while it is missing, since it may not exist yet when Start runs.
        if (obj_Hero == null)
        {
            obj_Hero = GameObject.Find(RunGameDatas.STR_GAMEING_HERONAME);
            if (obj_Hero != null) m_cHero = obj_Hero.GetComponent<HeroLogic>();
        }
	}

    /// <summary>
    /// Flags the hero's bullet as free to move again, when the hero has been found, before this
    /// parent is destroyed.
    /// </summary>
    void OnTarger()
    {
        if (m_cHero != null) m_cHero.m_bBulletMove = true;
        Destroy(this.gameObject);
    }
}
