/*
 * Runs one timed level. Awake clears the static enemy counters and the level score, and Start
 * reads the map and level from MyDefine and sets the timer. Update spawns enemy waves on a
 * schedule, counts down, and handles a win or a timeout. Other scripts report in through theLevel:
 * AddScore for kills, SetEnemyLifeBar for hits, and SetLife or SetLifeBar for player health.
 * Setting isLevelUp signals a win, after which Update saves once and drains the remaining seconds
 * into score. Best scores and per-map totals are kept in PlayerPrefs.
 */
using UnityEngine;

public class Level : MonoBehaviour
{
	public GameObject[] theEnemy;
    public GameObject[] zombieEnemy;
    public Transform[] EnemyBornPoses;

    private float beginTime;

    /// <summary>
    /// Whole seconds for the label. Each time theTimeLeft falls below it, the label shows it and it
    /// is decremented, so the label steps once per second. For example, at 80 the label shows 80
    /// once theTimeLeft drops below 80, and labelTime becomes 79. On a win, its value is the
    /// seconds-left bonus.
    /// </summary>
    int labelTime = 90;// second
    
    /// <summary>
    /// The real countdown in seconds. Update reduces it by deltaTime, and the level times out when
    /// it reaches zero.
    /// </summary>
    float theTimeLeft = 90;
    bool isOk;
    /// <summary>
    /// One-shot flags for the spawn waves in Update. Each flag is set when its wave fires, so that
    /// wave runs once.
    /// </summary>
    bool isFirstTwo, isSecondTwo, isThirdTwo, isFourthTwo, isFifthTwo, isSixTwo, isSevenTwo, isEightTwo, isNighTwo, isTenTwo;
    
    public UILabel theTimeLabel;
    
    /// <summary>
    /// Update spawns and counts down only while this is true. Frames before that still play ambient
    /// sound and hide the enemy bar.
    /// </summary>
    [HideInInspector]
    public bool guideOk=true;
    
    /// <summary>
    /// Set on timeout. Update then returns at once, so the level freezes.
    /// </summary>
    bool timeUp;
    
    int scorePerSecond=10;
    
    public UILabel levelLabel;
    public GameObject failPanel;
    
    /// <summary>
    /// Makes the win handling (record, reward, panel and sound) run in just one frame.
    /// </summary>
    bool saveTheLevelScore;
    
    public UISlider theSlider;
    public UISlider enemyLifeBar;
    
    private Camera theCamera;
    
    /// <summary>
    /// Ratios that map screen pixels into an 800 by 480 UI space.
    /// </summary>
    private float screenWidthR, screenHeightR;
    
    Vector3 labelPosNGUI = Vector3.zero, pos = Vector3.zero;
    
    /// <summary>
    /// Static so other scripts can read it. Awake sets it back to zero for each level.
    /// </summary>
    public static int scoreInThisLevel=0;
    
    bool isShow;
    float showOldTime;
    
    float newLife;
    
    Transform theEnemyTransform;
    
    /// <summary>
    /// Assigned in Awake, so the most recently woken Level is the one other scripts reach.
    /// </summary>
    public static Level theLevel;
	
	[HideInInspector]
	public bool isLevelUp;
	
	float timeCounter;
	/// <summary>
	/// During the win tally, one second of time left turns into score every 0.04 s. Sixty seconds
	/// therefore take about 2.4 s to drain.
	/// </summary>
	float secondToScoreTime = 0.04f;
	
	/// <summary>
	/// Player health, used for the bar and for the win bonus. Both setters cap it at 100.
	/// </summary>
	[HideInInspector]
	public int lifeLeft=100;

	int nowLevel;
	
	int mapID;
	
	public GameObject player;
	
	int playerBornPositionID=0;
	
	[HideInInspector]
	public int headShootNum;
	
	[HideInInspector]
	public int usalKillNum;
	
	/// <summary>
	/// Seconds left at the moment of winning. It is also stored as the best for this map and level.
	/// </summary>
	[HideInInspector]
	public int secondsLeft;
	
	public GameObject winPanel;
	
	public GameObject headShootSprite;
	
