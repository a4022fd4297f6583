/*
 * Drives the hero who rides the player's boat, once per physics step. Each step it finds the
 * closest enemy in the shared RunGameDatas.listAllEnemy. If that enemy is in range, seen by a
 * camera, and the boat is not in the water, the hero turns toward it, fires the current weapon and
 * shows an aimed sprite frame. Otherwise it hands control back to its Animator. Damage flashing,
 * death, the two shield effects (driven by Invoke timers) and revival all run through the static
 * RunGameDatas flags that other scripts also read. JumpInwaterCheck is a trigger that puts the
 * boat back into its grounded walking state when it lands after a jump.
 */
using UnityEngine;

public class HeroLogic : MonoBehaviour {
	private Animator anm_State;
	private Animator anm_BoatState;

	private CheckEnemyCansee m_cCheckEnemyCanSee;
	private AudioManagerClass m_cAudioManager;
	private CommonClass m_cCommonclass;

	private GameObject obj_Boat;
	private GameObject obj_enemy;

	private BoatControllor m_cBoatControll;

	private Sprite[] sprBoat;
	private Sprite[] sprHeroRotate;
	private bool bFilp;
	private bool bLockEnemy;
	private bool bFire;
	
	private Quaternion vec_roate;
	private float fDistance;
	private float fFireTime;
	private float fFireSpriteTime;
	private float fHitFlashTime;
	/// <summary>
	/// Seconds the firing sprite row stays up after a shot before ChangeFireSpriteToOld returns to
	/// the plain aiming row.
	/// </summary>
	private float fSpriteReturnTime=0.05f; //英雄开火后的停顿时间
	
	private bool bChongFengFire;//是否正在发射  冲锋枪 子弹
	private float fChongFengTime;//是否正在发射  冲锋枪 子弹 单个时间
	private int nChongFengCount;//冲锋枪 子弹数量
	
	private bool bEnemyCanSee;//英雄发现敌人间隔的摄像机是否可见
	
	private bool bIsHit;//英雄是否受到伤害
	private bool bIsShowHitEff;//是否显示英雄受到伤害效果
	
	/// <summary>
	/// Counts down the color toggles left in one hit flash. It starts even, so the first toggle is
	/// red.
	/// </summary>
	private int nHitFlashCount=6; //英雄受伤数刷新次数 
	
	/// <summary>
	/// Base range of 4. FixedUpdate resets it to 4 before applying the range bonus, so the bonus
	/// never compounds from one frame to the next.
	/// </summary>
	private float fFireDistance=4; //英雄开火距离
	
	private GameObject obj_FirePos;//英雄子弹发射点
	
	private GameObject obj_DunEff;
	
	private float fCreateBoatHudunTime;
	
	public bool m_bBulletMove=true;
	
