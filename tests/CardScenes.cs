// Scene-building helpers: the card inventory canvas, the card duel, the skill screen and the train shop as the
// editor leaves them, and pointer clicks and drags delivered to the handlers in the EventSystem's order.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Inventory
{
    public invo inv;
    public DropZone hand, stuff, shop, craft2, craft3, result;

    public static GameObject Ui(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    public static T Ui<T>(string name, Transform parent) where T : Component => Ui(name, parent).AddComponent<T>();

    /// <summary>A card that can be dragged: a UI object with its layout size and a canvas group.</summary>
    public static GameObject Draggable(string name, Transform parent)
    {
        var card = Ui(name, parent);
        card.AddComponent<LayoutElement>();
        card.AddComponent<CanvasGroup>();
        return card;
    }

    public static GroupUi Group(string name, Transform parent, int images)
    {
        var group = Ui<GroupUi>(name, parent);
        group.doo = GroupUi.Do.nothing;
        for (int i = 0; i < images; i++) Ui<Image>(name + i, group.transform);
        return group;
    }

    /// <summary>Loot prefabs: id i is named kind i, has atk 10+i, def 20+i, mtk 30+i, costs 100(i+1) and sells for half.</summary>
    static List<GameObject> Loots(string kind, int count) => Enumerable.Range(0, count).Select(i =>
    {
        var loot = Host.Prefab(kind + i).AddComponent<Loot>();
        loot.id = loot.iam = i;
        loot.rname = kind + " " + i;
        (loot.atk, loot.def, loot.mtk, loot.cost, loot.sell) = (10 + i, 20 + i, 30 + i, 100 * (i + 1), 50 * (i + 1));
        return loot.gameObject;
    }).ToList();

    /// <summary>The item card prefab: an image with its layout size, a canvas group and five gem images.</summary>
    static GameObject Card()
    {
        var card = Host.Prefab("Card");
        card.AddComponent<RectTransform>();
        var item = card.AddComponent<Item>();
        card.AddComponent<LayoutElement>();
        card.AddComponent<CanvasGroup>();
        item.img = card.AddComponent<Image>();
        item.Group = Group("gems", card.transform, 5);
        item.Obj_gemme = item.Group.gameObject;
        return card;
    }

    public static DropZone Zone(string name, Transform parent, int maxcount, invo.imake typ = invo.imake.sacs)
    {
        var zone = Ui<DropZone>(name, parent);
        (zone.maxcount, zone.typ, zone.candrag) = (maxcount, typ, true);
        return zone;
    }

    /// <summary>The inventory canvas: the bag and the shop shown on opening, the stuff, craft and disenchant menus hidden.</summary>
    public static Inventory Build(int gems = 8)
    {
        var s = new Inventory();
        var root = Ui("Inventory", null).transform;
        var inv = s.inv = root.gameObject.AddComponent<invo>();
        inv.all = inv.all_gem = Loots("Gem", gems);
        inv.all_food = Loots("Food", 3);
        inv.carte = Card();
        inv.fake_occlusion = new Vector2(2000, -100);
        inv.Loot_Direct = inv.Return_menu_ontryquit = true;
        (inv.ploot, inv.mstuff, inv.mshop, inv.mcraft, inv.mdez) = (Ui("Bag", root), Ui("Stuff", root, false), Ui("Shop", root, false), Ui("Craft", root, false), Ui("Dez", root, false));
        inv.zone_hand = s.hand = Zone("Hand", inv.ploot.transform, 10);
        inv.zone_stuff = s.stuff = Zone("Stuff", inv.mstuff.transform, 2, invo.imake.stuff);
        inv.zone_shop = s.shop = Zone("Shop", inv.mshop.transform, 6, invo.imake.shop);
        s.shop.shop = true;
        inv.pshop = s.shop.gameObject;
        inv.craft2 = s.craft2 = Zone("Craft2", inv.mcraft.transform, 1, invo.imake.craft);
        inv.craft3 = s.craft3 = Zone("Craft3", inv.mcraft.transform, 1, invo.imake.craft);
        inv.result = s.result = Zone("Result", inv.mcraft.transform, 1, invo.imake.craft);
        s.result.result_craft = true;
        s.result.gameObject.AddComponent<Image>();
        inv.zone_all = new[] { s.hand, s.stuff, s.shop, s.craft2, s.craft3, s.result };
        inv.menu = new List<GameObject> { inv.mstuff, inv.mcraft, inv.mshop, inv.mdez };
        inv.Panel_base_menu = new[] { inv.ploot, inv.mshop };
        inv.Panel_all_menu = new[] { inv.mstuff, inv.mcraft, inv.mshop };
        inv.Panel_loot = Ui("Loot panel", root, false);
        inv.txt_info = (inv.minfo = Ui("Info", root)).AddComponent<Text>();
        inv.txt_money = Ui<Text>("Money", root);
        inv.Bouton_Craft = Button("Craft", inv.mcraft.transform, inv.craft_finish);
        inv.son_drop = inv.son_craft = inv.son_change_menu = inv.son_buy = inv.son_sell = root.gameObject.AddComponent<AudioSource>();
        return s;
    }

    public List<Item> Cards(DropZone zone) => zone.GetComponentsInChildren<Item>().ToList();

    public static Button Button(string name, Transform parent, UnityEngine.Events.UnityAction click = null)
    {
        var bt = Ui<Button>(name, parent);
        if (click != null) bt.onClick.AddListener(click);
        return bt;
    }

    static void Send<T>(Component target, System.Action<T> handler) => System.Array.ForEach(target.GetComponents<T>(), handler);

    /// <summary>A press on the card, a drag out of its zone onto another and a release there.</summary>
    public static void Drag(Component card, Component from, Component to)
    {
        var e = new PointerEventData(null) { pointerDrag = card.gameObject, position = to.transform.position };
        Send<IPointerDownHandler>(card, h => h.OnPointerDown(e));
        Send<IBeginDragHandler>(card, h => h.OnBeginDrag(e));
        Send<IPointerExitHandler>(from, h => h.OnPointerExit(e));
        Send<IPointerEnterHandler>(to, h => h.OnPointerEnter(e));
        Send<IDragHandler>(card, h => h.OnDrag(e));
        Send<IDropHandler>(to, h => h.OnDrop(e));
        Send<IEndDragHandler>(card, h => h.OnEndDrag(e));
    }

    /// <summary>A press and release on a card or button, then a frame.</summary>
    public static void Click(Component target)
    {
        var e = new PointerEventData(null);
        Send<IPointerDownHandler>(target, h => h.OnPointerDown(e));
        Send<IPointerClickHandler>(target, h => h.OnPointerClick(e));
        Host.Step();
    }
}

/// <summary>The card duel: the inventory canvas whose hand is the player's side, the bot's side, both attack slots, and the level's easy.</summary>
public class Duel
{
    public Inventory s;
    public Heartstone hs;
    public DropZone bot, atkPlayer, atkBot;
    public easy level;

    public static easy Level()
    {
        var e = new GameObject("easy").AddComponent<easy>();
        Host.Saved(e);
        return e;
    }

    public static Duel Build(int gems)
    {
        var d = new Duel { s = Inventory.Build(gems), level = Level() };
        d.s.inv.draw_gem = true;
        var root = d.s.inv.transform;
        d.bot = Inventory.Zone("Bot", root, 3);
        d.atkPlayer = Inventory.Zone("Player attack", root, 1, invo.imake.skill);
        d.atkBot = Inventory.Zone("Bot attack", root, 1, invo.imake.skill);
        var hs = d.hs = new GameObject("Heartstone").AddComponent<Heartstone>();
        (hs.pos_player, hs.pos_bot, hs.atk_player, hs.atk_bot) = (d.s.hand.gameObject, d.bot.gameObject, d.atkPlayer.gameObject, d.atkBot.gameObject);
        (hs.sfx_bot, hs.sfx_player, hs.sfx_bot_pos, hs.sfx_player_pos) = (Host.Prefab("sfx bot"), Host.Prefab("sfx player"), hs.transform, hs.transform);
        hs.audio_atk = hs.audio_atk_bis = hs.audio_final = hs.audio_start = hs.audio_click = hs.gameObject.AddComponent<AudioSource>();
        hs.Mana_player = Inventory.Group("Mana", root, 6);
        (hs.txt_life_player, hs.txt_life_bot) = (Inventory.Ui<Text>("Life", root), Inventory.Ui<Text>("Bot life", root));
        (hs.vie1, hs.vie2, hs.Mana1, hs.Mana2) = (3, 3, 2, 2);
        return d;
    }
}

/// <summary>The skill screen and the train shop: each skill's row tagged Respawn with its level group, each train item's row tagged Loot with its sell and buy buttons and price.</summary>
public static class Shops
{
    public static SkillMenu Skills(int count, out Button buy, out Button back)
    {
        var menu = Inventory.Ui<SkillMenu>("Skills", null);
        (menu.txt_info, menu.txt_point) = (Inventory.Ui<Text>("Info", menu.transform), Inventory.Ui<Text>("Points", menu.transform));
        menu.inmenu = true;
        menu.bt = buy = Inventory.Button("Buy", menu.transform, menu.buy);
        back = Inventory.Button("Back", menu.transform, menu.quit);
        for (int i = 0; i < count; i++)
        {
            menu.ski.Add(new SkillMenu.skill { txt = "Skill " + i });
            var row = Inventory.Button("Skill " + i, menu.transform);
            row.tag = "Respawn";
            Inventory.Group("levels", row.transform, 5);
        }
        return menu;
    }

    public static ShopTrain Train(params Tagg[] items)
    {
        var shop = Inventory.Ui<ShopTrain>("Train shop", null);
        (shop.txt_info, shop.txt_point) = (Inventory.Ui<Text>("Info", shop.transform), Inventory.Ui<Text>("Points", shop.transform));
        shop.bt = Inventory.Button("Close", shop.transform);
        foreach (var tag in items)
        {
            shop.ski.Add(new ShopTrain.skill { tt = tag, txt = tag.ToString() });
            var row = Inventory.Ui("Row " + tag, shop.transform);
            row.tag = "Loot";
            Inventory.Button("Sell", row.transform);
            Inventory.Button("Buy", row.transform);
            Inventory.Ui<Text>("Price", row.transform);
        }
        return shop;
    }
}
