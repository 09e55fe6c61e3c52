// MyCrossLoad brings in the cross-promotion once, in the menu only; Promo reads the promo server's config or falls back.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static MenuScenes;

public class PromoTests : World
{
    public PromoTests()
    {
        // Menu scenes are registered and the cross-load object is added before each test opens the
        // menu.
        Register();
        AddCrossLoad();
    }

    static Promo OpenMenuWithPromo(Log log)
    {
        OpenMenu();
        var promo = Object.FindObjectOfType<Promo>();
        // The wait ends once both requests have logged a WWW error and the picture has either
        // loaded or logged its own WWW Error.
        Until(() => log.Has("CrossPromo: WWW error") && log.Has("Cross Image: WWW error") && (log.Has("texture Chargée") || log.Has("WWW Error")));
        return promo;
    }

    [Fact]
    public void ThePromoShowsTheServersPictureAndMarketOnlyInTheMenu()
    {
        using var log = new Log();
        // The local server answers the promo call with a ###-separated record of id, market URL,
        // picture address, ad network and aggressive mode. It answers the picture path with "PNG"
        // and any other path with null.
        using var server = new LocalServer(path => path == "/adz/_call.php?game=289" ? "289###https://market.example/app###promo.example/pic.png###unity###1"
            : path == "/pic.png" ? "PNG" : null);
        // Routing WWW through the proxy makes the promo requests reach the local server.
        WWW.proxy = server.Address;
        var promo = OpenMenuWithPromo(log);

        Assert.Equal("https://market.example/app", promo.AutoPromoMarketUrl);
        Assert.Equal("unity", promo.CurrentAdNetwork);
        Assert.Equal("1", promo.ModeAgressif);
        Assert.Equal("http://promo.example/pic.png", promo.GetComponent<RawImage>().texture.name);
        Press(promo.gameObject);
        Assert.Equal(new[] { "https://market.example/app" }, Host.OpenedUrls);
        var cross = Object.FindObjectOfType<MyCrossPromo>();
        Assert.False(cross.AdShown);
        Assert.False(cross.img.enabled);

        // The promo's root is inactive in Level1 and active again back in the Menu. Only one
        // MyCrossLoad and the same Promo instance remain afterwards.
        SceneManager.LoadScene("Level1");
        Host.Run(0.2f);
        Assert.False(promo.transform.root.gameObject.activeSelf);
        SceneManager.LoadScene("Menu");
        Host.Run(0.2f);
        Assert.True(promo.transform.root.gameObject.activeSelf);
        Assert.Single(Object.FindObjectsOfType<MyCrossLoad>());
        Assert.Same(promo, Object.FindObjectsOfType<Promo>().Single());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WithNoServerThePromoKeepsItsDefaults()
    {
        using var log = new Log();
        // The server is disposed at once, so requests through its address get no answer.
        using (var gone = new LocalServer(_ => null)) WWW.proxy = gone.Address;
        var promo = OpenMenuWithPromo(log);

        Assert.False(promo.hasNetwork);
        Assert.Equal(promo.defaultMarketUrl, promo.AutoPromoMarketUrl);
        Assert.Equal(promo.defaultAdNetwork, promo.CurrentAdNetwork);
        Assert.Equal("0", promo.ModeAgressif);
        Assert.Equal("DefaultPromoPic", promo.GetComponent<RawImage>().texture.name);
        Press(promo.gameObject);
        Assert.Equal(new[] { promo.defaultMarketUrl }, Host.OpenedUrls);
    }
}
