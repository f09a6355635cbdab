/// <summary>
/// 右边虚拟按键操纵代码。
/// </summary>
using UnityEngine;

public class RightControl : MonoBehaviour 
{
	//运动灵敏度调整
	private float sensitivetyH=0.04f;
	private float sensitivetyV=0.015f;
	//这个游戏坐标系的x最大为800,约束缩放画面
	private float scaleH;
	private float scaleV;
	//以下是原来控制角色移动的内容
	private Vector3 pos=Vector3.zero;
	private Vector3 tempPos;
	//判断移动的范围（只在右边移动）
	private int screenWidth;
	//判断有没有要观察的触点，与需记录的触点记号
	private int count;
	private int fingerID;
	private bool beginTouch;
	private Touch theTouch;
	private Vector2 deltaP;
	public InputItem horizontal;
	public InputItem vetical;
	//判断需要开火的虚拟按钮
	public Transform fireButton;
	private int ftop;
	private int fbottom;
	private int fleft;
	private int fright;
	
	//滑杆设置灵敏度
	private float sliderValue=0.5f;
	//当移动灵敏度非默认值时，会改变移动速度，offsetTotal为移动距离
	private float offsetTotal=0;
	//当为第一关时，显示提示
	private int nowLevel;
	private bool showGuide=false;
	//当远近景切换时，改变速度
	public bool isAiming=false;
	/// <summary>
	/// Start converts UI x 320 to screen pixels, for example 720 on an 800-wide screen. While
	/// aiming, only drags starting left of it are taken.
	/// </summary>
	private int nearToFarNguiPos=320;
	private float oldSensitiveyH;
	private float oldSensitiveyV;
	private int fireButtonWidth=49;
	void Start ()
	{
		
		// Slider 0.5 keeps 0.04/0.015. At 1.0 both values double to 0.08/0.03, for example
		// 0.04+(1.0-0.5)×0.08. At 0 they halve to 0.02/0.0075.
		sliderValue=PlayerPrefs.GetFloat("RValue",0.5f);
		if(sliderValue-0.5f>0.01f)
		{
			sensitivetyH=0.04f+(sliderValue-0.5f)*0.08f;
			sensitivetyV=0.015f+(sliderValue-0.5f)*0.03f;
		}else if(sliderValue-0.5f<-0.01f)
		{
			sensitivetyH=0.04f-(0.5f-sliderValue)*0.04f;
			sensitivetyV=0.015f-(0.5f-sliderValue)*0.015f;
		}
		
		scaleH=800/(float)Screen.width;
		scaleV=480/(float)Screen.height;
		
		//因为屏幕很宽，只需要识别右侧
		screenWidth=(int)(Screen.width*0.4f);
		
		nowLevel=MyDefine.nowLevel;
		if(nowLevel==1&&PlayerPrefs.GetInt("showGuide",1)==1)
		{
			showGuide=true;
		}

		//隔离攻击虚拟按键
		nearToFarNguiPos=(int)((nearToFarNguiPos+400)/scaleH);

		// The base values are saved so that SetSensitivety scales from them instead of
		// compounding, and BackSensitivety restores them.
		oldSensitiveyH=sensitivetyH;
		oldSensitiveyV=sensitivetyV;


		// Converts the fire button's box, ±49 UI units around its local position, to screen pixels
		// so that touches starting on it never steer the view.
		ftop = (int)((fireButton.localPosition.y+fireButtonWidth+240)/scaleV);
		fbottom=(int)((fireButton.localPosition.y-fireButtonWidth+240)/scaleV);
		fleft=(int)((fireButton.localPosition.x-fireButtonWidth+400)/scaleH);
		fright=(int)((fireButton.localPosition.x+fireButtonWidth+400)/scaleH);

	}

	public void SetSensitivety(float times)
	{
		sensitivetyH=oldSensitiveyH*times;
		sensitivetyV=oldSensitiveyV*times;
	} 

	public void BackSensitivety()
	{
		sensitivetyH=oldSensitiveyH;
		sensitivetyV=oldSensitiveyV;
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
			// Only a touch that begins right of the 40% line and outside the fire box is captured.
			// As on the left, the last match in a frame wins.
			for(int i=0;i<count;i++)
			{
				theTouch=Input.touches[i];
				pos=theTouch.position;
				//新增加判断，当在特定位置按下时才会移动
				if(pos.x>screenWidth && theTouch.phase==TouchPhase.Began)
				{

					if(pos.x>fright||pos.x<fleft||pos.y>ftop||pos.y<fbottom)
					{
						if(isAiming)
						{
							if(pos.x<nearToFarNguiPos)
							{
								beginTouch=true;
								fingerID=theTouch.fingerId;
							}

						}else
						{
							beginTouch=true;
							fingerID=theTouch.fingerId;
						}

					}

				}
			}
		}else
		{//找出目标手指对应的Touch
			for(int i=0;i<count;i++)
			{
				theTouch=Input.touches[i];
				// Unlike the left stick, the tracked touch is followed anywhere on the screen.
				if(theTouch.fingerId==fingerID)
				{
					if(theTouch.phase==TouchPhase.Moved)
					{
						// Uses the per-frame finger delta rather than distance from a start point,
						// so a resting finger gives zero through the Stationary branch.
						deltaP=theTouch.deltaPosition;

							horizontal.axis=deltaP.x*sensitivetyH;
							vetical.axis=deltaP.y*sensitivetyV;
							
							// The guide ends once the summed absolute axis output exceeds 5.5.
							if(showGuide) 
							{
									offsetTotal += Mathf.Abs(horizontal.axis);
									offsetTotal += Mathf.Abs(vetical.axis);
									if(offsetTotal>5.5f)
									{
										showGuide=false;
									}
							}
					}else if(theTouch.phase==TouchPhase.Ended||theTouch.phase==TouchPhase.Canceled)
					{
						beginTouch=false;
						horizontal.axis=0;
						vetical.axis=0;
					}
					else if(theTouch.phase==TouchPhase.Stationary)
					{
						horizontal.axis=0;
						vetical.axis=0;
					}
				}
				
				
			}
		}
	}
}
