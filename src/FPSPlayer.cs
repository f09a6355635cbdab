/*
 * Drives a first-person player's time controls, zoom, pick-up targeting and health. Update toggles
 * pause, eases Time.timeScale toward or away from bullet-time speed, and sets zoomDelay from the
 * Ironsights zoom mode. FixedUpdate then uses zoomDelay to tell a zoom tap from a hold, handles
 * the quit and restart keys, and casts a forward ray that picks a pick-up reticle and sends
 * pick-up messages. Both loops fetch sibling components and the current WeaponBehavior (through
 * PlayerWeapons on weaponObj) on every call instead of caching them. HealPlayer and ApplyDamage
 * change hitPoints and mirror it to Level.theLevel's life bar, and ApplyDamage calls Die when
 * hitPoints falls below 1, after which both return early.
 */
using UnityEngine;

/// <summary>
/// Expects Ironsights, FPSRigidBodyWalker and at least one AudioSource on the same GameObject, plus
/// a PlayerWeapons on weaponObj; Update and FixedUpdate fetch and index these every frame, so each
/// must be present.
/// </summary>
public class FPSPlayer : MonoBehaviour
{
        [HideInInspector]
        public GameObject[] children;                                   //Holds object and all child objects to disable if dead
        [HideInInspector]
        public GameObject weaponCameraObj;                      	//WeaponCamera to clear if gun clips
        [HideInInspector]
        public GameObject weaponObj;                                    //Weapons prefab (parent to weapons)
        [HideInInspector]
        public GameObject painFadeObj;                                 	//Pain screen object

        [HideInInspector]
        public GameObject levelLoadFadeObj;                             //Level load fade object

        [HideInInspector]
        public GameObject healthGuiObj;                        	//HealthStatus prefab
        [HideInInspector]
        public GameObject healthGuiObjInstance;                 //Used to Destroy() and recreate healthGuiObj
        [HideInInspector]
        public GameObject helpGuiObj;                      	//HelpScreen prefab
        [HideInInspector]
        public GameObject helpGuiObjInstance;               	//Used to Destroy() and recreate helpGuiObj

        [HideInInspector]
        public GameObject PickUpGuiObj;                     //Used to display the pick-up reticle

        [HideInInspector]
        public GameObject PickUpGuiObjGuiObjInstance;   //Used to Destroy() and recreate PickUpGuiObj

        [HideInInspector]
        private AudioSource[] aSources;                      //AudioSource componentso

        private Transform mainCamTransform;             //Players main camera
        /// <summary>
        /// A pause press restores exactly this value, so pausing partway through a bullet-time ease
        /// (for example at 0.6) resumes at 0.6, and the easing carries on from there.
        /// </summary>
        private float pausedTime;                                               //Stores TimeScale before game pause
        [HideInInspector]
        public bool bulletTimeActive = false;           //Bullet time on or off

        /// <summary>
        /// Set to Time.time on the first fixed step after zoomed turns from true to false.
        /// </summary>
        private float zoomStopTime;                             //When Zoom activated
        [HideInInspector]
        public bool zoomed = false;                              //Used to zoom in
        /// <summary>
        /// True from the press edge until the matching release, so the press branch runs once while
        /// the button stays down.
        /// </summary>
        private bool zoomStartState;
        /// <summary>
        /// Compared with zoomStart on each press and release edge to tell a tap from a hold.
        /// </summary>
        private float zoomEnd;                                                  //When Zoom deactivated
        /// <summary>
        /// Counterpart of zoomStartState for the release edge, so release handling runs once per
        /// release.
        /// </summary>
        private bool zoomEndState;