	public AudioClip failSound;
	public AudioClip winSound;
	
	public AudioClip[] theRandomSound;
	public AudioClip headHitSound;
	private float playRandomSoundTime;
	
	public GameObject guide;
	
	int wave;
	
	public GameObject buyPanel;
	
	Transform playerTransfrom;
	
	[HideInInspector]
	public bool isEnemyAllAppear;
	
	/// <summary>
	/// Set once Update has hidden both enemy bar sprites, 0.1 s after the start.
	/// </summary>
	bool dispearEnemyLifeBar;
	
	/// <summary>
	/// Awake clears the alive, headshot and kill counts of all four enemy classes and the level
	/// score. It also clears the pause flag and restores time scale. Doing this in Awake means
	/// these are reset before Start methods run.
	/// </summary>
	void Awake()
	{
		nowLevel = MyDefine.nowLevel;
		mapID = MyDefine.mapID;
		theLevel = this;
		
		//man
		EnemyPerson.enemyNumNow=0;
		EnemyRobot.enemyNumNow=0;
		
		//zoimibe
		Zombie.enemyNumNow=0;
		ZombieCanWalk.enemyNumNow=0;
		
		//headshoot
		EnemyPerson.headShooteNum=0;
		EnemyRobot.headShooteNum=0;
		Zombie.headShooteNum=0;
		ZombieCanWalk.headShooteNum=0;
		
		//kill
		EnemyPerson.killNum=0;
		EnemyRobot.killNum=0;
		Zombie.killNum=0;
		ZombieCanWalk.killNum=0;
		
		scoreInThisLevel=0;
		
		MyDefine.isStoped=false;
		
		Time.timeScale=1;
		
		playerTransfrom=player.transform;
    }
	// Use this for initialization
	void Start ()
	{	
		// The banner ad is hidden for play.
		GameObject.FindGameObjectWithTag("Ad").GetComponent<GoogleMobileAdsDemoScript>().myHideBanner();
		audio.volume=MyDefine.volumn;
		GameObject.FindGameObjectWithTag("Player").BroadcastMessage("SetVolum",MyDefine.volumn,SendMessageOptions.DontRequireReceiver);
        beginTime = Time.time;
		// This first display uses and decrements labelTime. The map branch below then resets it to
		// 90 or 80.
		theTimeLabel.text=""+labelTime--;
		//level start  here
		levelLabel.text="L"+nowLevel;
        theCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		// Example: on a 1600-pixel-wide screen the ratio is 0.5, so pixel 1600 maps to 800.
		screenWidthR = 800.0f / Screen.width;
		screenHeightR = 480.0f / Screen.height;
		
		enemyLifeBar.transform.FindChild("Foreground").GetComponent<UISprite>().enabled=false;
		
		// Map 1 runs 90 seconds and map 2 runs 80. Other IDs keep theTimeLeft at 90, but Update
		// only counts down for maps 1 and 2.
		if(mapID==1)
		{
			labelTime=90;
			theTimeLeft=90;
		}
		else if(mapID==2)
		{
			labelTime=80;
			theTimeLeft=80;
		}
		
		isEnemyAllAppear=false;
		
		MyDefine.isBackToWelcome=true;
	}
	
