/*
 * Drives the main menu through the Play harness: level and map pages, the gun store, coin packs,
 * ads, links and sharing. Each test seeds saved preferences, clicks MainMenu handlers through
 * Play.Do, and checks texts, panels, animator flags and preferences. Outside effects such as
 * purchases, ads, links and shares are checked through the lines collected by play.Reports and
 * play.Said. Unlocked builds seed lists of open levels, and Open reads whether a page is showing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static (string, int)[] Unlocked(int levels)
    {
        // For example, Unlocked(3) seeds LockLevel0, LockLevel1 and LockLevel2, each set to 1.
        return Enumerable.Range(0, levels).Select(i => ("LockLevel" + i, 1)).ToArray();
    }

    /// <summary>
    /// A page counts as open when the MainMenu Animator bool of the same name is true.
    /// </summary>
    static bool Open(string page) { return Play.Get<MainMenu>().GetComponent<Animator>().GetBool(page); }

    [Fact]
    public void FirstLaunchSeedsTheProgress()
    {
        using var play = new Play();
        // With nothing seeded, the first launch opens level 0 and map 0, unlocks gun 0 in slot 1,
        // and gives 1000 coins and 4 grenades; MaxAmmoStart13 belongs to gun 12, the grenade.
        Assert.Equal(new[] { 1, 1, 1, 0, 1000, 4 }, new[] { "LockLevel0", "LockMap0", "GunLock0", "GunEquip1", "TotalCoin", "MaxAmmoStart13" }.Select(Play.Pref));
        Assert.Equal("Your Coins : 1000", Play.Text("TotalCoin"));
        Assert.True(Play.Shown("LockEndlessMap1") && Play.Shown("LockEndlessMap2"));
    }

    [Fact]
    public void StarsAreTotalledAndEndlessLocksFollowTheUnlockedLevels()
    {
        using var play = new Play(Unlocked(13).Append(("StarLevel1", 3)).Append(("StarLevel2", 2)).ToArray());
        // The star total is the sum of the saved StarLevel values, 3 + 2 = 5, written back to
        // TotalStar.
        Assert.Equal("5", Play.Text("TotalStar"));
        Assert.Equal(5, Play.Pref("TotalStar"));
        // With 13 levels open, the lock on endless map 1 is hidden while the one on map 2 still
        // shows.
        Assert.False(Play.Shown("LockEndlessMap1"));
        Assert.True(Play.Shown("LockEndlessMap2"));
    }

    [Fact]
    public void PagesOpenAndCloseAndTheStoreWarnsOfAGunWithoutAmmo()
    {
        using var play = new Play(("GunLock3", 1), ("GunEquip2", 3), ("MaxAmmoStart4", 0));
        foreach (var page in new[] { "Single", "Endless" })
        {
            // The Single page opens with ClickSelectSingle and the Endless page with ClickEndless;
            // CLickBack closes each by its page name.
            play.Do("click MainMenu.Click" + (page == "Single" ? "SelectSingle" : page));
            Assert.True(Open(page));
            play.Do("click MainMenu.CLickBack " + page);
            Assert.False(Open(page));
        }
        play.Do("click MainMenu.ClickStore", "click MainMenu.CLickBack Store");
        // Leaving the store while gun 3, in slot 2, has no ammo keeps the store open and warns;
        // StoreContinue then closes both.
        Assert.True(Open("Store") && Play.Shown("PanelWarningNoAmmo"));
        play.Do("click MainMenu.CLickBack StoreContinue");
        Assert.False(Open("Store") || Play.Shown("PanelWarningNoAmmo"));
    }

    [Fact]
    public void MapsWrapAroundAndShowTheirLocksAndStars()
    {
        using var play = new Play(("LockLevel1", 1), ("StarLevel1", 2));
        var slot1 = Play.Find("Level1").transform;
        // An open slot shows its child 1 and hides the lock in child 0, and its three star images
        // show the two saved stars.
        Assert.True(slot1.GetChild(1).gameObject.activeSelf && !slot1.GetChild(0).gameObject.activeSelf);
        Assert.Equal(new[] { "YellowStar", "YellowStar", "BlackStar" }, Enumerable.Range(0, 3).Select(i => slot1.GetChild(1).GetChild(i).GetComponent<Image>().sprite.name));
        Assert.True(Play.Find("Level2").transform.GetChild(0).gameObject.activeSelf);
        Assert.False(Play.Find("Condition").GetComponent<Text>().enabled);
        play.Do("click MainMenu.ClickPreMap");
        // From map 1, ClickPreMap wraps to Map3, whose first slot reads 25 and carries an unlock
        // condition; two ClickNextMap clicks wrap through Map1 to Map2.
        Assert.Equal("Map3", Play.Sprite("PanelSingle/Map"));
        Assert.Equal("25", Play.Text("Level0/Number"));
        Assert.Equal("Complete Mission 24 and get 48 star to open", Play.Text("Condition"));
        Assert.True(Play.Find("Condition").GetComponent<Text>().enabled);
        play.Do("click MainMenu.ClickNextMap", "click MainMenu.ClickNextMap");
        Assert.Equal("Map2", Play.Sprite("PanelSingle/Map"));
    }

    [Fact]
    public void AnUnlockedLevelStartsItsMapWithTheBonusGun()
    {
        using var play = new Play(("IndexGunFreeNext", 5));
        play.Do("click MainMenu.ClickLevel 1", "wait 0.1");
        // A locked level keeps the menu open.
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        play.Do("click MainMenu.ClickLevel 0", "wait 0.1");
        Assert.Equal("Map1", SceneManager.GetActiveScene().name);
        // Starting level 0 stores LevelChoose and MapChoose as 1 and moves the bonus gun from
        // IndexGunFreeNext to IndexGunFreeLast, leaving -1 behind.
        Assert.Equal(new[] { 1, 1, 5, -1 }, new[] { "LevelChoose", "MapChoose", "IndexGunFreeLast", "IndexGunFreeNext" }.Select(Play.Pref));
    }

    [Fact]
    public void EndlessMap2OpensFrom13UnlockedLevels()
    {
        using (var play = new Play(Unlocked(12)))
        {
            // With 12 levels open, endless map 2 refuses and map 1 loads with EndlessMode 1; with
            // 13 open, map 2 loads and sets MapChoose 2.
            play.Do("click MainMenu.ClickEndlessMode 2", "wait 0.1");
            Assert.Equal("Menu", SceneManager.GetActiveScene().name);
            play.Do("click MainMenu.ClickEndlessMode 1", "wait 0.1");
            Assert.Equal("Map1", SceneManager.GetActiveScene().name);
            Assert.Equal(1, Play.Pref("EndlessMode"));
        }
        using (var play = new Play(Unlocked(13)))
        {
            play.Do("click MainMenu.ClickEndlessMode 2", "wait 0.1");
            Assert.Equal("Map2", SceneManager.GetActiveScene().name);
            Assert.Equal(2, Play.Pref("MapChoose"));
        }
    }

    [Fact]
    public void TheStoreShowsAGunsDetailsAndWhatCanBeDoneWithIt()
    {
        using var play = new Play(("GunLock2", 1));
        play.Do("click MainMenu.ClickGun 3");
        // Gun 3 is still locked, so the button names the level that unlocks it.
        Assert.Equal(new[] { "Assault Rifle", "25", "30", "120", "240", "2000 coins", "UNLOCK IN LEVEL\n3" },
            new[] { "Type", "Damage", "Clip", "Ammo", "MaxAmmo", "Price", "BuyGun" }.Select(Play.Text));
        play.Do("click MainMenu.ClickGun 1");
        Assert.Equal("BUY", Play.Text("BuyGun"));
        play.Do("click MainMenu.ClickGun 2");
        // An owned gun shows no price and offers EQUIP; the equipped gun 0 offers UNEQUIP and has
        // infinite ammo.
        Assert.Equal(new[] { "", "EQUIP" }, new[] { "Price", "BuyGun" }.Select(Play.Text));
        play.Do("click MainMenu.ClickGun 0");
        Assert.Equal(new[] { "UNEQUIP", "Infinite" }, new[] { "BuyGun", "Ammo" }.Select(Play.Text));
        play.Do("click MainMenu.ClickGun 12");
        Assert.Equal(new[] { "Grenade", "4", "" }, new[] { "Type", "Ammo", "Price" }.Select(Play.Text));
        // The grenade, gun 12, shows its count of 4 and has no buy button.
        Assert.False(Play.Shown("ButtonBuyGun"));
    }

    [Fact]
    public void GunsAreBoughtWithCoinsAndUpToThreeEquipped()
    {
        using var play = new Play(Unlocked(5).Append(("GunLock3", 1)).Append(("GunLock4", 1)).ToArray());
        play.Do("click MainMenu.ClickGun 2", "click MainMenu.CLickBuy_or_EquipGun");
        // Gun 2 costs more than the 1000 coins, so the in-app panel opens and nothing is spent.
        Assert.True(Play.Shown("PanelInApp"));
        Assert.Equal(1000, Play.Coins);
        play.Do("click MainMenu.ClickGun 1", "click MainMenu.CLickBuy_or_EquipGun");
        // Gun 1 costs 800, leaving 200, and is saved as unlocked.
        Assert.Equal(200, Play.Coins);
        Assert.Equal(200, Play.Pref("TotalCoin"));
        Assert.Equal(1, Play.Pref("GunLock1"));
        play.Do("click MainMenu.CLickBuy_or_EquipGun", "click MainMenu.ClickGun 3", "click MainMenu.CLickBuy_or_EquipGun");
        play.Do("click MainMenu.ClickGun 4", "click MainMenu.CLickBuy_or_EquipGun");
        // Guns 1 and 3 fill slots 2 and 3. With all three slots taken, gun 4 stays at EQUIP.
        Assert.Equal(new[] { 0, 1, 3 }, new[] { "GunEquip1", "GunEquip2", "GunEquip3" }.Select(Play.Pref));
        Assert.Equal("EQUIP", Play.Text("BuyGun"));
        foreach (int gun in new[] { 1, 3, 0 }) play.Do("click MainMenu.ClickGun " + gun, "click MainMenu.CLickBuy_or_EquipGun");
        // Guns 1 and 3 are unequipped; the click on gun 0 then leaves it in slot 1 and shows the
        // no-gun warning.
        Assert.Equal(new[] { 0, -1, -1 }, new[] { "GunEquip1", "GunEquip2", "GunEquip3" }.Select(Play.Pref));
        Assert.True(Play.Shown("PanelWarningNoGun"));
        // An emptied slot selects nothing.
        play.Do("click MainMenu.ClickGun 3", "click MainMenu.ClickGunEquip 2");
        Assert.Equal("Assault Rifle", Play.Text("Type"));
    }

    [Fact]
    public void AmmoIsBoughtAClipAtATimeUpToTheTotal()
    {
        using var play = new Play(("GunLock1", 1), ("MaxAmmoStart2", 50));
        play.Do("click MainMenu.ClickGun 1", "click MainMenu.ClickBuyAmmo");
        // One purchase raises gun 1's ammo from 50 to 56 for 100 coins; a second changes neither
        // the ammo nor the coins.
        Assert.Equal("56", Play.Text("Ammo"));
        Assert.Equal(56, Play.Pref("MaxAmmoStart2"));
        Assert.Equal(900, Play.Coins);
        play.Do("click MainMenu.ClickBuyAmmo");
        Assert.Equal("56", Play.Text("Ammo"));
        Assert.Equal(900, Play.Coins);
    }

    [Fact]
    public void CoinPacksPayOnlyWhenTheStoreIsPaid()
    {
        using var play = new Play();
        play.Do("click MainMenu.ClickBuyMoney starterpack");
        Assert.Equal(1000, Play.Coins);
        // By default the store does not pay: the starter pack reports unpaid and the coins stay at
        // 1000.
        Assert.Single(play.Said("[purchase] starterpack: unpaid"));
        StandInStore.PayInTests(true);
        try
        {
            play.Do("click MainMenu.ClickBuyMoney starterpack");
            // Once paying, the starter pack adds 5000 and the extreme pack 11000, sets
            // ContrerStrikeAds to 1 and hides the banner.
            Assert.Equal(6000, Play.Coins);
            play.Do("click MainMenu.ClickBuyMoney extremepack");
            Assert.Equal(17000, Play.Pref("TotalCoin"));
            Assert.Equal(1, Play.Pref("ContrerStrikeAds"));
            Assert.Single(play.Said("[ad] AdMob banner hidden"));
        }
        finally
        {
            // PayInTests sets static state, so it is reset even when an assertion fails, leaving
            // later tests with the unpaid default.
            StandInStore.PayInTests(false);
        }
    }

    [Fact]
    public void AdsRotateTwoAdMobToOneAppLovinUnlessRemoved()
    {
        foreach (int removed in new[] { 0, 1 })
        {
            using var play = new Play(("ContrerStrikeAds", removed));
            play.Mission(0);
            play.Do("click GameManager.ClickPause", "click GameManager.ClickResume", "click GameManager.ClickPause");
            var shown = play.Reports.Where(r => r.Contains("interstitial")).ToArray();
            // Pause, resume and pause again show AdMob, AdMob, then AppLovin, and nothing once
            // ContrerStrikeAds is 1. Splitting at " ca-" keeps only the part of each report before
            // it.
            Assert.Equal(removed == 0 ? new[] { "[ad] AdMob interstitial", "[ad] AdMob interstitial", "[ad] AppLovin interstitial" } : new string[0],
                shown.Select(r => r.Split(" ca-")[0]));
        }
    }

    [Fact]
    public void RatingMoreGamesAndSharingReachTheirStandIns()
    {
        using var play = new Play();
        const string link = "https://play.google.com/store/apps/details?id=com.examplestudio.terroristattack";
        play.Do("click MainMenu.ClickRateGame", "click MainMenu.ClickMoreGames");
        // Rating opens the game's store page and More Games the developer page, both reported as
        // [url] lines.
        Assert.Equal(new[] { "[url] " + link, "[url] https://play.google.com/store/apps/developer?id=Example+Studio" }, play.Said("[url]"));
        play.Mission(0);
        play.Do("click GameManager.CLickFB", "click GameManager.CLickTwitter", "click GameManager.CLickInstagram");
        // Each share reports the same store link with a 1280x720 picture.
        Assert.Equal(new[] { "Facebook", "Twitter", "Instagram" }.Select(w => "[share] " + w + ": " + link + " with a 1280x720 picture"), play.Said("[share]"));
    }

    [Fact]
    public void QuitEndsTheProgramAndPWipesTheProgress()
    {
        using var play = new Play();
        play.Do("key P");
        // Key P zeroes the coins and FirstTime.
        Assert.Equal(0, Play.Pref("TotalCoin"));
        Assert.Equal(0, Play.Pref("FirstTime"));
        play.Do("click MainMenu.ClickQuit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void BackInTheMenuTheBonusGunIsTakenBack()
    {
        using (var play = new Play(("IndexGunFreeNext", 3), ("MaxAmmoStart4", 40)))
        {
            // Looked at twice, the bonus gun still gives back its own ammo.
            play.Do("click MainMenu.ClickGun 3", "click MainMenu.ClickGun 1", "click MainMenu.ClickGun 3");
            // After gun 1 is viewed in between, gun 3 still shows as the bonus gun.
            Assert.Equal("Free and full ammo in next lv", Play.Text("Price"));
            play.Do("click MainMenu.CLickBuy_or_EquipGun", "click MainMenu.ClickLevel 0", "wait 6", "click GameManager.ClickHome", "wait 0.1");
            Assert.Equal("Menu", SceneManager.GetActiveScene().name);
            // Back in the menu, slot 2 is emptied, gun 3's ammo returns to the seeded 40,
            // IndexGunFreeLast becomes -1 and the slot image is hidden.
            Assert.Equal(new[] { -1, 40, -1 }, new[] { "GunEquip2", "MaxAmmoStart4", "IndexGunFreeLast" }.Select(Play.Pref));
            Assert.False(Play.Find("Equip2").GetComponent<Image>().enabled);
        }
        // Never looked at in the store, it keeps its ammo.
        using (var play = new Play(("IndexGunFreeNext", 3), ("MaxAmmoStart4", 40)))
        {
            play.Do("click MainMenu.ClickLevel 0", "wait 6", "click GameManager.ClickHome", "wait 0.1");
            Assert.Equal(40, Play.Pref("MaxAmmoStart4"));
        }
    }
}
