// The card inventory, its shop and craft, the cards' drags and clicks, Generation, StartInvo and PlayerLoot.
using System.Collections.Generic;
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class InventoryTests : World
{
    /// <summary>The menu, then the inventory opening by itself on the gem cards a last session saved.</summary>
    static Inventory Open(int gemme, params int[] saved)
    {
        // gemme and the saved lists are set before Inventory.Build, so the inventory can read
        // them, and auto_open and shop_open are set before the 0.3 s run.
        OpenMenu();
        GameManager.me.gemme = gemme;
        Save(saved);
        var s = Inventory.Build();
        s.inv.auto_open = s.inv.shop_open = true;
        Host.Run(0.3f);
        return s;
    }

    /// <summary>The gem cards a last session saved.</summary>
    static void Save(params int[] gems)
    {
        // Every list key gets a value: ibool an empty bool list, igot_gem the given ids, and
        // igot_food and igot_skill empty int lists.
        ES2.Save(new List<bool>(), "ibool");
        foreach (var kind in new[] { "gem", "food", "skill" }) ES2.Save(kind == "gem" ? gems.ToList() : new List<int>(), "igot_" + kind);
    }

    /// <summary>
    /// Names sorts the rnames, so comparisons ignore the order of cards in a zone.
    /// </summary>
    static string[] Names(IEnumerable<Item> cards) => cards.Select(c => c.loot.rname).OrderBy(n => n).ToArray();

    [Fact]
    public void GenerationMakesEachRoundOfCardsFromTheShuffledSprites()
    {
        var gen = new GameObject("Generation").AddComponent<Generation>();
        var sprites = Enumerable.Range(0, 4).Select(i => new Sprite { name = "s" + i }).ToList();
        (gen.spr, gen.obj, gen.Ilevel, gen.price, gen.usename, gen.base_name, gen.boost_def) = (sprites.ToList(), Host.Prefab("Card"), 3, new Vector3(10, 20, 1), true, " card ", true);
        gen.obj.AddComponent<Loot>();
        gen.namegen = Enumerable.Range(0, 3).Select(i => new GameObject().AddComponent<Lexic.NameGenerator>()).ToArray();
        Host.Step();

        var loots = Object.FindObjectsOfType<Loot>();
        // spr still holds the same four sprites after the shuffle, which is checked by sorting on
        // name.
        Assert.Equal(sprites, gen.spr.OrderBy(s => s.name));
        // Twelve loots come out, with ids 0 to 11: the shuffled spr list repeated three times, in
        // the same order each round.
        Assert.Equal(Enumerable.Repeat(gen.spr, 3).SelectMany(s => s), loots.Select(l => l.icon));
        Assert.Equal(Enumerable.Range(0, 12), loots.Select(l => l.id));
        // ilvl is id / 10, sell is half the cost cut to an int, and the name is the id, base_name
        // and rname joined. For example, id 5 gives ilvl 0 and the name "5 card " + rname.
        Assert.All(loots, l => Assert.Equal((l.id / 10, (int)(l.cost / 2), l.id + " card " + l.rname), (l.ilvl, (int)l.sell, l.name)));
        // Cost lies between 10 and 20 times id % 4. Id 6 costs 20 to 40, and ids 0, 4 and 8 cost
        // exactly 0.
        Assert.All(loots, l => Assert.InRange(l.cost, 10 * (l.id % 4), 20 * (l.id % 4)));
        // For id 7, atk ranges from 3 * 3 = 9 to 21, and def from 3 * 4 + 7 = 19 to 35.
        Assert.All(loots, l => Assert.InRange(l.atk, l.id / 2 * 3, l.id * 3));
        Assert.All(loots, l => Assert.InRange(l.def, l.id / 2 * 4 + l.id, l.id * 5));
    }

    [Fact]
    public void TheSavedCardsAreCraftedIntoOneEquippedAndSavedOnQuit()
    {
        // Gem 3 and Gem 4 are saved. The hand's first card is clicked twice, and the hand is read
        // again before each click, so each click takes the card now in front. The result zone then
        // shows Gem 7.
        var s = Open(1000, 3, 4);
        Assert.Equal(new[] { "Gem 3", "Gem 4" }, Names(s.Cards(s.hand)));
        s.inv.Open_craft();
        Inventory.Click(s.Cards(s.hand)[0]);
        Inventory.Click(s.Cards(s.hand)[0]);
        Assert.Equal(new[] { "Gem 7" }, Names(s.Cards(s.result)));
        // Bouton_Craft swaps the inputs for the result: the hand holds only Gem 7 and craft2 and
        // craft3 are empty.
        Inventory.Click(s.inv.Bouton_Craft);
        Assert.Equal(new[] { "Gem 7" }, Names(s.Cards(s.hand)));
        Assert.Empty(s.Cards(s.craft2).Concat(s.Cards(s.craft3)));

        // Gem 7 is equipped in stuff before quitting. Back in the Menu scene, atk is 17, def 27
        // and mtk 37, gemme stays 1000, and igot_gem holds just id 7.
        s.inv.Open_stuff();
        Inventory.Drag(s.Cards(s.hand)[0], s.hand, s.stuff);
        Host.Step();
        s.inv.tryquit();
        Host.Run(1f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal((17f, 27f, 37f, 1000), (GameManager.me.atk, GameManager.me.def, GameManager.me.mtk, GameManager.me.gemme));
        Assert.Equal(new[] { 7 }, ES2.LoadList<int>("igot_gem"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AHandCardMovedDuringACraftTakesItsPlaceTheResultStaysAndQuitKeepsTheSlotsCards()
    {
        var s = Open(1000, 3, 4, 1, 2, 5);
        s.inv.Open_craft();
        Inventory.Click(s.Cards(s.hand)[0]);
        Inventory.Click(s.Cards(s.hand)[0]);
        var hand = s.Cards(s.hand);
        // The three cards left in the hand sit at x = 0, 100 and 200. Dragging the first to x =
        // 150 turns Gem 1, Gem 2, Gem 5 into Gem 2, Gem 1, Gem 5, and the craft result Gem 7
        // stays.
        for (int i = 0; i < 3; i++) hand[i].transform.position = new Vector3(100 * i, 0, 0);
        var e = new PointerEventData(null) { position = new Vector2(150, 0) };
        hand[0].OnBeginDrag(e); hand[0].OnDrag(e); hand[0].OnEndDrag(e);
        Host.Step();
        Assert.Equal(new[] { "Gem 2", "Gem 1", "Gem 5" }, s.Cards(s.hand).Select(c => c.loot.rname));
        Assert.Equal(new[] { "Gem 7" }, Names(s.Cards(s.result)));

        // Quitting in the middle of a craft saves the cards still in the craft slots rather than
        // the result, so igot_gem and item_bag both hold ids 1 to 5 once sorted.
        s.inv.tryquit();
        Host.Run(1f);
        foreach (var key in new[] { "igot_gem", "item_bag" }) Assert.Equal(new[] { 1, 2, 3, 4, 5 }, ES2.LoadList<int>(key).OrderBy(i => i));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ACardDraggedFromTheShopIsBoughtAndDraggedBackIsSold()
    {
        // The first shop card dragged into the hand is bought at its cost. Dragged back, it is
        // destroyed and half the cost is refunded, leaving 1000 - cost / 2.
        var s = Open(1000);
        var card = s.Cards(s.shop)[0];
        Inventory.Drag(card, s.shop, s.hand);
        Host.Step();
        Assert.Equal((s.hand.transform, 1000 - card.loot.cost), (card.transform.parent, s.inv.money));
        Inventory.Drag(card, s.hand, s.shop);
        Host.Step();
        Assert.True(card == null);
        Assert.Equal(1000 - card.loot.cost / 2, s.inv.money);

        // A DropUI3d built by hand takes the Loot of inv.all[1], with the shop as lastdrop and
        // money reset to 1000. Buying it leaves 800 and selling it leaves 900.
        var d3 = Inventory.Draggable("3d card", s.shop.transform).AddComponent<DropUI3d>();
        (d3.loot, d3.lastdrop, s.inv.money) = (s.inv.all[1].GetComponent<Loot>(), s.shop, 1000);
        Inventory.Drag(d3, s.shop, s.hand);
        Host.Step();
        Assert.Equal((s.hand.transform, 800f), (d3.transform.parent, s.inv.money));
        Inventory.Drag(d3, s.hand, s.shop);
        Host.Step();
        Assert.True(d3 == null);
        Assert.Equal(900f, s.inv.money);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AboveTheTopItemLevelTheFoodShopOffersTheTopFood()
    {
        // With ilvl 100 and Base_Type food, Open_shop fills the shop with three cards all named
        // Food 2.
        OpenMenu();
        GameManager.me.ilvl = 100;
        var s = Inventory.Build();
        s.inv.Base_Type = invo.bigtype.food;
        Host.Run(0.2f);
        s.inv.Open_shop();
        Assert.Equal(new[] { "Food 2", "Food 2", "Food 2" }, Names(s.Cards(s.shop)));
    }

    [Fact]
    public void WithoutTheMoneyAShopCardStaysAndInShopModeClicksBuyAndSell()
    {
        // With money 0, a drag to the hand and a click both leave the card in the shop and money
        // at 0.
        var s = Open(0);
        s.inv.Open_shop();
        var card = s.Cards(s.shop)[0];
        Inventory.Drag(card, s.shop, s.hand);
        Inventory.Click(card);
        Assert.Equal((s.shop.transform, 0f), (card.transform.parent, s.inv.money));
        // With 5000, one click buys the card into the hand, and a second click sells it,
        // destroying it and leaving 5000 - cost / 2.
        s.inv.money = 5000;
        Inventory.Click(card);
        Assert.Equal((s.hand.transform, 5000 - card.loot.cost), (card.transform.parent, s.inv.money));
        Inventory.Click(card);
        Assert.True(card == null);
        Assert.Equal(5000 - card.loot.cost / 2, s.inv.money);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AFullZoneRefusesACardOrSwapsItsNearestCardBackToTheHand()
    {
        var s = Open(0, 1, 2, 3);
        s.inv.Open_stuff();
        // Of the three cards dragged into stuff, only two fit, so Gem 3 stays in the hand.
        foreach (var name in new[] { "Gem 1", "Gem 2", "Gem 3" }) Inventory.Drag(s.Cards(s.hand).Single(c => c.loot.rname == name), s.hand, s.stuff);
        Assert.Equal(new[] { "Gem 3" }, Names(s.Cards(s.hand)));
        // With can_replace on, the drag swaps instead: Gem 3 goes into stuff and one of the others
        // comes back, so the hand keeps one card and all three names remain.
        s.stuff.can_replace = true;
        Inventory.Drag(s.Cards(s.hand)[0], s.hand, s.stuff);
        Assert.Single(s.Cards(s.hand));
        Assert.Equal(new[] { "Gem 1", "Gem 2", "Gem 3" }, Names(s.Cards(s.hand).Concat(s.Cards(s.stuff))));
        Assert.Contains("Gem 3", Names(s.Cards(s.stuff)));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void StartInvoOpensTheInventoryWithTheFakeLootShownAndInTheHand()
    {
        OpenMenu();
        // With fakeloot 2 and a saved Gem 3, StartInvo opens the inventory with three hand cards,
        // an item_bag of two and Panel_loot shown.
        GameManager.me.fakeloot = 2;
        Save(3);
        var s = Inventory.Build();
        new GameObject("StartInvo").AddComponent<StartInvo>();
        Host.Run(0.3f);
        Assert.Equal((3, 2, true), (s.Cards(s.hand).Count, GameManager.me.item_bag.Count, s.inv.Panel_loot.activeSelf));
        Assert.Contains("Gem 3", Names(s.Cards(s.hand)));
        // 1.6 s later the panel is hidden and fakeloot is back to 0.
        Host.Run(1.6f);
        Assert.Equal((false, 0), (s.inv.Panel_loot.activeSelf, GameManager.me.fakeloot));
        Assert.Empty(Host.Errors);
    }

    static (Inventory, easy) InALevel()
    {
        OpenMenu();
        // InALevel opens the menu and returns a built inventory together with the level from
        // Duel.Level.
        return (Inventory.Build(), Duel.Level());
    }

    [Fact]
    public void DisenchantingAFoodCardGivesTwoGemCards()
    {
        var (s, level) = InALevel();
        level.scriptplayer = new GameObject("Player").AddComponent<info>();
        // The player gets an Animator as meca, whose atk bool is checked after the disenchant.
        level.scriptplayer.meca = level.scriptplayer.gameObject.AddComponent<Animator>();
        // A food card with id 2 is made in the hand. Disenchanting it must give two gem cards and
        // a level score from 150 to 299.
        s.inv.Create_card(new List<int> { 2 }, s.hand.transform, s.inv.carte, invo.bigtype.food);
        Host.Run(0.3f);
        s.inv.Open_Dez();
        Inventory.Click(s.Cards(s.hand)[0]);
        Assert.Equal(new[] { invo.bigtype.gem, invo.bigtype.gem }, s.Cards(s.hand).Select(c => c.typ));
        Assert.InRange(level.score, 150, 299);
        Assert.True(level.scriptplayer.meca.GetBool("atk"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DisenchantingOutsideALevelStillGivesTwoGemCards()
    {
        // Without a level open, the same disenchant still gives two gem cards and logs no error.
        OpenMenu();
        var s = Inventory.Build();
        s.inv.Create_card(new List<int> { 2 }, s.hand.transform, s.inv.carte, invo.bigtype.food);
        Host.Run(0.3f);
        s.inv.Open_Dez();
        Inventory.Click(s.Cards(s.hand)[0]);
        Assert.Equal(new[] { invo.bigtype.gem, invo.bigtype.gem }, s.Cards(s.hand).Select(c => c.typ));
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Ground records the iam passed in a hitme message; -1 means none has arrived.
    /// </summary>
    class Ground : MonoBehaviour { public int got = -1; void hitme(int iam) => got = iam; }

    /// <summary>
    /// The camera sits at z = -10 with the default rotation, looking along +z, so a ray from the
    /// screen centre meets the floor at the origin.
    /// </summary>
    static void Camera() => new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

    static Ground Floor()
    {
        // The floor is on layer 8, matching the 1 << 8 masks, and its 100 × 100 × 1 box is centred
        // on the origin.
        var ground = new GameObject("Ground") { layer = 8 };
        ground.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
        return ground.AddComponent<Ground>();
    }

    [Fact]
    public void DraggableMovesACardAmongItsZonesCardsAndDropUI3dHitsTheGround()
    {
        // Cards a, b and c sit at x = 0, 100 and 200 in one zone. Dragging a to x = 150 reorders
        // the children to b, a, c.
        var zone = Inventory.Ui("Zone", Inventory.Ui("Canvas", null).transform).transform;
        GameObject Card(string name, float x)
        {
            var c = Inventory.Draggable(name, zone);
            c.transform.position = new Vector3(x, 0, 0);
            return c;
        }
        var a = Card("a", 0).AddComponent<Draggable>();
        Card("b", 100);
        Card("c", 200);
        var e = new PointerEventData(null) { position = new Vector2(150, 0) };
        a.OnBeginDrag(e); a.OnDrag(e); a.OnEndDrag(e);
        Host.Step();
        Assert.Equal(new[] { "b", "a", "c" }, zone.Cast<Transform>().Select(t => t.name));

        Camera();
        var ground = Floor();
        var d3 = Card("3d", 300).AddComponent<DropUI3d>();
        (d3.iam, d3.layer_ground) = (7, 1 << 8);
        Host.MousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f);
        Inventory.Drag(d3, zone, ground);
        Host.Run(0.1f);
        Assert.Equal((7, zone, Vector3.one), (ground.got, d3.transform.parent, d3.transform.localScale));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PlayerLootWandersFollowsTheTouchInItsZoneAndDropsIntoTheHand()
    {
        var (s, level) = InALevel();
        (level.layer_ground, level.hit_pos) = (1 << 8, new GameObject("HIT_POS").transform);
        Camera();
        Floor();
        new GameObject("ZONE").AddComponent<PolygonCollider2D>().transform.localScale = new Vector3(4, 4, 4);
        new GameObject("spot") { tag = "Respawn" }.transform.position = new Vector3(1, 1, 0);
        var loot = new GameObject("loot").AddComponent<PlayerLoot>();
        (loot.tag, loot.iam, loot.speed, loot.use) = (Tagg.Respawn, 3, 1, loot.gameObject.AddComponent<Use>());
        // After wandering for 1.5 s, the loot must have both x and y above 0.2.
        Host.Run(1.5f);
        Assert.True(loot.transform.position.x > 0.2f && loot.transform.position.y > 0.2f);

        // Picking the loot, holding mouse 0 and touching at the right edge at mid-height moves it
        // to (2, 0, -0.5). Lifting the touch destroys it and puts Gem 3, matching its iam 3, in
        // the hand.
        EasyTouch.RaiseTouchStart(new Gesture { pickedObject = loot.gameObject });
        Host.Press("mouse 0");
        EasyTouch.RaiseTouchDown(new Gesture { position = new Vector2(Screen.width, Screen.height / 2f) });
        Host.Step();
        Assert.Equal(new Vector3(2, 0, -0.5f), loot.transform.position);
        EasyTouch.RaiseTouchUp(new Gesture());
        Host.Run(0.1f);
        Assert.True(loot == null);
        Assert.Equal(new[] { "Gem 3" }, Names(s.Cards(s.hand)));
        Assert.Empty(Host.Errors);
    }
}
