// Stand-in for the FPS controller kit's weapons and pick-ups: the fields that the game's FPSPlayer
// reads and the scenes set, the gun itself and the gun pick-up. A plain stand-in for the kit.
using UnityEngine;

public class PlayerWeapons : MonoBehaviour
{
	public GameObject[] weaponOrder;
	public int currentWeapon;
	public bool switching;
	public int totalWeapons = 1;
	public int maxWeapons = 2;
}

/// <summary>
/// The gun: it reads the fire button's InputItem (a frame after the button sets it, as BFire's
/// comment says) and on a press casts a ray from the main camera along its forward, sending
/// ApplyDamage(damage) upwards to what it hits.
/// </summary>
public class WeaponBehavior : MonoBehaviour
{
	public bool canZoom = true;
	public Behaviour theCrosshair;
	public bool lastReload;
	public bool addsToTotalWeaps = true;
	public bool haveWeapon = true;
	public bool dropWillDupe;
	public InputItem fireInput;
	public float damage = 50;
	public float range = 200;
	public LayerMask hitMask = -1;
	public AudioClip fireSound;
	bool wasDown;

	void Update()
	{
		bool down = fireInput != null && fireInput.down;
		if (down && !wasDown && Camera.main != null)
		{
			AudioSource.PlayClipAtPoint(fireSound, transform.position);
			Transform cam = Camera.main.transform;
			RaycastHit hit;
			if (Physics.Raycast(cam.position, cam.forward, out hit, range, hitMask))
				hit.collider.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
		}
		wasDown = down;
	}
}

public class WeaponPickup : MonoBehaviour
{
	public int weaponNumber;
	public Texture2D weaponPickupReticle;
	public bool removeOnUse = true;

	/// <summary>
	/// Sent by FPSPlayer on Use: the player's gun weaponNumber becomes had, in place of the gun in
	/// hand when it has maxWeapons already, and is the one held.
	/// </summary>
	void PickUpItem()
	{
		PlayerWeapons weaps = GameObject.FindWithTag("Player").GetComponent<FPSPlayer>().weaponObj.GetComponent<PlayerWeapons>();
		GameObject held = weaps.weaponOrder[weaps.currentWeapon];
		WeaponBehavior weap = weaps.weaponOrder[weaponNumber].GetComponent<WeaponBehavior>();
		if (!weap.haveWeapon && weap.addsToTotalWeaps)
		{
			if (weaps.totalWeapons == weaps.maxWeapons)
				held.GetComponent<WeaponBehavior>().haveWeapon = false;
			else
				weaps.totalWeapons++;
		}
		weap.haveWeapon = true;
		held.SetActive(false);
		weap.gameObject.SetActive(true);
		weaps.currentWeapon = weaponNumber;
		if (removeOnUse)
			Destroy(gameObject);
	}
}

public class HealthPickup : MonoBehaviour
{
	public Texture2D healthPickupReticle;
}

public class AmmoPickup : MonoBehaviour
{
	public Texture2D ammoPickupReticle;
}
