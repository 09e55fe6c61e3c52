// Menu scene parts beside the opening scene (car shop, level groups, cross-promotion), presses, a local promo server.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class MenuScenes
{
    /// <summary>Adds the "Shop" and "Groups" scenes, the "Promo" prefab and the art the menu's helpers read.</summary>
    public static void Register()
    {
        Host.AddScene("Shop", BuildShop);
        Host.AddScene("Groups", () => { Opening.BuildMenu(); Menu.me.menu_pre_select_level = true; });
        Host.AddResource("Promo", PromoPrefab());
        Host.AddResource("DefaultPromoPic", new Texture2D() { name = "DefaultPromoPic" });
        var gm = Resources.Load<GameManager>("GameManager");
        gm.image_money = new Sprite { name = "money" };
        foreach (var p in gm.perso) p.texture_sprite = new Sprite { name = p.name };
        foreach (var s in Resources.Load<Sonman>("SonManager").All) s.son[0].clip = new AudioClip { name = s.typ.ToString() };
    }

    /// <summary>The menu scene also holds the MyCrossLoad object (it comes with each load of "Menu").</summary>
    public static void AddCrossLoad()
        => SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "Menu") new GameObject("MyCrossLoad").AddComponent<MyCrossLoad>(); };

    /// <summary>The car shop: its buttons, the owned badge, the money icon and a hero portrait.</summary>
    static void BuildShop()
    {
        new GameObject("CheckGameManager").AddComponent<CheckGameManager>();
        var menu = new GameObject("Menu").AddComponent<Menu>();
        menu.buy_car = menu.create_item = menu.AutoCount_Page = true;
        menu.Map = new GameObject("Map");
        menu.pose = new GameObject("pose").transform;
        Bouton("bt_left", bouton.Do.Gauche);
        Bouton("bt_right", bouton.Do.Droite);
        menu.bt_buy = Bouton("bt_buy", bouton.Do.Buy);
        menu.bt_inapp = Bouton("bt_inapp", bouton.Do.BuyInapp);
        Bouton("bt_all", bouton.Do.Buy_all);
        Bouton("bt_boost", bouton.Do.Boost, bouton.Make.boost);
        menu.bt_start = new GameObject("bt_start");
        menu.bt_Video = new GameObject("bt_video");
        menu.bt_Video.AddComponent<Button>().onClick.AddListener(menu.Show_Pub_Video);
        new GameObject("bt_back").AddComponent<Button>().onClick.AddListener(menu.save_and_pub);
        new GameObject("owned").AddComponent<AutoHide>().obj = new GameObject("badge");
        var icon = new GameObject("money icon");
        icon.AddComponent<Image>();
        icon.AddComponent<Image_help>().doo = Image_help.Do.Money;
        var portrait = new GameObject("portrait");
        portrait.AddComponent<Image>();
        var help = portrait.AddComponent<Help_icon>();
        help.doo = Help_icon.Do.portrait_perso;
        help.iam = 1;
    }

    public static GameObject Bouton(string name, bouton.Do doo, bouton.Make by = bouton.Make.stringg)
    {
        var bt = new GameObject(name).AddComponent<bouton>();
        bt.doo = doo;
        bt.by = by;
        return bt.gameObject;
    }

    /// <summary>The "Promo" prefab: a canvas with the MyCrossPromo banner and the Promo picture.</summary>
    static GameObject PromoPrefab()
    {
        var prefab = Host.Prefab("Promo");
        prefab.AddComponent<Canvas>();
        GameObject Child(string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(prefab.transform);
            child.AddComponent<RawImage>();
            return child;
        }
        Child("CrossPromo").AddComponent<Button>().gameObject.AddComponent<MyCrossPromo>();
        var promo = Child("AutoPromo").AddComponent<Promo>();
        promo.defaultMarketUrl = "https://play.google.com/store/apps/details?id=default";
        promo.defaultAdNetwork = "admob";
        return prefab;
    }

    /// <summary>A press as the EventSystem delivers it (to enabled handlers only), then one frame.</summary>
    public static void Press(GameObject go)
    {
        foreach (var h in go.GetComponents<IPointerDownHandler>())
            if (((Behaviour)h).isActiveAndEnabled) h.OnPointerDown(new PointerEventData(null));
        Host.Step();
    }

    public static void Click(GameObject go)
    {
        go.GetComponent<Button>().OnPointerClick(new PointerEventData(null));
        Host.Step();
    }

    /// <summary>Runs frames until done() (downloads take real time) or the seconds have passed.</summary>
    public static void Until(Func<bool> done, float seconds = 10)
    {
        var end = DateTime.Now.AddSeconds(seconds);
        while (!done() && DateTime.Now < end) { Host.Step(); Thread.Sleep(5); }
    }

    public static string LastSound(Sonnore kind) => Sonman.me.All[(int)kind].son[0].lastPlayed?.name;
}

/// <summary>What the game logs, while the test looks.</summary>
public sealed class Log : IDisposable
{
    readonly TextWriter was = Console.Out;
    readonly StringWriter text = new StringWriter();
    public Log() => Console.SetOut(text);
    public bool Has(string s) => text.ToString().Contains(s);
    public override string ToString() => text.ToString();
    public void Dispose() => Console.SetOut(was);
}

/// <summary>An HTTP proxy on 127.0.0.1 answering GETs itself: answer(path and query) is the body, null a 404.</summary>
public sealed class LocalServer : IDisposable
{
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    public string Address => "http://" + listener.LocalEndpoint;

    public LocalServer(Func<string, string> answer) { listener.Start(); Serve(answer); }

    async void Serve(Func<string, string> answer)
    {
        try
        {
            while (true)
            {
                using var client = await listener.AcceptTcpClientAsync();
                var stream = client.GetStream();
                var reader = new StreamReader(stream);
                var request = (await reader.ReadLineAsync() ?? string.Empty).Split(' ');
                while (!string.IsNullOrEmpty(await reader.ReadLineAsync())) { }
                string body = request[0] == "GET" && Uri.TryCreate(request[1], UriKind.Absolute, out var uri) ? answer(uri.PathAndQuery) : null;
                var bytes = Encoding.UTF8.GetBytes(body ?? string.Empty);
                await stream.WriteAsync(Encoding.ASCII.GetBytes((body == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK")
                    + "\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n"));
                await stream.WriteAsync(bytes);
            }
        }
        catch (Exception) { } // stopped
    }

    public void Dispose() => listener.Stop();
}
