/*
 * Drives one human enemy through a repeating timed cycle: run to a random waypoint, crouch and
 * reload while firing, chase the player, strafe in an arc, then hold position before the cycle
 * restarts. Update compares the running theEnemyTime against a chain of deadlines (findOtherTime,
 * crouchTime, findPlayerTime, jumpTime, standTime). Each deadline after findOtherTime is set on
 * the first frame of the phase before it, so the phases must run in that order. Damage goes
 * through ApplyDamage to Die, which scores the kill and may call LevelUp to record map progress.
 */
using UnityEngine;

public class EnemyPerson : MonoBehaviour 
{
	[HideInInspector]
	public static int enemyNumNow = 0;
	
	private int fullLife = 100;
	private float life = 100;
	public LayerMask blocksVision;
	/// <summary>
	/// Full cone width in degrees. CanSeeTarget accepts only targets within half of it on either
	/// side of the forward direction.
	/// </summary>
	private float viewAngle = 35; 
	private float viewRange = 25; 
	private int rotateDistance = 30;
	private int fireDistance = 15;
	private int findPlayerStopDis = 8;
	private int findOtherStopDis = 1;
	
	private float setDesTime = 0.5f;
	/// <summary>
	/// Starts at the refresh interval, so the first chase frame already pushes past it and
	/// re-targets the player.
	/// </summary>
	private float setDesTimeElapse = 0.5f;
	private float findOtherSetDesTimeElapse = 9.1f;
	private float setDesTime1 = 9;
	
	/// <summary>
	/// Scales stats by wave: waves below 4 use 0.6, 4 to 7 use 0.8, 31 to 42 use 1, above 42 use
	/// 1.2, and 8 to 30 keep 0.9. Example for wave 5 (factor 0.8): hit percentage
	/// (25+3.25)*0.8=22.6, which truncates to 22; damage 5+4=9; fullLife 70; viewRange 40*0.8=32;
	/// viewAngle 32. At wave 31 the angle would be 66, so the cap clamps it to 50.
	/// </summary>
	public void SetEnemy(int wave)
	{
		float difficultyAmt = 0.9f;
		if(wave < 4)
		   difficultyAmt = 0.6f;
		else if(wave > 3 && wave < 8)
			difficultyAmt = 0.8f;
		else if(wave > 30 && wave < 43)
			difficultyAmt = 1;
		else if(wave > 42)
			difficultyAmt = 1.2f;
		
		gameObject.BroadcastMessage("SetHitPercentage",(int)((25 + wave * 0.65f) * difficultyAmt),SendMessageOptions.DontRequireReceiver);
		gameObject.BroadcastMessage("SetDamage",(int)(5+ wave  * difficultyAmt),SendMessageOptions.DontRequireReceiver);
		fullLife = 60 + wave * 2;
		gameObject.BroadcastMessage("SetLife",fullLife,SendMessageOptions.DontRequireReceiver);
		viewRange = (int)((30 + wave * 2) * difficultyAmt); 
		viewAngle = (int)((35 + wave )* difficultyAmt); 
		if(viewAngle > 50)
			viewAngle = 50;
	}

	void Start ()
	{
		enemyNumNow++;
		mTransform = gameObject.transform;
		// Distance, aiming and line-of-sight checks all use the player's child named theTarget,
		// not the player root.
		thePlayerTransform = GameObject.FindGameObjectWithTag("Player").transform.FindChild("theTarget").transform;
		theTarget1Transfrom = thePlayerTransform;
		mAgent = mTransform.GetComponent<NavMeshAgent>();
		mAnimator = GetComponent<Animator>();
		theLevel = GameObject.FindGameObjectWithTag("Level").GetComponent<Level>();
		theLifeBarPosTransform = mTransform.FindChild("LifeBarPos").transform;
		// At least one WayPoint-tagged object must exist, because SetTheOther indexes this array.
		theOthers = GameObject.FindGameObjectsWithTag("WayPoint");
		SetTheOther();
		mAgent.SetDestination(theOther.position);
		dis = Vector3.Distance(mTransform.position,thePlayerTransform.position);
		// Integer Random.Range excludes its upper bound, so the first waypoint phase lasts 4 to 7
		// seconds.
		findOtherTime = Random.Range(4,8);
		nowLevel = MyDefine.nowLevel;
		mapID = MyDefine.mapID;
		// SetEnemy must run before the next line, because it sets fullLife, which seeds life.
		SetEnemy(nowLevel);
		life = fullLife;
		gameObject.GetComponent<AudioSource>().volume = MyDefine.volumn;
	}
	
