/*
 * Drives one zombie, steered by a NavMeshAgent and an Animator, through a repeating cycle of timed
 * phases: walk to a random waypoint, chase the player, then stand and attack when close. Start
 * reads the level from MyDefine, scales damage, life and timing through SetEnemy, and adds the
 * zombie to the static enemyNumNow count. Each frame, Update maps the current animator state to
 * animateID and compares the elapsed theEnemyTime against findOtherTime, findPlayerTime and
 * standTime to pick the phase. ApplyDamage lowers life and hands off to Die, which scores the
 * kill, plays a death animation and may end the level once every enemy type's count reaches zero.
 */
using UnityEngine;

public class ZombieCanWalk : MonoBehaviour
{
	private int damage = 20;


	private Transform 	mTransform;

	private Transform 	thePlayerTransform;
	private NavMeshAgent 	mAgent;

	private Animator 	mAnimator;


	public int mRotSpeed = 90;

	private AnimatorStateInfo stateInfo;

	public float OneShootTime = 1f;
	private float theFireTime;
	private float life = 100f;
	private float findOtherTime;
	private float findPlayerTime;
	private float standTime;
	private float standTimeDelay;

	private float temp;

	private float dis;

	private float theEnemyTime;

	private GameObject[] theOthers;

	private Transform theOther0;
	private Transform theOther1;
	private Transform theOther2;
	private Transform theOther3;

	private Transform theOther;


	private int fireDistance = 2;
	private bool bStandFirst = true;

	private bool bFindFirst = true;

	private bool bFindTheOtherFirst = true;

	private int nowLevel;
	private int mapID;

	public AudioClip dieSound;
	public AudioClip hitSound;
	public AudioClip attackSound;
	public AudioClip walkSound;
	public AudioClip runSound;

	private bool isDie;
	[HideInInspector]
	public static int headShooteNum;

	[HideInInspector]
	public static int killNum;

	private Level theLevel;


	public int fullLife;
	private bool shootOn;

	private Transform theLifeBarPosTransform;

	private float stopDis =1.5f;

	private int animateID;	//1站立，2走路，3跑步，4攻击，5被攻击



	[HideInInspector]
	public static int enemyNumNow = 0;
	/// <summary>
	/// Example for wave 10: waves 8 to 30 match no branch, so difficultyAmt stays 0.9 and damage =
	/// (10+10)*0.9 = 18. OneShootTime = 2.2-0.15 = 2.05, and standTimeDelay = 3-0.5 = 2.5.
	/// </summary>
	public void SetEnemy(int wave)
	{
		float difficultyAmt = 0.9f;
		if (wave < 4)
		{
			difficultyAmt = 0.6f;
		}
		else if (wave > 3 && wave < 8)
		{
			difficultyAmt = 0.8f;
		}
		else if (wave > 30 && wave < 43)
		{
			difficultyAmt = 1.0f;
		}
		else if (wave > 42)
		{
			difficultyAmt = 1.2f;
		}

		// The cast truncates: on wave 3, (10+3)*0.6 = 7.8 becomes 7.
		damage = (int)((10 + wave) * difficultyAmt);

		// Uses nowLevel rather than wave; Start sets nowLevel before calling SetEnemy. The cap of
		// 300 is reached at level 125.
		fullLife = 50 + nowLevel*2;
		if (fullLife > 300)
		{
			fullLife = 300;
		}

		// Falls 0.015 s per wave and reaches its 0.5 s floor from wave 114.
		OneShootTime = 2.2f - wave * 0.015f;
		if (OneShootTime < 0.5f)
		{
					OneShootTime = 0.5f;
		}

		// Falls 0.05 s per wave and reaches its 0.5 floor from wave 50.
		temp = 3.0f - 0.05f * wave;
		if (temp < 0.5f)
		{
			temp = 0.5f;
		}
		standTimeDelay = temp;

	}


	void Start()
	{
		enemyNumNow++;
		mTransform = gameObject.transform;

		// Distances and damage are measured against the player's child named theTarget, not the
		// player root.
		thePlayerTransform = GameObject.FindGameObjectWithTag ("Player").transform.FindChild ("theTarget").transform;

		mAgent = mTransform.GetComponent<NavMeshAgent>();
		mAgent.stoppingDistance = stopDis;

		mAnimator = GetComponent<Animator>();
		theLevel =GameObject.FindGameObjectWithTag("Level").GetComponent<Level>();

		theLifeBarPosTransform = mTransform.FindChild ("LifeBarPos").transform;

		theOthers = GameObject.FindGameObjectsWithTag("WayPoint");

		SetTheOther();

		mAgent.SetDestination (theOther.position);

		dis = Vector3.Distance(mTransform.position, thePlayerTransform.position);

		// Integer Random.Range excludes the upper bound, so the first wander phase lasts 4 to 7
		// seconds.
		findOtherTime = Random.Range (4, 8);

		nowLevel = MyDefine.nowLevel;
		mapID = MyDefine.mapID;
		SetEnemy (nowLevel);
		// life is filled only after SetEnemy has computed fullLife.
		life = fullLife;

		GetComponent<AudioSource>().volume = MyDefine.volumn;
	}

