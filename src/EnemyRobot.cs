/*
 * Runs one robot enemy through the same timed phase cycle as EnemyPerson, using legacy Animation
 * clips instead of an Animator. Start configures the clips and applies wave-scaled stats before
 * copying fullLife into life. Update advances theEnemyTime through the deadlines findOtherTime,
 * crouchTime, findPlayerTime, jumpTime and standTime, each later one being set on the first frame
 * of the previous phase. Damage goes through ApplyDamage to Die, which scores the kill, swaps in a
 * replacement body and may call LevelUp.
 */
using UnityEngine;

public class EnemyRobot : MonoBehaviour {
	/// <summary>
	/// Live robot count shared by all instances. It rises in Start and falls in Die, and
	/// EnemyPerson.Die reads it too.
	/// </summary>
	[HideInInspector]
	public static int enemyNumNow = 0;
	
	private int fullLife = 100;
	private float life;
	public LayerMask blocksVision;
	private float viewAngle = 35; 
	private float viewRange = 25; 
	private int rotateDistance = 30;
	private int fireDistance = 15;
	private int findPlayerStopDis = 8;
	private int findOtherStopDis = 1;
	
	private float setDesTime = 0.5f;
	private float setDesTimeElapse = 0.5f;
	
	/// <summary>
	/// Uses the same wave factors as EnemyPerson but with tougher base values. Example for wave 2
	/// (factor 0.6): hit percentage 26.3*0.6=15.78, which truncates to 15; damage 1.2+10, which
	/// truncates to 11; fullLife 74; viewRange 34*0.6=20.4, which becomes 20; viewAngle
	/// 37*0.6=22.2, which becomes 22.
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
		gameObject.BroadcastMessage("SetDamage",(int)(wave  * difficultyAmt + 10),SendMessageOptions.DontRequireReceiver);
		fullLife = 70 + wave * 2;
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
		thePlayerTransform = GameObject.FindGameObjectWithTag("Player").transform.FindChild("theTarget").transform;
		theTarget1Transfrom = thePlayerTransform;
		mAgent = mTransform.GetComponent<NavMeshAgent>();
		mAnimation = GetComponent<Animation>();
		theLevel = GameObject.FindGameObjectWithTag("Level").GetComponent<Level>();
		theLifeBarPosTransform = mTransform.FindChild("LifeBarPos").transform;
		theOthers = GameObject.FindGameObjectsWithTag("WayPoint");
		
		// Clips loop by default, but shoot plays once. Movement clips go on layer -1, so shoot on
		// the default layer 0 takes precedence over them. Run plays at triple speed.
		mAnimation.wrapMode =  WrapMode.Loop;
		
		mAnimation["shoot"].wrapMode = WrapMode.Once;
		mAnimation["walk"].layer = -1;
		mAnimation["idle"].layer = -1;
		mAnimation["run"].layer = -1;
		mAnimation["walk"].speed = 1.0f;
		mAnimation["run"].speed = 3.0f;
		// Stops any auto-played clip, so nothing animates until Update picks one.
		mAnimation.Stop();
		
