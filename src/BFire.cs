/// <summary>
/// 开火虚拟按键操纵代码。
/// </summary>
using UnityEngine;

public class BFire : MonoBehaviour 
{		
	public InputItem theInput;
	
	//注意，因为锁定敌人的脚本使用了，前一帧的状态，所这里要延迟一帧擦除数据
	private bool closeDown;
	private bool closeUp;
	
	void Start () 
	{
		theInput.up=false;
		theInput.down=false;
		theInput.got=false;
	}
	
	/// <summary>
	/// Each flag survives two frames. OnPress sets down and clears closeDown, the next pass only
	/// sets closeDown, and the pass after that clears down. up is held the same way, and got is
	/// cleared with it.
	/// </summary>
	void LateUpdate() 
	{
		if(theInput.down)
		{
			if(closeDown)
			{
				theInput.down=false;
			}else
			{
				closeDown=true;
			}
		}
		if(theInput.up)
		{
			if(closeUp)
			{
				theInput.up=false;
				theInput.got=false;
			}else
			{
				closeUp=true;
			}
		}
	}
	
	void OnPress(bool isDown) 
	{
		if(MyDefine.isStoped)
		{
			return;
		}
		// A press clears up and a release clears down, so the two are never left set together.
		if(isDown)
		{
			theInput.up=false;
			theInput.got=true;
			
			theInput.down=true;	
			closeDown=false;
		}else
		{
			theInput.down=false;
			theInput.got=false;
			
			theInput.up=true;
			closeUp=false;
		}
	}
}
