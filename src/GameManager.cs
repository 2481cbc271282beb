/*
 * Runs one play scene from start to result screen. Start reads the chosen level, or the endless
 * map, from PlayerPrefs and spawns that many enemies on distinct random patrol points. Kills
 * reported through MissionKilled update per-weapon counters, coins and the enemy counter. Clearing
 * a mission wave calls EndMission(true); clearing an endless wave revives the same enemy objects
 * through RespawnEnemy. A finished countdown, or any outside call to ShowSaveMe, opens the revive
 * panel, whose buttons lead to ClickSaveMe or EndMission(false). EndMission grades the two
 * missions into stars, writes unlocks and coins to PlayerPrefs, and shows the result panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class GameManager : MonoBehaviour
{
    [SerializeField]
    private UIManager uiManager;
    [SerializeField]
    private GameObject hero;
    [SerializeField]
    private GameObject panelPlay;
    [SerializeField]
    private GameObject panelMissionStart;
    [SerializeField]
    private GameObject panelMissionWin;
    [SerializeField]
    private GameObject enemyPrefabs;
    [SerializeField]
    private GameObject panelPause;
    [SerializeField]
    private GameObject panelHelp;
    [SerializeField]
    private GameObject mapPrefab;
    [SerializeField]
    private GameObject panelGameOver;
    [SerializeField]
    private GameObject panelGameOverEndless;
    [SerializeField]
    private GameObject btnStartEndless;
    [SerializeField]
    private GameObject pnSaveMe;
    [SerializeField]
    private GameObject pnInAppPurchase;
    [SerializeField]
    private GameObject pnBonus;
    [SerializeField]
    private GameObject pnSpin;
    [SerializeField]
    private GameObject buttonNextLevel;
    [SerializeField]
    private Sprite blackStar;
    [SerializeField]
    private Sprite yellowStar;
    [SerializeField]
    private Image imgSpinGun;
    [SerializeField]
    private Image imgResultGun;
    [SerializeField]
    private Image imgGuninResult;
    [SerializeField]
    private Sprite[] spriteGunGift;
    [SerializeField]
    private Image[] starEnd;
    /// <summary>
    /// Coins added to totalCoinGetInGame for each kill; a headshot kill also adds
    /// coinRewardHeadshot.
    /// </summary>
    [SerializeField]
    private int coinPerEnemy;
    [SerializeField]
    private int coinRewardHeadshot;
    /// <summary>
    /// Levels that close the first and second map; winning them unlocks the next map only when
    /// TotalStar reaches 24 or 48 respectively.
    /// </summary>
    [SerializeField]
    private int levelLastMap1;
    [SerializeField]
    private int levelLastMap2;
    /// <summary>
    /// Patrol points used both as spawn spots and as the ring of waypoints enemies walk. Each
    /// spawned enemy takes a point of its own, so numberEnemy must not exceed this array's length.
    /// </summary>
    [SerializeField]
    private Transform[] listPatrol;
    [SerializeField]
    private RadarSystem radar;
    /// <summary>
    /// True before GamePlay and after ShowSaveMe or EndMission; CountTime opens the revive panel
    /// only while it is false.
    /// </summary>
    public bool isGameEnd;
    /// <summary>
    /// Starting count comes from PlayerPrefs in Start; SetTextGrenade(true) spends one.
    /// </summary>
    public int numberGrenade;//so luong nem
    /// <summary>
    /// Points not yet taken during the current spawn or respawn pass; rebuilt from listPatrol at
    /// the start of each pass.
    /// </summary>
    List<Transform> listPatrolNoUse;
    /// <summary>
    /// Every enemy root spawned at start; RespawnEnemy and the kill-all calls reuse these same
    /// objects rather than creating new ones.
    /// </summary>
    List<GameObject> listEnemy;
    /// <summary>
    /// Counted only while the accuracy or ammo mission is active; being float, the accuracy
    /// percentage is computed without integer division.
    /// </summary>
    float numberFire;
    float numberFireAcctually;
    // su dung de lam nhiem vu number kill
    int levelChoose;
    /// <summary>
    /// Per-weapon kill counters, each raised only when SetTextMission found a matching mission for
    /// this level.
    /// </summary>
    int numberKillKnife;
    int numberKillPistol;
    int numberKillAssault;
    int numberKillSniper;
    int numberKillShotgun;
    int numberKillGrenade;
    /// <summary>
    /// Kills in the current wave, compared with numberEnemy and reset to 0 for each endless wave;
    /// numberKillAll keeps the running total used as the endless score.
    /// </summary>
    int numberKill;
    int percentAcctually;
    int totalCoinGetInGame;
    /// <summary>
    /// Free revives left, stored under SaveMeFree and spent before coins in ClickSaveMe.
    /// </summary>
    int numerSaveMeFree;
    int numberKillHeadshot;
    /// <summary>
    /// Countdown length in seconds, set only when a mission of this level is timed.
    /// </summary>
    int totalTime;
    int numberEnemy;//so luong enemy
    int numberKillAll;
    /// <summary>
    /// Coin price of a revive, set to 5000 in Start.
    /// </summary>
    int coinSaveMe;
    /// <summary>
    /// Flags set by SetTextMission; they decide which counters MissionKilled and
    /// MissionAcctuallyorAmmo keep.
    /// </summary>
    bool isMissionPistol;
    bool isMissionShotGun;
    bool isMissionSniper;
    bool isMissionAssault;
    bool isMissionKnife;
    bool isMissionGrenade;
    bool isMissionAmmo;
    bool isMissionAcctually;
    bool isMissionTime;
    bool isEndlessMode;

    /// <summary>
    /// First GameManager to run Awake; later ones destroy themselves and leave this one in place.
    /// </summary>
    static GameManager gm = null;

    public static GameManager Instance
    {
        get
        {
            return gm;
        }
    }

    void Awake()
    {
        // su dung tao ra map
        Instantiate(mapPrefab, Vector3.zero, Quaternion.identity);
        // Time.timeScale is static and survives scene loads, so a scene reached from the pause or
        // help panel would otherwise stay frozen at 0.
        Time.timeScale = 1;
        //do chi dung 1 gamemanager
        if (gm != null)
        {
            Destroy(gameObject);
        }
        else
        {
            gm = this;
        }
    }
    IEnumerator Start()
    {
        MasterCenter_IOS.Instance.ShowAds();
        MasterCenter_IOS.Instance.HideBanner();
        // Stays true until the player presses start and GamePlay runs.
        isGameEnd = true;
        listEnemy = new List<GameObject>();
        coinSaveMe = 5000;
        levelChoose = PlayerPrefs.GetInt("LevelChoose", 0);
        if (PlayerPrefs.GetInt("EndlessMode", 0) == 0)
        {
            isEndlessMode = false;
            // Mission enemy count is read per level; endless uses a count stored per map instead.
            numberEnemy = PlayerPrefs.GetInt("Number Enemy Mission " + levelChoose, 0);
            SpawnEnemy();
            // The briefing panel appears only five seconds after the enemies are spawned.
            yield return new WaitForSeconds(5);
            btnStartEndless.SetActive(false);
            panelMissionStart.SetActive(true);
            uiManager.SetTitleMission("Mission  " + levelChoose);
            // Fills the briefing for mission slots 1 and 2 of this level and sets their flags.
            SetTextMission(1);
            SetTextMission(2);
            uiManager.SetTextNumberEnemy(true, numberEnemy, numberEnemy);
            uiManager.SetTextBonus(levelChoose);
        }
        else
        {
            // Set before SpawnEnemy, so endless enemies are not scaled as a mission.
            isEndlessMode = true;
            numberEnemy = PlayerPrefs.GetInt("Number Enemy Endless Map " + PlayerPrefs.GetInt("MapChoose", 0), 0);
            SpawnEnemy();
            yield return new WaitForSeconds(5);
            btnStartEndless.SetActive(true);
            panelMissionStart.SetActive(false);
            uiManager.SetTime("Kill : " + numberKillAll);
            uiManager.SetTextNumberEnemy(false, numberEnemy, numberEnemy);
        }
        // Grenade count loaded from PlayerPrefs and shown without spending one.
        numberGrenade = PlayerPrefs.GetInt("MaxAmmoStart13", 0);
        SetTextGrenade(false);
        numerSaveMeFree = PlayerPrefs.GetInt("SaveMeFree", 0);
        // The revive button shows the coin price only when no free revives are left.
        if (numerSaveMeFree == 0)
        {
            uiManager.SetTextCoinSaveMe(coinSaveMe + " coins");
        }
        else
        {
            uiManager.SetTextCoinSaveMe("Free (" + numerSaveMeFree + " left)");
        }
    }
    void Update()
    {
        // Refreshed every frame so coin changes made elsewhere show at once.
        uiManager.SetTextTotalCoin(MasterCenter_IOS.Instance.gametotalcoin);
    }
    //Su dung hien thi mission o ben trai man hinh
    void SetTextMission(int mission)
    {
        // Reads the mission type and target from the keys "Mission {level}.{slot}.Name" and
        // ".Value", sets the matching flag and writes the texts. Headshot and full-health missions
        // set no flag; headshots are counted on every kill anyway.
        string missionString = string.Empty;
        string valueString = PlayerPrefs.GetInt("Mission " + levelChoose + "." + mission + ".Value", 0) + string.Empty;
        switch ((MissionController.Mission)PlayerPrefs.GetInt("Mission " + levelChoose + "." + mission + ".Name", 0))
        {
            case MissionController.Mission.Kill_With_Pistol:
                missionString = "Terrorists killed with pistol";
                isMissionPistol = true;
                break;
            case MissionController.Mission.Kill_With_Shotgun:
                missionString = "Terrorists killed with shot gun";
                isMissionShotGun = true;
                break;
            case MissionController.Mission.Kill_With_Sniper:
                missionString = "Terrorists killed with sniper rifle";
                isMissionSniper = true;
                break;
            case MissionController.Mission.Kill_With_AssaultRifle:
                missionString = "Terrorists killed with assault rifle";
                isMissionAssault = true;
                break;
            case MissionController.Mission.Kill_With_Grenade:
                missionString = "Terrorists killed with grenade";
                isMissionGrenade = true;
                break;
            case MissionController.Mission.Kill_With_Knife:
                missionString = "Terrorists killed with knife";
                isMissionKnife = true;
                break;
            case MissionController.Mission.Kill_With_NumberAmmo:
                missionString = "Total bullets use less";
                isMissionAmmo = true;
                break;
            case MissionController.Mission.Complete_With_TimeLeft:
                missionString = "Complete mission before time down";
                valueString += "s";
                // Keeps the raw seconds for CountTime; valueString above only holds the display
                // text.
                totalTime = PlayerPrefs.GetInt("Mission " + levelChoose + "." + mission + ".Value", 0);
                isMissionTime = true;
                break;
            case MissionController.Mission.Complete_Full_Health:
                missionString = "Complete mission with full health";
                valueString = string.Empty;
                break;
            case MissionController.Mission.Number_HeadShot:
                missionString = "Headshot killed";
                break;
            case MissionController.Mission.Fire_Acctually:
                missionString = "Shooting accuracy";
                valueString += "%";
                isMissionAcctually = true;
                break;
        }
        // Slot 1 writes UI rows 0, 2 and 4, slot 2 writes rows 1, 3 and 5; only the first row gets
        // the target, and EndMission later writes results into rows slot+1 and slot+3.
        uiManager.SetTextMission((mission - 1), missionString, valueString);
        uiManager.SetTextMission((mission + 1), missionString, string.Empty);
        uiManager.SetTextMission((mission + 3), missionString, string.Empty);
    }
    // Su dung khi bat dau play bat dau clild Panel
    public void GamePlay()
    {
        isGameEnd = false;
        // Hero input stays off until the start button calls this method.
        hero.GetComponent<HeroController>().enabled = true;
        panelPlay.SetActive(true);
        panelMissionStart.SetActive(false);
        panelMissionWin.SetActive(false);
        btnStartEndless.SetActive(false);
        radar.enabled = true;
        // The countdown runs only for timed missions, never in endless mode.
        if (isMissionTime && !isEndlessMode)
        {
            StartCoroutine(CountTime());
        }
    }
    //Su dung de spawn enemy theo number cua enemy tren gameManager Level
    void SpawnEnemy()
    {
        // Every point starts free; each spawned enemy removes the point it used.
        listPatrolNoUse = new List<Transform>();
        foreach (Transform patrol in listPatrol)
        {
            listPatrolNoUse.Add(patrol);
        }

        int index = 0;
        int randomIndex = 0;
        while (index < numberEnemy)
        {
            // Picks among free points only, so no two enemies share a spawn point.
            randomIndex = Random.Range(0, listPatrolNoUse.Count);
            // dung de tao ra quai  theo cac diem dung cua no
            GameObject enemyR =
                Instantiate(enemyPrefabs, listPatrolNoUse[randomIndex].position, transform.rotation) as GameObject;
            EnemyAI enemyAI = enemyR.GetComponentInChildren<EnemyAI>();
                
            // The modulo wraps the next waypoint index inside listPatrol. With 8 points, index 7
            // gives 0. randomIndex counts in listPatrolNoUse, so the point's own index is looked up.
            enemyAI.indexPointCome = (System.Array.IndexOf(listPatrol, listPatrolNoUse[randomIndex]) + 1) % listPatrol.Length;
            // The enemy first heads for the point after its spawn point in listPatrol.
            enemyAI.pointTarget.position = listPatrol[enemyAI.indexPointCome].position;
            // Ids follow spawn order: 0, 1, 2 and so on.
            enemyAI.idEnemy = index;
            enemyAI.pointPatrol = listPatrol;
            if (!isEndlessMode)
            {
                // Missions grow harder by level. For level 7, hitchFire drops by 0.25 × 6 = 1.5
                // (kept within 0.5 to 5), and enemyDam gains 6 / 3 = 2 by integer division before
                // being held within 2 to 10; level 1 changes nothing.
                enemyAI.hitchFire = Mathf.Clamp(enemyAI.hitchFire - 0.25f * (levelChoose - 1), 0.5f, 5f);
                enemyAI.enemyDam += (levelChoose - 1) / 3;
                enemyAI.enemyDam = Mathf.Clamp(enemyAI.enemyDam, 2, 10);
            }
            index++;
            // Removed only after the chosen point has been used for position and waypoint.
            listPatrolNoUse.RemoveAt(randomIndex);
            listEnemy.Add(enemyR);
        }
    }
    //Su dung de respawn enemy voi moi kill_count x so luong lan respawn mission voi endless mode
    IEnumerator RespawnEnemy()
    {
        // Gives a five-second pause between endless waves.
        yield return new WaitForSeconds(5);
        listPatrolNoUse = new List<Transform>();
        foreach (Transform patrol in listPatrol)
        {
            listPatrolNoUse.Add(patrol);
        }

        int index = 0;
        // Each enemy from the first spawn is moved to a free point and switched back on. The limit
        // on spawn points still holds here, since the list is no larger than at spawn.
        foreach (var enemy in listEnemy)
        {
            index = Random.Range(0, listPatrolNoUse.Count);
            enemy.transform.position = listPatrolNoUse[index].position;
            // Root and first child are both placed on the point, so the child starts there
            // whatever offset it had from the root.
            enemy.transform.GetChild(0).position = listPatrolNoUse[index].position;
            EnemyAI enemyAi = enemy.GetComponentInChildren<EnemyAI>();
            EnemyHealth enemyHealth = enemy.GetComponentInChildren<EnemyHealth>();
            enemyAi.indexPointCome = (System.Array.IndexOf(listPatrol, listPatrolNoUse[index]) + 1) % listPatrol.Length;
            enemyAi.pointTarget.position = listPatrol[enemyAi.indexPointCome].position;
            enemyAi.pointPatrol = listPatrol;
            // Changes add up wave after wave: hitchFire 2 becomes 1.5 and then 1.0, down to 0.1;
            // enemyDam rises by 3 up to 10; maxHealth grows by 20 with no cap.
            enemyAi.hitchFire = Mathf.Clamp(enemyAi.hitchFire - 0.5f, 0.1f, 5f);
            enemyAi.enemyDam = Mathf.Clamp(enemyAi.enemyDam + 3, 2, 10);
            enemyHealth.maxHealth += 20;
            listPatrolNoUse.RemoveAt(index);
            // The agent and the object are switched on only after the new positions are set.
            enemy.GetComponentInChildren<UnityEngine.NavMeshAgent>().enabled = true;
            enemy.SetActive(true);
        }
    }
    //Su dung khi ban trung quai se roi vao ham de kiem tra xer co complete misson chua
    public void MissionKilled(int point, WeaponDetails.GunType type)
    {
        // Weapon counters rise only when the level has the matching mission.
        switch (type)
        {
            case WeaponDetails.GunType.Assault_Rifle:
                if (isMissionAssault)
                {
                    numberKillAssault++;
                }
                break;
            case WeaponDetails.GunType.Knife:
                if (isMissionKnife)
                {
                    numberKillKnife++;
                }
                break;
            case WeaponDetails.GunType.Pistol:
                if (isMissionPistol)
                {
                    numberKillPistol++;
                }
                break;
            case WeaponDetails.GunType.Shot_Gun:
                if (isMissionShotGun)
                {
                    numberKillShotgun++;
                }
                break;
            case WeaponDetails.GunType.Sniper_Rifle:
                if (isMissionSniper)
                {
                    numberKillSniper++;
                }
                break;
            case WeaponDetails.GunType.Grenade:
                if (isMissionGrenade)
                {
                    numberKillGrenade++;
                }
                break;
        }
        // numberKill drives the end of a wave, numberKillAll the endless score.
        numberKill++;
        numberKillAll++;
        if (isEndlessMode)
        {
            uiManager.SetTime("Kill : " + numberKillAll);
        }
        else
        {
            uiManager.SetTextNumberEnemy(true, numberEnemy - numberKill, numberEnemy);
        }
        // point 1 counts as a headshot. Ten kills with four headshots earn 10 × coinPerEnemy + 4 ×
        // coinRewardHeadshot.
        if (point == 1)
        {
            totalCoinGetInGame += (coinPerEnemy + coinRewardHeadshot);
            numberKillHeadshot++;
        }
        else
        {
            totalCoinGetInGame += coinPerEnemy;
        }
        //respawn enemy khi die
        if (numberKill >= numberEnemy)
        {
            // Endless mode resets the wave count before respawning, so the next wave needs
            // numberEnemy kills again.
            if (isEndlessMode)
            {
                numberKill = 0;
                StartCoroutine(RespawnEnemy());
            }
            else
            {
                EndMission(true);
            }
        }

    }
    //Su dung khi ban phat hien se tinh xem ti le acttally
    public void MissionAcctuallyorAmmo(bool isAcctually)
    {
        // With an accuracy mission, hit and total shots are both counted; 3 hits out of 4 shots
        // give 3 × 100 / 4 = 75. numberFire is at least 1 before the division.
        if (isMissionAcctually)
        {
            if (isAcctually)
            {
                numberFireAcctually++;
            }
            numberFire++;
            percentAcctually =  (int)(numberFireAcctually * 100 / numberFire);
        }
        else if (isMissionAmmo)
        {
            // An ammo mission only counts shots; EndMission compares that count with the target.
            numberFire++;
        }
    }
    //Su dung de dem nguoc khi complete mission co dinh thoi gian
    IEnumerator CountTime()
    {
        // Counts from totalTime down to 0 inclusive, so 30 seconds shows 31 values. WaitForSeconds
        // follows scaled time, so pausing stops the countdown.
        int time = totalTime;
        while (time >= 0)
        {
            uiManager.SetTime("Time : " + time);
            yield return new WaitForSeconds(1);
            time--;
        }
        // Only reaches the revive panel if the game has not already ended.
        if (!isGameEnd)
        {
            ShowSaveMe();
        }
    }
    public void ClickCloseSaveMe()
    {
        pnSaveMe.SetActive(false);
        // Turning down the revive ends the run as a loss.
        EndMission(false);
    }
    public void ClickSaveMe()
    {
        // Free revives are used before coins; with neither, the purchase panel opens instead.
        if (numerSaveMeFree > 0 || MasterCenter_IOS.Instance.gametotalcoin >= coinSaveMe)
        {
            if (isEndlessMode)
            {
                int numberKillBefore = numberKillAll;
                foreach (var enNow in listEnemy)
                {
                    enNow.GetComponentInChildren<EnemyHealth>().TakeDame(0, 1000, WeaponDetails.GunType.Pistol);
                }
                // The last of those kills starts RespawnEnemy. With no enemy alive, the wave was
                // already cleared, and its RespawnEnemy that ShowSaveMe stopped starts again.
                if (numberKillAll == numberKillBefore)
                {
                    StartCoroutine(RespawnEnemy());
                }
            }
            // ShowSaveMe stopped the countdown, so it restarts from the full totalTime.
            if (isMissionTime && !isEndlessMode)
            {
                StartCoroutine(CountTime());
            }
            HeroHealth heroH = hero.GetComponent<HeroHealth>();
            // The hero comes back at full health with the hit overlay cleared.
            heroH.currentHealth = heroH.maxHealth;
            heroH.panelAttacked.SetActive(false);
            heroH.isDie = false;
            isGameEnd = false;
            panelPlay.SetActive(true);
            radar.enabled = true;
            hero.GetComponent<HeroController>().SetActiveCurrentGun();
            if (numerSaveMeFree > 0)
            {
                numerSaveMeFree--;
                PlayerPrefs.SetInt("SaveMeFree", numerSaveMeFree);
                if (numerSaveMeFree <= 0)
                {
                    uiManager.SetTextCoinSaveMe(coinSaveMe + " coins");
                }
                else
                {
                    uiManager.SetTextCoinSaveMe("Free (" + numerSaveMeFree + " left)");
                }
            }
            else
            {
                // The coin spend is written to TotalCoin at once, keeping PlayerPrefs in step with
                // the in-memory total that EndMission later reads back.
                MasterCenter_IOS.Instance.gametotalcoin -= coinSaveMe;
                PlayerPrefs.SetInt("TotalCoin", MasterCenter_IOS.Instance.gametotalcoin);
                uiManager.SetTextCoinSaveMe(coinSaveMe + " coins");
            }
            pnSaveMe.SetActive(false);
        }
        else
        {
            pnInAppPurchase.SetActive(true);
        }
    }
    public void ClickBuyMoney(string productNameID)
    {
        // Hands the product id to PurchaseHandle on this same object; the panel closes whatever
        // the purchase result.
        gameObject.GetComponent<PurchaseHandle>().BuyPack(productNameID);
        pnInAppPurchase.SetActive(false);
    }
    public void ClickCancelInapp()
    {
        pnInAppPurchase.SetActive(false);
    }
    public void ShowSaveMe()
    {
        // Stops the hero and every coroutine of this object, which includes CountTime and any
        // pending RespawnEnemy.
        hero.GetComponent<HeroController>().GameEnd();
        StopAllCoroutines();
        pnSaveMe.SetActive(true);
        panelPlay.SetActive(false);
        radar.enabled = false;
        isGameEnd = true;
    }
    // ham de kiem tra mission sau choi xong win hay loi pnel
    public void EndMission(bool isWin)
    {
        // Stops the countdown and any pending respawn before the result screen appears.
        StopAllCoroutines();
        isGameEnd = true;
        panelPlay.SetActive(false);
        radar.enabled = false;
        if (isEndlessMode)
        {
            panelGameOverEndless.SetActive(true);
            // The endless score is the total kill count; it replaces HightScore only when higher.
            if (numberKillAll > PlayerPrefs.GetInt("HightScore", 0))
            {
                uiManager.SetTextScore(true, numberKillAll, numberKillAll);
                PlayerPrefs.SetInt("HightScore", numberKillAll);
            }
            else
            {
                uiManager.SetTextScore(false, numberKillAll, PlayerPrefs.GetInt("HightScore", 0));
            }
        }
        else
        {
            string valueString = string.Empty;
            int valueC = 0;
            int starCS = 0;
            // Grades mission slots 1 and 2, using starEnd[1] and starEnd[2]; starEnd[0] is the
            // completion star set on a win.
            for (int i = 1; i < 3; i++)
            {
                valueC = PlayerPrefs.GetInt("Mission " + levelChoose + "." + i + ".Value", 0);
                switch ((MissionController.Mission)PlayerPrefs.GetInt("Mission " + levelChoose + "." + i + ".Name", 0))
                {
                    case MissionController.Mission.Kill_With_Pistol:
                        valueString = numberKillPistol + " / " + valueC;
                        if (isWin && numberKillPistol >= valueC)
                        {
                            starEnd[i].sprite = yellowStar;
                            starCS++;
                        }
                        else
                        {
                            starEnd[i].sprite = blackStar;
                        }
                        break;
                    case MissionController.Mission.Kill_With_Shotgun:
                        valueString = numberKillShotgun + " / " + valueC;
                        if (isWin && numberKillShotgun >= valueC)
                        {
                            starEnd[i].sprite = yellowStar;
                            starCS++;
                        }
                        else
                        {
                            starEnd[i].sprite = blackStar;
                        }
                        break;
                    case MissionController.Mission.Kill_With_Sniper:
                        valueString = numberKillSniper + " / " + valueC;
                        if (isWin && numberKillSniper >= valueC)
                        {
                            starEnd[i].sprite = yellowStar;
                            starCS++;
                        }
                        else
                        {
                            starEnd[i].sprite = blackStar;
                        }
                        break;
                    case MissionController.Mission.Kill_With_AssaultRifle:
                        valueString = numberKillAssault + " / " + valueC;
                        if (isWin && numberKillAssault >= valueC)
                        {
                            starEnd[i].sprite = yellowStar;
                            starCS++;
                        }
                        else
                        {
                            starEnd[i].sprite = blackStar;
                        }
                        break;
                    case MissionController.Mission.Kill_With_Grenade:
                        valueString = numberKillGrenade + " / " + valueC;
                        if (isWin && numberKillGrenade >= valueC)
                        {
                            starEnd[i].sprite = yellowStar;
                            starCS++;
                        }
                        else
                        {
                            starEnd[i].sprite = blackStar;
                        }
                        break;
                    case MissionController.Mission.Kill_With_Knife:
                        valueString = numberKillKnife + " / " + valueC;
                        if (isWin && numberKillKnife >= valueC)
                        {
                            starEnd[i].sprite = yellowStar;
                            starCS++;
                        }
                        else
                        {
                            starEnd[i].sprite = blackStar;
                        }
                        break;
                    case MissionController.Mission.Kill_With_NumberAmmo:
                        valueString = numberFire + " / " + valueC;
                        // Fewer shots is better here, so the test is at most the target.
                        if (isWin && numberFire <= valueC)
                        {
                            starEnd[i].sprite = yellowStar;
                            starCS++;
                        }
                        else
                        {
                            starEnd[i].sprite = blackStar;
                        }
                        break;
                    case MissionController.Mission.Complete_With_TimeLeft:
                        valueString = valueC + "s";
                        // A timed mission counts as met on any win, since a win ends the countdown
                        // before it runs out.
                        if (isWin)
                        {
                            starEnd[i].sprite = yellowStar;
                            starCS++;
                        }
                        else
                        {
                            starEnd[i].sprite = blackStar;
                        }
                        break;
                    case MissionController.Mission.Complete_Full_Health:
                        valueString = string.Empty;
                        // Met only when the hero ends with health exactly at its maximum.
                        if (isWin && hero.GetComponent<HeroHealth>().currentHealth == hero.GetComponent<HeroHealth>().maxHealth)
                        {
                            starEnd[i].sprite = yellowStar;
                            starCS++;
                        }
                        else
                        {
                            starEnd[i].sprite = blackStar;
                        }
                        break;
                    case MissionController.Mission.Number_HeadShot:
                        valueString = numberKillHeadshot + " / " + valueC;
                        if (isWin && numberKillHeadshot >= valueC)
                        {
                            starEnd[i].sprite = yellowStar;
                            starCS++;
                        }
                        else
                        {
                            starEnd[i].sprite = blackStar;
                        }
                        break;
                    case MissionController.Mission.Fire_Acctually:
                        valueString = percentAcctually + "%";
                        if (isWin && percentAcctually >= valueC)
                        {
                            starEnd[i].sprite = yellowStar;
                            starCS++;
                        }
                        else
                        {
                            starEnd[i].sprite = blackStar;
                        }
                        break;
                }
                // Writes the result into rows 2 and 4 for slot 1, and rows 3 and 5 for slot 2.
                uiManager.SetTextMission(i + 1, string.Empty, valueString);
                uiManager.SetTextMission(i + 3, string.Empty, valueString);
            }
            if (isWin)
            {
                hero.GetComponent<HeroController>().GameEnd();
                // The bonus choice is offered only on the first win of a level; later wins go
                // straight to the win panel.
                if (PlayerPrefs.GetInt("TakeBonus Mission " + levelChoose, 0) == 0)
                {
                    pnBonus.SetActive(true);
                    PlayerPrefs.SetInt("TakeBonus Mission " + levelChoose, 1);
                }
                else
                {
                    panelMissionWin.SetActive(true);
                }
                starEnd[0].sprite = yellowStar;
                // A win with both missions met gives starCS = 3.
                starCS++;
                // Win reward grows with the level; level 4 adds 200 coins.
                totalCoinGetInGame += levelChoose * 50;
                // Each win adds its stars to TotalStar, which the map unlock checks below then
                // read.
                PlayerPrefs.SetInt("TotalStar", PlayerPrefs.GetInt("TotalStar", 0) + starCS);
                if (levelChoose != levelLastMap1 && levelChoose != levelLastMap2)
                {
                    // Marks LockLevel{levelChoose} as 1 and resets StarLevel{levelChoose} to 0,
                    // only the first time this level is won.
                    if (PlayerPrefs.GetInt("LockLevel" + levelChoose, 0) == 0)
                    {
                        PlayerPrefs.SetInt("LockLevel" + levelChoose, 1);
                        PlayerPrefs.SetInt("StarLevel" + levelChoose, 0);
                    }
                }
                else
                {
                    if (levelChoose == levelLastMap1)
                    {
                        // TotalStar already includes this win's stars. Below the limit the map
                        // stays locked and the next-level button is hidden.
                        if (PlayerPrefs.GetInt("TotalStar", 0) >= 24)
                        {
                            PlayerPrefs.SetInt("LockMap1", 1);
                            PlayerPrefs.SetInt("LockLevel" + levelChoose, 1);
                            PlayerPrefs.SetInt("StarLevel" + levelChoose, 0);
                        }
                        else
                        {
                            buttonNextLevel.SetActive(false);
                        }

                    }
                    else if (levelChoose == levelLastMap2)
                    {
                        if (PlayerPrefs.GetInt("TotalStar", 0) >= 48)
                        {
                            PlayerPrefs.SetInt("LockMap2", 1);
                            PlayerPrefs.SetInt("LockLevel" + levelChoose, 1);
                            PlayerPrefs.SetInt("StarLevel" + levelChoose, 0);
                        }
                        else
                        {
                            buttonNextLevel.SetActive(false);
                        }
                    }
                }
                // Best stars for this level are kept under StarLevel{levelChoose - 1} and only
                // ever raised.
                if (starCS > PlayerPrefs.GetInt("StarLevel" + (levelChoose - 1), 0))
                {
                    PlayerPrefs.SetInt("StarLevel" + (levelChoose - 1), starCS);
                }
            }
            else
            {
                panelGameOver.SetActive(true);
            }
        }
        uiManager.SetCoin(totalCoinGetInGame);
        // Coins earned in the run are banked on every end, win or loss, and the shared total is
        // reloaded from PlayerPrefs.
        PlayerPrefs.SetInt("TotalCoin", PlayerPrefs.GetInt("TotalCoin", 0) + totalCoinGetInGame);
        MasterCenter_IOS.Instance.gametotalcoin =
            PlayerPrefs.GetInt("TotalCoin", 0);
    }
    public void ClickReplay()
    {
        StopAllCoroutines();
        // Reloading the scene rebuilds all state through Awake and Start.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void ClickResume()
    {
        panelPause.SetActive(false);
        panelPlay.SetActive(true);
        Time.timeScale = 1;
    }
    public void ClickPause()
    {
        MasterCenter_IOS.Instance.ShowAds();
        panelPlay.SetActive(false);
        panelPause.SetActive(true);
        // A time scale of 0 freezes physics, scaled waits and the countdown until ClickResume.
        Time.timeScale = 0;
    }
    public void ClickHelp()
    {
        panelHelp.SetActive(true);
        Time.timeScale = 0;
    }
    public void ClickCloseHelp()
    {
        panelHelp.SetActive(false);
        Time.timeScale = 1;
    }
    public void ClickHome()
    {
        StopAllCoroutines();
        // Scene 0 is loaded by build index.
        SceneManager.LoadScene(0);
    }
    public void ClickRateGame()
    {
        MasterCenter_IOS.Instance.RateApp();
    }
    public void SetTextHealth(int _heal)
    {
        uiManager.SetTextHealth(_heal);
    }
    public void SettextAmmo(string _ammo)
    {
        uiManager.SetTextAmmo(_ammo);
    }
    public void SetTextGrenade(bool isDecre)
    {
        // The prefix decrement shows the new count: 3 grenades show as 2.
        uiManager.SetTextGrenade((isDecre) ? (--numberGrenade) : (numberGrenade));
    }
    // ham de sang mission tiep theo
    public void ClickNextMission()
    {
        StopAllCoroutines();
        // Nothing happens from level 36 onward.
        if (levelChoose < 36)
        {
            PlayerPrefs.SetInt("IsClickNextMission", 1);
            // After the last level of a map, the next map's scene loads by build index MapChoose +
            // 1 only if that map is unlocked; otherwise the same scene reloads with the next
            // level.
            if ((levelChoose == levelLastMap1 && PlayerPrefs.GetInt("LockMap1", 0) == 1) || (levelChoose == levelLastMap2 && PlayerPrefs.GetInt("LockMap2", 0) == 1))
            {
                PlayerPrefs.SetInt("LevelChoose", levelChoose + 1);
                PlayerPrefs.SetInt("MapChoose", PlayerPrefs.GetInt("MapChoose", 0) + 1);
                SceneManager.LoadScene(PlayerPrefs.GetInt("MapChoose", 0));
            }
            else
            {
                PlayerPrefs.SetInt("LevelChoose", levelChoose + 1);
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }
        }
    }
    public void CLickFB()
    {
        MasterCenter_IOS.Instance.ShareFacebook();
    }
    public void CLickInstagram()
    {
        MasterCenter_IOS.Instance.ShareInstagram();
    }
    public void CLickTwitter()
    {
        MasterCenter_IOS.Instance.ShareTwitter();
    }
    public void CLickRank()
    {
    }
    public void Click_SelectBonus(int index)
    {
        pnBonus.SetActive(false);
        // Choice 0 turns down the gift and clears IndexGunFreeNext; choice 1 opens the spin.
        switch (index)
        {
            case 0:
                PlayerPrefs.SetInt("IndexGunFreeNext", -1);
                panelMissionWin.SetActive(true);
                break;
            case 1:
                pnSpin.SetActive(true);
                break;
        }
    }
    public void ShowResultSpinning(int i)
    {
        // i is 1-based into spriteGunGift, and the gun id is 13 − i, so i = 1 gives gun 12.
        imgGuninResult.sprite = spriteGunGift[i - 1];
        imgSpinGun.gameObject.SetActive(false);
        imgResultGun.gameObject.SetActive(true);
        // Levels 12, 24 and 36 unlock the gun for good; other levels only store it as the next
        // free gun.
        if (levelChoose == 12 || levelChoose == 24 || levelChoose == 36)
        {
            PlayerPrefs.SetInt("GunLock" + (13 - i), 1);
        }
        else
        {
            PlayerPrefs.SetInt("IndexGunFreeNext", 13 - i);
        }
    }
    public void Click_OkGift()
    {
        pnSpin.SetActive(false);
        panelMissionWin.SetActive(true);
    }
public void Click_KillAllBySystem(){
 // Deals 1000 damage to each enemy in listEnemy, the same call ClickSaveMe uses in endless mode.
 foreach (var enNow in listEnemy)
 {
     enNow.GetComponentInChildren<EnemyHealth>().TakeDame(0, 1000, WeaponDetails.GunType.Pistol);
 }
}
    public void ClickStore()
    {
        // The flag is set in PlayerPrefs before the home scene loads.
        PlayerPrefs.SetInt("Click_Store", 1);
        ClickHome();
    }
}