	private Transform mTransform;
	private Transform thePlayerTransform;
	private Transform theTarget1Transfrom;
	private NavMeshAgent mAgent;
	private Animator mAnimator;
	private AnimatorStateInfo stateInfo;
	
	public Transform theFirePositionTransform;
	private float theFireTime = 0;
	private float findOtherTime;
	private float crouchTime;
	private float findPlayerTime;
	private float jumpTime;
	private float jumpTimeDelay;
	private float standTime;
	private float standCrouchTime;
	private float temp;
	private float dis;
	private float theEnemyTime = 0;
	private bool bStandFirst = true;
	private bool bFindFirst = true;
	private bool bFindTheOtherFirst = true;
	private bool bCrouchFirst = true;
	private bool bJumpFirst = true;
	private bool standCrouchFirst = true;
	private bool standCrouchLast = true;
	
	private float standTimeDelay = 5;

	private GameObject[] theOthers;
	private Transform theOther;
	
	private int nowLevel;
	private int mapID;

	
	void Update()
	{
		stateInfo = mAnimator.GetCurrentAnimatorStateInfo(0);
		if(shootOn)
			shootOn = false;
		
		// Once dead, the only work left is clearing each death bool after its animator state has
		// been entered. Everything else is skipped.
		if(isDie)
		{
			if(stateInfo.nameHash == Animator.StringToHash("Base Layer.leftDie")) 
			{
				mAnimator.SetBool("leftDie",false);
			}
			
			if(stateInfo.nameHash == Animator.StringToHash("Base Layer.backDie")) 
			{
				mAnimator.SetBool("backDie",false);
			}
			
			if(stateInfo.nameHash == Animator.StringToHash("Base Layer.rightDie")) 
			{
				mAnimator.SetBool("rightDie",false);
			}
			return;
		}
			
        if(life <= 0 || MyDefine.isStoped)
			return;
		
		theEnemyTime += Time.deltaTime;
		
		// The cooldown stops counting at OneShootTime, so theFireTime >= OneShootTime means a shot
		// is ready.
		if(theFireTime < OneShootTime)
			theFireTime += Time.deltaTime;
		

		


		setDesTimeElapse += Time.deltaTime;
		findOtherSetDesTimeElapse+= Time.deltaTime;
		mAnimator.SetFloat("speed",mAgent.desiredVelocity.magnitude);
		
		dis = Vector3.Distance(mTransform.position,thePlayerTransform.position);
		// The agent runs at 8 when farther than 20 units from the player and moves at 4 when
		// closer.
		if(dis > 20)
			mAgent.speed = 8f;
		else
			mAgent.speed = 4f;
		// Phase 1 sets the waypoint once, then waits out the timer. This class does not end the
		// phase early on arrival.
		if(theEnemyTime < findOtherTime)
		{
			


			if(bFindTheOtherFirst)
			{
				mAgent.SetDestination(theOther.position);
				mAgent.stoppingDistance = findOtherStopDis;
				bFindTheOtherFirst = false;
				mAnimator.SetFloat("speed",0.4f);
				mAnimator.Play(Animator.StringToHash("Base Layer.run"));
				// Range(5,8) yields 5, 6 or 7, so the crouch phase lasts that many seconds after
				// findOtherTime.
				crouchTime = findOtherTime + Random.Range(5,8);
			}
			else
				{

				}
		}
		else if(theEnemyTime < crouchTime)
			{
			if(bCrouchFirst)
			{
				mAgent.ResetPath();
				mAnimator.SetBool("isCrouch",true);
				mAnimator.SetBool("isReload",true);
				bCrouchFirst = false;
				findPlayerTime = crouchTime + 100;
			}
			else
			{
				if(dis < rotateDistance)
				{

					RotateTo();
				}
				if(dis < fireDistance)
				{
					AimAt();
					if(theFireTime >= OneShootTime)
						{
							Shoot();
							theFireTime = 0;
						}

				}
			}
		}
		else if(theEnemyTime < findPlayerTime)
		{
			
			// Re-targets the moving player at most every setDesTime (0.5 s) instead of every
			// frame.
			if(setDesTimeElapse > setDesTime)
			{
				mAgent.SetDestination(thePlayerTransform.position);
				setDesTimeElapse = 0;
			}
			
			if(bFindFirst)
			{
				mAgent.stoppingDistance = findPlayerStopDis;
								mAnimator.SetBool("isCrouch",false);
				mAnimator.SetFloat("speed",0.4f);
				mAnimator.Play(Animator.StringToHash("Base Layer.run"));
				bFindFirst = false;
				// This gives 0.5 to 2 seconds of strafing. After halving, jumpTimeDelay is the
				// length of each of its two turning halves.
				jumpTimeDelay = Random.Range(1,5) * 0.5f;
				jumpTime = findPlayerTime + jumpTimeDelay;
				jumpTimeDelay/=2;
			}
			else
			{
				// On reaching the player, theEnemyTime jumps to findPlayerTime, so the next frame
				// enters the strafing phase.
				if(dis <= (mAgent.stoppingDistance + 1))
				{
					theEnemyTime = findPlayerTime;
				}
				if(dis < rotateDistance)
				{

					RotateTo();
				}
				if(dis < fireDistance)
				{
					AimAt();
					if(theFireTime >= OneShootTime)
				{
					Shoot();

							
							theFireTime = 0;
						}
				}
				else{
				}
				
			}
		}
		else if(theEnemyTime < jumpTime)
		{
			mAnimator.SetFloat("speed",0.4f);
			mAnimator.Play(Animator.StringToHash("Base Layer.run"));
			if(bJumpFirst)
			{
				bJumpFirst = false;
				// Holds position for 5 seconds after strafing, crouched for the first 2.5 and
				// standing for the rest.
				standTime = jumpTime + standTimeDelay;
				standCrouchTime = jumpTime + standTimeDelay * 0.5f;				
			}
			else if(theEnemyTime < jumpTime - jumpTimeDelay)
			{
				mTransform.Rotate(0,120f * Time.deltaTime,0);
				mTransform.Translate(Vector3.forward * 5f * Time.deltaTime);
			}
			else
			{
				mTransform.Rotate(0,-120f * Time.deltaTime,0);
				mTransform.Translate(Vector3.forward * 6f * Time.deltaTime);
			}
		}
		else if(theEnemyTime < standTime)
		{
			if(bStandFirst)
			{
				bStandFirst = false;
				mAgent.ResetPath();
				mAnimator.SetBool("isReload",true);
			}
			else
			{
				if(theEnemyTime < standCrouchTime)
				{
					if(standCrouchFirst)
					{
						mAnimator.SetBool("isCrouch",true);
						standCrouchFirst = false; 
					}
					else
					{
					}
				}
				else
				{
					if(standCrouchLast)
					{
						standCrouchLast = false;
						
						mAnimator.SetBool("isCrouch",false);
					}
					else
					{}
				}
				
				if(dis < rotateDistance)
				{

		
					RotateTo();
				}
				if(dis < fireDistance)
				{
					AimAt();
				
					if(theFireTime >= OneShootTime)
					{
						// In this phase a shot starts only from the stand_idle or crouch_idle
						// animator state. The cooldown is reset whenever that state check passes,
						// whether or not Shoot finds the target visible.
						if(stateInfo.IsName("Base Layer.stand_idle") || stateInfo.IsName("Base Layer.crouch_idle"))
						{
							if(theFireTime >= OneShootTime)
							{
								Shoot();
								
								theFireTime = 0;
							}
							theFireTime = 0;

						}

					}
				}
			}
		}
		else if(theEnemyTime > standTime)

		{
			
			// Restarts the cycle: every first-frame flag is re-armed, a new waypoint is chosen,
			// and the next waypoint phase lasts 3 to 5 seconds.
			theEnemyTime = 0;
			bStandFirst = true;
			bFindFirst = true;
			bCrouchFirst = true;
			bFindTheOtherFirst = true;
			bJumpFirst = true;
			standCrouchFirst = true;
			standCrouchLast = true;
			findOtherTime = Random.Range(3,6);
			mAnimator.SetBool("isReload",false);
			SetTheOther();
			
		}
	}


