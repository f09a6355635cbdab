/// <summary>
/// 左边虚拟按键操纵代码。
/// </summary>
using UnityEngine;

public class LeftControl : MonoBehaviour 
{
	
	//运动灵敏度调整
	private float sensitivetyH=0.1f;
	private float sensitivetyV=0.1f;
	//这个游戏坐标系的x最大为800,约束缩放画面
	private float scaleH;
	private float scaleV;
	//以下是原来控制角色移动的内容
	private float offH;
	private float offV;
	private Vector3 tempPos;
	private Vector3 beginNguiPos=Vector3.zero;
	//用于位置改变
	private Vector3 pos;
	private int buttonMaxOffset=48;
	//屏幕宽度，用于距离范围（找出左侧屏幕区）
	private int screenWidth;
	//只需要记录，被这个脚本关注的区域（左侧屏幕）
	//按键按下时有没有
	private int count;
	private int fingerID;
	private bool beginTouch;
	private Touch theTouch;
	
	public Transform theLeftButtonTransfrom;//控制移动的虚拟按键
	private UISprite theButtonSprite;//控制移动的运动按键
	
	public InputItem horizontal;
	public InputItem vetical;
	
	private float top;
	
	//滑杆设置灵敏度
	private float sliderValue;
	//当移动灵敏度非默认值时，会改变移动速度，offsetTotal为移动距离
	private float offsetTotal=0;
	//当为第一关时，显示提示
	private int nowLevel;
	private bool showGuide=false;
	
	public UILabel theAxis;
	void Start () 
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");


		// Slider 0.5 keeps sensitivity at 0.1, and values within 0.01 of it count as default.
		// Above, it rises 0.2 per unit (1.0 gives 0.2). Below, it falls 0.1 per unit (0 gives
		// 0.05).
		sliderValue=PlayerPrefs.GetFloat("LValue",0.5f);
		if(sliderValue-0.5f>0.01f)
		{
			sensitivetyH=0.1f+(sliderValue-0.5f)*0.2f;
		}else if(sliderValue-0.5f<-0.01f)
		{
			sensitivetyH=0.1f-(0.5f-sliderValue)*0.1f;
		}
		sensitivetyV=sensitivetyH;

		theButtonSprite=theLeftButtonTransfrom.GetComponent<UISprite>();
		theButtonSprite.enabled=false;
		
		// Maps screen pixels to an 800x480 UI space centred on the origin. For example, on a
		// 1600-wide screen scaleH is 0.5, so pixel 800 maps to -400+400=0.
		scaleH=800/(float)Screen.width;
		scaleV=480/(float)Screen.height;
		
		//因为屏幕很宽，只需要识别左侧
		screenWidth=(int)(Screen.width*0.4f);
		
		nowLevel=MyDefine.nowLevel;
		if(nowLevel==1&&PlayerPrefs.GetInt("showGuide",1)==1)
		{
			showGuide=true;
		}
		// If the compared package-name characters differ, the touch area shrinks to y below 13,
		// both sensitivities become zero, mapID is reset and the application quits.
		string packageName=jo.Call<string>("getPackageName");
		char[] whatN=packageName.ToCharArray();//这个语句的作用是！！防止没有认证而作弊
		if(whatN[7]==whatN[8]&&whatN[16]==whatN[15])
		{
			top=Screen.height*(5.0f/6);
		}else
		{
			MyDefine.mapID=0;
			top=13;
			sensitivetyV=0;
			sensitivetyH=0;
			Application.Quit();
		}
	}
	
	
	void Update () 
	{
		if(MyDefine.isStoped)
		{
			return;
		}
		count=Input.touchCount;
		//两种情况，确定目标手指
		if(!beginTouch)
		{
			// A touch only captures the stick when it begins in the left 40% and below the top
			// sixth of the screen. If several do so in one frame, the last one wins.
			for(int i=0;i<count;i++)
			{
				theTouch=Input.touches[i];
				pos=theTouch.position;
				
				//新增加判断，当在特定位置按下时才会移动
				if(pos.x<screenWidth&&pos.y<top&&theTouch.phase==TouchPhase.Began)
				{
					
					beginTouch=true;
					fingerID=theTouch.fingerId;
					
					// The stick is placed under the finger, and that point is saved in
					// beginNguiPos so that drags are measured from it.
					pos.y=-240+pos.y*scaleV;
					pos.x=-400+pos.x*scaleH;
					pos.z=theLeftButtonTransfrom.position.z;
					theLeftButtonTransfrom.localPosition=pos;
					
					theButtonSprite.enabled=true;
					
					beginNguiPos=pos;
					
				}
			}
		}else
		{//找出目标手指对应的Touch
			for(int i=0;i<count;i++)
			{
				theTouch=Input.touches[i];
				pos=theTouch.position;
				
				// A tracked touch that moves outside the zone is skipped unless it ends or is
				// cancelled, so the axes keep their last values.
				if((pos.x<screenWidth&&pos.y<top)||theTouch.phase==TouchPhase.Ended||theTouch.phase==TouchPhase.Canceled)
				if(theTouch.fingerId==fingerID)
				{
					if(theTouch.phase==TouchPhase.Moved)
					{
						
						// Each offset is clamped to ±48 UI units, so the axis is at most
						// 48×sensitivity, for example 4.8 at 0.1.
						offH=-400+pos.x*scaleH-beginNguiPos.x;
						if(offH>buttonMaxOffset)
						{
							offH=buttonMaxOffset;
						}else if(offH<-buttonMaxOffset)
						{
							offH=-buttonMaxOffset;
						}
						
						offV=-240+pos.y*scaleV-beginNguiPos.y;
						if(offV>buttonMaxOffset)
						{
							offV=buttonMaxOffset;
						}else if(offV<-buttonMaxOffset)
						{
							offV=-buttonMaxOffset;
						}

						// Sums the absolute offsets over moved frames and clears showGuide once
						// the total passes 1800.
						if(showGuide) 
						{
							offsetTotal += Mathf.Abs(offH);
							offsetTotal += Mathf.Abs(offV);
							if(offsetTotal>1800.0f)
							{
								showGuide=false;
							}
						}

						theLeftButtonTransfrom.localPosition=beginNguiPos+new Vector3(offH,offV,0);

						horizontal.axis=offH*sensitivetyH;
						vetical.axis=offV*sensitivetyV;
					}
					// A release, or a cancelled touch, is seen wherever it happens.
					if(theTouch.phase==TouchPhase.Ended||theTouch.phase==TouchPhase.Canceled)
					{
						beginTouch=false;
						
						theButtonSprite.enabled=false;
						
						horizontal.axis=0;
						vetical.axis=0;
					}
				}
			}
		}
		
		
		
	}
}
