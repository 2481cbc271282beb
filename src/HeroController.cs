/*
 * First-person player controller: Start builds the carried weapon list from saved equip slots,
 * Update tracks falls and fall damage and moves the body from the left joystick, and FixedUpdate
 * eases the body and gun camera toward the aim pivot that PlayerTurn rotates. Firing runs through
 * the gun's Animator: ClickFire only raises the Fire flag, and shots, reload completion and
 * grenade release arrive as calls that WeaponDetails forwards to DoFire, DoneReload and
 * DoThrowGrenade. Ammo lives on each gun's WeaponDetails and is saved to PlayerPrefs as a
 * clip-plus-reserve total when switching or reloading. indexGun selects the held weapon in both
 * listGun and listImplicitIndex, which are kept parallel, and detailGun and animGun must be
 * reloaded through LoadGunDetail whenever it changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroController : MonoBehaviour
{
    #region variable
    
    [SerializeField]
    private GameObject[] guns;
    [SerializeField]
    private GameObject[] pointNomal;
    [SerializeField]
    private GameObject[] pointImplicit;
    [SerializeField]
    private Camera cameraGun;
    [SerializeField]
    private Camera cameraView;
    [SerializeField]
    private GameObject crossHair;
    [SerializeField]
    private GameObject holeFire;
    [SerializeField]
    private GameObject effectBlood;
    [SerializeField]
    private GameObject grenade;
    [SerializeField]
    private GameObject pointDirectionFire;
    [SerializeField]
    private GameObject pointDirectionRotate;
    [SerializeField]
    private GameObject imageImplicitSniper;
    [SerializeField]
    private GameObject checkGround;
    [SerializeField]
    private JoystickLeft joyStickLeft;
    [SerializeField]
    private Animator animLeg;
    [SerializeField]
    private int speedHero;
    [SerializeField]
    private int forceThrow;
    [SerializeField]
    private int fieldCamGun;
    [SerializeField]
    private int fieldCamSniper;
    [SerializeField]
    private int smoothCam;
    [SerializeField]
    private int forceJump;

    private Ray shootRay;
    private RaycastHit shootHit;
    /// <summary>
    /// Position of the held weapon in listGun; Start also uses it to hold each saved slot value
    /// before resetting it to 0.
    /// </summary>
    private int indexGun;
    /// <summary>
    /// Mask of the Shootable layer, used by the ground checks; the shot raycast does not use it.
    /// </summary>
    private int shootableMask;
    private int rangeGun;

    private bool isImplicit;
    private bool isMove;
    private bool isThrowGrenade;

    /// <summary>
    /// Scratch angles in radians used only inside MoveCharacter.
    /// </summary>
    private float anpha;
    private float beta;
    private float angleMove;
    /// <summary>
    /// Current random spread half-width in degrees; grows per shot, is clamped per weapon and
    /// shrinks while not firing.
    /// </summary>
    private float angleFireY;
    private float angleFireX;
    private float angleForLeg;
    /// <summary>
    /// Accumulated recoil pitch applied to the gun camera, kept between -maxAngleViewX and 0.
    /// </summary>
    private float rotationViewX;

    private AudioSource audioSource;
    private WeaponDetails detailGun;
    private Animator animGun;
    private Animator animCrosshair;
    /// <summary>
    /// Carried weapons in cycling order.
    /// </summary>
    private List<GameObject> listGun;
    private GameObject lightGun;
    private HeroHealth heroHealth;

    /// <summary>
    /// Set when the feet leave the ground; pointJumpStart holds where that happened so landing can
    /// measure the drop.
    /// </summary>
    private bool isFalling;
    private Vector3 pointJumpStart;
    private Rigidbody mRigid;
    /// <summary>
    /// Anchor index for each listGun entry; the first weapon's entry is -1.
    /// </summary>
    private List<int> listImplicitIndex;

    public bool isFire;
    public bool isClickFire;
    public bool isDoneDraw;
    public bool isReload;
    #endregion

    #region common
    private void Awake()
    {
        Application.targetFrameRate = 60;
    }
    // Use this for initialization
    void Start()
    {
        angleFireX = angleFireY = rotationViewX = 0;
        heroHealth = GetComponent<HeroHealth>();
        isClickFire = false;
        isDoneDraw = false;
        isFire = false;
        isImplicit = false;
        listGun = new List<GameObject>();
        listImplicitIndex = new List<int>();
        // The -1 aim entry is never read, because ClickImplicitGun refuses to run at index 0.
        listImplicitIndex.Add(-1);
        listGun.Add(guns[0]);

       
        // Reads slots GunEquip1 to GunEquip3, where -1 marks an empty slot; a stored value n adds
        // guns[n+1].
        for (int i = 1; i <= 3; i++)
        {
            indexGun = PlayerPrefs.GetInt("GunEquip" + (i), -1);
     
            if ( indexGun != -1 ) 
            {
                // While IsClickNextMission is 1, the weapon saved as IndexGunFreeLast is left out;
                // the flag is cleared at the end of Start, so this applies only to the first load
                // after it was set.
                if ( PlayerPrefs.GetInt("IsClickNextMission", 0) == 1 )
                {
                    if( indexGun != PlayerPrefs.GetInt("IndexGunFreeLast", -1) )
                        listGun.Add(guns[indexGun + 1]);
                }
                else
                {
                    listGun.Add(guns[indexGun + 1]);
                }
                // The aim entry goes in only with its gun, so both lists stay in step.
                if (listImplicitIndex.Count < listGun.Count)
                    listImplicitIndex.Add(indexGun + 1);
            }
        }
     
        // LoadGunDetail reads listGun[indexGun], so the list must be complete and the index reset
        // first.
        indexGun = 0;
        mRigid = GetComponent<Rigidbody>();
        animCrosshair = crossHair.GetComponent<Animator>();

        LoadGunDetail();

        shootableMask = LayerMask.GetMask("Shootable");
        audioSource = GetComponent<AudioSource>();
        PlayerPrefs.SetInt("IsClickNextMission", 0);
    }

    public void GameEnd()
    {
        if (listGun[indexGun].active)
        {
            listGun[indexGun].SetActive(false);
        }
    }

    public void SetActiveCurrentGun()
    {
        if (! listGun[indexGun].active)
        {
            listGun[indexGun].SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Landing: the drop from the start point is truncated to whole units, and only more than
        // 10 hurts, at twice the drop; a drop of 12.7 becomes 12 and deals 24.
        if (isFalling && Physics.OverlapSphere(checkGround.transform.position, 0.05f, shootableMask).Length != 0 )
        {
            isFalling = false;
            int fallHeight = (int)(pointJumpStart.y - transform.position.y);
            if (fallHeight > 10)
            {
                heroHealth.Takedame(fallHeight * 2);
            }
        }
        // Leaving the ground by jumping or walking off an edge both record the start height.
        if (!isFalling && Physics.OverlapSphere(checkGround.transform.position, 0.05f, shootableMask).Length == 0)
        {
            isFalling = true;
            pointJumpStart = transform.position;
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            ClickJump();
        }
        // Movement stops once the game has ended; falling and jumping are still handled.
        if (!GameManager.Instance.isGameEnd)
        {
            MoveCharacter(joyStickLeft.InputDirection);
        }
    }

    void FixedUpdate()
    {
        if (!GameManager.Instance.isGameEnd)
        {        
            // Each fixed step covers a fraction smoothCam*deltaTime of the remaining turn, so with
            // smoothCam 10 and a 0.02 step each step closes 20%; a product of 1 or more snaps at
            // once.
            cameraGun.transform.rotation = Quaternion.Lerp(cameraGun.transform.rotation,
                pointDirectionRotate.transform.rotation, smoothCam * Time.deltaTime);

            transform.rotation = Quaternion.Lerp(transform.rotation,
                pointDirectionRotate.transform.parent.rotation, smoothCam * Time.deltaTime);

            // The crosshair spread animation plays while firing or moving, except for sniper
            // weapons, which keep the crosshair hidden.
            if (!detailGun.isSniper && (isClickFire || isMove))
            {
                animCrosshair.SetBool("Move", true);
            }
            else
            {
                animCrosshair.SetBool("Move", false);
            }
            if (!isFire)
            {
                // Spread shrinks 1 degree per second only while both axes are positive; once
                // either reaches zero, both stop.
                if (angleFireX > 0 && angleFireY > 0 )
                {
                    angleFireX -= Time.deltaTime;
                    angleFireY -= Time.deltaTime;
                }
                // Built-up recoil recovers toward zero.
                if (rotationViewX < -detailGun.hitchViewX)
                {
                    rotationViewX += Time.deltaTime;
                }
            }
        }
    }
    #endregion
    #region click button control
    /// <summary>
    /// Blocked during a grenade throw. SaveGunDetail runs first and clears isReload, so the
    /// following aim exit is not refused and restores the old weapon's hip placement before the
    /// index moves.
    /// </summary>
    public void ClickNextGun()
    {
        if (!isThrowGrenade)
        {
            SaveGunDetail();

            if (isImplicit)
            {
                ClickImplicitGun();
            }
            // Cycles through the list: with 3 weapons, index 2 wraps to 0.
            indexGun = (indexGun + 1) % listGun.Count;
            angleFireX = angleFireY = 0;
            LoadGunDetail();
        }
    }

    /// <summary>
    /// Flips aim mode, so callers also use it to leave aim; refused while reloading, while
    /// throwing, and for the first weapon.
    /// </summary>
    public void ClickImplicitGun()
    {
        if (!isReload && !isThrowGrenade && indexGun != 0)
        {
            if (!detailGun.isSniper)
            {
                // Runs before the flip, so the crosshair is hidden on entering aim and shown again
                // on leaving it.
                crossHair.SetActive(isImplicit);
            }
            
            isImplicit = !isImplicit;
            // The gun camera narrows from 60 to 25 degrees while aiming.
            cameraGun.fieldOfView = isImplicit ? 25 : 60;
      
            if (detailGun.isSniper)
            {
                cameraView.fieldOfView = isImplicit ? fieldCamSniper : 60;
                imageImplicitSniper.SetActive(isImplicit);
            }
            else
            {
                cameraView.fieldOfView = isImplicit ? fieldCamGun : 60;
            }
            // Places the weapon on its aim or hip anchor, chosen through this weapon's
            // listImplicitIndex entry.
            listGun[indexGun].transform.position = isImplicit ? pointImplicit[listImplicitIndex[indexGun]].transform.position :
                pointNomal[listImplicitIndex[indexGun]].transform.position;
            listGun[indexGun].transform.rotation = isImplicit ? pointImplicit[listImplicitIndex[indexGun]].transform.rotation :
                pointNomal[listImplicitIndex[indexGun]].transform.rotation;
        }
    }

    public void ClickJump()
    {
        // Jumps only with ground under the feet; this check uses a 0.1 radius, while landing
        // detection uses 0.05.
        if (Physics.OverlapSphere(checkGround.transform.position, 0.1f, shootableMask).Length != 0)
        {
            mRigid.AddForce(Vector3.up * forceJump, ForceMode.Impulse);
        }
    }

    public void ClickReloadGun()
    {
        // The first weapon never reloads.
        if (indexGun == 0)
            return;
        // Needs infinite ammo or some reserve, and a clip that is not already full; DoneReload
        // finishes the job.
        if (detailGun.isInfiniteAmmo || detailGun.maxAmmoStart > 0 )
        { 
            if (detailGun.currentAmmo != detailGun.maxAmmoPerClip)
            {
                // Aim must be left before isReload is set, because ClickImplicitGun refuses to run
                // during a reload.
                if (isImplicit)
                {
                    ClickImplicitGun();
                }
                animGun.SetBool("Reload", true);
                angleFireX = angleFireY = 0;
                isReload = true;
            }
        }
    }
    #endregion
    #region click move
    public void MoveCharacter(Vector3 directionMove)
    {
        // A zero vector from the released joystick stops movement and clears all leg animation
        // flags.
        if (directionMove != Vector3.zero)
        {
            isMove = true;
            // anpha and beta are unsigned angles from world forward; the signs of their x parts
            // restore left or right. Pushing straight up (0,0,1) gives anpha 0, and a body facing
            // world +x gives beta π/2, so the move heads along +x, the way the body faces.
            anpha = Vector3.Angle(Vector3.forward, directionMove) * Mathf.Deg2Rad;
            beta = Vector3.Angle(Vector3.forward, transform.forward) * Mathf.Deg2Rad;
            angleMove = anpha * Mathf.Sign(directionMove.x) + beta * Mathf.Sign(transform.forward.x);
            // Normalizing drops the joystick's magnitude, so the body always moves speedHero units
            // per second whatever the stick's tilt.
            directionMove = new Vector3(directionMove.magnitude * Mathf.Sin(angleMove), 0, directionMove.magnitude * Mathf.Cos(angleMove)).normalized;
            mRigid.MovePosition(mRigid.position + directionMove * speedHero * Time.deltaTime);
            if (!detailGun.isSniper)
            {
                animCrosshair.SetBool("Move", true);
            }
            animLeg.SetBool("Move", true);
            // Leg state: under 46 degrees from facing is forward, 46 to 136 is sideways with the
            // side taken from the sign of the move's world x, and more than that clears all
            // direction flags.
            angleForLeg = Vector3.Angle(transform.forward, directionMove);
            if (angleForLeg < 46)
            {
                animLeg.SetBool("Forward", true);
                animLeg.SetBool("Left", false);
              
                animLeg.SetBool("Right", false);
            }
            else
            {
                if (angleForLeg < 136)
                {
                    if (directionMove.x < 0)
                    {
                        animLeg.SetBool("Forward", false);
                        animLeg.SetBool("Left", true);
                        animLeg.SetBool("Right", false);
                    }
                    else
                    {
                        animLeg.SetBool("Forward", false);
                        animLeg.SetBool("Left", false);
                        animLeg.SetBool("Right", true);
                    }
                }
                else
                {
                    animLeg.SetBool("Forward", false);
                    animLeg.SetBool("Left", false);
                    
                    animLeg.SetBool("Right", false);
                }
            }
        }
        else
        {
            isMove = false;
            animLeg.SetBool("Move", false);

            animLeg.SetBool("Forward", false);
            animLeg.SetBool("Left", false);
           
            animLeg.SetBool("Right", false);
        }
    }
    #endregion

	#region click fire
    /// <summary>
    /// Only starts the Fire animation; the shot itself happens in DoFire. The first weapon may
    /// start firing with no ammo.
    /// </summary>
    public void ClickFire()
    {
        if (detailGun.currentAmmo > 0 || indexGun == 0)
        {
            animGun.SetBool("Fire", true);
            isClickFire = true;
        }
    }

    public void EndFire()
    {
        isFire = false;
        isClickFire = false;
        animGun.SetBool("Fire", false);
        if (!detailGun.isSniper)
        {
            animCrosshair.SetBool("Move", false);
        }
        // Releasing the trigger on an empty clip starts a reload automatically, except on the
        // first weapon.
        if (detailGun.currentAmmo <= 0 && indexGun != 0)
        {
            ClickReloadGun();
        }
    }

    /// <summary>
    /// Fires one shot: a knife checks within 3 units and uses no ammo, while other weapons reach
    /// 500 units and flash their muzzle light.
    /// </summary>
    public void DoFire()
    {
        if (detailGun.currentAmmo > 0 || detailGun.type == WeaponDetails.GunType.Knife)
        {
            isFire = true;
            if (!detailGun.isSniper)
            {
                animCrosshair.SetBool("Move", true);
            }
            if (detailGun.type == WeaponDetails.GunType.Knife)
            {
                rangeGun = 3;
            }
            else 
            { 
                rangeGun = 500;
                StartCoroutine(ShowLightGun());
            }
            // The shot is aimed at a random pitch within ±angleFireY and a random yaw within
            // ±angleFireX degrees of the fire pointer.
            pointDirectionFire.transform.localRotation = Quaternion.Euler(-Random.Range(-angleFireY, angleFireY)
                , Random.Range(-angleFireX, angleFireX), 0);
            shootRay.origin = pointDirectionFire.transform.position;
            shootRay.direction = pointDirectionFire.transform.forward;
            if (Physics.Raycast(shootRay, out shootHit, rangeGun))
            {
                // Colliders tagged "1" take double damage and those tagged "2" take base damage;
                // other surfaces get a bullet hole that is destroyed after 3 seconds. Knife
                // strikes are never reported to GameManager.
                if (shootHit.collider.tag == "1")
                {
                    DoDame(1, shootHit.transform);
                    if (detailGun.type != WeaponDetails.GunType.Knife)
                    {
                        GameManager.Instance.MissionAcctuallyorAmmo(true);
                    }
                }
                else
                {
                    if (shootHit.collider.tag == "2")
                    {
                        DoDame(2, shootHit.transform);
                        if (detailGun.type != WeaponDetails.GunType.Knife)
                        {
                            GameManager.Instance.MissionAcctuallyorAmmo(true);
                        }
                    }
                    else 
                    { 
                        if (detailGun.type != WeaponDetails.GunType.Knife)
                        {
                            GameObject hole = (GameObject)Instantiate(holeFire, shootHit.point
                                , Quaternion.FromToRotation(Vector3.up, shootHit.normal));
                            Destroy(hole, 3);
                            GameManager.Instance.MissionAcctuallyorAmmo(false);
                        }
                    }
                }
            }
            // The camera is rotated by the whole accumulated pitch rather than the increment: with
            // hitchViewX 1 and a maximum of 3, shots apply -1, -2, -3, -3, and FixedUpdate's
            // easing pulls the camera back.
            rotationViewX -= detailGun.hitchViewX;
            rotationViewX = Mathf.Clamp(rotationViewX, -detailGun.maxAngleViewX, 0);
            cameraGun.transform.Rotate(rotationViewX, 0, 0);
            // Spread widens by the weapon's hitch values per shot, up to its maximum.
            angleFireX += detailGun.hitchFireX;
            angleFireY += detailGun.hitchFireY;
            angleFireX = Mathf.Clamp(angleFireX, -detailGun.maxAngleFireX, detailGun.maxAngleFireX);
            angleFireY = Mathf.Clamp(angleFireY, -detailGun.maxAngleFireY, detailGun.maxAngleFireY);
            switch (detailGun.type)
            {
                case WeaponDetails.GunType.Knife:
                    {
                        GameManager.Instance.SettextAmmo(string.Empty);
                        break;
                    }
                default:
                    {
                        detailGun.currentAmmo--;
                        if (detailGun.isInfiniteAmmo)
                        {
                            GameManager.Instance.SettextAmmo(string.Empty + detailGun.currentAmmo + " / --");
                        }
                        else
                        {
                            GameManager.Instance.SettextAmmo(string.Empty + detailGun.currentAmmo + " / " + detailGun.maxAmmoStart);
                        }
                        break;
                    }
            }
        }
        else
        {
            // An empty clip (for anything but a knife) stops the Fire animation instead of
            // shooting.
            animGun.SetBool("Fire", false);
        }
    }

    /// <summary>
    /// Shows the muzzle light for 0.05 seconds per shot.
    /// </summary>
    IEnumerator ShowLightGun()
    {
        lightGun.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        lightGun.SetActive(false);
    }

	#endregion

	#region damage
    /// <summary>
    /// Index 1 deals twice the weapon's damage (25 becomes 50) and index 2 deals it once; any other
    /// value deals nothing but still spawns blood. The blood uses shootHit, so this must run
    /// straight after DoFire's raycast.
    /// </summary>
    private void DoDame(int _index, Transform obj)
    {
        EnemyHealth enemy = obj.GetComponent<EnemyHealth>();
        switch (_index)
        {
            case 1:
                {
                    enemy.TakeDame(1, detailGun.dam * 2, detailGun.type);
                    break;
                }
            case 2:
                {
                    enemy.TakeDame(2, detailGun.dam, detailGun.type);
                    break;
                }
        }

        GameObject effectRandomBlood = (GameObject)Instantiate(effectBlood, shootHit.point, Quaternion.FromToRotation(Vector3.up, shootHit.normal));
        Destroy(effectRandomBlood, 2);
    }
    #endregion

    #region load/save gun
    /// <summary>
    /// Saves clip plus reserve as one total for this gun id (7 loaded and 21 in reserve saves 28),
    /// which WeaponDetails.Awake splits back into clip and reserve, then hides the weapon and
    /// clears its reload and draw state.
    /// </summary>
    public void SaveGunDetail()
    {
        PlayerPrefs.SetInt("MaxAmmoStart" + detailGun.idGun, detailGun.maxAmmoStart + detailGun.currentAmmo);
        listGun[indexGun].SetActive(false);
        isReload = false;
        animGun.SetBool("Reload", false);
        isDoneDraw = false;
    }

    /// <summary>
    /// Shows the weapon at indexGun and caches its Animator, WeaponDetails and light, which most
    /// other methods read. It must run after every change of indexGun.
    /// </summary>
    public void LoadGunDetail()
    {
        listGun[indexGun].SetActive(true);
        animGun = listGun[indexGun].GetComponent<Animator>();
        detailGun = listGun[indexGun].GetComponent<WeaponDetails>();
        lightGun = detailGun.gunLight;
      
        crossHair.SetActive( !detailGun.isSniper );
        switch (detailGun.type)
        {
            case WeaponDetails.GunType.Knife:
                {
                    GameManager.Instance.SettextAmmo("-- / --");
                    break;
                }
            default:
                {
                    if (detailGun.isInfiniteAmmo)
                    {
                        GameManager.Instance.SettextAmmo(string.Empty + detailGun.currentAmmo + " / --");
                    }
                    else
                    {
                        GameManager.Instance.SettextAmmo(string.Empty + detailGun.currentAmmo + " / " + detailGun.maxAmmoStart);
                    }
                    break;
                }

        }
    }
    #endregion

    #region  sound
    /// <summary>
    /// Restarts the clip from its beginning each time; silent after death.
    /// </summary>
    public void PlaySound(AudioClip clip)
    {
        if ( ! GetComponent<HeroHealth>().isDie)
        { 
            audioSource.clip = clip;
            audioSource.Stop();
            audioSource.Play();
        }
    }
    #endregion

	#region reload
    /// <summary>
    /// Pools clip and reserve, then refills the clip from the pool. With a 30-round clip, 5 loaded
    /// and 50 in reserve, the pool of 55 becomes 30 loaded and 25 in reserve; a pool of 10 becomes
    /// 10 loaded and 0 in reserve. With infinite ammo the reserve is reset to 100.
    /// </summary>
    public void DoneReload()
    {
        isReload = false;
        animGun.SetBool("Reload", false);
        detailGun.maxAmmoStart += detailGun.currentAmmo;
        detailGun.currentAmmo = detailGun.maxAmmoStart;
        detailGun.currentAmmo = Mathf.Clamp(detailGun.currentAmmo, 0, detailGun.maxAmmoPerClip);
        detailGun.maxAmmoStart = detailGun.isInfiniteAmmo ? 100 : detailGun.maxAmmoStart - detailGun.currentAmmo;
        PlayerPrefs.SetInt("MaxAmmoStart" + detailGun.idGun, detailGun.maxAmmoStart + detailGun.currentAmmo);
        GameManager.Instance.SettextAmmo(string.Empty + detailGun.currentAmmo + " / " +
            (detailGun.isInfiniteAmmo ? "--" : detailGun.maxAmmoStart.ToString()));
    }
    #endregion

    #region grenade
    /// <summary>
    /// Needs at least one grenade. It leaves aim, swaps the held weapon for the grenade hand and
    /// cancels any reload.
    /// </summary>
    public void ClickThrowGrenade()
    {
        if (GameManager.Instance.numberGrenade > 0)
        {
            if (isImplicit)
            {
                ClickImplicitGun();
            }
            listGun[indexGun].SetActive(false);
            guns[13].SetActive(true);
            isReload = false;
            animGun.SetBool("Reload", false);
            isThrowGrenade = true;
        }
    }

    public void DoThrowGrenade()
    {
        // Saves the grenade count minus the one being thrown, under the grenade entry's ammo key.
        PlayerPrefs.SetInt("MaxAmmoStart13", GameManager.Instance.numberGrenade - 1);
        // The grenade spawns at the gun camera and gets a single impulse of forceThrow along the
        // camera's forward direction. The held weapon is then restored.
        GameObject gre = (GameObject)Instantiate(grenade, cameraGun.transform.position, transform.rotation);
        gre.GetComponent<Rigidbody>().AddForce(cameraGun.transform.forward * forceThrow, ForceMode.Impulse);
        listGun[indexGun].SetActive(true);
        guns[13].SetActive(false);
        isThrowGrenade = false;
        GameManager.Instance.SetTextGrenade(true);
    }
    #endregion
}
