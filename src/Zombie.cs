using UnityEngine;

/// <summary>
/// Enemy moved directly with CharacterController.SimpleMove once it sees the player, using a
/// NavMeshAgent only to pursue after losing sight.
/// </summary>
public class Zombie : MonoBehaviour {
	private float minimumRunSpeed = 3.0f;
	private float walkAnimSpeed = 1.0f;
	private float runAnimSpeed = 3.0f;

	[HideInInspector]	//不需要显示该类型, 不需要被教程拖动
	public static int enemyNumNow = 0;	//已经出现的僵尸数量

	private float speed = 6.0f;
	private float speedAmt = 1.0f;	//速度调节

	public float pushPower = 5.0f;

	private float rotationSpeed = 5.0f;
	private bool targetPlayer = true;

	[HideInInspector]	//不需要显示该类型, 不需要被教程拖动
	public float attackRange = 30f;

	[HideInInspector]
	public float attackRangeAmt = 300f;

	public float sneakRangeMod = 0.4f;	//潜行时攻击距离调节

	private float shootAngle = 2f;

	private const float shootRange = 1.7f;	//射击距离
	private float delayShootTime = 0.35f;	//判断攻击的延迟时间，由这个值差生难度等级
	private float timeDelayShootTime;
	private float delayShootTimeRand;

	private float initMove;


	private float pickNextWaypointDistance = 2.0f;	//选择下一个目标的距离
	private bool doPatrol = true;

	public LayerMask searchMask = 0;	//搜索层级：例如层级中有地面、墙壁等多个layer，这里只选择敌人的layer
	private float eyeHeight = 0.4f;	//人物和墙壁之间的间隔


	private float lastShot = -10.0f;	//判断指定的帧数中是否击中玩家

	private bool canFindPlayer;	//找到玩家

	private bool countBackwards;

	private float timeToSeePlayer = 0.5f;
	private float theTimeToSeePlayer;
	private bool canSeePlayer;
	private float distance2player = 10000;

	public AudioClip hitSound;
	public AudioClip dieSound;

	public Transform deadReplacement;
	
	private Transform target;
	private GameObject playerObj;
	private Transform myTransform;

	private NavMeshAgent mAgent;

	private int fullLife = 100;
	private float life = 100;

	public bool removeBody = true;

	[HideInInspector]
	public static int headShooteNum;

	[HideInInspector]
	public static int killNum;

	private Transform theLifeBarPosTransform;

	private int mapID;


	private int nowLevel = 1;

	private bool isDie;

	/// <summary>
	/// Relies on myTransform and mAgent from Awake, which runs before Start.
	/// </summary>
	void Start()
	{

		mapID = MyDefine.mapID;
		nowLevel = MyDefine.nowLevel;

		myTransform.animation.wrapMode = WrapMode.Loop;
		// The shoot clip plays once and stops. The lower layers below let it finish over idle,
		// walk or run.
		myTransform.animation[ "shoot" ].wrapMode = WrapMode.Once;
		
		
		//put idle & run & walk into lower layers. This will make the animation finish playing when shoot anim
		//is, crossfading into idle/run/walk
		myTransform.animation[ "idle" ].layer = -1;
		myTransform.animation[ "walk" ].layer = -1;
		myTransform.animation[ "run" ].layer = -1;
		
		// set speeds for our animations
		myTransform.animation[ "walk" ].speed = walkAnimSpeed;
		myTransform.animation[ "run" ].speed = runAnimSpeed;
		
		// stop all animations, idle takes them out of stop
		myTransform.animation.Stop();
		
		// set our game object
		playerObj = Camera.main.transform.GetComponent<CameraKick>().playerObj;
		
		// set the attackrange for surprise attacks
		attackRangeAmt = attackRange;
		
		// set the time
		initMove = Time.time;
		
		// get ready to idle: this neatly cross fades, which you don't have to understand for now
		myTransform.animation.CrossFade("idle", 0.3f);
		
		// get the transform of our player
		if ((target == null) && (GameObject.FindWithTag("Player")) && targetPlayer) {
			target = GameObject.FindWithTag("Player").transform;
		}

		
		// change our layer
		if (!targetPlayer) {
			this.gameObject.layer = 9;
		}

		// Example for level 10: speed 2.4, rotation 4.8, attackRange 40, delayShootTime 1.2,
		// fullLife 60, weapon damage 11, agent speed 3.9.
		SetEnemy(nowLevel);


	}