	public void CloseReload()
	{
		mAnimator.SetBool("isReload",false);
	}

	
	public void StopShoot()
	{
		mAnimator.SetBool("shoot",false);
	}
	

	
	private void SetTheOther()
	{
		theOther = theOthers[Random.Range(0,theOthers.Length)].transform;
	}



	/// <summary>
	/// Delivers the actual hit. The visibility check is repeated here, so a target that moved out
	/// of view since Shoot began is not attacked.
	/// </summary>
	public void ShootTrue()
	{

		if(CanSeeTarget())
		{
			SendMessage("Attack",true);
			gameObject.audio.PlayOneShot(shootSound);
			shootEffect.GetComponent<EnemyGunEffect>().OneShow();
		}

	}
	
	public void ShootFalse()
	{


	}
	
	/// <summary>
	/// Only starts the shoot animation, and only if the target is visible. Damage is applied later,
	/// through ShootTrue.
	/// </summary>
	private void Shoot()
	{
		if(CanSeeTarget())
		{
			mAnimator.SetBool("shoot",true);
			shootOn = true;
		}
	}
	
	private void AimAt()
	{


	}

	/// <summary>
	/// Measures the angle on the XZ plane, so height differences are ignored. It uses the dis value
	/// cached by the latest Update. Example: with a viewAngle of 32, the target must lie within 16°
	/// of forward, nearer than viewRange, with no blocksVision collider on the line.
	/// </summary>
	private bool CanSeeTarget()
	{
		bool temp = false;
		Vector2 vec1 = new Vector2(theTarget1Transfrom.position.x - mTransform.position.x,theTarget1Transfrom.position.z - mTransform.position.z);
		Vector2 vec2 = new Vector2(mTransform.forward.x,mTransform.forward.z);
		float angle = Vector2.Angle(vec1,vec2);
		if(dis < viewRange &&
		   Mathf.Abs(angle) < (viewAngle / 2) && !Physics.Linecast(mTransform.position, thePlayerTransform.position, blocksVision))
		{
			temp = true;
		}
		return temp;
	}