	/// <summary>
	/// The boat must be found before initHeroSprites runs, because that method reads obj_Boat to
	/// get the boat's Animator.
	/// </summary>
	private void Start () {
		m_cAudioManager=GameObject.Find("_GameRunObj").GetComponent<AudioManagerClass>();
		m_cCommonclass=GameObject.Find("_GameRunObj").GetComponent<CommonClass>();
		obj_FirePos=GameObject.Find("FirePostion");
		obj_Boat=GameObject.Find("Boat_"+RunGameDatas.STR_BOAT_INDEX);
		m_cBoatControll=obj_Boat.GetComponent<BoatControllor>();
		
		initHeroSprites();
		
		anm_State=GetComponent<Animator>();
	}
	#region 初始化
	private void initHeroSprites(){
		// Saves the starting rotation. FlipLeft and FilpRight build on this copy instead of the
		// current rotation, so repeated flips do not stack.
		vec_roate=transform.localRotation;
		sprHeroRotate=Resources.LoadAll<Sprite>("Textrues/Heros/Hero_"+RunGameDatas.STR_HERO_INDEX);
		sprBoat=Resources.LoadAll<Sprite>("Textrues/Boats/boat_"+RunGameDatas.STR_BOAT_INDEX);
		
		try{
			anm_BoatState=obj_Boat.GetComponentInChildren<Animator>();
		}catch(System.Exception){
		}
		
	}
	#endregion
	#region 逻辑
	void FixedUpdate () {
		if(RunGameDatas.B_GAMESTOP){
			return;
		}
		
		if(RunGameDatas.B_HERO_ISDEAD){
			return;
		}
		
		// Nearest-enemy search. It starts with element 0 and replaces it only when another enemy
		// is strictly closer, so on a tie the earlier enemy in the list wins.
		if(RunGameDatas.listAllEnemy.Count>0){
			//攻击目标
			if(!bLockEnemy){
				if(RunGameDatas.listAllEnemy.Count==1){
					fDistance=Vector3.Distance(obj_Boat.transform.position, RunGameDatas.listAllEnemy[0].transform.position);
					obj_enemy=RunGameDatas.listAllEnemy[0];
				}else{
					fDistance=Vector3.Distance(obj_Boat.transform.position, RunGameDatas.listAllEnemy[0].transform.position);
					obj_enemy=RunGameDatas.listAllEnemy[0];
					for(int i=1;i<RunGameDatas.listAllEnemy.Count;i++){
						if(fDistance> Vector3.Distance(obj_Boat.transform.position, RunGameDatas.listAllEnemy[i].transform.position)){
							fDistance=Vector3.Distance(obj_Boat.transform.position, RunGameDatas.listAllEnemy[i].transform.position);
							obj_enemy=RunGameDatas.listAllEnemy[i];
						}
					}
				}
			}

			#region 敌人摄像机是否可见
			// Visibility comes from the enemy's own CheckEnemyCansee or, failing that, the first
			// one found on its children. An enemy with neither counts as not visible and will not
			// be fired at.
			bEnemyCanSee=false;
			if(obj_enemy!=null){
				m_cCheckEnemyCanSee=obj_enemy.GetComponent<CheckEnemyCansee>();
				if(m_cCheckEnemyCanSee==null){
					bEnemyCanSee=false;
					CheckEnemyCansee[] m_arrCheckEnemyCansee=obj_enemy.GetComponentsInChildren<CheckEnemyCansee>();
					foreach(CheckEnemyCansee m_item in m_arrCheckEnemyCansee){
						if(m_item==null){
							bEnemyCanSee=false;
						}else{
							bEnemyCanSee=m_item.isRendering;
							break;
						}
					}
				}else{
					bEnemyCanSee=m_cCheckEnemyCanSee.isRendering;
				}
			}
			#endregion

			//道具提供 英雄射击距离
			if(RunGameDatas.F_FIRE_FIREDISTINCE!=0){
				fFireDistance=4;
				// Example: a bonus of 0.5 gives 4 + 4*0.5 = 6. When the bonus is 0 this block is
				// skipped and the range keeps its last value.
				fFireDistance+=fFireDistance*RunGameDatas.F_FIRE_FIREDISTINCE;
			}
			

			if(fDistance<=fFireDistance && obj_enemy!=null && !m_cBoatControll.m_bIsInWater && bEnemyCanSee){
				// The Animator is turned off while aiming, so it does not overwrite the sprite
				// frames chosen below.
				anm_State.enabled=false;
				
				//射击距离的时候减速
				
				if(obj_Boat.GetComponent<BoatControllor>().m_bIsGound){
					
					// Sets the shared slow-camera flag only while the boat is on the ground.
					RunGameDatas.B_ISSLOWCAMERA_2=true;
				}

				Fire(obj_enemy);
				
				// Measures the distance again after firing, using the enemy picked this step.
				fDistance=Vector3.Distance(obj_Boat.transform.position, obj_enemy.transform.position);

				Vector3 vec_one=transform.up;
				Vector3 vec_two=obj_enemy.transform.position-transform.position;
				// The z of the cross product of the hero's up vector and the direction to the
				// enemy tells which side of the hero the enemy is on in the XY plane. Positive z
				// flips the hero to the left.
				Vector3 vec_cor = Vector3.Cross(vec_one, vec_two);
				float fAngle=Vector3.Angle(vec_one, vec_two);
				
				if(vec_cor.z>0){
					FlipLeft();
				}else{
					FilpRight();
				}
				
				if(bFire){
					// Vector3.Angle returns 0–180 degrees, so angle/10 picks frames 0–18. While
					// bFire is set the frame is taken 20 further on. Example: 45 degrees gives
					// frame 4 normally and frame 24 just after a shot.
					GetComponent<SpriteRenderer>().sprite=sprHeroRotate[((int)fAngle/10)+20];
					GetComponent<SpriteRenderer>().sprite.name=sprHeroRotate[((int)fAngle/10)+20].name;
				}else{
					GetComponent<SpriteRenderer>().sprite=sprHeroRotate[((int)fAngle/10)];
					GetComponent<SpriteRenderer>().sprite.name=sprHeroRotate[((int)fAngle/10)].name;
				}
				
				
				
				ChangeFireSpriteToOld();
			}else{
				// Out of range, not visible, or the boat is in the water: clear both slow-camera
				// flags, reset the fire timers, face right and show idle frame 10.
				anm_State.enabled=true;
				
				RunGameDatas.B_ISSLOWCAMERA_2=false;
				RunGameDatas.B_ISSLOWCAMERA_1=false;
				
				bFire=false;
				fFireSpriteTime=0;
				fFireTime=0;
				bLockEnemy=false;
				FilpRight();
				GetComponent<SpriteRenderer>().sprite=sprHeroRotate[10];
			}
		}else{
			// With no enemies left, the same reset runs as the out-of-range case.
			anm_State.enabled=true;
			
			RunGameDatas.B_ISSLOWCAMERA_2=false;
			RunGameDatas.B_ISSLOWCAMERA_1=false;
			
			bFire=false;
			fFireSpriteTime=0;
			fFireTime=0;
			bLockEnemy=false;
			FilpRight();
			GetComponent<SpriteRenderer>().sprite=sprHeroRotate[10];
		}
		
		#region 英雄受伤
		if(bIsHit){
			
			// The camera shake and full-screen hit overlay happen once per hit. The red/white
			// flashing then goes on every step until HitFlash clears bIsHit.
			if(bIsShowHitEff){
				bIsShowHitEff=false;
				//震动
				iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.1f, 0.1f, 0f), 0.1f);
				//全屏受伤
				GameObject obj_Hit=Instantiate(Resources.Load("Prefabs/PerGUI/ui_eff_beHitSence"))as GameObject;
				obj_Hit.GetComponent<UISprite>().width=908;
				// The overlay is 908 wide and 80% of the height reported by myTool.
				obj_Hit.GetComponent<UISprite>().height=(int)(myTool.Instance.getNewHeight()*0.8f);
			}
			