	void Awake()
	{
		enemyNumNow++;  //僵尸出生数加1
		
		// easier to get a reference to the transform than keep using "transform"
		myTransform = transform;

		//找到将血条生在僵尸的哪个位置
		theLifeBarPosTransform = myTransform.FindChild("LifeBarPos").transform;

		
		// get our navmeshagent for pathfinding
		//得到僵尸需要走的路径
		mAgent = GetComponent<NavMeshAgent>();
	}

	
	void FixedUpdate()
	{
		if (MyDefine.isStoped)
		{
			return;
		}


		// get our distance to target
		distance2player = Vector3.Distance(myTransform.position, target.position);
		
		// time till we can see
		theTimeToSeePlayer += Time.deltaTime;	//用来判断多长时间做一次目标查找
		
		// only check see every so often
		if (theTimeToSeePlayer > timeToSeePlayer)
		{
			canSeePlayer = CanSeeTarget();
			theTimeToSeePlayer = 0f;
		}
		
		timeDelayShootTime += Time.deltaTime;	//射击时间延迟判断
		
		// shoot
		if (canSeePlayer) {

			MoveTowards(target.position);
			
			// Both range and delay must pass here. Shoot also demands facing within shootAngle.
			if (distance2player <= shootRange && timeDelayShootTime > delayShootTime) 
			{
				Shoot();
			}
		}
	}

	//设置僵尸的速度
	public void SetEnemy(int level)
	{
		// speed of our ai
		speed = 1.4f + 0.1f * level;
		// The cap is reached at level 46.
		if (speed > 6)
		{
			speed = 6;
		}

		// speed we rotate towards player
		rotationSpeed = 3.8f + 0.1f * level;
		// The cap is reached at level 32.
		if (rotationSpeed > 7)
		{
			rotationSpeed = 7;
		}



		// range they can see and attack from
		attackRange = 30 + level;


		//延迟时间，通过它的调整来实现难度的调整
		//delayShootTime越小代表攻击越快
		//shootRange越大代表武器射击半径越大
		delayShootTime = 1.4f - 0.02f * level;	//选择难度  !!!！！！！！！！
		// The floor applies from level 58 upward.
		if (delayShootTime < 0.25f)
		{
			delayShootTime = 0.25f;
		}

		//僵尸的生命，影响LifeBar
		fullLife = 40 + level*2;
		life = fullLife;

		//发送消息给SporadicAnimation.cs脚本，修改人物攻击武器损耗值为 5 + level*0.6，用伤害高低来函数难度高低（射击最高速度（难度）就是0.25）
		gameObject.BroadcastMessage("SetDamage", (5 + level*0.6f), SendMessageOptions.DontRequireReceiver);
		//发送消息到SporadicAnimation.cs脚本，修改射击损伤值,会让敌人每次射击玩家损伤不一样

		mAgent.speed = 3.2f + 0.07f * level;	// 僵尸的跑步速度
	}

	

	
	// true if we found player
	bool CanSeeTarget () {
		
		//重新设置攻击埋伏的距离
		FPSRigidBodyWalker playerFPSRigidBodyWalker = playerObj.GetComponent<FPSRigidBodyWalker>();
		
		// sneaky sneaky!
		if (playerFPSRigidBodyWalker.crouched) 
		{
			// Crouching shrinks the range; at level 10 it drops from 40 to 16.
			attackRangeAmt = attackRange * sneakRangeMod;
		} 
		else
		{
			attackRangeAmt = attackRange;
		}
		
		// test out distance first to determine if player is even in range
		if (distance2player > attackRangeAmt)
		{
			// Losing range drops any pursuit path, but only if the player had been found before.
			if (canFindPlayer && mAgent.hasPath)
			{	//mAgent.hasPath 是得到僵尸是否有通往玩家的 有效路径
				mAgent.ResetPath();	//设置僵尸和玩家直接无路径（僵尸不会跑过来）
			}
			canFindPlayer = false;
			
			return false;
		}


		RaycastHit hit;
		//产生从僵尸中心出发到玩家的射线（僵尸有高度，所以要用 myTransform.position + myTransform.up * (1 + eyeHeight)）
		if (Physics.Linecast(myTransform.position + myTransform.up * (1 + eyeHeight), target.position, out hit, searchMask))
		{	//searchMask 搜索层级：例如层级中有地面、墙壁等多个layer，这里只选择敌人的layer
			
			if (hit.transform == target)
			{
				canFindPlayer = true;
				
				// Direct movement takes over in MoveTowards, so an agent path would fight it.
				if (mAgent.hasPath)
				{
					mAgent.ResetPath();
				}
				
				speedAmt = 1.0f;
				return true;
			}
			else
			{
				// they can't see us directly but somehow we're still able to go
				// find us
				if (canFindPlayer)
				{	//在改代码之前，如果僵尸看不到玩家，但是之前检测到玩家，藏在掩体后面，僵尸就什么也不做了
					mAgent.SetDestination(target.transform.position);	//重新设置到达玩家的指向，这样就面不了玩家
					return false;
				}
				
				return false;
			}
			
		}

		return false;
	}

