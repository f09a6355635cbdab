/*
 * Sets every gun flag, all four bullet counts and the medkit count before calling
 * MyDefine.InitGun, so any one left unreset shows up as a true flag or a nonzero sum.
 */
using Xunit;

public class BuildTests : Fresh
{
	[Fact]
	public void InitGun_clears_bought_guns_ammo_and_medkits()
	{
		MyDefine.hasAK47 = MyDefine.hasMP5 = MyDefine.hasShotGun = MyDefine.hasSniper = true;
		MyDefine.ak47BulletNum = MyDefine.mp5BulletNum = MyDefine.shotGunBulletNum = MyDefine.sniperBulletNum = 30;
		MyDefine.medcialNum = 2;
		MyDefine.InitGun();
		Assert.False(MyDefine.hasAK47 || MyDefine.hasMP5 || MyDefine.hasShotGun || MyDefine.hasSniper);
		Assert.Equal(0, MyDefine.ak47BulletNum + MyDefine.mp5BulletNum + MyDefine.shotGunBulletNum + MyDefine.sniperBulletNum + MyDefine.medcialNum);
	}
}