	/// <summary>
	/// Spawns one random zombie at a spawn point farther than dis from the player. It makes up to
	/// four random tries, then scans the points in order. The last point is used whatever its
	/// distance. Example with three points all within dis: the random tries fail, the scan skips
	/// points 0 and 1, and the zombie spawns at point 2.
	/// </summary>
	void GenerateAZombieMap1(int dis=50)
	{
		for(int i=0;i<4;i++)
		{
			int a=Random.Range(0,EnemyBornPoses.Length);
			if(Vector3.Distance(EnemyBornPoses[a].position,player.transform.position)>dis)
			{
				Instantiate(zombieEnemy[Random.Range(0,zombieEnemy.Length)],EnemyBornPoses[a].position,Quaternion.identity);
				return;
			}
		}
		for(int i=0;i<EnemyBornPoses.Length;i++)
		{
			if(i==EnemyBornPoses.Length-1)
			{
				Instantiate(zombieEnemy[Random.Range(0,zombieEnemy.Length)],EnemyBornPoses[EnemyBornPoses.Length-1].position,Quaternion.identity);
				return;
			}
			if(Vector3.Distance(EnemyBornPoses[i].position,player.transform.position)>dis)
			{
				Instantiate(zombieEnemy[Random.Range(0,zombieEnemy.Length)],EnemyBornPoses[i].position,Quaternion.identity);
				return;
			}
		}
	}
	/// <summary>
	/// Spawns one enemy using the same random-then-scan rule as the zombie version. From level 2
	/// on, a 1-in-4 roll (Random.Range(0,4) gives 0 to 3; a 2 matches) hands the spawn to the
	/// zombie method instead.
	/// </summary>
	void GenerateAEnemyMap1(int dis=50)
	{
		if(nowLevel>1)
		{
			if(Random.Range(0,4)==2)
			{
				GenerateAZombieMap1(dis);
				return;
			}
			// i runs 1 and 2, so there are two random tries here.
			for(int i=1;i<3;i++)
			{
				int a=Random.Range(0,EnemyBornPoses.Length);
				if(Vector3.Distance(EnemyBornPoses[a].position,player.transform.position)>dis)
				{
					Instantiate(theEnemy[Random.Range(0,theEnemy.Length)],EnemyBornPoses[a].position,Quaternion.identity);
					return;
				}
			}
			for(int i=0;i<EnemyBornPoses.Length;i++)
			{
				if(i==EnemyBornPoses.Length-1)
				{
					Instantiate(theEnemy[Random.Range(0,theEnemy.Length)],EnemyBornPoses[i].position,Quaternion.identity);
					return;
				}
				if(Vector3.Distance(EnemyBornPoses[i].position,player.transform.position)>dis)
				{
					Instantiate(theEnemy[Random.Range(0,theEnemy.Length)],EnemyBornPoses[i].position,Quaternion.identity);
					return;
				}
			}
		}
		else
		{
			// i runs 1 to 3, so level 1 gets three random tries.
			for(int i=1;i<4;i++)
			{
				int a=Random.Range(0,EnemyBornPoses.Length);
				if(Vector3.Distance(EnemyBornPoses[a].position,player.transform.position)>dis)
				{
					Instantiate(theEnemy[Random.Range(0,theEnemy.Length)],EnemyBornPoses[a].position,Quaternion.identity);
					return;
				}
			}
			for(int i=0;i<EnemyBornPoses.Length;i++)
			{
				if(i==EnemyBornPoses.Length-1)
				{
					Instantiate(theEnemy[Random.Range(0,theEnemy.Length)],EnemyBornPoses[i].position,Quaternion.identity);
					return;
				}
				if(Vector3.Distance(EnemyBornPoses[i].position,player.transform.position)>dis)
				{
					Instantiate(theEnemy[Random.Range(0,theEnemy.Length)],EnemyBornPoses[i].position,Quaternion.identity);
					return;
				}
			}
		}
		
	}
	
	/// <summary>
	/// Spawns one enemy at the spawn point closest to the player. The search starts at 1000, so if
	/// every point is that far or farther, point 0 is used.
	/// </summary>
	void GenerateANearestEnemyMap1()
	{
		float distance=1000;
		float dis;int id=0;
		for(int i=0;i<EnemyBornPoses.Length;i++)
		{
			dis=Vector3.Distance(EnemyBornPoses[i].position,player.transform.position);
			if(dis<distance)
			{
				id=i;
				distance=dis;
			}
		}
		Instantiate(theEnemy[Random.Range(0,theEnemy.Length)],EnemyBornPoses[id].position,Quaternion.identity);
	}
	/// <summary>
	/// Map 2 spawns reuse the map 1 logic with a 20-unit minimum distance.
	/// </summary>
	void GenrateMap2()
	{
		GenerateAEnemyMap1(20);
	}
	
