/*
 * Tests the store buttons, the ad display components, a house-ad interstitial loaded over HTTP,
 * analytics forwarding, the social buttons and a rate-me controller against the Stubs host. The
 * stub UnityPurchasing declines a product until Pay has been called for its id, and a paid no-ads
 * purchase sets AdsHandler.Instance.NoAds, which the ad tests then set directly. The house-ad
 * tests serve banner XML from a loopback server on a background thread and point the static
 * houseadslink at it. They pump frames until the ad reacts and put the link back in finally,
 * because that static is shared by every test. Results are checked through recorded lists of
 * failures, callbacks, requests and analytics calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Stubs;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using WelbeVel.IAP;
using WelbeVel.UI;
using Xunit;

public class StoreAndAdsTests : GameTest
{
    /// <summary>
    /// The override does not call the base, so each failure message is only collected here and the
    /// test can assert the exact list of failures.
    /// </summary>
    public class RecordingButton : IAPButtonDefault
    {
        public readonly List<string> Failures = new List<string>();

        public override void FailPurchaseProduct(string errorMessage)
        {
            Failures.Add(errorMessage);
        }
    }

    [Fact]
    public void IAPButton_NoAdsPurchaseFailsUnpaidAndSetsNoAdsWhenPaid()
    {
        // The object starts inactive so the components added to it do not start until _productId
        // and PriceText are set; SetActive(true) then starts them with those values in place.
        var go = new GameObject("NoAdsButton");
        go.SetActive(false);
        var button = go.AddComponent<RecordingButton>();
        Host.Set(button, "_productId", "noads");
        button.PriceText = go.AddComponent<Text>();
        go.SetActive(true);
        // Two frames let the button finish starting before its interactable state and price text
        // are read.
        Host.Frames(2);
        Assert.True(go.GetComponent<UIButton>().Interactable);
        Assert.Equal("免费解锁", button.PriceText.text);

        // The click handler is called directly with no event data. The product is unpaid, so this
        // click fails with a single PaymentDeclined, leaves NoAds off and keeps the button usable.
        button.OnPointerClick(null);
        Host.Frame();
        Assert.Equal(new[] { "PaymentDeclined" }, button.Failures);
        Assert.False(AdsHandler.Instance.NoAds);
        Assert.True(go.GetComponent<UIButton>().Interactable);

        // Once the product is paid the same click succeeds: NoAds turns on, the button becomes
        // non-interactable and no second failure is recorded.
        UnityPurchasing.Pay("noads");
        button.OnPointerClick(null);
        Host.Frame();
        Assert.True(AdsHandler.Instance.NoAds);
        Assert.False(go.GetComponent<UIButton>().Interactable);
        Assert.Single(button.Failures);
    }

    [Fact]
    public void IAPButtonRestorePurchases_AsksTheManagerToRestoreWhatWasPaid()
    {
        var go = new GameObject("Buy");
        go.SetActive(false);
        var buy = go.AddComponent<RecordingButton>();
        Host.Set(buy, "_productId", "noads");
        go.SetActive(true);
        Host.Frames(2);
        // The buy path runs first so the purchase is on record. NoAds is then reset by hand, so
        // only the restore click can turn it back on.
        UnityPurchasing.Pay("noads");
        buy.OnPointerClick(null);
        Host.Frame();
        AdsHandler.Instance.NoAds = false;

        var restoreObject = new GameObject("Restore");
        restoreObject.SetActive(false);
        var restore = restoreObject.AddComponent<IAPButtonRestorePurchases>();
        restore.DisableIfNotIOS = false;
        restoreObject.SetActive(true);
        Host.Frame();
        restore.OnPointerClick(null);
        Host.Frame();
        Assert.True(AdsHandler.Instance.NoAds);
    }

    [Fact]
    public void ShowAd_NoAdsClosesAtOnceOtherwiseTheFailureReachesTheCaller()
    {
        var adWhenLoaded = new GameObject("Ad").AddComponent<ShowAdWhenLoaded>();
        var mediated = new GameObject("Mediated").AddComponent<ShowMediatedAdOnLoad>();
        mediated.timeoutLength = 5f;
        var heard = new List<string>();
        // Both components are driven through IShowAd, and each listener tags its entry with the
        // concrete type name, so one ordered log covers both ads.
        foreach (var ad in new IShowAd[] { adWhenLoaded, mediated })
        {
            string name = ad.GetType().Name;
            ad.OnCloseCallBack += () => heard.Add(name + " close");
            ad.OnFailCallBack += () => heard.Add(name + " fail");
        }

        // With NoAds on, Show closes at once: the close is asserted without pumping any frame.
        AdsHandler.Instance.NoAds = true;
        adWhenLoaded.Show();
        Assert.Equal(new[] { "ShowAdWhenLoaded close" }, heard);

        // Nothing in this test loads an ad. ShowAdWhenLoaded fails after one frame, and the
        // mediated ad fails once its 5 s timeout passes inside 400 x 0.1 s = 40 s of simulated
        // time. Each failure reaches the caller as a fail entry, never as a close.
        AdsHandler.Instance.NoAds = false;
        heard.Clear();
        adWhenLoaded.Show();
        Host.Frame();
        mediated.Show();
        Host.Frames(400, 0.1f);
        Assert.Equal(new[] { "ShowAdWhenLoaded fail", "ShowMediatedAdOnLoad fail" }, heard);

        // After a failed show, turning NoAds back on still gives an immediate close, so the
        // failure left the component usable.
        AdsHandler.Instance.NoAds = true;
        heard.Clear();
        adWhenLoaded.Show();
        Assert.Equal(new[] { "ShowAdWhenLoaded close" }, heard);
    }

    [Fact]
    public void ShowAd_AFailureWithNoFailListenerDetachesTheHandlersAndStopsTheTimeout()
    {
        var adWhenLoaded = new GameObject("Ad").AddComponent<ShowAdWhenLoaded>();
        var mediated = new GameObject("Mediated").AddComponent<ShowMediatedAdOnLoad>();
        mediated.timeoutLength = 5f;
        int closed = 0;
        adWhenLoaded.OnCloseCallBack += () => closed++;
        mediated.OnCloseCallBack += () => closed++;

        // No fail listener is attached here, yet after each failure AdsHandler's handleFailed must
        // be empty again. The 100 x 0.1 s = 10 s run is twice the 5 s timeout, so a timeout that
        // was still running would have raised a close.
        adWhenLoaded.Show();
        Host.Frame();
        Assert.Null(AdsHandler.Instance.handleFailed);
        mediated.Show();
        Host.Frames(100, 0.1f);
        Assert.Null(AdsHandler.Instance.handleFailed);
        Assert.Equal(0, closed);
    }

    /// <summary>
    /// Serves every request on a free loopback port. Paths ending in .png get a small image header
    /// and all other paths get the banner XML, with each ROOT/ replaced by the server's own base
    /// URL so the image link points back here. Each request's path and query is recorded.
    /// </summary>
    private sealed class HouseAdsServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public readonly List<string> Requests = new List<string>();
        public readonly string Root;

        public HouseAdsServer(string banner)
        {
            // Binding to port 0 makes the OS pick a free port. The port number is read and the
            // socket is released before HttpListener takes the prefix.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            Root = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Root);
            listener.Start();
            // A background thread does not keep the test process alive. After Dispose stops the
            // listener, GetContext throws and the loop returns.
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); } catch { return; }
                    // Locked because the test thread reads Requests under the same lock while this
                    // thread is still adding to it.
                    lock (Requests) Requests.Add(context.Request.Url.PathAndQuery);
                    // The 300 x 250 image header is what the house-ad test expects to see as a
                    // 300-wide texture.
                    byte[] body = context.Request.Url.AbsolutePath.EndsWith(".png") ? Png(300, 250) : Encoding.UTF8.GetBytes(banner.Replace("ROOT/", Root));
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Builds a 33-byte buffer: the fixed 16-byte prefix, then width and height as big-endian
        /// 32-bit integers at offsets 16 and 20, with the last bytes left zero. HostToNetworkOrder
        /// swaps the bytes before BitConverter writes them, so 300 is written as 00 00 01 2C on any
        /// host.
        /// </summary>
        private static byte[] Png(int width, int height)
        {
            var png = new byte[33];
            new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82 }.CopyTo(png, 0);
            BitConverter.GetBytes(IPAddress.HostToNetworkOrder(width)).CopyTo(png, 16);
            BitConverter.GetBytes(IPAddress.HostToNetworkOrder(height)).CopyTo(png, 20);
            return png;
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }

    /// <summary>
    /// Pumps frames with 5 ms real sleeps so the server thread and the web request get wall-clock
    /// time. It stops when done() is true or after 10 s and never fails by itself, so each caller
    /// asserts its condition afterwards.
    /// </summary>
    private static void RunUntil(Func<bool> done)
    {
        for (var clock = System.Diagnostics.Stopwatch.StartNew(); clock.Elapsed.TotalSeconds < 10 && !done();)
        {
            Host.Frame();
            Thread.Sleep(5);
        }
    }

    /// <summary>
    /// The ad is built on an inactive object so instcanvas and instImage are assigned before it
    /// starts. The canvas is hidden first, so a later activeSelf of true shows that the ad chose to
    /// display.
    /// </summary>
    private static vg_interstitialingame NewHouseAd(GameObject canvas)
    {
        var go = new GameObject("HouseAd");
        go.SetActive(false);
        var ad = go.AddComponent<vg_interstitialingame>();
        ad.instcanvas = canvas;
        ad.instImage = canvas.AddComponent<Image>();
        canvas.SetActive(false);
        go.SetActive(true);
        return ad;
    }

    [Fact]
    public void HouseAd_ShowsTheBannerPausedAndClickReportsClosesAndResumes()
    {
        string original = vg_interstitialingame.houseadslink;
        // The banner carries the spot id 7 and ad id 42 that must come back in the impression and
        // click reports, and a showtimeout of 5.
        using (var server = new HouseAdsServer("<banner><packed>one</packed><image>ROOT/banner.png</image><spotid>7</spotid><adid>42</adid><link>IAP:noads</link><showtimeout>5</showtimeout></banner>"))
        {
            try
            {
                vg_interstitialingame.houseadslink = server.Root + "server_files";
                var canvas = new GameObject("Canvas");
                var ad = NewHouseAd(canvas);
                // The ad counts as shown once it activates the canvas. It pauses the game by
                // setting timeScale to 0 and uses the served 300-wide image.
                RunUntil(() => canvas.activeSelf);
                Assert.True(canvas.activeSelf);
                Assert.Equal(0f, Time.timeScale);
                Assert.Equal(300, ad.instImage.sprite.texture.width);
                long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                // A showtimeout of 5 is stored as a Unix time about 300 s ahead, so the 5 is
                // treated as minutes here; the range allows 10 s of slack either way.
                Assert.InRange(PlayerPrefs.GetInt("vginstshowtimeoutpromo", 0), now + 290, now + 310);

                // A click closes the ad: the component is destroyed, which Unity's overloaded ==
                // reports as null, the canvas hides and timeScale goes back to 1.
                ad.clicked();
                RunUntil(() => ad == null);
                Assert.True(ad == null);
                Assert.False(canvas.activeSelf);
                Assert.Equal(1f, Time.timeScale);
                // Each request ends with the device id appended after bid=.
                string device = "&deviceid=" + SystemInfo.deviceUniqueIdentifier;
                lock (server.Requests)
                {
                    // Expected in order of the ad's life: the initial load, the impression once
                    // shown, and the click, the last two carrying the banner's spot and ad ids.
                    Assert.Contains("/server_files/loadbanneringame.php?load=0&bid=" + device, server.Requests);
                    Assert.Contains("/server_files/loadbanneringame.php?impressieok=1&spotid=7&adid=42&bid=" + device, server.Requests);
                    Assert.Contains("/server_files/loadbanneringame.php?clicked=1&spotid=7&adid=42&bid=" + device, server.Requests);
                }
            }
            finally
            {
                // houseadslink is static, so it is restored even when an assertion fails, keeping
                // other tests off the dead server.
                vg_interstitialingame.houseadslink = original;
            }
        }
    }

    [Fact]
    public void HouseAd_ShowsNothingWhenTheServerHasNoBannerAndCloseResumes()
    {
        string original = vg_interstitialingame.houseadslink;
        // A banner whose packed value is zero has nothing to show.
        using (var server = new HouseAdsServer("<banner><packed>zero</packed></banner>"))
        {
            try
            {
                vg_interstitialingame.houseadslink = server.Root + "server_files";
                var canvas = new GameObject("Canvas");
                var ad = NewHouseAd(canvas);
                // Waits for the first request to arrive, then gives the reply 20 frames to be
                // handled before checking that the canvas stayed hidden and time was never paused.
                RunUntil(() => server.Requests.Count > 0);
                Host.Frames(20);
                Assert.False(canvas.activeSelf);
                Assert.Equal(1f, Time.timeScale);

                // timeScale is forced to 0 by hand so that closenow resetting it to 1 can be seen.
                Time.timeScale = 0f;
                ad.closenow();
                Host.Frames(10);
                Assert.True(ad == null);
                Assert.Equal(1f, Time.timeScale);
            }
            finally
            {
                vg_interstitialingame.houseadslink = original;
            }
        }
    }

    [Fact]
    public void AnalyticsManager_SendsScreensEventsAndTransactionsToTheServices()
    {
        var google = new GameObject("GAv4").AddComponent<GoogleAnalyticsV4>();
        var analytics = AnalyticsManager.Instance;

        analytics.CreateScreen("Garage");
        analytics.CreateEvent("Mission", "Started");
        analytics.Transaction("noads", 1.99m, "EUR");
        analytics.Transaction(Gender.Female);
        analytics.SetUserBirthYear(1990);

        // The GoogleAnalyticsV4 component receives only the screen and the event. Transactions and
        // user details do not reach it.
        Assert.Equal(new[] { "Screen Garage", "Event Mission Started  0" }, google.Logged);
        // Unity Analytics receives the event as a custom event with the action as a parameter,
        // plus the transaction and both user details, and it gets no screen.
        Assert.Equal(new[] { "CustomEvent Mission Mission=Started", "Transaction noads 1.99 EUR", "SetUserGender Female", "SetUserBirthYear 1990" }, Analytics.Sent);
    }

    [Theory]
    [InlineData(SocialButton.SocalType.Facebook, "https://www.facebook.com/ExampleStudio")]
    [InlineData(SocialButton.SocalType.RateMe, "https://play.google.com/store/apps/details?id=com.example.game")]
    [InlineData(SocialButton.SocalType.Website, "market://search?q=pub:Example")]
    public void SocialButton_OpensItsPage(SocialButton.SocalType type, string url)
    {
        // AndroidGameID and AndroidPublisherID supply the parts of the URL that each button type
        // builds.
        var button = new GameObject("Social").AddComponent<SocialButton>();
        button.socalType = type;
        button.AndroidGameID = "com.example.game";
        button.AndroidPublisherID = "Example";

        button.OnPointerClick(null);

        // Application.OpenedURL records the last URL the button asked the platform to open.
        Assert.Equal(url, Application.OpenedURL);
    }

    [Fact]
    public void SocialButton_AsksForTheAchievements()
    {
        var button = new GameObject("Social").AddComponent<SocialButton>();
        button.socalType = SocialButton.SocalType.Achievements;

        button.OnPointerClick(null);

        // The achievements button asks for the achievements UI once and opens no URL.
        Assert.Equal(1, Social.AchievementsUIRequests);
        Assert.Null(Application.OpenedURL);
    }

    /// <summary>
    /// Exposes the inherited currentMission so the test can read it.
    /// </summary>
    public class RateMeProbe : RateMeControllerAutomaticLevelCheck
    {
        public string Mission { get { return currentMission; } }
    }

    [Fact]
    public void RateMeControllerAutomaticLevelCheck_PassesTheCurrentMissionOn()
    {
        // The mission is set before the component exists. The assertion then runs with no frame
        // pumped, so the value is taken while AddComponent runs.
        MissionInfoHandler.SetCurrentMission("Dumping");

        var rateMe = new GameObject("RateMe").AddComponent<RateMeProbe>();

        Assert.Equal("Dumping", rateMe.Mission);
    }
}