			//变色
			HitFlash();
			
		}
		#endregion
		
		// Runs only once per death, because it sets B_HERO_ISDEAD. From then on FixedUpdate
		// returns at its second check.
		if((RunGameDatas.N_HERO_HEALT<=0) && !RunGameDatas.B_HERO_ISDEAD){
			RunGameDatas.OBJ_PARENTBOAT.GetComponent<BoatControllor>().KillTailingEffect();
			anm_State.enabled=false;
			try{
				if(RunGameDatas.OBJ_UI_BYWEAPON!=null){
					Destroy(RunGameDatas.OBJ_UI_BYWEAPON);
				}
			}catch(System.Exception){}
			//Dead Eff
			EffDead(gameObject);
			//播放声音
			
			AudioManagerClass.PlayClip(AudioManagerClass.AUDIO_HERO_DEAD,transform.position,false);
			
			RunGameDatas.B_HERO_ISDEAD=true;
			// Frame 19 is the hero's death pose. sprBoat[0] is the boat frame set on death; the
			// revive code sets sprBoat[1] later.
			GetComponent<SpriteRenderer>().sprite=sprHeroRotate[19];
			try{
				anm_BoatState.enabled=false;
			}catch(System.Exception){}
			//Boat 减速
			obj_Boat.GetComponentInChildren<SpriteRenderer>().sprite=sprBoat[0];
			
			// Forces both sprites back to white in case death happens in the middle of a red
			// flash.
			obj_Boat.GetComponentInChildren<SpriteRenderer>().color=Color.white;
			GetComponent<SpriteRenderer>().color=Color.white;
		}
		
	}
	#endregion
	#region 英雄受伤、死亡
	private void HitFlash(){
		// FixedUpdate calls this, and inside FixedUpdate Time.deltaTime returns the fixed step.
		fHitFlashTime+=Time.deltaTime;
		
		if(fHitFlashTime>=0.05f){
			fHitFlashTime=0;
			// Even counts 6, 4 and 2 turn red, and odd counts 5, 3 and 1 turn white. That makes
			// six toggles about 0.05 s apart. At zero the count goes back to 6, the hit ends and
			// both sprites end up white.
			if(nHitFlashCount%2==0){
				obj_Boat.GetComponentInChildren<SpriteRenderer>().color=Color.red;
				GetComponent<SpriteRenderer>().color=Color.red;
			}else{
				obj_Boat.GetComponentInChildren<SpriteRenderer>().color=Color.white;
				GetComponent<SpriteRenderer>().color=Color.white;
			}
			nHitFlashCount--;
			if(nHitFlashCount<=0){
				nHitFlashCount=6;
				bIsHit=false;
				obj_Boat.GetComponentInChildren<SpriteRenderer>().color=Color.white;
				GetComponent<SpriteRenderer>().color=Color.white;
			}
		}
	}
	#endregion
	#region 朝向处理
	private void FlipLeft(){
		Quaternion vec_new=vec_roate;
		vec_new.y=180;
		transform.localRotation=vec_new;
	}
	private void FilpRight(){
		Quaternion vec_new=vec_roate;
		vec_new.y=0;
		transform.localRotation=vec_new;
	}
	#endregion
	#region 开火
	private void ChangeFireSpriteToOld(){
		if(bFire){
			fFireSpriteTime+=Time.deltaTime;
			// The firing row lasts until at least fSpriteReturnTime (0.05 s) has built up while
			// aiming.
			if(fFireSpriteTime>=fSpriteReturnTime){
				fFireSpriteTime=0;
				bFire=false;
			}
		}
	}
	
	private void Fire(GameObject objTarget){
		
		//如果角色在水下无法攻击
		if(!m_cBoatControll.m_bIsInWater){
			//切换回普通子弹
			// The SMG fires its last burst before the switch.
			if(RunGameDatas.N_WEAPON_BULLETS<=0 && !(bChongFengFire && RunGameDatas.STR_GAMEING_BULLET_NAME=="Bullet_Hero_chongfengqiang")){
				RunGameDatas.STR_GAMEING_BULLET_NAME=RunGameDatas.STR_HERO_BULLET_PUTONG;
				//攻击力改成普通攻击
				RunGameDatas.N_GAMEING_BULLET_POWER=RunGameDatas.N_HERO_BULLET_POWER_PUTONG;
			}
			switch(RunGameDatas.STR_GAMEING_BULLET_NAME){
			case "Bullet_Hero_chongfengqiang":
				ChongFengBullet(objTarget);
				break;
			case "Bullet_Hero_daodan":
				DaoDanBullet(objTarget);
				break;
			case "Bullet_Hero_penhuoqi":
				HuoYanPenSheBullet(objTarget);
				break;
			case "Bullet_Hero_sandanqiang":
				SanDanBullet(objTarget);
				break;
			default:
				PuTongBullet(objTarget);
				break;
			}
		}
	}
	
	#region 喷火器
	//火焰喷射
	private void HuoYanPenSheBullet(GameObject objTarget){
		fFireTime+=Time.deltaTime;
		// Shared cadence pattern for all weapons: a base interval cut by the F_FIRE_SPEED
		// fraction, then cut by a further 10% if the item is held. Example: 0.3 with F_FIRE_SPEED
		// 0.2 gives 0.24, and with the item it gives 0.216 s between shots.
		float fFire=0.3f;
		if(RunGameDatas.F_FIRE_SPEED!=0){
			fFire-=fFire*RunGameDatas.F_FIRE_SPEED;
		}
		if(RunGameDatas.B_ITEM_FIRESPEED10){
			//射速	+10%
			fFire-=fFire*0.1f;
		}
		if(fFireTime>=fFire){
			EffDanke(objTarget);
			
			// Every flamethrower shot uses one round. ClearUIWeapon then removes the weapon icon
			// if that was the last round.
			RunGameDatas.N_WEAPON_BULLETS-=1;
			ClearUIWeapon();//移除界面
			bFire=true;
			fFireTime=0;
			fFireSpriteTime=0;
			m_bBulletMove=false;
			// Unlike the other weapons, this one spawns at the target's z rather than the fire
			// point's z.
			GameObject obj_Bullet=Instantiate(Resources.Load(RunGameDatas.STR_BULLET_PRE+RunGameDatas.STR_GAMEING_BULLET_NAME),new Vector3(obj_FirePos.transform.position.x,obj_FirePos.transform.position.y,objTarget.transform.position.z),Quaternion.identity)as GameObject;
			
			m_cAudioManager.PlaySingleClip(obj_Bullet,false);
			// Vector3.Angle gives an unsigned angle from the boat's right vector. The sign test on
			// the cross product turns it into a signed Z rotation, so the bullet points toward the
			// target above or below the boat's heading.
			float angle = Vector3.Angle(obj_Boat.transform.right, objTarget.transform.position - obj_Bullet.transform.position);
			Vector3 vec_cor = Vector3.Cross(obj_Boat.transform.right, objTarget.transform.position - obj_Bullet.transform.position);
			if (vec_cor.y > 0 && vec_cor.z > 0 || vec_cor.y < 0 && vec_cor.z < 0 || vec_cor.y == 0 && vec_cor.z <0) 
				angle = -angle;
			obj_Bullet.transform.localEulerAngles = new Vector3(0, 0, angle);
		}
	}
	#endregion
	#region 扇弹
	//扇弹
	private void SanDanBullet(GameObject objTarget){
		fFireTime+=Time.deltaTime;
		float fFire=0.4f;
		if(RunGameDatas.F_FIRE_SPEED!=0){
			fFire-=fFire*RunGameDatas.F_FIRE_SPEED;
		}
		if(RunGameDatas.B_ITEM_FIRESPEED10){
			//射速	+10%
			fFire-=fFire*0.1f;
		}
		if(fFireTime>=fFire){
			EffDanke(objTarget);
			RunGameDatas.N_WEAPON_BULLETS-=1;
			ClearUIWeapon();//移除界面
			bFire=true;
			fFireTime=0;
			fFireSpriteTime=0;
			m_bBulletMove=false;
			GameObject obj_Bullet=Instantiate(Resources.Load(RunGameDatas.STR_BULLET_PRE+RunGameDatas.STR_GAMEING_BULLET_NAME),new Vector3(obj_FirePos.transform.position.x,obj_FirePos.transform.position.y,obj_FirePos.transform.position.z),Quaternion.identity)as GameObject;
			
			m_cAudioManager.PlaySingleClip(obj_Bullet,false);
			float angle = Vector3.Angle(obj_Boat.transform.right, objTarget.transform.position - obj_Bullet.transform.position);
			Vector3 vec_cor = Vector3.Cross(obj_Boat.transform.right, objTarget.transform.position - obj_Bullet.transform.position);
			if (vec_cor.y > 0 && vec_cor.z > 0 || vec_cor.y < 0 && vec_cor.z < 0 || vec_cor.y == 0 && vec_cor.z <0) 
				angle = -angle;
			obj_Bullet.transform.localEulerAngles = new Vector3(0, 0, angle);
			
		}
	}
	#endregion
	#region 导弹
	//导弹
	private void DaoDanBullet(GameObject objTarget){
		fFireTime+=Time.deltaTime;
		float fFire=0.4f;
		if(RunGameDatas.F_FIRE_SPEED!=0){
			fFire-=fFire*RunGameDatas.F_FIRE_SPEED;
		}
		if(RunGameDatas.B_ITEM_FIRESPEED10){
			//射速	+10%
			fFire-=fFire*0.1f;
		}
		if(fFireTime>=fFire){
			EffDanke(objTarget);

			RunGameDatas.N_WEAPON_BULLETS-=1;
			ClearUIWeapon();//移除界面
			bFire=true;
			fFireTime=0;
			fFireSpriteTime=0;
			GameObject obj_Bullet=Instantiate(Resources.Load(RunGameDatas.STR_BULLET_PRE+RunGameDatas.STR_GAMEING_BULLET_NAME),new Vector3(obj_FirePos.transform.position.x,obj_FirePos.transform.position.y,obj_FirePos.transform.position.z),Quaternion.identity)as GameObject;
			
			m_cAudioManager.PlaySingleClip(obj_Bullet,false);
			
			// The missile is not turned here. DaoDanBulletLogic receives the target and steers the
			// missile itself.
			obj_Bullet.GetComponent<DaoDanBulletLogic>().SetTatger(objTarget);
			m_bBulletMove=false;
		}
	}
	#endregion
	#region 冲锋枪
	//冲锋枪
	private void ChongFengBullet(GameObject objTarget){
		// Two phases. First it waits the 0.2 s base interval and spends one round. Then a burst
		// fires one bullet every 0.05 s (scaled the same way) until three are out, so one round
		// makes three bullets. bFire is set on every call, so the firing frames stay up for the
		// whole time.
		bFire=true;
		if(!bChongFengFire){
			fFireTime+=Time.deltaTime;
			float fFire=0.2f;
			if(RunGameDatas.F_FIRE_SPEED!=0){
				fFire-=fFire*RunGameDatas.F_FIRE_SPEED;
			}
			if(RunGameDatas.B_ITEM_FIRESPEED10){
				//射速	+10%
				fFire-=fFire*0.1f;
			}
			if(fFireTime>=fFire){
				RunGameDatas.N_WEAPON_BULLETS-=1;
				ClearUIWeapon();//移除界面
				// bChongFengFire marks an unfinished burst. Fire reads it to keep the machine gun
				// selected while that burst ends.
				bChongFengFire=true;
			}
		}else{
			// Holding fFireTime at zero during the burst makes the next burst wait the full
			// interval after this one ends.
			fFireTime=0;
			fChongFengTime+=Time.deltaTime;
			float fFire=0.05f;
			if(RunGameDatas.F_FIRE_SPEED!=0){
				fFire-=fFire*RunGameDatas.F_FIRE_SPEED;
			}
			if(RunGameDatas.B_ITEM_FIRESPEED10){
				//射速	+10%
				fFire-=fFire*0.1f;
			}
			if(fChongFengTime>=fFire){
				EffDanke(objTarget);
				nChongFengCount+=1;
				fChongFengTime=0;
				fFireSpriteTime=0;
				GameObject obj_Bullet=Instantiate(Resources.Load(RunGameDatas.STR_BULLET_PRE+RunGameDatas.STR_GAMEING_BULLET_NAME),new Vector3(obj_FirePos.transform.position.x,obj_FirePos.transform.position.y,obj_FirePos.transform.position.z),Quaternion.identity)as GameObject;
				
				m_cAudioManager.PlaySingleClip(obj_Bullet,false);
				float angle = Vector3.Angle(obj_Boat.transform.right, objTarget.transform.position - obj_Bullet.transform.position);
				Vector3 vec_cor = Vector3.Cross(obj_Boat.transform.right, objTarget.transform.position - obj_Bullet.transform.position);
	            if (vec_cor.y > 0 && vec_cor.z > 0 || vec_cor.y < 0 && vec_cor.z < 0 || vec_cor.y == 0 && vec_cor.z <0) 
					angle = -angle;
				obj_Bullet.transform.localEulerAngles = new Vector3(0, 0, angle);
				// The machine gun and the normal gun send their bullets off through
				// CommonClass.ITWMoveBy.
				m_cCommonclass.ITWMoveBy(obj_Bullet,30f,15,"OnTarger");
			}
			
			if(nChongFengCount>=3){
				//重置
				nChongFengCount=0;
				bChongFengFire=false;
				m_bBulletMove=false;
			}
		}
	}
	#endregion
	#region 普通攻击
	//普通子弹
	private void PuTongBullet(GameObject objTarget){
		// The normal gun never takes from N_WEAPON_BULLETS and never calls ClearUIWeapon, so its
		// ammo does not run out.
		fFireTime+=Time.deltaTime;
		float fFire=0.3f;
		if(RunGameDatas.F_FIRE_SPEED!=0){
			fFire-=fFire*RunGameDatas.F_FIRE_SPEED;
		}
		if(RunGameDatas.B_ITEM_FIRESPEED10){
			//射速	+10%
			fFire-=fFire*0.1f;
		}
		if(fFireTime>=fFire){
			EffDanke(objTarget);
			bFire=true;
			fFireTime=0;
			fFireSpriteTime=0;
			GameObject obj_Bullet=Instantiate(Resources.Load(RunGameDatas.STR_BULLET_PRE+RunGameDatas.STR_GAMEING_BULLET_NAME),new Vector3(obj_FirePos.transform.position.x,obj_FirePos.transform.position.y,obj_FirePos.transform.position.z),Quaternion.identity)as GameObject;
			
			m_cAudioManager.PlaySingleClip(obj_Bullet,false);
			
			m_bBulletMove=false;
			float angle = Vector3.Angle(obj_Boat.transform.right, objTarget.transform.position - obj_Bullet.transform.position);
			Vector3 vec_cor = Vector3.Cross(obj_Boat.transform.right, objTarget.transform.position - obj_Bullet.transform.position);
            if (vec_cor.y > 0 && vec_cor.z > 0 || vec_cor.y < 0 && vec_cor.z < 0 || vec_cor.y == 0 && vec_cor.z <0) 
				angle = -angle;

			obj_Bullet.transform.localEulerAngles = new Vector3(0, 0, angle);
			m_cCommonclass.ITWMoveBy(obj_Bullet,30f,15,"OnTarger");
		}
	}
	#endregion
	#region 移除界面图标 				
	private void ClearUIWeapon(){
		// Only once ammo hits zero does it destroy every child of the ui_weaponmask object.
		if(RunGameDatas.N_WEAPON_BULLETS<=0){
			GameObject obj_item=GameObject.Find("ui_weaponmask");
			foreach(Transform m_item in obj_item.transform){
				if(m_item!=null){
					Destroy(m_item.gameObject);
				}
			}
		}
	}
	#endregion
	#endregion
	
	#region 护盾
	//检查角色身上是否有护盾道具
	public void ShowShieldEff(){
		// Calls ShowItemShieldEff after 3 seconds. It only does anything if B_ITEM_HUDUN is set at
		// that time.
		Invoke("ShowItemShieldEff",3);
	}
	
	private void ShowItemShieldEff(){
		if(RunGameDatas.B_ITEM_HUDUN){
			//护盾特效
			obj_DunEff=Instantiate(Resources.Load("Prefabs/preEffects/Eff_HeroDun"),transform.position,Quaternion.identity)as GameObject;
			// The shield effect is parented to the hero and placed at its origin, so it follows
			// the hero. HeroIsHit treats a non-null obj_DunEff as "shield active".
			obj_DunEff.transform.parent=transform;
			obj_DunEff.transform.localPosition=new Vector3(0,0,0);
		}
	}
	
	/// <summary>
	/// Called once a second by InvokeRepeating from HeroIsHit. Each call adds one second, and the
	/// label shows whole seconds left. Example: with F_BOAT_HUDUNCREATETIME at 10 it shows 10, 9 …
	/// 1. On the eleventh call it hides the label, resets, asks for the shield and stops repeating.
	/// While the game is paused it returns without adding time, which holds the countdown. Any
	/// exception, such as a missing UI object, is swallowed.
	/// </summary>
	private void CheckInvoShowBoatDun(){
		if(RunGameDatas.B_GAMESTOP){
			return;
		}
		try{
			RunGameDatas.OBJ_UI_HUDUN.GetComponentInChildren<UILabel>().text=((int)(RunGameDatas.F_BOAT_HUDUNCREATETIME-fCreateBoatHudunTime)).ToString();
			if(fCreateBoatHudunTime>=RunGameDatas.F_BOAT_HUDUNCREATETIME){
				RunGameDatas.OBJ_UI_HUDUN.GetComponentInChildren<UILabel>().alpha=0;
				//重置
				fCreateBoatHudunTime=0;
				//显示护盾
				ShowBoatBDShield();
				CancelInvoke("CheckInvoShowBoatDun");	
				return;
			}
			fCreateBoatHudunTime+=1;
		}catch(System.Exception){}
	}
	
	private void ShowBoatShile(){
		// Does nothing if a shield effect already exists, so two shields are never spawned. It
		// starts the boat shield with one point of shield health.
		if(RunGameDatas.B_BOAT_HUDUN && obj_DunEff==null){
			//飞机超级护盾
			RunGameDatas.OBJ_UI_HUDUN.SetActive(true);
			RunGameDatas.B_ISHUDUN=true;
			
			RunGameDatas.N_HUDUN_HEALT=1;
			//护盾特效
			obj_DunEff=Instantiate(Resources.Load("Prefabs/preEffects/Eff_HeroDun"),transform.position,Quaternion.identity)as GameObject;
			obj_DunEff.transform.parent=transform;
			obj_DunEff.transform.localPosition=new Vector3(0,0,0);
			
			GameObject.Find("guangquan").GetComponent<ParticleSystem>().Clear();
			GameObject.Find("xuanzhuan").GetComponent<ParticleSystem>().Clear();
			GameObject.Find("guangquan").GetComponent<ParticleSystem>().startColor=new Color(255,0,0);
			GameObject.Find("xuanzhuan").GetComponent<ParticleSystem>().startColor=new Color(255,0,0,0.5f);
			GameObject.Find("guangquan").GetComponent<ParticleSystem>().Play();
			GameObject.Find("xuanzhuan").GetComponent<ParticleSystem>().Play();
			
			RunGameDatas.OBJ_UI_HUDUN.GetComponent<UIAlpha>().bIsCansee=false;
			RunGameDatas.OBJ_UI_HUDUN.GetComponent<UIAlpha>().bIsShow=true;
		}
	}
	
	public void ShowBoatBDShield(){
		// The boat shield appears 3 seconds after this is called.
		Invoke("ShowBoatShile",3);
	}
	//英雄是否受到伤害
	public void HeroIsHit(){
		//是否有护盾
		if(obj_DunEff!=null){
			// Reads N_HUDUN_HEALT without changing it and recolors the shield particles to match:
			// orange at 2, red at 1. At zero or below it plays the breaking effect and removes the
			// shield.
			if(RunGameDatas.N_HUDUN_HEALT==2){
				GameObject.Find("guangquan").GetComponent<ParticleSystem>().Clear();
				GameObject.Find("xuanzhuan").GetComponent<ParticleSystem>().Clear();
				GameObject.Find("guangquan").GetComponent<ParticleSystem>().startColor=new Color(255,100,0);
				GameObject.Find("xuanzhuan").GetComponent<ParticleSystem>().startColor=new Color(255,100,0,0.5f);
				GameObject.Find("xuanzhuan").GetComponent<ParticleSystem>().Play();
				GameObject.Find("guangquan").GetComponent<ParticleSystem>().Play();
			}
			if(RunGameDatas.N_HUDUN_HEALT==1){
				GameObject.Find("guangquan").GetComponent<ParticleSystem>().Clear();
				GameObject.Find("xuanzhuan").GetComponent<ParticleSystem>().Clear();
				GameObject.Find("guangquan").GetComponent<ParticleSystem>().startColor=new Color(255,0,0);
				GameObject.Find("xuanzhuan").GetComponent<ParticleSystem>().startColor=new Color(255,0,0,0.5f);
				GameObject.Find("xuanzhuan").GetComponent<ParticleSystem>().Play();
				GameObject.Find("guangquan").GetComponent<ParticleSystem>().Play();
				RunGameDatas.OBJ_UI_HUDUN.GetComponent<UIAlpha>().bIsShow=true;
			}
			if(RunGameDatas.N_HUDUN_HEALT<=0){
				GameObject objHdDelte=Instantiate(Resources.Load("Prefabs/preEffects/Eff_HeroDun1"))as GameObject;
				objHdDelte.transform.parent=transform;
				objHdDelte.transform.localPosition=new Vector3(0,0,0);
				Destroy(obj_DunEff);
				RunGameDatas.B_ISHUDUN=false;
				
				//显示UI 船护盾创建时间
				if(RunGameDatas.B_BOAT_HUDUN){
					RunGameDatas.OBJ_UI_HUDUN.GetComponentInChildren<UILabel>().alpha=1;
					// Starts the once-a-second countdown to rebuild the shield, but only for the
					// boat shield.
					InvokeRepeating("CheckInvoShowBoatDun",0,1);
				}
			}
		}else{
			//英雄变色
			if(RunGameDatas.N_HERO_HEALT<=3){
				bIsHit=true;
				bIsShowHitEff=true;
			}
		}

	}
	
	#endregion
	
	#region 特效
	//子弹开火特效
	//打哪打出特效
	private void EffDanke(GameObject objTarget){
		// The muzzle effect goes at the fire point's x and y and the target's z.
		Instantiate(Resources.Load("Prefabs/preEffects/Eff_HeroDanKe"),new Vector3(obj_FirePos.transform.position.x,obj_FirePos.transform.position.y,objTarget.transform.position.z),Quaternion.identity);
	}
	//英雄死亡
	private void EffDead(GameObject objTarget){
		//死亡特效
		GameObject obj_Dead=Instantiate(Resources.Load("Prefabs/preEffects/Eff_HeroDead"))as GameObject;
		obj_Dead.transform.parent=obj_Boat.transform;
		obj_Dead.transform.localPosition=new Vector3(0,0,0);
		//震动
		iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.1f,0.1f,0f), 0.3f);
	}
	//英雄重生
	private void EffReLive(GameObject objTarget){
		GameObject obj_Relive=Instantiate(Resources.Load("Prefabs/preEffects/Eff_HeroReLife"),new Vector3(transform.position.x,transform.position.y,objTarget.transform.position.z),Quaternion.identity)as GameObject;
		m_cAudioManager.PlaySingleClip(obj_Relive,false);
		//震动
		iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.1f,0.1f,0f), 0.1f);
	}
	#endregion
	
	#region 英雄重生
	//继续游戏
	public void HeroSpriteRelive(){
		// Sets health to zero on every tagged enemy through each of the three enemy script types.
		// An object without one of them throws on the assignment, and that exception is caught and
		// ignored.
		foreach(GameObject item in GameObject.FindGameObjectsWithTag("Enemy")){
			try{
				item.GetComponent<FlyEnemyLogic>().nHealt=0;
			}catch(System.Exception){}
			try{
				item.GetComponent<PlaneEnemyLogic>().nHealt=0;
			}catch(System.Exception){}
			try{
				item.GetComponent<WaterupEnemyLogic>().nHealt=0;
			}catch(System.Exception){}
		}
		// Enemy bullets with EnemyMineLogic get their health set to zero. Any other object with
		// this tag is destroyed.
		foreach(GameObject item in GameObject.FindGameObjectsWithTag("EnemyBullet")){
			try{
				item.GetComponent<EnemyMineLogic>().nHealt=0;
			}catch(System.Exception){
				Destroy(item);
			}
		}
		//Eff
		EffReLive(gameObject);
		//英雄坐起来
		GetComponent<SpriteRenderer>().sprite=sprHeroRotate[10];
		try{
			anm_BoatState.enabled=true;
		}catch(System.Exception){}
		//Boat 恢复
		obj_Boat.GetComponentInChildren<SpriteRenderer>().sprite=sprBoat[1];
	}

	#endregion
}