    // Update is called once per frame
    void Update ()
	{
		// After a timeout, nothing below runs.
		if(timeUp)
			return;
		
		// A random ambient clip plays every 5 seconds, except when paused or after a win.
		playRandomSoundTime+=Time.deltaTime;
		if(playRandomSoundTime>5)
		{
			audio.volume=MyDefine.volumn;
			if(theRandomSound.Length>0 && (!MyDefine.isStoped) && (!isLevelUp))
				audio.PlayOneShot(theRandomSound[Random.Range(0,theRandomSound.Length)]);
			playRandomSoundTime=0;
			
		}
		
		if(!dispearEnemyLifeBar && Time.time - beginTime>0.1f)
		{
			enemyLifeBar.transform.FindChild("Foreground").GetComponent<UISprite>().enabled=false;
			enemyLifeBar.transform.FindChild("Background").GetComponent<UISprite>().enabled=false;
			dispearEnemyLifeBar=true;
		}
		
		if(!guideOk)
			return;
		
		// Each wave fires once, when the time since start passes its threshold, and later waves
		// unlock at higher levels. The last wave allowed for the level sets isEnemyAllAppear,
		// which ends spawning. Example on map 1 at level 10: waves at 0, 8, 18 and 23 s run. The
		// 23 s wave adds one enemy and ends spawning, since the level is at most 15.
		if(!isEnemyAllAppear)
		{
			if(mapID==1)
			{
		    	// The first wave puts one enemy at the nearest point and two at least 30 units
		    	// away.
		    	if(!isFirstTwo)
				{
					GenerateANearestEnemyMap1();
					GenerateAEnemyMap1(30);
					GenerateAEnemyMap1(30);
					isFirstTwo=true;
					enemyLifeBar.transform.FindChild("Foreground").GetComponent<UISprite>().enabled=false;
				}
				if(Time.time-beginTime>8 && (!isSecondTwo))
				{
					GenerateAEnemyMap1(20);
					GenerateAEnemyMap1(20);
					// From level 3, a zombie joins the 8 s wave.
					if(nowLevel>2)
					{
						GenerateAZombieMap1(20);
					}
					isSecondTwo=true;
				}
				if(Time.time-beginTime>18 && (!isThirdTwo))
				{
					GenerateAEnemyMap1(20);
					GenerateAEnemyMap1(20);
					isThirdTwo=true;
					if(nowLevel<=7)
					{
						isEnemyAllAppear=true;
					}
				}
				if(nowLevel >7 && Time.time-beginTime>23 && (!isFourthTwo))
				{
					
					GenerateAEnemyMap1(20);
					if(nowLevel>20)
						GenerateAEnemyMap1(20);
					isFourthTwo=true;
					if(nowLevel <=15)
					{
						isEnemyAllAppear=true;
					}
				}
				if(nowLevel >15 && Time.time-beginTime>27 && (!isFifthTwo) )
				{
					
					GenerateAEnemyMap1(20);
					if(nowLevel>25)
						GenerateAEnemyMap1(20);
					isFifthTwo=true;
					if(nowLevel<=20)
					{
						isEnemyAllAppear=true;
					}
				}
				// This wave always adds a zombie.
				if(nowLevel >20 && Time.time-beginTime>30 && (!isSixTwo))
				{
					if(nowLevel>25)
						GenerateAEnemyMap1(20);
					GenerateAEnemyMap1(20);
					isSixTwo=true;
					GenerateAZombieMap1(20);
					if(nowLevel<=25)
					{
						isEnemyAllAppear=true;
					}
				}
				if(nowLevel>25 && Time.time-beginTime>35 && (!isSevenTwo))
				{
					if(nowLevel>30)
						GenerateAEnemyMap1(20);
					GenerateAEnemyMap1(20);
					isSevenTwo=true;
					if(nowLevel<=35)
					{
						isEnemyAllAppear=true;
					}
				}
				if(nowLevel>35 && Time.time-beginTime>40 && (!isEightTwo))
				{
					GenerateAEnemyMap1(20);
					GenerateAEnemyMap1(20);
					isEightTwo=true;
					if(nowLevel<=40)
					{
						isEnemyAllAppear=true;
					}
				}
				// Above level 45, isEnemyAllAppear is never set. By then, though, every wave flag
				// is used, so nothing more spawns.
				if(nowLevel>40 && Time.time-beginTime>45 && (!isNighTwo))
				{
					GenerateAEnemyMap1(20);
					GenerateAEnemyMap1(20);
					isNighTwo=true;
					if(nowLevel<=45)
					{
						isEnemyAllAppear=true;
					}
				}
			}
			else if(mapID==2)
			{
				// Map 2 has shorter gaps between waves. Example at level 12: waves at 0, 6, 15 and
				// 18 s. The 15 s wave spawns two enemies since the level is above 5, and the 18 s
				// wave ends spawning.
				if(!isFirstTwo)
				{
					GenrateMap2();
					isFirstTwo=true;
				}
				if(Time.time-beginTime>6 && (!isSecondTwo) )
				{
					GenrateMap2();
					GenrateMap2();
					isSecondTwo=true;
				}
				if(Time.time-beginTime>15 && (!isThirdTwo) )
				{
					GenrateMap2();
					if(nowLevel>5)
					{
						GenrateMap2();
					}
					isThirdTwo=true;
					if(nowLevel<=10)
					{
						isEnemyAllAppear=true;
					}
				}
				if(nowLevel >10 && Time.time-beginTime>18 && (!isFourthTwo) )
				{
					if(nowLevel>20)
						GenrateMap2();
					GenrateMap2();
					isFourthTwo=true;
					if(nowLevel <=15)
					{
						isEnemyAllAppear=true;
					}
				}
				if(nowLevel >15 && Time.time-beginTime>20 && (!isFifthTwo))
				{
					
					if(nowLevel>25)
						GenrateMap2();
					GenrateMap2();
					isFifthTwo=true;
					if(nowLevel<=20)
					{
						isEnemyAllAppear=true;
					}
				}
				if(nowLevel >20 && Time.time-beginTime>25 && (!isSixTwo))
				{
					if(nowLevel>25)
						GenrateMap2();
					GenrateMap2();
					isSixTwo=true;
					if(nowLevel<=25)
					{
						isEnemyAllAppear=true;
					}
				}
				if(nowLevel>25 && Time.time-beginTime>30 && (!isSevenTwo))
				{
					if(nowLevel>30)
						GenrateMap2();
					isSevenTwo=true;
					GenrateMap2();
					if(nowLevel<=35)
					{
						isEnemyAllAppear=true;
					}
				}
				if(nowLevel>35 && Time.time-beginTime>35 && (!isEightTwo))
				{
					GenrateMap2();
					GenrateMap2();
					isEightTwo=true;
					if(nowLevel<=40)
					{
						isEnemyAllAppear=true;
					}
				}
				if(nowLevel>40 && Time.time-beginTime>40 && (!isNighTwo))
				{
					GenrateMap2();
					GenrateMap2();
					isNighTwo=true;
					if(nowLevel<=45)
					{
						isEnemyAllAppear=true;
					}
				}
			}
		}
		// Win path. isLevelUp is set elsewhere. Everything inside the guard runs once: it pauses
		// through MyDefine.isStoped and saves. After that, each frame converts the remaining
		// seconds into score.
		if(isLevelUp)
		{
			if(!saveTheLevelScore)
			{
				MyDefine.isStoped=true;
				saveTheLevelScore=true;
				
				// Example: a kill score of 500, 30 seconds left and 80 life give 500 + 30*10 +
				// 80*5 = 1200.
				int score=scoreInThisLevel+labelTime*scorePerSecond+ lifeLeft*5;
				
				secondsLeft=labelTime;
				// Keeps the best time left per map and level, under a key such as timeLeft_1_5.
				if(secondsLeft >PlayerPrefs.GetInt("timeLeft_"+MyDefine.mapID+"_"+MyDefine.nowLevel,0))
				{
					PlayerPrefs.SetInt("timeLeft_"+MyDefine.mapID+"_"+MyDefine.nowLevel,secondsLeft);
				}
				GameObject.FindGameObjectWithTag("Ad").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
				
				GameObject go=(GameObject)Instantiate(winPanel);
				go.transform.parent=GameObject.Find("Panel").transform;
				go.transform.localPosition=new Vector3(0,0,-3);
				go.transform.localScale=new Vector3(1,1,1);
				go.transform.FindChild("OverPanelAni").FindChild("MoneyRewards").GetComponent<UILabel>().text="X"+score;
				// Guns and items picked up during the level are cleared on a win.
				MyDefine.InitGun();
                audio.volume=MyDefine.volumn;
				audio.PlayOneShot(winSound);
				//level done here
				if(mapID==1)
				{
					// Only a better score replaces the stored one, and the map total rises by the
					// difference. For example, 800 stored and 1200 new add 400 to total1.
					int lastScore=PlayerPrefs.GetInt("score"+nowLevel,0);
					if(lastScore<score)
					{
						PlayerPrefs.SetInt("score"+nowLevel,score);
				        PlayerPrefs.SetInt("total1", PlayerPrefs.GetInt("total1", 0)+score-lastScore);
					}
				}
				else if(mapID==2)
				{
					int lastScore=PlayerPrefs.GetInt("scoreMapTwo"+nowLevel,0);
					if(lastScore<score)
					{
						PlayerPrefs.SetInt("scoreMapTwo"+nowLevel,score);
				        PlayerPrefs.SetInt("total2", PlayerPrefs.GetInt("total2", 0)+score-lastScore);
					}
				}
			}
			// The tally moves one second from the label into scoreInThisLevel every 0.04 s. The
			// reward saved above had already counted these seconds.
			if(labelTime >=0)
			{
				timeCounter+=Time.deltaTime;
				if(timeCounter>=secondToScoreTime)
				{
					timeCounter=0;
					theTimeLabel.text=""+labelTime--;
					scoreInThisLevel+=scorePerSecond;

				}
			}
			
		}
		else
		{
			// Timeout path. Only maps 1 and 2 count down.
			if(mapID==1 || mapID==2)
			{
				theTimeLeft-=Time.deltaTime;
				if(theTimeLeft<labelTime)
				{
					theTimeLabel.text=""+labelTime--;
				}
				if(theTimeLeft<=0)
				{
					timeUp=true;
					// A timeout kills the player with 1000 damage, empties the bar and shows the
					// fail panel. timeUp then halts Update.
					GameObject.FindGameObjectWithTag("Player").GetComponent<FPSPlayer>().ApplyDamage(1000);
					SetLifeBar(0);
					GameOver();
				}
				
			}
		}
		
		
		// While shown, the enemy bar follows the hit enemy's screen position. It switches to the
		// new value after 0.1 s and hides after 0.5 s.
		if(isShow)
		{
        	showOldTime+=Time.deltaTime;
			// If the enemy has been destroyed, the bar stays where it last was.
			if(theEnemyTransform)
				pos = theEnemyTransform.position;
        	
	        labelPosNGUI = theCamera.WorldToScreenPoint (pos);
			// Pixels are scaled into the 800 by 480 space and shifted by half of it, so the origin
			// is the centre. At 800 by 480, pixel (400,240) gives (0,0).
			labelPosNGUI.x = -400 + labelPosNGUI.x * screenWidthR;
			labelPosNGUI.y = -240 + labelPosNGUI.y * screenHeightR;
			enemyLifeBar.transform.localPosition=labelPosNGUI;
	        if(showOldTime>0.1f)
	        {
				enemyLifeBar.sliderValue=newLife;
	        }
				
			if(showOldTime>0.5f)
			{
				isShow=false;
				enemyLifeBar.transform.FindChild("Background").GetComponent<UISprite>().enabled=false;
				enemyLifeBar.transform.FindChild("Foreground").GetComponent<UISprite>().enabled=false;
			}
	        
	        
		}
    }
	
	
	
