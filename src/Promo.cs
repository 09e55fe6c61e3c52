/*
 * Shows a tappable promo image whose picture, store link and ad settings come from a remote
 * config. Start shows a bundled default picture and starts GetDistantConfig, which fetches a
 * "###"-separated reply for the game id. On success it stores fields 1 to 4 and starts
 * loadDistantPromoPic to replace the picture; on error it falls back to the defaults. A tap opens
 * AutoPromoMarketUrl.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class Promo : MonoBehaviour, IPointerDownHandler {

    public GameObject AutoPromoPrefab;
    public string AutoPromoPicture ;
    public string AutoPromoMarketUrl = "https://play.google.com/store/apps/details?id=com.examplestudio.actionmovie";
    public string CurrentAdNetwork = "ad";
    public string ModeAgressif;

    public float Delay;

    /// <summary>
    /// The game id is appended to this as the query value.
    /// </summary>
    string ServerPath = "http://promo.example/adz/_call.php?game=";
    public int GameID = 65;
    public string defaultAdNetwork;
    public string defaultMarketUrl;
    private Texture defaultTexture;
    private WWW loadedtexture;
    private MeshRenderer BtMoreMeshRender;
    public bool hasNetwork = true;

    void Start()
    {
        // The inspector value is always replaced by GameManager.me.IDapp before the request.
        GameID = GameManager.me.IDapp;

        StartCoroutine("GetDistantConfig");

        gameObject.GetComponent<RawImage>().texture = Resources.Load("DefaultPromoPic") as Texture;
    }

    IEnumerator GetDistantConfig()
    {
        WWW www = new WWW( ServerPath + GameID);
        yield return www;
        if (www.error == null)
        {
            string result = www.text;
            // Field 0 is never read, and fields 1 to 4 are, so the reply must split into at least
            // five parts.
            ArrayList values = new ArrayList( result.Split(new string[] { "###" }, System.StringSplitOptions.None));

            string marketUrl = values[1] as string;
            // Only an absolute http or https link is kept; anything else falls back to
            // defaultMarketUrl.
            AutoPromoMarketUrl = IsWebUrl(marketUrl) ? marketUrl : defaultMarketUrl;
            AutoPromoPicture = values[2] as string;
            CurrentAdNetwork = values[3] as string;
            ModeAgressif = values[4] as string;

            StartCoroutine(loadDistantPromoPic());
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
            hasNetwork = false;
            AutoPromoMarketUrl = defaultMarketUrl;
            CurrentAdNetwork = defaultAdNetwork;
            ModeAgressif = "0";
        }
    }

    IEnumerator loadDistantPromoPic()
    {
        loadedtexture = new WWW("http://" + AutoPromoPicture );
        Debug.Log("Loading assigné" + AutoPromoPicture );
        yield return loadedtexture;
        Debug.Log("texture Chargée");
        if (hasNetwork)
        {
            gameObject.GetComponent<RawImage>().texture = loadedtexture.texture;
            Debug.Log("Network Loading External promo pic");
        }
        else
        {
            gameObject.GetComponent<RawImage>().texture = Resources.Load("DefaultPromoPic") as Texture;
            Debug.Log("No Network assignin default promo pic");
        }
    }

    private static bool IsWebUrl(string url)
    {
        System.Uri uri;
        return System.Uri.TryCreate(url, System.UriKind.Absolute, out uri)
            && (uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Application.OpenURL(AutoPromoMarketUrl);
    }

    // Update is called once per frame
    void Update () 
	{
	}
}