//水下碰撞点检测
public class JumpInwaterCheck : MonoBehaviour {
	/// <summary>
	/// Filled in lazily by Update, because the boat may not be findable when Start runs.
	/// </summary>
	private BoatControllor m_cBoatCol;
	#region 初始化
	void Start () {
	}
	#endregion
	#region 逻辑
	void Update () {
		
		if(RunGameDatas.B_GAMESTOP){
			return;
		}
		
		if(m_cBoatCol==null){
			// Keeps searching each frame, except while the game is paused, until the boat's
			// controller is found. Until then OnTriggerEnter ignores all contacts.
			m_cBoatCol=GameObject.Find("Boat_"+RunGameDatas.STR_BOAT_INDEX).GetComponent<BoatControllor>();
		}
	}
	#endregion
	
	#region 标碰撞
	void OnTriggerEnter(Collider other) {
		// Acts only when an object named obj_Boat enters after a jump. It marks the boat as out of
		// the water, no longer jumping, grounded and walking. That lets HeroLogic fire again,
		// since HeroLogic will not fire while m_bIsInWater is set.
		if(other.name=="obj_Boat" && m_cBoatCol!=null && m_cBoatCol.m_bIsJumped){
			//在水面上 碰撞结束
			m_cBoatCol.m_bIsInWater=false;
			m_cBoatCol.m_bIsJumped=false;
			m_cBoatCol.m_bIsGound=true;
			m_cBoatCol.str_MoveState="walk";
		}
	}
	#endregion
	
}
