/*
 * Drives the main-menu scene. Start seeds first-run PlayerPrefs, totals stars and unlocked levels
 * across every map, and sets up the map view, level grid, store panel and equip slots. Button
 * handlers then set Animator bools to switch panels, load a map's scene by build index, or buy,
 * equip and stock guns. PlayerPrefs is the shared store: level keys are indexed as map ×
 * levels-per-map + slot, gun keys by index in guns, and the three GunEquip slots each hold a gun
 * index or -1. Coins live in MasterCenter_IOS.Instance.gametotalcoin and are written back to
 * TotalCoin after each purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	#region VARIABLE
	[SerializeField]
	private Sprite[] spriteMaps;

	[SerializeField]
	private Image imgMap;

	[SerializeField]
	private Image imgLockMapSingle;

	[SerializeField]
	private Image imgLoading;

	[SerializeField]
	private GameObject lockMapEndlessMap1;

	[SerializeField]
	private GameObject lockMapEndlessMap2;

	/// <summary>
	/// Its Length is the number of level slots per map and is used as the stride for every global
	/// level index.
	/// </summary>
	[SerializeField]
	private Image[] imgLockLevels;

	[SerializeField]
	private Image[] imgUnlockLevels;

	/// <summary>
	/// Holds three stars per level slot: slot i uses entries i*3, i*3+1 and i*3+2.
	/// </summary>
	[SerializeField]
	private Image[] imgStarLevels;

	[SerializeField]
	private Sprite blackStar;

	[SerializeField]
	private Sprite yellowStar;

	[SerializeField]
	private Text[] textLevels;
	[SerializeField]
	private Text textCondition;

	[SerializeField]
	private Text textPriceGun;
	[SerializeField]
	private Text textGunType;
	[SerializeField]
	private Text textGunDam;
	[SerializeField]
	private Text textGunAmmoClip;
	[SerializeField]
	private Text textAmmoCurrent;
	[SerializeField]
	private Text textAmmoMax;
	[SerializeField]
	private Text textBuyGun;
	[SerializeField]
	private Text textBuyAmmo;
	[SerializeField]
	private Text textTotalCoin;
	[SerializeField]
	private Text textTotalStar;
	[SerializeField]
	private GameObject[] guns;
	[SerializeField]
	private Image[] bgGuns;
	[SerializeField]
	private Image[] imgGunEquip;
	[SerializeField]
	private Image imgGun;
	[SerializeField]
	private Text[] textEmpty;
	[SerializeField]
	private GameObject panelWarningNoGun;
	[SerializeField]
	private GameObject panelWarningNoAmmo;
	[SerializeField]
	private GameObject panelInapp;

	private Animator _animator;
	/// <summary>
	/// Index into spriteMaps of the map on show; ClickNextMap and ClickPreMap wrap it.
	/// </summary>
	private int currentMap;
	private int levelChoose;
	private int totalStar;
	private int indexCurrentGun;
	/// <summary>
	/// Counts the LockLevel keys set to 1 across all maps, whether or not they are contiguous. It
	/// gates the endless maps and gun purchases.
	/// </summary>
	private int levelUnlock;
	/// <summary>
	/// Number of filled equip slots, recomputed by SetGunEquip. It stops the last gun being
	/// unequipped and a fourth being equipped.
	/// </summary>
	private int numberWeaponEquip;
	/// <summary>
	/// Gun index granted free for the next level, read from IndexGunFreeNext; -1 means there is
	/// none.
	/// </summary>
	private int indexGunFreeByBonus;
	/// <summary>
	/// WeaponDetails of the selected gun, set by SetDetailGun and read by the buy handlers.
	/// </summary>
	private WeaponDetails detail;
	private AudioSource audi;
	#endregion

	#region GENERAL
	void Start () {
		MasterCenter_IOS.Instance.ShowBanner();
		Time.timeScale = 1;
		// On first run, level 0 and map 0 are opened, gun 0 is owned and put in equip slot 1, and
		// the player gets 1000 coins.
		if (PlayerPrefs.GetInt ("FirstTime", 0) == 0) {
			PlayerPrefs.SetInt ("LockLevel0", 1);
			PlayerPrefs.SetInt ("LockMap0", 1);
			PlayerPrefs.SetInt ("StarLevel0", 0);
			PlayerPrefs.SetInt ("GunLock0", 1);
			PlayerPrefs.SetInt ("GunEquip1", 0);
			PlayerPrefs.SetInt ("TotalCoin", 1000);
			PlayerPrefs.SetInt("FirstTime", 1);
			PlayerPrefs.SetInt("MaxAmmoStart13", 4);
		}

		audi = GetComponent<AudioSource> ();


		// Reads every global level key. With 3 map sprites and 12 slots, keys 0 to 35 are summed.
		for (int i = 0; i < imgLockLevels.Length * spriteMaps.Length; i++) {
			totalStar += PlayerPrefs.GetInt ("StarLevel" + i, 0);
			levelUnlock = (PlayerPrefs.GetInt ("LockLevel" + i, 0) == 1) ? (levelUnlock + 1) : (levelUnlock);
		}

		PlayerPrefs.SetInt ("TotalStar", totalStar);
		// lockMapEndlessMap1 hides from 13 unlocked levels and lockMapEndlessMap2 from 25. These
		// overlays are visual only; ClickEndlessMode checks levelUnlock itself, at the same counts.
		if (levelUnlock >= 25) {
			lockMapEndlessMap1.SetActive (false);
			lockMapEndlessMap2.SetActive (false);
		} else {
			if (levelUnlock >= 13) {
				lockMapEndlessMap1.SetActive (false);
				lockMapEndlessMap2.SetActive (true);
			} else {
				lockMapEndlessMap1.SetActive (true);
				lockMapEndlessMap2.SetActive (true);
			}
		}



		textTotalStar.text = totalStar + "";
		currentMap = 0;
		indexCurrentGun = 0;
		// A bonus gun handed over by ClickLevel sits in IndexGunFreeLast. It is revoked here,
		// after its level has been played.
		indexGunFreeByBonus = PlayerPrefs.GetInt ("IndexGunFreeNext", -1);
		if (PlayerPrefs.GetInt("IndexGunFreeLast", -1) != -1) {
			SetGuntoNotFree();
		}
		// _animator and audi must be set before ClickStore runs, because it uses both.
		_animator = GetComponent<Animator> ();
		// The Click_Store flag opens the scene straight on the store. ClickStore clears the flag
		// so this happens only once.
		if (PlayerPrefs.GetInt ("Click_Store", 0) == 1) {
			ClickStore ();
		}
		imgMap.sprite = spriteMaps [currentMap];
		levelChoose = 0;
		SetLockLevel ();
		// Runs after SetGuntoNotFree, so detail ends up pointing at gun 0 rather than at the
		// revoked gun.
		SetDetailGun ();
		MasterCenter_IOS.Instance.gametotalcoin = PlayerPrefs.GetInt ("TotalCoin", 0);
		SetGunEquip ();
	}

	void Update () {
		// The coin label is refreshed every frame, so purchase code only has to change
		// gametotalcoin.
		textTotalCoin.text = "Your Coins : " + MasterCenter_IOS.Instance.gametotalcoin;
		if (Input.GetKeyDown (KeyCode.P)) {
			PlayerPrefs.DeleteAll ();
		}
	}

	public void ClickSelectSingle() {
		// Stop before Play restarts the click sound even if it is still playing. Every handler
		// does the same.
		audi.Stop ();
		audi.Play ();
		_animator.SetBool ("Single", true);
	}

	public void ClickEndless() {
		audi.Stop ();
		audi.Play ();
		_animator.SetBool ("Endless", true);
	}

	public void ClickStore() {
		PlayerPrefs.SetInt ("Click_Store", 0);
		audi.Stop ();
		audi.Play ();
		_animator.SetBool ("Store", true);
	}

	public void ClickRateGame() {
		MasterCenter_IOS.Instance.RateApp ();
	}

	public void ClickMoreGames() {
		MasterCenter_IOS.Instance.ShowMoreGames ();
	}

	public void CLickBack(string name) {
		audi.Stop ();
		audi.Play ();
		switch (name) {
		// Leaving the store is blocked while any equipped gun's WeaponDetails holds maxAmmoStart
		// 0. The warning panel appears, and StoreContinue closes it and leaves anyway.
		case "Store":
			for (int i = 1; i <= 3; i++) {
				if (PlayerPrefs.GetInt ("GunEquip" + i, -1) != -1) {
					if (guns [PlayerPrefs.GetInt ("GunEquip" + i, -1)].GetComponent<WeaponDetails> ().maxAmmoStart == 0) {
						panelWarningNoAmmo.SetActive (true);
						return;
					}
				}
			}
			_animator.SetBool ("Store", false);
			break;
		case "StoreContinue":
			panelWarningNoAmmo.SetActive (false);
			_animator.SetBool ("Store", false);
			break;
		case "Single":
			_animator.SetBool ("Single", false);
			break;
		case "Endless":
			_animator.SetBool ("Endless", false);
			break;
		}
	}


	#endregion

	#region SINGLE
	/// <summary>
	/// Clicks the level attack.
	/// </summary>
	public void ClickLevel(int _index) {
		PlayerPrefs.SetInt ("EndlessMode", 0);
		audi.Stop ();
		audi.Play ();
		// The global level index is currentMap × slots + _index, and a locked level does nothing.
		// With 12 slots, map 1 and _index 2 read LockLevel14, store LevelChoose 15 and MapChoose
		// 2, and load scene 2.
		if (PlayerPrefs.GetInt ("LockLevel" + (currentMap * imgLockLevels.Length + _index), 0) == 1) {
			PlayerPrefs.SetInt ("LevelChoose", currentMap * imgLockLevels.Length + _index + 1);
			PlayerPrefs.SetInt("MapChoose", currentMap + 1);
			imgLoading.gameObject.SetActive (true);
			imgLoading.sprite = spriteMaps [currentMap];
			// A pending bonus gun moves from Next to Last, so the next menu Start revokes it.
			if (indexGunFreeByBonus != -1) {
				PlayerPrefs.SetInt("IndexGunFreeLast", indexGunFreeByBonus);
				PlayerPrefs.SetInt ("IndexGunFreeNext", -1);
			}
			UnityEngine.SceneManagement.SceneManager.LoadScene (currentMap + 1);
		}
	}
	#endregion

	#region ENDLESS

	/// <summary>
	/// Clicks the endless mode.
	/// </summary>
	public void ClickEndlessMode(int _index) {
		// _index is a 1-based map number used as MapChoose and as the scene build index; its
		// sprite is _index - 1. Map 1 is always open, and values other than 1 to 3 do nothing.
		switch (_index) {
		case 1:
			PlayerPrefs.SetInt ("EndlessMode", 1);
			PlayerPrefs.SetInt("MapChoose", _index);
			imgLoading.gameObject.SetActive (true);
			imgLoading.sprite = spriteMaps [_index - 1];
			UnityEngine.SceneManagement.SceneManager.LoadScene (_index);
			break;
		case 2:
			if (levelUnlock >= 13) {
				PlayerPrefs.SetInt ("EndlessMode", 1);
				PlayerPrefs.SetInt("MapChoose", _index);
				imgLoading.gameObject.SetActive (true);
				imgLoading.sprite = spriteMaps [_index - 1];
				UnityEngine.SceneManagement.SceneManager.LoadScene (_index);
			}
			break;
		case 3:
			if(levelUnlock >= 25) {
				PlayerPrefs.SetInt ("EndlessMode", 1);
				PlayerPrefs.SetInt("MapChoose", _index);
				imgLoading.gameObject.SetActive (true);
				imgLoading.sprite = spriteMaps [_index - 1];
				UnityEngine.SceneManagement.SceneManager.LoadScene (_index);
			}				
			break;
		}
	}
	#endregion

	#region MAPS

	/// <summary>
	/// Clicks the next map.
	/// </summary>
	public void ClickNextMap() {
		audi.Stop ();
		audi.Play ();
		currentMap = (currentMap + 1) % spriteMaps.Length;
		imgMap.sprite = spriteMaps [currentMap];
		SetLockLevel ();
	}

	/// <summary>
	/// Clicks the pre map.
	/// </summary>
	public void ClickPreMap() {
		audi.Stop ();
		audi.Play ();
		// Adding Length before subtracting keeps the operand non-negative. With 3 maps, 0 becomes
		// (0+3-1)%3 = 2.
		currentMap = (currentMap + spriteMaps.Length - 1) % spriteMaps.Length;
		imgMap.sprite = spriteMaps [currentMap];
		SetLockLevel ();
	}

	/// <summary>
	/// Sets the lock level.
	/// </summary>
	private void SetLockLevel() {
		int num;
		for (int i = 0; i < imgLockLevels.Length; i++) {
			// Global level index for slot i; the label shows it 1-based.
			num = currentMap * imgLockLevels.Length + i;
			textLevels [i].text = (num + 1) + "";
			if (PlayerPrefs.GetInt ("LockLevel" + num, 0) == 1) {
				imgUnlockLevels [i].gameObject.SetActive (true);
				imgLockLevels [i].gameObject.SetActive (false);
			} else {
				imgUnlockLevels [i].gameObject.SetActive (false);
				imgLockLevels [i].gameObject.SetActive (true);
			}
			if (imgUnlockLevels [i].enabled) {
				// The star count from 0 to 3 sets how many of the three sprites are yellow. Any
				// other value leaves the sprites as they were.
				switch (PlayerPrefs.GetInt ("StarLevel" + num, 0)) {
				case 0:
					imgStarLevels [i * 3].sprite = blackStar;
					imgStarLevels [i * 3 + 1].sprite = blackStar;
					imgStarLevels [i * 3 + 2].sprite = blackStar;
					break;
				case 1:
					imgStarLevels [i * 3].sprite = yellowStar;
					imgStarLevels [i * 3 + 1].sprite = blackStar;
					imgStarLevels [i * 3 + 2].sprite = blackStar;
					break;
				case 2:
					imgStarLevels [i * 3].sprite = yellowStar;
					imgStarLevels [i * 3 + 1].sprite = yellowStar;
					imgStarLevels [i * 3 + 2].sprite = blackStar;
					break;
				case 3:
					imgStarLevels [i * 3].sprite = yellowStar;
					imgStarLevels [i * 3 + 1].sprite = yellowStar;
					imgStarLevels [i * 3 + 2].sprite = yellowStar;
					break;
				}
			}
		}

		if (PlayerPrefs.GetInt ("LockMap" + currentMap, 0) > 0) {
			imgLockMapSingle.enabled = false;
			textCondition.enabled = false;
		} else {
			imgLockMapSingle.enabled = true;
			textCondition.enabled = true;
			// The numbers come from the map index. With 12 slots, map 2 reads "Complete Mission 24
			// and get 48 star".
			textCondition.text = "Complete Mission " + (currentMap * imgLockLevels.Length) + " and get " + (currentMap * imgLockLevels.Length * 2) + " star to open";
		}
	}
	#endregion

	#region STORE
	/// <summary>
	/// Selects the gun.
	/// </summary>
	/// <param name="_index">.</param>
	public void ClickGun(int _index) {
		audi.Stop ();
		audi.Play ();
		// The old highlight is reset to dark translucent before indexCurrentGun is overwritten, so
		// this must come first.
		bgGuns [indexCurrentGun].color = new Color (0, 0, 0, 178 / 255.0f);
		bgGuns [_index].color = new Color (234 / 255.0f, 43/ 255.0f, 43/ 255.0f, 178/ 225.0f);
		indexCurrentGun = _index;
		SetDetailGun ();
	}

	/// <summary>
	/// Clicks the gun equip.
	/// </summary>
	/// <param name="_index">Index.</param>
	public void ClickGunEquip(int _index) {
		audi.Stop ();
		audi.Play ();
		// _index is an equip slot from 1 to 3, and the gun index stored there is selected. An empty
		// slot holds -1 and selects nothing.
		if (PlayerPrefs.GetInt ("GunEquip" + _index, -1) != -1) {
			ClickGun (PlayerPrefs.GetInt ("GunEquip" + _index, 0));
		}
	}


	/// <summary>
	/// Sets the detail gun.
	/// </summary>
	private void SetDetailGun() {
		detail = guns [indexCurrentGun].GetComponent<WeaponDetails> ();
		// The bonus gun is shown with full ammo. Its saved ammo is copied to MaxAmmoStartOld
		// before being overwritten, so SetGuntoNotFree can put it back later. The copy is made
		// once, as a second look would copy the full ammo.
		if (indexCurrentGun == indexGunFreeByBonus) {
			textPriceGun.text = "Free and full ammo in next lv";
			detail.maxAmmoStart = detail.totalAmmo;
			if (!PlayerPrefs.HasKey ("MaxAmmoStartOld")) {
				PlayerPrefs.SetInt ("MaxAmmoStartOld", PlayerPrefs.GetInt ("MaxAmmoStart" + detail.idGun, detail.maxAmmoPerClip * 4));
			}
			PlayerPrefs.SetInt ("MaxAmmoStart" + detail.idGun, detail.totalAmmo);
			textBuyAmmo.transform.parent.gameObject.SetActive (false);
			if (indexCurrentGun == PlayerPrefs.GetInt ("GunEquip1", -1) || indexCurrentGun == PlayerPrefs.GetInt ("GunEquip2", -1) || indexCurrentGun == PlayerPrefs.GetInt ("GunEquip3", -1)) {
				textBuyGun.text = "UNEQUIP";
			} else {
				textBuyGun.text = "EQUIP";
			}
		} else {
			// Owned guns show no price. Saved ammo defaults to four clips, so a 30-round clip
			// gives 120.
			textPriceGun.text = (PlayerPrefs.GetInt ("GunLock" + indexCurrentGun, 0) == 1) ? "" : (detail.priceGun + " coins");
			detail.maxAmmoStart = PlayerPrefs.GetInt ("MaxAmmoStart" + detail.idGun, detail.maxAmmoPerClip * 4);
			textBuyAmmo.transform.parent.gameObject.SetActive (true);
			// Owned guns, or guns whose level requirement is met, show BUY, EQUIP or UNEQUIP.
			// Other guns show the level that unlocks them.
			if (levelUnlock >= detail.levelUnlock || PlayerPrefs.GetInt ("GunLock" + indexCurrentGun, 0) == 1) {
				if (PlayerPrefs.GetInt ("GunLock" + indexCurrentGun, 0) == 0) {
					textBuyGun.text = "BUY";
				} else {
					if (indexCurrentGun == PlayerPrefs.GetInt ("GunEquip1", -1) || indexCurrentGun == PlayerPrefs.GetInt ("GunEquip2", -1) || indexCurrentGun == PlayerPrefs.GetInt ("GunEquip3", -1)) {
						textBuyGun.text = "UNEQUIP";
					} else {
						textBuyGun.text = "EQUIP";
					}
				}
			} else {
				textBuyGun.text = "UNLOCK IN LEVEL\n" + detail.levelUnlock;
			}
		}
		imgGun.sprite = detail.spriteGun;
		textGunDam.text = detail.dam + "";
		textGunAmmoClip.text = detail.maxAmmoPerClip + "";
		// The type sets the labels. A pistol with infinite ammo hides the ammo button. A grenade
		// hides its price and the buy/equip button, so it cannot be bought or equipped here.
		switch (detail.type) {
		case WeaponDetails.GunType.Pistol:
			textGunType.text = "Pistol";
			textBuyGun.transform.parent.gameObject.SetActive (true);
			if (detail.isInfiniteAmmo) {
				textAmmoCurrent.text = "Infinite";
				textAmmoMax.text = "Infinite";
				textBuyAmmo.transform.parent.gameObject.SetActive (false);
			} else {
				textAmmoCurrent.text = detail.maxAmmoStart + "";
				textAmmoMax.text = detail.totalAmmo + "";
				textBuyAmmo.transform.parent.gameObject.SetActive (true);
			}
			break;
		case WeaponDetails.GunType.Assault_Rifle:
			textAmmoCurrent.text = detail.maxAmmoStart + "";
			textAmmoMax.text = detail.totalAmmo + "";
			textGunType.text = "Assault Rifle";
			textBuyGun.transform.parent.gameObject.SetActive (true);
			break;
		case WeaponDetails.GunType.Sniper_Rifle:
			textAmmoCurrent.text = detail.maxAmmoStart + "";
			textAmmoMax.text = detail.totalAmmo + "";
			textGunType.text = "Sniper Rifle";
			textBuyGun.transform.parent.gameObject.SetActive (true);
			break;
		case WeaponDetails.GunType.Shot_Gun:
			textAmmoCurrent.text = detail.maxAmmoStart + "";
			textAmmoMax.text = detail.totalAmmo + "";
			textGunType.text = "Shot Gun";
			textBuyGun.transform.parent.gameObject.SetActive (true);
			break;
		case WeaponDetails.GunType.Grenade:
			textPriceGun.text = "";
			textAmmoCurrent.text = detail.maxAmmoStart + "";
			textAmmoMax.text = detail.totalAmmo + "";
			textGunType.text = "Grenade";
			textBuyGun.transform.parent.gameObject.SetActive (false);
			break;
		}
		textBuyAmmo.text = "BUY AMMO FOR\n" + detail.priceAmmo + " coins";
	}


	/// <summary>
	/// Clicks the buy equip gun.
	/// </summary>
	public void CLickBuy_or_EquipGun() {
		audi.Stop ();
		audi.Play ();
		// An owned gun skips the level gate, as SetDetailGun shows it. The bonus gun skips the level
		// gate and the price check and goes straight to equip or unequip.
		if (levelUnlock >= detail.levelUnlock || indexCurrentGun == indexGunFreeByBonus || PlayerPrefs.GetInt ("GunLock" + indexCurrentGun, 0) == 1) {
			// An unowned paid gun costs priceGun, and the coins and GunLock are saved. Buying does
			// not equip it. Too few coins opens the in-app panel instead.
			if (PlayerPrefs.GetInt ("GunLock" + indexCurrentGun, 0) == 0 && indexCurrentGun != indexGunFreeByBonus) {
				if (MasterCenter_IOS.Instance.gametotalcoin >= detail.priceGun) {
					textBuyGun.text = "EQUIP";
					textPriceGun.text = "";
					MasterCenter_IOS.Instance.gametotalcoin -= detail.priceGun;
					PlayerPrefs.SetInt ("TotalCoin", MasterCenter_IOS.Instance.gametotalcoin);
					PlayerPrefs.SetInt ("GunLock" + indexCurrentGun, 1);
				} else {
					ShowInappPurchases (true);
				}
			} else {
				// Unequipping clears the matching slot, but never the last equipped gun. That case
				// shows the warning and returns before SetGunEquip.
				if (indexCurrentGun == PlayerPrefs.GetInt ("GunEquip1", -1)) {
					if (numberWeaponEquip > 1) {
						textBuyGun.text = "EQUIP";
						PlayerPrefs.SetInt ("GunEquip1", -1);
					} else {
						panelWarningNoGun.SetActive (true);
						return;
					}
				} else if (indexCurrentGun == PlayerPrefs.GetInt ("GunEquip2", -1)) {
					if (numberWeaponEquip > 1) {
						textBuyGun.text = "EQUIP";
						PlayerPrefs.SetInt ("GunEquip2", -1);
					} else {
						panelWarningNoGun.SetActive (true);
						return;
					}
				} else if (indexCurrentGun == PlayerPrefs.GetInt ("GunEquip3", -1)) {
					if (numberWeaponEquip > 1) {
						textBuyGun.text = "EQUIP";
						PlayerPrefs.SetInt ("GunEquip3", -1);
					} else {
						panelWarningNoGun.SetActive (true);
						return;
					}
				} else {
					// Equipping fills the first empty slot. With all three full, nothing changes.
					if (numberWeaponEquip < 3) {
						textBuyGun.text = "UNEQUIP";
						if (PlayerPrefs.GetInt ("GunEquip1", -1) == -1) {
							PlayerPrefs.SetInt ("GunEquip1", indexCurrentGun);
						} else if (PlayerPrefs.GetInt ("GunEquip2", -1) == -1) {
							PlayerPrefs.SetInt ("GunEquip2", indexCurrentGun);
						} else if (PlayerPrefs.GetInt ("GunEquip3", -1) == -1) {
							PlayerPrefs.SetInt ("GunEquip3", indexCurrentGun);
						}

					}
				}
			}
			// Recomputes numberWeaponEquip and the slot icons after every path that does not
			// return early.
			SetGunEquip ();
		}
	}

	/// <summary>
	/// Resets the gun equip.
	/// </summary>
	private void SetGunEquip() {
		// Slot i (1 to 3) maps to array index i - 1. An empty slot shows its "empty" text instead
		// of an icon.
		numberWeaponEquip = 0;
		for (int i = 1; i <= 3; i++) {
			if (PlayerPrefs.GetInt ("GunEquip" + i, -1) == -1) {
				imgGunEquip [i - 1].enabled = false;
				textEmpty[i - 1].enabled = true;
			} else {
				numberWeaponEquip++;
				imgGunEquip [i - 1].enabled = true;
				textEmpty[i - 1].enabled = false;
				imgGunEquip [i - 1].sprite = guns [PlayerPrefs.GetInt ("GunEquip" + i, -1)].GetComponent<WeaponDetails>().spriteGun;
			}
		}
	}
	/// <summary>
	/// Clicks the ok warning.
	/// </summary>
	public void ClickOkWarning() {
		audi.Stop ();
		audi.Play ();
		panelWarningNoGun.SetActive (false);
		panelWarningNoAmmo.SetActive (false);
	}

	public void ClickQuit() {
		audi.Stop ();
		audi.Play ();
		Application.Quit ();
	}

	/// <summary>
	/// Clicks the buy ammo.
	/// </summary>
	public void ClickBuyAmmo() {
		audi.Stop ();
		audi.Play ();
		if (MasterCenter_IOS.Instance.gametotalcoin >= detail.priceAmmo) {
			// One clip is added only if the total stays within totalAmmo. With 90 of 120 and a
			// 30-round clip it reaches 120. After that, presses change nothing and charge nothing.
			if (detail.maxAmmoStart + detail.maxAmmoPerClip <= detail.totalAmmo) {
				detail.maxAmmoStart += detail.maxAmmoPerClip;
				PlayerPrefs.SetInt ("MaxAmmoStart" + detail.idGun, detail.maxAmmoStart);
				MasterCenter_IOS.Instance.gametotalcoin -= detail.priceAmmo;
				textAmmoCurrent.text = detail.maxAmmoStart + "";
				PlayerPrefs.SetInt ("TotalCoin", MasterCenter_IOS.Instance.gametotalcoin);
			}
		} else {
			ShowInappPurchases (true);
		}
	}
	#endregion

	#region INAPPPURCHASES
	public void ClickBuyMoney(string productNameID) {
		// Passes the product id to the PurchaseHandle on this object and closes the panel at once,
		// without waiting for the purchase result.
		gameObject.GetComponent<PurchaseHandle>().BuyPack (productNameID);
		ShowInappPurchases (false);
	}

	private void ShowInappPurchases(bool isShow) {
		panelInapp.SetActive (isShow);
	}
	#endregion

	/// <summary>
	/// Revokes the free bonus gun once its level has been played. It clears only the first equip
	/// slot holding that gun, restores the ammo saved in MaxAmmoStartOld (a gun never shown at full
	/// ammo keeps its own), then clears the copy and resets the marker so this runs once.
	/// </summary>
	private void SetGuntoNotFree() {
		int indexGunFree = PlayerPrefs.GetInt ("IndexGunFreeLast", -1);
		if (indexGunFree != -1) {
			if (PlayerPrefs.GetInt ("GunEquip1", -1) == indexGunFree) {
				PlayerPrefs.SetInt ("GunEquip1", -1);
			} else if (PlayerPrefs.GetInt ("GunEquip2", -1) == indexGunFree) {
				PlayerPrefs.SetInt ("GunEquip2", -1);
			} else if (PlayerPrefs.GetInt ("GunEquip3", -1) == indexGunFree) {
				PlayerPrefs.SetInt ("GunEquip3", -1);
			}
			detail = guns[indexGunFree].GetComponent<WeaponDetails> ();
			// The restored value falls back from MaxAmmoStartOld, to the current saved ammo, to
			// four clips.
			PlayerPrefs.SetInt ("MaxAmmoStart" + detail.idGun, PlayerPrefs.GetInt ("MaxAmmoStartOld", PlayerPrefs.GetInt ("MaxAmmoStart" + detail.idGun, detail.maxAmmoPerClip * 4)));
			PlayerPrefs.DeleteKey ("MaxAmmoStartOld");
			PlayerPrefs.SetInt ("IndexGunFreeLast", -1);
		}
	}
}