	public int mRotSpeed = 90;
	private float OneShootTime = 1;
	/// <summary>
	/// LookAt is used only to read the target yaw. The old yaw is then restored with pitch and roll
	/// zeroed, and the body turns at most mRotSpeed*deltaTime degrees per frame (90°/s at 60 fps is
	/// 1.5° per frame). Within 0.1° the old yaw is kept.
	/// </summary>
	private void RotateTo()
	{
		Vector3 vec1 = mTransform.eulerAngles;
		mTransform.LookAt(thePlayerTransform);
		
		float targetAngle = mTransform.eulerAngles.y;
		
		float speed = mRotSpeed * Time.deltaTime;
		if((vec1.y - targetAngle) < 0.1 && 
		   (vec1.y - targetAngle) > -0.1)
		{
			mTransform.eulerAngles = new Vector3(0,vec1.y,0);
			return;
		}
		float newAngle = Mathf.MoveTowardsAngle(vec1.y,targetAngle,speed);
		mTransform.eulerAngles = new Vector3(0,newAngle,0);
	}

	[HideInInspector]
	public static int headShooteNum = 0;
	[HideInInspector]
	public static int killNum = 0;
	private Level theLevel;
	private bool shootOn;
	private Transform theLifeBarPosTransform;
	public void ApplyDamage (float damage)
	{
		// Returning early once life is at zero or below makes Die run only once, even if more hits
		// arrive.
		if(life <= 0)
			return;
		
		life-= damage;

		if (hitSound)
		{
			gameObject.audio.PlayOneShot(hitSound);
		}
		// Passes the remaining fraction and the lost fraction. Example: fullLife 70, life 70,
		// damage 20 gives 50/70≈0.71 and 20/70≈0.29.
		theLevel.SetEnemyLifeBar(life / fullLife ,damage / fullLife,theLifeBarPosTransform);
		if (life <= 0)
			Die(damage);
	}
	