	void SetTheOther()
	{
		theOther = theOthers [Random.Range (0, theOthers.Length)].transform;


	}


	void Update()
	{

		stateInfo = mAnimator.GetCurrentAnimatorStateInfo (0);


		// Animator states that match none of these branches keep the previous animateID.
		if (stateInfo.nameHash == Animator.StringToHash ("Base Layer.attack"))
		{
			animateID = 4;
		}
		else if(stateInfo.nameHash == Animator.StringToHash ("Base Layer.stand_idle"))
		{
			animateID = 1;
		}
		else if(stateInfo.nameHash == Animator.StringToHash ("Base Layer.stand_walk"))
		{
			animateID = 2;
		}
		else if(stateInfo.nameHash == Animator.StringToHash ("Base Layer.run"))
		{
			animateID = 3;
		}
		else if(stateInfo.nameHash == Animator.StringToHash ("Base Layer.attacked"))
		{
			animateID = 5;
		}

		// The shoot bool stays set only until the attack state is entered, so one Shoot call plays
		// one attack.
		if (shootOn)
		{
			if (animateID == 4)
			{
				mAnimator.SetBool("shoot", false);
				shootOn = false;
			}
		}

		if (isDie)
		{
			if (stateInfo.nameHash == Animator.StringToHash ("Base Layer.dieA"))
			{
				mAnimator.SetBool("dieA", false);
			}
			if (stateInfo.nameHash == Animator.StringToHash ("Base Layer.dieB"))
			{
				mAnimator.SetBool("dieB", false);
			}
			return;
		}

		if (life <= 0 || MyDefine.isStoped )
		{
			return;
		}

		theEnemyTime += Time.deltaTime;
		// theFireTime stops growing once it reaches OneShootTime, so a full timer means the next
		// attack is ready.
		if (theFireTime < OneShootTime)
		{
			theFireTime += Time.deltaTime;
		}


		mAnimator.SetFloat ("speed", mAgent.desiredVelocity.magnitude);
		dis = Vector3.Distance(mTransform.position, thePlayerTransform.position);

		// Farther zombies move faster: over 20 units the speed is 8, over 5 units it is 4,
		// otherwise 2.
		if (dis > 20f)
		{
			mAgent.speed = 8f;
		}
		else if (dis > 5f)
		{
			mAgent.speed = 4f;
		}
		else
		{
			mAgent.speed = 2f;
		}


		// Phases by theEnemyTime: below findOtherTime wander to the waypoint, below findPlayerTime
		// chase the player, below standTime stand and attack, and beyond that reset the cycle.
		if (theEnemyTime < findOtherTime)
		{
			if(bFindTheOtherFirst)
			{
				if (animateID  == 4)
				{
					if(stateInfo.normalizedTime >= 1f)
					{
						//为什么这样写呢，因为敌人每次攻击一次，然而重新设置目的地时只是瞬间转过去，而真正的转身还需要时间,所以这边要等待攻击结束才可以设置目的地
						mAgent.SetDestination(theOther.position);
							bFindTheOtherFirst = false;
						// The chase lasts 15 to 19 seconds after the wander phase ends.
						findPlayerTime =findOtherTime + Random.Range(15, 20);
						
					}


				}
				else
				{
					mAgent.SetDestination(theOther.position);
					bFindTheOtherFirst = false;
					findPlayerTime =findOtherTime + Random.Range(15, 20);
				}
			}
			else
			{
			}


		}
		else if (theEnemyTime < findPlayerTime)
		{
			if (animateID  == 4)
			{
				if(stateInfo.normalizedTime >= 1f)
				{
					//为什么这样写呢，因为敌人每次攻击一次，然而重新设置目的地时只是瞬间转过去，而真正的转身还需要时间,所以这边要等待攻击结束才可以设置目的地
					mAgent.SetDestination(thePlayerTransform.position);


				}
				
				
			}
			else
			{
				mAgent.SetDestination(thePlayerTransform.position);
			}


			if (bFindFirst)
			{
				bFindFirst = false;
				// standTime is fixed on the first chase frame, so the stand phase ends
				// standTimeDelay after findPlayerTime.
				standTime = findPlayerTime + standTimeDelay;
			}
			else
			{
				if (dis <= mAgent.stoppingDistance + 0.1f)
				{
					// Reaching the player ends the chase early: theEnemyTime jumps to
					// findPlayerTime, and the stand phase starts on the next frame.
					theEnemyTime = findPlayerTime;
					mAnimator.SetBool ("run", false);
					mAnimator.SetFloat ("speed", 0);

				}

			}

		}
		else if (theEnemyTime < standTime)
		{
			
			if (bStandFirst)
			{
				bStandFirst = false;
				//这里没有check path
				mAgent.ResetPath();
			}
			else if (dis < fireDistance)
			{
				// Attacks happen only within fireDistance (2 units), turning toward the player
				// first and waiting until theFireTime refills.
				RotateTo();
				
				if (theFireTime >= OneShootTime)
				{
					Shoot();
					theFireTime = 0;
				}
			}


		}
		else if (theEnemyTime > standTime)
		{

			mAgent.ResetPath();
			mAnimator.SetBool ("shoot", false);
			// With findOtherTime reset to 0, theEnemyTime is never below it, so every later cycle
			// starts with a chase of 15 to 19 seconds.
			theEnemyTime = 0;
			findOtherTime = 0;
			
			findPlayerTime =findOtherTime + Random.Range(15, 20);
			bStandFirst = true;
			bFindFirst = true;

			animateID = 0;
			SetTheOther();
		}

	}


