using UnityEngine;

/// <summary>
/// The enemies' weapon: SetEnemy sends the damage and the hit percentage for the level, and each
/// shot (Attack from the soldier's and robot's ShootTrue, Fire from Zombie.Shoot) hands the damage
/// to the player. Attack hits only when a roll below the hit percentage comes up; with no
/// percentage set every shot hits.
/// </summary>
public class SporadicAnimation : MonoBehaviour {

	private float damage = 10;

	private int hitPercentage = 100;

	public void SetDamage(float value)
	{
		damage = value;
	}

	public void SetHitPercentage(int value)
	{
		hitPercentage = value;
	}

	public void Attack(bool isAttack)
	{
		if(Random.Range(0,100) < hitPercentage)
		{
			HitPlayer();
		}
	}

	public void Fire()
	{
		HitPlayer();
	}

	private void HitPlayer()
	{
		GameObject.FindGameObjectWithTag("Player").SendMessage("ApplyDamage",damage,SendMessageOptions.DontRequireReceiver);
	}
}