	public void Shoot()
	{
		
		// get distance to target for this shoot
		float distance2player = Vector3.Distance(myTransform.position, target.position);
		
		// Out of reach: no shot and no timer reset, so the next step in range can fire at once.
		if(distance2player > shootRange) 
		{
			speedAmt = 1;
			return;
		}
		
		// get our angle
		Vector3 fwd = myTransform.TransformDirection (Vector3.forward);
		Vector3 playerDir = target.position - myTransform.position;

		playerDir.y = 0;	//添加 2014.7.21， 这样，不管已经僵尸处于什么高度和玩家的关系，都只会计算水平上僵尸和玩家的角度关系，这样就不会出厂出错了
		
		// check if we are in this angle
		if (Vector3.Angle(playerDir, fwd) > shootAngle) {
			return;
		}
		
		// reset timer
		timeDelayShootTime = 0f;
		
		// animation
		myTransform.animation.CrossFade("shoot", 0.3f);
		
		// commence shooting
		BroadcastMessage("Fire");
	}
	
	private void MoveTowards(Vector3 position)
	{
		// get direction towards position (usually where the player is coming from.)
		Vector3 direction = (position - myTransform.position);

		direction.y = 0;	//消除高度误差
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
		//僵尸向player旋转一个角度到下一个追踪的方向 Quaternion.LookRotation(direction) 线性插值
		myTransform.eulerAngles = new Vector3 (0, myTransform.eulerAngles.y , 0);
		//消除倾斜度，使僵尸始终面向 xy 平面

		//根据系数调节移动的速度
		Vector3  direction1 = myTransform.TransformDirection (Vector3.forward);
		// Movement scales with how well the zombie faces the target, clamped to 0..1. At 60
		// degrees off it moves at half speed; at 90 degrees or more it stands still.
		float speedSelf = Vector3.Dot (direction1, direction.normalized) ;
		speedSelf = Mathf.Clamp01(speedSelf);
		
		direction = direction1 * speed * speedAmt * speedSelf;
		
		//移动僵尸到自己现在的攻击目标
		GetComponent<CharacterController>().SimpleMove(direction);

		SetSpeed(speed * speedAmt * speedSelf);
	}
	
	
	// more complicated door bashing
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		
		Rigidbody body = hit.collider.attachedRigidbody;
		
		// dont move the rigidbody if the character is on top of it, if it's kinematic hit.moveDirection.y < -0.3
		if (body == null || body.isKinematic || (body.gameObject.tag == "Player")) {
			return;
		}
		