	public void PlayWlakSound()
	{

	}
	public void PlayRunSound()
	{
	}

	public void ShootTrue()
	{

		// Damage lands only if the player is still within fireDistance when this runs, so backing
		// away during the attack avoids it.
		if (Vector3.Distance(mTransform.position, thePlayerTransform.position) < fireDistance)
		{
			thePlayerTransform.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
		}

	}


	public void ShootFalse()
	{

	}



	private void Shoot()
	{
		mAnimator.SetBool ("shoot", true);
		gameObject.audio.PlayOneShot (attackSound);
		shootOn = true;

	}


	public void ApplyDamage(float damage)
	{
		if (life <= 0) return;
		life -= damage;
		if (hitSound)
		{
			gameObject.audio.PlayOneShot (hitSound);
		}
		// The life bar gets fractions of fullLife: with fullLife 70 and 20 damage from full life,
		// 50/70 ≈ 0.71 remains and 20/70 ≈ 0.29 is lost.
		theLevel.SetEnemyLifeBar(life/fullLife, damage/fullLife , theLifeBarPosTransform);	//生成在敌人身上的血条位置
		if (life <= 0)
		{
			Die(damage);
		}
	}



	private void RotateTo()
	{
		// LookAt is used only to read the yaw toward the player; the zombie then turns from the
		// saved yaw by at most mRotSpeed degrees per second, with pitch and roll zeroed.
		Vector3 vec1 = mTransform.eulerAngles;
		mTransform.LookAt(thePlayerTransform);
		float targetAngle = mTransform.eulerAngles.y;
		float speed = mRotSpeed * Time.deltaTime;
		float newAngle = Mathf.MoveTowardsAngle(vec1.y, targetAngle, speed);
		mTransform.eulerAngles = new Vector3(0f, newAngle, 0f);
	}

	private void LevelUp()
	{
		MyDefine.isStoped = true;

		if (mapID == 1)
		{
			// The next level is unlocked only when the level just finished is the highest one
			// unlocked for this map, and never past 45; the stored default is 1.
			if (PlayerPrefs.GetInt ("blockIDMap1", 1) == nowLevel)
			{
				if (nowLevel < 45)
				{
					PlayerPrefs.SetInt ("blockIDMap1", nowLevel+1);
				}
			}
		}
		else if (mapID == 2)
		{
			if (PlayerPrefs.GetInt ("blockIDMap2", 1) == nowLevel )
			{
				if (nowLevel < 45)
				{
					PlayerPrefs.SetInt ("blockIDMap2", nowLevel+1);
				}
			}


		}


		Level.theLevel.isLevelUp = true;
		
	}


	void Die(float damage)
	{
		killNum++;


		gameObject.audio.PlayOneShot(dieSound);

		mAnimator.SetFloat ("speed",0);

		// Damage above 1000 counts as a head shot and scores 150 instead of 100.
		if (damage > 1000)
		{
			headShooteNum++;
			Level.theLevel.AddScore(150);
			ShowScore("l3");
		}
		else
		{
			Level.theLevel.AddScore(100);
			ShowScore("l1");
		}


		// Integer Random.Range(0, 2) yields 0 or 1, so each death animation is chosen half the
		// time.
		if(Random.Range(0, 2) == 1)
		{
			mAnimator.SetBool ("dieA", true);
		}
		else
		{
			mAnimator.SetBool ("dieB", true);
		}


		isDie = true;
		enemyNumNow--;


		mAgent.Stop();

		// The object stays for 5 seconds so the death animation can play, while Update returns
		// early because isDie is set.
		Destroy(gameObject, 5.0f);
		// The level ends only when this, EnemyPerson and EnemyRobot counts are all zero and the
		// level reports that every enemy has appeared.
		if (enemyNumNow <= 0 && EnemyPerson.enemyNumNow <= 0 && EnemyRobot.enemyNumNow <= 0)
		{
			if (Level.theLevel.isEnemyAllAppear)
			{
				LevelUp();

			}


		}

	}


	void ShowScore(string name)  //显示一个射击敌人得分或者射击时得分弹头
	{
		ScoreLabel.theScoreLabel.Show(mTransform.position+ new Vector3(0,1,0), name);
		
	}

}
