// The start brings in the managers, sets the language, loads the save, adds the offline bonus and sets up ads and billing.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test runs on a fresh World: the engine is reset, saves go to a new temporary folder and the
/// culture starts invariant.
/// </summary>
public class StartTests : World
{
    [Fact]
    public void OpeningTheMenuBringsInTheManagersAndSetsUpAds()
    {
        // Overrides the invariant UI culture set by World, so opening the menu is expected to pick
        // French as the game language.
        CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
        OpenMenu();

        Assert.NotNull(GameManager.me);
        Assert.Equal("GameManager", GameManager.me.name);
        Assert.NotNull(Sonman.me);
        Assert.Equal(Langue.fr, GameManager.me.lang);
        Assert.True(GameManager.me.IsRewardedVideoAdReady);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AFirstStartWithNothingSavedGivesTheFullOfflineBonus()
    {
        OpenMenu();

        Assert.Equal(0, GameManager.me.inlevel);
        // With no save there is no last play time, so the bonus is expected at its cap of 1200 on
        // top of 10000 starting money.
        Assert.Equal(1200, GameManager.me.gold_bonus);
        Assert.Equal(10000 + 1200, GameManager.me.money);
        Assert.Equal(12f, GameManager.me.pow);
    }

    [Fact]
    public void TheOfflineBonusIsAHundredAnHourUpToTwelveHours()
    {
        OpenMenu();
        // Runs the save coroutine for a second so the money and play time are written before they
        // are overwritten below.
        GameManager.me.StartCoroutine(GameManager.me.saveProgress());
        Host.Run(1f);
        int saved = GameManager.me.money;

        foreach (var (hours, bonus) in new[] { (3, 300), (30, 1200) })
        {
            ES2.Save<int>(saved, "money");
            // The play time is stored as DateTime.ToBinary. The extra minute puts it just past the
            // hour count: 3 hours gives 300, and 30 hours is capped at 1200.
            ES2.Save<long>(DateTime.Now.AddHours(-hours).AddMinutes(-1).ToBinary(), "last_time_played");
            // Restart empties the world but keeps the save folder, as a new process would.
            Restart();
            OpenMenu();
            Assert.Equal(bonus, GameManager.me.gold_bonus);
            Assert.Equal(saved + bonus, GameManager.me.money);
        }
    }

    [Fact]
    public void ReloadingTheMenuKeepsOneGameManager()
    {
        OpenMenu();
        var first = GameManager.me;
        SceneManager.LoadScene("Menu");
        Host.Run(1f);

        // Loading the menu again must keep the first instance and its Sonman, with no duplicates.
        Assert.Same(first, GameManager.me);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<GameManager>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Sonman>());
    }

    [Fact]
    public void WithInAppsBillingConnectsAndFindsNothingBought()
    {
        OpenMenu();

        Assert.True(GameManager.me._isInited);
        Assert.Empty(AndroidInAppPurchaseManager.Client.Inventory.Purchases);
        Assert.Empty(Host.Errors);
    }
}
