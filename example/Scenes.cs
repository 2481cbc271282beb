/*
 * Builds every scene in code. Register names the physics layers and adds the menu builder once and
 * the map builder three times. Each builder creates the objects a scene needs and then passes them
 * to the scripts' serialized fields through Set, so every referenced object exists before the
 * script that receives it. The guns table feeds both the menu's store and the hero's weapons, and
 * the map, enemy and grenade become prefabs through Engine.MakePrefab.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;
using GunType = WeaponDetails.GunType;

/// <summary>
/// The scenes, built in code as Unity would load them from scene files: the menu (build index 0) and
/// the three maps (1 to 3), which share one layout.
/// </summary>
public static class Scenes
{
    // The store's guns, in store order: gun i has idGun i + 1; the pistol is free with infinite ammo,
    // the last is the grenade, whose ammo is the grenade count.
    static readonly (string name, GunType type, int dam, int clip, int total, int price, int priceAmmo, int unlock, float fireClip)[] guns =
    {
        ("Pistol", GunType.Pistol, 20, 12, 0, 0, 0, 0, 0.3f),
        ("Revolver", GunType.Pistol, 35, 6, 60, 800, 100, 1, 0.5f),
        ("Shotgun", GunType.Shot_Gun, 60, 6, 48, 1500, 150, 2, 0.8f),
        ("Assault Rifle", GunType.Assault_Rifle, 25, 30, 240, 2000, 200, 3, 0.1f),
        ("Sniper Rifle", GunType.Sniper_Rifle, 100, 5, 40, 3000, 250, 4, 1f),
        ("Carbine", GunType.Assault_Rifle, 30, 30, 270, 4000, 250, 6, 0.1f),
        ("Combat Shotgun", GunType.Shot_Gun, 75, 8, 64, 5000, 300, 8, 0.8f),
        ("Marksman Rifle", GunType.Sniper_Rifle, 120, 8, 56, 6000, 350, 10, 1f),
        ("Heavy Pistol", GunType.Pistol, 50, 8, 80, 6500, 200, 12, 0.4f),
        ("Battle Rifle", GunType.Assault_Rifle, 40, 25, 250, 8000, 400, 15, 0.15f),
        ("Auto Shotgun", GunType.Shot_Gun, 90, 10, 80, 9000, 450, 18, 0.5f),
        ("Heavy Sniper", GunType.Sniper_Rifle, 200, 5, 40, 12000, 500, 22, 1.2f),
        ("Grenade", GunType.Grenade, 100, 1, 10, 0, 300, 0, 1f),
    };

    // The patrol points: a ring around the hero's start, out of sight of it.
    static readonly Vector3[] patrol =
    {
        new Vector3(25, 0, 0), new Vector3(18, 0, 18), new Vector3(0, 0, 25), new Vector3(-18, 0, 18),
        new Vector3(-25, 0, 0), new Vector3(-18, 0, -18), new Vector3(0, 0, -25), new Vector3(18, 0, -18),
    };

    /// <summary>
    /// Registration order sets the build indexes that SceneManager.LoadScene uses; Program loads
    /// index 0, the menu.
    /// </summary>
    public static void Register()
    {
        Engine.LayerNames[0] = "Default";
        // Box puts the map's blocks on layer 8; the enemy's body and head go on layer 9.
        Engine.LayerNames[8] = "Shootable";
        Engine.LayerNames[9] = "Enemy";
        Engine.AddScene("Menu", Menu);
        for (int map = 1; map <= 3; map++)
        {
            Engine.AddScene("Map" + map, Map);
        }
    }

    /// <summary>
    /// Builds a WeaponDetails from one table row: idGun is index + 1 and only row 0 has infinite
    /// ammo, so index 2 gives the Shotgun with idGun 3, price 1500 and 48 spare rounds.
    /// </summary>
    static WeaponDetails Gun(GameObject go, int index)
    {
        var g = guns[index];
        // Each name has to be a field of WeaponDetails, or Set throws ArgumentException while the
        // scene loads.
        return Set(go.AddComponent<WeaponDetails>(), "type", g.type, "isSniper", g.type == GunType.Sniper_Rifle,
            "isInfiniteAmmo", index == 0, "dam", g.dam, "maxAmmoPerClip", g.clip, "totalAmmo", g.total,
            "priceGun", g.price, "priceAmmo", g.priceAmmo, "levelUnlock", g.unlock, "idGun", index + 1,
            "spriteGun", Art(g.name), "clip", new[] { Sound("fire", 0.2f) });
    }

    #region menu
    static void Menu()
    {
        new GameObject("MasterCenter", typeof(MasterCenter_IOS));
        new GameObject("MissionController", typeof(MissionController));
        Transform canvas = Ui("Canvas", null, 640, 360, 1280, 720);
        Sprite black = Art("BlackStar"), yellow = Art("YellowStar");

        // The menu's main panels start shown; Panel's default leaves the warning and in-app panels
        // hidden.
        Transform main = Panel("PanelMain", canvas, true).transform;
        Text coins = Label("TotalCoin", main), stars = Label("TotalStar", main);

        Transform single = Panel("PanelSingle", canvas, true).transform;
        Image map = Picture("Map", single), lockMap = Picture("LockMap", single);
        Text condition = Label("Condition", single);
        // Twelve slots 100 pixels apart from -550: slot 0 sits at x = -550 and slot 11 at x = 550.
        var slots = Many(12, i => Ui("Level" + i, single, -550 + 100 * i, 0));
        var locks = Many(12, i => Picture("Lock", slots[i]));
        var unlocks = Many(12, i => Picture("Unlock", slots[i]));
        // Three stars per slot, all black at first: star i goes under unlocks[i / 3] as Star(i %
        // 3), so star 7 is Star1 of slot 2.
        var starLevels = Many(36, i => Picture("Star" + i % 3, unlocks[i / 3].transform, black));
        var numbers = Many(12, i => Label("Number", slots[i]));

        Transform endless = Panel("PanelEndless", canvas, true).transform;
        GameObject lockEndless1 = Picture("LockEndlessMap1", endless).gameObject;
        GameObject lockEndless2 = Picture("LockEndlessMap2", endless).gameObject;

        Transform store = Panel("PanelStore", canvas, true).transform;
        // One picture per table row, each carrying that gun's WeaponDetails, so store index i is
        // guns[i] and the grenade is the last of the 13.
        var storeGuns = Many(guns.Length, i => Picture("StoreGun" + i, store));
        foreach (var (image, i) in storeGuns.Select((image, i) => (image, i))) Gun(image.gameObject, i);
        Text buyGun = Label("BuyGun", Ui("ButtonBuyGun", store)), buyAmmo = Label("BuyAmmo", Ui("ButtonBuyAmmo", store));
        var equips = Many(3, i => Picture("Equip" + (i + 1), store));
        var empties = Many(3, i => Label("Empty", equips[i].transform, "Empty"));

        GameObject menu = Node("MainMenu", canvas, Vector3.zero, typeof(Animator), typeof(AudioSource), typeof(PurchaseHandle));
        menu.GetComponent<AudioSource>().clip = Sound("click", 0.1f);
        // The store pictures go in twice: as GameObjects for guns and as Images for bgGuns.
        Set(menu.AddComponent<MainMenu>(),
            "spriteMaps", Many(3, i => Art("Map" + (i + 1))), "imgMap", map, "imgLockMapSingle", lockMap,
            "imgLoading", Picture("Loading", canvas, null, false),
            "lockMapEndlessMap1", lockEndless1, "lockMapEndlessMap2", lockEndless2,
            "imgLockLevels", locks, "imgUnlockLevels", unlocks, "imgStarLevels", starLevels,
            "blackStar", black, "yellowStar", yellow, "textLevels", numbers, "textCondition", condition,
            "textPriceGun", Label("Price", store), "textGunType", Label("Type", store), "textGunDam", Label("Damage", store),
            "textGunAmmoClip", Label("Clip", store), "textAmmoCurrent", Label("Ammo", store), "textAmmoMax", Label("MaxAmmo", store),
            "textBuyGun", buyGun, "textBuyAmmo", buyAmmo, "textTotalCoin", coins, "textTotalStar", stars,
            "guns", storeGuns.Select(i => i.gameObject).ToArray(), "bgGuns", storeGuns, "imgGunEquip", equips,
            "imgGun", Picture("Gun", store), "textEmpty", empties,
            "panelWarningNoGun", Panel("PanelWarningNoGun", canvas), "panelWarningNoAmmo", Panel("PanelWarningNoAmmo", canvas),
            "panelInapp", Panel("PanelInApp", canvas));
    }
    #endregion

    #region map
    /// <summary>
    /// All three map scenes run this one builder, so their layouts are identical.
    /// </summary>
    static void Map()
    {
        Transform canvas = Ui("Canvas", null, 640, 360, 1280, 720);
        Sprite black = Art("BlackStar"), yellow = Art("YellowStar");
        Transform play = Panel("PanelPlay", canvas).transform;
        Transform start = Panel("PanelMissionStart", canvas).transform;
        Transform win = Panel("PanelMissionWin", canvas).transform;
        Transform over = Panel("PanelGameOver", canvas).transform;
        Transform overEndless = Panel("PanelGameOverEndless", canvas).transform;
        Transform saveMe = Panel("PanelSaveMe", canvas).transform;
        Transform spin = Panel("PanelSpin", canvas).transform;
        // Goal 1 and 2 rows: on the briefing, the win panel and the game-over panel.
        Transform[] rows = { start, start, win, win, over, over };
        Text time = Label("Time", canvas);
        time.gameObject.SetActive(false);

        // The map: ground and walls to shoot at, a ledge, a lower floor 12.5 below the ground's open
        // edge at x = 40 to fall to, and a kill zone below that floor's open edge at x = 60.
        var map = new GameObject("Map");
        // The ground's top is at y = 0 and it spans -40 to 40 in x and z; the walls close the
        // north, south and west sides just outside it.
        Box("Ground", map, new Vector3(0, -0.5f, 0), new Vector3(80, 1, 80));
        Box("WallNorth", map, new Vector3(0, 2, 40.5f), new Vector3(81, 4, 1));
        Box("WallSouth", map, new Vector3(0, 2, -40.5f), new Vector3(81, 4, 1));
        Box("WallWest", map, new Vector3(-40.5f, 2, 0), new Vector3(1, 4, 81));
        // The ledge rises from the ground to y = 12.5.
        Box("Ledge", map, new Vector3(-5, 6.25f, 0), new Vector3(4, 12.5f, 4));
        // The lower floor's top is at y = -12.5, and it spans x from 40 to 60 and z from -100 to
        // 100.
        Box("LowerFloor", map, new Vector3(50, -13, 0), new Vector3(20, 1, 200));
        // The trigger box spans x from 60 to 100 and y from -37 to -33, below the lower floor's
        // far edge.
        var killZone = Node("KillZone", map.transform, new Vector3(80, -35, 0), typeof(KillAll)).AddComponent<BoxCollider>();
        killZone.size = new Vector3(40, 4, 200);
        killZone.isTrigger = true;
        Engine.MakePrefab(map);

        // The enemy: child 0 is the body, with a head above it; its patrol target is its own trigger.
        var enemy = new GameObject("Enemy");
        var body = Node("Body", enemy.transform, Vector3.zero, typeof(Rigidbody), typeof(UnityEngine.NavMeshAgent));
        // Layer 9 is Enemy; the head below carries tag 1, the point value that TakeDame treats as
        // a headshot.
        body.layer = 9;
        body.tag = "2";
        // Kinematic, so physics forces don't move the body; the agent walks it at 3 units a
        // second.
        body.GetComponent<Rigidbody>().isKinematic = true;
        body.GetComponent<UnityEngine.NavMeshAgent>().speed = 3;
        var bodyBox = body.AddComponent<BoxCollider>();
        // The body box spans 0 to 1.6 above the feet; the head sphere, centred at 1.85 with radius
        // 0.25, spans 1.6 to 2.1 and meets the box's top.
        bodyBox.center = new Vector3(0, 0.8f, 0);
        bodyBox.size = new Vector3(0.8f, 1.6f, 0.8f);
        var head = Node("Head", body.transform, new Vector3(0, 1.85f, 0), typeof(SphereCollider));
        head.layer = 9;
        head.tag = "1";
        head.GetComponent<SphereCollider>().radius = 0.25f;
        // The target is a sibling of the body, not its child, so moving it in EnemyAI does not
        // carry the body along.
        var target = Node("Target", enemy.transform, Vector3.zero, typeof(PatrolController)).AddComponent<SphereCollider>();
        target.center = new Vector3(0, 0.5f, 0);
        target.isTrigger = true;
        // Within 10 units the enemy fires every 2 seconds for 2 damage, and it sees the hero at
        // 15. When looking around it turns 90 degrees a second for 2 seconds, half a turn.
        Set(body.AddComponent<EnemyAI>(), "pointTarget", target.transform, "hitchFire", 2f, "enemyDam", 2,
            "rangeSight", 15f, "rangeFire", 10f, "timeLookAround", 2f, "speedLookAround", 90f);
        Set(body.AddComponent<EnemyHealth>(), "maxHealth", 100);
        Engine.MakePrefab(enemy);

        var grenade = new GameObject("Grenade", typeof(Rigidbody), typeof(SphereCollider), typeof(AudioSource));
        grenade.GetComponent<SphereCollider>().radius = 0.1f;
        grenade.GetComponent<AudioSource>().clip = Sound("explosion", 2);
        // 120 damage at the blast and 70 less at its rim: an enemy (100 health) beside it dies, one 3 m
        // off does not.
        Set(grenade.AddComponent<GrenadeController>(), "boomEffect", Engine.MakePrefab(new GameObject("Explosion")),
            "dameBoom", 120f, "time", 2f, "radius", 6f);
        Engine.MakePrefab(grenade);

        // The hero stands on its sphere's bottom; the turn rig is turned by the pad and followed by
        // the hero and its gun camera.
        var hero = new GameObject("Hero", typeof(Rigidbody), typeof(AudioSource), typeof(SphereCollider));
        // A SphereCollider's default radius is 0.5, so with the centre raised by 0.5 the sphere's
        // bottom sits at the hero's origin.
        hero.GetComponent<SphereCollider>().center = new Vector3(0, 0.5f, 0);
        hero.AddComponent<HeroHealth>().panelAttacked = Panel("PanelAttacked", canvas, true);
        hero.GetComponent<HeroHealth>().maxHealth = 100;
        var controller = hero.AddComponent<HeroController>();
        // Added disabled, so its Update does not run until something enables it.
        controller.enabled = false;
        // The gun camera sits 1.5 above the hero's origin, under a Head node.
        var camGun = Node("GunCamera", Node("Head", hero.transform, new Vector3(0, 1.5f, 0)).transform, Vector3.zero, typeof(Camera));
        // Each gun has its own rest and aim point.
        var normal = Many(14, i => Node("NormalPoint" + i, camGun.transform, new Vector3(0.3f, -0.3f, 0.5f + 0.02f * i)));
        var aim = Many(14, i => Node("AimPoint" + i, camGun.transform, new Vector3(0, -0.2f, 0.4f + 0.02f * i)));
        var viewCamera = Node("ViewCamera", camGun.transform, Vector3.zero, typeof(Camera)).GetComponent<Camera>();
        // The rig is a root object, not a child of the hero; its TurnPoint goes to both
        // HeroController and PlayerTurn as pointDirectionRotate.
        var turnPoint = Node("TurnPoint", Node("TurnRig", null, Vector3.zero).transform, Vector3.zero);
        var crossHair = Picture("Crosshair", play);
        crossHair.gameObject.AddComponent<Animator>();
        // A 300-pixel square centred at (-440, -160), in the lower left of the play panel.
        var joystick = Ui("Joystick", play, -440, -160, 300, 300).gameObject;
        joystick.AddComponent<Image>();
        Picture("Knob", joystick.transform);
        // Each hero gun is built at its own rest point under the gun camera before the controller
        // receives the array.
        Set(controller, "guns", Many(14, i => HeroGun(i, camGun.transform, normal[i], controller)),
            "pointNomal", normal, "pointImplicit", aim, "cameraGun", camGun.GetComponent<Camera>(),
            "cameraView", viewCamera,
            "crossHair", crossHair.gameObject, "holeFire", Engine.MakePrefab(new GameObject("BulletHole")),
            "effectBlood", Engine.MakePrefab(new GameObject("Blood")), "grenade", grenade,
            "pointDirectionFire", Node("FirePoint", camGun.transform, Vector3.zero), "pointDirectionRotate", turnPoint,
            "imageImplicitSniper", Picture("SniperScope", play, null, false).gameObject,
            "checkGround", Node("GroundCheck", hero.transform, Vector3.zero), "joyStickLeft", joystick.AddComponent<JoystickLeft>(),
            "animLeg", Node("Legs", hero.transform, Vector3.zero, typeof(Animator)).GetComponent<Animator>(),
            "speedHero", 5, "forceThrow", 10, "fieldCamGun", 40, "fieldCamSniper", 15, "smoothCam", 10, "forceJump", 5);
        // The pad is 640 wide and centred at x = 320, so it covers the right half of the 1280-wide
        // panel, from its centre to its right edge.
        Set(Ui("TurnPad", play, 320, 0, 640, 720).gameObject.AddComponent<PlayerTurn>(), "centerCrosshair", crossHair,
            "camGun", camGun.GetComponent<Camera>(), "camMain", viewCamera,
            "pointDirectionRotate", turnPoint, "minRotateX", -0.3f, "maxRotateX", 0.3f);

        // A 200-pixel square with six hidden blips, covering 30 units around the hero; the script
        // starts disabled.
        var radarImage = Picture("Radar", play);
        radarImage.rectTransform.sizeDelta = new Vector2(200, 200);
        var radar = Set(radarImage.gameObject.AddComponent<RadarSystem>(), "hero", hero.transform,
            "blips", Many(6, i => Picture("Blip" + i, radarImage.transform, null, false)), "range", 30f);
        radar.enabled = false;

        // Angular drag 1 slows the wheel after a flick, and inertia 20 sets how hard it is to
        // start and stop.
        var wheel = Ui("Wheel", spin, 0, 0, 400, 400).gameObject.AddComponent<Rigidbody2D>();
        wheel.inertia = 20;
        wheel.angularDrag = 1;
        // Twelve sectors of 30 degrees each fill the full 360.
        Set(wheel.gameObject.AddComponent<RotateSpin>(), "forceMin", new Vector2(0, -30), "forceMax", new Vector2(0, -20),
            "angleOfGift", Many(12, i => 30));
        var resultGun = Picture("ResultGun", spin, null, false);

        var gameManager = new GameObject("GameManager", typeof(PurchaseHandle));
        // The rows array places the six goal labels: i = 0 and 1 go on the briefing, 2 and 3 on
        // the win panel, and 4 and 5 on the game-over panel.
        var ui = Set(gameManager.AddComponent<UIManager>(),
            "textNameMission", Many(6, i => Label("MissionName" + i, rows[i])),
            "textValueMission", Many(6, i => Label("MissionValue" + i, rows[i])),
            "textCoinWin", Label("Coin", win), "textCoinGameOver", Label("Coin", over), "textTime", time,
            "textHealth", Label("Health", play), "textAmmo", Label("Ammo", play), "textGrenade", Label("Grenade", play),
            "textTitleMission", Label("Title", start), "textScore", Label("Score", overEndless),
            "textHightScore", Label("HighScore", overEndless), "textCoinEndless", Label("Coin", overEndless),
            "textNewBest", Label("NewBest", overEndless, "New best"), "textTotalCoin", Label("TotalCoin", saveMe),
            "textCoinSave", Label("CoinSave", saveMe), "textNumberEnemy", Label("NumberEnemy", canvas),
            "textBonusSaveMe", Label("BonusSaveMe", saveMe), "textBonusGun", Label("BonusGun", start),
            "imgIconEnemy", Picture("IconEnemy", canvas));
        // Gift index 0 is guns[12], the grenade, and index 11 is guns[1], the revolver, so the
        // free pistol is never a prize. Each patrol point becomes a root object at its ring
        // position.
        Set(gameManager.AddComponent<GameManager>(), "uiManager", ui, "hero", hero, "panelPlay", play.gameObject,
            "panelMissionStart", start.gameObject, "panelMissionWin", win.gameObject, "enemyPrefabs", enemy,
            "panelPause", Panel("PanelPause", canvas), "panelHelp", Panel("PanelHelp", canvas), "mapPrefab", map,
            "panelGameOver", over.gameObject, "panelGameOverEndless", overEndless.gameObject,
            "btnStartEndless", Picture("ButtonStartEndless", canvas, null, false).gameObject, "pnSaveMe", saveMe.gameObject,
            "pnInAppPurchase", Panel("PanelInApp", canvas), "pnBonus", Panel("PanelBonus", canvas), "pnSpin", spin.gameObject,
            "buttonNextLevel", Picture("ButtonNextLevel", win).gameObject, "blackStar", black, "yellowStar", yellow,
            "imgSpinGun", Picture("SpinGun", spin), "imgResultGun", resultGun, "imgGuninResult", Picture("GunInResult", resultGun.transform),
            // Prize i (from 1) is gun 13 - i.
            "spriteGunGift", Many(12, i => Art(guns[12 - i].name)), "starEnd", Many(3, i => Picture("Star" + i, win, black)),
            "coinPerEnemy", 10, "coinRewardHeadshot", 5, "levelLastMap1", 12, "levelLastMap2", 24,
            "listPatrol", Many(patrol.Length, i => Node("Patrol" + i, null, patrol[i]).transform), "radar", radar);
    }

    static void Box(string name, GameObject map, Vector3 position, Vector3 size)
    {
        var box = Node(name, map.transform, position, typeof(BoxCollider));
        box.layer = 8;
        box.GetComponent<BoxCollider>().size = size;
    }

    // guns[0] is the knife, guns[k] the store's gun k - 1, guns[13] the object shown while throwing a
    // grenade. Their Animator clips call the shot, reload and throw steps as a gun's animations would.
    static GameObject HeroGun(int k, Transform camera, GameObject point, HeroController hero)
    {
        // k = 0 is the knife; any other k takes its name from row k - 1, so k = 13 is the grenade.
        // Each weapon starts at its rest point's local position.
        var go = Node(k == 0 ? "Knife" : guns[k - 1].name, camera, point.transform.localPosition, typeof(Animator));
        var light = Node("Light", go.transform, Vector3.zero);
        light.SetActive(false);
        // The knife gets only a type, 50 damage and a slash sound; Gun(go, k - 1) gives the others
        // idGun = k.
        var details = k == 0 ? Set(go.AddComponent<WeaponDetails>(), "type", GunType.Knife, "dam", 50, "clip", new[] { Sound("slash", 0.3f) }) : Gun(go, k - 1);
        Set(details, "heroControll", hero, "gunLight", light, "hitchFireX", 0.3f, "hitchFireY", 0.3f, "maxAngleFireX", 1.5f,
            "maxAngleFireY", 1.5f, "hitchViewX", 0.5f, "maxAngleViewX", 2f);
        var animator = go.GetComponent<Animator>();
        // The throw object gets one 1-second clip whose event at 0.5 seconds calls DoThrowGrenade.
        // The other weapons get a 1.5-second reload ending in DoneReload, a fire clip whose events
        // at its start call DoFire and PlaySound, and an idle clip calling DoIdle.
        if (k == 13)
        {
            animator.AddClip(null, 1, Event("DoThrowGrenade", 0.5f));
        }
        else
        {
            animator.AddClip("Reload", 1.5f, Event("DoneReload", 1.5f));
            // The fire clip lasts the row's fireClip, so the assault rifle (k = 4) fires a
            // 0.1-second clip and the knife a 0.5-second one.
            animator.AddClip("Fire", k == 0 ? 0.5f : guns[k - 1].fireClip, Event("DoFire", 0), Event("PlaySound", 0, 0));
            animator.AddClip(null, 1, Event("DoIdle", 0));
        }
        // Every weapon starts inactive, which also keeps it out of FindObjectsOfType until it is
        // shown.
        go.SetActive(false);
        return go;
    }
    #endregion
}
