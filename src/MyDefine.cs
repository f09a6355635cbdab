/*
 * Static state shared across scenes: the chosen map and level, volume, the pause flag, and the
 * guns, bullet counts and medical items held during a level.
 */
using UnityEngine;
public static class MyDefine
{
	public static bool isStoped;
	
	public static int panelID;
	
	public static bool sceneMusicOn;
	
	public static int nowLevel=6;
	
	public static float volumn=1.0f;
	
	public static bool menuPanelIsMoving;
	
	public static bool isBackToWelcome;
	
	public static int mapID=2;
	
	public static bool isBuying;
	
	public static bool hasAK47;
	public static bool hasMP5;
	public static bool hasShotGun;
	public static bool hasSniper;
	
	public static int ak47BulletNum=0;
	public static int mp5BulletNum=0;
	public static int shotGunBulletNum=0;
	public static int sniperBulletNum=0;
	
	public static int medcialNum=0;
	
	public static void Init()
	{
		isStoped=false;
		menuPanelIsMoving=false;
	}
	
	/// <summary>
	/// Clears every gun flag, bullet count and medical count. Level calls this when a level is won
	/// or lost.
	/// </summary>
	public static void InitGun()
	{
		hasAK47 = false;
		hasMP5 = false;
		hasShotGun = false;
		hasSniper = false;
		ak47BulletNum=0;
		mp5BulletNum=0;
		shotGunBulletNum=0;
		sniperBulletNum=0;
		medcialNum=0;
	}
}