	/// <summary>
	/// Walks the destination hierarchy and matches each child to the source child of the same name,
	/// copying world position and rotation. A child with no match keeps its instantiated pose, and
	/// its subtree is skipped.
	/// </summary>
	static void CopyTransformsRecurse (Transform src, Transform dst)
	{
		dst.position = src.position;
		dst.rotation = src.rotation;
		foreach (Transform child in dst)
		{
			// Match the transform with the same name
			var curSrc = src.Find(child.name);
			if (curSrc)
				CopyTransformsRecurse(curSrc, child);
		}
	}
	
	// body to remove
	public Transform deadReplacement;
	public bool removeBody = false;
	private void Die (float damage)
	{
		killNum ++;
		// The delayed destroy leaves 10 seconds for the death animation when there is no
		// deadReplacement.
		Destroy(gameObject,10);
		
		isDie = true;
		mAgent.ResetPath();
		if (dieSound)
			AudioSource.PlayClipAtPoint(dieSound, transform.position);
		
		int temp = Random.Range(0,3);
		
		if(temp == 0)
		{
			mAnimator.SetBool("rightDie",true);
		}
		else if(temp == 1)
		{
			mAnimator.SetBool("leftDie",true);
		}
		else
		{
			mAnimator.SetBool("backDie",true);
		}

		// Damage above 1000 counts as a headshot, worth 150 points with the l3 label instead of
		// 100 with l1.
		if(damage > 1000)
		{
			headShooteNum ++;
			Level.theLevel.AddScore(150);
			ShowScore("l3");
		}
		else
		{
			Level.theLevel.AddScore(100);
			ShowScore("l1");
		}
		
		// The replacement takes this enemy's pose and the original is destroyed at once.
		// RemoveBody starts only when removeBody is set and the component exists.
		if (deadReplacement)
		{
			Transform dead = (Transform)Instantiate(deadReplacement, transform.position, transform.rotation);
			CopyTransformsRecurse(transform, dead);
			if(dead.GetComponent<RemoveBody>() && removeBody)
			{
				dead.GetComponent<RemoveBody>().StartTime(15);
			}
			else
			{}
			Destroy(transform.gameObject);	
		}
		enemyNumNow--;
		// The level is cleared only when all three enemy counters are at or below zero and the
		// Level reports every enemy has appeared.
		if(enemyNumNow <= 0 && EnemyRobot.enemyNumNow <= 0 && ZombieCanWalk.enemyNumNow <= 0 && Level.theLevel.isEnemyAllAppear)
		{
			LevelUp();
		}
	}
	
	/// <summary>
	/// Setting MyDefine.isStoped makes every Update here return early. Progress for maps 1 to 3
	/// advances only when the stored value (default 1) equals the current level and the level is
	/// below 45. Example: stored 5 with level 5 becomes 6, level 3 changes nothing, level 45 stays.
	/// </summary>
	private void LevelUp()
	{
				MyDefine.isStoped = true;
				
			Debug.Log(mapID + "mapid");
				
				if(mapID == 1)
				{
				if(PlayerPrefs.GetInt("blockIDMap1",1) == nowLevel && nowLevel < 45)
					{
									PlayerPrefs.SetInt("blockIDMap1",nowLevel + 1);
					}
			Debug.Log("level add one");
				}
				else if(mapID == 2)
				{
						if(PlayerPrefs.GetInt("blockIDMap2",1) == nowLevel && nowLevel < 45)
					{
								PlayerPrefs.SetInt("blockIDMap2",nowLevel + 1);
					}
			
				}
				else if(mapID == 3)
				{
					if(PlayerPrefs.GetInt("blockIDMap3",1) == nowLevel&& nowLevel < 45)
					{
								PlayerPrefs.SetInt("blockIDMap3",nowLevel + 1);
					}
			
				}

				Level.theLevel.isLevelUp = true;
	}
	
	private void ShowScore(string name)
	{
		ScoreLabel.theScoreLabel.Show(mTransform.position + new Vector3(0,1,0),name);
	}
	public AudioClip dieSound;
	public AudioClip hitSound;
	public GameObject shootEffect;
	bool isDie = false;
	public AudioClip shootSound;
}