	/// <summary>
	/// Only adds to the count; health is not changed. UseAddLife restores full health and leaves
	/// addLifeNum as it is.
	/// </summary>
	public void AddLifeNum(int n)
	{
		addLifeNum+=n;
	}
	
	[HideInInspector]
	public int addLifeNum;
	
	public void UseAddLife()
	{
		SetLife(100);
	}
	
	/// <summary>
	/// Updates lifeLeft and the player bar only. SetLife also sends SetHealth to the Player object.
	/// Values above 100 become 100, and the float is truncated, so 45.9 becomes 45.
	/// </summary>
	public void SetLifeBar(float s)
	{
		if(s<=100)
			lifeLeft=(int)s;
		else
			lifeLeft=100;
		theSlider.sliderValue=lifeLeft/100f;
	}
	
	public void SetLife(int s)
	{
		if(s<=100)
			lifeLeft=s;
		else
			lifeLeft=100;
		theSlider.sliderValue=lifeLeft/100f;
		GameObject.FindGameObjectWithTag("Player").SendMessage("SetHealth",lifeLeft,SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Shows the enemy bar over the hit enemy and restarts its 0.5 s display timer. Repeated hits
	/// keep it visible and move it to the newest enemy.
	/// </summary>
	public void SetEnemyLifeBar(float oldLife,float deltaLife,Transform theEnemy)
	{
		enemyLifeBar.transform.FindChild("Background").GetComponent<UISprite>().enabled=true;
		enemyLifeBar.transform.FindChild("Foreground").GetComponent<UISprite>().enabled=true;
	        pos = theEnemy.position;
	        labelPosNGUI = theCamera.WorldToScreenPoint (pos);
			labelPosNGUI.x = -400 + labelPosNGUI.x * screenWidthR;
			labelPosNGUI.y = -240 + labelPosNGUI.y * screenHeightR;
	        showOldTime=0;
	        isShow=true;
			// The enemies pass their health after this hit, which is the new bar value; it is shown
			// 0.1 s later in Update.
			newLife=oldLife;
			theEnemyTransform=theEnemy;
	}
	
	public void GameOver()
	{
		// Update calls this on timeout, and it is public for other callers. It shows the fail
		// panel with the kill score, plays the fail sound, pauses through isStoped, and clears the
		// carried guns.
		GameObject.FindGameObjectWithTag("Ad").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
        audio.volume=MyDefine.volumn;
		audio.PlayOneShot(failSound);
		Debug.Log("failsound");
		GameObject go=(GameObject)Instantiate(failPanel);
		
		go.transform.FindChild("OverPanelAni").FindChild("Title").GetComponent<UILabel>().text="MISSION  FAILED";
		go.transform.FindChild("OverPanelAni").FindChild("MoneyRewards").GetComponent<UILabel>().text="X"+scoreInThisLevel;
		go.transform.parent=GameObject.Find("Panel").transform;
		go.transform.localPosition=new Vector3(0,0,-3);
		go.transform.localScale=new Vector3(1,1,1);
		MyDefine.isStoped=true;
		MyDefine.InitGun();
	}
	
	//kill zombie or players
	public void AddScore(int s)
	{
		// The amount decides the kind of kill. Exactly 150 counts as a headshot and plays its
		// sound, under 100 counts as a normal kill, and any other amount only adds score.
		scoreInThisLevel+=s;
		if(s ==150)//if is headshot
		{
			headShootNum++;
			 audio.volume=MyDefine.volumn;
			audio.PlayOneShot(headHitSound);
		}
		else if (s<100)
		{
			usalKillNum++;
		}
		
		//money
		PlayerPrefs.SetInt("money",PlayerPrefs.GetInt("money",0)+s);
		//level total
		if(mapID==1)
		{
			int lastScore=PlayerPrefs.GetInt("score"+nowLevel,0);
			if(lastScore<scoreInThisLevel)
			{
				PlayerPrefs.SetInt("score"+nowLevel,scoreInThisLevel);
		        PlayerPrefs.SetInt("total1", PlayerPrefs.GetInt("total1", 0)+scoreInThisLevel-lastScore);
			}
		}
		else if(mapID==2)
		{
			int lastScore=PlayerPrefs.GetInt("scoreMapTwo"+nowLevel,0);
			if(lastScore<scoreInThisLevel)
			{
				PlayerPrefs.SetInt("scoreMapTwo"+nowLevel,scoreInThisLevel);
		        PlayerPrefs.SetInt("total2", PlayerPrefs.GetInt("total2", 0)+scoreInThisLevel-lastScore);
			}
		}
		
	}
	
	
	
}
