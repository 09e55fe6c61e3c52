// The shop pages, the level grid with language and social buttons, purchases and ads, each through the menu's buttons.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static MenuScenes;

public class MenuTests : World
{
    /// <summary>
    /// Each test first registers the Shop and Groups scenes, the Promo resources and the art that
    /// the menu's helpers read.
    /// </summary>
    public MenuTests() => Register();

    static GameObject Find(string name) => GameObject.Find(name);
    /// <summary>
    /// The owned badge, the object that AutoHide shows or hides.
    /// </summary>
    static GameObject Badge => Object.FindObjectOfType<AutoHide>().obj;

    static Menu OpenShop()
    {
        SceneManager.LoadScene("Shop");
        // One second of frames lets the shop scene start before the test reads Menu.me.
        Host.Run(1f);
        return Menu.me;
    }

    [Fact]
    public void ShopPagesWrapShowTheEntryAndBuyIt()
    {
        var menu = OpenShop();
        var gm = GameManager.me;
        // Page 0 is an owned car, so start is shown, buy is hidden and the badge is visible.
        Assert.True(menu.bt_start.activeSelf);
        Assert.False(menu.bt_buy.activeSelf);
        Assert.True(Badge.activeSelf);
        Assert.Same(gm.image_money, Find("money icon").GetComponent<UnityEngine.UI.Image>().sprite);
        Assert.Same(gm.perso[1].texture_sprite, Find("portrait").GetComponent<UnityEngine.UI.Image>().sprite);

        // Left from page 0 wraps to page 2. Only one preview exists, a spinning copy of Car2, so
        // the previous preview was removed.
        Press(Find("bt_left"));
        Assert.Equal(2, menu.page);
        var preview = Object.FindObjectsOfType<HotEnable>().Single();
        Assert.Equal("Car2(Clone)", preview.name);
        Assert.Equal(HotEnable.Do.rotation, preview.me);
        // The price for page 2 is cost times 2 times cost_multplicateur, cut to an int.
        Assert.Equal((int)(gm.cost * (2 * gm.cost_multplicateur)), menu.Cost);
        Assert.False(menu.bt_start.activeSelf);
        Assert.True(menu.bt_buy.activeSelf);
        Assert.False(Badge.activeSelf);

        // With money 7 above the price, buying marks car 2 as owned, leaves 7, plays the buy sound
        // and brings back start and the badge.
        gm.money = menu.Cost + 7;
        Press(Find("bt_buy"));
        Assert.True(gm.car[2].igot);
        Assert.Equal(7, gm.money);
        Assert.Equal("buy", LastSound(Sonnore.buy));
        Assert.True(menu.bt_start.activeSelf);
        Assert.True(Badge.activeSelf);

        Host.Run(0.2f);
        // Right from page 2 wraps to page 0, and the preview switches to Car0.
        Press(Find("bt_right"));
        Assert.Equal(0, menu.page);
        Assert.Equal("Car0(Clone)", Object.FindObjectsOfType<HotEnable>().Single().name);

        // With 10000 money, the boost raises car 0's atk to 2 and takes all of the money.
        gm.money = 10000;
        Press(Find("bt_boost"));
        Assert.Equal(2, gm.car[0].atk);
        Assert.Equal(0, gm.money);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ShortOfMoneyOrAtMaxBoostNothingChanges()
    {
        var menu = OpenShop();
        var gm = GameManager.me;
        Press(Find("bt_left"));
        // One short of the price, nothing is bought, the money is unchanged and the buynot sound
        // plays.
        gm.money = menu.Cost - 1;
        Press(Find("bt_buy"));
        Assert.False(gm.car[2].igot);
        Assert.Equal(menu.Cost - 1, gm.money);
        Assert.Equal("buynot", LastSound(Sonnore.buynot));

        // At max_boost the boost is refused in the same way, and the money does not change.
        gm.car[2].atk = menu.max_boost;
        Press(Find("bt_boost"));
        Assert.Equal(menu.max_boost, gm.car[2].atk);
        Assert.Equal(menu.Cost - 1, gm.money);
        Assert.Equal("buynot", LastSound(Sonnore.buynot));
    }

    [Fact]
    public void TheLevelGridShowsScoresLocksAndLoadsTheLevel()
    {
        var prefab = Resources.Load<GameManager>("GameManager");
        // The score and stars are set on the prefab before the menu opens, so the level grid reads
        // them.
        prefab.lvl[1] = 500;
        prefab.lvl_star[1] = 2;
        OpenMenu();
        var map = Menu.me.Map.transform;
        var first = map.Find("1").GetComponent<Menu_info>();
        Assert.Equal("500", first.txt_score.text);
        Assert.Equal("1", first.txt_level.text);
        // Two of the star images are white, which matches lvl_star 2.
        Assert.Equal(2, first.group.all.Count(i => i.color == Color.white));
        Assert.False(first.cadena.activeSelf);
        var second = map.Find("2").GetComponent<Menu_info>();
        // Level 2 is open because level 1 has a score. Level 3 is locked, its button is disabled
        // and its label is empty.
        Assert.Equal(("2", false), (second.txt_level.text, second.cadena.activeSelf));
        var third = map.Find("3").GetComponent<Menu_info>();
        Assert.True(third.cadena.activeSelf);
        Assert.False(third.bouto.enabled);
        Assert.Equal(string.Empty, third.txt_level.text);

        // Pressing a locked entry leaves the Menu scene active, while an open entry sets inlevel
        // and loads its level scene.
        Press(third.gameObject);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Press(map.Find("2").gameObject);
        Assert.Equal(2, GameManager.me.inlevel);
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void InGroupModeButtonsLabelTensAndOpenAfterTheLevelBefore()
    {
        // In group mode the labels count in tens. A score in lvl[9] unlocks the group labelled 10,
        // while the group labelled 20 stays locked and its star group is hidden.
        Resources.Load<GameManager>("GameManager").lvl[9] = 1;
        SceneManager.LoadScene("Groups");
        Host.Run(1f);
        var map = Menu.me.Map.transform;
        var second = map.Find("2").GetComponent<Menu_info>();
        var third = map.Find("3").GetComponent<Menu_info>();
        Assert.Equal("10", second.txt_level.text);
        Assert.False(second.cadena.activeSelf);
        Assert.Equal("20", third.txt_level.text);
        Assert.True(third.cadena.activeSelf);
        Assert.False(third.group.gameObject.activeSelf);
    }

    [Fact]
    public void LanguageReloadsTheMenuAndSocialButtonsOpenTheirPages()
    {
        OpenMenu();
        var old = Menu.me;
        // Changing the language reloads the menu, so Menu.me becomes a new instance with twelve
        // map entries.
        Menu.me.Set_Langue((int)Langue.fr);
        Host.Run(1f);
        Assert.Equal(Langue.fr, GameManager.me.lang);
        Assert.NotSame(old, Menu.me);
        Assert.Equal(12, Menu.me.Map.transform.childCount);

        // These buttons are made after the menu has loaded and each gets one frame. The URLs they
        // open are recorded in order.
        Press(Bouton("facebook", bouton.Do.Facebook));
        Press(Bouton("this game", bouton.Do.ThisGame));
        Assert.Equal(new[] { "https://www.facebook.com/pages/ExampleStudio/000000000000000",
            "https://play.google.com/store/apps/details?id=" + GameManager.me.IDGame }, Host.OpenedUrls);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PurchasesAreRefusedUnlessPaidAndAdsRewardAndCycle()
    {
        // The log captures console output so the ad lines can be read, and disposing it restores
        // the console.
        using var log = new Log();
        SceneManager.LoadScene("Shop");
        Host.Run(0.1f);
        var gm = GameManager.me;
        // ready is false right after loading and true after the two presses and a frame, yet
        // neither press grants any item.
        Assert.False(Menu.me.ready);
        Press(Find("bt_inapp"));
        Press(Find("bt_all"));
        Host.Step();
        Assert.True(Menu.me.ready);
        Assert.False(gm.car[1].igot || gm.car[2].igot || gm.perso[1].igot || gm.weapon[1].igot);

        // A result for "car.2" grants only car 2. A result for "new.all" grants every item and
        // sets the money to 999999.
        gm.OnProductPurchased(new BillingResult(0, "OK", new GooglePurchaseTemplate { SKU = "car.2" }));
        Assert.True(gm.car[2].igot);
        Assert.False(gm.car[1].igot);
        gm.OnProductPurchased(new BillingResult(0, "OK", new GooglePurchaseTemplate { SKU = "new.all" }));
        Assert.True(gm.car.Concat(gm.perso).Concat(gm.weapon).All(s => s.igot));
        Assert.Equal(999999, gm.money);

        Host.Run(1f);
        Press(Find("bt_left"));
        Click(Menu.me.bt_Video);
        Host.Step();
        // Watching the video adds 5000 to the money.
        Assert.Equal(999999 + 5000, gm.money);

        for (int i = 0; i < 4; i++) Click(Find("bt_back"));
        Assert.Equal(4, gm.pub_now);
        var shown = log.ToString().Split('\n').Where(l => l.StartsWith("PUB ADZ")).Select(l => l.Trim());
        // Four back clicks show ads from three networks in turn and then return to the first, and
        // pub_now counts to 4.
        Assert.Equal(new[] { "PUB ADZadmob", "PUB ADZunity", "PUB ADZcharboost", "PUB ADZadmob" }, shown);
        Assert.Empty(Host.Errors);
    }
}
