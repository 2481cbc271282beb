/*
 * Plays missions and endless rounds through the Play harness. Each test seeds saved preferences in
 * the Play constructor, enters a map by a menu click or Play.Mission, and then scripts input
 * through Play.Do commands ("click", "wait", "stick", "turn", "key", "spin"). It then checks
 * texts, panels, preferences, positions and object counts. Play and Engine lookups are static, so
 * they are made inside each using block while its Play is open. Fire assumes the hero is already
 * aimed at whatever was placed ahead, and HeadForTheNextPoints checks the patrol layout right
 * after a map or wave appears.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
    /// <summary>
    /// Holding Shot across a wait gives sustained fire until Release. The reload test spends 25
    /// rounds in 2.4 seconds this way, taking the clip from 30 to 5.
    /// </summary>
    const string Shot = "click HeroController.ClickFire";
    const string Release = "click HeroController.EndFire";

    // One shot, then time for the gun to settle.
    static void Fire(Play play, int shots)
    {
        // Each shot is its own press and release followed by half a second, so Fire(play, 4) is
        // four single shots that the tests can count hits by.
        for (int i = 0; i < shots; i++) play.Do(Shot, Release, "wait 0.5");
    }

    static Camera Camera(string name) { return Play.Find(name).GetComponent<Camera>(); }

    // Each living enemy stands on its own patrol point and heads for the one after it.
    static void HeadForTheNextPoints(int count)
    {
        // The eight patrol points Patrol0 to Patrol7 are found by name; the count 8 is fixed here
        // and in the wrap below.
        var points = Enumerable.Range(0, 8).Select(i => Play.Find("Patrol" + i).transform.position).ToList();
        var enemies = Play.Enemies;
        // FindIndex gives the first patrol point within 0.5 units of each enemy, or -1 when an
        // enemy stands on none.
        var spawns = enemies.Select(e => points.FindIndex(p => (p - e.transform.position).magnitude < 0.5f)).ToList();
        // Only non-negative indices are counted, and only once each, so two enemies sharing a
        // point or one standing off every point makes the count fall short.
        Assert.Equal(count, spawns.Where(i => i >= 0).Distinct().Count());
        // An enemy's target is the second child of its parent and must sit on the following point,
        // with % 8 wrapping, so an enemy on Patrol7 heads for Patrol0.
        Assert.Equal(spawns.Select(i => points[(i + 1) % 8]), enemies.Select(e => e.transform.parent.GetChild(1).position));
    }

    [Fact]
    public void AMissionPlacesFiveEnemiesScaledByLevelThenBriefs()
    {
        // The seeded pair opens level 4; the click below stays in the menu for a locked level.
        using var play = new Play(("LockLevel4", 1));
        // The short wait lets the scene load, which takes effect at the end of the frame, run
        // before the enemies are looked up.
        play.Do("click MainMenu.ClickLevel 4", "wait 0.1");
        HeadForTheNextPoints(5);
        var enemies = Play.Enemies;
        // Level 4 enemies get hitchFire 1 and enemyDam 3, unlike the unscaled (2, 2) of the first
        // endless wave.
        Assert.All(enemies.Select(e => e.GetComponent<EnemyAI>()), ai => Assert.Equal((1f, 3), (ai.hitchFire, ai.enemyDam)));
        // The briefing is not shown at once; after five seconds its texts are filled in.
        Assert.False(Play.Shown("PanelMissionStart"));
        play.Do("wait 5");
        // Level index 4 is titled "Mission  5" with two spaces, and "5 / 5" counts the living
        // enemies out of five.
        Assert.Equal(new[] { "Mission  5", "Terrorists killed with grenade", "2", "Headshot killed", "2", "5 / 5" },
            new[] { "Title", "MissionName0", "MissionValue0", "MissionName1", "MissionValue1", "NumberEnemy" }.Select(Play.Text));
    }

    [Fact]
    public void PlayStartsTheHeroAndRadarAndATimeGoalEndsInTheRevivePanel()
    {
        using var play = new Play(("LockLevel3", 1));
        play.Mission(3);
        // After Play.Mission, the hero controller, the radar and the play panel are all active.
        Assert.True(Play.Get<HeroController>().enabled && Play.Get<RadarSystem>().enabled && Play.Shown("PanelPlay"));
        // One active Blip per enemy, five in a mission.
        Assert.Equal(5, Engine.Objects.Count(g => g.name.StartsWith("Blip") && g.activeInHierarchy));
        Assert.Equal("Time : 180", Play.Text("Time"));
        // Level 3 has a 180-second clock; 180.4 seconds run it down to zero.
        play.Do("wait 180.4");
        Assert.Equal("Time : 0", Play.Text("Time"));
        // Reaching zero does not show the revive panel at once; it appears within the next second,
        // and the radar is switched off by then.
        Assert.False(Play.Shown("PanelSaveMe"));
        play.Do("wait 1");
        Assert.True(Play.Shown("PanelSaveMe"));
        Assert.False(Play.Get<RadarSystem>().enabled);
    }

    [Fact]
    public void TheHeroWalksTheWayItFacesJumpsAndIsHurtByFalls()
    {
        using var play = new Play();
        play.Mission(0);
        var hero = Play.Hero.transform;
        // Holding the stick sideways at 150 for one second moves the hero about 5 units along x.
        play.Do("stick 150 0", "wait 1", "stick 0 0");
        Assert.InRange(hero.position.x, 4.9f, 5.3f);
        play.Do("turn 500 0", "wait 2");
        Assert.InRange(hero.eulerAngles.y, 44.9f, 45.1f);
        Vector3 from = hero.position;
        // After a 45-degree turn, pushing forward splits the walk evenly: about 3.6 on x and 3.6
        // on z, roughly 5 units in all, as with the sideways walk.
        play.Do("stick 0 150", "wait 1", "stick 0 0");
        Assert.InRange((hero.position - from).x, 3.5f, 3.8f);
        Assert.InRange((hero.position - from).z, 3.5f, 3.8f);
        // Two tenths of a second after Space, the hero is between 0.5 and 1.3 units up.
        play.Do("key Space", "wait 0.2");
        Assert.InRange(hero.position.y, 0.5f, 1.3f);
        play.Do("wait 1.5");
        // Landing from an ordinary jump costs no health.
        Assert.Equal(100, Play.Hero.currentHealth);
        // Walking backwards off a height of 12.5 costs 24 health, from 100 to 76.
        hero.position = new Vector3(-5, 12.5f, 0);
        play.Do("wait 0.2", "stick 0 -150", "wait 1", "stick 0 0", "wait 2");
        Assert.Equal(76, Play.Hero.currentHealth);
        // After Play.Jump the hero has no health left and the revive panel is up.
        play.Jump();
        Assert.Equal(0, Play.Hero.currentHealth);
        Assert.True(Play.Shown("PanelSaveMe"));
    }

    [Fact]
    public void ThePadTurnsTheHeroAndAimingZoomsButNotWithTheKnife()
    {
        // Gun 4 is seeded as unlocked and placed in slot GunEquip2, so the third weapon reached by
        // ClickNextGun is a scoped gun.
        using var play = new Play(("GunLock4", 1), ("GunEquip2", 4));
        play.Mission(0);
        // Looking down and back up leaves the heading as it was.
        play.Do("turn 0 -300", "wait 1", "turn 0 300", "wait 1", "turn 100 0", "wait 1");
        // A horizontal turn of 100 for one second leaves the heading near 11.3 degrees.
        Assert.InRange(Play.Hero.transform.eulerAngles.y, 11.2f, 11.4f);
        play.Do("click HeroController.ClickImplicitGun");
        // Aiming with the first weapon leaves the gun camera at 60, so nothing zooms.
        Assert.Equal(60, Camera("GunCamera").fieldOfView);
        play.Do("click HeroController.ClickNextGun", "click HeroController.ClickImplicitGun");
        // Aiming the second weapon narrows the view to 40 and the gun camera to 25, hides the
        // crosshair and moves the pistol to AimPoint1.
        Assert.Equal((25f, 40f), (Camera("GunCamera").fieldOfView, Camera("ViewCamera").fieldOfView));
        Assert.False(Play.Shown("Crosshair"));
        Assert.Equal(Play.Find("AimPoint1").transform.position, Play.Find("Pistol").transform.position);
        play.Do("click HeroController.ClickNextGun");
        // Switching guns while aiming puts the pistol back at NormalPoint1.
        Assert.Equal(Play.Find("NormalPoint1").transform.position, Play.Find("Pistol").transform.position);
        play.Do("click HeroController.ClickImplicitGun");
        // The scoped gun narrows the view further, to 15, and shows the sniper scope.
        Assert.Equal((25f, 15f), (Camera("GunCamera").fieldOfView, Camera("ViewCamera").fieldOfView));
        Assert.True(Play.Shown("SniperScope"));
    }

    [Fact]
    public void ShotsHurtBodyOnceHeadTwiceAndTheKnifeOnlyUpClose()
    {
        using var play = new Play();
        play.Mission(0);
        var enemies = Play.Enemies;
        // This switches from the first weapon to the pistol. At 8 units straight ahead, four body
        // shots leave the enemy standing and the fifth kills it.
        play.Do("click HeroController.ClickNextGun");
        Play.Place(enemies[0], new Vector3(0, 0, 8));
        Fire(play, 4);
        Assert.Contains(enemies[0], Play.Enemies);
        Fire(play, 1);
        Assert.DoesNotContain(enemies[0], Play.Enemies);
        Assert.Equal("4 / 5", Play.Text("NumberEnemy"));
        Play.Place(enemies[1], new Vector3(0, 0, 8));
        // Tilting up by 22 puts the aim on the head at 8 units: two hits leave the enemy standing
        // and the third kills it.
        play.Do("turn 0 22", "wait 1");
        Fire(play, 2);
        Assert.Contains(enemies[1], Play.Enemies);
        Fire(play, 1);
        Assert.DoesNotContain(enemies[1], Play.Enemies);
        // Eight pistol shots leave 4 in the clip; the reserve shows as "--".
        Assert.Equal("4 / --", Play.Text("Ammo"));
        // This is back to the first weapon. Two strikes at 4 units leave the enemy standing; after
        // it is moved to 3.2, two more bring it down.
        play.Do("turn 0 -22", "click HeroController.ClickNextGun", "wait 1");
        Play.Place(enemies[2], new Vector3(0, 0, 4));
        Fire(play, 2);
        Assert.Contains(enemies[2], Play.Enemies);
        Play.Place(enemies[2], new Vector3(0, 0, 3.2f));
        Fire(play, 2);
        Assert.DoesNotContain(enemies[2], Play.Enemies);
        // The next switch returns to the pistol, which kept its 4 rounds. A shot aimed down spends
        // one round and leaves one bullet hole, which is gone within three seconds.
        play.Do("click HeroController.ClickNextGun", "turn 0 -300", "wait 1");
        Fire(play, 1);
        Assert.Equal("3 / --", Play.Text("Ammo"));
        Assert.Single(Engine.Objects, g => g.name == "BulletHole(Clone)");
        play.Do("wait 3");
        Assert.DoesNotContain(Engine.Objects, g => g.name == "BulletHole(Clone)");
    }

    [Fact]
    public void ReloadPoolsClipAndReserveAndSwitchingSavesAmmo()
    {
        // MaxAmmoStart keys are the gun index plus one across these tests, so MaxAmmoStart4
        // belongs to gun 3, here in slot 2.
        using var play = new Play(("GunLock3", 1), ("GunEquip2", 3), ("MaxAmmoStart4", 70));
        play.Mission(0);
        play.Do("click HeroController.ClickNextGun", "click HeroController.ClickNextGun");
        // The seeded 70 rounds split into a clip of 30 and a reserve of 40.
        Assert.Equal("30 / 40", Play.Text("Ammo"));
        play.Do(Shot, "wait 2.4", Release);
        Assert.Equal("5 / 40", Play.Text("Ammo"));
        play.Do("click HeroController.ClickReloadGun", "wait 1.6");
        // Reloading for 1.6 seconds refills the clip from the reserve: 5 + 25 = 30, leaving 40 -
        // 25 = 15.
        Assert.Equal("30 / 15", Play.Text("Ammo"));
        play.Do(Shot, "wait 3.1", Release, "wait 1.6");
        // A longer burst and a further wait end with the last 15 rounds in the clip and none in
        // reserve.
        Assert.Equal("15 / 0", Play.Text("Ammo"));
        play.Do("click HeroController.ClickNextGun");
        // Switching away writes the gun's 15 remaining rounds to MaxAmmoStart4 and 112 to
        // MaxAmmoStart1.
        Assert.Equal((15, 112), (Play.Pref("MaxAmmoStart4"), Play.Pref("MaxAmmoStart1")));
    }

    [Fact]
    public void AGrenadeLandsAndExplodesLessHurtfulFurtherOff()
    {
        using var play = new Play();
        play.Mission(0);
        var enemies = Play.Enemies;
        // Enemies are placed at 0, 3 and 8 units to the side of the landing spot.
        Play.Place(enemies[0], new Vector3(0, 0, 6.5f));
        Play.Place(enemies[1], new Vector3(3, 0, 6.5f));
        Play.Place(enemies[2], new Vector3(8, 0, 6.5f));
        play.Do("click HeroController.ClickThrowGrenade", "wait 2");
        var grenade = Engine.Objects.Single(g => g.name == "Grenade(Clone)");
        // Two seconds after the throw the grenade rests near the ground, no enemy is hurt yet, and
        // the count of 4 has dropped to 3, both on screen and in MaxAmmoStart13.
        Assert.InRange(grenade.transform.position.y, 0.09f, 0.11f);
        Assert.Equal(5, Play.Enemies.Length);
        Assert.Equal("3", Play.Text("PanelPlay/Grenade"));
        Assert.Equal(3, Play.Pref("MaxAmmoStart13"));
        play.Do("wait 0.6");
        // After the blast only the enemy at 0 is gone. Intersect keeps the order of Play.Enemies,
        // so the two survivors must be listed in this order.
        Assert.Equal(new[] { enemies[1], enemies[2] }, Play.Enemies.Intersect(enemies.Take(3)));
        play.Do("wait 1.5");
        // The grenade object is removed within another 1.5 seconds.
        Assert.DoesNotContain(Engine.Objects, g => g.name == "Grenade(Clone)");
    }

    [Fact]
    public void EnemiesPatrolAndShootTheHeroOnlyWhileTheMatchIsOn()
    {
        using var play = new Play();
        // The click enters level 0 without starting the match, unlike Play.Mission.
        play.Do("click MainMenu.ClickLevel 0", "wait 0.1");
        var enemies = Play.Enemies;
        // The target the enemy walks toward is its parent's second child, as HeadForTheNextPoints
        // checks.
        var target = enemies[0].transform.parent.GetChild(1);
        Vector3 first = target.position;
        play.Do("wait 9");
        // Within nine seconds the target has moved on to another patrol point.
        Assert.NotEqual(first, target.position);
        Assert.Contains(target.position, Enumerable.Range(0, 8).Select(i => Play.Find("Patrol" + i).transform.position));
        Play.Place(enemies[1], new Vector3(0, 0, 5));
        play.Do("wait 1");
        // An enemy 5 units ahead does not shoot before GamePlay is clicked.
        Assert.Equal(100, Play.Hero.currentHealth);
        play.Do("click GameManager.GamePlay", "wait 2.1");
        // After GamePlay a hit costs 2 health and flashes the attacked panel for under half a
        // second.
        Assert.Equal(98, Play.Hero.currentHealth);
        Assert.True(Play.Shown("PanelAttacked"));
        play.Do("wait 0.5");
        Assert.False(Play.Shown("PanelAttacked"));
        // All five enemies are lined up at x = -2 to 2, 5 units ahead; within 25 seconds their
        // fire takes the hero to zero.
        foreach (var (enemy, i) in enemies.Select((e, i) => (e, i))) Play.Place(enemy, new Vector3(i - 2, 0, 5));
        play.Do("wait 25");
        Assert.Equal("0", Play.Text("Health"));
        Assert.True(Play.Shown("PanelSaveMe"));
        // Closing the revive panel leads to the game-over panel within three seconds.
        play.Do("click GameManager.ClickCloseSaveMe", "wait 3");
        Assert.False(Play.Shown("PanelSaveMe"));
        Assert.True(Play.Shown("PanelGameOver"));
    }

    [Fact]
    public void KillsCountByWeaponPayHeadshotsAndMeasureAccuracy()
    {
        using var play = new Play(("LockLevel6", 1));
        play.Mission(6);
        var enemies = Play.Enemies;
        // Two strikes with the first weapon at 2.5 units kill this enemy.
        Play.Place(enemies[0], new Vector3(0, 0, 2.5f));
        Fire(play, 2);
        Assert.Equal("4 / 5", Play.Text("NumberEnemy"));
        // The pistol shot aimed down is a miss; the next three head shots at 8 units kill the
        // second enemy.
        play.Do("click HeroController.ClickNextGun", "turn 0 -300", "wait 1");
        Fire(play, 1);
        play.Do("turn 0 300", "turn 0 22", "wait 1");
        Play.Place(enemies[1], new Vector3(0, 0, 8));
        Fire(play, 3);
        Assert.Equal("3 / 5", Play.Text("NumberEnemy"));
        play.Do("click GameManager.Click_KillAllBySystem");
        // 75% matches three hits out of the four pistol shots, the ground shot being the miss.
        Assert.Equal(new[] { "4 / 3", "75%", "405" }, new[] { "MissionValue2", "MissionValue3", "PanelMissionWin/Coin" }.Select(Play.Text));
    }

    [Fact]
    public void ARevivePaysFiveThousandCoinsElseOffersCoinsAndDecliningLoses()
    {
        // FirstTime and LockLevel0 are seeded alongside 6000 coins, so mission 0 is open with that
        // balance.
        using (var play = new Play(("FirstTime", 1), ("LockLevel0", 1), ("TotalCoin", 6000)))
        {
            play.Mission(0);
            play.Jump();
            play.Do("click GameManager.ClickSaveMe");
            // With 6000 coins a revive restores full health and costs 5000, leaving 1000 both in
            // play and saved.
            Assert.Equal((100, 1000, 1000), (Play.Hero.currentHealth, Play.Coins, Play.Pref("TotalCoin")));
            Assert.True(Play.Shown("PanelPlay") && !Play.Shown("PanelSaveMe"));
        }
        using (var play = new Play())
        {
            play.Mission(0);
            play.Jump();
            play.Do("click GameManager.ClickSaveMe");
            // With only 1000 coins the revive opens the in-app panel instead; cancelling and
            // closing ends the game with the coins untouched.
            Assert.True(Play.Shown("PanelInApp"));
            play.Do("click GameManager.ClickCancelInapp", "click GameManager.ClickCloseSaveMe");
            Assert.True(Play.Shown("PanelGameOver"));
            Assert.Equal(1000, Play.Pref("TotalCoin"));
        }
    }

    [Fact]
    public void AWinSetsStarsPaysUnlocksAndOffersTheBonusOnce()
    {
        using var play = new Play(("LockLevel4", 1));
        play.Mission(4);
        var enemies = Play.Enemies;
        play.Do("click HeroController.ClickNextGun", "turn 0 22", "wait 1");
        foreach (var enemy in enemies.Take(2))
        {
            Play.Place(enemy, new Vector3(0, 0, 8));
            Fire(play, 3);
        }
        play.Do("click GameManager.Click_KillAllBySystem");
        // These are the level 4 goals from the briefing: two headshot kills are made and no
        // grenade kills.
        Assert.Equal(new[] { "0 / 2", "2 / 2" }, new[] { "MissionValue2", "MissionValue3" }.Select(Play.Text));
        // The missed grenade goal leaves the middle star black; two stars are saved and level 5 is
        // unlocked.
        Assert.Equal(new[] { "YellowStar", "BlackStar", "YellowStar" }, new[] { "Star0", "Star1", "Star2" }.Select(Play.Sprite));
        Assert.Equal(new[] { 2, 1, 1000 + 250 + 2 * 15 + 3 * 10 }, new[] { "StarLevel4", "LockLevel5", "TotalCoin" }.Select(Play.Pref));
        // The first win shows the bonus panel in place of the win panel; replaying and winning
        // again goes straight to the win panel.
        Assert.True(Play.Shown("PanelBonus") && !Play.Shown("PanelMissionWin"));
        play.Do("click GameManager.ClickReplay", "wait 6", "click GameManager.GamePlay", "click GameManager.Click_KillAllBySystem");
        Assert.True(Play.Shown("PanelMissionWin") && !Play.Shown("PanelBonus"));
    }

    [Fact]
    public void EndlessCountsKillsBringsWavesBackStrongerAndKeepsTheBest()
    {
        using (var play = new Play())
        {
            play.Do("click MainMenu.ClickEndlessMode 1", "wait 0.1");
            // Endless map 1 puts six enemies on six distinct patrol points.
            HeadForTheNextPoints(6);
            play.Do("wait 6");
            // In endless mode the Time text counts kills.
            Assert.Equal("Kill : 0", Play.Text("Time"));
            Assert.True(Play.Shown("ButtonStartEndless"));
            var ai = Play.Enemies.Select(e => e.GetComponent<EnemyAI>()).ToArray();
            var before = ai.Select(a => (a.hitchFire, a.enemyDam)).ToArray();
            // The first wave is not scaled as a mission.
            Assert.All(before, b => Assert.Equal((2f, 2), b));
            play.Do("click GameManager.GamePlay", "click GameManager.Click_KillAllBySystem");
            Assert.Equal("Kill : 6", Play.Text("Time"));
            Assert.Empty(Play.Enemies);
            play.Do("wait 5.1");
            HeadForTheNextPoints(6);
            // The EnemyAI components gathered before the wave was cleared are the ones read again
            // here, so the returning wave fires faster by 0.5 and hits 3 harder.
            Assert.Equal(before.Select(b => (b.hitchFire - 0.5f, b.enemyDam + 3)), ai.Select(a => (a.hitchFire, a.enemyDam)));
            Assert.All(Play.Enemies, e => Assert.Equal(120, e.GetComponent<EnemyHealth>().maxHealth));
            // Back in play at full, raised health: two knife hits leave it standing, and it shoots.
            var enemy = Play.Enemies[0];
            Play.Place(enemy, new Vector3(0, 0, 2.5f));
            Fire(play, 2);
            play.Do("wait 1");
            Assert.Contains(enemy, Play.Enemies);
            Assert.True(Play.Hero.currentHealth < 100);
            // A third knife strike kills the stronger enemy.
            Fire(play, 1);
            Assert.DoesNotContain(enemy, Play.Enemies);
            play.Jump();
            play.Do("click GameManager.ClickCloseSaveMe");
            // The score is six wave kills plus this one, 7, which beats the unseeded best and is
            // saved under HightScore.
            Assert.Equal(new[] { "7", "7" }, new[] { "Score", "HighScore" }.Select(Play.Text));
            Assert.True(Play.Find("NewBest").GetComponent<Text>().enabled);
            Assert.Equal(7, Play.Pref("HightScore"));
        }
        using (var play = new Play(("HightScore", 10)))
        {
            play.Do("click MainMenu.ClickEndlessMode 1", "wait 6", "click GameManager.GamePlay");
            play.Jump();
            play.Do("click GameManager.ClickCloseSaveMe");
            // A run with no kills keeps the seeded best of 10 and hides NewBest.
            Assert.Equal(new[] { "0", "10" }, new[] { "Score", "HighScore" }.Select(Play.Text));
            Assert.False(Play.Find("NewBest").GetComponent<Text>().enabled);
        }
    }

    [Fact]
    public void PauseAndHelpFreezeTheClock()
    {
        using var play = new Play(("LockLevel3", 1));
        play.Mission(3);
        // Five seconds paused leave the clock at 180.
        play.Do("click GameManager.ClickPause", "wait 5");
        Assert.True(Play.Shown("PanelPause") && !Play.Shown("PanelPlay"));
        Assert.Equal("Time : 180", Play.Text("Time"));
        play.Do("click GameManager.ClickResume", "wait 5");
        // After resuming, five seconds take it to 175; help freezes it like pause, and two seconds
        // after closing help it reads 173.
        Assert.Equal("Time : 175", Play.Text("Time"));
        play.Do("click GameManager.ClickHelp", "wait 5");
        Assert.Equal("Time : 175", Play.Text("Time"));
        play.Do("click GameManager.ClickCloseHelp", "wait 2");
        Assert.Equal("Time : 173", Play.Text("Time"));
    }

    [Fact]
    public void HomeReplayNextMissionAndStoreLeadWhereTheySay()
    {
        using var play = new Play();
        play.Mission(0);
        var first = Play.Get<GameManager>();
        // Replay reloads Map1 with a new GameManager.
        play.Do("click GameManager.ClickReplay", "wait 0.1");
        Assert.Equal("Map1", SceneManager.GetActiveScene().name);
        Assert.NotSame(first, Play.Get<GameManager>());
        play.Do("click GameManager.ClickNextMission", "wait 6");
        // Level 0 is stored as LevelChoose 1, so the next mission raises it to 2 and is titled
        // "Mission  2".
        Assert.Equal((2, 1), (Play.Pref("LevelChoose"), Play.Pref("IsClickNextMission")));
        Assert.Equal("Mission  2", Play.Text("Title"));
        play.Do("click GameManager.ClickHome", "wait 0.1");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        // ClickStore from a mission returns to the menu with its Store flag set.
        play.Do("click MainMenu.ClickLevel 0", "wait 0.1", "click GameManager.ClickStore", "wait 0.1");
        Assert.True(Play.Get<MainMenu>().GetComponent<Animator>().GetBool("Store"));
    }

    [Fact]
    public void TheBonusWheelSettlesOnAPrize()
    {
        foreach (int slot in new[] { 0, 11 })
        {
            using var play = new Play(("LockLevel11", 1));
            play.Mission(slot);
            play.Do("click GameManager.Click_KillAllBySystem", "click GameManager.Click_SelectBonus 1", "spin 0 100", "wait 15");
            Assert.True(Play.Shown("ResultGun") && !Play.Shown("SpinGun"));
            // The wheel's z angle picks one of twelve 30-degree sectors, numbered down from 12.
            // For example, z = 95 gives (int)(95 / 30) = 3, so gun = 13 - 4 = 9.
            int gun = 13 - ((int)(Play.Find("Wheel").transform.eulerAngles.z / 30) + 1);
            // From slot 0 the prize is held back as IndexGunFreeNext with its lock left at 0; from
            // slot 11 the gun is unlocked and IndexGunFreeNext is 0.
            Assert.Equal(slot == 0 ? (0, gun) : (1, 0), (Play.Pref("GunLock" + gun), Play.Pref("IndexGunFreeNext")));
            play.Do("click GameManager.Click_OkGift");
            Assert.True(Play.Shown("PanelMissionWin"));
        }
        using (var play = new Play())
        {
            play.Mission(0);
            play.Do("click GameManager.Click_KillAllBySystem", "click GameManager.Click_SelectBonus 0");
            // Turning the bonus down sets IndexGunFreeNext to -1 and goes straight to the win
            // panel.
            Assert.Equal(-1, Play.Pref("IndexGunFreeNext"));
            Assert.True(Play.Shown("PanelMissionWin"));
        }
    }

    [Fact]
    public void KillAllBySystemCountsEachLivingEnemyOnce()
    {
        using var play = new Play();
        play.Mission(0);
        Play.Place(Play.Enemies[0], new Vector3(0, 0, 2.5f));
        Fire(play, 2);
        // The dead enemy beside the hero neither shoots nor shows on the radar.
        play.Do("wait 3");
        // Over three seconds the dead enemy beside the hero deals no damage, and only four blips
        // remain on the radar.
        Assert.Equal(100, Play.Hero.currentHealth);
        Assert.Equal(4, Engine.Objects.Count(g => g.name.StartsWith("Blip") && g.activeInHierarchy));
        play.Do("click GameManager.Click_KillAllBySystem");
        Assert.Empty(Play.Enemies);
        Assert.Equal("0 / 5", Play.Text("NumberEnemy"));
        // Ending with KillAllBySystem counts the four living enemies, not the dead one again, so
        // the tally reads "0 / 5", coins reach 1100 and one star is earned.
        Assert.Equal((1000 + 50 + 5 * 10, 1), (Play.Pref("TotalCoin"), Play.Pref("TotalStar")));
    }
}