		// we dont want to push objects below us
		if (hit.moveDirection.y < -0.3) { 
			return;
		} 
		
		// Calculate push direction from move direction,  we only push objects to the sides never up and down
		Vector3 pushDir = new Vector3 (hit.moveDirection.x, 0, hit.moveDirection.z);
		
		// If you know how fast your character is trying to move,
		// then you can also multiply the push velocity by that.
		body.velocity = pushDir * pushPower;
		
	}


	public void ApplyDamage(float damage)
	{
		if (life <= 0)
		{
			return;
		}

		life -= damage;	//减少僵尸的生命值

		if (hitSound)
		{
			gameObject.audio.PlayOneShot (hitSound);
		}

		// The bar shows the remaining fraction and this hit's fraction of fullLife.
		Level.theLevel.SetEnemyLifeBar(life/fullLife, damage/fullLife , theLifeBarPosTransform);	//生成在僵尸身上的血条位置

		if (life <= 0)
		{
			Die(damage);	//如果生命值是0则僵尸死亡
		}
	}

	/// <summary>
	/// Matches children by name at each level; children of dst with no same-named source keep their
	/// prefab pose.
	/// </summary>
	private static void CopyTransformsRecurse(Transform src, Transform dst)
	{   //放置僵尸死亡的尸骨放置位置
		dst.position = src.position;
		dst.rotation = src.rotation;

		foreach(Transform child in dst)
		{
			// Match the transform with the same name
			var curSrc = src.Find(child.name);
			if (curSrc)
			{
				CopyTransformsRecurse(curSrc, child);
			}
		}
	}
	
	void Die(float damage)
	{
		killNum++;
		// Damage above 1000 is counted as a headshot and scores 150 instead of 50.
		if (damage > 1000)
		{
			headShooteNum++;
			Level.theLevel.AddScore(150);
			ShowScore("l3");
		}
		else
		{
			Level.theLevel.AddScore(50);
			ShowScore("l2");
		}

		isDie = true;
		enemyNumNow--;	//僵尸出生数减1

		if (dieSound)
		{
			AudioSource.PlayClipAtPoint (dieSound, transform.position);
		}
		
		//如果有僵尸的尸骨资源，僵尸死亡后就会初始化出来
		if (deadReplacement)
		{
			// The ragdoll copies the live pose so the body falls from where the zombie stood.
			Transform dead = (Transform) Instantiate(deadReplacement, transform.position, transform.rotation);
			CopyTransformsRecurse(transform, dead);	//放置僵尸死亡的尸骨放置位置

			if (dead.GetComponent<RemoveBody>() && removeBody)
			{
				dead.GetComponent<RemoveBody>().StartTime(15);
			}
			else
			{
			}
				
			
		}
		Destroy(transform.gameObject); //把僵尸完全删除，只出现尸骨
	}


	//设置僵尸动作播放速度

	private void SetSpeed(float speed)
	{
		if (speed > minimumRunSpeed)
		{
			myTransform.animation.CrossFade("run");
		}
		else if (speed > 0.0f)
		{
			myTransform.animation.CrossFade("walk");
		}
		else
		{
			myTransform.animation.CrossFade("idle");
		}
	}

	/// <summary>
	/// Same unlock rule as the other enemy type, for maps 1 to 3, capped at 45.
	/// </summary>
	private void LevelUp()
	{
		MyDefine.isStoped = true;

		if (mapID == 1)
		{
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
		else if (mapID == 3)
		{
			if (PlayerPrefs.GetInt ("blockIDMap3", 1) == nowLevel )
			{
				if (nowLevel < 45)
				{
					PlayerPrefs.SetInt ("blockIDMap3", nowLevel+1);
				}
			}
		}

		Level.theLevel.isLevelUp = true;
		
	}


	void ShowScore(string name)  //显示一个射击敌人得分或者射击时得分弹头
	{
		ScoreLabel.theScoreLabel.Show(myTransform.position+ new Vector3(0,1,0), name);
		
	}

}
