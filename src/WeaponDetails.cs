/*
 * Per-weapon settings and ammo state that HeroController reads, plus relay methods that pass calls
 * on to the controller. Awake splits the saved total for this id into a loaded clip and a reserve;
 * with no saved total, it starts from four clips.
 */
using UnityEngine;

public class WeaponDetails : MonoBehaviour
{
    public enum GunType
    {
        Pistol,
        Assault_Rifle,
        Sniper_Rifle,
        Shot_Gun,
        Knife,
        Grenade
    }
    [SerializeField]
    private HeroController heroControll;
    public GunType type;
    public bool isSniper;
    public bool isInfiniteAmmo;
    public AudioClip[] clip;
    public int dam;
    public int maxAmmoPerClip;
    public int currentAmmo;
    public int totalAmmo;
    public int maxAmmoStart;
    public int numberBulletin1;
    public int priceGun;
    public int priceAmmo;
    public int levelUnlock;
    public int idGun;
    public float hitchFireX;
    public float hitchFireY;
    public float hitchViewX;
    public float maxAngleFireX;
    public float maxAngleFireY;
    public float maxAngleViewX;
    public Sprite spriteGun;
    public GameObject gunLight;
    private void Awake()
    {
        currentAmmo = 0;
        // With a 30-round clip and nothing saved, the total of 120 becomes 30 loaded and 90 in
        // reserve; a saved 20 becomes 20 loaded and 0 in reserve.
        maxAmmoStart = PlayerPrefs.GetInt("MaxAmmoStart" + idGun, maxAmmoPerClip * 4);

        maxAmmoStart += currentAmmo;
        currentAmmo = maxAmmoStart;

        currentAmmo = Mathf.Clamp(currentAmmo, 0, maxAmmoPerClip);
        // With infinite ammo the reserve is always fixed at 100.
        maxAmmoStart = isInfiniteAmmo ? 100 : maxAmmoStart - currentAmmo;

    }
    public void DoFire()
    {
        heroControll.DoFire();
    }
    /// <summary>
    /// Returns to idle by clearing the controller's fire and reload flags and this Animator's
    /// Reload flag.
    /// </summary>
    public void DoIdle()
    {
        heroControll.isFire = false;
        heroControll.isReload = false;
        GetComponent<Animator>().SetBool("Reload", false);
    }
    public void DoneReload()
    {
        heroControll.DoneReload();
    }
    public void DoThrowGrenade()
    {
        heroControll.DoThrowGrenade();
    }
    public void PlaySound(int index)
    {
        // Plays the clip at this index through the controller's audio source.
        heroControll.PlaySound(clip[index]);
    }
}