		SetTheOther();
		mAgent.SetDestination(theOther.position);
		dis = Vector3.Distance(mTransform.position,thePlayerTransform.position);
		findOtherTime = Random.Range(4,8);
		nowLevel = MyDefine.nowLevel;
		mapID = MyDefine.mapID;
		SetEnemy(nowLevel);
		life = fullLife;
		gameObject.GetComponent<AudioSource>().volume = MyDefine.volumn;
	}
	
	private Transform mTransform;
	private Transform thePlayerTransform;
	private Transform theTarget1Transfrom;
	private NavMeshAgent mAgent;
	private Animation mAnimation;
	
	public Transform theFirePositionTransform;
	public float OneShootTime = 1;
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
	public int mRotSpeed = 90;
	
	private GameObject[] theOthers;
	private Transform theOther;
	
	private int nowLevel;
	private int mapID;
	
	
	void Update()
	{
		// The death check relies on life: Die leaves it at zero or below, which halts all
		// behaviour.
		if(life <= 0 || MyDefine.isStoped)
			return;
		
		theEnemyTime += Time.deltaTime;
		
		if(theFireTime < OneShootTime)
			theFireTime += Time.deltaTime;
		
		setDesTimeElapse += Time.deltaTime;
		
		dis = Vector3.Distance(mTransform.position,thePlayerTransform.position);
		if(dis > 20)
			mAgent.speed = 8f;
		else
		mAgent.speed = 4f;
		if(theEnemyTime < findOtherTime)
		{
			

			if(bFindTheOtherFirst)
			{
				mAgent.SetDestination(theOther.position);
				mAgent.stoppingDistance = findOtherStopDis;
				bFindTheOtherFirst = false;
				mAnimation.CrossFade("run");
				// Range(3,8) yields 3 to 7 seconds of idling after the waypoint phase.
				crouchTime = findOtherTime + Random.Range(3,8);
			}
			else
			{
				// Arriving within stoppingDistance+1 of the waypoint ends the waypoint phase early
				// by jumping to findOtherTime.
				if(Vector3.Distance(mTransform.position,theOther.position) <= (mAgent.stoppingDistance + 1))
				{
					theEnemyTime = findOtherTime;
				}
			}
		}
		else if(theEnemyTime < crouchTime)
		{
			if(bCrouchFirst)
			{
				mAgent.ResetPath();
				mAnimation.CrossFade("idle");
				bCrouchFirst = false;
				// The chase may last up to 30 seconds. It ends sooner when the player is reached.
				findPlayerTime = crouchTime + 30;
			}
			else
			{
				if(dis < rotateDistance)
				{
					mAnimation.CrossFade("walk");
					RotateTo();
				}
				if(dis < fireDistance)
				{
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
			
			if(setDesTimeElapse > setDesTime)
			{
				// Re-targeting also waits until walk or run has played past 30% of its normalized
				// time.
				if((mAnimation["walk"].normalizedTime > 0.3f) || (mAnimation["run"].normalizedTime > 0.3f))
				{
					mAgent.SetDestination(thePlayerTransform.position);
					setDesTimeElapse = 0;
				}
			}
			
			// Walks within 10 units of the player and runs otherwise.
			if(dis < 10)
			{
				mAnimation.Play("walk", PlayMode.StopSameLayer);
			}
			else
				mAnimation.Play("run", PlayMode.StopSameLayer);
			
			if(bFindFirst)
			{
				mAgent.stoppingDistance = findPlayerStopDis;
				bFindFirst = false;
				// Produces 0.5 to 2 seconds of strafing. After halving, jumpTimeDelay is the
				// length of each turning half.
				jumpTimeDelay = Random.Range(1,5) * 0.5f;
				jumpTime = findPlayerTime + jumpTimeDelay;
				jumpTimeDelay/=2;
			}
			else
			{
				if(dis <= (mAgent.stoppingDistance + 1))
				{
					theEnemyTime = findPlayerTime;
				}
				if(dis < rotateDistance)
				{
					mAnimation.CrossFade("walk");
					RotateTo();
				}
				if(dis < fireDistance)
				{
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
			if(bJumpFirst)
			{
				mAnimation.Play("run", PlayMode.StopSameLayer);
				bJumpFirst = false;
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
			// Holds position for standTimeDelay seconds, turning toward and firing at the player
			// when close enough, with no animation-state gate on firing.
			if(bStandFirst)
			{
				bStandFirst = false;
				mAgent.ResetPath();
				mAnimation.CrossFade("idle");
			}
			else
			{
				
				if(theEnemyTime < standCrouchTime)
				{
					if(standCrouchFirst)
					{
						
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
						
						
					}
					else
					{}
				}
				
				if(dis < rotateDistance)
				{
					mAnimation.CrossFade("walk");
					RotateTo();
				}
				if(dis < fireDistance)
				{
					if(theFireTime >= OneShootTime)
					{
						Shoot();
						theFireTime = 0;
					}
				}
			}
		}
		else if(theEnemyTime > standTime)
		{
			
			// Restarts the cycle with fresh flags, a new waypoint and a 3-to-5-second waypoint
			// phase.
			theEnemyTime = 0;
			bStandFirst = true;
			bFindFirst = true;
			bCrouchFirst = true;
			bFindTheOtherFirst = true;
			bJumpFirst = true;
			standCrouchFirst = true;
			standCrouchLast = true;
			findOtherTime = Random.Range(3,6);
			SetTheOther();
			
		}
	}
	
	/// <summary>
	/// Picks a uniformly random waypoint. Integer Range excludes the array length, so every index
	/// is valid.
	/// </summary>
	private void SetTheOther()
	{
		theOther = theOthers[Random.Range(0,theOthers.Length)].transform;
	}
	
	
	
	/// <summary>
	/// Applies the hit only if the target is still visible when this runs, so a shot started by
	/// Shoot can still miss.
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
	/// Only cross-fades into the one-shot shoot clip when the target is visible. Damage comes
	/// later, through ShootTrue.
	/// </summary>
	private void Shoot()
	{
		if(CanSeeTarget())
		{
			mAnimation.CrossFade("shoot");
			shootOn = true;
		}
	}
	
	private void AimAt()
	{
		
	}
	
	/// <summary>
	/// Same planar cone and line-of-sight test as EnemyPerson, using the dis cached by the latest
	/// Update.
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
	
	
	
	/// <summary>
	/// Reads the target yaw through LookAt, then restores the old yaw with pitch and roll zeroed.
	/// It turns by at most mRotSpeed*deltaTime degrees per frame.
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
			// Once facing within 0.1°, the walk clip started by the caller is replaced by idle.
			mAnimation.CrossFade("idle");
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
	private bool shootOn = false;
	private Transform theLifeBarPosTransform;
	/// <summary>
	/// Early return keeps Die to a single call. The life bar receives remaining and lost fractions
	/// of fullLife.
	/// </summary>
	public void ApplyDamage (float damage)
	{
		if(life <= 0)
			return;
		
		life-= damage;

		if (hitSound)
		{
			gameObject.audio.PlayOneShot(hitSound);
		}
		theLevel.SetEnemyLifeBar(life / fullLife ,damage / fullLife,theLifeBarPosTransform);
		if (life <= 0)
			Die(damage);
	}
	
	/// <summary>
	/// Copies world pose onto same-named children recursively. Children of dst with no same-named
	/// source child keep their instantiated pose.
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
	/// <summary>
	/// Scores first: damage above 1000 counts as a headshot for 150 points, otherwise 100.
	/// </summary>
	private void Die (float damage)
	{
		killNum ++;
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
		
		isDie = true;
		enemyNumNow--;
		if (dieSound)
			AudioSource.PlayClipAtPoint(dieSound, transform.position);
		// The robot object is destroyed here only when a deadReplacement is set.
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
		// Clears the level only when every enemy counter is at or below zero and the Level reports
		// all enemies have appeared.
		if(enemyNumNow <= 0 && EnemyPerson.enemyNumNow <= 0 && ZombieCanWalk.enemyNumNow <= 0 && Level.theLevel.isEnemyAllAppear)
		{
			LevelUp();
		}
	}
	
	/// <summary>
	/// Pauses all enemy updates through MyDefine.isStoped, then advances the stored progress for
	/// maps 1 to 3. Progress moves up only when the stored value (default 1) equals the current
	/// level, so replaying an earlier level leaves it unchanged, and the level must be below 45.
	/// </summary>
	private void LevelUp()
	{
		MyDefine.isStoped = true;
		Debug.Log(mapID + "mapid" + nowLevel + "nowLevel");
		
		if(mapID == 1)
		{
			if(PlayerPrefs.GetInt("blockIDMap1",1) == nowLevel && nowLevel < 45)
			{
				PlayerPrefs.SetInt("blockIDMap1",nowLevel + 1);
			}
			Debug.Log("add one");
		}
		else if(mapID == 2)
		{
			if(PlayerPrefs.GetInt("blockIDMap2",1) == nowLevel&& nowLevel < 45)
			{
				PlayerPrefs.SetInt("blockIDMap2",nowLevel + 1);
			}
			
		}
		else if(mapID == 3)
		{
			if(PlayerPrefs.GetInt("blockIDMap3",1) == nowLevel && nowLevel < 45)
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
