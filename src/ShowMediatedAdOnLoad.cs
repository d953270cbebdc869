/*
 * Shows one ad through the shared AdsHandler, with a timer as a fallback. Show starts the timer,
 * asks AdsHandler to load an ad and, depending on the AdType returned, registers OnClose and
 * OnFail as handlers. A failure raises the fail event and then closes. Closing stops the timer,
 * clears those handlers and raises the close event unless this Show failed. If nothing closes
 * within timeoutLength seconds, Update calls Timeout.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

public class ShowMediatedAdOnLoad : MonoBehaviour, IShowAd {

    #region Public Methods
    private bool refFound;
    private bool error;
    private bool isPreLoad = false;

    private AdType adType;
    private bool timeoutRunning;
    private float timeoutTimer;
    public float timeoutLength;

    private Action _onFailCallBack;

    public event Action OnFailCallBack
    {
        add
        {
            _onFailCallBack += value;
        }
        remove
        {
            _onFailCallBack -= value;
        }
    }

    private Action _onCloseCallBack;
    public event Action OnCloseCallBack
    {
        add
        {
            _onCloseCallBack += value;
        }
        remove
        {
            _onCloseCallBack -= value;
        }
    }
    #endregion

    #region MessageMethods
    private bool firstRun = true;
    void Update() {
        if (timeoutRunning == false)
            return;

        // Unscaled time keeps the timer running while Time.timeScale is 0. For example, with
        // timeoutLength 5 and 0.25 s frames, the total reaches exactly 5.0 after 20 frames, which
        // is not greater than 5, so Timeout runs on frame 21.
        timeoutTimer += Time.unscaledDeltaTime;
        if (timeoutTimer > timeoutLength) {
            Timeout();
            timeoutRunning = false;
            timeoutTimer = 0;
        }
    }

    private void DebugLog(string message) {
        Debug.Log(string.Format("{0} : {1}", this, message));
    }
    #endregion

    #region MainMethods
    public void Show() {

        // Resetting here restarts the timeout window on every Show, even if an earlier one is
        // still pending.
        timeoutRunning = true;
        timeoutTimer = 0;

        error = false;
        adType = AdsHandler.Instance.LoadAd();

        DebugLog("Show - AdType : " + adType);

        switch (adType) {
            case AdType.AdMob:
                AdsHandler.Instance.onContinue = new Action(OnClose);
                AdsHandler.Instance.handleFailed = new Action(OnFail);
                break;

            case AdType.UnityAds:
                AdsHandler.Instance.onContinue = new Action(OnClose);
                AdsHandler.Instance.handleFailed = new Action(OnFail);
                break;

            case AdType.InHouse:
                AdsHandler.Instance.onContinue = new Action(OnClose);
                AdsHandler.Instance.handleFailed = new Action(OnFail);
                break;

            // FaceBook, PageAd and unlisted types get no handlers, so such a Show ends only
            // through Timeout.
            case AdType.FaceBook:
                break;

            case AdType.PageAd:
                break;
            case AdType.Pelrilia:
                AdsHandler.Instance.onContinue = new Action(OnClose);
                AdsHandler.Instance.handleFailed = new Action(OnFail);
                break;
            default:
                break;
        }
    }

    private void OnFail() {
        OnError();
    }

    private void OnError(string err = "") {

        // Setting error before OnClose makes it skip the close event, so a failed Show raises only
        // the fail event.
        error = true;
        if (_onFailCallBack != null)
            _onFailCallBack();

        OnClose();
    }

    private void OnClose() {

        timeoutRunning = false;
        timeoutTimer = 0;

        switch (adType) {
            case AdType.AdMob:
                AdsHandler.Instance.onContinue = null;
                AdsHandler.Instance.handleFailed = null;
                break;

            case AdType.UnityAds:
                AdsHandler.Instance.onContinue = null;
                AdsHandler.Instance.handleFailed = null;
                break;

            case AdType.InHouse:
                AdsHandler.Instance.onContinue = null;
                AdsHandler.Instance.handleFailed = null;
                break;

            case AdType.FaceBook:
                break;

            case AdType.PageAd:
                break;
            case AdType.Pelrilia:
                AdsHandler.Instance.onContinue = null;
                AdsHandler.Instance.handleFailed = null;
                break;
            default:
                break;  
        }
        if (!error && _onCloseCallBack != null)
            _onCloseCallBack();
    }

    public void Timeout() {

        switch (adType) {
            case AdType.AdMob:
                break;

            case AdType.UnityAds:
                break;

            case AdType.InHouse:
                Time.timeScale = 1;
                break;

            case AdType.FaceBook:
                break;

            case AdType.PageAd:
                break;
            default:
                break;  
        }

        // Timeout does not set error, so a timed-out Show raises the close event rather than the
        // fail event.
        OnClose();
    }

    #endregion

    #region Misc Methods

    public void Preload() {
    }

    void OnReceive() {
    }
    public void ClearFailCallBack()
    {
        _onFailCallBack = null;
    }
    public void ClearCloseCallBack()
    {
        _onCloseCallBack = null;
    }

    /// <summary>
    /// Raises the close event directly, without checking error, stopping the timer or clearing
    /// AdsHandler's handlers.
    /// </summary>
    public void InvokeClose()
    {
        if (_onCloseCallBack != null)
            _onCloseCallBack.Invoke();
    }
    #endregion
}
