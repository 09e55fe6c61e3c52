// The skill screen (points from ilvl, levels bought up to 5, saved and loaded) and the train shop (buy, sell, save, load, pay-out).
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SkillShopTests : World
{
    static SkillMenu Skills(int ilvl, out UnityEngine.UI.Button buy, out UnityEngine.UI.Button back)
    {
        OpenMenu();
        // ilvl is set before the three-skill menu is built, and the step lets the menu take it up.
        GameManager.me.ilvl = ilvl;
        var menu = Shops.Skills(3, out buy, out back);
        Host.Step();
        return menu;
    }

    [Fact]
    public void ASkillLevelBoughtIsSavedOnTheWayBackToTheMenuAndLoaded()
    {
        var menu = Skills(3, out var buy, out var back);
        Inventory.Click(menu.ski[1].bt);
        // Selecting skill 1 selects index 1 and shows "Skill 1", with all 3 points still unspent.
        Assert.Equal((1, 3, "Skill 1"), (menu.select, menu.poin, menu.txt_info.text));
        // One purchase raises skill 1 to level 1 and leaves 2 points, shown as "2".
        Inventory.Click(buy);
        Assert.Equal((1, 2, "2"), (menu.ski[1].level, menu.poin, menu.txt_point.text));
        Inventory.Click(back);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);

        Restart();
        menu = Skills(3, out buy, out back);
        // After the restart the saved levels load as 0, 1, 0 and skill 1 shows one gr entry.
        // Points come back as 2, which is 3 from ilvl minus the saved level.
        Assert.Equal(new[] { 0, 1, 0 }, menu.ski.ConvertAll(s => s.level));
        Assert.Equal(1, menu.ski[1].gr.count);
        Inventory.Click(menu.ski[0].bt);
        Assert.Equal(2, menu.poin);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void NoLevelIsBoughtPastFiveOrWithoutAPoint()
    {
        var menu = Skills(6, out var buy, out _);
        Inventory.Click(menu.ski[0].bt);
        // With 6 points, six purchases on skill 0 stop at level 5 and leave 1 point.
        for (int i = 0; i < 6; i++) Inventory.Click(buy);
        Assert.Equal((5, 1), (menu.ski[0].level, menu.poin));
        Inventory.Click(menu.ski[2].bt);
        Inventory.Click(buy);
        Inventory.Click(buy);
        // The last point buys one level of skill 2. The second purchase is refused at 0 points,
        // and the buy button is left non-interactable.
        Assert.Equal((1, 0), (menu.ski[2].level, menu.poin));
        Assert.False(buy.interactable);
    }

    static ShopTrain Train()
    {
        OpenMenu();
        // The train shop is built with two items, tagged Gold and Work.
        var shop = Shops.Train(Tagg.Gold, Tagg.Work);
        Host.Step();
        return shop;
    }

    [Fact]
    public void ATrainItemBoughtIsSavedAndLoadedAndSoldBackForItsPrice()
    {
        var shop = Train();
        // An item's level serves as its price.
        int money = GameManager.me.money, price = shop.ski[0].level;
        Inventory.Click(shop.ski[0].buy);
        Assert.Equal(money - price, GameManager.me.money);
        Assert.Equal(1, shop.ski[0].count);
        // After a purchase the price rises by 2 or 3, and the text shows "count/10 :price$$".
        Assert.InRange(shop.ski[0].level, price + 2, price + 3);
        Assert.Equal("1/10 :" + shop.ski[0].level + "$$", shop.ski[0].rtxt.text);
        price = shop.ski[0].level;
        // shop.bt closes the shop by deactivating it.
        Inventory.Click(shop.bt);
        Assert.False(shop.gameObject.activeSelf);

        Restart();
        shop = Train();
        // After the restart the bought count and the raised price reload, and the second item
        // stays at 0.
        Assert.Equal((1, price, 0), (shop.ski[0].count, shop.ski[0].level, shop.ski[1].count));
        money = GameManager.me.money;
        // Selling refunds the current price and empties the item.
        Inventory.Click(shop.ski[0].sell);
        Assert.Equal((money + price, 0), (GameManager.me.money, shop.ski[0].count));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheTrainShopRefusesShortMoneyAndEmptySalesAndPaysForTaggedObjects()
    {
        var shop = Train();
        GameManager.me.money = shop.ski[0].level - 1;
        Inventory.Click(shop.ski[0].buy);
        Inventory.Click(shop.ski[1].sell);
        // With one unit of money short, buying does nothing, selling an empty item does nothing,
        // and the money is unchanged.
        Assert.Equal((0, 0, shop.ski[0].level - 1), (shop.ski[0].count, shop.ski[1].count, GameManager.me.money));

        GameManager.me.money = 0;
        new GameObject("Gold cart") { tag = "Gold" };
        new GameObject("Gold cart") { tag = "Gold" };
        new GameObject("Worker") { tag = "Work" };
        // tryQuit pays each tagged object its item's price. With two Gold objects and one Work
        // object at prices 5 and 8, for example, it pays 2 × 5 + 8 = 18.
        shop.tryQuit();
        Assert.Equal(2 * shop.ski[0].level + shop.ski[1].level, GameManager.me.money);
    }
}
