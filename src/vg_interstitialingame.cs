/*
 * Shows a server-supplied interstitial banner inside the game and reports its impression and
 * click. On Start, loadbanner requests banner XML tagged with the bundle id and device id. Unless
 * the "packed" node reads "zero", it downloads the image, shows the canvas, pauses the game with
 * timeScale 0, stores the spot, ad and link values and writes a show timeout to PlayerPrefs.
 * clicked reports the click and calls closenow, which restores time and destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using System.Xml.Serialization;


public class vg_interstitialingame : MonoBehaviour
{
    string BundleId = "";
    string BundleIdIos = "";

    [HideInInspector]
    public string UnityId = "";
    [HideInInspector]
    public string UnityIdIos = "";
    [HideInInspector]
    public string FBAdCode = "";
    

    Texture2D bannerimg;
    public Image instImage;
    public GameObject instcanvas;


    /// <summary>
    /// spotid, adid and blink stay empty until a banner loads, so a click before that sends empty
    /// ids.
    /// </summary>
    string blink = "";
    string spotid = "";
    string adid = "";
    
    public static string houseadslink = "http://houseads.example/server_files";
    public static string houseadslinkbanner = "";
    public static string[] addcomarray;
    public static int adcounter = 0;

    void Awake()
    {
    }

    void SetInit()
    {
    }
    
  
    void OnHideUnity(bool isGameShown)
    {
    }

    void Start()
    {
        StartCoroutine(loadbanner());
    }

    public void clicked()
    {
        StartCoroutine(makeclick());
    }

    public void closenow()
    {
        // Must run before the delay, because WaitForSeconds uses scaled time and would never
        // finish while timeScale is 0.
        Time.timeScale = 1;
        StartCoroutine(removenowdelay());
    }

    IEnumerator removenowdelay()
    {

        yield return new WaitForSeconds(0.05f);
        instcanvas.SetActive(false);
        Destroy(this.gameObject);

    }

    IEnumerator makeclick()
    {
        
        WWW www = new WWW(houseadslink + "/loadbanneringame.php?clicked=1&spotid=" + spotid + "&adid=" + adid + "&bid=" + vg_interstitial.GBundleId+"&deviceid="+SystemInfo.deviceUniqueIdentifier);
        yield return www;

        Debug.Log("click command " + blink);
        // Only an "IAP" prefix is acted on, and only by logging the part after the colon.
        string[] argarr = blink.Split(':');
        if (argarr[0] == "IAP")
        {
            Debug.Log("show inapp -> " + argarr[1]);
        }
        
       closenow();

    }

    IEnumerator impressionok()
    {
        
        // The reply is awaited but not read.
        WWW www = new WWW(houseadslink + "/loadbanneringame.php?impressieok=1&spotid=" + spotid + "&adid=" + adid + "&bid=" + vg_interstitial.GBundleId + "&deviceid=" + SystemInfo.deviceUniqueIdentifier);
        yield return www;
        
    }

    public IEnumerator loadbanner(int start = 0)
    {
        Debug.Log(houseadslink + "/loadbanneringame.php?load=" + start + "&bid=" + vg_interstitial.GBundleId + "&deviceid=" + SystemInfo.deviceUniqueIdentifier);

        WWW www = new WWW(houseadslink + "/loadbanneringame.php?load=" + start + "&bid=" + vg_interstitial.GBundleId + "&deviceid=" + SystemInfo.deviceUniqueIdentifier);
        yield return www;
        // On a request error the coroutine ends silently and nothing is shown.
        if (!string.IsNullOrEmpty(www.error)) yield break;
        XmlDocument d = new XmlDocument();
        // Clearing the resolver stops the parser from fetching external resources referenced by
        // the document.
        d.XmlResolver = null;
        d.LoadXml(www.text);

        XmlNodeList bannerinfo = d.SelectNodes("banner");

        if (bannerinfo[0].SelectSingleNode("packed").InnerText != "zero")
        {
            WWW wwwimg = new WWW(bannerinfo[0].SelectSingleNode("image").InnerText);
            // LoadImageIntoTexture replaces the contents and size, so the sprite rect below uses
            // the downloaded image's dimensions.
            bannerimg = new Texture2D(300, 250, TextureFormat.RGB24, false);
            yield return wwwimg;
            wwwimg.LoadImageIntoTexture(bannerimg);
            Sprite NewSprite = Sprite.Create(bannerimg, new Rect(0, 0, bannerimg.width, bannerimg.height), new Vector2(0.5f, 0.5f));
            instImage.sprite = NewSprite;
            instcanvas.SetActive(true);

            // Pauses scaled-time gameplay while the banner is visible; closenow undoes it.
            Time.timeScale = 0;

            spotid = bannerinfo[0].SelectSingleNode("spotid").InnerText;
            adid = bannerinfo[0].SelectSingleNode("adid").InnerText;
            blink = bannerinfo[0].SelectSingleNode("link").InnerText;

            //timeout counter
            System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
            int cur_time = (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;
            // Stores Unix seconds plus showtimeout minutes times 60, e.g. showtimeout 5 stores now
            // + 300.
            PlayerPrefs.SetInt("vginstshowtimeoutpromo", cur_time + (int.Parse(bannerinfo[0].SelectSingleNode("showtimeout").InnerText) * 60));

            StartCoroutine(impressionok());
        }
    }

    

}
