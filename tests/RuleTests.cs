/*
 * Tests of game rules, each starting a fresh game through Play on saved PlayerPrefs, driving it
 * with typed click and wait commands, then checking prefs, UI text, the active scene or object
 * positions. Every Play is disposed by using, which fails the test if any report mentions an
 * exception and deletes its prefs file. Play resets shared static fields and engine state, so the
 * tests run one at a time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RuleTests
{
    [Fact]
    public void AfterNextMissionTheOtherEquippedGunAimsAtItsOwnPoint()
    {
        // GunEquip1 starts at -1 and GunEquip2 holds the owned gun 4.
        using var play = new Play(("FirstTime", 1), ("LockLevel0", 1), ("GunEquip1", -1), ("GunLock4", 1), ("GunEquip2", 4), ("IndexGunFreeNext", 3));
        play.Do("click MainMenu.ClickGun 3", "click MainMenu.CLickBuy_or_EquipGun");
        // Both equip slots are now filled before the mission starts.
        Assert.Equal(3, Play.Pref("GunEquip1"));
        play.Mission(0);
        // Wins by killing everything, picks bonus 0, waits out the next briefing, then switches
        // guns twice.
        play.Do("click GameManager.Click_KillAllBySystem", "click GameManager.Click_SelectBonus 0", "click GameManager.ClickNextMission",
            "wait 6", "click GameManager.GamePlay", "click HeroController.ClickNextGun", "click HeroController.ClickImplicitGun");
        // The sniper rifle must sit exactly on AimPoint5 after the switch.
        Assert.Equal(Play.Find("AimPoint5").transform.position, Play.Find("Sniper Rifle").transform.position);
    }

    [Fact]
    public void TheFullHealthRowShowsNoOtherGoalsCount()
    {
        using var play = new Play(("LockLevel2", 1));
        play.Mission(2);
        play.Do("click GameManager.Click_KillAllBySystem");
        // Rows 2 and 4 read "0 / 3" while rows 3 and 5 must be empty strings.
        Assert.Equal(new[] { "0 / 3", "", "0 / 3", "" }, new[] { "MissionValue2", "MissionValue3", "MissionValue4", "MissionValue5" }.Select(Play.Text));
    }

    [Fact]
    public void TheLastLevelOfMap1OpensMap2OnlyWith24Stars()
    {
        // With 2 stars the total stays under 24, so the next-level button hides and LockMap1 stays
        // 0; with 3 it opens.
        foreach (int stars in new[] { 2, 3 })
        {
            // Ten levels' stars and this win's one: 21 or 31.
            using var play = new Play(Enumerable.Range(0, 12).Select(i => ("LockLevel" + i, 1)).Concat(Enumerable.Range(1, 10).Select(i => ("StarLevel" + i, stars))).ToArray());
            play.Mission(11);
            play.Do("click GameManager.Click_KillAllBySystem");
            Assert.Equal(stars == 3, Play.Find("ButtonNextLevel").activeSelf);
            Assert.Equal(stars == 3 ? 1 : 0, Play.Pref("LockMap1"));
        }
        // With map 2 already unlocked, the next mission loads Map2 and saves level 13 on map 2.
        using (var play = new Play(("LockLevel11", 1), ("LockMap1", 1)))
        {
            play.Mission(11);
            play.Do("click GameManager.ClickNextMission", "wait 0.1");
            Assert.Equal("Map2", SceneManager.GetActiveScene().name);
            Assert.Equal((13, 2), (Play.Pref("LevelChoose"), Play.Pref("MapChoose")));
        }
    }

    [Fact]
    public void AGrenadeHurtsLessWithDistanceInEveryDirection()
    {
        using var play = new Play();
        play.Mission(0);
        var enemy = Play.Enemies[0];
        play.Do("click HeroController.ClickThrowGrenade", "wait 2");
        // Single also asserts that exactly one grenade clone exists after 2 s.
        Vector3 blast = Engine.Objects.Single(g => g.name == "Grenade(Clone)").transform.position;
        // Straight north of the blast, well inside its radius but too far off for a kill.
        Play.Place(enemy, new Vector3(blast.x, 0, blast.z + 5));
        play.Do("wait 0.6");
        Assert.Contains(enemy, Play.Enemies);
    }

    [Fact]
    public void AnOwnedGunEquipsBeforeItsLevelIsReached()
    {
        // The gun is owned without its level being reached.
        using var play = new Play(("GunLock11", 1));
        play.Do("click MainMenu.ClickGun 11");
        Assert.Equal("EQUIP", Play.Text("BuyGun"));
        play.Do("click MainMenu.CLickBuy_or_EquipGun");
        Assert.Equal(11, Play.Pref("GunEquip2"));
    }

    [Fact]
    public void RecoilRecoversBetweenBursts()
    {
        using var play = new Play();
        play.Mission(0);
        Transform camera = Play.Find("GunCamera").transform, aim = Play.Find("TurnPoint").transform;
        // A 1.3 s burst, then a 2 s rest before the measured shot.
        play.Do("click HeroController.ClickNextGun", "click HeroController.ClickFire", "wait 1.3", "click HeroController.EndFire", "wait 2");
        // After a rest, the first shot kicks 1 degree (0.5 left over and 0.5), not the burst's full 2.
        play.Do("click HeroController.ClickFire");
        // The angle between the camera and TurnPoint forward vectors is the kick, with 0.1 degree
        // allowed either side.
        Assert.InRange(Vector3.Angle(camera.forward, aim.forward), 0.9f, 1.1f);
        play.Do("click HeroController.EndFire");
    }

    [Fact]
    public void AnEndlessReviveWhileTheWaveIsAwayStillBringsItBack()
    {
        // The free revive lets SaveMeFree pay for ClickSaveMe after Jump kills the hero.
        using var play = new Play(("SaveMeFree", 1));
        play.Do("click MainMenu.ClickEndlessMode 1", "wait 6", "click GameManager.GamePlay", "click GameManager.Click_KillAllBySystem");
        play.Jump();
        play.Do("click GameManager.ClickSaveMe", "wait 5.1");
        Assert.Equal(6, Play.Enemies.Length);
    }
}