        /// <summary>
        /// Held false while zoomed, so zoomStopTime is stamped only on the step where zoom ends.
        /// </summary>
        private bool zoomBtnState = true;
        /// <summary>
        /// Starting value only; the first press overwrites it before any press comparison reads it.
        /// </summary>
        private float zoomStart = -2;
        /// <summary>
        /// Seconds, scaled by Time.timeScale, that separate a tap from a hold; Update rewrites it
        /// every frame from Ironsights.zoomMode, so this 0.4 lasts only until the first Update.
        /// </summary>
        private float zoomDelay = 0.4f;

        /// <summary>
        /// True while the pick-up reticle is showing; FixedUpdate calls UpdateReticle(true) only
        /// when this is set, so the weapon reticle is restored once rather than every step.
        /// </summary>
        private bool crosshairTextureState;

        private bool crosshairVisibleState = true;

        //Pick-up reticle
        public Texture2D pickupReticle;
        public GameObject myPickUpReticle;

        public Texture2D swapReticle;
        /// <summary>
        /// Consulted only when the weapon slots are full and the target weapon is new: true shows
        /// swapReticle, false uses the weapon's own reticle or the default pick-up reticle.
        /// </summary>
        public bool useSwapReticle = true;

        public Texture2D noPickupReticle;

        /// <summary>
        /// Texture chosen for the current Usable target; it keeps its old value on steps where the
        /// choice is skipped.
        /// </summary>
        private Texture2D pickupTex;
        private Color pickupReticleColor = Color.white;

        private Color reticleColor = Color.white;

        /// <summary>
        /// Edge latch for the use input: it returns to true only after use is released, so holding
        /// use sends the pick-up messages once.
        /// </summary>
        private bool pickUpBtnState = true;

        [HideInInspector]
        public LayerMask rayMask;                                       //Layers the player weapon raycast / collision

        [HideInInspector]
        public bool restarting;

        public float hitPoints = 100;                           //Hit points
        /// <summary>
        /// HealPlayer never raises hitPoints above this; ApplyDamage does not look at it.
        /// </summary>
        public float maximumHitPoints = 200;

        /// <summary>
        /// Earliest Time.time at which another pain sound may play; the starting -1 lets the first
        /// hit play at once.
        /// </summary>
        private float gotHitTimer = -1;

        //Pain
        public AudioClip painLittle;
        public AudioClip painBig;
        public AudioClip painDrown;
        public AudioClip gasp;
        public AudioClip catchBreath;
        public AudioClip die;
        public AudioClip dieDrown;
        public AudioClip jumpfx;
        public AudioClip enterBulletTimeFx;                //Bullet time on
        public AudioClip exitBulletTimeFx;                //Bullet time off

        public Color PainColor = new Color(.75f, 0, 0, .5f);   //Color to flash player when they get hit
        /// <summary>
        /// Used as a divisor in ApplyDamage, so a larger value gives a smaller kick per point of
        /// damage.
        /// </summary>
        public float painScreenKickAmt = .016f;      //diminishes screen kick from pain as damage taken mounts

        /// <summary>
        /// Target Time.timeScale while bullet time is on; Update eases toward it instead of
        /// jumping.
        /// </summary>
        public float bulletTimeSpeed = .35f;        //Speed multiplier

        public bool useAxisInput = false;        //Whether to use key-pair or axis input method

        public KeyCode moveForward;
        public KeyCode moveBack;
        public KeyCode strafeLeft;
        public KeyCode strafeRight;
        public KeyCode crouch;
        public KeyCode sprint;
        public InputItem myZoom;
        public KeyCode reload;
        public KeyCode fireMode;
        public KeyCode holsterWeapon;
        public KeyCode selectNextWeapon;
        public KeyCode selectPreviousWeapon;
        public KeyCode selectWeapon1;
        public KeyCode selectWeapon2;
        public KeyCode selectWeapon3;
        public KeyCode selectWeapon4;
        public KeyCode selectWeapon5;
        public KeyCode selectWeapon6;
        public KeyCode selectWeapon7;
        public KeyCode selectWeapon8;
        public KeyCode selectWeapon9;
        public KeyCode selectWeapon10;
        public KeyCode dropWeapon;
        public InputItem myUse;
        public KeyCode moveObject;
        public KeyCode throwObject;
        public KeyCode enterBulletTime;
        public KeyCode showHelp;
        public KeyCode restartScene;
        public KeyCode pauseGame;
        public KeyCode exitGame;

        void Start()
        {
                // Cached once; the pick-up ray, the pain and death sounds and the screen kick all
                // use this transform.
                mainCamTransform = Camera.main.transform;
                // Time.timeScale carries over a scene load, so a reload made while paused or in
                // bullet time is reset to normal speed here.
                Time.timeScale = 1;

                // Turns off collisions between these fixed pairs of layer indices for the whole
                // physics world, not just for this player.
                Physics.IgnoreLayerCollision(11, 12);
                Physics.IgnoreLayerCollision(12, 12);
                Physics.IgnoreLayerCollision(11, 9);
                Physics.IgnoreLayerCollision(9, 13);
                Physics.IgnoreLayerCollision(8, 13);
                Physics.IgnoreLayerCollision(8, 12);
                Physics.IgnoreLayerCollision(8, 11);
                Physics.IgnoreLayerCollision(8, 10);
                Physics.IgnoreLayerCollision(8, 9);

                //Instantiate Level Load Fade GUI
                GameObject tmp = Instantiate(levelLoadFadeObj) as GameObject;
                // Starts a LevelLoadFade as the scene begins; the restart path calls the same
                // method with 2 and false.
                tmp.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1, true);

                //Set up pickupReticle colors
                pickupReticleColor.a = .5f;
        }

        void Update()
        {
                //Ironsights access
                Ironsights iron = GetComponent<Ironsights>();

                //Sound
                AudioSource[] audios = GetComponents<AudioSource>();
                // The first AudioSource plays the bullet-time cues, and its pitch follows the time
                // scale so sounds slow down with the game.
                AudioSource snd0 = audios[0];

                //Pause GAME
                if (Input.GetKeyDown(pauseGame))
                {
                        // A scale above zero means the game is running: store it and freeze; the
                        // next press puts back the stored value.
                        if (Time.timeScale > 0)
                        {
                                pausedTime = Time.timeScale;
                                Time.timeScale = 0;
                        }
                        else
                        {
                                Time.timeScale = pausedTime;
                        }
                }

                //BulletTime
                if (Input.GetKeyDown(enterBulletTime))
                {
                        // Only flips the flag and plays a cue; the slow-down itself comes from the
                        // easing below, so the change is gradual.
                        if (!bulletTimeActive)
                        {
                                snd0.clip = enterBulletTimeFx;
                                snd0.PlayOneShot(snd0.clip, 1.0f);
                                bulletTimeActive = true;
                        }
                        else
                        {
                                snd0.clip = exitBulletTimeFx;
                                snd0.PlayOneShot(snd0.clip, 1.0f);
                                bulletTimeActive = false;
                        }
                }

                //Slo-mo sound effect
                snd0.pitch = Time.timeScale;

                //Adjust time settings
                if (Time.timeScale > 0)
                {
                        // Skipped while paused, so a zero scale is never eased away. MoveTowards
                        // moves by three times the scaled deltaTime; with deltaTime 0.02 at scale
                        // 1 it drops 0.06 per frame toward bulletTimeSpeed, and the steps get
                        // smaller as the scale falls.
                        if (bulletTimeActive)
                        {
                                Time.timeScale = Mathf.MoveTowards(Time.timeScale, bulletTimeSpeed, Time.deltaTime * 3);
                        }
                        else if (1 - Mathf.Abs(Time.timeScale) > .05f)
                        {
                                // Eases back toward 1 while more than 0.05 away, then the else
                                // branch snaps to exactly 1; a scale above 1 also lands in that
                                // else branch because 1 - |scale| is then negative.
                                Time.timeScale = Mathf.MoveTowards(Time.timeScale, 1, Time.deltaTime * 3);
                        }
                        else
                        {
                                Time.timeScale = 1;
                        }
                }

                // Turns the zoom mode into FixedUpdate's tap/hold threshold: 0 ends zoom on any
                // release (hold), 999 means a release almost never ends it (toggle), and 0.4 lets
                // a short tap toggle while a longer hold unzooms on release.
                switch (iron.zoomMode)
                {
                        case Ironsights.zoomType.both:
                                zoomDelay = .4f;
                                break;
                        case Ironsights.zoomType.hold:
                                zoomDelay = 0.0f;
                                break;
                        case Ironsights.zoomType.toggle:
                                zoomDelay = 999;
                                break;
                }
        }

        /// <summary>
        /// Runs on the physics step, so input is sampled per fixed step; while Time.timeScale is 0
        /// it does not run, so zoom, pick-up and the quit/restart keys are not handled during
        /// pause.
        /// </summary>
        void FixedUpdate()
        {
                //Player Ironsights access
                Ironsights iron = GetComponent<Ironsights>();

                //Player Walker access
                FPSRigidBodyWalker walke = GetComponent<FPSRigidBodyWalker>();

                //Player weapon switch access
                PlayerWeapons weaps = weaponObj.GetComponent<PlayerWeapons>();

                //Player weapon script access
                WeaponBehavior weap = weaps.weaponOrder[weaps.currentWeapon].GetComponent<WeaponBehavior>();

                //Exit GAME
                if (Input.GetKey(exitGame))
                {
                        // Ends the process outright in standalone builds; in the editor or web
                        // player the key does nothing.
                        if (!Application.isEditor && !Application.isWebPlayer)
                        {
                                System.Diagnostics.Process.GetCurrentProcess().Kill();
                        }
                }

                //Restart GAME
                if (Input.GetKey(restartScene))
                {
                        // Uses GetKey, so this block repeats on every fixed step while the key is
                        // held; time is set back to normal speed before the fade starts.
                        Time.timeScale = 1;

                        //Fade out level and load next
                        GameObject tmp = Instantiate(levelLoadFadeObj) as GameObject;
                        tmp.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 2, false);

                        restarting = true;

                        // Disables each MonoBehaviour on every listed object and its children; the
                        // as-cast and check skip anything that is not a MonoBehaviour.
                        foreach (GameObject child in children)
                        {
                                Component[] comp = child.GetComponentsInChildren<MonoBehaviour>();
                                foreach (Component c in comp)
                                {
                                        MonoBehaviour s = c as MonoBehaviour;
                                        if (s)
                                        {
                                                s.enabled = false;
                                        }
                                }
                        }
                }

                //Zoom TOGGLE
                //NOTE: I use alot of variable timing here to prevent animation glitching when iron sight effects interact with animations.  Not fun at all, but it works.
                if (myZoom.down && weap.canZoom)
                {
                        // Runs the press logic unless the player is both climbing and lowering the
                        // gun for it; in that case the held button goes to the else branch and is
                        // handled as a release.
                        if (!walke.climbing || !walke.lowerGunForClimb)
                        {
                                // Press edge, once per press. zoomEnd holds the last release time,
                                // so zoomEnd - zoomStart is normally zero or negative and falls
                                // below any non-negative delay, which means a press flips zoomed
                                // and the crosshair.
                                if (!zoomStartState)
                                {
                                        //Start interval
                                        zoomStart = Time.time;
                                        zoomStartState = true;
                                        zoomEndState = false;

                                        // Example in both mode at scale 1: release at 5.0, press
                                        // at 7.0 gives -2, which is below 0.4, so zoom toggles.
                                        if (zoomEnd - zoomStart < zoomDelay * Time.timeScale)
                                        {
                                                if (!zoomed)
                                                {
                                                        zoomed = true;
                                                        weap.theCrosshair.enabled = false;
                                                }
                                                else
                                                {
                                                        zoomed = false;
                                                        weap.theCrosshair.enabled = true;
                                                }
                                        }
                                }
                        }
                        else if (!zoomEndState)
                        {
                                //End interhval
                                zoomEnd = Time.time;
                                zoomEndState = true;
                                zoomStartState = false;

                                // Release forced by climbing with the gun lowered, with the same
                                // hold test as a normal release.
                                if (zoomEnd - zoomStart > zoomDelay * Time.timeScale)
                                {
                                        zoomed = false;
                                        weap.theCrosshair.enabled = true;
                                }
                        }
                }
                else if (!zoomEndState)
                {
                        //End interhval
                        zoomEnd = Time.time;
                        zoomEndState = true;
                        zoomStartState = false;

                        // Release edge: a press held longer than zoomDelay times the time scale
                        // ends zoom. In both mode at scale 1, a press at 10.0 and release at 10.2
                        // gives 0.2, not above 0.4, so the tap stays zoomed; a release at 11.0
                        // unzooms. At bullet-time scale 0.35 the threshold shrinks to 0.14 s.
                        if (zoomEnd - zoomStart > zoomDelay * Time.timeScale)
                        {
                                zoomed = false;
                                weap.theCrosshair.enabled = true;
                        }
                }

                // Stamps zoomStopTime only on the first fixed step where zoomed is false after
                // being true.
                if (zoomed)
                {
                        zoomBtnState = false;
                }
                else if (!zoomBtnState)
                {
                        zoomStopTime = Time.time;
                        zoomBtnState = true;
                }

                //Look for pick-up
                if (!iron.reloading && !weap.lastReload && !weaps.switching)
                {
                        // Also requires that the player is not running forward: either running is
                        // unavailable or there is no forward/back input.
                        if (!walke.canRun || walke.inputY == 0)
                        {
                                // Waits 0.4 s after sprinting stops before looking for usable
                                // objects.
                                if (walke.sprintStopTime + .4f < Time.time)
                                {
                                        RaycastHit theObj;
                                        // Casts straight ahead from the camera against rayMask
                                        // layers only; reach is 2.5 plus playerHeightMod, for
                                        // example 3.0 with a mod of 0.5.
                                        if (Physics.Raycast(mainCamTransform.position, (mainCamTransform.forward * (5 + (walke.playerHeightMod * .25f))).normalized, out theObj, 2.5f + walke.playerHeightMod, rayMask))
                                        {
                                                // Hitting nothing, or anything not tagged Usable,
                                                // restores the weapon reticle if the pick-up one is
                                                // showing.
                                                if (theObj.collider.gameObject.tag == "Usable")         //We only want objects we can pick up
                                                {
                                                        // Fires only on the first step use is down, because
                                                        // both this branch and the latch at the end of the
                                                        // method clear pickUpBtnState until use is released.
                                                        if (pickUpBtnState && myUse.down)                                       //Picking it up
                                                        {
                                                                // Both messages go up through the hit collider's
                                                                // parents, and receivers are optional, so the object
                                                                // may handle either message, both or neither.
                                                                theObj.collider.SendMessageUpwards("PickUpItem", SendMessageOptions.DontRequireReceiver);
                                                                theObj.collider.SendMessageUpwards("ActivateObject", SendMessageOptions.DontRequireReceiver);

                                                                // Clearing the latch here also skips the reticle
                                                                // choice below on this step, so pickupTex keeps its
                                                                // previous texture.
                                                                pickUpBtnState = false;
                                                                walke.cancelSprint = true;
                                                        }

                                                        //Draw reticle
                                                        if (pickUpBtnState)
                                                        {
                                                                //Weapon
                                                                if (theObj.collider.gameObject.GetComponent<WeaponPickup>())
                                                                {
                                                                        // The pickup's weaponNumber indexes weaponOrder, so
                                                                        // it must be a valid index there; wpbhv is the
                                                                        // player's own slot for that weapon.
                                                                        WeaponBehavior wpbhv = weaps.weaponOrder[theObj.collider.gameObject.GetComponent<WeaponPickup>().weaponNumber].GetComponent<WeaponBehavior>();
                                                                        WeaponPickup wpp = theObj.collider.gameObject.GetComponent<WeaponPickup>();

                                                                        //Max weapons reached?
                                                                        if (weaps.totalWeapons == weaps.maxWeapons && wpbhv.addsToTotalWeaps)
                                                                        {
                                                                                //Does non-dupe weapon or dropping a dupe weapon addWeaponX or is it a duplicate weapon?
                                                                                if (!wpbhv.haveWeapon && !wpbhv.dropWillDupe)
                                                                                {
                                                                                        //Swap or Pickup reticle?
                                                                                        if (!useSwapReticle)
                                                                                        {
                                                                                                // Slots are full and the weapon is new, so taking it
                                                                                                // means a swap: show swapReticle, or when that is
                                                                                                // off the weapon's own reticle, falling back to
                                                                                                // pickupReticle.
                                                                                                if (wpp.weaponPickupReticle)
                                                                                                {
                                                                                                        pickupTex = wpp.weaponPickupReticle;
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                        pickupTex = pickupReticle;
                                                                                                }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                                pickupTex = swapReticle;
                                                                                        }
                                                                                }
                                                                                else
                                                                                {
                                                                                        //Can we pick it up anyway if we have no ammo for it?
                                                                                        if (!wpp.removeOnUse)
                                                                                        {
                                                                                                //Nope
                                                                                                pickupTex = noPickupReticle;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                                // Slots are full and the weapon is owned or would
                                                                                                // duplicate; only a removeOnUse pickup can still be
                                                                                                // taken, otherwise noPickupReticle shows.
                                                                                                if (wpp.weaponPickupReticle)
                                                                                                {
                                                                                                        pickupTex = wpp.weaponPickupReticle;
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                        pickupTex = pickupReticle;
                                                                                                }
                                                                                        }
                                                                                }
                                                                        }
                                                                        else
                                                                        {
                                                                                //Dupes?
                                                                                if ((!wpbhv.haveWeapon && !wpbhv.dropWillDupe) || wpp.removeOnUse)
                                                                                {
                                                                                        // A free slot, or a weapon that does not count
                                                                                        // toward the total: new weapons and removeOnUse
                                                                                        // pickups show a pick-up reticle, owned
                                                                                        // non-removable ones show noPickupReticle.
                                                                                        if (wpp.weaponPickupReticle)
                                                                                        {
                                                                                                pickupTex = wpp.weaponPickupReticle;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                                pickupTex = pickupReticle;
                                                                                        }
                                                                                }
                                                                                else
                                                                                {
                                                                                        pickupTex = noPickupReticle;
                                                                                }
                                                                        }
                                                                }
                                                                //Health
                                                                else if (theObj.collider.gameObject.GetComponent<HealthPickup>())
                                                                {
                                                                        HealthPickup hp = theObj.collider.gameObject.GetComponent<HealthPickup>();

                                                                        // Health and ammo pickups use their own reticle when
                                                                        // one is set, otherwise the default; any other
                                                                        // Usable object gets the default.
                                                                        if (hp.healthPickupReticle)
                                                                        {
                                                                                pickupTex = hp.healthPickupReticle;
                                                                        }
                                                                        else
                                                                        {
                                                                                pickupTex = pickupReticle;
                                                                        }
                                                                }
                                                                //Ammo
                                                                else if (theObj.collider.gameObject.GetComponent<AmmoPickup>())
                                                                {
                                                                        AmmoPickup ap = theObj.collider.gameObject.GetComponent<AmmoPickup>();

                                                                        if (ap.ammoPickupReticle)
                                                                        {
                                                                                pickupTex = ap.ammoPickupReticle;
                                                                        }
                                                                        else
                                                                        {
                                                                                pickupTex = pickupReticle;
                                                                        }
                                                                }
                                                                else
                                                                {
                                                                        pickupTex = pickupReticle;
                                                                }
                                                        }

                                                        // Called on every step the ray rests on a Usable
                                                        // object, which keeps the weapon reticle off while
                                                        // the player looks at it.
                                                        UpdateReticle(false);
                                                }
                                                else if (crosshairTextureState)
                                                {
                                                        UpdateReticle(true);
                                                }
                                        }
                                        else if (crosshairTextureState)
                                        {
                                                UpdateReticle(true);
                                        }
                                }
                                else if (crosshairTextureState)
                                {
                                        UpdateReticle(true);
                                }
                        }
                        else if (crosshairTextureState)
                        {
                                UpdateReticle(true);
                        }
                }
                else if (crosshairTextureState)
                {
                        UpdateReticle(true);
                }

                // Latch update at the end of the step: holding use keeps pick-ups blocked, and
                // releasing it re-arms them.
                if (myUse.down)
                {
                        pickUpBtnState = false;
                }
                else
                {
                        pickUpBtnState = true;
                }
        }

        /// <summary>
        /// Passing false shows the pick-up reticle and disables the whole WeaponBehavior component
        /// of the current weapon; passing true re-enables that component and hides the pick-up
        /// reticle. crosshairTextureState records which state is active.
        /// </summary>
        private void UpdateReticle(bool reticleType)
        {
                PlayerWeapons weaps = weaponObj.GetComponent<PlayerWeapons>();
                WeaponBehavior weap = weaps.weaponOrder[weaps.currentWeapon].GetComponent<WeaponBehavior>();

                if (!reticleType)
                {
                        myPickUpReticle.gameObject.SetActive(true);                 //Turn pick-up reticle on

                        weap.enabled = false;                                                           //Disable weapon reticles

                        crosshairTextureState = true;                                           //Fire up the pickup reticle gui
                }
                else
                {
                        weap.enabled = true;                                                            //Enable weapon reticles

                        crosshairTextureState = false;                                          //Remove pick-up reticle gui

                        myPickUpReticle.gameObject.SetActive(false);                //Turn pick-up reticle off
                }
        }


        /// <summary>
        /// Does nothing for a dead player (below 1 HP). Otherwise adds healAmt capped at
        /// maximumHitPoints, so 180 + 50 becomes 200 and 120 + 50 becomes 170, then sends the
        /// result to the life bar.
        /// </summary>
        public void HealPlayer(float healAmt)
        {
                if (hitPoints < 1)
                        return;

                if (hitPoints + healAmt > maximumHitPoints)
                {
                        hitPoints = maximumHitPoints;
                }
                else
                {
                        hitPoints += healAmt;
                }

                Level.theLevel.SetLifeBar(hitPoints);
        }//HealPlayer


        /// <summary>
        /// Returns early once hitPoints is below 1, so Die runs only for the hit that takes it
        /// below that line.
        /// </summary>
        public void ApplyDamage(float damage)
        {
                FPSRigidBodyWalker walke = GetComponent<FPSRigidBodyWalker>();                  //Player walker access

                if (hitPoints < 1)
                        return;

                float screenKickAmt;                    //This is for the pain screenshake

                Quaternion fromRot;                     //Pain and death screenshake
                int rotX = 0, rotY = 0;


                // There is no lower clamp: a 50-point hit at 30 HP leaves -20, and the life bar
                // gets that value.
                hitPoints -= damage;
                Level.theLevel.SetLifeBar(hitPoints);


                // Each accepted hit spawns a new pain fade object tinted with PainColor.
                GameObject tmp = Instantiate(painFadeObj) as GameObject;
                tmp.GetComponent<PainFade>().FadeIn(PainColor, .75f);

                //Play pain sounds
                if (!walke.holdingBreath)
                {
                        // Both clips must be assigned; gotHitTimer keeps cries 0.5 to 0.75 s
                        // apart, so rapid hits do not stack sounds.
                        if (Time.time > gotHitTimer && painBig && painLittle)
                        {

                                // The big cry plays when health is low after this hit (below 40)
                                // or the hit exceeds 30, for example 35 damage at 90 HP.
                                if (hitPoints < 40 || damage > 30)
                                {
                                        AudioSource.PlayClipAtPoint(painBig, mainCamTransform.position);
                                        gotHitTimer = Time.time + Random.Range(.5f, .75f);
                                }
                                else
                                {
                                        AudioSource.PlayClipAtPoint(painLittle, mainCamTransform.position);
                                        gotHitTimer = Time.time + Random.Range(.5f, .75f);
                                }
                        }
                }
                else
                {
                        if (Time.time > gotHitTimer && painDrown)
                        {
                                AudioSource.PlayClipAtPoint(painDrown, mainCamTransform.position);
                                gotHitTimer = Time.time + Random.Range(.5f, .75f);
                        }
                }

                //Do screenshake on player
                //Set positive and negative rotations.
                rotX = Random.Range(100, -100);
                // Pushes any nonzero roll inside ±50 out to 50 or -50 so the shake is never faint;
                // a roll of 0 stays 0.
                if (rotX < 50 && rotX > 0)
                { rotX = 50; }
                if (rotX < 0 && rotX > -50)
                { rotX = -50; }
                rotY = Random.Range(100, -100);
                if (rotY < 50 && rotY > 0)
                { rotY = 50; }
                if (rotY < 0 && rotY > -50)
                { rotY = -50; }


                // Target rotation is the camera's current local rotation offset by rotX degrees of
                // pitch and rotY degrees of yaw.
                fromRot = Quaternion.Euler(mainCamTransform.localRotation.eulerAngles - new Vector3(rotX, rotY, 0));

                // The kick factor is damage divided by ten times painScreenKickAmt, a third of
                // that while zoomed, then clamped to 0–0.15. With the default 0.016, a 10-point
                // hit gives 62.5 (20.8 zoomed), so only hits below about 0.024 (0.072 zoomed) stay
                // under the cap.
                if (zoomed)
                {
                        screenKickAmt = damage / (painScreenKickAmt * 10) / 3;
                }
                else
                {
                        screenKickAmt = damage / (painScreenKickAmt * 10);
                }
                screenKickAmt = Mathf.Clamp(screenKickAmt, 0f, .15f);

                // Turns the camera that fraction of the way toward the offset, at most 15%, as a
                // one-off jolt; nothing in this method eases it back.
                mainCamTransform.localRotation = Quaternion.Slerp(mainCamTransform.localRotation, fromRot, screenKickAmt);

                // Checked after the kick, so a lethal hit still shakes the camera.
                if (hitPoints < 1)
                { Die(); }

        }//ApplyDamage

        /// <summary>
        /// Turns bullet time off so Update eases time back to 1, plays the drowning or normal death
        /// clip at the camera, stops the walker's input and sprint, then hands control to
        /// Level.theLevel.GameOver().
        /// </summary>
        void Die()
        {
                //Player walker access
                FPSRigidBodyWalker walke = GetComponent<FPSRigidBodyWalker>();

                bulletTimeActive = false;

                //Death sounds
                if (!walke.drowning)
                {
                        AudioSource.PlayClipAtPoint(die, mainCamTransform.position);
                }
                else
                {
                        AudioSource.PlayClipAtPoint(dieDrown, mainCamTransform.position);
                }

                // Clears movement input so the walker is no longer driven in any direction.
                walke.inputX = 0;
                walke.inputY = 0;

                walke.cancelSprint = true;


                Level.theLevel.GameOver();
        }//Die
}
